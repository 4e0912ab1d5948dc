/*
 * Keeps the selected language in a single instance that survives scene loads. Other scripts read
 * it through Instance, and German is the default.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public static LanguageManager Instance;

    public enum Language
    {
        German,
        English
    }

    public Language currentLanguage = Language.German;

    private void Awake()
    {
        // The first instance to wake keeps the static slot. Any later copy, for example one in a
        // reloaded scene, destroys its own GameObject, so the stored choice is kept.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

    public void SetGerman()
    {
        currentLanguage = Language.German;
    }

    public void SetEnglish()
    {
        currentLanguage = Language.English;
    }

    public bool IsGerman()
    {
        return currentLanguage == Language.German;
    }
}
