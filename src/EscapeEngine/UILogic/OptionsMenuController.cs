using System;
using UnityEngine;

namespace EscapeEngine.UILogic
{
    /// <summary>
    /// The options menu: its music and sound buttons mute or unmute the AudioManager and tell the
    /// captions.
    /// </summary>
    public class OptionsMenuController : MonoBehaviour
    {
        public event Action eventOnMusicChange;
        public event Action eventOnSoundChange;

        /// <summary>
        /// The music button's handler.
        /// </summary>
        public void OnMusicClick()
        {
            AudioManager audioManager = GameManager.Instance.AudioManager;
            audioManager.MuteMusic = !audioManager.MuteMusic;

            if (eventOnMusicChange != null)
                eventOnMusicChange();
        }

        /// <summary>
        /// The sound effects button's handler.
        /// </summary>
        public void OnSoundClick()
        {
            AudioManager audioManager = GameManager.Instance.AudioManager;
            audioManager.MuteSFX = !audioManager.MuteSFX;

            if (eventOnSoundChange != null)
                eventOnSoundChange();
        }
    }
}
