using UnityEngine;
using UnityEngine.InputSystem;

public class InfoKey : MonoBehaviour
{
    public GameObject canvas;

    private bool isOpen = false;

    void Update()
    {
        if (Keyboard.current.iKey.wasPressedThisFrame)
        {
            // isOpen flips even when canvas is null, and the canvas is set from this flag rather
            // than from its own active state.
            isOpen = !isOpen;

            if (canvas != null)
                canvas.SetActive(isOpen);
        }
    }
}
