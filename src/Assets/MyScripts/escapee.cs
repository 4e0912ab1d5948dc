/*
 * Toggles the menu canvas with the Escape key, then shows or hides the custom cursor to match the
 * canvas's new state.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class escapee : MonoBehaviour
{
	public GameObject canvas;
	public cursor customCursor;


	void Update()
{
    if (Keyboard.current.escapeKey.wasPressedThisFrame)
    {
        bool state = !canvas.activeSelf;
        canvas.SetActive(state);
        
        if (state)
            customCursor.ShowCursor();
        else
            customCursor.HideCursor();
    }
}
}
