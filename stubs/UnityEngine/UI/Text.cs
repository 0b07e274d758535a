// Stand-in for UnityEngine.UI's Text (the engine is not here): a text label (also what a player types
// into an input field), kept as set; the host's "show" prints it.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField]
        private string textValue = "";
        [SerializeField]
        private int fontSizeValue = 14;

        public virtual string text
        {
            get
            { return textValue; }
            set
            { textValue = value ?? ""; }
        }

        public int fontSize
        {
            get
            { return fontSizeValue; }
            set
            { fontSizeValue = value; }
        }
    }
}
