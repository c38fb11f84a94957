// Stand-in for UnityEngine.Resources, reading the files under Resources/ beside the program:
// a prefab is a plain-text layout (read by Layout below), a .wav an AudioClip, a .mat a Material.
//
// Layout: one object a line, two spaces of indent a level: "Name token token ...", where a token is
//   Comp               a component added by type name (RectTransform/Transform: the object's own)
//   Comp(f=v;g=w)      the same, with fields or properties set; a value naming an object of the
//                      same layout sets a GameObject or Component field to it; "3,4,5" is a vector
//   inactive           the object starts inactive
//   tag=Name           the object's tag
// A piece without "=" inside the brackets belongs to the value before it: events=3:A;4:B.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> Cache = new Dictionary<string, Object>();
        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            if (Cache.TryGetValue(path, out Object cached))
                return cached;
            string file = Path.Combine(Root, path);
            Object asset = null;
            // Only whether a .wav or .mat file exists is checked, and its contents are never read,
            // whereas Unity loads the clip's audio data or the material's settings.
            if (File.Exists(file + ".prefab"))
                asset = Layout.Read(File.ReadAllText(file + ".prefab"), false).FirstOrDefault();
            else if (File.Exists(file + ".wav"))
                asset = new AudioClip { name = Path.GetFileName(path) };
            else if (File.Exists(file + ".mat"))
                asset = new Material { name = Path.GetFileName(path) };
            if (asset != null)
                Cache[path] = asset;
            return asset;
        }

        /// <summary>
        /// Only the first file found, in prefab, wav, mat order, is tried, so a name shared by
        /// files of different kinds can give null for the wanted type; Unity's Load&lt;T&gt;
        /// returns the asset at that path that is of type T.
        /// </summary>
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    internal static class Layout
    {
        /// <summary>The root objects of a layout, in the scene or (for assets) out of it.</summary>
        internal static List<GameObject> Read(string text, bool inScene)
        {
            bool wasLoading = Engine.LoadingAsset;
            Engine.LoadingAsset = !inScene;
            try
            {
                return Engine.Build(() => Parse(text));
            }
            finally
            {
                Engine.LoadingAsset = wasLoading;
            }
        }

        private static List<GameObject> Parse(string text)
        {
            var roots = new List<GameObject>();
            var stack = new List<GameObject>();
            var byName = new Dictionary<string, GameObject>();
            var links = new List<Action>();
            var inactive = new List<GameObject>();
            foreach (string raw in text.Replace("\r", "").Split('\n'))
            {
                string line = raw.TrimEnd();
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                    continue;
                int depth = (line.Length - line.TrimStart().Length) / 2;
                List<string> tokens = Tokens(line.Trim());
                var go = new GameObject(tokens[0]);
                byName.TryAdd(tokens[0], go);
                stack.RemoveRange(depth, stack.Count - depth);
                if (depth == 0)
                    roots.Add(go);
                else
                    go.transform.SetParent(stack[depth - 1].transform, false);
                stack.Add(go);
                foreach (string token in tokens.Skip(1))
                {
                    if (token == "inactive")
                        inactive.Add(go);
                    else if (token.StartsWith("tag="))
                        go.tag = token.Substring(4);
                    else
                        AddComponent(go, token, byName, links);
                }
            }
            links.ForEach(link => link());
            inactive.ForEach(go => go.SetActive(false));
            return roots;
        }

        private static List<string> Tokens(string line)
        {
            var tokens = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= line.Length; i++)
            {
                if (i == line.Length || (line[i] == ' ' && depth == 0))
                {
                    if (i > start)
                        tokens.Add(line.Substring(start, i - start));
                    start = i + 1;
                }
                else if (line[i] == '(')
                    depth++;
                else if (line[i] == ')')
                    depth--;
            }
            return tokens;
        }

        private static void AddComponent(GameObject go, string token, Dictionary<string, GameObject> byName, List<Action> links)
        {
            int open = token.IndexOf('(');
            string typeName = open < 0 ? token : token.Substring(0, open);
            Component c = go.AddComponent(FindType(typeName));
            if (open < 0)
                return;
            var values = new List<(string, string)>();
            foreach (string piece in token.Substring(open + 1, token.Length - open - 2).Split(';'))
            {
                int eq = piece.IndexOf('=');
                if (eq < 0)
                    values[values.Count - 1] = (values[values.Count - 1].Item1, values[values.Count - 1].Item2 + ";" + piece);
                else
                    values.Add((piece.Substring(0, eq), piece.Substring(eq + 1)));
            }
            foreach (var (member, value) in values)
                Set(c, member, value, byName, links);
        }

        private static void Set(Component c, string member, string value, Dictionary<string, GameObject> byName, List<Action> links)
        {
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field = c.GetType().GetField(member, any);
            PropertyInfo property = field == null ? c.GetType().GetProperty(member, any) : null;
            Type type = field?.FieldType ?? property?.PropertyType
                ?? throw new ArgumentException(c.GetType().Name + " has no member " + member);
            Action<object> assign = v => { if (field != null) field.SetValue(c, v); else property.SetValue(c, v); };
            if (typeof(Object).IsAssignableFrom(type))
                links.Add(() =>
                {
                    GameObject target = byName[value];
                    assign(type == typeof(GameObject) ? (object)target : target.components.First(type.IsInstanceOfType));
                });
            else
                assign(Convert(value, type));
        }

        private static object Convert(string value, Type type)
        {
            float[] n = type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color)
                ? value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray() : null;
            if (type == typeof(Vector3))
                return new Vector3(n[0], n[1], n[2]);
            if (type == typeof(Vector2))
                return new Vector2(n[0], n[1]);
            if (type == typeof(Color))
                return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            if (type == typeof(Quaternion))
                return Quaternion.Euler((Vector3)Convert(value, typeof(Vector3)));
            if (type.IsEnum)
                return Enum.Parse(type, value);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        private static Type FindType(string name)
        {
            if (!Types.TryGetValue(name, out Type type))
                Types[name] = type = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
                    ?? throw new ArgumentException("No component type " + name);
            return type;
        }
    }
}
