/*
 * Holds the two evidence items dropped into slots. When both are filled, it looks for a configured
 * pair matching their IDs; a match activates an object and unlocks a MullMovement. EvidenceSlot
 * fills the slots and calls CheckCombination after each drop.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvidenceCombinationManager : MonoBehaviour
{
    [System.Serializable]
    public class Combination
    {
        public string evidence1;
        public string evidence2;

        [Header("Objekt bei richtiger Kombination")]
        public GameObject objectToActivate;

        [Header("Mull freischalten")]
        public MullMovement movementToEnable;
    }

    public List<Combination> combinations = new List<Combination>();

    public Beweis slot1;
    public Beweis slot2;

    public void CheckCombination()
    {
        // Nothing is checked until both slots hold an item.
        if (slot1 == null || slot2 == null)
            return;

        foreach (Combination combo in combinations)
        {
            // Order does not matter: slot1 "B" with slot2 "A" matches a combination listing "A"
            // then "B". Only the first matching entry in the list is applied.
            if ((slot1.evidenceID == combo.evidence1 && slot2.evidenceID == combo.evidence2) ||
                (slot1.evidenceID == combo.evidence2 && slot2.evidenceID == combo.evidence1))
            {
                Debug.Log("Richtige Kombination!");

                // Objekt aktivieren
                if (combo.objectToActivate != null)
                {
                    combo.objectToActivate.SetActive(true);
                }

                // Movement freischalten
                if (combo.movementToEnable != null)
                {
                    combo.movementToEnable.interactionEnabled = true;
                }

                return;
            }
        }

        Debug.Log("Keine passende Kombination");
    }
}
