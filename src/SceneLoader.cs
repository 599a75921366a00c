/*
 * Switches scenes by name through Unity's SceneManager, reachable through the singleton set in
 * Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public static SceneLoader singleton { get; private set; }

    private void Awake()
    {
        singleton = this;
    }

    public void LoadScene(string _sceneName)
    {
        SceneManager.LoadScene(_sceneName);
    }
}
