/*
 * Gives rewards into the save and the summoner list, then writes the file and refreshes the home
 * counters. The premium methods draw random or per-world loot from LootTable and pass each item
 * through GiveLoot, and SaveReward runs once after all cards are given. The chest and the spend
 * texts work on HomeDisplayUI's counters, and a click on the chest counts only after ReadyChest.
 */
using UnityEngine;

/// <summary>
/// Gives the shop's card rewards and the home chest's reward, and shows what a purchase spent.
/// Sits on the home chest, whose Collider makes it clickable.
/// </summary>
public class RewardManager : MonoBehaviour
{
    public static RewardManager singleton { get; private set; }

    /// <summary>
    /// Colour of the spend texts; it stays red unless the scene sets it.
    /// </summary>
    [SerializeField]
    private Color spendColor = Color.red;

    private bool chestReady;

    private void Awake()
    {
        singleton = this;
    }

    /// <summary>
    /// Shows, for example, "-50" for 50 at the diamond counter's anchored position, through the
    /// spawner's text pool.
    /// </summary>
    public void SpawnSpendDiamondText(int _amount)
    {
        UIElementSpawner.singleton.SpawnText(HomeDisplayUI.Singleton.diamondValue.GetComponent<RectTransform>().anchoredPosition, "-" + _amount.ToString(), spendColor);
    }

    public void SpawnSpendGoldText(int _amount)
    {
        UIElementSpawner.singleton.SpawnText(HomeDisplayUI.Singleton.goldValue.GetComponent<RectTransform>().anchoredPosition, "-" + _amount.ToString(), spendColor);
    }

    public void GetPremiumReward1()
    {
        GetPremiumReward(1);
    }

    public void GetPremiumReward2()
    {
        GetPremiumReward(2);
    }

    public void GetPremiumReward3()
    {
        GetPremiumReward(3);
    }

    /// <summary>
    /// One summoner, one minion and one enhancement card of the given world.
    /// </summary>
    public void GetPremiumWorldReward(int _world)
    {
        // Takes the first entry of each of the world's lists, not a random one.
        GiveLoot(LootTable.singleton.GetWSLootList(_world)[0]);
        GiveLoot(LootTable.singleton.GetWMLootList(_world)[0]);
        GiveLoot(LootTable.singleton.GetWELootList(_world)[0]);
        SaveReward();
    }

    public void ReadyChest()
    {
        chestReady = true;
    }

    private void GetPremiumReward(int _cardCount)
    {
        // Each of the _cardCount draws is separate, and GiveLoot skips any draw that drops
        // nothing, so fewer cards may arrive.
        for (int i = 0; i < _cardCount; i++)
        {
            GiveLoot(LootTable.singleton.DropRandomLoot(LootTable.singleton.worldList.Length));
        }
        SaveReward();
    }

    private void GiveLoot(Loot _loot)
    {
        // A table whose weights are all zero drops nothing.
        if (_loot == null)
        {
            return;
        }

        SaveData saveData = SaveDataManager.singleton.saveData;
        switch (_loot.type)
        {
            case Loot.LootType.summonerCard:
                // Set in both places, which share the same index, so that the unlock survives a
                // reload.
                SummonerManager.singleton.summonerList[_loot.summonerID].unlocked = true;
                saveData.summonerData[_loot.summonerID].unlocked = true;
                break;
            case Loot.LootType.MinionCard:
                SummonerManager.singleton.summonerList[_loot.summonerID].minion[_loot.minionID].totalPieces += _loot.amount;
                break;
            case Loot.LootType.EnhancementCard:
                InventoryItem item = new InventoryItem(Loot.LootType.EnhancementCard, _loot.enhancementID);
                // The slot is the inventory size before the add, so slots run 0, 1, 2 in the order
                // the cards arrive.
                item.inventorySlot = saveData.itemInventory.Count;
                saveData.itemInventory.Add(item);
                break;
            case Loot.LootType.Gold:
                saveData.totalGold += _loot.amount;
                break;
            case Loot.LootType.Soul:
                saveData.totalSoul += _loot.amount;
                break;
        }
    }

    private void SaveReward()
    {
        SaveDataManager.singleton.SaveFile();
        HomeDisplayUI.Singleton.DisplayUpdate();
    }

    // A click on the ready chest gives the tutorial's chest reward and moves the tutorial on.
    private void OnMouseDown()
    {
        if (!chestReady)
        {
            return;
        }
        // Cleared before the reward is given, so a second click gives nothing until ReadyChest
        // runs again.
        chestReady = false;

        Home2TutorialManager tutorial = Home2TutorialManager.singleton;
        HomeDisplayUI.Singleton.UpdateGold(tutorial.chestGold);
        HomeDisplayUI.Singleton.UpdateSoul(tutorial.chestSoul);
        HomeDisplayUI.Singleton.UpdateDiamond(tutorial.chestDiamond);
        SaveDataManager.singleton.SaveFile();

        // The counters have changed, so the shop's diamond and gold checks run again on the new
        // totals.
        ShopManager.singleton.CheckEnoughDiamond();
        ShopManager.singleton.CheckEnoughGold();

        tutorial.DisableChestIndicator();
        tutorial.ActiveShopIndicator();
    }
}
