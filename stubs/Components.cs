// Stand-in for Unity's built-in components: AudioSource/AudioClip (silent), Animator (integer
// parameters and timed animation events), renderers and materials (float properties only),
// a perspective Camera, SphereCollider triggers and a NavMeshAgent that walks straight.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>From Play until Stop: the placeholder clips never end.</summary>
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        /// <summary>The sound is heard once and changes nothing here.</summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }

    /// <summary>
    /// Integer parameters, and animation events from the layout field "events" (e.g.
    /// "3:OpenDoorEvent;4:CloseDoorEvent"): one second of scaled time after StateIndex is set to 3,
    /// OpenDoorEvent is sent to the object, unless StateIndex changed first.
    /// </summary>
    public class Animator : Behaviour
    {
        [SerializeField] internal string events = "";
        private readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
        private string pendingEvent;
        private float pendingTime;

        public int GetInteger(string name) => parameters.TryGetValue(name, out int v) ? v : 0;

        public void SetInteger(string name, int value)
        {
            if (GetInteger(name) == value && parameters.ContainsKey(name))
                return;
            parameters[name] = value;
            if (name != "StateIndex")
                return;
            pendingEvent = events.Split(';').Select(e => e.Split(':')).FirstOrDefault(e => e[0] == value.ToString())?[1];
            pendingTime = 1;
        }

        internal override void EngineFrame()
        {
            if (pendingEvent == null || !enabled)
                return;
            pendingTime -= Time.deltaTime;
            if (pendingTime > 0)
                return;
            string message = pendingEvent;
            pendingEvent = null;
            gameObject.SendMessage(message);
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
    }

    public class Renderer : Component
    {
        /// <summary>How many materials the renderer has (layout field, 1 by default).</summary>
        [SerializeField] internal int materialCount = 1;
        private Material[] own;

        /// <summary>This renderer's own copies, made on first use.</summary>
        public Material[] materials => own ??= Enumerable.Range(0, materialCount).Select(i => new Material { name = gameObject.name + " (Instance)" }).ToArray();
        public Material material => materials[0];
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Engine.Components.OfType<Camera>()
            .FirstOrDefault(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera");

        private float HalfHeight(float depth) => depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        private const float Aspect = (float)Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z);
            return new Vector3(0.5f + local.x / (2 * h * Aspect), 0.5f + local.y / (2 * h), local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            var local = new Vector3((position.x - 0.5f) * 2 * h * Aspect, (position.y - 0.5f) * 2 * h, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position) => new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
    }

    public class Collider : Component
    {
        private static readonly HashSet<(Collider, Collider)> Touching = new HashSet<(Collider, Collider)>();
        public bool isTrigger;

        internal virtual bool Overlaps(Collider other) => false;

        /// <summary>Each frame: pairs that start or stop overlapping, one of them a trigger, are told on both sides.</summary>
        internal static void Overlaps()
        {
            Collider[] all = Engine.Components.OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j]))
                        now.Add((all[i], all[j]));
            foreach (var pair in now.Where(p => !Touching.Contains(p)))
                Tell(pair, "OnTriggerEnter");
            foreach (var pair in Touching.Where(p => !now.Contains(p)).ToArray())
                Tell(pair, "OnTriggerExit");
            Touching.Clear();
            Touching.UnionWith(now);
        }

        private static void Tell((Collider a, Collider b) pair, string message)
        {
            foreach (MonoBehaviour m in pair.a.gameObject.GetComponents<MonoBehaviour>().Where(m => !m.destroyed))
                Engine.Call(m, message, pair.b);
            foreach (MonoBehaviour m in pair.b.gameObject.GetComponents<MonoBehaviour>().Where(m => !m.destroyed))
                Engine.Call(m, message, pair.a);
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override bool Overlaps(Collider other) =>
            other is SphereCollider s && Vector3.Distance(transform.position, s.transform.position) <= radius + s.radius;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination at its speed each frame; there is no mesh to go around.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        private Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal override void EngineFrame()
        {
            if (destination.HasValue && enabled)
                transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
        }
    }
}
