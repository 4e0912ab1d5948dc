/*
 * Fills a TMP text with the German or English string chosen by LanguageManager, falling back to
 * English when no manager exists.
 */
using UnityEngine;
using TMPro;

public class LanguageText : MonoBehaviour
{
    public TMP_Text textComponent;

    [TextArea(2, 10)]
    public string germanText;

    [TextArea(2, 10)]
    public string englishText;

    void Start()
    {
        UpdateLanguage();
    }

    /// <summary>
    /// This refreshes the text on every reactivation; on the first activation it runs before Start,
    /// so the text is set twice. A later language change shows only once UpdateLanguage runs again.
    /// </summary>
    void OnEnable()
    {
        UpdateLanguage();
    }

    public void UpdateLanguage()
    {
        if (textComponent == null)
            return;

        if (LanguageManager.Instance != null &&
            LanguageManager.Instance.IsGerman())
        {
            textComponent.text = germanText;
        }
        else
        {
            textComponent.text = englishText;
        }
    }
}
