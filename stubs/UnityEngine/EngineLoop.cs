// Stand-in for Unity's player loop: Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy found by reflection, coroutines, Invoke, destroys, simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Fired once per frame after Update and the coroutines (tween drivers use it).</summary>
        public static event Action frameTick;
        /// <summary>Set by Application.Quit().</summary>
        public static bool quitRequested;
        static bool quitSent;

        internal static bool loading;
        internal static int phase;
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour b, string m, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static readonly List<(Object o, double at)> toDestroy = new List<(Object, double)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool dirty;

        /// <summary>From now on, components added do not get Awake/OnEnable until EndScene.</summary>
        public static void BeginScene() { loading = true; }

        /// <summary>Runs the pending Awake (then OnEnable) in creation order for components on active objects.</summary>
        public static void EndScene()
        {
            loading = false;
            foreach (var c in components.ToArray())
                if (!c.awoken && !c.destroyed && c.go.activeInHierarchy) Activate(c);
        }

        /// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key) { pendingKeys.Add(key); }

        /// <summary>Frame() repeated for that much game time; once quit was requested, no more frames and OnApplicationQuit once.</summary>
        public static void RunSeconds(float seconds)
        {
            // Each frame is a fixed 1/60 s, so 0.5 s runs 30 frames and 0.01 s rounds to one; in
            // Unity, frame length follows real time.
            for (int n = (int)Math.Round(seconds * 60.0); n > 0 && !quitRequested; n--) Frame();
            if (quitRequested && !quitSent)
            {
                quitSent = true;
                // Only OnApplicationQuit is sent and nothing is torn down; Unity follows it with
                // OnDisable and OnDestroy as the scene unloads.
                foreach (var b in behaviours.ToArray()) if (!b.destroyed && b.go.activeInHierarchy) Send(b, "OnApplicationQuit");
            }
        }

        /// <summary>One frame of 1/60 s.</summary>
        public static void Frame()
        {
            // A frame here sends no FixedUpdate or OnGUI and runs no physics or rendering, unlike
            // Unity's player loop.
            Time.Advance();
            keysDown = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
            phase++;
            foreach (var b in behaviours.ToArray())
                if (b.awoken && !b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                }
            phase++;
            foreach (var b in behaviours.ToArray()) if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, "Update");
            phase++;
            RunCoroutines(false);
            var dueCalls = invokes.FindAll(i => i.at <= Time.timeD);
            invokes.RemoveAll(i => i.at <= Time.timeD);
            // A method name that is not found is skipped silently here, where Unity logs an error
            // that the invoked method couldn't be called.
            foreach (var i in dueCalls) if (!i.b.destroyed) Call(i.b, Find(i.b.GetType(), i.m, 0), null);
            try { frameTick?.Invoke(); } catch (Exception ex) { Debug.LogException(ex); }
            phase++;
            foreach (var b in behaviours.ToArray()) if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, "LateUpdate");
            phase++;
            RunCoroutines(true);
            DestroyDue();
            keysDown.Clear();
        }

        /// <summary>The end of a frame: the objects whose Destroy is due go (after a typed click too, which NGUI handles in a frame's Update).</summary>
        public static void DestroyDue()
        {
            var due = toDestroy.FindAll(d => d.at <= Time.timeD);
            toDestroy.RemoveAll(d => d.at <= Time.timeD);
            foreach (var d in due) DestroyNow(d.o);
            Compact();
        }

        static void RunCoroutines(bool endOfFrame)
        {
            int ph = phase, n = coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                var c = coroutines[i];
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                bool ready = c.wait switch
                {
                    WaitForEndOfFrame _ => endOfFrame && c.phase < ph,
                    Coroutine _ => false,
                    WaitForSeconds _ => !endOfFrame && c.frame < Time.frameCount && Time.timeD + 1e-6 >= c.until,
                    _ => !endOfFrame && c.frame < Time.frameCount,
                };
                if (ready) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static Coroutine StartCo(MonoBehaviour b, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (b.go is null || !b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = routine, method = method };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs a coroutine to its next yield and records what it waits for.</summary>
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); more = false; }
                if (!more)
                {
                    c.done = true;
                    if (c.waiter != null && !c.waiter.done && !c.waiter.owner.destroyed) Step(c.waiter);
                    return;
                }
                object y = c.routine.Current;
                if (y is IEnumerator e) y = c.owner.StartCoroutine(e);
                c.wait = y; c.frame = Time.frameCount; c.phase = phase;
                if (y is WaitForSeconds w) c.until = Time.timeD + w.seconds;
                if (y is Coroutine child) { if (child.done) continue; child.waiter = c; }
                return;
            }
        }

        internal static void StopCo(MonoBehaviour b, Predicate<Coroutine> match)
        {
            foreach (var c in coroutines) if (ReferenceEquals(c.owner, b) && !c.done && match(c)) c.done = true;
        }

        /// <summary>Unity's message lookup: a method of that name and parameter count, public or not, in the class or its bases.</summary>
        internal static MethodInfo Find(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == argc && !mi.ContainsGenericParameters) { m = mi; break; }
            return methods[(type, name, argc)] = m;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); return null; }
        }

        internal static object Send(MonoBehaviour b, string message) { return Call(b, Find(b.GetType(), message, 0), null); }

        /// <summary>SendMessage to one behaviour: the one-argument form when the argument fits, else the one without.</summary>
        internal static bool SendWith(MonoBehaviour b, string name, object value)
        {
            var m1 = Find(b.GetType(), name, 1);
            var p = m1?.GetParameters()[0].ParameterType;
            if (m1 != null && (value == null ? !p.IsValueType : p.IsInstanceOfType(value))) { Call(b, m1, new[] { value }); return true; }
            var m0 = Find(b.GetType(), name, 0);
            if (m0 == null) return false;
            Call(b, m0, null);
            return true;
        }

        /// <summary>A component now lives on an active object: Awake once, then OnEnable if enabled.</summary>
        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour b)) { c.awoken = true; return; }
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabledRaw && !b.destroyed && b.go.activeInHierarchy) Send(b, "OnEnable");
        }

        /// <summary>The object's activeInHierarchy changed: OnEnable (late Awake) or OnDisable down its active subtree; deactivation stops coroutines.</summary>
        internal static void HierarchyChanged(GameObject go, bool active)
        {
            var list = new List<Component>();
            Collect(go.tf, list);
            foreach (var c in list)
            {
                if (c.destroyed || c.go.activeInHierarchy != active || (loading && !c.awoken)) continue;
                if (active) Activate(c);
                else if (c is MonoBehaviour b)
                {
                    if (b.awoken && b.enabledRaw) Send(b, "OnDisable");
                    StopCo(b, _ => true);
                }
            }
        }

        static void Collect(Transform t, List<Component> list)
        {
            list.AddRange(t.go.comps);
            foreach (var ch in t.children) if (ch.go.activeRaw) Collect(ch, list);
        }

        internal static void Destroy(Object o, float delay)
        {
            if (!(o is null)) toDestroy.Add((o, delay > 0 ? Time.timeD + delay : double.MinValue));
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                var all = g.GetComponentsInChildren<Transform>(true);
                foreach (var t in all)
                {
                    bool act = t.go.activeInHierarchy;
                    foreach (var c in t.go.comps.ToArray()) Kill(c, act);
                }
                foreach (var t in all) t.go.destroyed = true;
                g.tf.SetParentRaw(null);
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                c.go.comps.RemoveAll(x => ReferenceEquals(x, c));
                Kill(c, c.go.activeInHierarchy);
            }
            else o.destroyed = true;
            dirty = true;
        }

        static void Kill(Component c, bool active)
        {
            if (c is MonoBehaviour b)
            {
                if (active && b.awoken && b.enabledRaw) Send(b, "OnDisable");
                StopCo(b, _ => true);
                invokes.RemoveAll(i => ReferenceEquals(i.b, b));
                if (b.awoken) Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        static void Compact()
        {
            if (!dirty) return;
            dirty = false;
            components.RemoveAll(c => c.destroyed);
            behaviours.RemoveAll(c => c.destroyed);
            objects.RemoveAll(g => g.destroyed);
        }

        /// <summary>Application.Quit: as in Unity, the caller's code and frame go on; RunSeconds then sends OnApplicationQuit.</summary>
        internal static void Quit() { quitRequested = true; }
    }
}
