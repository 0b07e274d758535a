// Stand-in for UnityEngine.UI's ScrollRect (the engine is not here): a scroll view's normalized
// scroll position, kept as set.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public float verticalNormalizedPosition { get; set; } = 1f;
    }
}
