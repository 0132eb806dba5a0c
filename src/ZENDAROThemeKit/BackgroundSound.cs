using UnityEngine;

public class BackgroundSound : MonoBehaviour
{

    [SerializeField]
    [Range(0, 1)]
    private float volume = 1;
    [SerializeField]
    private AudioClip backgroundSoundClip;

    public void Awake()
    {
        // Hands the clip and volume to the shared player as soon as this object wakes.
        BackGroundSoundPlayer.Instance.setClip(backgroundSoundClip, volume);
    }
}
