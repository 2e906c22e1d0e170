// Stand-in for the Unity engine (UnityEngine), not Unity's code: objects and their scene tree, with
// only the members that src/ and the example call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static Object Instantiate(Object original)
        {
            return ((GameObject)original).Clone();
        }

        public static void DestroyImmediate(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.transform.parent = null;
            go.MarkDestroyed();
        }
    }

    public class GameObject : Object
    {
        private List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!activeSelf && !includeInactive)
            {
                return;
            }
            foreach (Component component in components)
            {
                if (component is T item)
                {
                    found.Add(item);
                }
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Collect(found, includeInactive);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                FrameDriver.Join(behaviour);
            }
        }

        internal GameObject Clone()
        {
            GameObject copy = new GameObject(name);
            copy.activeSelf = activeSelf;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                copy.Attach(component.Copy());
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Clone().transform.parent = copy.transform;
            }
            return copy;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component component in components)
            {
                component.destroyed = true;
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.MarkDestroyed();
            }
        }
    }
}
