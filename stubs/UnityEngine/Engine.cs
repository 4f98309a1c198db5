// Stand-in for the Unity player loop itself (the engine is not rebuilt here). "Engine" is not a Unity name:
// it is the host-facing driver that keeps the live scene, sends messages by reflection, fills serialized fields
// as a scene would have wired them, clones for Instantiate, and runs frames on one clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game seconds per frame (before Time.timeScale).</summary>
        public static float FrameStep = 1f / 60f;
        /// <summary>Called (inside build mode) to build a scene that the game loads by name.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Scene names by build index, for SceneManager.LoadScene(int) and buildIndex.</summary>
        public static List<string> SceneNames = new List<string>();
        /// <summary>Set by the host's scene table: components that sit on the same object as another wherever it is made
        /// (as a prefab would hold them), e.g. a Button beside a list item that calls GetComponent&lt;Button&gt;().</summary>
        public static Dictionary<Type, Type[]> Companions = new Dictionary<Type, Type[]>();
        internal static string activeScene = "";

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Component> pendingInit = new List<Component>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Type> filling = new List<Type>();
        static bool building;
        static string pendingScene;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float at, rate; }

        // ---------------- host-facing ----------------

        /// <summary>One frame: clock, Start, FixedUpdate, Update, coroutines, Invokes, LateUpdate,
        /// end-of-frame coroutines, deferred destroys, then a pending scene load.</summary>
        public static void Frame()
        {
            // Each frame moves the clock by the same FrameStep, so runs repeat exactly. Unity
            // measures the real time between frames instead.
            Time.Advance(FrameStep);
            Input.BeginFrame();
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    if (SendMessage(b, "Start") is IEnumerator e && Live(b)) StartCoroutine(b, e, "Start");
                }
            // Here FixedUpdate runs exactly once per frame, just before Update and on the same
            // step. Unity runs it zero or more times per frame on its own fixed timestep.
            foreach (string m in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (Live(b) && b.started) SendMessage(b, m);
            RunCoroutines(false);
            RunInvokes();
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Live(b) && b.started) SendMessage(b, "LateUpdate");
            RunCoroutines(true);
            foreach (var d in destroyQueue.ToArray())
                if (d.at <= Time.time)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.obj, false);
                }
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                foreach (GameObject g in Roots().ToArray())
                    if (!g.dontDestroy) DestroyNow(g, false);
                BuildScene(s, () => SceneBuilder?.Invoke(s));
            }
        }

        /// <summary>Runs frames for this many seconds of game time (at least one frame).</summary>
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Build mode: AddComponent inside build only creates; afterwards every component made gets its
        /// serialized fields filled (finding the scene's objects whatever their creation order), then Awake/OnEnable.</summary>
        public static void BuildScene(string name, Action build)
        {
            activeScene = name;
            building = true;
            try { build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally
            {
                for (int i = 0; i < pendingInit.Count; i++)
                    if (!pendingInit[i].destroyed) FillFields(pendingInit[i], pendingInit[i].go);
                building = false;
            }
            Component[] made = pendingInit.ToArray();
            pendingInit.Clear();
            foreach (Component c in made) Wake(c);
        }

        /// <summary>What SceneManager.LoadScene calls: the load happens at the end of the current frame.</summary>
        public static void LoadScene(string name) { pendingScene = name; }

        /// <summary>Live scene roots (DontDestroyOnLoad ones included) in creation order.</summary>
        public static IEnumerable<GameObject> Roots() => objects.Where(g => !g.destroyed && g.tr.parentTr == null).ToList();

        /// <summary>For tests: forget everything (no messages), reset the clock, input and pending work.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); pendingInit.Clear(); destroyQueue.Clear();
            coroutines.Clear(); invokes.Clear(); filling.Clear();
            building = false; pendingScene = null; activeScene = "";
            Time.Reset();
            Input.Reset();
        }

        // ---------------- registry ----------------

        internal static void Register(GameObject g) => objects.Add(g);
        internal static void Unregister(GameObject g) => objects.Remove(g);
        internal static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed && !g.InAsset).ToList();
        internal static int RootIndex(Transform t) => Roots().ToList().IndexOf(t.go);
        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (GameObject g in AllObjects())
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }
        static bool Live(Behaviour b) => !b.destroyed && b.enabledValue && b.awoken && b.go.activeInHierarchy;

        // ---------------- components and messages ----------------

        internal static Component CreateComponent(GameObject go, Type type, bool init)
        {
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError($"Can't add component '{type.Name}' to {go.name}: not a concrete Component.");
                return null;
            }
            if (init)
                foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                    foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                        if (t != null && go.GetComponent(t) == null) go.AddComponent(t);
            if (init && Companions.TryGetValue(type, out Type[] companions))
                foreach (Type t in companions)
                    if (go.GetComponent(t) == null) go.AddComponent(t);
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is Behaviour b) b.pending = true;
            if (!init) return c;
            if (building) { pendingInit.Add(c); return c; }
            FillFields(c, go);
            Wake(c);
            return c;
        }

        static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            b.pending = false;
            if (!b.go.activeInHierarchy || b.awoken) return;
            b.awoken = true;
            if (b is MonoBehaviour) SendMessage(b, "Awake");
            if (b.enabledValue && !b.enableSent && !b.destroyed && b.go.activeInHierarchy)
            {
                b.enableSent = true;
                if (b is MonoBehaviour) SendMessage(b, "OnEnable");
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject g, bool activeOnly)
        {
            yield return g;
            foreach (Transform c in g.tr.children.ToArray())
                if (!activeOnly || c.go.activeSelfValue)
                    foreach (GameObject d in Subtree(c.go, activeOnly)) yield return d;
        }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            Behaviour[] list = Subtree(g, true).SelectMany(o => o.components.OfType<Behaviour>()).ToArray();
            foreach (Behaviour b in list)
            {
                if (b.destroyed || b.pending) continue;
                if (nowActive) WakeOrEnable(b);
                else
                {
                    if (b.enableSent) { b.enableSent = false; if (b is MonoBehaviour) SendMessage(b, "OnDisable"); }
                    if (b is MonoBehaviour m) StopCoroutines(m, c => true);
                }
            }
        }
        static void WakeOrEnable(Behaviour b)
        {
            if (!b.awoken) { Wake(b); return; }
            if (b.enabledValue && !b.enableSent && b.go.activeInHierarchy) { b.enableSent = true; if (b is MonoBehaviour) SendMessage(b, "OnEnable"); }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.pending || !b.awoken || b.destroyed || !b.go.activeInHierarchy) return;
            if (b.enabledValue && !b.enableSent) { b.enableSent = true; if (b is MonoBehaviour) SendMessage(b, "OnEnable"); }
            else if (!b.enabledValue && b.enableSent) { b.enableSent = false; if (b is MonoBehaviour) SendMessage(b, "OnDisable"); }
        }

        static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
        static MethodInfo FindMethod(Type t, string name, bool withArg)
        {
            if (methodCache.TryGetValue((t, name, withArg), out MethodInfo m)) return m;
            for (Type k = t; k != null && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length == (withArg ? 1 : 0));
            return methodCache[(t, name, withArg)] = m;
        }

        /// <summary>Calls a message method by name (private too, bases too); exceptions are logged, not thrown.</summary>
        internal static object SendMessage(object target, string name, object arg = null)
        {
            MethodInfo m = (arg != null ? FindMethod(target.GetType(), name, true) : null) ?? FindMethod(target.GetType(), name, false);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        // ---------------- destroy ----------------

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!destroyQueue.Any(d => ReferenceEquals(d.obj, obj))) destroyQueue.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj, bool immediate)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                GameObject[] tree = Subtree(g, false).ToArray();
                Behaviour[] all = tree.SelectMany(o => o.components.OfType<Behaviour>()).ToArray();
                foreach (Behaviour b in all) if (b.enableSent) { b.enableSent = false; if (b is MonoBehaviour) SendMessage(b, "OnDisable"); }
                foreach (Behaviour b in all) if (b.awoken && b is MonoBehaviour) SendMessage(b, "OnDestroy");
                foreach (GameObject o in tree)
                {
                    o.destroyed = true;
                    foreach (Component c in o.components) Forget(c);
                    objects.Remove(o);
                }
                g.tr.parentTr?.children.Remove(g.tr);
                g.tr.parentTr = null;
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.enableSent) { b.enableSent = false; if (b is MonoBehaviour) SendMessage(b, "OnDisable"); }
                    if (b.awoken && b is MonoBehaviour) SendMessage(b, "OnDestroy");
                }
                c.go.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }
        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour m)
            {
                behaviours.Remove(m);
                StopCoroutines(m, x => true);
                invokes.RemoveAll(i => i.owner == (object)m);
            }
        }

        // ---------------- coroutines and Invoke ----------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.destroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.done = true; break; }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; break; }
                if (c.done) break;
                if (!moved) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.frame = Time.frameCount;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
            coroutines.Remove(c);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
                bool eof = c.wait is WaitForEndOfFrame;
                if (eof != endOfFrame) continue;
                bool ready = eof || (c.frame < Time.frameCount && c.wait switch
                {
                    WaitForSeconds w => Time.time + 1e-5f >= c.resumeAt,
                    Coroutine other => other.done,
                    _ => true,
                });
                if (ready) Step(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, rate = rate });
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.at > Time.time + 1e-5f) continue;
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                if (!i.owner.destroyed) SendMessage(i.owner, i.method);
            }
        }

        // ---------------- the scene's part: serialized fields ----------------

        static readonly Assembly stubs = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly HashSet<Type> engineBases = new HashSet<Type>
            { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        /// <summary>Serialized fields (public or [SerializeField], not static/readonly/[NonSerialized]) of the type and its bases;
        /// for stand-in types (own assembly) every instance field is state worth copying.</summary>
        static FieldInfo[] Fields(Type t)
        {
            if (fieldCache.TryGetValue(t, out FieldInfo[] f)) return f;
            var list = new List<FieldInfo>();
            for (Type k = t; k != null && !engineBases.Contains(k); k = k.BaseType)
                foreach (FieldInfo x in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!x.IsInitOnly && !x.IsDefined(typeof(NonSerializedAttribute)) && (x.IsPublic || x.IsDefined(typeof(SerializeField)) || k.Assembly == stubs))
                        list.Add(x);
            return fieldCache[t] = list.ToArray();
        }

        internal static void FillFields(object target, GameObject owner, int depth = 0)
        {
            filling.Add(target.GetType());
            try
            {
                foreach (FieldInfo f in Fields(target.GetType()))
                {
                    if (f.GetValue(target) != null || f.IsDefined(typeof(HideInInspector)) || (f.DeclaringType.Assembly == stubs && !f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue; // [HideInInspector]: no scene wires it
                    object v = MakeValue(f.FieldType, CleanName(f.Name), owner, target, depth);
                    if (v != null) f.SetValue(target, v);
                }
            }
            finally { filling.RemoveAt(filling.Count - 1); }
        }
        static string CleanName(string n) => n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n;

        static object MakeValue(Type ft, string name, GameObject owner, object self, int depth)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (typeof(Object).IsAssignableFrom(ft))
            {
                // Unity leaves an unassigned object reference empty. Here a null Component or
                // GameObject field is filled in order from a child named after the field, then
                // from the first matching scene object other than the target (game types only),
                // then from a new child. For example, a null game-type field score with no child
                // and no other instance gets a new child named score holding a fresh component.
                if (typeof(Component).IsAssignableFrom(ft) || ft == typeof(GameObject))
                {
                    if (owner == null) return null;
                    // a child the scene table made under the owner with the field's name
                    Transform named = owner.tr.Find(name);
                    if (named != null)
                    {
                        if (ft == typeof(GameObject)) return named.go;
                        Component held = named.go.GetComponent(ft);
                        if (held != null) return held;
                    }
                    if (ft.Assembly != stubs)
                    {
                        Object found = FindAll(ft, true).FirstOrDefault(o => !ReferenceEquals(o, self));
                        if (found != null) return found;
                    }
                    if (ft.IsAbstract || filling.Contains(ft)) return null;
                    var child = new GameObject(name);
                    child.tr.SetParent(owner.tr, false);
                    if (ft == typeof(GameObject)) return child;
                    if (typeof(Transform).IsAssignableFrom(ft)) return child.tr;
                    return child.AddComponent(ft);
                }
                // Other concrete Object types get a fresh instance named after the field, where
                // Unity would leave the reference null.
                if (ft.IsAbstract || filling.Contains(ft)) return null;
                try { var a = (Object)Activator.CreateInstance(ft, true); a.name = name; return a; }
                catch (Exception) { return null; }
            }
            // Here nested [Serializable] classes are built and filled only down to 7 levels.
            // Unity's serializer goes down to 10.
            if (depth < 7 && IsSerializableClass(ft))
            {
                object o = Activator.CreateInstance(ft, true);
                FillFields(o, owner, depth + 1);
                return o;
            }
            return null;
        }
        static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
            && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;

        // ---------------- Instantiate ----------------

        internal static Object Instantiate(Object original, Action<Transform> place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                place?.Invoke(null);
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var made = new List<Component>();
            GameObject clone = CloneTree(src, null, map, made);
            clone.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component sc && !(sc is Transform))
                    foreach (FieldInfo f in Fields(sc.GetType()))
                    {
                        object v = CopyValue(f.GetValue(sc), map, 0);
                        if (v != Skip) f.SetValue(pair.Value, v);
                    }
            place?.Invoke(clone.tr);
            if (building) { pendingInit.AddRange(made); return map[original]; }
            foreach (Component c in made) FillFields(c, c.go);
            foreach (Component c in made) Wake(c);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.activeSelfValue = src.activeSelfValue;
            map[src] = g;
            map[src.tr] = g.tr;
            g.tr.CopyLocal(src.tr);
            if (parent != null) { g.tr.parentTr = parent; parent.children.Add(g.tr); }
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component n = CreateComponent(g, c.GetType(), false);
                if (n == null) continue;
                if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
                map[c] = n;
                made.Add(n);
            }
            foreach (Transform child in src.tr.children.ToArray()) CloneTree(child.go, g.tr, map, made);
            return g;
        }

        static readonly object Skip = new object();
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case ValueType _: return v;
                // Arrays and Lists are copied whatever their element type, and any element that
                // cannot be copied is shared with the original. Unity serializes such a collection
                // only when its element type is serializable.
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, depth); na.SetValue(e == Skip ? a.GetValue(i) : e, i); }
                    return na;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) { object x = CopyValue(e, map, depth); nl.Add(x == Skip ? e : x); }
                return nl;
            }
            if (depth < 7 && IsSerializableClass(t))
            {
                object n = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in Fields(t))
                {
                    object x = CopyValue(f.GetValue(v), map, depth + 1);
                    if (x != Skip) f.SetValue(n, x);
                }
                return n;
            }
            return Skip;
        }
    }
}
