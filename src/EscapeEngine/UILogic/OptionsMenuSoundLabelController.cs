/*
 * Sets this object's label to the localized sound effects on or off caption at start and again on
 * each sound-change event from the options menu.
 */
using UnityEngine;

namespace EscapeEngine.UILogic{
	public class OptionsMenuSoundLabelController : MonoBehaviour {
		
		[SerializeField]
		private OptionsMenuController optMenuController = null;
		
		// Use this for initialization
		private void Start () 
		{	
			optMenuController.eventOnSoundChange += CheckSoundCaption;
			// Called directly so the caption is right before any change event fires.
			CheckSoundCaption();
		}
		private void OnDestroy()
		{
			optMenuController.eventOnSoundChange -= CheckSoundCaption;
		}

		void CheckSoundCaption () 
		{
			if (GameManager.Instance.AudioManager.MuteSFX)
				GetComponent<UILabel>().text = Localization.Get("sound_fx_off"); 
			else
				GetComponent<UILabel>().text = Localization.Get("sound_fx_on");
		}
	}
}
