/*
 * U toggles an investigation state. It disables the assigned movement, camera and typewriter
 * components and frees the cursor; the next press re-enables them and locks the cursor again.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class InvestigationMode : MonoBehaviour
{
    public MonoBehaviour playerMovement;
    public MonoBehaviour cameraMovement;
    public WritingEffect typewriter;

    private bool active = false;

    void Update()
    {
        if (Keyboard.current.uKey.wasPressedThisFrame)
        {
            ToggleInvestigation();
        }
    }

    void ToggleInvestigation()
    {
        active = !active;

        // Each component is set from the flag rather than flipped, so all three end up enabled
        // exactly when active is false.
        if (playerMovement != null)
            playerMovement.enabled = !active;

        if (cameraMovement != null)
            cameraMovement.enabled = !active;

        if (typewriter != null)
            typewriter.enabled = !active;

        Cursor.visible = active;

        Cursor.lockState = active
            ? CursorLockMode.None
            : CursorLockMode.Locked;
    }
}
