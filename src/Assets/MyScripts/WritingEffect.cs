/*
 * Shows a caller-supplied list of strings one at a time, typing each letter by letter with
 * letterDelay seconds between letters. ShowTexts replaces the queue and starts the first line.
 * Update uses the space key to complete a line in progress or move to the next, and an empty queue
 * clears the text. StopWriting halts the coroutine and resets all state, so a later ShowTexts
 * starts clean.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class WritingEffect : MonoBehaviour
{
    public TMP_Text textComponent;
    public float letterDelay = 0.05f;

    private Queue<string> textQueue = new Queue<string>();
    private Coroutine typingCoroutine;
    private bool isTyping = false;
    private string currentText;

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
            // With the default 0.05 this gives about 20 letters per second.
            yield return new WaitForSeconds(letterDelay);
        }

        isTyping = false;
    }
    public void StopWriting()
    {
        if (typingCoroutine != null)
        {
            StopCoroutine(typingCoroutine);
            // Clearing the handle keeps ShowNextText from stopping a coroutine that has already
            // been halted.
            typingCoroutine = null;
        }
        isTyping = false;
        currentText = "";
        textQueue.Clear();
        textComponent.text = "";
    }
}
