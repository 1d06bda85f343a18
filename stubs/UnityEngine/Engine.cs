// Stands in for the Unity player loop: scenes, prefabs, frame stepping, messages, coroutines, triggers, Destroy and Instantiate; plus the host-facing entry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<Object> doomed = new List<Object>();
        static List<KeyValuePair<Object, float>> timedDoomed = new List<KeyValuePair<Object, float>>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static int frame, deferAwake, prefabBuilding;
        static bool inFrame;
        static string pendingScene;

        public static Action<string> Log;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void LoadScene(string name) { if (inFrame) pendingScene = name; else DoLoad(name); }
        public static GameObject RegisterPrefab(string path, Func<GameObject> build)
        {
            GameObject root;
            prefabBuilding++; deferAwake++;
            try { root = build(); } finally { prefabBuilding--; deferAwake--; }
            foreach (GameObject g in Walk(root, true)) g.asset = true;
            resources[path] = root;
            return root;
        }
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        public static void Step(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale; Time.time += Time.deltaTime;
            Input.NextFrame();
            inFrame = true;
            try
            {
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (mb.awoken && !mb.started && Runs(mb)) { mb.started = true; if (Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e); }
                Pass("Update");
                foreach (Coroutine c in routines.ToArray()) if (!c.done) Resume(c);
                Pass("LateUpdate");
                Triggers();
                List<KeyValuePair<Object, float>> due = timedDoomed.FindAll(d => d.Value <= Time.time);
                timedDoomed.RemoveAll(d => d.Value <= Time.time);
                foreach (KeyValuePair<Object, float> d in due) DestroyLater(d.Key, -1f);
                FlushDestroys();
            }
            finally { inFrame = false; }
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; DoLoad(s); }
        }
        public static void Run(float seconds, float dt = 1f / 30f) { for (float t = 0; t < seconds - 1e-5f; t += dt) Step(dt); }

        public static void SetMouse(Vector3 position, bool pressed) { Input.SetMouse(position, pressed); }
        public static void SetTouches(params Touch[] touches) { Input.touchList = (Touch[])touches.Clone(); }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetReachability(NetworkReachability r) { Application.internetReachability = r; }
        public static void SendToAll(string message, object arg = null)
        {
            foreach (GameObject g in Scene().ToArray())
                foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) Invoke(mb, message, arg, arg != null);
            if (message == "OnApplicationQuit") PlayerPrefs.Save();
        }
        public static List<GameObject> ActiveObjects() => Scene().ToList();
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) if (g.tr.par is null) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); routines.Clear(); resources.Clear(); scenes.Clear();
            doomed.Clear(); timedDoomed.Clear(); touching.Clear();
            frame = 0; deferAwake = 0; prefabBuilding = 0; pendingScene = null; inFrame = false;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            Input.Clear(); Application.Clear(); Resources.Clear(); PlayerPrefs.Reload(); Social.Clear(); Advertisements.Advertisement.Clear();
        }

        // ---- scene graph ----
        internal static IEnumerable<GameObject> Walk(GameObject g, bool inactive)
        {
            Stack<Transform> open = new Stack<Transform>();
            open.Push(g.tr);
            while (open.Count > 0)
            {
                Transform t = open.Pop();
                if (t.go.destroyed || (!inactive && !t.go.active)) continue;
                yield return t.go;
                for (int i = t.kids.Count - 1; i >= 0; i--) open.Push(t.kids[i]);
            }
        }
        // Active scene objects (no assets, no destroyed ones) in hierarchy order.
        internal static IEnumerable<GameObject> Scene()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && !g.asset && g.tr.par is null) foreach (GameObject x in Walk(g, false)) yield return x;
        }
        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && !mb.go.asset && mb.go.activeInHierarchy;
        static void Pass(string message) { foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Runs(mb)) Call(mb, message); }

        static void DoLoad(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            FlushDestroys();
            foreach (GameObject g in objects.ToArray()) if (!g.destroyed && !g.asset && !g.keep && g.tr.par is null) DestroyNow(g);
            Clean();
            Application.loadedLevelName = name;
            deferAwake++;
            try { build(); } finally { deferAwake--; }
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.destroyed && !mb.go.asset && mb.go.activeInHierarchy) Awake(mb);
        }

        // First activation (SetActive, reparenting) runs the pending Awake of the subtree.
        internal static void Activated(GameObject g)
        {
            if (deferAwake > 0 || g.asset || !g.activeInHierarchy) return;
            foreach (GameObject x in Walk(g, false)) foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour mb) Awake(mb);
        }
        /// <summary>
        /// The loop here sends Awake, Start, Update, LateUpdate, OnDestroy and trigger messages but
        /// never OnEnable or OnDisable, which Unity calls on activation and deactivation.
        /// </summary>
        internal static void Awake(MonoBehaviour mb) { if (mb.awoken || mb.destroyed) return; mb.awoken = true; Call(mb, "Awake"); }

        // ---- destroy ----
        internal static void DestroyLater(Object o, float t)
        {
            if (!o) return;
            if (t > 0) timedDoomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
            else if (!doomed.Contains(o)) doomed.Add(o);
        }
        static void FlushDestroys()
        {
            while (doomed.Count > 0) { Object[] list = doomed.ToArray(); doomed.Clear(); foreach (Object o in list) DestroyNow(o); }
            Clean();
        }
        static void Clean() { objects.RemoveAll(g => g.destroyed); behaviours.RemoveAll(b => b.destroyed); routines.RemoveAll(c => c.done || c.owner.destroyed); }
        /// <summary>
        /// Destroying calls OnDestroy only on components that had Awake and sends no OnDisable
        /// first, where Unity calls OnDisable before OnDestroy on enabled, active components.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform k in g.tr.kids.ToArray()) DestroyNow(k.go);
                g.destroyed = true;
                foreach (Component c in g.comps) { c.destroyed = true; if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy"); }
                if (!(g.tr.par is null)) g.tr.par.kids.Remove(g.tr);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                c.go.comps.Remove(c); c.destroyed = true;
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
            }
            else o.destroyed = true;
        }

        // ---- messages ----
        static MethodInfo[] Methods(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                list.AddRange(b.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == name && m.GetParameters().Length <= 1));
            return methods[(t, name)] = list.ToArray();
        }
        static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            return m == null ? null : Run(mb, m, null);
        }
        static object Run(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Log?.Invoke((e.InnerException ?? e).ToString()); return null; }
        }
        // Calls the component's method of that name (any access level, found through base classes),
        // converting a numeric argument; an IEnumerator result is started as a coroutine.
        internal static bool Invoke(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            MethodInfo[] ms = Methods(mb.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo m = (hasArg ? ms.FirstOrDefault(x => x.GetParameters().Length == 1) : null) ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? ms[0];
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                object v = arg;
                if (v == null) v = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                else if (!pt.IsInstanceOfType(v))
                {
                    try { v = pt.IsEnum ? Enum.ToObject(pt, Convert.ToInt64(v)) : Convert.ChangeType(v, pt); }
                    catch (Exception) { Debug.LogError("SendMessage " + name + ": argument " + arg + " does not fit " + pt.Name); return true; }
                }
                args = new[] { v };
            }
            if (Run(mb, m, args) is IEnumerator e) mb.StartCoroutine(e);
            return true;
        }
        internal static void Send(GameObject g, string name, object arg, bool hasArg, SendMessageOptions options)
        {
            bool received = false;
            if (g.activeInHierarchy)
                foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) received |= Invoke(mb, name, arg, hasArg);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Advance(c);
            if (!c.done) routines.Add(c);
            return c;
        }
        static void Resume(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; return; }
            object w = c.wait;
            bool ready = w is WaitForSeconds ? Time.time >= c.until : w is Coroutine inner ? inner.done : w is WWW www ? www.isDone : frame >= c.frame;
            if (ready) Advance(c);
        }
        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Log?.Invoke(e.ToString()); more = false; }
            if (!more) { c.done = true; if (c.waiter != null && !c.waiter.done) Resume(c.waiter); return; }   // the caller goes on at once
            object y = c.routine.Current;
            c.wait = y; c.frame = frame + 1;
            if (y is WaitForSeconds ws) c.until = Time.time + ws.seconds;
            else if (y is IEnumerator nested) c.wait = StartRoutine(c.owner, nested);
            if (c.wait is Coroutine inner) inner.waiter = c;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                // Objects that are neither GameObjects nor components are copied memberwise, so
                // reference fields such as lists stay shared with the original, where Unity's
                // Instantiate gives the copy its own serialized data.
                Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.id = ++Object.sNextId; copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            deferAwake++;
            try
            {
                root = CloneTree(src, null, map);
                foreach (KeyValuePair<Object, Object> p in map.ToArray()) if (p.Key is Component) CopyFields(p.Key, p.Value, map);
                root.name = src.name + "(Clone)";
                root.tr.localScale = src.tr.localScale;
                root.tr.position = position ?? src.tr.position;
                root.tr.rotation = rotation ?? src.tr.rotation;
            }
            finally { deferAwake--; }
            Activated(root);
            return original is GameObject ? root : map[original];
        }
        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name) { tag = src.tag, active = src.active };
            if (src.tr.GetType() != typeof(Transform)) g.AddComponent(src.tr.GetType());
            map[src] = g; map[src.tr] = g.tr;
            g.tr.lp = src.tr.lp; g.tr.lr = src.tr.lr; g.tr.ls = src.tr.ls;
            if (!(parent is null)) { g.tr.par = parent; parent.kids.Add(g.tr); }
            foreach (Component c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n); map[c] = n;
            }
            foreach (Transform k in src.tr.kids) CloneTree(k.go, g.tr, map);
            return g;
        }
        // Every instance field of the component (public and private, inherited too), except the
        // engine's own bookkeeping; references into the cloned hierarchy are remapped.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(to, MapValue(f.GetValue(from), map));
            }
        }
        /// <summary>
        /// Instances of plain classes, such as TouchFunction elements inside a new array, are
        /// returned as they are and so are shared by original and clone, where Unity gives the
        /// clone its own copies.
        /// </summary>
        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (v is Array a && a.Rank == 1)
            {
                Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(MapValue(a.GetValue(i), map), i);
                return r;
            }
            if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in (IList)v) r.Add(MapValue(x, map));
                return r;
            }
            if (v is IDictionary d && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), d);
            return v;
        }

        // ---- triggers ----
        internal static IEnumerable<BoxCollider> Colliders()
        {
            foreach (GameObject g in Scene()) foreach (Component c in g.comps) if (c is BoxCollider b && b.enabled && !b.destroyed) yield return b;
        }
        /// <summary>
        /// Any two overlapping, enabled BoxColliders get trigger messages, after LateUpdate, with
        /// no isTrigger flag or Rigidbody needed and no other collider shapes seen. Unity's physics
        /// sends them before Update, and only when a trigger and a Rigidbody are involved.
        /// </summary>
        static void Triggers()
        {
            BoxCollider[] cols = Colliders().ToArray();
            Bounds[] box = cols.Select(c => c.bounds).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider, string)> events = new List<(Collider, Collider, string)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    Transform a = cols[i].transform, b = cols[j].transform;
                    if (!box[i].Intersects(box[j]) || a.IsChildOf(b) || b.IsChildOf(a)) continue;
                    (Collider, Collider) key = cols[i].id < cols[j].id ? (cols[i], cols[j]) : (cols[j], cols[i]);
                    now.Add(key);
                    events.Add((key.Item1, key.Item2, touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter"));
                }
            HashSet<Collider> live = new HashSet<Collider>(cols);
            foreach ((Collider, Collider) k in touching) if (!now.Contains(k) && live.Contains(k.Item1) && live.Contains(k.Item2)) events.Add((k.Item1, k.Item2, "OnTriggerExit"));
            touching = now;
            foreach ((Collider a, Collider b, string m) in events) { Trigger(a, b, m); Trigger(b, a, m); }
        }
        static void Trigger(Collider self, Collider other, string message)
        {
            if (self.destroyed || !self.go.activeInHierarchy) return;
            foreach (Component c in self.go.comps.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) Invoke(mb, message, other, true);
        }
    }
}
