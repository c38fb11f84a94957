// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and the inspector attributes. Destroyed objects compare equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>Deep copy of the object's hierarchy; references inside it point into the copy.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Only game objects and components can be copied here; Unity's Instantiate also copies
            // other objects, such as materials and scriptable objects.
            if (source == null)
                throw new ArgumentException("Only game objects and components can be instantiated here.");
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Clone(source, map);
            copy.name = source.name + "(Clone)";
            Engine.AwakeTree(copy);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        /// <summary>Removed at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            Engine.PendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.Root().gameObject.keptOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool keptOnLoad;
        private bool active = true;

        public Transform transform { get; internal set; }
        /// <summary>
        /// Any string is accepted here, and FindWithTag just finds no match for an unknown one;
        /// Unity throws when a tag not defined in the project is set or searched for.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            inScene = !Engine.LoadingAsset;
            if (inScene)
                Engine.Objects.Add(this);
            transform = new Transform();
            Attach(transform);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (activeInHierarchy)
                Engine.AwakeTree(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            c.createdFrame = Time.frameCount;
            components.Add(c);
            if (inScene)
                Engine.Components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
                return type == typeof(RectTransform) ? transform.MakeRect() : transform;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!Engine.Building && activeInHierarchy)
                Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed)
                    return t;
            return default;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        /// <summary>This object and its children active in the hierarchy; the object asked counts even when inactive.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> found)
        {
            found.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t.children.ToArray())
                if (child.gameObject.activeInHierarchy)
                    Collect(child, found);
        }

        /// <summary>This object first, then its parents.</summary>
        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too, unlike Unity's GetComponentInParent, which by
            // default skips objects inactive in the hierarchy.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default;
        }

        /// <summary>Calls the named method on every component of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            // Components on objects inactive in the hierarchy still get the call here; Unity sends
            // no message to inactive objects.
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
                if (m == null || c.destroyed)
                    continue;
                received = true;
                var args = m.GetParameters().Length == 0 ? null : new[] { value ?? m.GetParameters()[0].DefaultValue };
                try
                {
                    m.Invoke(c, args);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// The name is compared whole, so a path with "/" matches nothing; Unity's GameObject.Find
        /// walks such a name down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.Objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);

        public static GameObject FindWithTag(string tag) =>
            Engine.Objects.FirstOrDefault(o => !o.destroyed && o.tag == tag && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        internal int createdFrame;
        public GameObject gameObject { get; internal set; }
        public virtual Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        /// <summary>Work the engine does for this kind of component each frame (animator events, agents).</summary>
        internal virtual void EngineFrame() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs to the first yield at once, then on the frames its yields allow.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            if (coroutine.Advance())
                Engine.Coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool OwnerGone => owner.destroyed || !owner.gameObject.activeInHierarchy;

        /// <summary>
        /// Any other yielded value counts as ready at once, a nested coroutine or enumerator
        /// included; Unity waits for a yielded coroutine to finish first.
        /// </summary>
        internal bool Ready => routine.Current switch
        {
            AsyncOperation op => op.isDone,
            WaitForSecondsRealtime wait => Time.realtimeSinceStartup >= wait.until,
            _ => true,
        };

        /// <summary>One step; false once the routine has ended.</summary>
        internal bool Advance() => routine.MoveNext();
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float until;
        public WaitForSecondsRealtime(float time) => until = Time.realtimeSinceStartup + time;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped; Unity's HeaderAttribute keeps it in a public header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped; Unity's RangeAttribute keeps them in public min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
