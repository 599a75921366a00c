/*
 * Shows the transition object and, 2.5 seconds later, loads through SceneLoader the scene name
 * last passed to currentSelectLevelNum.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
    private int levelName;

    public GameObject transition;

    private string LoadLevelName;

    private void Start()
    {
    }
    private void Update()
    {
    }

    public void StartLevel()
    {
        transition.SetActive(true);
        // Invoke finds LoadBattLevel by its name string, so renaming that method stops the load.
        Invoke("LoadBattLevel", 2.5f);
        System.GC.Collect();
    }

    public void currentSelectLevelNum(string Num)
    {
        LoadLevelName = Num;
        StartLevel();
    }

    public void LoadBattLevel()
    {
        SceneLoader.singleton.LoadScene(LoadLevelName);
    }
}
