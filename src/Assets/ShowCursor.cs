/*
 * Shows and unlocks the cursor while this object is enabled. Disabling hides it but leaves the
 * lock state unchanged.
 */
using UnityEngine;

public class ShowCursor : MonoBehaviour
{
    void OnEnable()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    void OnDisable()
    {
        Cursor.visible = false;
    }
}
