// Stand-in for Unity's Camera: the main camera, as an orthographic camera centred at its position.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;

        // The first enabled Camera on an active object tagged "MainCamera"
        public static Camera main
        {
            get
            {
                foreach (GameObject go in UnityHost.objects)
                {
                    if (go.activeSelf && go.CompareTag("MainCamera"))
                    {
                        Camera cam = go.GetComponent<Camera>();
                        if (cam != null && cam.enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / (2 * orthographicSize * aspect) + 0.5f,
                (position.y - c.y) / (2 * orthographicSize) + 0.5f, position.z - c.z);
        }
    }
}
