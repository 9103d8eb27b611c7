// Stand-in for Unity's UI (UnityEngine.UI, CanvasGroup, UnityEngine.Events,
// UnityEngine.EventSystems): controls, events, and the pointer that the EventSystem routes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToList()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (var call in calls.ToList()) call(arg0); }
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Toggle : Selectable
    {
        bool value;
        public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();
        public bool isOn
        {
            get => value;
            set { if (this.value != value) { this.value = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public bool raycastTarget = true;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }

    /// <summary>The EventSystem's routing of a pointer press: the topmost raycast-target Image under
    /// the pointer, then up to the nearest control that takes the press.</summary>
    public static class EventSystem
    {
        static IDragHandler dragging;

        static IEnumerable<CanvasGroup> Groups(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup group) yield return group;
        }

        static bool Under(Image image, Vector2 point)
        {
            if (!(image.transform is RectTransform rect)) return false;
            Vector3 c = rect.position;
            // The hit test takes sizeDelta as the full size around position, ignoring the anchors,
            // pivot, scale and rotation that Unity's RectTransform applies.
            return Math.Abs(point.x - c.x) <= rect.sizeDelta.x / 2 && Math.Abs(point.y - c.y) <= rect.sizeDelta.y / 2;
        }

        /// <summary>The control of type T that a press at point reaches, or why none does.</summary>
        public static T Target<T>(Vector2 point, out string why) where T : class
        {
            why = "the pointer is off the screen";
            if (point.x < 0 || point.y < 0 || point.x > Camera.pixelWidth || point.y > Camera.pixelHeight) return null;
            // The topmost Image is the last one in Engine.All's order, not the one chosen by
            // Unity's canvas sort order and depth.
            var hit = Engine.All().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Image>())
                .LastOrDefault(i => i != null && i.raycastTarget && Under(i, point) && Groups(i.gameObject).All(g => g.blocksRaycasts));
            why = "nothing takes a press there";
            for (var t = hit?.transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T target)
                {
                    why = "it can't be pressed";
                    bool off = (target as Selectable)?.interactable == false || Groups(t.gameObject).Any(g => !g.interactable);
                    return off ? null : target;
                }
            return null;
        }

        /// <summary>Press and release on point: a Button clicks, a Toggle flips.</summary>
        public static string Click(Vector2 point)
        {
            var control = Target<Selectable>(point, out var why);
            Input.mousePosition = point;
            if (control is Button button) button.onClick.Invoke();
            else if (control is Toggle toggle) toggle.isOn = !toggle.isOn;
            return control == null ? why : null;
        }

        /// <summary>Press on point and move the pointer to screen point to (OnDrag).</summary>
        public static string Drag(Vector2 point, Vector2 to)
        {
            var handler = Target<IDragHandler>(point, out var why);
            if (handler == null) return why;
            dragging = handler;
            Input.mousePosition = to;
            // A single OnDrag goes straight to the end point with no moves in between, unlike
            // Unity, which sends OnDrag on each pointer move.
            handler.OnDrag(new PointerEventData { position = to });
            return null;
        }

        /// <summary>Release the pointer (OnEndDrag).</summary>
        public static string Drop()
        {
            // No OnDrop reaches the object under the pointer here, although Unity sends it before
            // OnEndDrag.
            if (!(dragging is IEndDragHandler handler)) return "nothing is being dragged";
            dragging = null;
            handler.OnEndDrag(new PointerEventData { position = Input.mousePosition });
            return null;
        }
    }
}
