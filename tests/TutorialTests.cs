/*
 * Checks the two home tutorials. The first shows its arrows in turn, one after each dialogue, then
 * loads the tutorial battle after a delay. The second selects the chosen summoner, grants its
 * rewards, limits the minion dialogue to one showing, and ends by saving, reporting an achievement
 * and returning home. Helpers build the scene and press a button and then read the dialogue it
 * starts.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void FirstHomeTutorialShowsEachArrowInTurnAndLoadsTheTutorialBattle()
    {
        HomeTutorialManager tutorial = BuildHomeTutorial();
        // Waits past the opening delay so the first dialogue is running before it is finished.
        UnityHost.RunSeconds(1.2f);

        FinishDialogue();
        Assert.True(Active(tutorial, "battleIndicator"));
        ReadNext(tutorial.BtnShowWorldIndicator);
        Assert.True(Active(tutorial, "worldIndicator"));
        ReadNext(tutorial.BtnShowStageIndicator);
        Assert.True(Active(tutorial, "stageIndicator"));
        ReadNext(tutorial.BtnShowStartIndicator);
        Assert.True(Active(tutorial, "startIndicator"));

        // The analytics event is logged at once, while the scene changes between 2.9 and 3.1
        // seconds later.
        tutorial.BtnLoadBattleScene();
        Assert.Contains("Tutorial_Home", AnalyticsEvent.levelsCompleted);
        UnityHost.RunSeconds(2.9f);
        Assert.Equal("Tutorial_Home", SceneManager.GetActiveScene().name);
        UnityHost.RunSeconds(0.2f);
        Assert.Equal("Tutorial_Battle", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DialogueEndHandlerRemovesItselfSoALaterEndingDoesNotShowItsArrowAgain()
    {
        HomeTutorialManager tutorial = BuildHomeTutorial();
        UnityHost.RunSeconds(1.2f);
        FinishDialogue();
        // The battle arrow is hidden by hand. If its handler were still attached, the next
        // dialogue ending would show it again.
        Get<GameObject>(tutorial, "battleIndicator").SetActive(false);

        ReadNext(tutorial.BtnShowWorldIndicator);

        Assert.True(Active(tutorial, "worldIndicator"));
        Assert.False(Active(tutorial, "battleIndicator"));
    }

    [Fact]
    public void SecondHomeTutorialSelectsTheChosenSummonerAndEndsBackHome()
    {
        Home2TutorialManager tutorial = BuildHome2Tutorial();
        // At 1.4 seconds the summoner texts are filled in but the panel is still hidden; it
        // appears by 1.6 seconds.
        UnityHost.RunSeconds(1.4f);
        Assert.Equal("Aria", Get<Text>(tutorial, "summonerName").text);
        Assert.Equal("Calls the wind.", Get<Text>(tutorial, "summonerDescription").text);
        Assert.False(Active(tutorial, "summonerSelectionPanel"));
        UnityHost.RunSeconds(0.2f);
        Assert.True(Active(tutorial, "summonerSelectionPanel"));

        tutorial.BtnViewSummoner(1);
        tutorial.BtnSelectSummoner();
        Summoner borin = SummonerManager.singleton.summonerList[1];
        Assert.True(borin.unlocked && Save.summonerData[1].unlocked);
        // Selecting gives the chosen summoner two pieces of its first minion.
        Assert.Equal(2, borin.minion[0].totalPieces);
        Assert.Same(borin, SummonerManager.singleton.selectedSummoner);
        // Only the chosen summoner's button stays enabled.
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(Get<Button[]>(tutorial, "summonerButton"), b => b.interactable));

        // The first minion view hides the minion arrow; a second view does not start its dialogue again.
        tutorial.BtnEnableMinionIndicator();
        ViewMinionDetailButton viewMinion = Find<ViewMinionDetailButton>();
        viewMinion.ViewMinionDetail();
        Assert.False(Active(tutorial, "minionIndicator"));
        UnityHost.RunSeconds(0.3f);
        FinishDialogue();
        viewMinion.ViewMinionDetail();
        UnityHost.RunSeconds(0.3f);
        Assert.False(Active(DialogueManager.instance, "dialogueBox"));

        // Signs in before ending so the achievement report reaches Social.progress.
        HomeDisplayUI.Singleton.BtnSignIn();
        tutorial.EndTutorial();
        Assert.False(Saved().firstTime);
        Assert.Equal(100.0, Social.progress["Journey Begin!"]);
        // The tutorial object is destroyed between 2.5 and 2.7 seconds. Unity's overloaded ==
        // reports a destroyed object as null.
        UnityHost.RunSeconds(2.5f);
        Assert.True(tutorial != null);
        UnityHost.RunSeconds(0.2f);
        Assert.True(tutorial == null);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TutorialRewardsComeFromTheChosenSummonerAndThenTheChest()
    {
        Home2TutorialManager tutorial = BuildHome2Tutorial();
        UnityHost.RunSeconds(2);
        tutorial.BtnViewSummoner(2);
        tutorial.BtnSelectSummoner();
        GameObject chest = RewardManager.singleton.gameObject;

        tutorial.BtnEnableGoldRewardIndicator();
        UnityHost.RunSeconds(0.8f);
        UnityHost.Click(chest);
        // The chest gives nothing until a summoner reward has been taken.
        Assert.Equal(0, Save.totalGold);
        // Index 2 matches the summoner viewed and selected above.
        UnityHost.Click(Get<RewardObjectBehaviour[]>(tutorial, "summoner")[2].gameObject);
        Assert.Equal("100", HomeDisplayUI.Singleton.goldValue.text);
        UnityHost.RunSeconds(0.6f);
        Assert.Equal("Tutorial 24 a", Get<Text>(DialogueManager.instance, "dialogueText").text);

        UnityHost.RunSeconds(0.3f);
        UnityHost.Click(chest);
        // The chest adds 300 gold on top of the 100, plus soul and diamonds.
        Assert.Equal(new[] { 400, 20, 40 }, new[] { Save.totalGold, Save.totalSoul, Save.totalDiamond });
        Assert.False(Active(tutorial, "chestIndicator"));
        UnityHost.RunSeconds(0.9f);
        Assert.True(Active(tutorial, "shopIndicator"));
    }

    private static HomeTutorialManager BuildHomeTutorial()
    {
        SceneManager.LoadScene("Tutorial_Home");
        SceneBuilder.Add<SceneLoader>("SceneLoader");
        Dialogues("Tutorial 1", "Tutorial 2", "Tutorial 3", "Tutorial 4");
        // The arrows start hidden, so each Active check proves the tutorial turned them on.
        return SceneBuilder.Add<HomeTutorialManager>("HomeTutorialManager",
            "battleIndicator", SceneBuilder.Hidden("Battle Arrow"), "worldIndicator", SceneBuilder.Hidden("World Arrow"),
            "stageIndicator", SceneBuilder.Hidden("Stage Arrow"), "startIndicator", SceneBuilder.Hidden("Start Arrow"));
    }

    // Presses a tutorial button and reads the dialogue it starts to its end.
    private static void ReadNext(System.Action press)
    {
        press();
        // The wait lets the pressed button's dialogue start before it is finished.
        UnityHost.RunSeconds(0.6f);
        FinishDialogue();
    }

    private static bool Active(object target, string field)
    {
        return Get<GameObject>(target, field).activeSelf;
    }
}
