// Stand-in for UnityEngine.Input and UnityEngine.EventSystems: touches, mouse axes and the pointer
// handlers, all fed by the host (or a test) a frame at a time; nothing here reads a real device.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        private static readonly List<Touch> current = new List<Touch>();
        private static Vector2 mouseDelta;
        /// <summary>Fingers whose touch began on a UI object.</summary>
        internal static readonly HashSet<int> UiFingers = new HashSet<int>();

        public static Touch[] touches => current.ToArray();
        public static int touchCount => current.Count;
        public static Touch GetTouch(int index) => current[index];

        /// <summary>"Mouse X"/"Mouse Y": a tenth of the finger's move this frame, in pixels; "Mouse ScrollWheel": 0.</summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseDelta.x / 10 : axisName == "Mouse Y" ? mouseDelta.y / 10 : 0;

        /// <summary>Button 0 follows the first finger, as Unity mirrors touches onto the mouse.</summary>
        public static bool GetMouseButton(int button) => button == 0 && current.Count > 0;

        /// <summary>Where a finger is this frame: a new finger begins, one that moved moves, one that stays is stationary.</summary>
        internal static void SetFinger(int fingerId, Vector2 position, bool onUi = false)
        {
            int i = current.FindIndex(t => t.fingerId == fingerId);
            if (i < 0)
            {
                current.Add(new Touch { fingerId = fingerId, position = position, phase = TouchPhase.Began });
                if (onUi)
                    UiFingers.Add(fingerId);
                return;
            }
            Vector2 delta = position - current[i].position;
            if (i == 0)
                mouseDelta = delta;
            current[i] = new Touch { fingerId = fingerId, position = position, phase = delta.magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary };
        }

        /// <summary>The finger lifts: it is seen as ended for one frame, then gone.</summary>
        internal static void LiftFinger(int fingerId)
        {
            int i = current.FindIndex(t => t.fingerId == fingerId);
            if (i >= 0)
                current[i] = new Touch { fingerId = fingerId, position = current[i].position, phase = TouchPhase.Ended };
        }

        /// <summary>After a frame: ended fingers go, the others stay where they are unless moved again.</summary>
        internal static void EndFrame()
        {
            foreach (Touch t in current.Where(t => t.phase == TouchPhase.Ended).ToArray())
            {
                current.Remove(t);
                UiFingers.Remove(t.fingerId);
            }
            for (int i = 0; i < current.Count; i++)
                current[i] = new Touch { fingerId = current[i].fingerId, position = current[i].position, phase = TouchPhase.Stationary };
            mouseDelta = Vector2.zero;
        }

        internal static void Clear()
        {
            current.Clear();
            UiFingers.Clear();
            mouseDelta = Vector2.zero;
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.UI;

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
        public GameObject pointerEnter;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        private void Awake() => current = this;

        /// <summary>True while that finger's touch began on a UI object.</summary>
        public bool IsPointerOverGameObject(int pointerId) => Input.UiFingers.Contains(pointerId);

        /// <summary>
        /// Whether a pointer can reach this UI object: it is active, its Graphic (if it has one) is a
        /// raycast target, and every CanvasGroup above it blocks raycasts.
        /// </summary>
        internal static bool Reaches(GameObject target)
        {
            if (target == null || !target.activeInHierarchy)
                return false;
            Graphic graphic = target.GetComponent<Graphic>();
            if (graphic != null && !graphic.raycastTarget)
                return false;
            for (Transform t = target.transform; t != null; t = t.parent)
                foreach (CanvasGroup group in t.gameObject.GetComponents<CanvasGroup>())
                    if (!group.blocksRaycasts)
                        return false;
            return true;
        }
    }
}
