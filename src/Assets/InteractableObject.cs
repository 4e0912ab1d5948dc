/*
 * Once interactionEnabled is set, this object highlights while the player is in range, and E
 * starts an interaction. Starting switches off player movement and visuals, hands the view to a
 * second camera and has the typewriter show the German or English text array. The next E press, or
 * an outside call to EndInteraction, restores movement, renderers, camera and cursor and stops the
 * text. isInteracting is the only state separating the two modes, and each transition sets it
 * first.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class InteractableObject : MonoBehaviour
{
    public Transform player;
    [Header("Interaktion")]
    public float interactionRadius = 3f;
    [Header("Freischaltung")]
    public bool interactionEnabled;

    [Header("Material")]
    public Material normalMaterial;
    public Material highlightMaterial;
    public int materialSlot = 0;

    [Header("Kameras")]
    public Camera playerCamera;
    public Camera interactionCamera;

    [Header("Dialog")]
    public WritingEffect typewriter;

    [Header("Dialog Deutsch")]
    [TextArea(3, 5)]
    public string[] germanTexts;

    [Header("Dialog Englisch")]
    [TextArea(3, 5)]
    public string[] englishTexts;

    [Header("Player")]
    public PlayerMovement playerMovement;
    public GameObject playerObject;

    private Renderer objectRenderer;
    private bool playerInRange;
    private bool isInteracting;

    void Start()
    {
        objectRenderer = GetComponent<Renderer>();

        if (interactionCamera != null)
            interactionCamera.gameObject.SetActive(false);

        ChangeMaterial(normalMaterial);
    }

    void Update()
    {
        // While interactionEnabled is false, Update returns before any E check. An interaction
        // that is already running can then only be closed through EndInteraction.
        if (!interactionEnabled)
        {
            ChangeMaterial(normalMaterial);
            return;
        }

        float dist = Vector3.Distance(player.position, transform.position);
        playerInRange = dist <= interactionRadius;

        if (!isInteracting)
        {
            if (playerInRange)
                ChangeMaterial(highlightMaterial);
            else
                ChangeMaterial(normalMaterial);
        }

        // Ending needs no range check, so once interacting, E closes the interaction from any
        // distance. The else-if keeps a single press from both starting and ending an interaction
        // in the same frame.
        if (playerInRange && !isInteracting && Keyboard.current.eKey.wasPressedThisFrame)
        {
            StartInteraction();
        }
        else if (isInteracting && Keyboard.current.eKey.wasPressedThisFrame)
        {
            EndInteraction();
        }
    }

    void ChangeMaterial(Material newMaterial)
    {
        if (newMaterial == null)
            return;

        Material[] mats = objectRenderer.materials;

        if (materialSlot < mats.Length)
        {
            mats[materialSlot] = newMaterial;
            objectRenderer.materials = mats;
        }
    }

    void StartInteraction()
    {
        isInteracting = true;

        // Spieler Movement deaktivieren + Laufsound stoppen
        if (playerMovement != null)
        {
            // The sound is stopped before the component is disabled. A disabled PlayerMovement no
            // longer runs its Update, which is where the walking sound would otherwise stop.
            playerMovement.StopWalkingSound();
            playerMovement.enabled = false;
        }

        // Spielerobjekt ausblenden
        if (playerObject != null)
        {
            // GetComponentsInChildren includes the player object itself, so every renderer under
            // it is hidden. EndInteraction re-enables all of them, including any that were off
            // beforehand.
            Renderer[] renderers = playerObject.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                r.enabled = false;
            }
        }

        // Interaktionskamera aktivieren
        if (playerCamera != null && interactionCamera != null)
        {
            // The swap happens only when both cameras are assigned; if either is missing, the view
            // stays on the player camera.
            playerCamera.gameObject.SetActive(false);
            interactionCamera.gameObject.SetActive(true);
        }

        // Text anzeigen        
        if (typewriter != null)
        {
            // If no LanguageManager exists, the English texts are shown.
            if (LanguageManager.Instance != null &&
                LanguageManager.Instance.IsGerman())
            {
                typewriter.ShowTexts(germanTexts);
            }
            else
            {
                typewriter.ShowTexts(englishTexts);
            }
        }

        // Cursor sichtbar
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        // The highlight is reset here because Update stops updating the material while
        // isInteracting is true.
        ChangeMaterial(normalMaterial);
    }

    public void EndInteraction()
    {
        isInteracting = false;

        // Spieler wieder aktivieren
        if (playerMovement != null)
            playerMovement.enabled = true;

        // Spielerobjekt wieder anzeigen
        if (playerObject != null)
        {
            Renderer[] renderers = playerObject.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                r.enabled = true;
            }
        }

        // Kamera zurück zur Spielerkamera
        if (interactionCamera != null && playerCamera != null)
        {
            interactionCamera.gameObject.SetActive(false);
            playerCamera.gameObject.SetActive(true);
        }

        // Text stoppen
        if (typewriter != null)
        {
            typewriter.StopWriting();
        }

        // Cursor wieder aus
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
}
