// Stand-in for UnityEngine's Animator (the engine is not here): keeps the parameters and the state
// the game sets; no animation clips are played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private string state;

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }
}
