/*
 * Sets this object's label to the localized music on or off caption at start and again on each
 * music-change event from the options menu.
 */
using UnityEngine;

namespace EscapeEngine.UILogic{
	public class OptionsMenuMusicLabelController : MonoBehaviour {

		[SerializeField]
		private OptionsMenuController optMenuController = null;

		// Use this for initialization
		private void Start () 
		{	
			optMenuController.eventOnMusicChange += CheckMusicCaption;
			CheckMusicCaption();
		}
		private void OnDestroy()
		{
			// Unsubscribing keeps the menu from calling this handler after the label is destroyed.
			optMenuController.eventOnMusicChange -= CheckMusicCaption;
		}
		void CheckMusicCaption () 
		{
			if (GameManager.Instance.AudioManager.MuteMusic)
				GetComponent<UILabel>().text = Localization.Get("music_off"); 
			else
				GetComponent<UILabel>().text = Localization.Get("music_on"); 
		}
	}
}
