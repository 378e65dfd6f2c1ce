// Stand-in for Unity's UI and events: UnityEngine.UI (Graphic, Image, Text, Button), UnityEngine.Events, UnityEngine.EventSystems.
using System;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        /// <summary>
        /// Does nothing here, while Unity's Clear empties the helper's vertex and index lists.
        /// </summary>
        public void Clear() { }
    }

    // Nothing is drawn: a graphic keeps its colour and whether it takes pointer events.
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        protected virtual void OnPopulateMesh(VertexHelper vh) { }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }
    }

    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is ignored here, where Unity keeps it in the event data.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 pressPosition { get; set; }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, PointerEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown(d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp(d);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick(d);

        // Calls functor on each component of target that is a T (behaviours only when active and enabled).
        public static void Execute<T>(GameObject target, PointerEventData eventData, EventFunction<T> functor)
        {
            if (!target) return;
            foreach (var c in target.components.ToArray())
            {
                if (!(c is T h) || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
                try { functor(h, eventData); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
