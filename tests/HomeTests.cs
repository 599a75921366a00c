/*
 * Starts the Home scene from a written save and checks the home screen against it: currency
 * counters, the sound toggle, sign-in, quit, the minion and skill detail panels, level loading,
 * and whether saved changes come back after the host is reset. StartHome writes the save file
 * before building the scene and runs one second of frames, so each check sees the scene after its
 * start-up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
    [Fact]
    public void CountersShowTheSavedTotalsAndFollowUpdates()
    {
        // The counters show the totals read from the save file.
        StartHome(gold: 1200, soul: 30, diamond: 45);

        HomeDisplayUI home = HomeDisplayUI.Singleton;
        Assert.Equal("1200", home.goldValue.text);
        Assert.Equal("30", home.soulValue.text);
        Assert.Equal("45", home.diamondValue.text);

        // UpdateGold adds a signed amount: 1200 − 200 = 1000, in both the label and the save.
        home.UpdateGold(-200);
        Assert.Equal("1000", home.goldValue.text);
        Assert.Equal(1000, Save.totalGold);
    }

    [Fact]
    public void SoundIsOnByDefaultAndTurningItOffHoldsAtTheNextStart()
    {
        StartHome();
        Assert.True(HomeDisplayUI.Singleton.enableSound.gameObject.activeSelf);
        // A fresh start stores enableSound as 1 in PlayerPrefs.
        Assert.Equal(1, PlayerPrefs.GetInt("enableSound"));

        HomeDisplayUI.Singleton.BtnEnableSound(false);
        Assert.Equal(0f, AudioListener.volume);

        // The reset clears the scene, but the sound choice must hold, so the next start is muted
        // again and shows the disable button.
        UnityHost.Reset();
        StartHome();
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(HomeDisplayUI.Singleton.disableSound.gameObject.activeSelf);
    }

    [Fact]
    public void SignedInPlayerFindsTheSignInButtonDisabledAtTheNextStart()
    {
        StartHome();
        Assert.True(HomeDisplayUI.Singleton.signInButton.interactable);

        HomeDisplayUI.Singleton.BtnSignIn();
        Assert.True(TSGameServiceManager.singleton.playerConnected);

        // The home is rebuilt without a reset, so the connected service stays and the button
        // starts disabled.
        HomeScene.Build();
        UnityHost.RunSeconds(1);
        Assert.False(HomeDisplayUI.Singleton.signInButton.interactable);
    }

    [Fact]
    public void QuitButtonAsksTheHostToQuit()
    {
        StartHome();

        HomeDisplayUI.Singleton.BtnQuitApplication();

        Assert.True(UnityHost.quitRequested);
    }

    [Fact]
    public void MinionDetailShowsTheSelectedSummonersMinionAndEscapeClosesIt()
    {
        // Summoner 1's minion is the Golem, with no pieces in an empty save.
        StartHome(selectedSummoner: 1);
        ViewMinionDetailButton view = Find<ViewMinionDetailButton>();

        view.ViewMinionDetail();
        Assert.True(view.minionDetailPanel.activeSelf);
        Assert.Equal("Golem", Get<Text>(SummonerUIManager.singleton, "minionName").text);
        Assert.Equal("0", Get<Text>(SummonerUIManager.singleton, "minionPieces").text);

        UnityHost.PressKey(KeyCode.Escape);
        Assert.False(view.minionDetailPanel.activeSelf);
    }

    [Fact]
    public void SkillDetailShowsTheSelectedSummonersSkillAndEscapeClosesIt()
    {
        // Summoner 2's skill is Blaze.
        StartHome(selectedSummoner: 2);
        ViewSkillDetailButton view = Find<ViewSkillDetailButton>();

        view.ViewSkillDetail();
        Assert.True(view.skillDetailPanel.activeSelf);
        Assert.Equal("Blaze", Get<Text>(SkillUiManager.instance, "skillName").text);
        Assert.Equal("Blaze strikes every foe.", Get<Text>(SkillUiManager.instance, "skillDescription").text);

        UnityHost.PressKey(KeyCode.Escape);
        Assert.False(view.skillDetailPanel.activeSelf);
    }

    [Fact]
    public void LevelSelectLoadsItsSceneAfterTheTransitionAndTestSceneLoadsAtOnce()
    {
        StartHome();
        LoadLevel level = Find<LoadLevel>();

        // The transition shows first, and the scene loads between 2.4 s and 2.6 s.
        level.currentSelectLevelNum("Stage 1-1");
        Assert.True(level.transition.activeSelf);
        UnityHost.RunSeconds(2.4f);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        UnityHost.RunSeconds(0.2f);
        Assert.Equal("Stage 1-1", SceneManager.GetActiveScene().name);

        // LoadTestScene needs a SceneLoader in the scene and loads its scene within the same call.
        SceneBuilder.Add<SceneLoader>("SceneLoader");
        SceneBuilder.Add<LoadTestScene>("LoadTestScene").LoadScene("Test");
        Assert.Equal("Test", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SavedTotalsSelectionAndUnlocksHoldAfterAReload()
    {
        StartHome();
        // From a save of 0 gold, adding 700 gives 700.
        HomeDisplayUI.Singleton.UpdateGold(700);
        Save.selectedSummoner = 2;
        Save.summonerData[2].unlocked = true;
        // Writes the save file, which the rebuild after the reset reads back. Summoner 1 was not
        // unlocked, so it stays locked.
        SaveDataManager.singleton.SaveFile();

        UnityHost.Reset();
        HomeScene.Build();
        UnityHost.RunSeconds(1);

        Assert.Equal("700", HomeDisplayUI.Singleton.goldValue.text);
        Assert.Equal("Cinder", SummonerManager.singleton.selectedSummoner.name);
        Assert.True(SummonerManager.singleton.summonerList[2].unlocked);
        Assert.False(SummonerManager.singleton.summonerList[1].unlocked);
    }
}
