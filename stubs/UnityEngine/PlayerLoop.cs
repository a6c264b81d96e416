// Stand-in for the Unity engine's player loop: one thread, stepped frame by frame by the host with a
// fixed Time.deltaTime. Awake/OnEnable when an active object gets a component, Start before a
// component's first Update, then Update, Invoke timers, coroutines, and deferred destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal class Timer { public MonoBehaviour owner; public string method; public float due; }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> live = ActiveBehaviours();
            foreach (MonoBehaviour mb in live)
            {
                if (mb.started || !Live(mb)) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            // Only Start and Update run each frame in this stub, while Unity also calls
            // FixedUpdate and LateUpdate, which never run here.
            foreach (MonoBehaviour mb in live)
                if (mb.started && Live(mb)) Call(mb, "Update");

            List<Timer> due = invokes.FindAll(t => t.due <= Time.time);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Timer t in due)
            {
                invokes.Remove(t);
                if (!t.owner.destroyed) Invoke(t.owner, FindMethod(t.owner.GetType(), t.method, 0), null);
            }

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c) || Time.frameCount < c.resumeFrame) continue;
                Advance(c);
            }

            FlushDestroys();
        }

        /// <summary>Runs the given number of frames.</summary>
        public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }

        /// <summary>Empties the scene and the engine's state (for a fresh start in tests).</summary>
        public static void Reset()
        {
            foreach (Transform t in roots.ToArray()) DestroyNow(t.gameObject);
            roots.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
            Time.time = 0f;
            Time.frameCount = 0;
            PlayerPrefs.DeleteAll();
            Application.Reset();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in AllObjects(false))
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) list.Add(mb);
            return list;
        }

        internal static List<GameObject> AllObjects(bool includeInactive)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform t in roots.ToArray()) Walk(t, includeInactive, list);
            return list;
        }

        static void Walk(Transform t, bool includeInactive, List<GameObject> list)
        {
            if (t.destroyed || (!includeInactive && !t.gameObject.activeSelf)) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray()) Walk(c, includeInactive, list);
        }

        static void Subtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform c in go.transform.children.ToArray())
                if (c.gameObject.activeSelf) Subtree(c.gameObject, list);
        }

        internal static void ActiveChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (before == after) return;
            List<GameObject> objects = new List<GameObject>();
            Subtree(go, objects);
            foreach (GameObject o in objects)
                foreach (Component c in o.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (after) Awaken(mb);
                    else
                    {
                        if (mb.enabled) Call(mb, "OnDisable");
                        coroutines.RemoveAll(r => r.owner == mb);
                    }
                }
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    List<GameObject> active = new List<GameObject>();
                    Subtree(go, active);
                    foreach (GameObject o in active)
                        foreach (Component c in o.components.ToArray())
                            if (c is MonoBehaviour mb && mb.enabled) Call(mb, "OnDisable");
                }
                Transform parent = go.transform.parent;
                if (parent != null) parent.children.Remove(go.transform);
                else roots.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    if (mb.awoken) Call(mb, "OnDestroy");
                    Forget(mb);
                }
                comp.destroyed = true;
                // This stub removes any component, a Transform too, while Unity refuses to destroy
                // a Transform and logs an error.
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.awoken) Call(mb, "OnDestroy");
                    Forget(mb);
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
        }

        static void Forget(MonoBehaviour mb)
        {
            invokes.RemoveAll(t => t.owner == mb);
            coroutines.RemoveAll(r => r.owner == mb);
        }

        static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception) { coroutines.Remove(c); throw; }
            if (!more) { coroutines.Remove(c); return; }
            // The routine resumes on the next frame whatever it yielded, so a timed wait or a
            // nested coroutine is not waited for, unlike Unity, which honours those yield values.
            c.resumeFrame = Time.frameCount + 1;
        }

        /// <summary>Calls a parameterless message such as Start or Update when the component has one.</summary>
        internal static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            if (m != null) Invoke(mb, m, null);
        }

        static void Invoke(object target, MethodInfo m, object[] args)
        {
            if (m == null) return;
            // An exception in a message leaves Step with its original stack, so the remaining
            // calls of that frame do not run, while Unity logs the exception and goes on with the
            // other scripts.
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>
        /// Finds a method by name on the type or its bases, public or not. paramCount 0 or 1 asks for
        /// that many parameters; -1 takes any with at most one, preferring none.
        /// </summary>
        public static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            string key = type.FullName + ":" + name + ":" + paramCount;
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    int n = m.GetParameters().Length;
                    if (n == paramCount || (paramCount == -1 && n == 0)) { found = m; break; }
                    if (paramCount == -1 && n == 1 && found == null) found = m;
                }
            }
            methodCache[key] = found;
            return found;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The one scene of the stand-in: every object that is not a prefab template.</summary>
    public struct Scene
    {
        public GameObject[] GetRootGameObjects() { return PlayerLoop.roots.ConvertAll(t => t.gameObject).ToArray(); }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(); }
    }
}
