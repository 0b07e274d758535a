// Part of the engine stand-in (the engine is not here): what the host (the console start in example/,
// or a test) uses to run the game in place of the engine's player loop.
//
// A frame: the keys and GUI clicks the host asked for become this frame's input; Start for the scripts
// that have not had it; Update; due Invokes and coroutines; OnGUI; then the end of the frame: pending
// Destroys, scene loads, Application.Quit (OnApplicationQuit), and PlayerPrefs written if changed.
// Scene builders make the scene's objects; they wake (Awake, OnEnable) when the builder returns, so a
// builder sets fields first. A prefab (CreatePrefab) is an object outside every scene, never awake,
// that Instantiate clones into the scene.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace EngineStandIn
{
    public static partial class Engine
    {
        private const double FrameSeconds = 1.0 / 30.0;

        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly List<KeyValuePair<string, LoadSceneMode>> pendingLoads = new List<KeyValuePair<string, LoadSceneMode>>();
        private static int lastSceneHandle;
        private static double lastFrameTime;
        private static bool inFrame;
        private static bool quitPending;
        private static bool inBackground;

        internal static readonly Stopwatch Clock = Stopwatch.StartNew();

        /// <summary>True once the game has quit (Application.Quit or Quit): the host stops its loop.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>How many exceptions the game's messages and coroutines have thrown (each is logged to stderr).</summary>
        public static int ExceptionCount
        {
            get
            { return Messages.ExceptionCount; }
        }

        /// <summary>The labels of the GUILayout buttons drawn in the last OnGUI pass.</summary>
        public static IReadOnlyList<string> GuiButtons
        {
            get
            { return GUILayout.shown.ToArray(); }
        }

        /// <summary>The live root objects in the order they became roots, DontDestroyOnLoad ones included.</summary>
        public static IReadOnlyList<GameObject> Roots
        {
            get
            { return roots.ToArray(); }
        }

        /// <summary>Registers the builder of a scene: it creates the scene's root objects (which belong to that scene).</summary>
        public static void RegisterScene(string name, Action build)
        {
            sceneBuilders[name] = build;
        }

        /// <summary>Makes a prefab: a root object outside every scene that never wakes; Instantiate clones it.</summary>
        public static GameObject CreatePrefab(string name)
        {
            GameObject prefab = new GameObject(name, false);
            prefab.isAsset = true;
            return prefab;
        }

        /// <summary>Starts the game: reads PlayerPrefs from the persistent data path and loads the first scene.</summary>
        public static void Start(string firstScene)
        {
            PlayerPrefs.Load();
            QuitRequested = false;
            lastFrameTime = Clock.Elapsed.TotalSeconds;
            LoadSceneNow(firstScene, LoadSceneMode.Single);
        }

        /// <summary>Runs one frame (see the top of this file).</summary>
        public static void Frame()
        {
            if (QuitRequested || inBackground)
            {
                return;
            }
            inFrame = true;
            try
            {
                double now = Clock.Elapsed.TotalSeconds;
                Time.Advance((float)(now - lastFrameTime));
                lastFrameTime = now;
                Input.NextFrame();
                GUILayout.NextFrame();
                List<MonoBehaviour> scripts = LiveScripts();
                foreach (MonoBehaviour script in scripts)
                {
                    if (!script.started && script.enabledState && !script.isDestroyed)
                    {
                        script.started = true;
                        Messages.Send(script, "Start");
                    }
                }
                foreach (MonoBehaviour script in scripts)
                {
                    if (script.started && script.enabledState && !script.isDestroyed)
                    {
                        Messages.Send(script, "Update");
                    }
                }
                Scheduler.RunFrame();
                foreach (MonoBehaviour script in LiveScripts())
                {
                    if (script.enabledState && !script.isDestroyed)
                    {
                        Messages.Send(script, "OnGUI");
                    }
                }
                EndOfFrame();
            }
            finally
            {
                inFrame = false;
            }
        }

        /// <summary>Runs frames for that many seconds of real time, about 30 a second, until the game quits.</summary>
        public static void Run(double seconds)
        {
            double end = Clock.Elapsed.TotalSeconds + seconds;
            while (!QuitRequested && Clock.Elapsed.TotalSeconds < end)
            {
                double frameStart = Clock.Elapsed.TotalSeconds;
                Frame();
                double sleep = frameStart + FrameSeconds - Clock.Elapsed.TotalSeconds;
                if (sleep > 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(sleep));
                }
            }
        }

        /// <summary>For tests: the next frame comes that many seconds late, as after the device stalled (unscaledDeltaTime takes it all; deltaTime stays capped).</summary>
        public static void Stall(double seconds)
        {
            lastFrameTime -= seconds;
        }

        /// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause(paused), then OnApplicationFocus(!paused); no frames run while it is in the background.</summary>
        public static void Pause(bool paused)
        {
            inBackground = paused;
            foreach (Component component in AwakeScripts())
            {
                Messages.Send(component, "OnApplicationPause", paused);
            }
            foreach (Component component in AwakeScripts())
            {
                Messages.Send(component, "OnApplicationFocus", !paused);
            }
        }

        /// <summary>Quits as Application.Quit does: OnApplicationQuit to every script, then QuitRequested (at the end of the frame when called during one).</summary>
        public static void Quit()
        {
            if (inFrame)
            {
                quitPending = true;
            }
            else
            {
                QuitNow();
            }
        }

        /// <summary>The key is down (Input.GetKeyDown) during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.pressed.Add(key);
        }

        /// <summary>GUILayout.Button with that label returns true once, in the next frame's OnGUI.</summary>
        public static void ClickGui(string label)
        {
            GUILayout.requested.Add(label);
        }

        /// <summary>A tap on the object: pointer down, one frame, pointer up, click; each goes to the object or its nearest parent with an active handler.</summary>
        public static void Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }
            PointerEventData data = NewPointerData();
            SendPointer<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Frame();
            SendPointer<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            SendPointer<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }

        /// <summary>A drag on the object: pointer down, the pointer moved by (dx, dy) over five frames, pointer up (no click).</summary>
        public static void Drag(GameObject target, float dx, float dy)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }
            PointerEventData data = NewPointerData();
            Vector3 start = Input.mousePosition;
            SendPointer<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            const int steps = 5;
            for (int i = 1; i <= steps; i++)
            {
                Input.mousePosition = start + new Vector3(dx * i / steps, dy * i / steps, 0f);
                Frame();
            }
            data.position = Input.mousePosition;
            SendPointer<IPointerUpHandler>(target, h => h.OnPointerUp(data));
        }

        /// <summary>The live object at a path of names joined by '/', from a root; "name#n" is the n-th (from 0) sibling of that name. Null if none.</summary>
        public static GameObject Find(string path)
        {
            IList<Transform> level = roots.ConvertAll(r => r.transform);
            GameObject found = null;
            foreach (string part in path.Split('/'))
            {
                string name = part;
                int index = 0;
                int hash = part.LastIndexOf('#');
                if (hash >= 0 && int.TryParse(part.Substring(hash + 1), out int n))
                {
                    name = part.Substring(0, hash);
                    index = n;
                }
                found = null;
                foreach (Transform candidate in level)
                {
                    if (candidate.gameObject.name == name && index-- == 0)
                    {
                        found = candidate.gameObject;
                        break;
                    }
                }
                if (found == null)
                {
                    return null;
                }
                level = found.transform.children;
            }
            return found;
        }

        /// <summary>The path Find takes to reach the object ("#n" added to a name that an earlier sibling also has).</summary>
        public static string PathOf(GameObject go)
        {
            string path = null;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                IList<Transform> siblings = t.parent == null ? roots.ConvertAll(r => r.transform) : t.parent.children;
                int index = 0;
                foreach (Transform sibling in siblings)
                {
                    if (sibling == t)
                    {
                        break;
                    }
                    if (sibling.gameObject.name == t.gameObject.name)
                    {
                        index++;
                    }
                }
                string part = index == 0 ? t.gameObject.name : t.gameObject.name + "#" + index;
                path = path == null ? part : part + "/" + path;
            }
            return path;
        }

        /// <summary>For tests: destroys every object (OnDisable, OnDestroy), writes changed PlayerPrefs, and forgets scenes, routines, input, time and PlayerPrefs, so that another Start begins clean.</summary>
        public static void Shutdown()
        {
            foreach (GameObject root in roots.ToArray())
            {
                Destroy(root, 0f);
            }
            ProcessDestroys();
            PlayerPrefs.SaveIfChanged();
            PlayerPrefs.Unload();
            Scheduler.Reset();
            roots.Clear();
            sceneBuilders.Clear();
            pendingLoads.Clear();
            pendingDestroys.Clear();
            timedDestroys.Clear();
            Input.Reset();
            GUILayout.Reset();
            Time.Reset();
            JsonUtility.ForgetPlaceholders();
            ActiveScene = default(Scene);
            buildingScene = default(Scene);
            deferActivation = 0;
            QuitRequested = false;
            quitPending = false;
            inBackground = false;
            Messages.ExceptionCount = 0;
        }

        internal static void QueueLoad(string name, LoadSceneMode mode)
        {
            pendingLoads.Add(new KeyValuePair<string, LoadSceneMode>(name, mode));
        }

        private static void EndOfFrame()
        {
            ProcessDestroys();
            KeyValuePair<string, LoadSceneMode>[] loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (KeyValuePair<string, LoadSceneMode> load in loads)
            {
                LoadSceneNow(load.Key, load.Value);
            }
            ProcessDestroys();
            if (quitPending)
            {
                QuitNow();
            }
            PlayerPrefs.SaveIfChanged();
        }

        private static void QuitNow()
        {
            quitPending = false;
            if (QuitRequested)
            {
                return;
            }
            foreach (Component component in AwakeScripts())
            {
                Messages.Send(component, "OnApplicationQuit");
            }
            QuitRequested = true;
            PlayerPrefs.SaveIfChanged();
        }

        // The scripts of active objects that have had Awake.
        private static List<Component> AwakeScripts()
        {
            return AllComponents(true).FindAll(c => c is MonoBehaviour && c.awoken && !c.isDestroyed);
        }

        private static PointerEventData NewPointerData()
        {
            return new PointerEventData { position = Input.mousePosition };
        }

        private static void SendPointer<T>(GameObject target, Action<T> send) where T : class
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                if (t.gameObject.isDestroyed || !t.gameObject.activeInHierarchy)
                {
                    return;
                }
                bool handled = false;
                foreach (Component component in t.gameObject.components.ToArray())
                {
                    if (component is T handler && (!(component is Behaviour behaviour) || behaviour.isActiveAndEnabled))
                    {
                        handled = true;
                        try
                        {
                            send(handler);
                        }
                        catch (Exception e)
                        {
                            Messages.Report(e);
                        }
                    }
                }
                if (handled)
                {
                    return;
                }
            }
        }
    }
}
