// Stand-in for UnityEngine.UI's Text (the engine is not here): a text label (also what a player types
// into an input field), kept as set; the host's "show" prints it.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField]
        private string textValue = "";

        public string text
        {
            get
            { return textValue; }
            set
            { textValue = value ?? ""; }
        }
    }
}
