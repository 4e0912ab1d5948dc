/*
 * Tags a draggable evidence item with the ID that EvidenceCombinationManager compares, as an
 * exact, case-sensitive string.
 */
using UnityEngine;

public class Beweis : MonoBehaviour {
    public string evidenceID;
}
