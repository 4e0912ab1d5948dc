/*
 * Deactivates its own object disableTime seconds after each activation, because every OnEnable
 * schedules a fresh timer.
 */
using UnityEngine;

public class Selbstzerstoerung : MonoBehaviour
{
    public float disableTime = 5f;

    void OnEnable()
    {
        Invoke("DisableObject", disableTime);
    }

    void DisableObject()
    {
        gameObject.SetActive(false);
    }
}
