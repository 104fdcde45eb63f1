/*
 * Handles a click on the secret room entry. After a tap sound it records BonusMenu as the return
 * target for the secret room transition. If the item is collected, it shows a loading alert and
 * loads the SecretRoom scene; otherwise it opens the item collection status screen, through the
 * game menu's transition when one exists or by loading that scene.
 */
using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic
{
    public class SecretRoomUIClickController : MonoBehaviour
    {
        public BonusMenuController bonusMenu;

        void OnClick()
        {
            GameManager.Instance.AudioManager.PlaySound("Tap the screen");
        
            GameManager.Instance.lastTransition[TransitionMenuType.transition_SecretRoom] = "BonusMenu";

            if (GameManager.Instance.IsItemCollected)
            {
                GameObject loadingScreen = Instantiate(Resources.Load(GameConstants.AlertPrefabName, typeof(GameObject))) as GameObject;

                loadingScreen.AddComponent<LoadingScreenController>();
                loadingScreen.GetComponent<AlertUIController>().SetAlertState(UIMiniMenuState.state_Loading);


                // The flag is set before the scene load, so it is already in place when SecretRoom
                // loads.
                GameManager.Instance.IsSecretRoom = true;
                Application.LoadLevel("SecretRoom");
            }
            else
            {
                if (GameManager.Instance.GameMenuController != null)
                {
                    GameManager.Instance.GameMenuController.MakeTransition("ItemCollectionStatus");
                }
                else
                {                    
                    Application.LoadLevel("ItemCollectionStatus");
                }
            }
        }
    }
}
