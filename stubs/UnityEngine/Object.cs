// A stand-in for the Unity engine, which can't run here: Object, GameObject and the components,
// as ../shared/STANDIN.md describes them. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null.
        public static bool operator ==(Object lhs, Object rhs)
        {
            bool lhsNull = IsNull(lhs), rhsNull = IsNull(rhs);
            return lhsNull || rhsNull ? lhsNull && rhsNull : ReferenceEquals(lhs, rhs);
        }

        public static bool operator !=(Object lhs, Object rhs) => !(lhs == rhs);

        public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && m_Destroyed);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.m_Destroyed;

        // Takes effect at the end of the current frame.
        public static void Destroy(Object obj) => EngineHost.s_DestroyQueue.Add(obj);

        /// <summary>
        /// Sends no OnDisable or OnDestroy to the behaviours it destroys, unlike Unity, which calls
        /// OnDestroy on each awoken MonoBehaviour.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject gameObject)
            {
                Transform transform = gameObject.transform;
                for (int i = transform.childCount - 1; i >= 0; i--)
                    DestroyImmediate(transform.GetChild(i).gameObject);
                transform.parent = null;
                foreach (Component component in gameObject.m_Components)
                    component.m_Destroyed = true;
                EngineHost.s_Objects.Remove(gameObject);
            }
            else if (obj is Component component)
                component.gameObject.m_Components.Remove(component);
            obj.m_Destroyed = true;
        }

        /// <summary>
        /// Sets the flag on any GameObject, unlike Unity, which keeps only root objects and warns
        /// for a child. Here a flagged child still goes with its root, since LoadScene looks only
        /// at roots.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).m_DontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject gameObject in EngineHost.s_Objects)
                if (gameObject.activeInHierarchy && gameObject.GetComponent<T>() is T found)
                    return found;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_DontDestroyOnLoad;
        bool m_Active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { m_GameObject = this };
            m_Components.Add(transform);
            EngineHost.s_Objects.Add(this);
        }

        public Transform transform { get; }

        public int layer { get; set; }

        public bool activeSelf => m_Active;

        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Sends only Awake on activation, unlike Unity, which also sends OnEnable here and Start
        /// before the first Update. This stub never calls either.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            m_Active = value;
            if (!wasActive && activeInHierarchy)
                foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(false))
                    EngineHost.Awake(behaviour);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { m_GameObject = this };
            // As the serializer leaves them, serialized array fields start empty rather than null.
            for (Type type = typeof(T); type != null; type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.FieldType.IsArray && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
                        field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
            m_Components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
                EngineHost.Awake(behaviour);
            return component;
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();

        // The object itself first, then its descendants depth first.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(m_Components.OfType<T>());
                for (int i = 0; i < transform.childCount; i++)
                    found.AddRange(transform.GetChild(i).gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;

        public Transform transform => m_GameObject.transform;

        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;

        /// <summary>
        /// Starts the routine even on an inactive GameObject, unlike Unity, which logs an error and
        /// returns null. Here the routine runs to its first yield and is then ended by the next
        /// Step.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in EngineHost.s_Coroutines)
                if (coroutine.m_Owner == this && coroutine.m_Routine == routine)
                    coroutine.m_Done = true;
        }
    }

    // The stand-in composes translation only; rotation and scale are kept as set.
    public class Transform : Component
    {
        readonly List<Transform> m_Children = new List<Transform>();
        Transform m_Parent;

        public Transform parent
        {
            get => m_Parent;
            set
            {
                Vector3 worldPosition = position;
                m_Parent?.m_Children.Remove(this);
                m_Parent = value;
                m_Parent?.m_Children.Add(this);
                position = worldPosition;
            }
        }

        public int childCount => m_Children.Count;

        public Transform GetChild(int index) => m_Children[index];

        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get => m_Parent == null ? localPosition : m_Parent.position + localPosition;
            set => localPosition = m_Parent == null ? value : value - m_Parent.position;
        }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Quaternion rotation { get => localRotation; set => localRotation = value; }
    }
}
