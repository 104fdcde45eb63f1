using UnityEngine;

namespace EscapeEngine.UILogic
{
    /// <summary>
    /// A small alert whose UILabel, on the same GameObject, tells the state.
    /// </summary>
    public class AlertUIController : MonoBehaviour
    {
        public void SetAlertState(UIMiniMenuState state)
        {
            gameObject.SetActive(true);
            GetComponent<UILabel>().text = Localization.Get(state == UIMiniMenuState.state_Loading ? "alert_loading" : "alert_internet_error");
        }
    }
}
