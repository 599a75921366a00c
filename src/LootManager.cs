/*
 * Picks one entry from the inspector-set lootList by weighted random choice, adds it to the saved
 * item inventory and writes the save file. Both drop methods shuffle a copy of the list, sum the
 * weights, then walk the shuffled list until the running sum passes a random roll; GetDroppedLoot
 * also returns the item. Only the first instance becomes singleton, and later ones destroy their
 * GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class LootManager : MonoBehaviour
{
    public static LootManager singleton;

    public List<LootItem> lootList;

    public void Awake()
    {
        if(singleton != null)
        {
            Destroy(gameObject);
            return;
        }
        singleton = this;
    }

    public InventoryItem GetDroppedLoot()
    {
        int totalWeight = 0;
        List<LootItem> templist = RandomizeLootList();
        for (int i = 0; i < templist.Count; i++)
        {
            totalWeight = totalWeight + templist[i].weight;
        }
        // Int Random.Range excludes totalWeight, so with weights 3 and 1 a roll of 0-2 picks the
        // first entry and 3 the second. Shuffling changes which roll hits which entry, not each
        // entry's chance. A total of 0 gives roll 0, nothing matches and the error branch runs.
        int dropper = Random.Range(0, totalWeight);
        int weightList = 0;
        for (int i = 0; i < templist.Count; i++)
        {
            weightList = weightList + templist[i].weight;

            if (dropper < weightList)
            {
                InventoryItem droppedItem = new InventoryItem(templist[i].itemType,templist[i].itemID);
                // The slot is the inventory count before the add, so it equals the new item's
                // index in the list.
                droppedItem.inventorySlot = SaveDataManager.singleton.saveData.itemInventory.Count;
                SaveDataManager.singleton.saveData.itemInventory.Add(droppedItem);
                SaveDataManager.singleton.SaveFile();
                return droppedItem;
            }
        }
        Debug.LogError("[LootMAnager] No item was dropped.");
        return null;
    }

    public void DropLoot()
    {
        int totalWeight = 0;
        List<LootItem> templist = RandomizeLootList();
        for (int i = 0; i < templist.Count; i++)
        {
            totalWeight = totalWeight + templist[i].weight;
        }
        int dropper = Random.Range(0, totalWeight);
        int weightList = 0;
        for (int i = 0; i < templist.Count; i++)
        {
            weightList = weightList + templist[i].weight;

            if (dropper < weightList)
            {
                InventoryItem droppedItem = new InventoryItem(templist[i].itemType,templist[i].itemID);
                droppedItem.inventorySlot = SaveDataManager.singleton.saveData.itemInventory.Count;
                SaveDataManager.singleton.saveData.itemInventory.Add(droppedItem);
                SaveDataManager.singleton.SaveFile();
                return;
            }
        }
        Debug.LogError("[LootMAnager] No item was dropped.");
    }

    public List<LootItem> RandomizeLootList()
    {
        List<LootItem> temp = new List<LootItem>();
        // Works on a copy so removing picked entries leaves lootList itself untouched.
        List<LootItem> lootCopy = new List<LootItem>(lootList);
        while (lootCopy.Count > 0)
        {
            int rand = Random.Range(0, lootCopy.Count);
            temp.Add(lootCopy[rand]);
            lootCopy.RemoveAt(rand);
        }
        return temp;
    }
}
