// Stand-in for Unity's Transform and RectTransform: a position and rotation, and a UI anchored position.
namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        // Moves along the object's own axes unless told to move in world space
        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position = position + (relativeTo == Space.World ? translation : rotation * translation);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }
}
