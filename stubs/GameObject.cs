// Stand-in for Unity's UnityEngine.GameObject: a named, tagged object in the scene
// holding components, its transform first.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        /// <summary>
        /// Any string is accepted here, whereas Unity throws when an undefined tag is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every transform is a RectTransform, and the first component
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            UnityHost.objects.Add(this);
        }

        /// <summary>
        /// Only Awake runs here, for scripts not yet awoken; Unity also calls OnEnable on
        /// activation and OnDisable on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                // Wakes the scripts that were added while it was inactive
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
                    {
                        UnityHost.Awake(mb);
                    }
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                UnityHost.behaviours.Add(mb);
                if (activeSelf)
                {
                    UnityHost.Awake(mb);
                }
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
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

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }
    }
}
