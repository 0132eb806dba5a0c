// Stand-in for Unity's AudioSource: nothing is heard; each clip played is kept where a caller can read it,
// and a source counts as playing once it has played a clip.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        // Runtime state, not copied by Instantiate.
        [System.NonSerialized] bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }

        // Stand-in only: every clip played (Play and PlayOneShot), in order.
        [System.NonSerialized] public readonly List<AudioClip> playedClips = new List<AudioClip>();

        public bool isPlaying => playing && isActiveAndEnabled;

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            playedClips.Add(clip);
            playing = true;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
                return;
            }
            if (isActiveAndEnabled) playedClips.Add(clip);
        }
    }
}
