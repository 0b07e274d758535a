// Stand-in for UnityEngine's CanvasGroup (the engine is not here): the alpha and input flags of a UI
// subtree, kept as set.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField]
        private float alphaValue = 1f;
        [SerializeField]
        private bool interactableValue = true;
        [SerializeField]
        private bool blocksRaycastsValue = true;

        public float alpha
        {
            get
            { return alphaValue; }
            set
            { alphaValue = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get
            { return interactableValue; }
            set
            { interactableValue = value; }
        }

        public bool blocksRaycasts
        {
            get
            { return blocksRaycastsValue; }
            set
            { blocksRaycastsValue = value; }
        }
    }
}
