// Stand-in for Unity's event system (UnityEngine.EventSystems): the drag handler interfaces and
// PointerEventData the scripts use, and, for the host, a pointer that clicks and drags frame by frame
// as a real one would. The host names the objects; there is no raycasting.
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerEnter;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public static class EventSystem
    {
        const int DragFrames = 5;

        /// <summary>Presses on the object for a frame, releases a frame later, then clicks the nearest button at or above it.</summary>
        public static void Click(GameObject target)
        {
            Press(target.transform.position);
            var button = Nearest<Button>(target);
            Release();
            if (button != null) Safely(() => button.onClick.Invoke());
        }

        /// <summary>Drags from the object and drops it on another object (pointerEnter).</summary>
        public static void Drag(GameObject from, GameObject onto) => Drag(from, onto.transform.position, onto);

        /// <summary>Drags from the object and drops it on a bare point (pointerEnter null).</summary>
        public static void Drag(GameObject from, Vector2 point) => Drag(from, point, null);

        static void Drag(GameObject from, Vector3 point, GameObject onto)
        {
            var data = new PointerEventData();
            var begin = Nearest<IBeginDragHandler>(from);
            var drag = Nearest<IDragHandler>(from);
            var end = Nearest<IEndDragHandler>(from);
            var start = from.transform.position;
            Input.mousePosition = start;
            if (begin != null) Safely(() => begin.OnBeginDrag(data));
            Press(start);
            for (int i = 1; i <= DragFrames; i++)
            {
                Input.mousePosition = start + (point - start) * ((float)i / DragFrames);
                if (drag != null) Safely(() => drag.OnDrag(data));
                Move(Input.mousePosition);
            }
            data.pointerEnter = onto;
            if (end != null) Safely(() => end.OnEndDrag(data));
            Release();
        }

        /// <summary>A raw press: the button goes down at the point for one frame.</summary>
        public static void Press(Vector2 point)
        {
            Input.mousePosition = point;
            Input.down = Input.held = true;
            SceneManager.Frame();
            Input.down = false;
        }

        public static void Move(Vector2 point)
        {
            Input.mousePosition = point;
            SceneManager.Frame();
        }

        public static void Release()
        {
            Input.held = false;
            Input.up = true;
            SceneManager.Frame();
            Input.up = false;
        }

        public static void Key(KeyCode code)
        {
            Input.key = code;
            SceneManager.Frame();
            Input.key = null;
        }

        /// <summary>The nearest enabled component of that kind on the object or above it.</summary>
        static T Nearest<T>(GameObject from) where T : class
        {
            for (var t = from.transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (var c in t.gameObject.components)
                    if (c is T found && (!(c is Behaviour b) || b.enabled)) return found;
            }
            return null;
        }

        static void Safely(Action handler)
        {
            try { handler(); }
            catch (Exception e) { SceneManager.Report(e); }
        }
    }
}
