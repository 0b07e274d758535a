// Stand-in for UnityEngine's Renderer, SpriteRenderer and MeshRenderer (the engine is not here): they
// hold what would be drawn (sprite, colour, material) and draw nothing. A renderer without a material
// gets a blank one, as the engine gives its default material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private Material sharedMaterialValue;

        public Material material
        {
            get
            { return sharedMaterial; }
            set
            { sharedMaterialValue = value; }
        }

        public Material sharedMaterial
        {
            get
            {
                if (sharedMaterialValue == null)
                {
                    sharedMaterialValue = new Material { name = "Default-Material" };
                }
                return sharedMaterialValue;
            }
            set
            { sharedMaterialValue = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite spriteValue;
        [SerializeField]
        private Color colorValue = Color.white;

        public Sprite sprite
        {
            get
            { return spriteValue; }
            set
            { spriteValue = value; }
        }

        public Color color
        {
            get
            { return colorValue; }
            set
            { colorValue = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
