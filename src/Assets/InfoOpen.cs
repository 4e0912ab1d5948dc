/*
 * Deactivates its own object disableTime seconds after Start. Start runs only once, so later
 * reactivations are not timed.
 */
using UnityEngine;

public class InfoOpen : MonoBehaviour
{
    public float disableTime = 5f;

    void Start()
    {
        Invoke("DisableObject", disableTime);
    }

    void DisableObject()
    {
        gameObject.SetActive(false);
    }
}
