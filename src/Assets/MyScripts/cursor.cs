/*
 * Replaces the system pointer with a sprite on a screen-space overlay canvas, built in Start and
 * moved to the mouse position each frame. The sprite shows while ShowCursor has set the force flag
 * or while any listed camera is active and enabled. The system cursor stays hidden until OnDestroy
 * restores it. ShowCursor and HideCursor, called from other scripts such as the escape menu, also
 * switch the lock state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class cursor : MonoBehaviour
{
    [Header("Cursor")]
    [SerializeField] private Sprite cursorSprite;
    [SerializeField] private float cursorSize = 64f;

    [Header("Cursor anzeigen bei")]
    [SerializeField] private Camera[] cursorVisibleCameras;


    private Canvas canvas;
    private Image cursorImage;
    private bool forceShowCursor = false;

    void Start()
    {

        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.None;


        GameObject canvasObj = new GameObject("Cursor Canvas");
        canvas = canvasObj.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        // The high sorting order draws the cursor above other overlay canvases.
        canvas.sortingOrder = 9999;


        GameObject cursorObj = new GameObject("Custom Cursor");
        cursorObj.transform.SetParent(canvas.transform, false);


        this.cursorImage = cursorObj.AddComponent<Image>();
        this.cursorImage.sprite = cursorSprite;
        this.cursorImage.rectTransform.sizeDelta = new Vector2(cursorSize, cursorSize);
        // Stays hidden until the first visibility check in Update.
        this.cursorImage.enabled = false;
    }

    void Update()
    {

        Cursor.visible = false;


        if (Mouse.current != null)
        {
            Vector2 mousePos = Mouse.current.position.ReadValue();
            // Overlay canvas positions are in screen pixels, so the raw mouse position can be used
            // directly.
            this.cursorImage.rectTransform.position = mousePos;
        }

        CheckCursorVisibility();
    }

    void CheckCursorVisibility()
    {
        bool shouldShow = false;


        if (forceShowCursor)
        {
            shouldShow = true;
        }


        if (!shouldShow)
        {
            foreach (Camera cam in cursorVisibleCameras)
            {
                if (cam != null && cam.isActiveAndEnabled)
                {
                    shouldShow = true;
                    break;
                }
            }
        }


        this.cursorImage.enabled = shouldShow;

       
        Cursor.visible = false;

        if (shouldShow)
        {
            // This unlock also overrides HideCursor's lock whenever a listed camera is active.
            Cursor.lockState = CursorLockMode.None;
        }
    }

    public void ShowCursor()
    {
        forceShowCursor = true;
        Cursor.lockState = CursorLockMode.None;
    }

    public void HideCursor()
    {
        forceShowCursor = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    void OnDestroy()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }
}
