/*
 * Once unlocked, this object highlights when the player is near, and E slides it to targetPosition
 * at moveSpeed while a clip plays once. On arrival it snaps onto the target and unlocks the
 * assigned EndKey, which Start keeps locked until then. hasMoved makes the move one-shot: after
 * arrival Update returns early and the object no longer reacts.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(AudioSource))]
public class MullMovement : MonoBehaviour
{
    [Header("Freischaltung")]
    public bool interactionEnabled;

    [Header("Spieler")]
    public Transform player;
    [Header("Interaktion")]
    public float interactionRadius = 3f;

    [Header("Material")]
    public Material normalMaterial;
    public Material highlightMaterial;
    public int materialSlot = 0;

    [Header("Bewegung")]
    public Transform targetPosition;
    public float moveSpeed = 3f;

    [Header("Nach Bewegung freischalten")]
    public EndKey endKeyToEnable;

    [Header("Sound")]
    public AudioClip movementSound;
    [Range(0f, 1f)]
    public float movementVolume = 1f;

    private Renderer objectRenderer;
    private AudioSource audioSource;
    private bool playerInRange;
    private bool hasMoved;
    private bool isMoving;

    void Start()
    {
        objectRenderer = GetComponent<Renderer>();
        audioSource = GetComponent<AudioSource>();

        // The source is set for one-shot playback. movementVolume is also passed to PlayOneShot,
        // which scales the source volume by it again.
        audioSource.playOnAwake = false;
        audioSource.loop = false;
        audioSource.volume = movementVolume;

        if (endKeyToEnable != null)
            endKeyToEnable.interactionEnabled = false;

        ChangeMaterial(normalMaterial);
    }

    void Update()
    {
        // This check comes first, so clearing interactionEnabled mid-move also pauses the movement
        // until it is set again.
        if (!interactionEnabled)
        {
            ChangeMaterial(normalMaterial);
            return;
        }

        if (isMoving)
        {
            // MoveTowards moves at most moveSpeed × deltaTime per frame and never overshoots: at
            // speed 3 and 60 fps that is 0.05 units per frame.
            transform.position = Vector3.MoveTowards(
                transform.position,
                targetPosition.position,
                moveSpeed * Time.deltaTime
            );

            // Within 0.01 of the target, the object is snapped onto it, the move is marked done
            // and the EndKey is unlocked.
            if (Vector3.Distance(transform.position, targetPosition.position) < 0.01f)
            {
                transform.position = targetPosition.position;
                isMoving = false;
                hasMoved = true;
                ChangeMaterial(normalMaterial);

                if (endKeyToEnable != null)
                    endKeyToEnable.interactionEnabled = true;
            }

            // While moving, no range check or input is processed.
            return;
        }

        if (hasMoved)
            return;

        float dist = Vector3.Distance(player.position, transform.position);
        playerInRange = dist <= interactionRadius;

        if (playerInRange)
            ChangeMaterial(highlightMaterial);
        else
            ChangeMaterial(normalMaterial);

        if (playerInRange && Keyboard.current.eKey.wasPressedThisFrame)
        {
            MoveObject();
        }
    }

    void MoveObject()
    {
        // Without a target the press is ignored and nothing is marked as moving, so the object can
        // be triggered again.
        if (targetPosition == null)
            return;

        isMoving = true;

        if (movementSound != null)
        {
            // With movementVolume at 0.5, the clip plays at 0.5 × 0.5 = 0.25 of full volume.
            audioSource.PlayOneShot(movementSound, movementVolume);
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
}
