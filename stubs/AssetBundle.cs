// Stand-in for UnityEngine.AssetBundle and UnityEngine.Networking's bundle download.
// A bundle file here is plain text: its root objects, in the layout format of Resources.cs, are
// its assets (kept out of the scene), and lines "depends BUNDLE: DEP DEP ..." make up the
// AssetBundleManifest asset of a root bundle, e.g.
//   depends cube_wall.001: materials textures
//   CubeWall MeshRenderer
//     Brick
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        /// <summary>Bundles loaded so far, by file or address; a second load is refused, as Unity does.</summary>
        internal static readonly HashSet<string> Loaded = new HashSet<string>();
        private List<Object> assets;
        private string source;

        internal static AssetBundle Read(string source, string text)
        {
            if (!Loaded.Add(source))
            {
                Debug.LogError("The AssetBundle '" + source + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            string[] lines = text.Replace("\r", "").Split('\n');
            var manifest = new AssetBundleManifest();
            foreach (string line in lines.Where(l => l.StartsWith("depends ")))
            {
                int colon = line.IndexOf(':');
                manifest.dependencies[line.Substring(8, colon - 8).Trim()] = line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            }
            var bundle = new AssetBundle { name = Path.GetFileName(source), source = source };
            bundle.assets = Layout.Read(string.Join("\n", lines.Where(l => !l.StartsWith("depends "))), false).Cast<Object>().ToList();
            if (manifest.dependencies.Count > 0)
                bundle.assets.Add(manifest);
            return bundle;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return Read(Path.GetFullPath(path), File.ReadAllText(path));
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest(path);

        public Object[] LoadAllAssets() => assets.ToArray();

        public T LoadAsset<T>(string name) where T : Object => assets.OfType<T>().FirstOrDefault(a => a.name == name);

        /// <summary>Frees the bundle, so its file can be loaded again; its loaded assets stay usable here.</summary>
        public void Unload(bool unloadAllLoadedObjects) => Loaded.Remove(source);
    }

    /// <summary>Loads its bundle on the next frame.</summary>
    public class AssetBundleCreateRequest : AsyncOperation
    {
        private readonly string path;
        public AssetBundle assetBundle { get; private set; }

        internal AssetBundleCreateRequest(string path) => this.path = path;

        internal override void Tick()
        {
            assetBundle = AssetBundle.LoadFromFile(path);
            Finish();
        }
    }

    public class AssetBundleManifest : Object
    {
        internal readonly Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();

        public AssetBundleManifest() => name = "AssetBundleManifest";

        /// <summary>Every bundle the named one needs, directly or through another.</summary>
        public string[] GetAllDependencies(string assetBundleName)
        {
            var all = new List<string>();
            var todo = new Queue<string>(new[] { assetBundleName });
            while (todo.Count > 0)
                foreach (string dep in dependencies.TryGetValue(todo.Dequeue(), out string[] deps) ? deps : new string[0])
                    if (!all.Contains(dep))
                    {
                        all.Add(dep);
                        todo.Enqueue(dep);
                    }
            return all.ToArray();
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();
        internal readonly string uri;
        internal Task<string> download;

        internal UnityWebRequest(string uri) => this.uri = uri;

        /// <summary>Fetches the address (http, or a file:// path) in the background.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var address = new Uri(uri);
            download = address.IsFile ? File.ReadAllTextAsync(address.LocalPath) : Client.GetStringAsync(address);
            return new UnityWebRequestAsyncOperation(this);
        }

        public void Dispose() => download = null;
    }

    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri) => new UnityWebRequest(uri);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly UnityWebRequest request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) => this.request = request;

        internal override void Tick()
        {
            if (request.download.IsCompleted)
                Finish();
        }
    }

    public static class DownloadHandlerAssetBundle
    {
        /// <summary>The downloaded bundle, or null (with an error) when the download failed.</summary>
        public static AssetBundle GetContent(UnityWebRequest request)
        {
            if (request.download == null || !request.download.IsCompletedSuccessfully)
            {
                Debug.LogError("Downloading " + request.uri + " failed: " + request.download?.Exception?.InnerException?.Message);
                return null;
            }
            return AssetBundle.Read(request.uri, request.download.Result);
        }
    }
}
