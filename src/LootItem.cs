/// <summary>
/// An item kind and ID paired with an integer weight.
/// </summary>
[System.Serializable]
public class LootItem
{
    public Loot.LootType itemType;
    public int itemID;
    public int weight;

    public LootItem()
    {

    }
}
