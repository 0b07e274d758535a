// Stand-in for UnityEngine's CanvasGroup (the engine is not here): the alpha of a UI subtree, kept as
// set.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField]
        private float alphaValue = 1f;

        public float alpha
        {
            get
            { return alphaValue; }
            set
            { alphaValue = Mathf.Clamp01(value); }
        }
    }
}
