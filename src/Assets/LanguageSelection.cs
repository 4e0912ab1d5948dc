/*
 * Button handlers store the chosen language in LanguageManager and then load the scene named
 * "Buero". That scene must be in the build settings to load by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LanguageSelection : MonoBehaviour
{
    public void SelectGerman()
    {
        LanguageManager.Instance.SetGerman();
        StartGame();
    }

    public void SelectEnglish()
    {
        LanguageManager.Instance.SetEnglish();
        StartGame();
    }

    void StartGame()
    {
        SceneManager.LoadScene("Buero");
    }
}
