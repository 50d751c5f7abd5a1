// Stand-in for UnityEngine.EventSystems (Unity's uGUI event system): event data, the handler interfaces, EventSystem and EventTrigger.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnRectTransformDimensionsChange() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }

        // On a placeholder object a part that the missing prefab would have wired is a blank child named after it.
        internal T Part<T>(ref T part, string name) where T : Component
        {
            if (part == null && gameObject.m_IsPlaceholder) part = Placeholders.MakeChildPath(transform, name).GetComponent<T>();
            return part;
        }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        protected override void OnEnable() { current = this; }
        protected override void OnDisable() { if (current == this) current = null; }
        // No real pointer reaches the stand-in, so no pointer is ever over UI.
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position;
        public Vector2 delta;
        public InputButton button;
        public GameObject pointerPress;
        public GameObject pointerDrag;
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }

    public enum EventTriggerType { PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, Drop = 6, BeginDrag = 13, EndDrag = 14 }

    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler,
        IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray())
                if (entry.eventID == id && entry.callback != null) entry.callback.Invoke(eventData);
        }

        public virtual void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
        public virtual void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
        public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
        public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
        public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
        public virtual void OnDrop(PointerEventData eventData) { Execute(EventTriggerType.Drop, eventData); }
    }

    // Sends a click or a drag to objects the way the EventSystem does for a real pointer: each event goes to the
    // first object, from the target up through its parents, that has an active and enabled handler for it; a handler's
    // exception is logged, as Unity does.
    public static class ExecuteEvents
    {
        public static GameObject ExecuteHierarchy<T>(GameObject root, PointerEventData eventData, Action<T, PointerEventData> functor)
        {
            for (Transform t = root != null ? root.transform : null; t != null; t = t.parent)
            {
                bool handled = false;
                foreach (Component c in t.gameObject.GetComponents<Component>())
                {
                    if (!(c is T) || (c is Behaviour && !((Behaviour)c).isActiveAndEnabled)) continue;
                    try { functor((T)(object)c, eventData); }
                    catch (Exception e) { Debug.LogException(e); }
                    handled = true;
                }
                if (handled) return t.gameObject;
            }
            return null;
        }

        static PointerEventData NewData(GameObject go)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = RectTransformUtility.WorldToScreenPoint(null, go.transform.position);
            Input.mousePosition = data.position;
            return data;
        }

        // The OnMouse* messages a pointer sends to the scripts of the object it is over (colliders in Unity). Returns whether one has it.
        static bool Mouse(GameObject go, string message)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool found = false;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) found |= Engine.FindMethod(mb.GetType(), message, 0) != null;
            if (found) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            return found;
        }

        // Pointer down, up and click on go. Returns false when go is inactive or nothing took the click.
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            PointerEventData data = NewData(go);
            Mouse(go, "OnMouseEnter");
            data.pointerPress = ExecuteHierarchy<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown(d));
            Mouse(go, "OnMouseDown");
            ExecuteHierarchy<IPointerUpHandler>(data.pointerPress ?? go, data, (h, d) => h.OnPointerUp(d));
            bool mouse = Mouse(go, "OnMouseUp");
            return ExecuteHierarchy<IPointerClickHandler>(go, data, (h, d) => h.OnPointerClick(d)) != null || mouse;
        }

        // Drags from one object onto another: down and begin drag on from, the pointer moves onto to (drag, exit, enter),
        // then up, drop on to and end drag on from.
        public static bool Drag(GameObject from, GameObject to)
        {
            if (from == null || !from.activeInHierarchy) return false;
            PointerEventData data = NewData(from);
            data.pointerPress = ExecuteHierarchy<IPointerDownHandler>(from, data, (h, d) => h.OnPointerDown(d));
            bool mouse = Mouse(from, "OnMouseDown");
            Vector2 end = to != null ? RectTransformUtility.WorldToScreenPoint(null, to.transform.position) : data.position;
            data.delta = end - data.position;
            data.pointerDrag = ExecuteHierarchy<IBeginDragHandler>(from, data, (h, d) => h.OnBeginDrag(d));
            data.position = end;
            Input.mousePosition = end;
            ExecuteHierarchy<IDragHandler>(data.pointerDrag ?? from, data, (h, d) => h.OnDrag(d));
            ExecuteHierarchy<IPointerExitHandler>(from, data, (h, d) => h.OnPointerExit(d));
            Mouse(from, "OnMouseExit");
            bool over = to != null && to.activeInHierarchy;
            if (over)
            {
                ExecuteHierarchy<IPointerEnterHandler>(to, data, (h, d) => h.OnPointerEnter(d));
                Mouse(to, "OnMouseEnter");
            }
            ExecuteHierarchy<IPointerUpHandler>(data.pointerPress ?? from, data, (h, d) => h.OnPointerUp(d));
            Mouse(from, "OnMouseUp");
            if (over) ExecuteHierarchy<IDropHandler>(to, data, (h, d) => h.OnDrop(d));
            ExecuteHierarchy<IEndDragHandler>(data.pointerDrag ?? from, data, (h, d) => h.OnEndDrag(d));
            return data.pointerDrag != null || mouse;
        }
    }
}
