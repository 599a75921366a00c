using System.IO;
using UnityEngine;

/// <summary>
/// Loads the save file in Awake, or makes a new one, and writes it back on SaveFile.
/// </summary>
public class SaveDataManager : MonoBehaviour
{
    public static SaveDataManager singleton;

    public SaveData saveData;

    private const string FILE_NAME = "saveData.json";

    private void Awake()
    {
        singleton = this;

        string path = Path.Combine(Application.persistentDataPath, FILE_NAME);
        if (File.Exists(path))
        {
            saveData = JsonUtility.FromJson<SaveData>(File.ReadAllText(path));
        }
        else
        {
            saveData = new SaveData();
        }
    }

    public void SaveFile()
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, FILE_NAME), JsonUtility.ToJson(saveData));
    }
}
