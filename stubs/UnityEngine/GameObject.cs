// Stand-in for UnityEngine's GameObject (the engine is not here): a named node of the scene
// hierarchy holding components, whose transform is always a RectTransform. Active state drives the
// Awake/OnEnable/OnDisable messages (see EngineStandIn.Engine). A placeholder GameObject stands for
// scene content that is not written: GetComponent of a concrete component type it lacks adds one.
using System;
using System.Collections.Generic;
using EngineStandIn;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isPlaceholder;
        // An asset (a prefab, or an object named in a data file) belongs to no scene and is never live.
        internal bool isAsset;
        // Meaningful on roots only: the scene the root belongs to.
        internal Scene rootScene;
        // For a placeholder made for a field: the object holding the field, and the field.
        internal object placeholderOwner;
        internal System.Reflection.FieldInfo placeholderField;
        private readonly Transform transformValue;
        private string tagValue = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool addAsRoot)
        {
            this.name = name;
            // Unity gives a new GameObject a plain Transform and adds a RectTransform only for UI
            // objects, while here every object, UI or not, gets a RectTransform.
            transformValue = new RectTransform();
            transformValue.gameObjectValue = this;
            components.Add(transformValue);
            if (addAsRoot)
            {
                Engine.AddRoot(this);
            }
        }

        public Transform transform
        {
            get
            { return transformValue; }
        }

        public GameObject gameObject
        {
            get
            { return this; }
        }

        public string tag
        {
            get
            { return tagValue; }
            // Any string is stored here, unlike Unity, which throws when the tag is not defined in
            // the Tag Manager.
            set
            { tagValue = value; }
        }

        public Scene scene
        {
            get
            {
                GameObject root = transformValue.root.gameObjectValue;
                return root.isAsset ? default(Scene) : root.rootScene;
            }
        }

        public bool activeSelf
        {
            get
            { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            { return ActiveInTree && !transformValue.root.gameObjectValue.isAsset && !isDestroyed; }
        }

        // Active self and every parent active, whether or not the tree is live in a scene.
        internal bool ActiveInTree
        {
            get
            {
                for (Transform t = transformValue; t != null; t = t.parentValue)
                {
                    if (!t.gameObjectValue.activeSelfValue)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            Engine.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Engine.AddComponent(this, componentType, true);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return AddForPlaceholder(type);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            Component found = FindInChildren(type, includeInactive);
            return found ?? AddForPlaceholder(type);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour && Messages.Send(component, methodName))
                {
                    received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        private Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !ActiveInTree)
            {
                return null;
            }
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            foreach (Transform child in transformValue.children)
            {
                Component found = child.gameObjectValue.FindInChildren(type, includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !ActiveInTree)
            {
                return;
            }
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in transformValue.children)
            {
                child.gameObjectValue.CollectInChildren(found, includeInactive);
            }
        }

        /// <summary>
        /// GetComponentInChildren also ends here when its search finds nothing, so it too adds the
        /// component on a placeholder, where Unity never adds a component during a lookup and
        /// returns null.
        /// </summary>
        private Component AddForPlaceholder(Type type)
        {
            if (isPlaceholder && !isDestroyed && typeof(Component).IsAssignableFrom(type)
                && !type.IsAbstract && !type.IsInterface && !typeof(Transform).IsAssignableFrom(type))
            {
                return AddComponent(type);
            }
            return null;
        }
    }
}
