// Stand-in for Unity's UI, EventSystems and TextMeshPro packages, not Unity: images and buttons, the
// selected object, pointer, drag and drop events, and texts with their <link> tags. It draws nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Image : Behaviour
    {
        public Sprite sprite;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current => Host.behaviours.OfType<EventSystem>().FirstOrDefault(e => e.isActiveAndEnabled);
        public GameObject currentSelectedGameObject { get; private set; }
        /// <summary>
        /// Only stores the object; no select or deselect events are sent, as Unity's EventSystem
        /// does.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public GameObject pointerEnter, pointerDrag;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace TMPro
{
    [RequireComponent(typeof(RectTransform))]
    public class TMP_Text : Behaviour
    {
        public string text = "";

        // die Links aus den <link="id">…</link>-Tags; Tags nehmen keinen Platz ein
        public TMP_TextInfo textInfo
        {
            get
            {
                var links = new List<TMP_LinkInfo>();
                var link = new TMP_LinkInfo();
                int shown = 0;
                for (int i = 0; i < text.Length; i++)
                {
                    int end = text[i] == '<' ? text.IndexOf('>', i) : -1;
                    if (end < 0)
                    {
                        shown++;
                        continue;
                    }
                    string tag = text.Substring(i + 1, end - i - 1);
                    if (tag.StartsWith("link="))
                        link = new TMP_LinkInfo { id = tag.Substring(5).Trim('"'), first = shown };
                    else if (tag == "/link")
                    {
                        link.length = shown - link.first;
                        links.Add(link);
                    }
                    i = end;
                }
                return new TMP_TextInfo { linkInfo = links.ToArray() };
            }
        }
    }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo;
    }

    public struct TMP_LinkInfo
    {
        internal string id;
        internal int first, length;
        public string GetLinkID() => id;
    }

    public static class TMP_TextUtilities
    {
        // eine Zeile gleich breiter Zeichen ab der Position des Textes
        const float CharacterWidth = 10f, LineHeight = 20f;

        /// <summary>
        /// The camera is ignored and the text is a single line of 10-unit characters from the
        /// text's position, where TextMesh Pro measures the real glyphs. For example, a point 35
        /// units right and within 10 units vertically falls on character 3.
        /// </summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            Vector3 start = text.transform.position;
            if (System.Math.Abs(position.y - start.y) > LineHeight / 2f || position.x < start.x)
                return -1;
            int character = (int)((position.x - start.x) / CharacterWidth);
            TMP_LinkInfo[] links = text.textInfo.linkInfo;
            return System.Array.FindIndex(links, l => character >= l.first && character < l.first + l.length);
        }
    }
}
