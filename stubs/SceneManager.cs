// Stand-in for Unity's SceneManager: loading a scene makes it active and unloads the old scene's
// objects; the new scene's objects are the host's to build.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeScene = "";

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        // Destroys every object not kept by DontDestroyOnLoad
        public static void LoadScene(string sceneName)
        {
            activeScene = sceneName;
            foreach (GameObject go in UnityHost.objects.ToArray())
            {
                if (!go.kept)
                {
                    Object.Destroy(go);
                }
            }
        }
    }
}
