// Stands in for Unity's engine (UnityEngine): the frame loop that runs the scripts, written from the calls of src/, the
// example and tests. Engine is the host's part, with no name in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Time {
        /// <summary>
        /// Every frame lasts exactly 1/60 s here, while Unity's Time.deltaTime is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Input {
        internal static bool held, wasHeld;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Both methods ignore the button argument, so any index reports the one simulated button,
        /// unlike Unity, which tracks each mouse button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => !held && wasHeld;
    }

    public static class GUI {
        /// <summary>
        /// Box only records its rectangle and text for the status output and draws nothing, unlike
        /// Unity.
        /// </summary>
        public static void Box(Rect position, string text) => Engine.Drawn.Add((position, text, false));

        /// <summary>True in the frame in which the button goes down inside it; the first button it lands on takes the click.</summary>
        public static bool Button(Rect position, string text) {
            Engine.Drawn.Add((position, text, true));
            var m = Input.mousePosition;
            // This stub reports the click in the frame the button goes down, while Unity's
            // GUI.Button returns true when the mouse is released over it. As in Unity's GUI, y
            // counts down from the top of the 720-pixel screen.
            if (!Engine.click || !position.Contains(new Vector2(m.x, 720 - m.y))) {
                return false;
            }
            Engine.click = false;
            return true;
        }
    }

    public static class Debug {
        /// <summary>
        /// Log lines go to standard output here, mixed in with the status lines, while Unity writes
        /// them to its console and log file.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application {
        public static void LoadLevel(string name) => Engine.next = name;
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Engine {
        /// <summary>Each scene by name: a builder that returns the objects in the scene; what they point at and that is
        /// not among them is a prefab.</summary>
        public static readonly Dictionary<string, Func<IEnumerable<GameObject>>> Scenes = new Dictionary<string, Func<IEnumerable<GameObject>>>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<(Rect rect, string text, bool button)> Drawn = new List<(Rect, string, bool)>();
        public static readonly List<string> Played = new List<string>();
        public static string Scene { get; private set; }

        internal static string next;
        internal static bool click;
        static double now;
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<(GameObject owner, IEnumerator routine, double at)> routines = new List<(GameObject, IEnumerator, double)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Load(string name) {
            foreach (var o in Objects) {
                o.live = false;
            }
            Objects.Clear();
            doomed.Clear();
            started.Clear();
            routines.Clear();
            touching.Clear();
            Scene = name;
            var scene = Scenes[name]().ToList();
            scene.ForEach(Enter);
            scene.ForEach(o => Send(o, "Awake"));
        }

        /// <summary>One frame, with the pointer at a screen pixel and the left button held or up.</summary>
        public static void Frame(Vector3 mousePosition, bool held) {
            now += Time.deltaTime;
            Input.mousePosition = mousePosition;
            Input.wasHeld = Input.held;
            Input.held = held;
            Drawn.Clear();
            Physics();
            click = Input.GetMouseButtonDown(0);
            if (click) {
                var p = Camera.main.ScreenToWorldPoint(mousePosition);
                var hit = Objects.FirstOrDefault(o => o.GetComponent<BoxCollider2D>() is BoxCollider2D b && Overlap(b, p, default) is var (dx, dy) && dx > 0 && dy > 0);
                if (hit != null) {
                    Send(hit, "OnMouseDown");
                }
            }
            foreach (var s in Scripts().Where(started.Add).ToList()) {
                Invoke(s, "Start");
            }
            foreach (var s in Scripts().Where(started.Contains).ToList()) {
                Invoke(s, "Update");
            }
            foreach (var r in routines.Where(r => r.at <= now + 1e-6).ToList()) {
                routines.Remove(r);
                Step(r.owner, r.routine);
            }
            foreach (var s in Scripts().Where(started.Contains).ToList()) {
                Invoke(s, "OnGUI");
            }
            foreach (var o in doomed) {
                o.live = false;
                Objects.Remove(o);
            }
            doomed.Clear();
            routines.RemoveAll(r => !r.owner.live);
            if (next != null) {
                var name = next;
                next = null;
                Load(name);
            }
        }

        internal static void Send(GameObject target, string message, params object[] args) {
            foreach (var s in target.components.OfType<MonoBehaviour>().ToList()) {
                Invoke(s, message, args);
            }
        }

        internal static GameObject Copy(GameObject original, Vector3? position = null, Quaternion? rotation = null) {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.components.Clear();
            var map = new Dictionary<Object, Object> { [original] = copy };
            foreach (var c in original.components) {
                var k = (Component)clone.Invoke(c, null);
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            // Fields that point at the original or at its components point at the copy.
            foreach (var k in copy.components) {
                for (var t = k.GetType(); t != typeof(Component); t = t.BaseType) {
                    foreach (var f in t.GetFields(Members | BindingFlags.DeclaredOnly)) {
                        if (f.GetValue(k) is Object v && map.TryGetValue(v, out var to)) {
                            f.SetValue(k, to);
                        }
                    }
                }
            }
            if (position is Vector3 p) {
                copy.transform.position = p;
            }
            if (rotation is Quaternion q) {
                copy.transform.rotation = q;
            }
            Enter(copy);
            Send(copy, "Awake");
            return copy;
        }

        internal static void Destroy(GameObject obj) {
            if (obj.live && !doomed.Contains(obj)) {
                doomed.Add(obj);
            }
        }

        static void Enter(GameObject obj) {
            obj.live = true;
            Objects.Add(obj);
        }

        static IEnumerable<MonoBehaviour> Scripts() => Objects.SelectMany(o => o.components.OfType<MonoBehaviour>());

        static void Invoke(MonoBehaviour script, string message, params object[] args) {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out var m)) {
                messages[key] = m = script.GetType().GetMethods(Members).FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
            }
            if (m?.Invoke(script, args) is IEnumerator routine) {
                Step(script.gameObject, routine);
            }
        }

        /// <summary>Runs a coroutine to its next yield: WaitForSeconds resumes it after that much game time, anything else
        /// in the next frame.</summary>
        static void Step(GameObject owner, IEnumerator routine) {
            if (owner.live && routine.MoveNext()) {
                routines.Add((owner, routine, now + (routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2)));
            }
        }

        /// <summary>How deep two boxes overlap along x and y; negative is the gap between them.</summary>
        static (float, float) Overlap(BoxCollider2D box, Vector3 center, Vector2 size) {
            var c = box.transform.position;
            return ((box.size.x + size.x) / 2 - Math.Abs(c.x - center.x), (box.size.y + size.y) / 2 - Math.Abs(c.y - center.y));
        }

        /// <summary>Bodies fall and move by their velocity, stop at the surface of colliders with no body, and pass through
        /// each other; OnCollisionEnter2D goes to both objects of each pair that starts to touch.</summary>
        static void Physics() {
            var boxes = Objects.Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();
            foreach (var body in Objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null)) {
                // Physics steps once per frame by the fixed 1/60 s, while Unity by default steps
                // 2D physics at fixed 0.02 s intervals, apart from the frame rate.
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                var box = body.GetComponent<BoxCollider2D>();
                foreach (var wall in boxes.Where(b => box != null && b.GetComponent<Rigidbody2D>() == null)) {
                    var p = body.transform.position;
                    var w = wall.transform.position;
                    var (dx, dy) = Overlap(wall, p, box.size);
                    if (dx <= 0 || dy <= 0) {
                        continue;
                    }
                    if (dx < dy) {
                        p.x += p.x < w.x ? -dx : dx;
                        body.velocity.x = 0;
                    } else {
                        p.y += p.y < w.y ? -dy : dy;
                        body.velocity.y = 0;
                    }
                    body.transform.position = p;
                }
            }
            var touchingNow = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D a, BoxCollider2D b)>();
            for (int i = 0; i < boxes.Count; i++) {
                for (int j = i + 1; j < boxes.Count; j++) {
                    var (a, b) = (boxes[i], boxes[j]);
                    var (dx, dy) = Overlap(a, b.transform.position, b.size);
                    if ((a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>()) == null || dx < -0.01f || dy < -0.01f) {
                        continue;
                    }
                    touchingNow.Add((a, b));
                    if (!touching.Contains((a, b))) {
                        entered.Add((a, b));
                    }
                }
            }
            touching = touchingNow;
            foreach (var (a, b) in entered.Where(e => !doomed.Contains(e.a.gameObject) && !doomed.Contains(e.b.gameObject))) {
                Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
            }
        }
    }
}
