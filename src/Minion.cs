/// <summary>
/// A minion's name and the number of card pieces collected.
/// </summary>
[System.Serializable]
public class Minion
{
    public string name;
    public int totalPieces;

    public Minion()
    {

    }
}
