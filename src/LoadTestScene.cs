/*
 * Passes a scene name straight to the shared SceneLoader.
 */
using UnityEngine;

public class LoadTestScene : MonoBehaviour
{
    public void LoadScene(string _sceneName)
    {
        SceneLoader.singleton.LoadScene(_sceneName);
    }
}
