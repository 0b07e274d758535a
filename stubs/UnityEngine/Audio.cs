// Stand-in for UnityEngine's AudioClip and AudioSource (the engine is not here): nothing is heard;
// an AudioSource prints one line for what it does: "[sound] play NAME" (with " (muted)" when muted,
// " (loop)" when looping), "[sound] stop NAME", "[sound] mute NAME" / "[sound] unmute NAME" when a
// looping source that plays changes its mute.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip clipValue;
        [SerializeField]
        private bool muteValue;
        private bool playing;

        public AudioClip clip
        {
            get
            { return clipValue; }
            set
            { clipValue = value; }
        }

        public bool loop { get; set; }

        public float volume { get; set; } = 1f;

        public bool mute
        {
            get
            { return muteValue; }
            set
            {
                if (value != muteValue && playing)
                {
                    Console.Out.WriteLine("[sound] " + (value ? "mute " : "unmute ") + ClipName);
                }
                muteValue = value;
            }
        }

        /// <summary>A looping source plays until stopped; a single shot has no length here and ends at once.</summary>
        public bool isPlaying
        {
            get
            { return playing; }
        }

        public void Play()
        {
            playing = loop;
            Console.Out.WriteLine("[sound] play " + ClipName + (loop ? " (loop)" : "") + (muteValue ? " (muted)" : ""));
        }

        public void Stop()
        {
            if (playing)
            {
                Console.Out.WriteLine("[sound] stop " + ClipName);
            }
            playing = false;
        }

        private string ClipName
        {
            get
            { return clipValue == null ? "(no clip)" : clipValue.name; }
        }
    }
}
