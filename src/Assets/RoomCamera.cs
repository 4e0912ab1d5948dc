/*
 * Turns the camera a few degrees around its vertical axis, relative to its starting rotation, to
 * follow the player's x position between the room bounds. It runs in LateUpdate, after the frame's
 * Update calls have moved the player.
 */
using UnityEngine;

public class RoomCamera : MonoBehaviour
{
    public Transform player;

    public float roomLeft = -10f;
    public float roomRight = 10f;

    public float maxRotation = 10f;

    public float rotationSpeed = 2f;

    private Quaternion startRotation;

    void Start()
    {
        startRotation = transform.rotation;
    }

    void LateUpdate()
    {
        // InverseLerp clamps to 0..1, so after rescaling to -1..1 the angle stays within
        // ±maxRotation. For example, with bounds -10..10 and x = 5: t = 0.75, normalized = 0.5,
        // angle = 5°.
        float t = Mathf.InverseLerp(roomLeft, roomRight, player.position.x);

        float normalized = (t - 0.5f) * 2f;

        float targetRotation = normalized * maxRotation;

        Quaternion target = startRotation * Quaternion.Euler(0f, targetRotation, 0f);

        transform.rotation = Quaternion.Lerp(
            transform.rotation,
            target,
            rotationSpeed * Time.deltaTime
        );
    }
}
