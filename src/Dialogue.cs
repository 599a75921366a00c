/// <summary>
/// A named dialogue and its sentences, set in the scene.
/// </summary>
[System.Serializable]
public class Dialogue
{
    public string name;
    [UnityEngine.TextArea(3, 10)]
    public string[] sentences;

    public Dialogue()
    {

    }
}
