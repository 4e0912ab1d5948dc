/*
 * Clears the UI selection resetTime seconds after ButtonClicked is called, so the clicked button
 * loses its selected highlight.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class buttonres : MonoBehaviour
{
    public Button button;
    public float resetTime = 2f;
    public void ButtonClicked()
    {
        StartCoroutine(ResetButton());
    }

    IEnumerator ResetButton()
    {
        yield return new WaitForSeconds(resetTime);
        EventSystem.current.SetSelectedGameObject(null);

    }
}
