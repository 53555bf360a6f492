// A plain stand-in for Unity's player loop, not the engine: scenes registered by name, frames of 1/60 s that
// send the messages, step the physics and run the coroutines, and the scene printed as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Loop
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double until;
            public bool real;
        }

        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static string pending;
        internal static bool quitting;
        private static List<Routine> routines = new List<Routine>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static GameObject dragged;
        private static int frameCount;
        private static double time;
        private static double realTime;

        public static bool running { get; private set; }

        public static void Begin(string scene)
        {
            objects = new List<GameObject>();
            routines = new List<Routine>();
            touching = new HashSet<(Collider2D, Collider2D)>();
            Input.held = new HashSet<string>();
            dragged = null;
            PlayerPrefs.prefs = null;
            Time.timeScale = 1;
            frameCount = 0;
            time = realTime = 0;
            pending = scene;
            quitting = false;
            running = true;
        }

        public static void Frame(params string[] held)
        {
            if (!running)
            {
                return;
            }
            frameCount++;
            time += Time.deltaTime;
            realTime += 1 / 60.0;
            if (pending != null)
            {
                Load();
            }
            Input.last = Input.held;
            Input.held = new HashSet<string>(held);
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Physics();
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
            {
                Send(b, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                if (!Alive(r.owner))
                {
                    routines.Remove(r);
                }
                else if (frameCount > r.frame && (r.real ? realTime : time) >= r.until - 1e-6)
                {
                    routines.Remove(r);
                    Resume(r);
                }
            }
            MouseDrag();
            objects.RemoveAll(g => g.destroyed);
            if (quitting)
            {
                Quit();
            }
        }

        public static void Quit()
        {
            if (running)
            {
                foreach (MonoBehaviour b in Behaviours())
                {
                    Send(b, "OnApplicationQuit");
                }
                PlayerPrefs.Save();
                running = false;
            }
        }

        public static GameObject Find(string name)
        {
            return objects.LastOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static T Set<T>(this T target, string field, object value)
        {
            FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            f.SetValue(target, value is IConvertible && f.FieldType.IsPrimitive ? Convert.ChangeType(value, f.FieldType) : value);
            return target;
        }

        public static string Show()
        {
            StringBuilder text = new StringBuilder();
            foreach (GameObject g in objects.Where(g => g.transform.parent == null))
            {
                Show(g.transform, "", text);
            }
            return text.ToString();
        }

        private static void Show(Transform t, string indent, StringBuilder text)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            Vector3 s = t.localScale;
            text.Append($"{indent}{t.name} ({t.position.x:F2}, {t.position.y:F2}) {t.eulerAngles.z:F0}°");
            text.Append(s == new Vector3(1, 1, 1) ? "" : $" scale {s.x:F2}");
            foreach (string shown in t.gameObject.components.Select(c => c.Show()).Where(line => line != null))
            {
                text.Append(" | " + shown);
            }
            text.AppendLine();
            foreach (Transform child in t.children)
            {
                Show(child, indent + "  ", text);
            }
        }

        internal static IEnumerable<T> Found<T>()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Resume(new Routine { owner = owner, steps = steps });
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            routines.RemoveAll(r => r.owner == owner);
        }

        private static bool Alive(Component c)
        {
            return c && c.gameObject.activeInHierarchy;
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Found<MonoBehaviour>().ToList().Where(b => b.enabled && Alive(b));
        }

        private static void Resume(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            // Only WaitForSeconds and its realtime form set a delay. Any other yielded value, a
            // nested coroutine included, resumes the routine next frame, while Unity waits for a
            // yielded coroutine to finish.
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.frame = frameCount;
            r.real = wait is WaitForSecondsRealtime;
            r.until = (r.real ? realTime : time) + (wait?.seconds ?? 0);
            routines.Add(r);
        }

        private static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                m = methods[(b.GetType(), message)] = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                m?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        private static void Send(GameObject g, string message, params object[] args)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList().Where(b => b.enabled && Alive(b)))
            {
                Send(b, message, args);
            }
        }

        private static void Load()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
            {
                Object.Destroy(g);
            }
            objects.RemoveAll(g => g.destroyed);
            touching.RemoveWhere(p => !p.Item1 || !p.Item2);
            if (scenes.TryGetValue(pending, out Action build))
            {
                build();
            }
            else
            {
                Debug.LogError($"Scene '{pending}' couldn't be loaded because it has not been added to the build settings");
            }
            pending = null;
        }

        private static void Physics()
        {
            List<Collider2D> colliders = Found<Collider2D>().Where(c => c.enabled).ToList();
            foreach (Rigidbody2D body in Found<Rigidbody2D>().Where(b => !b.isKinematic && b.constraints != RigidbodyConstraints2D.FreezeAll))
            {
                Transform t = body.transform;
                List<Transform> own = t.Tree().ToList();
                Vector3 p = t.position;
                Vector3 a = t.eulerAngles;
                // Physics runs once per frame rather than on a fixed step. A body whose solid
                // collider would overlap another is put back and stopped, with no sliding, bounce
                // or OnCollision messages, unlike Unity.
                body.velocity += new Vector2(0, -9.81f) * Time.deltaTime;
                t.position = p + (Vector3)(body.velocity * Time.deltaTime);
                t.eulerAngles = a + new Vector3(0, 0, body.angularVelocity * Time.deltaTime);
                bool blocked = colliders.Any(c => c.gameObject == body.gameObject && !c.isTrigger
                    && colliders.Any(o => !o.isTrigger && !own.Contains(o.transform) && c.Overlaps(o)));
                if (blocked)
                {
                    t.position = p;
                    t.eulerAngles = a;
                    body.velocity = Vector2.zero;
                    body.angularVelocity = 0;
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider2D other in colliders.Where(o => o.gameObject != trigger.gameObject && trigger.Overlaps(o)))
                {
                    now.Add((trigger, other));
                    // Trigger messages go only to the trigger's own object, and neither side needs
                    // a Rigidbody2D. Unity sends them to both objects and needs a Rigidbody2D on
                    // at least one.
                    Send(trigger.gameObject, touching.Contains((trigger, other)) ? "OnTriggerStay2D" : "OnTriggerEnter2D", other);
                }
            }
            foreach ((Collider2D trigger, Collider2D other) in touching.Where(p => !now.Contains(p) && Alive(p.Item1)))
            {
                Send(trigger.gameObject, "OnTriggerExit2D", other);
            }
            touching = now;
        }

        private static void MouseDrag()
        {
            Camera camera = Camera.main;
            if (camera && Input.GetKeyDown(KeyCode.Mouse0))
            {
                Vector2 point = camera.ScreenToWorldPoint(Input.mousePosition);
                dragged = Found<Collider2D>().LastOrDefault(c => c.enabled && c.OverlapPoint(point))?.gameObject;
            }
            if (dragged && dragged.activeInHierarchy && Input.GetKey(KeyCode.Mouse0))
            {
                Send(dragged, "OnMouseDrag");
            }
        }
    }
}
