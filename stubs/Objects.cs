// Stand-in for Unity's object model (not Unity's code): GameObject with name, tag, active state and
// parent, its components, Find by path and tag, Instantiate and Destroy, MonoBehaviour's
// coroutines and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = ((Component) original).gameObject;
            GameObject clone = source.Clone(null);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (MonoBehaviour script in clone.components.OfType<MonoBehaviour>())
                Engine.Wake(script);
            return original is GameObject ? clone : (Object) clone.GetComponent(original.GetType());
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.Destroy(obj as GameObject ?? ((Component) obj).gameObject, t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform) components[0];

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            // Unlike Unity, whose SetActive prints nothing, this stub prints a shown or hidden
            // line with the object's path whenever the state changes; the tests match those lines.
            Engine.Print((value ? "shown " : "hidden ") + path);
        }

        /// <summary>
        /// Unity runs a script's Awake inside AddComponent when the object is active; this stub
        /// only creates and attaches the component.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren(typeof(T)).OfType<T>().FirstOrDefault();
        }

        internal IEnumerable<Component> GetComponentsInChildren(Type type)
        {
            if (!activeInHierarchy)
                return Enumerable.Empty<Component>();
            return components.Where(type.IsInstanceOfType)
                .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren(type)));
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && (o.path == name || o.path.EndsWith("/" + name)));
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, active = active };
            clone.components.Clear();
            foreach (Component component in components)
                clone.components.Add(component.Copy(clone));
            clone.transform.children.Clear();
            clone.transform.parent = parent;
            foreach (Transform child in transform.children)
                child.gameObject.Clone(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = Engine.Method(script.GetType(), methodName);
                if (method == null)
                    continue;
                received = true;
                ParameterInfo[] parameters = method.GetParameters();
                object[] arguments = parameters.Length == 0 ? new object[0] : new[] { Argument(value, parameters[0].ParameterType) };
                Engine.Invoke(script, method, arguments);
            }
            if (!received)
                Engine.Print("error SendMessage " + methodName + " has no receiver on " + path);
        }

        private static object Argument(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        internal virtual Component Copy(GameObject owner)
        {
            Component copy = (Component) MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        internal string path => gameObject.path;
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;

        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // World position is the parent's position plus localPosition, with the parent's
            // rotation and scale ignored, unlike Unity, which applies both to the local offset.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public bool IsChildOf(Transform other)
        {
            return parent != null && (parent == other || parent.IsChildOf(other));
        }

        internal override Component Copy(GameObject owner)
        {
            Transform copy = (Transform) base.Copy(owner);
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
