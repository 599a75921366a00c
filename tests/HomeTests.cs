using System.IO;
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
    [Fact]
    public void CountersShowTheSavedTotalsAndFollowUpdates()
    {
        StartHome(gold: 1200, soul: 30, diamond: 45);

        HomeDisplayUI home = HomeDisplayUI.Singleton;
        Assert.Equal("1200", home.goldValue.text);
        Assert.Equal("30", home.soulValue.text);
        Assert.Equal("45", home.diamondValue.text);

        home.UpdateGold(-200);
        Assert.Equal("1000", home.goldValue.text);
        Assert.Equal(1000, Save.totalGold);
    }
}
