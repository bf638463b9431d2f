using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
    public enum SoundType
    {
        BallMove,
        PassPortal,
        GetDiamond,
        Crush
    }

    /// <summary>
    /// One clip a sound, in SoundType order.
    /// </summary>
    public AudioClip[] sounds;

    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound(SoundType type)
    {
        audioSource.PlayOneShot(sounds[(int)type]);
    }
}
