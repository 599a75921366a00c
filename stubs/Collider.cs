// Stand-in for Unity's Collider: a sphere of the given radius around its transform's position,
// used by UnityHost's overlap test and clicks.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public float radius = 0.5f;
    }
}
