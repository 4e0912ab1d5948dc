/*
 * On a click, finds the TextMeshPro link under the pointer and logs its ID. For the link ID key,
 * it recolours the tagged phrase by rewriting its colour markup in the text.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class ClickHandlerText : MonoBehaviour, IPointerClickHandler
{
    public TMP_Text textComponent;

    public void OnPointerClick(PointerEventData eventData)
    {
        // The null camera fits a screen-space overlay canvas; -1 means no link was hit.
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(textComponent, eventData.position, null);

        if (linkIndex != -1)
        {
            TMP_LinkInfo linkInfo = textComponent.textInfo.linkInfo[linkIndex];
            string linkID = linkInfo.GetLinkID(); 

            Debug.Log("Geklickt: " + linkID);

            ChangeLinkColor(linkID);
        }
    }

    void ChangeLinkColor(string id)
    {
        string newText = textComponent.text;

        if (id == "key")
        {

            // Replace matches only this exact markup, so once the colour is changed, later clicks
            // leave the text as it is.
            newText = newText.Replace("<color=#00FFFF>alten Schlüssel</color>", "<color=#FF0000>alten Schlüssel</color>");
            textComponent.text = newText;
        }
    }
}
