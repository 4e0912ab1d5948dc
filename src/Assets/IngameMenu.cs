/*
 * Escape toggles a pause menu. Pausing shows the canvas, stops scaled time, frees the cursor and
 * disables the listed scripts; resuming reverses each step.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class IngameMenu : MonoBehaviour
{
    [Header("Menü")]
    public GameObject canvas;

    [Header("Scripts deaktivieren während das Menü offen ist")]
    public MonoBehaviour[] scriptsToDisable;

    private bool isPaused = false;

    void Start()
    {
        canvas.SetActive(false);
        // Time.timeScale is global and persists across scene loads, so this clears a 0 left behind
        // by an earlier pause.
        Time.timeScale = 1f;
    }

    void Update()
    {
        // Update still runs when timeScale is 0, so Escape keeps working while the game is paused.
        if (Keyboard.current.escapeKey.wasPressedThisFrame)
        {
            isPaused = !isPaused;
            canvas.SetActive(isPaused);

            if (isPaused)
                PauseGame();
            else
                ResumeGame();
        }
    }

    void PauseGame()
    {
        Time.timeScale = 0f;

        //Cursor einblenden
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        foreach (MonoBehaviour script in scriptsToDisable)
        {
            if (script != null)
                script.enabled = false;
        }
    }

    void ResumeGame()
    {
        Time.timeScale = 1f;

        //Cursor wieder verstecken
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;

        // Every listed script is re-enabled on resume, whatever its state was before pausing.
        foreach (MonoBehaviour script in scriptsToDisable)
        {
            if (script != null)
                script.enabled = true;
        }
    }
}
