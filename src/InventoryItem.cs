/// <summary>
/// One saved inventory entry: the item kind, its ID and its inventory slot.
/// </summary>
[System.Serializable]
public class InventoryItem
{
    public Loot.LootType itemType;
    public int itemID;
    public int inventorySlot;

    public InventoryItem()
    {

    }

    public InventoryItem(Loot.LootType _itemType, int _itemID)
    {
        itemType = _itemType;
        itemID = _itemID;
    }
}
