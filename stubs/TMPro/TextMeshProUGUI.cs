// Stand-in for TextMeshPro's TextMeshProUGUI (the package is not here): a UI text label, kept as set;
// the host's "show" prints it.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        [SerializeField]
        private string textValue = "";
        [SerializeField]
        private float fontSizeValue = 36f;

        public string text
        {
            get
            { return textValue; }
            set
            { textValue = value ?? ""; }
        }

        public float fontSize
        {
            get
            { return fontSizeValue; }
            set
            { fontSizeValue = value; }
        }
    }
}
