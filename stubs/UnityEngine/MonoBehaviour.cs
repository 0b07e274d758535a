// Stand-in for UnityEngine's MonoBehaviour (the engine is not here): the base of the game's scripts.
// The engine finds their messages (Awake, OnEnable, Start, Update, OnGUI, OnDisable, OnDestroy,
// OnApplicationPause/Focus/Quit) by name; coroutines and Invoke run on the frame loop of
// EngineStandIn.Engine.
using System.Collections;
using EngineStandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scheduler.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = Messages.CallForCoroutine(this, methodName);
            return routine == null ? null : Scheduler.Start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Scheduler.Stop(this, methodName);
        }

        /// <summary>Calls the method of that name on this script after time seconds (game time).</summary>
        public void Invoke(string methodName, float time)
        {
            Scheduler.Invoke(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
