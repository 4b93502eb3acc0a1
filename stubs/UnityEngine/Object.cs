// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Transform, MonoBehaviour);
// Host.cs runs them in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        internal virtual bool Alive { get { return !destroyed; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.Alive; }

        // As in Unity, a destroyed object equals null and is false.
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj, float t = 0f) { Host.Destroy(obj, t); }
        public static GameObject Instantiate(GameObject original) { return Host.Clone(original, null); }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Host.Clone(original, t => { t.position = position; t.rotation = rotation; });
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Host.objects.Where(g => g.live).SelectMany(g => g.GetComponents<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, live;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Host.objects.Add(this);
            Host.Refresh(this);
            foreach (var t in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(t);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Host.Refresh(this);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (live)
                Host.Wake(c);
            return c;
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A destroyed component stays listed and can be returned here, comparing equal to null,
        /// where Unity removes it from the object.
        /// </summary>
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>This object's and its active children's components, as Unity's default leaves out inactive ones.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return Host.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Host.SendMessage(this, methodName, value, options);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        internal override bool Alive { get { return !destroyed && !gameObject.destroyed; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            Host.Refresh(gameObject);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        Vector3 TransformPoint(Vector3 v)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, v);
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 p = Quaternion.Inverse(localRotation) * ((parentTransform == null ? w : parentTransform.InverseTransformPoint(w)) - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it sends no OnEnable or OnDisable, unlike Unity's property;
        /// Start and the per-frame messages still check it.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public void StopCoroutine(IEnumerator routine)
        {
            Host.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this) && c.routine == routine);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float until;
        internal bool atEndOfFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
