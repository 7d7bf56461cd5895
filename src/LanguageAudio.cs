using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads sounds from Resources and keeps them by name: localized ones from
/// Sounds/LANGUAGE/GROUP/NAME for the current language, the others from Sounds/GROUP/NAME.
/// There is one instance, reached through Instance, which Awake sets.
/// </summary>
public class LanguageAudio : MonoBehaviour
{
    public static LanguageAudio Instance;

    private Dictionary<string, AudioClip> sounds;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        sounds = new Dictionary<string, AudioClip>();
    }

    /// <summary>
    /// A clip that is not there is kept as null, so GetSoundByName returns null for it.
    /// </summary>
    public void LoadSoundByName(string name, bool localized, string group)
    {
        string path = "Sounds/" + group + "/" + name;
        if (localized)
        {
            path = "Sounds/" + Languages.Instance.GetLanguageName() + "/" + group + "/" + name;
        }

        sounds[name] = Resources.Load<AudioClip>(path);
    }

    public AudioClip GetSoundByName(string name, bool localized)
    {
        AudioClip clip;
        sounds.TryGetValue(name, out clip);
        return clip;
    }

    /// <summary>
    /// Forgets every kept sound, so the next loads use the current language.
    /// </summary>
    public void ReleaseLanguageSounds()
    {
        sounds.Clear();
    }
}
