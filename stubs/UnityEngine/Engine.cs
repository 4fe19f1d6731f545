// Stand-in for the engine's player loop: the host's frame stepping, lifecycle calls by reflection, coroutines, destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Step advances time by exactly this much, scaled by timeScale, unlike Unity, where
        /// deltaTime follows real frame time.
        /// </summary>
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int buildDepth, frame;
        internal static bool inFrame;
        internal static string pendingLevel;

        public static List<GameObject> AllObjects => objects.ToList();
        public static GameObject FindAny(string name) => objects.FirstOrDefault(g => g.name == name);
        // The host's message, standing in for game code that calls the method directly: it reaches an inactive object too.
        public static void Send(GameObject target, string method, object value) => target.Send(method, value != null, value, true);

        public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / FrameTime - 1e-4));

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                inFrame = true;
                frame++;
                Time.unscaled += FrameTime;
                Time.frameDelta = FrameTime * Time.timeScale;
                Time.now += Time.frameDelta;
                foreach (var m in Behaviours().Where(m => m.awoken && !m.started && Runs(m)))
                    if (!m.started && Runs(m)) { m.started = true; if (Call(m, "Start") is IEnumerator e) StartCoroutine(m, e); }
                // Every fixed step that is owed is run, with no cap on catch-up, unlike Unity,
                // which limits a frame's time by maximumDeltaTime.
                while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-5)
                {
                    Time.fixedNow += Time.fixedDeltaTime;
                    Time.inFixed = true;
                    foreach (var m in Behaviours()) if (m.started && Runs(m)) Call(m, "FixedUpdate");
                    Time.inFixed = false;
                }
                foreach (var m in Behaviours()) if (m.started && Runs(m)) Call(m, "Update");
                foreach (var c in coroutines.ToArray())
                    if (!c.done && c.frame < frame && (c.waitFor != null ? c.waitFor.done : c.until < 0 || Time.now >= c.until - 1e-5)) Advance(c);
                coroutines.RemoveAll(c => c.done);
                while (destroyQueue.Count > 0)
                {
                    var o = destroyQueue[0];
                    destroyQueue.RemoveAt(0);
                    DestroyNow(o);
                }
                inFrame = false;
                if (pendingLevel != null) { var l = pendingLevel; pendingLevel = null; Application.Load(l); }
                Input.touches = new Touch[0];
            }
        }

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear();
            destroyQueue.Clear();
            pendingAwake.Clear();
            coroutines.Clear();
            buildDepth = 0;
            pendingLevel = null;
            Time.now = Time.fixedNow = Time.unscaled = 0;
            Time.frameDelta = 0;
            Time.timeScale = 1;
            Input.touches = new Touch[0];
            Application.loadedLevelName = "";
            PlayerPrefs.Load();
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        static bool Runs(MonoBehaviour m) => m.alive && m.enabled && m.go.activeInHierarchy;

        // Runs a prefab or level builder; components added meanwhile wake when the outermost builder returns.
        internal static T Build<T>(Func<T> builder)
        {
            buildDepth++;
            try { return builder(); }
            finally
            {
                if (--buildDepth == 0)
                {
                    var list = pendingAwake.ToList();
                    pendingAwake.Clear();
                    foreach (var m in list) m.pendingBuild = false;
                    foreach (var m in list) SyncOne(m);
                }
            }
        }

        // Brings the components of g and its children in line with their active state.
        internal static void Sync(GameObject g)
        {
            foreach (var o in g.Subtree().ToList())
                foreach (var m in o.components.OfType<MonoBehaviour>().ToArray()) SyncOne(m);
        }

        internal static void SyncOne(MonoBehaviour m)
        {
            if (!m.alive || m.pendingBuild) return;
            bool on = m.go.activeInHierarchy;
            if (on && !m.awoken) { m.awoken = true; Call(m, "Awake"); }
            if (on && m.enabled && !m.onEnabled && m.alive && m.go.activeInHierarchy) { m.onEnabled = true; Call(m, "OnEnable"); }
            if ((!on || !m.enabled) && m.onEnabled) { m.onEnabled = false; Call(m, "OnDisable"); }
            if (!on) foreach (var c in coroutines) if (c.owner == m) c.done = true;
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var n in g.Subtree().ToList())
                {
                    foreach (var c in n.components.ToArray()) DestroyComponent(c);
                    n.destroyed = true;
                    objects.Remove(n);
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c && !(o is Transform)) { DestroyComponent(c); c.go.components.Remove(c); }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour m)
            {
                if (m.onEnabled) { m.onEnabled = false; Call(m, "OnDisable"); }
                if (m.awoken) Call(m, "OnDestroy");
                foreach (var co in coroutines) if (co.owner == m) co.done = true;
            }
            c.destroyed = true;
        }

        internal static void DestroyAll()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            if (!owner.alive || !owner.go.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more = false;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Console.WriteLine("[exception] " + e); }
            c.frame = frame;
            if (!more)
            {
                c.done = true;
                foreach (var o in coroutines.ToArray()) if (!o.done && o.waitFor == c) Advance(o);
                return;
            }
            var y = c.routine.Current;
            c.waitFor = y as Coroutine;
            c.until = y is WaitForSeconds w ? Time.now + w.seconds : -1;
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo[] Methods(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var b = t; b != null; b = b.BaseType)
                list.AddRange(b.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !list.Any(l => l.GetBaseDefinition() == mi.GetBaseDefinition())));
            return methods[(t, name)] = list.ToArray();
        }

        static object Invoke(MonoBehaviour m, MethodInfo mi, object[] args)
        {
            try { return mi.Invoke(m, args); }
            catch (TargetInvocationException e) { Console.WriteLine("[exception] " + e.InnerException); return null; }
        }

        internal static object Call(MonoBehaviour m, string name)
        {
            var mi = Methods(m.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            return mi == null ? null : Invoke(m, mi, null);
        }

        // SendMessage: the one-parameter form with the value, else the parameterless form.
        internal static bool Message(MonoBehaviour m, string name, bool hasValue, object value)
        {
            var all = Methods(m.GetType(), name);
            var mi = hasValue ? all.FirstOrDefault(x => x.GetParameters().Length == 1 && Fits(x.GetParameters()[0].ParameterType, value)) : null;
            if (hasValue && mi == null && value is string text && (mi = all.FirstOrDefault(x => x.GetParameters().Length == 1)) != null)
            {
                var t = mi.GetParameters()[0].ParameterType;
                // When no overload takes the value as it is, a string is parsed into the single
                // parameter's type, unlike Unity's SendMessage, which does no such conversion.
                value = t.IsEnum ? Enum.Parse(t, text) : Convert.ChangeType(text, t, System.Globalization.CultureInfo.InvariantCulture);
            }
            mi ??= all.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (mi == null) return false;
            if (Invoke(m, mi, mi.GetParameters().Length == 1 ? new[] { value } : null) is IEnumerator e) StartCoroutine(m, e);
            return true;
        }

        static bool Fits(Type t, object v) => v == null ? !t.IsValueType : t.IsInstanceOfType(v);
    }
}
