// Stand-in for the Unity engine's objects and components: not the engine, only what lets the
// project's code run. Engine.RunFrame plays one frame of the engine's loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool started;
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        // Like the engine, Find sees active objects only.
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(go => go.activeSelf && go.name == name);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            Engine.Invoke(component, "Awake");
            return component;
        }

        // Calls the method of that name with the value on every component of this object.
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, Engine.Flags, null, new[] { value.GetType() }, null);
                if (method != null)
                {
                    method.Invoke(component, new[] { value });
                    received = true;
                }
            }
            if (!received)
                Debug.LogErrorFormat("SendMessage {0} has no receiver!", methodName);
        }
    }

    /// <summary>
    /// The host side of the engine: what the engine's player loop does to the objects.
    /// </summary>
    public static class Engine
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// One frame: Start for the components added since the last frame, then Update for all
        /// started components of active objects.
        /// </summary>
        public static void RunFrame()
        {
            List<Component> components = new List<Component>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeSelf)
                    components.AddRange(go.components);
            }
            foreach (Component component in components)
            {
                if (!component.started)
                {
                    component.started = true;
                    Invoke(component, "Start");
                }
            }
            foreach (Component component in components)
                Invoke(component, "Update");
        }

        /// <summary>
        /// Destroys every object, calling OnDestroy on its components.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component component in go.components)
                    Invoke(component, "OnDestroy");
            }
            objects.Clear();
        }

        internal static void Invoke(Component component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, Flags, null, Type.EmptyTypes, null);
            try
            {
                if (method != null)
                    method.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                // Like the engine, an exception in a component is logged and the frame goes on.
                Debug.LogException(e.InnerException);
            }
        }
    }
}
