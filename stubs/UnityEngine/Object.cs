// Plain stand-in of the Unity engine's scene model (Object, GameObject, Component, Transform), written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return id;
        }

        internal static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            return (!Alive(a) && !Alive(b)) || ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : ReferenceEquals(other, null) && !Alive(this);
        }

        public override int GetHashCode()
        {
            return id;
        }

        internal Object CloneFields()
        {
            Object clone = (Object)MemberwiseClone();
            clone.id = ++lastId;
            return clone;
        }

        /// <summary>Clones a GameObject with its children and components; references inside the copied tree point to the copies.</summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here, and any other Object throws
            // InvalidCastException, while Unity also clones a component together with its object
            // and returns the copied component.
            GameObject source = (GameObject)original;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject clone = source.CloneTree(copies);
            clone.name = source.name + "(Clone)";
            foreach (Object copy in copies.Values)
            {
                if (copy is Component && !(copy is Transform))
                {
                    for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            // Only fields that hold an Object directly are remapped; references
                            // inside arrays and lists still point to the originals, whereas Unity
                            // remaps those too.
                            if (f.GetValue(copy) is Object value && copies.TryGetValue(value, out Object mapped))
                            {
                                f.SetValue(copy, mapped);
                            }
                        }
                    }
                }
            }
            Player.Activated(clone.transform);
            return clone;
        }

        /// <summary>Destroyed at the end of the frame, after OnDestroy.</summary>
        public static void Destroy(Object obj)
        {
            if (Alive(obj) && !Player.pendingDestroy.Contains(obj))
            {
                Player.pendingDestroy.Add(obj);
            }
        }

        /// <summary>Components of the type on active objects, in the order they were added.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return Player.components.FindAll(c => Alive(c) && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Player.objects.Add(this);
            transform = new Transform();
            Attach(transform);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                if (value)
                {
                    Player.Activated(transform);
                }
                else
                {
                    Player.Deactivated(transform);
                }
            }
        }

        public T GetComponent<T>() where T : class
        {
            return components.Find(c => c is T) as T;
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.FindAll(c => c is T).ConvertAll(c => c as T).ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (components.Find(c => required.type.IsInstanceOfType(c)) == null)
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (activeInHierarchy)
            {
                Player.Awaken(component);
            }
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Player.components.Add(component);
        }

        /// <summary>Copies this object, its components and its children; no message is sent yet.</summary>
        internal GameObject CloneTree(Dictionary<Object, Object> copies)
        {
            GameObject clone = new GameObject(name);
            clone.active = active;
            copies[this] = clone;
            copies[transform] = clone.transform;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                if (!(component is Transform))
                {
                    // MemberwiseClone copies every field, private ones included, and lets original
                    // and copy share their lists and arrays; Unity copies only serialized fields
                    // and gives the copy its own collections.
                    Component copy = (Component)component.CloneFields();
                    if (copy is Behaviour behaviour)
                    {
                        behaviour.awoken = false;
                        behaviour.started = false;
                    }
                    clone.Attach(copy);
                    copies[component] = copy;
                }
            }
            foreach (Transform child in transform.children)
            {
                GameObject childClone = child.gameObject.CloneTree(copies);
                childClone.transform.Reparent(clone.transform);
            }
            return clone;
        }

        /// <summary>The first active object with this name.</summary>
        public static GameObject Find(string name)
        {
            // A name with slashes is compared as a whole name, whereas Unity follows it as a path
            // down the hierarchy.
            return Player.objects.Find(o => Alive(o) && o.name == name && o.activeInHierarchy);
        }

        /// <summary>Calls the method of that name on every behaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                Player.Send(behaviour, methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Rigidbody rigidbody
        {
            get { return gameObject.rigidbody; }
        }

        public Renderer renderer
        {
            get { return gameObject.renderer; }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : class
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value != isEnabled)
                {
                    isEnabled = value;
                    if (awoken && gameObject.activeInHierarchy)
                    {
                        Player.Send(this, value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Player.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Player.StartCoroutine(this, (IEnumerator)Player.Send(this, methodName), methodName);
        }

        /// <summary>Stops the coroutines started with this method name.</summary>
        public void StopCoroutine(string methodName)
        {
            Player.routines.ForEach(r => r.done |= r.owner == this && r.name == methodName);
        }

        /// <summary>Calls the method after the delay, in the frame's coroutine step.</summary>
        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add(new Player.Routine { owner = this, name = methodName, wake = Player.now + time });
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localEuler;
        Vector3 localScl = Vector3.one;

        /// <summary>Setting it keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Vector3 s = lossyScale;
                bool was = gameObject.activeInHierarchy;
                Reparent(value);
                position = p;
                rotation = r;
                localScale = Vector3.Divide(s, parentTransform != null ? parentTransform.lossyScale : Vector3.one);
                if (was != gameObject.activeInHierarchy)
                {
                    if (was)
                    {
                        Player.Deactivated(this);
                    }
                    else
                    {
                        Player.Activated(this);
                    }
                }
            }
        }

        internal void Reparent(Transform value)
        {
            if (ReferenceEquals(value, parentTransform))
            {
                return;
            }
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = Alive(value) ? value : null;
            if (parentTransform != null)
            {
                parentTransform.children.Add(this);
            }
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        /// <summary>Kept as set, in 0..360.</summary>
        public Vector3 localEulerAngles
        {
            get { return localEuler; }
            set
            {
                localRot = Quaternion.Euler(value);
                localEuler = new Vector3(Quaternion.Wrap(value.x), Quaternion.Wrap(value.y), Quaternion.Wrap(value.z));
            }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set
            {
                localRot = value;
                localEuler = value.eulerAngles;
            }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScl) : localScl; }
        }

        public Quaternion rotation
        {
            get { return parentTransform != null ? parentTransform.rotation * localRot : localRot; }
            set { localRotation = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentTransform != null ? parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPos) : localPos; }
            set
            {
                localPos = parentTransform != null
                    ? Vector3.Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale)
                    : value;
            }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>The direct child with that name, or null.</summary>
        public Transform FindChild(string name)
        {
            // Unlike Unity, a name with slashes is not followed as a path to a deeper child.
            return children.Find(c => c.name == name);
        }

        public void Rotate(Vector3 eulerAngles)
        {
            localRotation = localRot * Quaternion.Euler(eulerAngles);
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }

    public sealed class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// Has no effect here: Instantiate copies every field whether or not it is marked.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
