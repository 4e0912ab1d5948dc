/*
 * Hides the assigned text object at start and shows it when this object's collider is clicked.
 */
using UnityEngine;

public class ShowText : MonoBehaviour
{
    [Header("Text Objekt das angezeigt werden soll")]
    public GameObject textObject;

    void Start()
    {
        if (textObject != null)
        {
            textObject.SetActive(false);
        }
    }

    void OnMouseDown()
    {
        if (textObject != null)
        {
            textObject.SetActive(true);
        }
    }
}
