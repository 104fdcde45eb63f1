// Stand-in for the Unity engine's AudioSource, ParticleSystem and Renderer: nothing is played or
// drawn; a sound that plays is written to the console.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute)
                Console.WriteLine("(sound) " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool playOnAwake { get; set; } = true;

        public bool enableEmission { get; set; } = true;

        public bool isPlaying { get; private set; } = true;

        public void Stop(bool withChildren)
        {
            isPlaying = false;
        }

        public void Clear()
        {
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }
}
