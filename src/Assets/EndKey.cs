/*
 * Highlights this object while the player is in range and opens a canvas when E is pressed in
 * range. It does nothing until interactionEnabled is set, which MullMovement does once its move
 * finishes. Update recomputes range and material every frame, and ChangeMaterial swaps one slot on
 * the renderer fetched in Start.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class EndKey : MonoBehaviour
{
    public Transform player;
    [Header("Interaktion")]
    public float interactionRadius = 3f;
    public bool interactionEnabled;

    [Header("Material")]
    public Material normalMaterial;
    public Material highlightMaterial;
    public int materialSlot = 0;

    [Header("Canvas")]
    public GameObject canvasObject;

    private Renderer objectRenderer;
    private bool playerInRange;
    private bool canvasOpen;

    void Start()
    {
        objectRenderer = GetComponent<Renderer>();

        if (canvasObject != null)
            canvasObject.SetActive(false);

        ChangeMaterial(normalMaterial);
    }

    void Update()
    {
        if (!interactionEnabled)
        {
            ChangeMaterial(normalMaterial);
            return;
        }

        float dist = Vector3.Distance(player.position, transform.position);
        // Range is inclusive: with a radius of 3, a distance of exactly 3 still counts as in
        // range.
        playerInRange = dist <= interactionRadius;

        if (playerInRange)
            ChangeMaterial(highlightMaterial);
        else
            ChangeMaterial(normalMaterial);

        // canvasOpen is set in OpenCanvas and nothing here clears it, so this component opens the
        // canvas at most once.
        if (playerInRange && !canvasOpen && Keyboard.current.eKey.wasPressedThisFrame)
        {
            OpenCanvas();
        }
    }

    void OpenCanvas()
    {
        if (canvasObject == null)
            return;

        canvasOpen = true;

        canvasObject.SetActive(true);
    }

    void ChangeMaterial(Material newMaterial)
    {
        if (newMaterial == null)
            return;

        // The materials property returns a copy of the array, so the edited array must be assigned
        // back for the swap to show. A slot index at or beyond the material count is ignored.
        Material[] mats = objectRenderer.materials;

        if (materialSlot < mats.Length)
        {
            mats[materialSlot] = newMaterial;
            objectRenderer.materials = mats;
        }
    }
}
