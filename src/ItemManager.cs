/*
 * Holds the sub-card table and, once saved data has loaded, the player's item inventory taken from
 * that data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    public List<SubCard> subCardDataBase;

    public List<InventoryItem> itemInventory;

    public static ItemManager singleton;

    private void Awake()
    {
        if (singleton == null)
        {
            singleton = this;
        }

        StartCoroutine(IEnGetItemInventory());
    }

    public SubCard GetSubCard(int _id)
    {
        // Ids start at 1, so id 1 reads index 0; id 0, or an id above the list size, throws
        // ArgumentOutOfRangeException.
        return subCardDataBase[_id - 1];
    }

    IEnumerator IEnGetItemInventory()
    {
        // Waits frame by frame because save data may still be null when Awake runs.
        while(SaveDataManager.singleton.saveData == null)
        {
            yield return null;
        }

        itemInventory = SaveDataManager.singleton.saveData.itemInventory;
    }
}
