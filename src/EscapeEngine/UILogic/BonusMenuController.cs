using UnityEngine;

namespace EscapeEngine.UILogic
{
    /// <summary>
    /// The bonus menu; the secret room button holds it, and no script calls it yet.
    /// </summary>
    public class BonusMenuController : MonoBehaviour
    {
    }
}
