using UnityEngine;

/// <summary>
/// The language of the spoken item names and phrases. There is one instance, reached through
/// Instance, which Awake sets. The choice is saved as the int of its SystemLanguage.
/// </summary>
public class Languages : MonoBehaviour
{
    public static Languages Instance;

    private const string LanguageKey = "Language";

    private SystemLanguage language;

    // The languages the game has sounds and a table button for.
    private static readonly SystemLanguage[] Offered = { SystemLanguage.English, SystemLanguage.Russian, SystemLanguage.German, SystemLanguage.French, SystemLanguage.Spanish };

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Takes the saved choice, or the device's language when nothing was saved; a device language
    /// the game has no sounds for starts in English.
    /// </summary>
    public void Init()
    {
        SystemLanguage device = System.Array.IndexOf(Offered, Application.systemLanguage) >= 0 ? Application.systemLanguage : SystemLanguage.English;
        language = (SystemLanguage)PlayerPrefs.GetInt(LanguageKey, (int)device);
    }

    /// <summary>
    /// The SystemLanguage name, e.g. "English"; it names the language's folder under Sounds.
    /// </summary>
    public string GetLanguageName()
    {
        return language.ToString();
    }

    /// <summary>
    /// Sets and saves the language with this SystemLanguage name. An unknown name leaves the
    /// language as it is.
    /// </summary>
    public void SetLanguageByName(string name)
    {
        if (!System.Enum.IsDefined(typeof(SystemLanguage), name))
        {
            print("Unknown language: " + name);
            return;
        }

        language = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), name);
        PlayerPrefs.SetInt(LanguageKey, (int)language);
    }
}
