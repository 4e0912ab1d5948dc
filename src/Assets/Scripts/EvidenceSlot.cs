/*
 * Accepts a dropped evidence item: moves it under this slot, centers it on the slot, records it as
 * slot 1 or 2 in the manager and runs a combination check.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EvidenceSlot : MonoBehaviour, IDropHandler
{
    public EvidenceCombinationManager manager;
    public int slotNumber;

    public void OnDrop(PointerEventData eventData)
    {
        Beweis beweis = eventData.pointerDrag.GetComponent<Beweis>();

        if (beweis != null)
        {
            eventData.pointerDrag.transform.SetParent(transform);
            eventData.pointerDrag.transform.position = transform.position;

            // Any slotNumber other than 1 or 2 still parents the item and runs the check but
            // records nothing.
            if (slotNumber == 1)
                manager.slot1 = beweis;

            if (slotNumber == 2)
                manager.slot2 = beweis;

            manager.CheckCombination();
        }
    }
}
