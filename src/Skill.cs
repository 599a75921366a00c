/// <summary>
/// A skill's name and its multi-line description text.
/// </summary>
[System.Serializable]
public class Skill
{
    public string name;
    [UnityEngine.TextArea(3, 10)]
    public string description;

    public Skill()
    {

    }
}
