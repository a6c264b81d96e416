// Stand-in for the Unity engine's Resources and Instantiate. Resources.Load(path) reads
// Resources/<path> beside the program: a .prefab file is a plain description of an object (see
// Prefabs.Parse), .json/.txt/.csv a TextAsset; a sound or picture that is not there is null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The folder the resources are read from.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object cached)) return cached;
            string file = Path.Combine(root, path);
            Object loaded = null;
            if (File.Exists(file + ".prefab")) loaded = Prefabs.Parse(File.ReadAllLines(file + ".prefab"), path);
            else
            {
                foreach (string ext in new[] { ".json", ".txt", ".csv" })
                    if (File.Exists(file + ext)) { loaded = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ext) }; break; }
            }
            cache[path] = loaded;
            return loaded;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    /// <summary>
    /// Builds prefab templates from their plain description and copies objects for Instantiate.
    /// A description's first line names the root object and its components; each further line
    /// names a child by its path from the root ('/' between names, the parent declared above) and
    /// its components. A leading '-' makes the object start inactive, and a token Type.field=value
    /// sets a plain field of that component. Then every public field of every component whose
    /// name is the name of a direct child of its object gets that child (or its transform, or its
    /// component of the field's type). Lines starting with '#' are comments.
    /// </summary>
    public static class Prefabs
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static GameObject Parse(string[] lines, string path)
        {
            GameObject root = null;
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] tokens = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                string name = tokens[0];
                bool inactive = name.StartsWith("-");
                if (inactive) name = name.Substring(1);
                GameObject go;
                if (root == null) go = root = new GameObject(name, true);
                else
                {
                    int slash = name.LastIndexOf('/');
                    Transform parent = slash < 0 ? root.transform : root.transform.Find(name.Substring(0, slash));
                    if (parent == null) throw new FormatException(path + ": no parent for " + name);
                    go = new GameObject(name.Substring(slash + 1), true);
                    go.transform.SetParent(parent, false);
                }
                if (inactive) go.SetActive(false);
                foreach (string token in tokens.Skip(1))
                {
                    int eq = token.IndexOf('=');
                    if (eq < 0) { go.AddComponent(FindType(token, path)); continue; }
                    int dot = token.IndexOf('.');
                    Component c = go.GetComponent(FindType(token.Substring(0, dot), path));
                    FieldInfo f = c.GetType().GetField(token.Substring(dot + 1, eq - dot - 1));
                    f.SetValue(c, Convert.ChangeType(token.Substring(eq + 1), f.FieldType, CultureInfo.InvariantCulture));
                }
            }
            Bind(root);
            return root;
        }

        static void Bind(GameObject go)
        {
            foreach (Component c in go.components)
            {
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    Transform child = null;
                    foreach (Transform t in go.transform.children) if (t.gameObject.name == f.Name) { child = t; break; }
                    if (child == null) continue;
                    if (f.FieldType == typeof(GameObject)) f.SetValue(c, child.gameObject);
                    else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, child.gameObject.GetComponent(f.FieldType));
                }
            }
            foreach (Transform t in go.transform.children) Bind(t.gameObject);
        }

        static Type FindType(string name, string path)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                t = all.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                if (t != null) break;
            }
            if (t == null) throw new FormatException(path + ": unknown component " + name);
            types[name] = t;
            return t;
        }

        /// <summary>
        /// Copies an object with its children and components, as Instantiate does. Public fields
        /// are copied; references to objects inside the copied tree point at their copies; lists
        /// and other data keep the fresh values the new component starts with.
        /// </summary>
        public static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.SetActive(original.activeSelf);
            return copy;
        }

        /// <summary>Copies the tree with its root inactive, so no message runs before the fields are set.</summary>
        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(original.name);
            go.SetActive(false);
            go.layer = original.layer;
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
                go.SetActive(original.activeSelf);
            }
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in original.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object v = f.GetValue(from);
                Type ft = f.FieldType;
                if (ft.IsValueType || ft == typeof(string)) f.SetValue(to, v);
                else if (v is Object o) f.SetValue(to, map.TryGetValue(o, out Object m) ? m : o);
                else if (v is Array arr && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                {
                    Array n = Array.CreateInstance(ft.GetElementType(), arr.Length);
                    for (int i = 0; i < arr.Length; i++)
                    {
                        Object e = (Object)arr.GetValue(i);
                        n.SetValue(e != null && map.TryGetValue(e, out Object me) ? me : e, i);
                    }
                    f.SetValue(to, n);
                }
                else if (v is Delegate) f.SetValue(to, v);
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }
    }
}
