// Stand-in for Unity's Sprite: an image asset, here a plain object.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
