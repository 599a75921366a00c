/// <summary>
/// A summoner's name, description, unlocked flag, minions and skills.
/// </summary>
[System.Serializable]
public class Summoner
{
    public string name;
    [UnityEngine.TextArea(3, 10)]
    public string description;
    public bool unlocked;
    public Minion[] minion;
    public Skill[] skill;

    public Summoner()
    {

    }
}
