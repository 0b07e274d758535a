// Stand-in for UnityEngine's Sprite and Texture (the engine is not here): named image assets with no
// pixels; a scene or data file names them and they are blank here.
namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Sprite()
        {
        }
    }

    public class Texture : Object
    {
        internal Texture()
        {
        }
    }
}
