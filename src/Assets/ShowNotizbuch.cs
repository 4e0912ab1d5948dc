/*
 * Tab toggles the notebook canvas. Opening it turns off interaction on the listed
 * InteractableObjects, deactivates the listed GameObjects and calls ShowCursor on the cursor
 * script; closing reverses each step. Start hides the canvas and locks the system cursor.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class ShowNotizbuch : MonoBehaviour
{
    [Header("Canvas das angezeigt werden soll")]
    public GameObject canvasObject;

    [Header("Interaktionen während Notizbuch auschalten")]
    public InteractableObject[] interactableObjects;

    [Header("Objekte während Notizbuch deaktivieren")]
    public GameObject[] objectsToDisable;

    [Header("Custom Cursor")]
    public cursor cursorScript;

    void Start()
    {
        if (canvasObject != null)
            canvasObject.SetActive(false);

        Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {
        if (Keyboard.current.tabKey.wasPressedThisFrame && canvasObject != null)
        {
            // The new state comes from the canvas's own activeSelf rather than a stored flag.
            bool isActive = !canvasObject.activeSelf;
            canvasObject.SetActive(isActive);

            if (isActive)
            {
                // Interaktionen aus
                foreach (var obj in interactableObjects)
                {
                    // With interactionEnabled false, each object drops its highlight and ignores
                    // E; an interaction already open stays open.
                    if (obj != null)
                        obj.interactionEnabled = false;
                }

                // Objekte ausblenden
                foreach (var obj in objectsToDisable)
                {
                    if (obj != null)
                        obj.SetActive(false);
                }


                // Custom Cursor an
                if (cursorScript != null)
                    cursorScript.ShowCursor();
            }
            else
            {
                // Interaktionen wieder an
                foreach (var obj in interactableObjects)
                {
                    // Every listed object is unlocked on close, whatever its state was before
                    // opening.
                    if (obj != null)
                        obj.interactionEnabled = true;
                }

                // Objekte wieder anzeigen
                foreach (var obj in objectsToDisable)
                {
                    if (obj != null)
                        obj.SetActive(true);
                }

                // Custom Cursor aus
                if (cursorScript != null)
                    cursorScript.HideCursor();
            }
        }
    }
}
