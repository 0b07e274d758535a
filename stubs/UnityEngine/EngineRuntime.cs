// Part of the engine stand-in (the engine is not here): the live hierarchy and the messages that
// follow it. Roots are kept in the order they were made roots. A component wakes (Awake, then
// OnEnable if enabled) when its object is first active in a live hierarchy; activation waits while a
// scene builder runs or a new component is being filled (so a builder's fields are set first), and
// then the waiting objects wake. Deactivation sends OnDisable and stops the object's coroutines.
// Destroy takes effect at the end of the frame: OnDisable, OnDestroy (for awoken components), then the
// object is detached and compares equal to null.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace EngineStandIn
{
    public static partial class Engine
    {
        /// <summary>
        /// Holds the state that the rest of Engine shares: the live roots, the deferred-activation
        /// counter, and the immediate and timed destroy queues. Scene builders and AddComponent
        /// wrap their work in BeginDefer and EndDefer, so AddRoot and ActiveChanged wake objects
        /// only once the counter is back to zero, and Activate then handles an object's components
        /// before its children. Destroy only queues the object. ProcessDestroys runs at the end of
        /// a frame and during a Single scene load, and it drains the queue until it is empty, so
        /// anything queued from OnDestroy is destroyed in the same pass.
        /// </summary>
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Object> pendingDestroys = new List<Object>();
        private static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
        private static int deferActivation;
        private static Scene buildingScene;

        internal static readonly Scene DontDestroyOnLoadScene = new Scene("DontDestroyOnLoad", -1);

        internal static Scene ActiveScene { get; private set; }

        internal static void AddRoot(GameObject go)
        {
            roots.Add(go);
            go.rootScene = buildingScene.IsValid() ? buildingScene : ActiveScene;
            if (deferActivation == 0 && go.activeInHierarchy)
            {
                Activate(go);
            }
        }

        internal static void BeginDefer()
        {
            deferActivation++;
        }

        /// <summary>Ends a wait begun by BeginDefer; the last one wakes scope (or every root when null).</summary>
        internal static void EndDefer(GameObject scope)
        {
            deferActivation--;
            if (deferActivation > 0)
            {
                return;
            }
            if (scope != null)
            {
                Activate(scope);
                return;
            }
            foreach (GameObject root in roots.ToArray())
            {
                Activate(root);
            }
        }

        internal static void Reparent(Transform t, Transform newParent)
        {
            if (t.parentValue == (object)newParent)
            {
                return;
            }
            if (newParent != null && newParent.IsChildOf(t))
            {
                Debug.LogError("Cannot make " + t.name + " a child of its own descendant " + newParent.name + ".");
                return;
            }
            GameObject go = t.gameObjectValue;
            bool wasActive = go.activeInHierarchy;
            Scene scene = go.scene;
            if (t.parentValue != null)
            {
                t.parentValue.children.Remove(t);
            }
            else
            {
                roots.Remove(go);
            }
            t.parentValue = newParent;
            if (newParent != null)
            {
                newParent.children.Add(t);
            }
            else
            {
                roots.Add(go);
                go.isAsset = false;
                go.rootScene = scene.IsValid() ? scene : ActiveScene;
            }
            ActiveChanged(go, wasActive);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (wasActive && !isActive)
            {
                Deactivate(go);
            }
            else if (!wasActive && isActive && deferActivation == 0)
            {
                Activate(go);
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!behaviour.awoken || behaviour.isDestroyed || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            if (behaviour.enabled && !behaviour.enabledState)
            {
                behaviour.enabledState = true;
                SendIfScript(behaviour, "OnEnable");
            }
            else if (!behaviour.enabled && behaviour.enabledState)
            {
                behaviour.enabledState = false;
                SendIfScript(behaviour, "OnDisable");
            }
        }

        internal static Component AddComponent(GameObject go, Type type, bool fill)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent: " + type + " is not a component type that can be added.");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return go.transform;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in require.types)
                {
                    if (go.GetComponent(required) == null)
                    {
                        AddComponent(go, required, fill);
                    }
                }
            }
            BeginDefer();
            Component component = null;
            try
            {
                component = (Component)Activator.CreateInstance(type, true);
                component.gameObjectValue = go;
                go.components.Add(component);
                if (fill)
                {
                    SerializedFields.FillComponent(component);
                }
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Messages.Report(e.InnerException);
            }
            finally
            {
                EndDefer(go);
            }
            return component;
        }

        internal static void Activate(GameObject go)
        {
            if (go.isDestroyed || !go.activeInHierarchy)
            {
                return;
            }
            if (go.placeholderOwner != null)
            {
                object held = go.placeholderField.GetValue(go.placeholderOwner);
                go.placeholderOwner = null;
                if (held != (object)go && (held as Component)?.gameObject != (object)go)
                {
                    // The builder put real content in the field this placeholder was made for.
                    Discard(go);
                    return;
                }
            }
            foreach (Component component in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (component.isDestroyed)
                {
                    continue;
                }
                if (!component.awoken)
                {
                    component.awoken = true;
                    SendIfScript(component, "Awake");
                }
                if (component is Behaviour behaviour && behaviour.enabled && !behaviour.enabledState && !behaviour.isDestroyed && go.activeInHierarchy)
                {
                    behaviour.enabledState = true;
                    SendIfScript(behaviour, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        private static void Deactivate(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is Behaviour behaviour && behaviour.enabledState)
                {
                    behaviour.enabledState = false;
                    SendIfScript(behaviour, "OnDisable");
                }
                if (component is MonoBehaviour script)
                {
                    Scheduler.StopFor(script, false);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null)
            {
                return;
            }
            if (delay > 0f)
            {
                timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            }
            else if (!pendingDestroys.Contains(obj))
            {
                pendingDestroys.Add(obj);
            }
        }

        private static void ProcessDestroys()
        {
            foreach (KeyValuePair<Object, float> timed in timedDestroys.ToArray())
            {
                if (timed.Value <= Time.time)
                {
                    timedDestroys.Remove(timed);
                    Destroy(timed.Key, 0f);
                }
            }
            while (pendingDestroys.Count > 0)
            {
                Object[] batch = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                SendDestroy(go);
                Detach(go);
                MarkDestroyed(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component component)
            {
                if (component is Behaviour behaviour && behaviour.enabledState)
                {
                    behaviour.enabledState = false;
                    SendIfScript(behaviour, "OnDisable");
                }
                if (component.awoken)
                {
                    SendIfScript(component, "OnDestroy");
                }
                if (component is MonoBehaviour script)
                {
                    Scheduler.StopFor(script, true);
                }
                component.gameObject.components.Remove(component);
                component.isDestroyed = true;
            }
            else
            {
                obj.isDestroyed = true;
            }
        }

        private static void SendDestroy(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component.awoken && !component.isDestroyed)
                {
                    SendIfScript(component, "OnDestroy");
                }
                if (component is MonoBehaviour script)
                {
                    Scheduler.StopFor(script, true);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                SendDestroy(child.gameObject);
            }
        }

        // Removes a placeholder that was never live, without messages.
        private static void Discard(GameObject go)
        {
            Detach(go);
            MarkDestroyed(go);
        }

        private static void Detach(GameObject go)
        {
            Transform t = go.transform;
            if (t.parentValue != null)
            {
                t.parentValue.children.Remove(t);
                t.parentValue = null;
            }
            else
            {
                roots.Remove(go);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.isDestroyed = true;
            foreach (Component component in go.components)
            {
                component.isDestroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        private static void SendIfScript(Component component, string message)
        {
            if (component is MonoBehaviour)
            {
                Messages.Send(component, message);
            }
        }

        /// <summary>Every component of the live hierarchy, depth first in root order.</summary>
        internal static List<Component> AllComponents(bool activeOnly)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root, activeOnly, found);
            }
            return found;
        }

        private static void Collect(GameObject go, bool activeOnly, List<Component> found)
        {
            if (go.isDestroyed || (activeOnly && !go.activeInHierarchy))
            {
                return;
            }
            found.AddRange(go.components);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, activeOnly, found);
            }
        }

        /// <summary>The scripts that have had OnEnable and not OnDisable, in hierarchy order.</summary>
        private static List<MonoBehaviour> LiveScripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (Component component in AllComponents(true))
            {
                if (component is MonoBehaviour script && script.enabledState)
                {
                    scripts.Add(script);
                }
            }
            return scripts;
        }

        private static void LoadSceneNow(string name, LoadSceneMode mode)
        {
            if (!sceneBuilders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in roots.ToArray())
                {
                    if (root.rootScene != DontDestroyOnLoadScene)
                    {
                        Destroy(root, 0f);
                    }
                }
                ProcessDestroys();
            }
            Scene scene = new Scene(name, ++lastSceneHandle);
            if (mode == LoadSceneMode.Single || !ActiveScene.IsValid())
            {
                ActiveScene = scene;
            }
            Scene outer = buildingScene;
            buildingScene = scene;
            BeginDefer();
            try
            {
                build();
            }
            catch (Exception e)
            {
                Messages.Report(e);
            }
            finally
            {
                buildingScene = outer;
                EndDefer(null);
            }
        }
    }
}
