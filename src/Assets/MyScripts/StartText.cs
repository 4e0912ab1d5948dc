/*
 * Types a single intro line letter by letter, in German or English depending on the language
 * manager, then after a fixed delay clears it, unlocks the listed interactables and deactivates
 * its own GameObject. Start picks the line and schedules DisableObject; ShowTexts fills the queue
 * and ShowNextText starts the TypeText coroutine. Update lets the space key either finish the
 * current line instantly or advance to the next one. Update and the coroutine share isTyping and
 * currentText.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using TMPro;

public class StartText : MonoBehaviour
{
    public TMP_Text textComponent;
    public float letterDelay = 0.05f;

    [Header("Interaktionen freischalten")]
    public List<GameObject> enableObjects;
    [Header("Objekt deaktivieren")]
    public float disableTime = 5f;

    private Queue<string> textQueue = new Queue<string>();
    private Coroutine typingCoroutine;
    private bool isTyping = false;
    private string currentText;

    void Start()
    {
        string[] textsGerman = new string[] {
        "Vielleicht sollte ich langsam nach Hause... Aber wo ist nur wieder mein Schlüssel?"
        };

        string[] textsEnglish = new string[] {
        "Maybe I should head home now... But where is my key again?"
        };

        // Falls back to English when no LanguageManager instance exists.
        if (LanguageManager.Instance != null && LanguageManager.Instance.IsGerman())
        {
            ShowTexts(textsGerman);
        }
        else
        {
            ShowTexts(textsEnglish);
        }
        // Runs on its own timer, whether or not the player has finished reading or pressed space.
        Invoke("DisableObject", disableTime);
    }


    public void ShowTexts(string[] texts)
    {
        textQueue.Clear();
        foreach (string text in texts)
        {
            textQueue.Enqueue(text);
        }
        ShowNextText();
    }

    void Update()
    {
        if (UnityEngine.InputSystem.Keyboard.current.spaceKey.wasPressedThisFrame)
        {
            if (isTyping)
            {
                StopCoroutine(typingCoroutine);
                // The coroutine is stopped mid-line, so writing the full string stands in for the
                // letters it never appended.
                textComponent.text = currentText;
                isTyping = false;
            }
            else
            {
                ShowNextText();
            }
        }
    }

    void ShowNextText()
    {
        if (textQueue.Count == 0)
        {
            textComponent.text = "";
            return;
        }

        currentText = textQueue.Dequeue();

        // Without this stop, two coroutines could append letters to the same text at once.
        if (typingCoroutine != null)
        {
            StopCoroutine(typingCoroutine);
        }

        typingCoroutine = StartCoroutine(TypeText());

    }

    IEnumerator TypeText()
    {
        isTyping = true;
        textComponent.text = "";

        foreach (char letter in currentText)
        {
            textComponent.text += letter;
            yield return new WaitForSeconds(letterDelay);
        }

        isTyping = false;

    }

    void DisableObject()
    {
        textComponent.text = "";

        foreach (GameObject obj in enableObjects)
        {
            InteractableObject interactable = obj.GetComponent<InteractableObject>();
            if (interactable != null)
            {
                // Both the component and its interaction flag are switched on, so objects start
                // out fully disabled.
                interactable.enabled = true;
                interactable.interactionEnabled = true;
            }
        }
        gameObject.SetActive(false);
    }
}
