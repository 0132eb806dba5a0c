/*
 * One background-music player is created on first use and kept across scene loads, playing one
 * looping clip.
 */
using UnityEngine;

public class BackGroundSoundPlayer : MonoBehaviour
{
    private static BackGroundSoundPlayer instance;
    private AudioSource audioSource;

    public static BackGroundSoundPlayer Instance
    {
        get
        {
            if (!instance)
            {
                GameObject go = new GameObject("BackGroundSoundPlayer");
                DontDestroyOnLoad(go);
                // AddComponent runs Awake, so the AudioSource exists before Instance returns.
                instance = go.AddComponent<BackGroundSoundPlayer>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.loop = true;
    }

    public void setClip(AudioClip clip, float volume)
    {
        audioSource.volume = volume;
        // The volume is always applied, but the same clip is not restarted while it is already
        // playing.
        if (audioSource.clip == clip && audioSource.isPlaying)
            return;
        audioSource.clip = clip;
        audioSource.Play();
    }
}
