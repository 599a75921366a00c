/// <summary>
/// A sub card entry that holds only a name.
/// </summary>
[System.Serializable]
public class SubCard
{
    public string name;

    public SubCard()
    {

    }
}
