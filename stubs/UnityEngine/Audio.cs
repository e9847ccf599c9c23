// Stand-in for the Unity engine: audio. Nothing is heard; what plays is recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>Host-only: the names of the clips started, in order, by every source.</summary>
        public static readonly List<string> played = new List<string>();

        public AudioClip clip;

        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        internal static void Record(AudioClip clip)
        {
            if (clip != null) played.Add(clip.name);
        }

        internal void Awake()
        {
            if (playOnAwake && enabled) Play();
        }

        public void Play()
        {
            isPlaying = true;
            Record(clip);
        }

        public void Pause() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { Record(clip); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Record(clip); }
    }
}
