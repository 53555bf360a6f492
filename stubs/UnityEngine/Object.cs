// A plain stand-in for Unity's objects, components and transforms, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class Header : Attribute
    {
        public Header(string header)
        {
        }
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool Gone => destroyed;

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.Gone;
        }

        public static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                foreach (Transform t in g.transform.Tree())
                {
                    t.gameObject.destroyed = true;
                }
            }
            // Destruction takes effect at once, so the object tests false right away; Unity delays
            // destruction to the end of the frame, and the object tests true until then.
            o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            ((o as Component)?.gameObject ?? (GameObject)o).keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Loop.Found<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Loop.Found<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Loop.Found<Component>().Where(type.IsInstanceOfType).ToArray();
        }

        internal virtual string Show()
        {
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Loop.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        internal bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes; no OnEnable or OnDisable is sent, unlike Unity.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent here, unlike Unity, which calls Awake as soon as the
            // component is added; Start comes from the next Loop.Frame.
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            return transform.Tree().Select(t => t.gameObject.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal override bool Gone => destroyed || gameObject.destroyed;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Loop.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Loop.StopCoroutines(this);
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private float localAngle;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                float a = Angle;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                localAngle = a - (value?.Angle ?? 0);
            }
        }

        internal float Angle => localAngle + (parentTransform?.Angle ?? 0);

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentTransform?.lossyScale ?? new Vector3(1, 1, 1);
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, ((Angle % 360) + 360) % 360);
            set => localAngle = value.z - (parentTransform?.Angle ?? 0);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, Angle);
            set => eulerAngles = new Vector3(0, 0, value.z);
        }

        public Vector3 up => Turn(new Vector3(0, 1, 0), Angle);

        internal IEnumerable<Transform> Tree()
        {
            return children.ToList().SelectMany(c => c.Tree()).Prepend(this);
        }

        internal static Vector3 Turn(Vector3 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad;
            return new Vector3(v.x * Mathf.Cos(r) - v.y * Mathf.Sin(r), v.x * Mathf.Sin(r) + v.y * Mathf.Cos(r), v.z);
        }

        private Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            return position + Turn(new Vector3(p.x * s.x, p.y * s.y, p.z), Angle);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = Turn(p - position, -Angle);
            Vector3 s = lossyScale;
            return new Vector3(d.x / s.x, d.y / s.y, d.z);
        }

        public void Rotate(float x, float y, float z, Space relativeTo)
        {
            localAngle += z;
        }

        public void Rotate(Vector3 angles, Space relativeTo)
        {
            localAngle += angles.z;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // Only the sign of axis.z counts, so the turn is always about the z axis; Unity
            // rotates about any given axis.
            angle *= Math.Sign(axis.z);
            position = point + Turn(position - point, angle);
            localAngle += angle;
        }
    }
}
