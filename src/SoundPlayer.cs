using UnityEngine;

/// <summary>
/// Plays the clips set on it by name, through the AudioSource on its object.
/// </summary>
public class SoundPlayer : MonoBehaviour {

    public AudioClip[] Clips;
    static SoundPlayer Instance;

    void Awake()
    {
        Instance = this;
    }

    public static void PlaySound(string name)
    {
        foreach (AudioClip clip in Instance.Clips)
        {
            if (clip.name == name)
            {
                Instance.audio.PlayOneShot(clip);
                return;
            }
        }
    }
}
