// Stand-in for the Unity engine (a host program that cannot run here; not this product's code):
// objects, components, hierarchy and the script messages, as the project's scripts use them.
// No rendering, physics or animation. Transforms compose position and scale, not rotation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Equality is not overloaded here, so a destroyed object still compares unequal to null, and
    /// the null checks in this stub only catch real null references; in Unity a destroyed object
    /// compares equal to null.
    /// </summary>
    public class Object
    {
        internal bool m_destroyed;

        /// <summary>
        /// Every object, components included, keeps its own name here; in Unity a component's name
        /// reads and writes its GameObject's name.
        /// </summary>
        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            // Destruction happens at once here, and OnDisable and OnDestroy run inside this call;
            // Unity defers destruction until after the current frame's Update loop, so the object
            // can still be used until then.
            if (obj == null || obj.m_destroyed)
                return;

            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
                gameObject.destroy();
            else
                ((Component)obj).gameObject.removeComponent((Component)obj);
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, null, false);
        }

        /// <summary>
        /// Clones the object with its components (their serialized fields, references into the clone
        /// pointed at the clone's own parts) and its children. Messages run once it is in place.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = original.cloneTree(map);
            clone.name = original.name + "(Clone)";

            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Transform || !(pair.Key is Component))
                    continue;

                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
                            continue;

                        object value = field.GetValue(pair.Key);
                        Object mapped;
                        if (value is Object && map.TryGetValue((Object)value, out mapped))
                            value = mapped;
                        // Reference values that are not parts of the clone, lists and arrays
                        // included, are shared with the original here, whereas Unity gives the
                        // clone its own copies of serialized lists and arrays.
                        field.SetValue(pair.Value, value);
                    }
                }

                if (pair.Key is Behaviour)
                    ((Behaviour)pair.Value).m_enabled = ((Behaviour)pair.Key).m_enabled;
            }

            if (parent != null)
            {
                if (worldPositionStays)
                    clone.transform.SetParent(parent);
                else
                    clone.transform.setParent(parent);
            }

            clone.sync();
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal readonly bool m_isAsset;
        private bool m_active = true;

        public int layer;

        public GameObject(string name) : this(name, false)
        {
        }

        /// <summary>An asset (a prefab loaded from Resources) is in no scene and gets no messages.</summary>
        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            m_isAsset = isAsset;
            m_components.Add(new Transform { m_gameObject = this });

            if (!isAsset)
                Host.s_objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return (Transform)m_components[0]; } }

        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool isLive { get { return activeInHierarchy && !m_isAsset && !m_destroyed; } }

        public void SetActive(bool value)
        {
            if (m_active == value)
                return;

            m_active = value;
            sync();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds what RequireComponent asks for first; a Transform type replaces the transform.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) == null)
                    AddComponent(require.m_Type0);
            }

            if (type.IsInstanceOfType(transform))
                return transform;

            Component component = (Component)Activator.CreateInstance(type, true);
            component.m_gameObject = this;

            if (component is Transform)
                ((Transform)component).replace(transform);
            else
                m_components.Add(component);

            sync();
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return m_components.Find((Component component) => type.IsInstanceOfType(component));
        }

        /// <summary>Calls the named method on every script of this object that has one.</summary>
        public void SendMessage(string methodName)
        {
            // A name that no script here declares without parameters is skipped silently, while
            // Unity logs an error for a message with no receiver.
            foreach (Component component in m_components.ToArray())
            {
                if (component is MonoBehaviour)
                    ((MonoBehaviour)component).send(methodName);
            }
        }

        /// <summary>Brings every script of this object and its children in line with whether it is live.</summary>
        internal void sync()
        {
            foreach (Component component in m_components.ToArray())
            {
                if (component is MonoBehaviour)
                    ((MonoBehaviour)component).sync();
            }

            foreach (Transform child in transform.m_children.ToArray())
                child.gameObject.sync();
        }

        internal GameObject cloneTree(Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(name, false);
            clone.AddComponent(transform.GetType());
            clone.m_active = m_active;
            clone.layer = layer;
            clone.transform.copyValues(transform);
            map[this] = clone;
            map[transform] = clone.transform;

            foreach (Component component in m_components)
            {
                if (component is Transform)
                    continue;

                Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.m_gameObject = clone;
                clone.m_components.Add(copy);
                map[component] = copy;
            }

            foreach (Transform child in transform.m_children)
                child.gameObject.cloneTree(map).transform.setParent(clone.transform);

            return clone;
        }

        internal void removeComponent(Component component)
        {
            component.m_destroyed = true;
            if (component is MonoBehaviour)
                ((MonoBehaviour)component).sync();
            m_components.Remove(component);
        }

        internal void destroy()
        {
            foreach (Transform child in transform.m_children.ToArray())
                child.gameObject.destroy();

            m_destroyed = true;
            foreach (Component component in m_components.ToArray())
            {
                component.m_destroyed = true;
                if (component is MonoBehaviour)
                    ((MonoBehaviour)component).sync();
            }

            transform.setParent(null);
            Host.s_objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }

        public Transform transform { get { return m_gameObject.transform; } }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                if (this is MonoBehaviour)
                    ((MonoBehaviour)this).sync();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_onEnabled;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            // A name with no parameterless method gives a null method here, so the next line
            // throws a NullReferenceException, where Unity logs that the coroutine could not be
            // started.
            MethodInfo method = findMethod(methodName);
            IEnumerator routine = ((Func<IEnumerator>)method.CreateDelegate(typeof(Func<IEnumerator>), this))();
            return Coroutine.start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutine.stop(this, methodName);
        }

        /// <summary>Awake once when first live, OnEnable and OnDisable as it turns on and off,
        /// OnDestroy when destroyed; a script that is no longer live loses its coroutines.</summary>
        internal void sync()
        {
            bool live = m_gameObject.isLive && !m_destroyed;
            if (live && !m_awoken)
            {
                m_awoken = true;
                send("Awake");
                live = m_gameObject.isLive && !m_destroyed;
            }

            bool on = live && m_enabled;
            if (on && !m_onEnabled)
            {
                m_onEnabled = true;
                send("OnEnable");
            }
            else if (!on && m_onEnabled)
            {
                m_onEnabled = false;
                send("OnDisable");
            }

            if (!live)
                Coroutine.stop(this, null);

            if (m_destroyed && m_awoken)
            {
                m_awoken = false;
                send("OnDestroy");
            }
        }

        internal void send(string methodName)
        {
            MethodInfo method = findMethod(methodName);
            if (method != null)
                ((Action)method.CreateDelegate(typeof(Action), this))();
        }

        private MethodInfo findMethod(string methodName)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                    return method;
            }
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return m_parent; } set { SetParent(value); } }

        /// <summary>Moves under the new parent, keeping the position in the world.</summary>
        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            setParent(parent);
            localPosition = parent == null ? world : parent.inverse(world);
            m_gameObject.sync();
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        internal Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + Vector3.scale(m_parent.lossyScale, localPosition); }
        }

        private Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.scale(m_parent.lossyScale, localScale); }
        }

        private Vector3 inverse(Vector3 world)
        {
            Vector3 offset = world - position;
            Vector3 scale = lossyScale;
            return new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
        }

        internal void setParent(Transform parent)
        {
            if (m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = parent;
            if (parent != null)
                parent.m_children.Add(this);
        }

        internal virtual void copyValues(Transform other)
        {
            localPosition = other.localPosition;
            localEulerAngles = other.localEulerAngles;
            localScale = other.localScale;
        }

        /// <summary>Takes the place of the object's current transform (a RectTransform being added).</summary>
        internal void replace(Transform old)
        {
            copyValues(old);
            setParent(old.m_parent);
            old.setParent(null);
            foreach (Transform child in old.m_children.ToArray())
                child.setParent(this);
            m_gameObject.m_components[0] = this;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>The position against the parent's centre (anchors at the centre).</summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        internal override void copyValues(Transform other)
        {
            base.copyValues(other);
            if (other is RectTransform)
                sizeDelta = ((RectTransform)other).sizeDelta;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Only one required type is held here; Unity's attribute also accepts two or three.
        /// </summary>
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
