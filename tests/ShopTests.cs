/*
 * Checks ShopManager purchases. A diamond purchase waits for confirmation, then deducts the cost,
 * shows a floating cost text, grants rewards and saves. Store purchases through StoreStandIn pay
 * out only when it is set to pay. Shop buttons and cost labels change state exactly when gold or
 * diamonds reach the cost. Shown<T> reads the texts of the pool objects that are showing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void ChestAndGoldBoughtWithDiamondsAfterConfirmationSpendShowAndSave()
    {
        StartHome(diamond: 100);
        ShopManager shop = ShopManager.singleton;

        shop.BtnBuyChest2();
        // Buying only asks for confirmation; the diamonds stay untouched until the confirm button
        // is pressed.
        Assert.Equal(100, Save.totalDiamond);
        shop.BtnConfirmTransaction();
        Assert.Equal("80", HomeDisplayUI.Singleton.diamondValue.text);
        Assert.Contains("-20", Shown<TextPoolObject>());
        Summoner aria = SummonerManager.singleton.summonerList[0];
        bool borinUnlocked = SummonerManager.singleton.summonerList[1].unlocked;
        // The chest's two rewards may unlock the second summoner, add minion pieces, or add
        // inventory items. The sum counts them wherever they landed.
        Assert.Equal(2, (borinUnlocked ? 1 : 0) + aria.minion[0].totalPieces + Save.itemInventory.Count);
        Assert.Equal(borinUnlocked, Saved().summonerData[1].unlocked);
        Assert.Equal(Save.itemInventory.Count, Saved().itemInventory.Count);

        shop.BtnBuyGold1();
        shop.BtnConfirmTransaction();
        // 80 diamonds minus 8 for the gold pack leaves 72.
        Assert.Equal((72, 1000), (Saved().totalDiamond, Saved().totalGold));
        Assert.Contains("+1000", Shown<RewardObject>());
        // The gold label lags behind the save and reaches 1000 only after about a second.
        Assert.Equal("0", HomeDisplayUI.Singleton.goldValue.text);
        UnityHost.RunSeconds(1.1f);
        Assert.Equal("1000", HomeDisplayUI.Singleton.goldValue.text);
    }

    [Fact]
    public void WorldChestGivesOneCardOfEachKindFromItsWorld()
    {
        StartHome(diamond: 100);

        ShopManager.singleton.BtnBuyWorldChest1();
        ShopManager.singleton.BtnConfirmTransaction();

        // 100 minus the world chest's 30 leaves 70.
        Assert.Equal(70, Saved().totalDiamond);
        Assert.True(SummonerManager.singleton.summonerList[1].unlocked && Saved().summonerData[1].unlocked);
        Assert.Equal(1, SummonerManager.singleton.summonerList[0].minion[0].totalPieces);
        Assert.Equal(1, Saved().itemInventory.Single().itemID);
    }

    [Fact]
    public void StoreDiamondsComeOnlyWhenPaidAndRestoreOnlyLogsOnThisPlatform()
    {
        StartHome();
        ShopManager.singleton.BtnBuyDiamond1();
        Assert.Equal(0, Save.totalDiamond);

        StoreStandIn.paysPurchases = true;
        ShopManager.singleton.BtnBuyDiamond1();
        Assert.Equal(10, Saved().totalDiamond);

        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Captures console output to read the restore log, and puts the old writer back before
        // asserting.
        Console.SetOut(log);
        ShopManager.singleton.RestorePurchases();
        Console.SetOut(console);
        Assert.Contains("Not supported on this platform", log.ToString());
        Assert.Equal(10, Save.totalDiamond);
    }

    [Fact]
    public void DiamondPriceInRinggitShowsTheRmPrefix()
    {
        // The price is set before StartHome, so the shop reads it when it starts up.
        StoreStandIn.SetPrice(ShopManager.product_Diamond1, 4.90m, "MYR");

        StartHome();

        Assert.Equal("RM 4.90", Get<Text>(ShopManager.singleton, "diamond1Text").text);
    }

    [Fact]
    public void ShopButtonsBecomeAffordableExactlyAtTheirCost()
    {
        // Each balance is one below a cost: 999 gold and 29 diamonds. Adding 1 to each reaches
        // 1000 and 30.
        StartHome(gold: 999, diamond: 29);
        ShopManager shop = ShopManager.singleton;
        Assert.False(Get<Button>(shop, "worldChest1Button").interactable || Get<Button>(shop, "soul1Button").interactable);
        Assert.Equal(Color.red, Get<Text>(shop, "worldChest1Cost").color);
        Assert.Equal(Color.red, Get<Text>(shop, "soul1Cost").color);

        HomeDisplayUI.Singleton.UpdateDiamond(1);
        HomeDisplayUI.Singleton.UpdateGold(1);
        // The checks are called again after the balances change; the test does not rely on the
        // buttons refreshing on their own.
        shop.CheckEnoughDiamond();
        shop.CheckEnoughGold();

        Assert.True(Get<Button>(shop, "worldChest1Button").interactable && Get<Button>(shop, "soul1Button").interactable);
        Assert.Equal(Color.white, Get<Text>(shop, "worldChest1Cost").color);
        Assert.Equal(Color.white, Get<Text>(shop, "soul1Cost").color);
        // chest3 stays disabled at 30 diamonds, so it costs more.
        Assert.False(Get<Button>(shop, "chest3Button").interactable);
    }

    // The texts of the pool objects of type T that are showing.
    private static string[] Shown<T>() where T : UIPoolObject
    {
        // Each matching object must also carry a Text component.
        return UnityHost.sceneObjects.Where(o => o.activeSelf && o.GetComponent<T>() != null)
            .Select(o => o.GetComponent<Text>().text).ToArray();
    }
}
