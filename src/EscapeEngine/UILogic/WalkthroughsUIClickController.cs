/*
 * Handles a click on a walkthrough item by reading the state of the WalkthroughsUIController on
 * the same object. A hidden item leads to the item collection status screen and a locked item
 * leads to the bonus menu, each after the screen to return to is recorded. Any other item except a
 * closed one stores its index as the current video and asks GameManager to check for internet.
 * That check calls back IsInternetAction, which opens the watch video menu, or NotInternetAction,
 * which shows an internet error in the alert. Whether a game menu controller exists decides
 * between an in-menu transition and a full scene load.
 */
using EscapeEngine;
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class WalkthroughsUIClickController : MonoBehaviour
    {
        void OnClick()
        {
            GameManager.Instance.AudioManager.PlaySound("Tap the screen");
            WalkthroughsUIController uiController = gameObject.GetComponent<WalkthroughsUIController>();

            if (GameManager.Instance.GameMenuController != null)
            {
                //HANDLERS OPEN ON scrollviev
                if (uiController.GetItemState() == UIScrollItemState.item_Hidden)
                {
                    // With a game menu present, the return target is the gameplay options menu; in
                    // the branch without one, it is the start menu.
                    GameManager.Instance.lastTransition[TransitionMenuType.transition_SecretRoom] = "GameplayOptionsMenu";
                    GameManager.Instance.GameMenuController.MakeTransition("ItemCollectionStatus");

                    return;
                }
                else if (gameObject.GetComponent<WalkthroughsUIController>().GetItemState() == UIScrollItemState.item_Lock)
                {
                    GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "GameplayOptionsMenu";

                    GameManager.Instance.GameMenuController.MakeTransition("BonusMenu");
                }
                else if (gameObject.GetComponent<WalkthroughsUIController>().GetItemState() != UIScrollItemState.item_Close)
                {
                    // The index is stored before the internet check, so it is already set when the
                    // callback opens the watch video menu.
                    GameManager.Instance.CurrentVideoIndex = index;
                    // Both methods are passed as callbacks, and GameManager decides which one runs
                    // and when.
                    GameManager.Instance.IsInternetAvailable(IsInternetAction, NotInternetAction);
                }
            }
            else
            {
                if (uiController.GetItemState() == UIScrollItemState.item_Hidden)
                {
                    GameManager.Instance.lastTransition[TransitionMenuType.transition_SecretRoom] = "StartMenu";

                    Application.LoadLevel("ItemCollectionStatus");
                }
                else if (gameObject.GetComponent<WalkthroughsUIController>().GetItemState() == UIScrollItemState.item_Lock)
                {
                    GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "StartMenu";

                    Application.LoadLevel("BonusMenu");
                }
                else if (gameObject.GetComponent<WalkthroughsUIController>().GetItemState() != UIScrollItemState.item_Close)
                {
                    GameManager.Instance.CurrentVideoIndex = index;
                    GameManager.Instance.IsInternetAvailable(IsInternetAction, NotInternetAction);
                }
            }
        }

        void IsInternetAction()
        {
            if (GameManager.Instance.GameMenuController != null)
            {
                // Both branches record WalkthroughsMenu as the return target; they differ only in
                // how WatchVideoMenu is opened.
                GameManager.Instance.lastTransition[TransitionMenuType.transition_WatchVideo] = "WalkthroughsMenu";
                GameManager.Instance.GameMenuController.MakeTransition("WatchVideoMenu");
            }
            else
            {
                GameManager.Instance.lastTransition[TransitionMenuType.transition_WatchVideo] = "WalkthroughsMenu";
                Application.LoadLevel("WatchVideoMenu");
            }
        }

        void NotInternetAction()
        {
            Debug.Log("Start");
            // If no alert is assigned, no internet error is shown.
            if (alert != null)
            {
                alert.SetAlertState(UIMiniMenuState.state_InternetError);
            }
        }

        public int CurrentLevelIndex
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        [UnityEngine.SerializeField]
        AlertUIController alert;

        /// <summary>
        /// Stays -1 until CurrentLevelIndex is set, so an item that was never assigned passes -1 as
        /// the video index.
        /// </summary>
        private int index = -1;
    }
}
