using Core.Enitites;
using UnityEngine;

namespace Core.Systems {
  // A scene's sound effects: clips "Audio/" + name from Resources, played on the scene's AudioSource.
  public class AudioPlayer {
    private readonly AudioSource source;

    public AudioPlayer(AudioSource source) {
      this.source = source;
    }

    public AudioClip GetAudioClip(string clipName) {
      return Resources.Load<AudioClip>("Audio/" + clipName);
    }

    public void PlayOneShot(string clipName) {
      PlayOneShot(GetAudioClip(clipName), 1f);
    }

    public void PlayOneShot(AudioClip clip, float volume) {
      if (clip) source.PlayOneShot(clip, volume);
    }
  }

  // Where dumped objects go: each decides what dumping means to it.
  public class Trash {
    public bool Dump(IObject obj) {
      return obj.OnDump();
    }
  }
}
