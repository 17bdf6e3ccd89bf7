// Stand-in for the Unity engine's own loop: frames of 0.02 s, the script lifecycle, coroutines,
// scenes from a build list, held keys, clicks and plain box-overlap physics. Nothing is drawn.
// A test, the example or a check plays Unity's part through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances exactly 0.02 s of real time, and 0.02 s times timeScale of game
        /// time, unlike Unity's variable frame length.
        /// </summary>
        public const float Step = 0.02f;

        /// <summary>The build list: each scene's name and the code that creates its objects.</summary>
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static double fixedDue;

        internal static int frame, activeScene = -1;
        internal static double time, realtime, sceneTime;
        internal static float deltaTime, timeScale = 1;

        /// <summary>Back to a fresh engine: no objects, no keys, time and PlayerPrefs cleared.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) Destroy(g);
            objects.Clear(); behaviours.Clear(); routines.Clear(); loads.Clear(); held.Clear(); Scenes.Clear();
            contacts = new HashSet<(Collider, Collider)>();
            frame = 0; activeScene = -1; time = realtime = sceneTime = fixedDue = 0; deltaTime = 0; timeScale = 1;
            PlayerPrefs.values.Clear();
            Application.quitAsked = false;
        }

        /// <summary>Loads a scene of the build list by name, as if the game had asked, and runs its first frame.</summary>
        public static void Load(string scene)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
            Frame();
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++) OneFrame();
        }

        public static void Seconds(float seconds) => Frame((int)Math.Round(seconds / Step));

        /// <summary>Runs frames until the condition holds, at most the given seconds of frames; true if it held.</summary>
        public static bool Until(Func<bool> condition, float seconds = 10)
        {
            for (int i = 0; i < seconds / Step; i++)
            {
                if (condition()) return true;
                OneFrame();
            }
            return condition();
        }

        public static void Hold(KeyCode key) => held[key] = frame + 1;
        public static void Release(KeyCode key) => held.Remove(key);
        internal static bool IsHeld(KeyCode key) => held.ContainsKey(key);
        internal static bool IsDown(KeyCode key) => held.TryGetValue(key, out var f) && f == frame;

        /// <summary>A click on the object: OnPointerClick of each IPointerClickHandler on it.</summary>
        public static void Click(GameObject target)
        {
            foreach (var h in target.components.OfType<IPointerClickHandler>().ToList())
                h.OnPointerClick(new PointerEventData());
        }

        public static void Exit(GameObject target)
        {
            foreach (var h in target.components.OfType<IPointerExitHandler>().ToList())
                h.OnPointerExit(new PointerEventData());
        }

        static void OneFrame()
        {
            frame++;
            // As in Unity, an operation held back from activation holds back those queued after it.
            foreach (var op in loads.TakeWhile(op => op.allowSceneActivation).ToList())
            {
                loads.Remove(op);
                op.isDone = true;
                LoadNow(op.scene);
            }
            deltaTime = Step * timeScale;
            realtime += Step;
            time += deltaTime;
            sceneTime += deltaTime;
            fixedDue += deltaTime;
            while (fixedDue >= Step - 1e-7)
            {
                fixedDue -= Step;
                FixedStep();
            }
            deltaTime = Step * timeScale;
            RunStarts();
            ForEachLive("Update");
            Resume(r => r.wait is not WaitForFixedUpdate && r.frame < frame && Ready(r.wait));
        }

        static void FixedStep()
        {
            var saved = deltaTime;
            deltaTime = Step;
            RunStarts();
            ForEachLive("FixedUpdate");
            Physics();
            Resume(r => r.wait is WaitForFixedUpdate);
            deltaTime = saved;
        }

        static bool Ready(object wait) => wait switch
        {
            WaitForSeconds w => time >= w.until,
            CustomYieldInstruction c => !c.keepWaiting,
            AsyncOperation op => op.isDone,
            Coroutine c => c.done,
            _ => true
        };

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToList();

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));

        static bool Active(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static void RunStarts()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (b.awoken && !b.started && Active(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        static void ForEachLive(string message)
        {
            // Those enabled during the pass get the message from the next pass on.
            foreach (var b in behaviours.Where(b => b.started && Active(b)).ToList())
                if (Active(b)) Call(b, message);
        }

        internal static void Added(Component c)
        {
            if (c is not Behaviour b) return;
            behaviours.Add(b);
            if (!loading && c.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void SetLive(GameObject g, bool live)
        {
            if (loading) return;
            foreach (var b in g.components.OfType<Behaviour>().ToList())
            {
                if (live) Wake(b);
                else if (b.awoken && b.enabled) Call(b, "OnDisable");
            }
            if (!live) routines.RemoveAll(r => r.owner.gameObject == g);
        }

        /// <summary>
        /// Destruction takes effect at once and sends no OnDisable or OnDestroy, where Unity
        /// destroys at the end of the frame after calling them.
        /// </summary>
        internal static void Destroy(UnityEngine.Object o)
        {
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            foreach (var t in Tree(g).ToList())
            {
                t.destroyed = true;
                t.components.ForEach(x => x.destroyed = true);
                routines.RemoveAll(r => r.owner.gameObject == t);
            }
            g.transform.parent?.children.Remove(g.transform);
            objects.RemoveAll(x => x.destroyed);
            behaviours.RemoveAll(x => x.destroyed);
        }

        internal static void LoadNow(int index)
        {
            foreach (var g in Live().Where(g => g.transform.parent == null && !g.keep)) Destroy(g);
            activeScene = index;
            sceneTime = 0;
            loading = true;
            try { Scenes[index].build(); }
            finally { loading = false; }
            foreach (var b in behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList())
                Wake(b);
        }

        internal static int SceneIndex(string name)
        {
            int i = Scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
            if (i < 0) throw new ArgumentException("Scene '" + name + "' is not in the build list");
            return i;
        }

        /// <summary>Calls a message method found by name on the class or a base class, whatever its access.</summary>
        internal static void Call(Behaviour b, string name, object arg = null)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && !x.IsAbstract && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return;
            object result;
            try { result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator e2) StartCoroutine((MonoBehaviour)b, e2);
        }

        class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public int frame;
            public Coroutine handle;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Routine { owner = owner, handle = new Coroutine() };
            r.stack.Push(e);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (var r in routines.Where(due).ToList())
                if (routines.Contains(r)) Advance(r);
        }

        static void Advance(Routine r)
        {
            while (r.stack.Count > 0)
            {
                var top = r.stack.Peek();
                if (!top.MoveNext())
                {
                    r.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.wait = top.Current;
                if (r.wait is WaitForSeconds w) w.until = time + w.seconds;
                r.frame = frame;
                return;
            }
            r.handle.done = true;
            routines.Remove(r);
        }

        /// <summary>
        /// Bodies only fall and move; nothing pushes overlapping colliders apart, unlike Unity,
        /// which resolves non-trigger collisions. Only box colliders are tested for contact.
        /// </summary>
        static void Physics()
        {
            foreach (var rb in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()))
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f * Step, 0);
                rb.transform.position += rb.velocity * Step;
            }
            var boxes = Live().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled)
                .Select(c => (c, body: c.GetComponentInParent<Rigidbody>(), box: c.WorldBox())).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if ((a.body == null && b.body == null) || (a.body != null && a.body == b.body)) continue;
                    if (Overlap(a.box, b.box)) now.Add((a.c, b.c));
                }
            var before = contacts;
            contacts = now;
            foreach (var p in now) Contact(p, before.Contains(p) ? "Stay" : "Enter");
            foreach (var p in before.Where(p => !now.Contains(p) && p.Item1 && p.Item2)) Contact(p, "Exit");
        }

        /// <summary>
        /// Tests the axis-aligned boxes from WorldBox, so a turned box touches over its whole
        /// enclosing box, where Unity tests the turned box itself.
        /// </summary>
        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x) > 0.01f &&
            Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y) > 0.01f &&
            Math.Min(a.max.z, b.max.z) - Math.Max(a.min.z, b.min.z) > 0.01f;

        static void Contact((Collider a, Collider b) p, string phase)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            p.a.gameObject.SendMessage(message, trigger ? p.b : new Collision { collider = p.b });
            p.b.gameObject.SendMessage(message, trigger ? p.a : new Collision { collider = p.a });
        }
    }
}
