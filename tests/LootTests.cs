/*
 * Checks how loot is drawn and stored. LootManager puts each drawn item into the next inventory
 * slot and writes it to the save. LootTable draws by weight, but only from the worlds up to a
 * count. It also builds per-world lists whose amount is one, and its Start sets each entry's type
 * from the array that holds it. Tables are built from field pairs, then one frame runs so Start
 * has run before any query. Zero weights are never picked, and a zero total gives null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LootTests : GameTest
{
    /// <summary>
    /// Reads from the saved copy rather than the live Save, so assertions against it prove the
    /// change was written out.
    /// </summary>
    private static List<InventoryItem> SavedInventory => Saved().itemInventory;

    [Fact]
    public void DroppedLootGoesIntoTheNextInventorySlotAndIntoTheSave()
    {
        StartHome();
        // Seeds slot 0 with item 9, so a dropped item must land in slot 1 and follow item 9 in
        // saved order.
        Save.itemInventory.Add(new InventoryItem(Loot.LootType.EnhancementCard, 9));

        InventoryItem item = LootManager.singleton.GetDroppedLoot();
        Assert.Equal(1, item.inventorySlot);
        Assert.Contains(item.itemID, new[] { 1, 2 });
        Assert.Equal(new[] { 9, item.itemID }, SavedInventory.Select(i => i.itemID));

        // A second drop lands in slot 2, which shows that slots keep counting up from the
        // inventory size.
        LootManager.singleton.DropLoot();
        Assert.Equal(new[] { 0, 1, 2 }, SavedInventory.Select(i => i.inventorySlot));
    }

    [Fact]
    public void RandomLootIsDrawnByWeightFromTheFirstWorldsOnly()
    {
        LootTable table = BuildTable(World(0, 6, 3, 1), World(1, 10, 10, 10));
        // Lets the table's Start run; before it, entries still carry the Gold type from World.
        UnityHost.RunFrame();

        // Weights 6:3:1 out of 10 give expected counts of 300, 150 and 50 in 500 draws, and the
        // ranges allow sampling noise. With count 1 only world 0 can be drawn, so world 1's
        // heavier weights never appear.
        List<string> firstWorld = Enumerable.Range(0, 500).Select(i => table.DropRandomLoot(1).name).ToList();
        Assert.InRange(firstWorld.Count(n => n == "S0"), 270, 330);
        Assert.InRange(firstWorld.Count(n => n == "M0"), 125, 175);
        Assert.InRange(firstWorld.Count(n => n == "E0"), 35, 65);
        // With count 2, world 1 joins the pool with 30 of the 40 total weight, so 50 draws all but
        // surely include a name ending in "1".
        Assert.Contains(Enumerable.Range(0, 50).Select(i => table.DropRandomLoot(2).name), n => n.EndsWith("1"));
    }

    [Fact]
    public void LootListsHoldTheirWorldsEntriesWithAmountOne()
    {
        LootTable table = BuildTable(World(0, 1, 1, 1), World(1, 1, 1, 1));
        UnityHost.RunFrame();

        // Plain lists take a count of worlds from the first, so 2 covers worlds 0 and 1.
        Holds(table.GetLootList(1), "E0", "M0", "S0");
        Holds(table.GetSLootList(2), "S0", "S1");
        Holds(table.GetMLootList(2), "M0", "M1");
        Holds(table.GetELootList(1), "E0");
        // W-prefixed lists take one world by zero-based index instead of a count.
        Holds(table.GetWSLootList(1), "S1");
        Holds(table.GetWMLootList(0), "M0");
        Holds(table.GetWELootList(1), "E1");
    }

    [Fact]
    public void ItemManagerFindsSubCardsByIdAndSharesTheSavedInventory()
    {
        StartHome();

        Assert.Equal("Power Card", ItemManager.singleton.GetSubCard(1).name);
        // Same-instance check, so items added through ItemManager appear in the save's list too.
        Assert.Same(Save.itemInventory, ItemManager.singleton.itemInventory);
    }

    [Fact]
    public void ZeroWeightsAreNeverPickedAndAZeroTotalDropsNothing()
    {
        StartHome();
        // The first entry's weight is never set, so only item 2 can be drawn.
        LootManager.singleton.lootList = new List<LootItem> { new LootItem { itemID = 1 }, new LootItem { itemID = 2, weight = 1 } };
        Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(2, LootManager.singleton.GetDroppedLoot().itemID));
        LootTable table = BuildTable(World(0, 0, 1, 0));
        UnityHost.RunFrame();
        Assert.All(Enumerable.Range(0, 20), i => Assert.Equal("M0", table.DropRandomLoot(1).name));

        // Both weights are now zero, so both totals are zero and both draw methods must return
        // null.
        LootManager.singleton.lootList[1].weight = 0;
        table.worldList[0].minionCardLoot[0].dropWeight = 0;
        Assert.Null(LootManager.singleton.GetDroppedLoot());
        // The 20 draws above each added one item. The count staying at 20, both in memory and in
        // the save, shows that neither the null draw nor DropLoot added anything.
        LootManager.singleton.DropLoot();
        Assert.Null(table.DropRandomLoot(1));
        Assert.Equal(20, Save.itemInventory.Count);
        Assert.Equal(20, SavedInventory.Count);
    }

    [Fact]
    public void TableStartSetsEachEntrysTypeFromItsArray()
    {
        // The second world has no summoner entries, and every entry is given a wrong type that
        // Start must overwrite.
        LootTable table = BuildTable(World(0, 1, 1, 1), new WorldLootList
        {
            summonerCardLoot = new Loot[0],
            minionCardLoot = new[] { new Loot { type = Loot.LootType.Gold }, new Loot { type = Loot.LootType.Soul } },
            enhancementCardLoot = new[] { new Loot { type = Loot.LootType.MinionCard } },
        });
        // A wrong type set after building shows that Start overwrites whatever type an entry
        // holds.
        table.worldList[0].summonerCardLoot[0].type = Loot.LootType.EnhancementCard;
        UnityHost.RunFrame();

        Assert.Equal(Loot.LootType.summonerCard, table.worldList[0].summonerCardLoot[0].type);
        Assert.All(table.worldList[1].minionCardLoot, l => Assert.Equal(Loot.LootType.MinionCard, l.type));
        Assert.Equal(Loot.LootType.EnhancementCard, table.worldList[1].enhancementCardLoot[0].type);
        // The standalone gold and soul entries are also typed by Start.
        Assert.Equal(Loot.LootType.Gold, table.gold.type);
        Assert.Equal(Loot.LootType.Soul, table.soul.type);
    }

    private static LootTable BuildTable(params WorldLootList[] worlds)
    {
        // Arguments alternate field name and value to fill the component's fields.
        return SceneBuilder.Add<LootTable>("LootTable", "gold", new Loot(), "soul", new Loot(), "worldList", worlds,
            "worldBonusList", new LootTable.WorldBonusLootHolder[0]);
    }

    // One entry of each kind ("S0", "M0", "E0" in world 0) with these weights, amount 5, all typed Gold until Start.
    private static WorldLootList World(int world, int summoner, int minion, int enhancement)
    {
        return new WorldLootList
        {
            summonerCardLoot = new[] { new Loot("S" + world, null, Loot.LootType.Gold, 0, 0, 0, 5, summoner) },
            minionCardLoot = new[] { new Loot("M" + world, null, Loot.LootType.Gold, 0, 0, 0, 5, minion) },
            enhancementCardLoot = new[] { new Loot("E" + world, null, Loot.LootType.Gold, 0, 0, 0, 5, enhancement) },
        };
    }

    private static void Holds(List<Loot> list, params string[] names)
    {
        // Names are sorted before comparing, so list order does not matter; callers pass them
        // already sorted.
        Assert.Equal(names, list.Select(l => l.name).OrderBy(n => n));
        Assert.All(list, l => Assert.Equal(1, l.amount));
        // Restores amount 5 after checking, so a later list sharing these Loot objects only passes
        // if its own call sets amount to 1 again.
        list.ForEach(l => l.amount = 5);
    }
}
