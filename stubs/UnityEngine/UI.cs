// Stand-in for the Unity engine: uGUI kept as data (UnityEngine.UI widgets, UnityEngine.EventSystems
// selection and pointer handlers, UnityEngine.Events listeners, RectTransform, Canvas, CanvasGroup,
// Animator parameters). Written for this project; nothing is drawn, the host calls the handlers.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Canvas : Behaviour
    {
        /// <summary>
        /// Does nothing in this stub, while Unity's version makes every canvas rebuild its pending
        /// layout and graphics at once.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour { }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() { calls.Clear(); }

        protected void Call(object[] args)
        {
            foreach (Delegate d in calls.ToArray())
            {
                try { d.DynamicInvoke(args); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }

        // Copy for an Instantiate clone: listeners whose target is a part of the original point at the clone's part.
        internal UnityEventBase CloneFor(Func<object, object> remap)
        {
            UnityEventBase c = (UnityEventBase)MemberwiseClone();
            c.calls = new List<Delegate>();
            foreach (Delegate d in calls)
            {
                object t = d.Target == null ? null : remap(d.Target);
                c.calls.Add(t != d.Target ? Delegate.CreateDelegate(d.GetType(), t, d.Method) : d);
            }
            return c;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void Invoke() { Call(new object[0]); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void Invoke(T0 arg0) { Call(new object[] { arg0 }); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static List<EventSystem> enabledSystems = new List<EventSystem>();
        GameObject selected;

        internal static void Reset() { enabledSystems.Clear(); }

        public static EventSystem current
        {
            get
            {
                for (int i = enabledSystems.Count - 1; i >= 0; i--)
                    if (Object.Alive(enabledSystems[i])) return enabledSystems[i];
                return null;
            }
        }

        void OnEnable() { enabledSystems.Remove(this); enabledSystems.Add(this); }
        void OnDisable() { enabledSystems.Remove(this); }

        public GameObject currentSelectedGameObject { get { return selected; } }

        public void SetSelectedGameObject(GameObject selection) { SetSelectedGameObject(selection, new BaseEventData(this)); }
        public void SetSelectedGameObject(GameObject selection, BaseEventData pointer)
        {
            if (selection == selected) return;
            GameObject old = selected;
            selected = selection;
            if (old != null)
                foreach (IDeselectHandler h in old.GetComponents<IDeselectHandler>()) h.OnDeselect(pointer);
            if (selection != null)
                foreach (ISelectHandler h in selection.GetComponents<ISelectHandler>()) h.OnSelect(pointer);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        string value = "";
        public string text { get { return value; } set { this.value = value ?? ""; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white };
        // explicit navigation target, set by the host
        public Selectable selectOnDown;

        /// <summary>
        /// Returns only the field the host set, even when it is null, while Unity's version
        /// searches for the nearest selectable below under automatic or vertical navigation and
        /// uses selectOnDown only for explicit navigation.
        /// </summary>
        public Selectable FindSelectableOnDown() { return selectOnDown; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// The event data is ignored, so any click fires onClick here, while Unity's Button reacts
        /// only to the left mouse button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        ToggleGroup toggleGroup;

        // Switching a grouped toggle on switches the others of its group off.
        public ToggleGroup group
        {
            get { return toggleGroup; }
            set { if (toggleGroup != null) toggleGroup.toggles.Remove(this); toggleGroup = value; if (value != null) value.toggles.Add(this); }
        }

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (on && toggleGroup != null)
                    foreach (Toggle other in toggleGroup.toggles.ToArray())
                        if (other != this) other.isOn = false;
                onValueChanged.Invoke(on);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();
    }

    public class InputField : Selectable, IPointerClickHandler, ISelectHandler, IDeselectHandler
    {
        string value = "";
        public string text { get { return value; } set { this.value = value ?? ""; } }
        /// <summary>
        /// Both handlers are empty, so selecting the field starts no editing here, while Unity's
        /// InputField activates editing with a caret on select and ends it on deselect.
        /// </summary>
        public void OnSelect(BaseEventData eventData) { }
        public void OnDeselect(BaseEventData eventData) { }
        public void OnPointerClick(PointerEventData eventData)
        {
            EventSystem es = EventSystem.current;
            if (es != null && isActiveAndEnabled && interactable) es.SetSelectedGameObject(gameObject, eventData);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public Vector2 normalizedPosition;
        /// <summary>
        /// Setting it only stores the value, while Unity's ScrollRect also moves its content to
        /// match.
        /// </summary>
        public float verticalNormalizedPosition { get { return normalizedPosition.y; } set { normalizedPosition.y = value; } }
    }

    public class LayoutElement : UIBehaviour
    {
        public float minHeight;
    }
}
