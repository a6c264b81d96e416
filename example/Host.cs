using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's commands: find an object by name or hierarchy path (inactive ones too), send it a
/// method as a click would, type into its input, advance frames, and show its subtree.
/// </summary>
public static class Host
{
    /// <summary>Finds an object by its full path from a root ("Menu/WaveMenu"), or by a unique name or path ending;
    /// "name#n" picks the n-th (from 0) of several objects of that name.</summary>
    public static GameObject Find(string path)
    {
        int n = 0, hash = path.LastIndexOf('#');
        if (hash > 0 && int.TryParse(path.Substring(hash + 1), out n)) path = path.Substring(0, hash);
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            Collect(root, "", path.Trim('/'), found);
        if (found.Count <= n) throw new ArgumentException("no object " + path);
        return found[n];
    }

    static void Collect(GameObject go, string prefix, string path, List<GameObject> found)
    {
        string full = prefix.Length == 0 ? go.name : prefix + "/" + go.name;
        if (full == path || full.EndsWith("/" + path)) found.Add(go);
        foreach (Transform child in go.transform) Collect(child.gameObject, full, path, found);
    }

    /// <summary>Calls a public method of one of the object's components (or of the object itself), converting the argument to its parameter type.</summary>
    public static object Send(string path, string method, string arg = null)
    {
        GameObject go = Find(path);
        List<object> targets = new List<object> { go };
        targets.AddRange(go.GetComponents<Component>());
        foreach (object target in targets)
        {
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != method || ps.Length != (arg == null ? 0 : 1)) continue;
                object[] args = arg == null ? null : new[] { Convert(arg, ps[0].ParameterType) };
                try { return m.Invoke(target, args); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
        throw new ArgumentException("no method " + method + (arg == null ? "()" : "(arg)") + " on " + path);
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(string)) return arg;
        if (type == typeof(GameObject)) return Find(arg);
        if (typeof(Component).IsAssignableFrom(type)) return Find(arg).GetComponent(type);
        if (type.IsEnum) return Enum.Parse(type, arg);
        if (type.IsClass && type.Assembly == typeof(DB).Assembly) return LitJson.JsonMapper.ToObject(arg, type);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The player types text into an input field.</summary>
    public static void Type(string path, string text)
    {
        Find(path).GetComponent<UIInput>().value = text;
    }

    /// <summary>The object's subtree: names, inactive marks, label texts, sprite names and input values.</summary>
    public static string Show(string path)
    {
        StringBuilder sb = new StringBuilder();
        Show(Find(path), 0, sb);
        return sb.ToString();
    }

    static void Show(GameObject go, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(go.name);
        if (!go.activeSelf) sb.Append(" [inactive]");
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is UILabel l) sb.Append(" label=\"").Append(l.text.Replace("\n", "\\n")).Append('"').Append(l.enabled ? "" : "(hidden)");
            else if (c is UISprite s) sb.Append(" sprite=").Append(s.spriteName).Append(s.enabled ? "" : "(hidden)");
            else if (c is UIInput i) sb.Append(" input=\"").Append(i.value).Append('"');
            else if (c is UITexture t) sb.Append(" texture=").Append(t.mainTexture == null ? "none" : "set");
            else if (c is Renderer r && !r.enabled) sb.Append(" renderer(hidden)");
            else if (c is AudioSource a) sb.Append(" audio=").Append(a.clip == null ? "none" : a.clip.name).Append(a.isPlaying ? " playing" : "").Append(a.loop ? " loop" : "")
                .Append(" volume=").Append(a.volume.ToString(CultureInfo.InvariantCulture)).Append(" pitch=").Append(a.pitch.ToString(CultureInfo.InvariantCulture))
                .Append(" oneshots=[").Append(string.Join(",", a.oneShots.ConvertAll(x => x == null ? "null" : x.name))).Append(']');
        }
        sb.Append('\n');
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, sb);
    }
}
