// Stand-in for Unity's Transform and RectTransform: a position, and a UI anchored position.
namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }
}
