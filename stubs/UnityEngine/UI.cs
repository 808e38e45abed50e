// Stand-in for Unity's UI and event system: graphics keep what they show, and the raycaster finds
// the ones under a screen point.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.EventSystems
{
    public sealed class EventSystem : Component { }

    public sealed class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;

        /// <summary>The rectangle's width and height, centred on the object's position (RectTransform's part).</summary>
        public Vector2 size { get; set; }
    }

    public sealed class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public sealed class GraphicRaycaster : Component
    {
        /// <summary>The shown raycast targets under this canvas whose rectangle holds the point; the screen centre is the canvas origin.</summary>
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            float x = eventData.position.x - Screen.width / 2f, y = eventData.position.y - Screen.height / 2f;
            foreach (Graphic g in GetComponentsInChildren<Graphic>())
            {
                Vector3 p = g.transform.position;
                if (g.raycastTarget && 2 * System.Math.Abs(x - p.x) < g.size.x && 2 * System.Math.Abs(y - p.y) < g.size.y)
                    resultAppendList.Add(new RaycastResult { gameObject = g.gameObject });
            }
        }
    }
}
