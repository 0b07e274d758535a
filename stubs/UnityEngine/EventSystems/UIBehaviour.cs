// Stand-in for UnityEngine.EventSystems' UIBehaviour (the engine is not here): the base of the UI
// components, whose Awake subclasses may override.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        public bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
