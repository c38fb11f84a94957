// Stand-in for UnityEngine's Transform, RectTransform and RectTransformUtility: a parent/child
// hierarchy with local position, rotation and scale, and the world values worked out from them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Transform() { }

        public override Transform transform => this;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform parent => parentTransform;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            // Only world position and rotation are kept; localScale is left as it was, whereas
            // Unity also adjusts it so the world scale stays the same.
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        /// <summary>A child by name, inactive ones too; "a/b" goes down a level a step.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.Find(c => c.gameObject.name == part);
                if (found == null)
                    return null;
            }
            return found;
        }

        internal Transform Root() => parentTransform == null ? this : parentTransform.Root();

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition
                : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 s = parentTransform.lossyScale;
                Vector3 local = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                localPosition = new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>Turns around an axis given in this object's own space.</summary>
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        /// <summary>AddComponent&lt;RectTransform&gt;: the object's transform becomes a RectTransform in place.</summary>
        internal RectTransform MakeRect()
        {
            if (this is RectTransform rect)
                return rect;
            rect = new RectTransform { localPosition = localPosition, localRotation = localRotation, localScale = localScale };
            GameObject go = gameObject;
            go.components[go.components.IndexOf(this)] = rect;
            Engine.Components.Remove(this);
            rect.gameObject = go;
            if (go.inScene)
                Engine.Components.Add(rect);
            go.transform = rect;
            rect.parentTransform = parentTransform;
            parentTransform?.children.Insert(parentTransform.children.IndexOf(this), rect);
            parentTransform?.children.Remove(this);
            foreach (Transform child in children)
                child.parentTransform = rect;
            rect.children.AddRange(children);
            return rect;
        }
    }

    /// <summary>UI objects' transform; a UI object's position is its point on the screen.</summary>
    public class RectTransform : Transform
    {
    }

    public static class RectTransformUtility
    {
        /// <summary>With no camera (an overlay canvas) the local point is the screen point less the rect's position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // This always returns true, and the rect's rotation and scale are ignored without a
            // camera; Unity maps the point into the rect's local space, scale included, and
            // returns false when the camera's ray misses the rect's plane.
            if (cam == null)
            {
                localPoint = screenPoint - (Vector2)rect.position;
                return true;
            }
            Vector3 local = Quaternion.Inverse(rect.rotation) * (cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y,
                Vector3.Dot(rect.position - cam.transform.position, cam.transform.forward))) - rect.position);
            localPoint = local;
            return true;
        }
    }
}
