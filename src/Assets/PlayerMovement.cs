/*
 * Reads WASD each frame and moves the CharacterController on the XZ plane. It also turns the body
 * toward the move direction, drives the IsWalking animator flag and loops a walking sound while
 * moving. StopWalkingSound lets other scripts silence the sound before disabling this component.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(AudioSource))]
public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 3f;
    public float rotationSpeed = 10f;
    public Animator animator;

    [Header("Laufsound")]
    public AudioClip walkingSound;
    [Range(0f, 1f)]
    public float walkingVolume = 1f;

    private CharacterController characterController;
    private AudioSource audioSource;

    void Start()
    {
        characterController = GetComponent<CharacterController>();

        audioSource = GetComponent<AudioSource>();
        audioSource.playOnAwake = false;
        audioSource.loop = true;
        audioSource.volume = walkingVolume;
        audioSource.clip = walkingSound;
    }

    void Update()
    {
        float x = 0f;
        float z = 0f;

        // Later checks override earlier ones: with A and D both held x is 1, and with W and S both
        // held z is -1.
        if (Keyboard.current.aKey.isPressed) x = -1;
        if (Keyboard.current.dKey.isPressed) x = 1;
        if (Keyboard.current.wKey.isPressed) z = 1;
        if (Keyboard.current.sKey.isPressed) z = -1;

        // The y component is always 0, so this script applies no gravity or vertical motion to the
        // controller.
        Vector3 direction = new Vector3(x, 0f, z);

        // Diagonals are normalized so they are not faster: (1,0,1) has a length of about 1.41 and
        // becomes length 1.
        if (direction.magnitude > 1f)
        {
            direction.Normalize();
        }

        // Bewegung
        characterController.Move(direction * moveSpeed * Time.deltaTime);

        // Drehung
        if (direction != Vector3.zero)
        {
            // With t = rotationSpeed × deltaTime, Slerp covers a fixed share of the remaining
            // angle each frame, about 0.17 at 10 and 60 fps, so the turn eases out.
            Quaternion targetRotation = Quaternion.LookRotation(direction);
            transform.rotation = Quaternion.Slerp(
                transform.rotation,
                targetRotation,
                rotationSpeed * Time.deltaTime
            );
        }

        // Animation
        bool isWalking = direction != Vector3.zero;
        // The Animator must have a bool parameter named "IsWalking".
        animator.SetBool("IsWalking", isWalking);

        //Laufsound
        if (isWalking)
        {
            // The isPlaying check keeps the looping clip from restarting every frame.
            if (walkingSound != null && !audioSource.isPlaying)
            {
                audioSource.Play();
            }
        }
        else
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }
    }

    public void StopWalkingSound()
    {
        if (audioSource != null)
        {
            audioSource.Stop();
        }
    }
}
