// Stand-in for UnityEngine's Component and Behaviour (the engine is not here): a part attached to a
// GameObject, sharing its name, tag and transform; a Behaviour can be enabled or disabled, which sends
// OnEnable / OnDisable while its object is active.
using System;
using EngineStandIn;

namespace UnityEngine
{
    /// <summary>
    /// Component's properties and lookups all forward to the GameObject it sits on; Behaviour's
    /// enabled setter ignores an unchanged value and passes each real change to
    /// Engine.EnabledChanged, which sends OnEnable or OnDisable only to an awoken, live component
    /// on an active object.
    /// </summary>
    public class Component : Object
    {
        internal GameObject gameObjectValue;
        internal bool awoken;

        public GameObject gameObject
        {
            get
            { return gameObjectValue; }
        }

        public Transform transform
        {
            get
            { return gameObjectValue.transform; }
        }

        public string tag
        {
            get
            { return gameObjectValue.tag; }
            set
            { gameObjectValue.tag = value; }
        }

        internal override string GetName()
        {
            return gameObjectValue.name;
        }

        internal override void SetName(string value)
        {
            if (gameObjectValue != null)
            {
                gameObjectValue.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return gameObjectValue.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObjectValue.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return gameObjectValue.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObjectValue.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObjectValue.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObjectValue.SendMessage(methodName, options);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool enabledValue = true;
        // True between the OnEnable and the OnDisable the engine delivered.
        internal bool enabledState;

        public bool enabled
        {
            get
            { return enabledValue; }
            set
            {
                if (value == enabledValue)
                {
                    return;
                }
                enabledValue = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get
            { return enabledValue && !isDestroyed && gameObjectValue.activeInHierarchy; }
        }
    }
}
