/*
 * When enabled, this blocks mouse and keyboard input, hides both cursors and quits after quitDelay
 * seconds. Disabling the object before then cancels the pending quit.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class EndScreenQuit : MonoBehaviour
{
    [Header("Cursor")]
    [SerializeField]
    private cursor cursorScript;

    [Header("Zeit bis zum Beenden")]
    [SerializeField]
    private float quitDelay = 5f;

    private void OnEnable()
    {
        // Devices are disabled through the Input System, so readers of these devices get no
        // further input from them.
        InputSystem.DisableDevice(Mouse.current);
        InputSystem.DisableDevice(Keyboard.current);

        // Custom Cursor ausschalten
        if (cursorScript != null)
            cursorScript.HideCursor();

        //Cursor sperren
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;

        Invoke(nameof(QuitGame), quitDelay);
    }

    private void OnDisable()
    {
        CancelInvoke(nameof(QuitGame));
    }

    private void QuitGame()
    {
        // Application.Quit has no effect inside the Unity Editor.
        Application.Quit();
    }
}
