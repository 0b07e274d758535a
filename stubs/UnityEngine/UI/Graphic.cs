// Stand-in for UnityEngine.UI's Graphic and MaskableGraphic (the engine is not here): a UI element's
// colour and material, kept as set; nothing is drawn. A graphic without a material has a blank
// default one, as the engine gives its default UI material.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color colorValue = Color.white;
        [SerializeField]
        private Material materialValue;

        public Color color
        {
            get
            { return colorValue; }
            set
            { colorValue = value; }
        }

        public Material material
        {
            get
            {
                if (materialValue == null)
                {
                    materialValue = new Material { name = "Default UI Material" };
                }
                return materialValue;
            }
            set
            { materialValue = value; }
        }

        public RectTransform rectTransform
        {
            get
            { return (RectTransform)transform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
