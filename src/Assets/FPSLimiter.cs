/*
 * Sets the global target frame rate once in Awake and keeps this object alive across scene loads.
 */
using UnityEngine;

public class FPSLimiter : MonoBehaviour
{
    [SerializeField]
    private int targetFPS = 60;

    private void Awake()
    {
        Application.targetFrameRate = targetFPS;
        DontDestroyOnLoad(gameObject);
    }
}
