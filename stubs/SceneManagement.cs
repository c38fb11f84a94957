// Stand-in for UnityEngine.SceneManagement and AsyncOperation: scenes are built by builders that
// the host registers; loading climbs to 0.9 over a few frames and waits for allowSceneActivation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public float progress { get; protected set; }
        public bool isDone { get; protected set; }
        public bool allowSceneActivation = true;

        internal AsyncOperation() => Engine.Operations.Add(this);

        /// <summary>Work before the frame's coroutines run.</summary>
        internal virtual void Tick() { }

        /// <summary>Work at the end of the frame.</summary>
        internal virtual void FrameEnd() { }

        protected void Finish()
        {
            progress = 1;
            isDone = true;
            Engine.Operations.Remove(this);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        private static string activeScene = "";

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Builders.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build.");
            return new SceneLoad(sceneName);
        }

        /// <summary>The host's part: what a scene holds, made when the scene is activated.</summary>
        internal static void Register(string sceneName, Action builder) => Builders[sceneName] = builder;

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene and wakes it.</summary>
        internal static void Activate(string sceneName)
        {
            foreach (GameObject go in Engine.Objects.ToArray())
                if (go.transform.parent == null && !go.keptOnLoad)
                    Engine.DestroyNow(go);
            activeScene = sceneName;
            var before = new HashSet<GameObject>(Engine.Objects);
            Engine.Build(() => { Builders[sceneName](); return 0; });
            foreach (GameObject go in Engine.Objects.ToArray())
                if (!before.Contains(go) && go.transform.parent == null)
                    Engine.AwakeTree(go);
            Engine.DestroyPending();
        }

        internal static void Reset() => activeScene = "";

        private sealed class SceneLoad : AsyncOperation
        {
            private readonly string sceneName;
            private int steps;

            public SceneLoad(string sceneName) => this.sceneName = sceneName;

            internal override void Tick()
            {
                if (steps < 9)
                    progress = ++steps / 10f;
            }

            internal override void FrameEnd()
            {
                if (steps >= 9 && allowSceneActivation)
                {
                    Activate(sceneName);
                    Finish();
                }
            }
        }
    }
}
