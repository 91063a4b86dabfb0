// Stand-in for the Unity engine's scene: objects, components, behaviours and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None, HideAndDontSave }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;

        /// <summary>
        /// Works on GameObjects only and takes effect at once, unlike Unity, which also destroys
        /// components and waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = obj as GameObject;
            go.SetActive(false);
            GameObject.all.Remove(go);
        }

        /// <summary>
        /// Does nothing here; Unity keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
        }

        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var child in original.transform.children)
                Instantiate(child.gameObject).transform.parent = copy.transform;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        internal void Refresh()
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.SetLive(activeInHierarchy);
            foreach (var child in transform.children.ToArray())
                child.gameObject.Refresh();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            // Unlike Unity, which leaves them null, this stub fills each null public or
            // SerializeField field of GameObject or Component type with a new child object.
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                bool scene = field.IsPublic || field.IsDefined(typeof(SerializeField));
                if (!scene || field.GetValue(component) != null || !(field.FieldType == typeof(GameObject) || field.FieldType.IsSubclassOf(typeof(Component))))
                    continue;
                var child = new GameObject(field.Name);
                child.transform.parent = transform;
                field.SetValue(component, field.FieldType == typeof(GameObject) ? child : child.AddComponent(field.FieldType));
            }
            components.Add(component);
            Refresh();
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            // Adds the component when none exists, unlike Unity, which returns null.
            return components.OfType<T>().FirstOrDefault() ?? AddComponent<T>();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parent_transform;
        public Vector3 localPosition;

        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                parent_transform?.children.Remove(this);
                parent_transform = value;
                value?.children.Add(this);
                gameObject.Refresh();
            }
        }
    }

    public class Coroutine
    {
    }

    public class MonoBehaviour : Component
    {
        internal static List<IEnumerator> coroutines = new List<IEnumerator>();
        private bool awake;
        private bool live;

        public bool isActiveAndEnabled => gameObject.activeInHierarchy;

        /// <summary>
        /// Coroutines here keep running after their object is deactivated or destroyed, unlike
        /// Unity, which stops them then.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add(routine);
            return new Coroutine();
        }

        internal void SetLive(bool active)
        {
            if (active && !awake)
            {
                awake = true;
                Call("Awake");
            }
            if (active != live)
            {
                live = active;
                Call(active ? "OnEnable" : "OnDisable");
            }
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public static class PlayerLoop
    {
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var running = MonoBehaviour.coroutines.ToArray();
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                behaviour.Call("Update");
            foreach (var routine in running)
                if (!routine.MoveNext())
                    MonoBehaviour.coroutines.Remove(routine);
        }
    }
}
