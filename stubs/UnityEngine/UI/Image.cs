// Stand-in for UnityEngine.UI's Image (the engine is not here): a sprite with its fill amount, kept as
// set.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField]
        private Sprite spriteValue;
        [SerializeField]
        private float fillAmountValue = 1f;

        public Sprite sprite
        {
            get
            { return spriteValue; }
            set
            { spriteValue = value; }
        }

        public float fillAmount
        {
            get
            { return fillAmountValue; }
            set
            { fillAmountValue = Mathf.Clamp01(value); }
        }

        /// <summary>Sprites have no pixel size here, so the size stays as it is.</summary>
        public void SetNativeSize()
        {
        }
    }
}
