/*
 * Lets a UI evidence item be dragged with the pointer. During the drag the item fades and stops
 * blocking raycasts, and it snaps back to its start unless released over an EvidenceSlot. It needs
 * a RectTransform and a CanvasGroup on the same object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EvidenceDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private RectTransform rectTransform;
    private CanvasGroup canvasGroup;
    private Vector3 startPosition;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = rectTransform.position;

        canvasGroup.alpha = 0.6f;
        // With raycasts off, the pointer hits whatever lies under the dragged item, so a slot can
        // receive the drop and be reported as pointerEnter.
        canvasGroup.blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The pointer's screen position is assigned as the world position, which lines up with the
        // pointer on a screen-space overlay canvas.
        rectTransform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Only the object named by pointerEnter is tested for an EvidenceSlot, so releasing over a
        // child of a slot sends the item back.
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = true;

        // wenn nicht in Slot → zurück
        if (eventData.pointerEnter == null || eventData.pointerEnter.GetComponent<EvidenceSlot>() == null)
        {
            rectTransform.position = startPosition;
        }
    }
}
