// Stand-in for the Unity engine's GameObject: holds components and runs their life cycle as Unity
// does. Awake and OnEnable come when a component is added to an active object or when its object is
// first activated, Start once right after; SetActive(false) sends OnDisable.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        /// <summary>
        /// The loaded scene's objects; a level load destroys those not kept.
        /// </summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            activeSelf = true;
            scene.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeSelf)
            {
                component.Enable();
                component.StartOnce();
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed)
                return;

            activeSelf = value;
            foreach (Component component in components.ToArray())
            {
                if (value)
                    component.Enable();
                else
                    component.Send("OnDisable");
            }
            if (value)
            {
                foreach (Component component in components.ToArray())
                    component.StartOnce();
            }
        }

        /// <summary>
        /// Calls that method, of any access, on each component.
        /// </summary>
        public void SendMessage(string methodName, params object[] args)
        {
            foreach (Component component in components.ToArray())
                component.Send(methodName, args);
        }
    }
}
