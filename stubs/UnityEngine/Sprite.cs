// Stand-in for UnityEngine's Sprite (the engine is not here): a named image asset with no pixels; a scene or data file names them and they are blank here.
namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Sprite()
        {
        }
    }
}
