// Stand-in for UnityEngine.UI's ScrollRect (the engine is not here): a scroll view's content and
// normalized scroll position, kept as set.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField]
        private RectTransform contentValue;

        public RectTransform content
        {
            get
            { return contentValue; }
            set
            { contentValue = value; }
        }

        public float verticalNormalizedPosition { get; set; } = 1f;

        public float horizontalNormalizedPosition { get; set; }
    }
}
