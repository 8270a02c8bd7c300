// Stand-in for the Unity engine (UnityEngine): the object model the game's calls use — Object,
// GameObject, Component, Behaviour, MonoBehaviour, Transform, coroutine yields and attributes —
// written from the game's calls. The engine's work (messages, frames, scenes) is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.destroyed;
            bool yNull = (object)y == null || y.destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return exists != null;
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Instantiate: a copy of the object, its children and their components (Host.Clone).
        public static Object Instantiate(Object original)
        {
            return Host.Clone(original, null, false, Vector3.zero, Quaternion.identity, false);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Clone(original, null, true, position, rotation, false);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Host.Clone(original, parent, true, position, rotation, false);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Host.Clone(original, parent, false, Vector3.zero, Quaternion.identity, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Host.Clone(original, parent, false, Vector3.zero, Quaternion.identity, instantiateInWorldSpace);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        /// <summary>
        /// Destroys a GameObject (with its children) or a Component at once; with a delay, at the
        /// end of the first frame at least t seconds of game time later.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.DestroyNow(obj, true);
        }

        public static void Destroy(Object obj, float t)
        {
            if (t <= 0f)
            {
                Host.DestroyNow(obj, true);
            }
            else
            {
                Host.DestroyLater(obj, t);
            }
        }

        /// <summary>
        /// Keeps the object's root (and so the object) across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = Host.GameObjectOf(target);
            if (go != null)
            {
                // For a child object this marks its whole root as kept, unlike Unity, which keeps
                // only root objects and logs a warning and does nothing for a child.
                go.transform.root.gameObject.kept = true;
            }
        }

        /// <summary>
        /// Components (or GameObjects) of that type on active scene objects, in an array of
        /// that element type.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.FindAll(type, false);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return (T[])Host.FindAll(typeof(T), false);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isPrefab;
        internal bool kept;
        private readonly Transform transformValue;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            transformValue = new Transform();
            transformValue.owner = this;
            components.Add(transformValue);
            Host.Register(this);
        }

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
        /// defined in the project is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public Transform transform { get { return transformValue; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transformValue.parentValue;
                return activeSelfValue && (parent == null || parent.owner.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            activeSelfValue = value;
            Host.Refresh(this, true);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the component (and the ones its [RequireComponent] names, if missing); Awake and
        /// OnEnable run at once on an active scene object, except while a scene is being built.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (needed != null && GetComponent(needed) == null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            Component added = Host.CreateComponent(this, componentType);
            Host.Refresh(this, false);
            return added;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// The object itself (even when inactive), then its children whose activeSelf is true,
        /// depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            Component c = GetComponent(typeof(T));
            if (c != null)
            {
                return (T)(object)c;
            }
            foreach (Transform child in transformValue.children)
            {
                if (child.owner.activeSelfValue)
                {
                    T found = child.owner.GetComponentInChildren<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// The object itself, then its parents up to the root.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transformValue; t != null; t = t.parentValue)
            {
                Component c = t.owner.GetComponent(typeof(T));
                if (c != null)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Active scene objects with that tag, in creation order.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined just gives an empty array here, unlike Unity, which
            // throws for an undefined tag.
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Host.sceneObjects)
            {
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName)
        {
            Host.SendMessage(this, methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            Host.SendMessage(this, methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Host.SendMessage(this, methodName, value, options);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            owner.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue != value)
                {
                    enabledValue = value;
                    if (this is MonoBehaviour behaviour)
                    {
                        Host.EnabledChanged(behaviour);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Base of the game's scripts. Messages (Awake, Start, Update, OnMouseDown...) are found by
    /// name, private ones included, and sent by Host.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool live; // OnEnable sent and OnDisable not since

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        /// <summary>Calls the method of that name after time seconds of game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Host.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Host.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Host.CancelInvokes(this, methodName);
        }
    }

    /// <summary>
    /// Position and scale follow the parent chain; rotation is stored but not applied.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Quaternion rotation
        {
            // The rotation here is the local rotation itself, with no parent rotation combined,
            // unlike Unity, where this property is the world rotation.
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.ToWorld(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.ToLocal(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return parentValue == null ? this : parentValue.root; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// With worldPositionStays the world position and scale are kept; without, the local
        /// ones. A child of a prefab becomes part of the prefab.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; t != null; t = t.parentValue)
            {
                if (t == this)
                {
                    return;
                }
            }
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            Attach(parent);
            if (worldPositionStays)
            {
                position = worldPosition;
                localScale = parent == null ? worldScale : Divide(worldScale, parent.lossyScale);
            }
            Host.ParentChanged(owner);
        }

        internal void Attach(Transform parent)
        {
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            parentValue = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        internal Vector3 ToWorld(Vector3 local)
        {
            return position + Vector3.Scale(lossyScale, local);
        }

        internal Vector3 ToLocal(Vector3 world)
        {
            return Divide(world - position, lossyScale);
        }

        // Per axis; a zero scale gives 0 rather than infinity.
        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>Resumes once that much game time has passed.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Resumes at the end of the frame, after LateUpdate.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A running coroutine; yielding it waits for it to finish.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Host.Wait wait;
        internal int waitFrame;
        internal float waitUntilTime;
        internal Func<bool> waitUntil;

        internal Coroutine()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }

    /// <summary>AddComponent adds the named components first when the object lacks them.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
            m_Type2 = requiredComponent3;
        }
    }

    /// <summary>A private field Instantiate copies, like a public one.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
