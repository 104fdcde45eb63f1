using UnityEngine;

namespace EscapeEngine
{
    /// <summary>
    /// Plays the game's music and sound effects on two sources that mute apart.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        private AudioSource musicSource;
        private AudioSource soundSource;

        private void Awake()
        {
            musicSource = gameObject.AddComponent<AudioSource>();
            soundSource = gameObject.AddComponent<AudioSource>();
        }

        public bool MuteMusic
        {
            get { return musicSource.mute; }
            set { musicSource.mute = value; }
        }

        public bool MuteSFX
        {
            get { return soundSource.mute; }
            set { soundSource.mute = value; }
        }

        /// <summary>
        /// Plays the clip Resources/Sounds/soundName once.
        /// </summary>
        public void PlaySound(string soundName)
        {
            soundSource.PlayOneShot((AudioClip)Resources.Load("Sounds/" + soundName, typeof(AudioClip)));
        }
    }
}
