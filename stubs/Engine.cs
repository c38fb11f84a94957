// Stand-in for Unity's player loop and its small static services (Time, Debug, Application,
// PlayerPrefs, Screen). Engine is the stand-in's own: the host steps it a frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale = 1;
        internal static float realtimeSinceStartup { get; private set; }
        internal static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            // Unity caps deltaTime at Time.maximumDeltaTime; here any step passes through whole,
            // only scaled by timeScale.
            deltaTime = step * timeScale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    public static class Application
    {
        internal static bool quitRequested;
        /// <summary>
        /// Only raises a flag for the host to read; Unity's Quit ends the running player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Ints only, kept in memory for this run and cleared by Engine.Reset; Unity's PlayerPrefs
        /// also hold floats and strings and keep them on disk between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> Ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => Ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Ints[key] = value;
    }

    internal static class Screen
    {
        /// <summary>
        /// A fixed size, which Camera's projection also uses; Unity's Screen.width and height
        /// report the real display or window.
        /// </summary>
        internal const int width = 1920, height = 1080;
    }

    /// <summary>The stand-in's player loop: the objects of the scene and what runs them each frame.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> Operations = new List<AsyncOperation>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static readonly List<DG.Tweening.Tween> Tweens = new List<DG.Tweening.Tween>();
        /// <summary>While a layout is read for Resources, its objects stay out of the scene.</summary>
        internal static bool LoadingAsset;
        /// <summary>While a hierarchy is built, Awake waits until the whole of it exists.</summary>
        internal static bool Building;
        private static readonly Dictionary<(Type, string), MethodInfo> MethodCache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>A method by name on the type or the nearest base type that declares it, any visibility.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (MethodCache.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return MethodCache[(type, name)] = found;
        }

        /// <summary>Runs a callback as Unity would: an exception is printed and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Console.WriteLine("EXCEPTION: " + e);
            }
        }

        internal static void Call(Component c, string method, object arg = null)
        {
            MethodInfo m = FindMethod(c.GetType(), method);
            if (m != null)
                Guard(() => m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        internal static void Awake(Component c)
        {
            if (c is Behaviour b && !b.awoken)
            {
                b.awoken = true;
                Call(c, "Awake");
            }
        }

        /// <summary>Awake for every component of the active part of a hierarchy that has not had it.</summary>
        internal static void AwakeTree(GameObject root)
        {
            if (!root.inScene || Building || !root.activeInHierarchy)
                return;
            foreach (Component c in root.components.ToArray())
                Awake(c);
            foreach (Transform child in root.transform.children.ToArray())
                AwakeTree(child.gameObject);
        }

        /// <summary>Builds a hierarchy with Awake held back until all of it exists.</summary>
        internal static T Build<T>(Func<T> build)
        {
            bool outer = Building;
            Building = true;
            try
            {
                return build();
            }
            finally
            {
                Building = outer;
            }
        }

        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = Build(() => CloneTree(source, null, map));
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            map[source] = go;
            if (source.transform is RectTransform)
                go.AddComponent<RectTransform>();
            Transform t = go.transform;
            map[source.transform] = t;
            t.SetParent(parent, false);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                    map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, t, map);
            go.SetActive(source.activeSelf);
            return go;
        }

        /// <summary>
        /// Copies what Unity serialises: public and [SerializeField] fields of plain values and of
        /// objects (remapped into the copy). Lists, events and other references stay the copy's own.
        /// </summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                        continue;
                    object value = f.GetValue(from);
                    if (value is Object o)
                        f.SetValue(to, map.TryGetValue(o, out Object mapped) ? mapped : o);
                    else if (value == null || f.FieldType.IsValueType || value is string)
                        f.SetValue(to, value);
                }
        }

        /// <summary>
        /// Unlike Unity, which sends OnDestroy to each destroyed script that had awoken, this
        /// removes objects without any message.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.components)
                    c.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                Objects.Remove(go);
                Components.RemoveAll(c => c.destroyed);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                Components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>One frame: Start, Update, coroutines, LateUpdate, tweens, animator and agent work, triggers, then scene loads and destroys.</summary>
        internal static void Step(float seconds)
        {
            Time.Advance(seconds);
            foreach (Component c in Components.ToArray())
                if (c is MonoBehaviour b && b.awoken && !b.started && b.Live && b.createdFrame < Time.frameCount)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            Each("Update");
            foreach (AsyncOperation op in Operations.ToArray())
                op.Tick();
            foreach (Coroutine co in Coroutines.ToArray())
                if (co.OwnerGone)
                    Coroutines.Remove(co);
                else if (co.Ready)
                    Guard(() => { if (!co.Advance()) Coroutines.Remove(co); });
            Each("LateUpdate");
            foreach (DG.Tweening.Tween tween in Tweens.ToArray())
                Guard(tween.Step);
            foreach (Component c in Components.ToArray())
                if (!c.destroyed && c.gameObject.activeInHierarchy)
                    Guard(c.EngineFrame);
            // Trigger messages come here, after LateUpdate and tweens; Unity sends them from its
            // physics step, which runs before Update.
            Collider.Overlaps();
            foreach (AsyncOperation op in Operations.ToArray())
                op.FrameEnd();
            DestroyPending();
        }

        internal static void DestroyPending()
        {
            foreach (Object obj in PendingDestroy.ToArray())
                DestroyNow(obj);
            PendingDestroy.Clear();
        }

        private static void Each(string method)
        {
            foreach (Component c in Components.ToArray())
                if (c is MonoBehaviour b && b.started && b.Live)
                    Call(b, method);
        }

        /// <summary>Forgets every object and all engine state (a fresh player, for tests).</summary>
        internal static void Reset()
        {
            foreach (GameObject go in Objects.ToArray())
                DestroyNow(go);
            Objects.Clear();
            Components.Clear();
            Coroutines.Clear();
            Operations.Clear();
            PendingDestroy.Clear();
            Tweens.Clear();
            PlayerPrefs.Ints.Clear();
            Input.Clear();
            Time.Reset();
            Application.quitRequested = false;
            UnityEngine.SceneManagement.SceneManager.Reset();
            Resources.Cache.Clear();
            AssetBundle.Loaded.Clear();
        }
    }
}
