namespace EscapeEngine.UILogic
{
    /// <summary>
    /// The look of a walkthrough list item, which is a level list item's look.
    /// </summary>
    public class WalkthroughsUIController : ScrollItemUIController
    {
    }
}
