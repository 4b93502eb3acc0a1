// Stand-in for the Unity player loop: the engine's side of the scene (waking, frames, coroutines, messages, cloning,
// destroying, physics steps) and the calls through which a host program loads a scene and feeds it input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameStep = 0.02f;
        const float Gravity = -9.81f, Epsilon = 1e-4f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int suspended;
        static float fixedClock;

        public static bool HasQuit { get; internal set; }

        /// <summary>Empties the scene and the engine's and services' state; PERSISTENT_DATA_PATH, if set, points the saves elsewhere.</summary>
        public static void Reset()
        {
            foreach (var g in objects)
                g.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            fixedClock = 0f;
            Time.Reset();
            Input.Clear();
            HasQuit = false;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Application.persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "twin-craft");
            PlayerPrefs.Load();
            Social.Active = null;
            GooglePlayGames.PlayGamesPlatform.instance = null;
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
        }

        public static void PressMouse() { Input.mouse = true; }
        public static void PressKey(KeyCode key) { Input.keys.Add(key); }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / FrameStep - Epsilon); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            Time.frameCount++;
            foreach (var b in Behaviours())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            for (fixedClock += Time.deltaTime; fixedClock >= Time.fixedDeltaTime - Epsilon; fixedClock -= Time.fixedDeltaTime)
            {
                Broadcast("FixedUpdate");
                foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>().Where(r => !r.isKinematic))
                {
                    // Every non-kinematic Rigidbody2D here falls at a fixed -9.81 and moves and
                    // turns about z with nothing stopping it. Unlike Unity, no gravity scale or
                    // drag is applied and no collision is detected or resolved, so contacts arise
                    // only where the host calls Contact.
                    rb.velocity += new Vector2(0f, Gravity * Time.fixedDeltaTime);
                    rb.transform.position += (Vector3)(rb.velocity * Time.fixedDeltaTime);
                    rb.transform.rotation = Quaternion.Euler(0f, 0f, rb.transform.rotation.eulerAngles.z + rb.angularVelocity * Time.fixedDeltaTime);
                }
            }
            Broadcast("Update");
            Resume(false);
            Broadcast("LateUpdate");
            Resume(true);
            foreach (var a in Object.FindObjectsOfType<AnimationClipPlayer>())
                a.Step();
            Input.Clear();
            foreach (var d in doomed.ToList())
                if (Time.time >= d.time - Epsilon)
                {
                    doomed.Remove(d);
                    Kill(d.obj);
                }
        }

        /// <summary>
        /// A contact between two colliders: trigger messages where either is a trigger, else a collision, sent to
        /// each collider's object and to the object of the Rigidbody2D it belongs to.
        /// </summary>
        public static void Contact(Collider2D a, Collider2D b)
        {
            if (!a.isActiveAndEnabled || !b.isActiveAndEnabled)
                return;
            bool trigger = a.isTrigger || b.isTrigger;
            Touch(a, b, trigger);
            Touch(b, a, trigger);
        }

        static void Touch(Collider2D self, Collider2D other, bool trigger)
        {
            var targets = new List<GameObject> { self.gameObject };
            for (var t = self.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody2D>() != null)
                {
                    if (t.gameObject != self.gameObject)
                        targets.Add(t.gameObject);
                    break;
                }
            foreach (var g in targets)
                if (trigger)
                {
                    // Enter and Stay go out together on every Contact call, and no Exit message is
                    // ever sent. Unity sends Enter once, Stay on later steps while the contact
                    // lasts, and Exit when it ends.
                    g.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
                    g.SendMessage("OnTriggerStay2D", other, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    g.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject }, SendMessageOptions.DontRequireReceiver);
                }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Broadcast(string message)
        {
            foreach (var b in Behaviours())
                if (b.started && b.isActiveAndEnabled)
                    Call(b, message);
        }

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        /// <summary>Finds a message's method by name at any access level, as the engine does.</summary>
        static bool Call(Component c, string name, object value = null)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null)
                return false;
            m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
            return true;
        }

        internal static void SendMessage(GameObject g, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                received |= Call(b, name, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled && b.gameObject.live)
                    Call(b, "OnEnable");
            }
        }

        /// <summary>Sends Awake / OnEnable or OnDisable where an object's activeInHierarchy changed, down its children.</summary>
        internal static void Refresh(GameObject g)
        {
            if (suspended > 0)
                return;
            bool now = g.activeInHierarchy;
            if (now != g.live)
            {
                g.live = now;
                foreach (var c in g.components.ToList())
                    if (now)
                        Wake(c);
                    else if (c is MonoBehaviour b && b.awoken)
                    {
                        if (b.enabled)
                            Call(b, "OnDisable");
                        coroutines.RemoveAll(r => ReferenceEquals(r.owner, b));
                    }
                    else if (c is AnimationClipPlayer a)
                        a.playing = null;
            }
            foreach (var t in g.transform.children.ToList())
                Refresh(t.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (!b.isActiveAndEnabled)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.gameObject.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = Time.frameCount;
            // Any other yielded value resumes on the next frame, a started Coroutine included,
            // whereas Unity waits for a yielded Coroutine to finish.
            c.until = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
            c.atEndOfFrame = c.routine.Current is WaitForEndOfFrame;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && c.atEndOfFrame == endOfFrame && (endOfFrame || c.frame < Time.frameCount) && Time.time >= c.until - Epsilon)
                    Step(c);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj)
                doomed.Add((obj, Time.time + t));
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed)
                return;
            // A destroyed component is only marked: it gets no OnDisable or OnDestroy and stays in
            // its object's list, where Unity sends both and removes it. A destroyed GameObject
            // gets OnDisable through Refresh but never OnDestroy.
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                var tree = Tree(g).ToList();
                tree.ForEach(x => x.destroyed = true);
                Refresh(g);
                g.transform.parent?.children.Remove(g.transform);
                objects.RemoveAll(tree.Contains);
            }
        }

        /// <summary>
        /// Instantiate: clones the hierarchy with new components, copies public and [SerializeField] fields (an engine
        /// component's all), points references into the original at the clones, places the clone, then wakes it.
        /// </summary>
        internal static GameObject Clone(GameObject original, Action<Transform> place)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            suspended++;
            var root = Copy(original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            root.name = original.name + "(Clone)";
            place?.Invoke(root.transform);
            suspended--;
            Refresh(root);
            return root;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var rect = g.transform as RectTransform;
            var c = new GameObject(g.name, rect != null ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = g.tag, active = g.active };
            map[g] = c;
            map[g.transform] = c.transform;
            c.transform.SetParent(parent, false);
            c.transform.localPosition = g.transform.localPosition;
            c.transform.localRotation = g.transform.localRotation;
            c.transform.localScale = g.transform.localScale;
            if (rect != null)
                ((RectTransform)c.transform).anchoredPosition = rect.anchoredPosition;
            foreach (var comp in g.components.Where(x => !(x is Transform)))
                map[comp] = c.AddComponent(comp.GetType());
            foreach (var child in g.transform.children)
                Copy(child.gameObject, c.transform, map);
            return c;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool script = from is MonoBehaviour;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!script || f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out var clone) ? clone : o;
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy[i] = (Object)Remap(array[i], map);
                return copy;
            }
            // Anything else, lists included, is shared by reference with the original, where
            // Unity's Instantiate gives the clone its own copy.
            return value;
        }
    }
}
