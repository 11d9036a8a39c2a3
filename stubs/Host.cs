// Stand-in for the Unity engine: the host side that Unity itself hides. It keeps the scenes the
// host registers, runs frames (Start, physics, Update, coroutines, LateUpdate, destruction), holds
// the keys the host presses and records what the scripts asked of the engine. Everything here that
// Unity lacks is in this one class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class SceneData
        {
            public string name;
            public readonly List<GameObject> roots = new List<GameObject>();
        }

        public const double FrameTime = 1.0 / 60;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static SceneData active;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        internal static double time;
        internal static float deltaTime;
        internal static string PendingScene;
        internal static readonly List<AsyncOperation> Loads = new List<AsyncOperation>();

        public static int Frame { get; private set; }
        public static string SceneName => active?.name;
        public static IReadOnlyList<GameObject> Roots => active?.roots ?? new List<GameObject>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static readonly HashSet<string> Buttons = new HashSet<string>();
        public static bool QuitRequested;
        public static int Unloads;
        public static int Impulses;
        public static readonly List<(AudioSource source, AudioClip clip)> OneShots = new List<(AudioSource, AudioClip)>();
        public static readonly List<(AudioClip clip, Vector3 point)> ClipsAtPoint = new List<(AudioClip, Vector3)>();
        /// <summary>Errors the engine logged, as Unity's console would show them.</summary>
        public static readonly List<string> Errors = new List<string>();

        public static void Register(string sceneName, Action build) { scenes[sceneName] = build; }

        /// <summary>Starts afresh: no scene, time 0, timeScale 1, no keys, nothing recorded.</summary>
        public static void Reset()
        {
            active = null;
            ClearRunning();
            time = 0; deltaTime = 0; Frame = 0;
            Time.timeScale = 1;
            Axes.Clear(); Buttons.Clear(); OneShots.Clear(); ClipsAtPoint.Clear(); Errors.Clear();
            QuitRequested = false; Unloads = 0; Impulses = 0;
        }

        /// <summary>Replaces the running scene at once.</summary>
        public static void Load(string sceneName)
        {
            if (!Knows(sceneName)) return;
            if (active != null)
                foreach (GameObject root in active.roots.ToArray()) Kill(root);
            ClearRunning();
            active = new SceneData { name = sceneName };
            scenes[sceneName]();
        }

        /// <summary>What belongs to the running scene: its coroutines, pending destructions, contacts and loads.</summary>
        static void ClearRunning()
        {
            coroutines.Clear(); doomed.Clear(); contacts.Clear(); Loads.Clear();
            PendingScene = null;
        }

        /// <summary>Keeps a built object out of the scene, as a prefab asset.</summary>
        public static GameObject Prefab(GameObject go)
        {
            RemoveRoot(go);
            return go;
        }

        public static Sprite MakeSprite(string name) => new Sprite { name = name };
        public static AudioClip MakeClip(string name, float length) => new AudioClip { name = name, length = length };
        public static string StateOf(Animator animator) => animator.state;
        public static IReadOnlyDictionary<string, bool> BoolsOf(Animator animator) => animator.bools;

        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            GameObject root = active?.roots.Find(g => !g.destroyed && g.name == parts[0]);
            if (root is null || parts.Length == 1) return root;
            Transform t = root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
            return t is null ? null : t.gameObject;
        }

        /// <summary>Every object of the running scene, parents before children.</summary>
        public static List<GameObject> SceneObjects()
        {
            var all = new List<GameObject>();
            var stack = new Stack<Transform>();
            for (int i = Roots.Count - 1; i >= 0; i--) stack.Push(Roots[i].transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                all.Add(t.gameObject);
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
            return all;
        }

        public static void LogError(string message)
        {
            Console.Error.WriteLine(message);
            Errors.Add(message);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) StepOne();
        }

        static void StepOne()
        {
            Frame++;
            double dt = FrameTime * Time.timeScale;
            deltaTime = (float)dt;
            time += dt;
            List<MonoBehaviour> scripts = StartPending();
            // Physics moves once per frame by the frame's scaled delta, and no FixedUpdate is ever
            // sent, unlike Unity, which steps physics at a fixed timestep, zero or several times a
            // frame.
            if (dt > 0) PhysicsStep((float)dt);
            foreach (MonoBehaviour s in scripts)
                if (s.started && Live(s)) Call(s, "Update", null);
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || c.owner.gameObject.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (Frame > c.waitFrame && time + 1e-9 >= c.resumeAt) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour s in scripts)
                if (s.started && Live(s)) Call(s, "LateUpdate", null);
            foreach (var d in doomed.ToArray())
                if (d.due <= time + 1e-9) { doomed.Remove(d); Kill(d.obj); }
            foreach (AsyncOperation op in Loads.ToArray())
            {
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation)
                {
                    op.progress = 1;
                    op.isDone = true;
                    Load(op.scene);
                    return;
                }
            }
            if (PendingScene != null) Load(PendingScene);
        }

        /// <summary>Starts the running scene's scripts that have not started yet, as the next frame would; returns them all.</summary>
        public static List<MonoBehaviour> StartPending()
        {
            var scripts = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour m) scripts.Add(m);
            foreach (MonoBehaviour s in scripts)
                if (!s.started && Live(s)) { s.started = true; Call(s, "Start", null); }
            return scripts;
        }

        static bool Live(MonoBehaviour s) => !s.destroyed && !s.gameObject.destroyed && s.isActiveAndEnabled;

        static void Call(MonoBehaviour s, string message, Collider2D other)
        {
            Type type = s.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                Type[] args = other is null ? Type.EmptyTypes : new[] { typeof(Collider2D) };
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                methods[(type, message)] = m;
            }
            if (m == null) return;
            try { m.Invoke(s, other is null ? null : new object[] { other }); }
            catch (TargetInvocationException e) { LogException(type.Name + "." + message, e.InnerException); }
        }

        public static void LogException(string where, Exception e) => LogError($"{where}: {e.GetType().Name}: {e.Message}");

        /// <summary>
        /// The first step runs even when the owner's object is inactive; the frame loop only ends
        /// the coroutine afterwards, unlike Unity, which refuses to start it and logs an error.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                c.waitFrame = Frame;
                // Only WaitForSeconds delays the resume; any other yielded value, such as a
                // Coroutine, an AsyncOperation or a nested IEnumerator, resumes next frame, unlike
                // Unity, which waits for those to finish.
                c.resumeAt = time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
            }
            catch (Exception e)
            {
                c.done = true;
                LogException(c.owner.GetType().Name + " coroutine", e);
            }
        }

        internal static void StopCoroutinesUnder(GameObject go)
        {
            foreach (Coroutine c in coroutines)
                for (Transform t = c.owner.transform; t != null; t = t.parentRef)
                    if (t.gameObject == go) { c.done = true; break; }
        }

        internal static void AddRoot(GameObject go)
        {
            if (active == null || active.roots.Contains(go)) return;
            active.roots.Add(go);
            go.scene = active;
        }

        internal static void RemoveRoot(GameObject go)
        {
            go.scene?.roots.Remove(go);
            go.scene = null;
        }

        internal static GameObject FindWithTag(string tag) =>
            SceneObjects().Find(go => go.tag == tag && go.activeInHierarchy);

        internal static void ScheduleDestroy(Object obj, float delay) { doomed.Add((obj, time + delay)); }

        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            Transform t = go.transform;
            if (t.parentRef is null) RemoveRoot(go);
            else t.parentRef.children.Remove(t);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static bool Knows(string sceneName)
        {
            if (scenes.ContainsKey(sceneName)) return true;
            LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
            return false;
        }

        // Physics: bodies move by their velocity; collider boxes that overlap send trigger messages.

        static bool InScene(GameObject go)
        {
            Transform t = go.transform;
            while (t.parentRef != null) t = t.parentRef;
            return active != null && t.gameObject.scene == active && !go.destroyed;
        }

        static bool Alive(Collider2D c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && InScene(c.gameObject);

        static Rigidbody2D Body(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t.parentRef)
            {
                Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                if (rb != null) return rb;
            }
            return null;
        }

        /// <summary>A collider's body and its box in the world, worked out once for all the pairs it is tried in.</summary>
        readonly struct Shape
        {
            public readonly Collider2D collider;
            public readonly Rigidbody2D body;
            public readonly Vector3 centre;
            public readonly Vector2 half;

            public Shape(Collider2D c)
            {
                collider = c;
                body = Body(c);
                Vector3 s = c.transform.lossyScale;
                Vector2 size = c.BoxSize;
                centre = c.transform.WorldPoint(c.offset + c.BoxCentre);
                half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }

        /// <summary>Colliders on one body never meet, and two colliders without a body do not either.</summary>
        static bool Meet(in Shape a, in Shape b)
        {
            if (a.body is null && b.body is null) return false;
            if (!(a.body is null) && ReferenceEquals(a.body, b.body)) return false;
            // Each collider is an axis-aligned box from its centre and half sizes, with rotation
            // never applied, and boxes that only touch at an edge do not meet, unlike Unity, which
            // tests the real, rotated shapes.
            return Math.Abs(a.centre.x - b.centre.x) < a.half.x + b.half.x && Math.Abs(a.centre.y - b.centre.y) < a.half.y + b.half.y;
        }

        static List<Collider2D> SceneColliders()
        {
            var list = new List<Collider2D>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D col && col.enabled) list.Add(col);
            return list;
        }

        internal static bool IsTouchingLayers(Collider2D c, int mask)
        {
            if (!Alive(c)) return false;
            var shape = new Shape(c);
            foreach (Collider2D other in SceneColliders())
                if (other != c && (mask & (1 << other.gameObject.layer)) != 0 && Meet(shape, new Shape(other))) return true;
            return false;
        }

        static void PhysicsStep(float dt)
        {
            foreach (GameObject go in SceneObjects())
            {
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                // Bodies only move by their velocity: no gravity, drag or collision response is
                // applied, so solid colliders pass through each other, unlike Unity's Rigidbody2D.
                if (rb != null && go.activeInHierarchy) go.transform.position += (Vector3)rb.velocity * dt;
            }
            List<Shape> shapes = SceneColliders().ConvertAll(c => new Shape(c));
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < shapes.Count; i++)
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Collider2D a = shapes[i].collider, b = shapes[j].collider;
                    if ((a.isTrigger || b.isTrigger) && Meet(shapes[i], shapes[j]))
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var p in now)
                if (!contacts.Contains(p)) Send(p, "OnTriggerEnter2D");
            foreach (var p in now) Send(p, "OnTriggerStay2D");
            foreach (var p in contacts)
                if (!now.Contains(p)) Send(p, "OnTriggerExit2D");
            contacts = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            Deliver(pair.a, message, pair.b);
            Deliver(pair.b, message, pair.a);
        }

        static void Deliver(Collider2D to, string message, Collider2D other)
        {
            GameObject go = to.gameObject;
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour s && !s.destroyed) Call(s, message, other);
        }
    }
}
