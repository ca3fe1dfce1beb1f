using UnityEngine;

/// <summary>
/// Plays the effect clips, unless the saved effects setting is off.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource effectSource;
    public AudioClip[] effectClips;

    void Awake()
    {
        Instance = this;
    }

    public void PlayEffect(string _effectName)
    {
        if (!DataManager.Instance.IsEffectOn)
        {
            return;
        }

        foreach (AudioClip clip in effectClips)
        {
            if (clip.name == _effectName)
            {
                effectSource.clip = clip;
                effectSource.Play();
                return;
            }
        }
    }
}
