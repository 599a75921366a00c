using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BattleTests : GameTest
{
    /// <summary>
    /// Name of the active scene, read after each step to see whether a load has happened yet.
    /// </summary>
    private static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Joins the minute and second labels into one string, so "01:05" is the 1 min 5 s timer that
    /// BuildBattle sets.
    /// </summary>
    private static string Clock => InGameTime.instance.MinuteLabel.text + InGameTime.instance.SecondLabel.text;

    [Fact]
    public void TimerWaitsForTheStartAndTutorialCountsDownTakesBonusTimeAndLosesAtZero()
    {
        // In the tutorial battle the clock must still show its full 1 min 5 s after 2 s of frames.
        BuildBattle(true);
        UnityHost.RunSeconds(2);
        Assert.Equal("01:05", Clock);

        UIController ui = BuildBattle(false);
        // With GameStarter disabled the battle has not begun, so the clock must also hold at
        // 01:05.
        GameStarter.singleton.enabled = false;
        UnityHost.RunSeconds(2);
        Assert.Equal("01:05", Clock);

        // A 10 s bonus while waiting gives 65 + 10 = 75 s, shown as 01:15, and sets the bonus
        // text.
        InGameTime.instance.CheckTimerDisplay(10);
        Assert.Equal("01:15", Clock);
        Assert.Equal("Bonus 10 Sec", InGameTime.instance.TimePlusText.text);

        // Enabling GameStarter starts the count, so 2 s later 75 − 2 = 73 s shows as 01:13.
        GameStarter.singleton.enabled = true;
        UnityHost.RunSeconds(2);
        Assert.Equal("01:13", Clock);

        // 74 s covers the 73 s left with a margin. At zero the lose panel opens, and useTime is
        // the 75 s counted, 2 + 73.
        UnityHost.RunSeconds(74);
        Assert.Equal("00:00", Clock);
        Assert.True(ui.LosePanel.activeSelf);
        Assert.InRange(EndGameDetails.instance.useTime, 74.9f, 75.1f);
    }

    [Fact]
    public void WinKeepsTheHealthRateShowsTheWinPanelAndLoadsWinAfterTheTransition()
    {
        UIController ui = BuildBattle(false);
        UnityHost.RunFrame();

        // hpRate 0.8 is the player's 80 health over the maximum of 100 that BuildBattle sets.
        ui.CheckWin();
        Assert.Equal(0.8f, EndGameDetails.instance.hpRate);
        Assert.True(ui.WinPanel.activeSelf);
        Assert.True(SelectedStage.instance.wonStage);
        // The win scene loads between 6.1 s and 6.3 s after CheckWin, and the stage stays active
        // until then.
        UnityHost.RunSeconds(6.1f);
        Assert.Equal("Stage 1-1", Scene);
        UnityHost.RunSeconds(0.2f);
        Assert.Equal("Win", Scene);
    }

    [Fact]
    public void LoseKeepsTheBossImageShowsTheLosePanelAndLoadsLoseAfterTheTransition()
    {
        UIController ui = BuildBattle(false);
        UnityHost.RunFrame();

        ui.CheckLose();
        Assert.Same(ui.BossPic.sprite, EndGameDetails.instance.BossImage);
        Assert.True(ui.LosePanel.activeSelf);
        // The lose load comes later than the win load: the stage is still active at 6.3 s and Lose
        // is active by 6.5 s.
        UnityHost.RunSeconds(6.3f);
        Assert.Equal("Stage 1-1", Scene);
        UnityHost.RunSeconds(0.2f);
        Assert.Equal("Lose", Scene);
    }

    [Fact]
    public void TutorialWinStartsItsDialogueReportsTheBattleAndLoadsTutorialWin()
    {
        UIController ui = BuildBattle(true);
        UnityHost.RunFrame();

        // The tutorial win opens the dialogue box at the first sentence of "Tutorial 15", which
        // Dialogues builds as the name plus " a".
        ui.CheckWin();
        Assert.True(Get<GameObject>(DialogueManager.instance, "dialogueBox").activeSelf);
        Assert.Equal("Tutorial 15 a", Get<Text>(DialogueManager.instance, "dialogueText").text);
        Assert.Equal(new[] { "Tutorial_Battle" }, AnalyticsEvent.levelsCompleted);
        UnityHost.RunSeconds(6.5f);
        Assert.Equal("Tutorial_Win", Scene);
    }

    [Fact]
    public void PauseFreezesTheTimerResumeRestartsItRetryReloadsAndQuitGoesHome()
    {
        UIController ui = BuildBattle(false);
        UnityHost.RunSeconds(1.5f);
        // 1.5 s of play leaves 63.5 s, shown as 01:03. The 5 s run while paused must not change
        // it.
        ui.pausebtn();
        UnityHost.RunSeconds(5);
        Assert.True(ui.pauseMenu.activeSelf);
        Assert.Equal("01:03", Clock);

        ui.resumeBtn();
        Assert.False(ui.pauseMenu.activeSelf);
        // Resume sets the time scale to 1.1 rather than 1, and the retry timing below has to allow
        // for that.
        Assert.Equal(1.1f, Time.timeScale);

        // 2.5 s of play at 1.1 speed is about 2.27 s.
        ui.retryBtn();
        UnityHost.RunSeconds(2.2f);
        // Unity-style == reports a destroyed object as null. The controller is still alive at 2.2
        // s and is gone by 2.3 s, when the stage has reloaded.
        Assert.False(ui == null);
        UnityHost.RunSeconds(0.1f);
        Assert.True(ui == null);
        Assert.Equal("Stage 1-1", Scene);

        // The quit button is pressed on a freshly built battle and goes Home within 2.3 s.
        BuildBattle(false).quitBtn();
        UnityHost.RunSeconds(2.3f);
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void LandEasesTowardTheStagePositionAndStopsWithinOneUnit()
    {
        UIController ui = BuildBattle(false);
        // Sends the land toward stage 1's position, which is moved to (300, −200) so that the move
        // can be measured.
        ui.StageCur = 1;
        ui.LandMovePosition[1].anchoredPosition = new Vector2(300, -200);
        ui.moveLand = true;

        UnityHost.RunFrame();
        // After one frame x must lie between 1 and 299, so the land has moved only partway rather
        // than jumping.
        Assert.InRange(ui.LandHolder.anchoredPosition.x, 1f, 299f);
        UnityHost.RunSeconds(5);
        Assert.False(ui.moveLand);
        // The Vector2 values convert to Vector3 with z set to 0. The move stops within one unit of
        // the target and clears moveLand.
        Assert.InRange(Vector3.Distance(ui.LandHolder.anchoredPosition, new Vector2(300, -200)), 0f, 1f);
    }

    [Fact]
    public void LoseScreenShowsTheBossSpeechDeselectsTheSubSummonerAndRetriesOrReturns()
    {
        // World 1 and stage 0 select the second holder's only entry, so the speech is one of its
        // two lines.
        LoseMenuController menu = BuildLoseScreen();
        UnityHost.RunFrame();
        Assert.Equal("Golem", Get<Image>(menu, "bossPotrait").sprite.name);
        Assert.Contains(Get<Text>(menu, "bossSpeechText").text, new[] { "Again?", "Too slow." });
        // The sub summoner that BuildLoseScreen selected must be cleared on start.
        Assert.Null(SummonerManager.singleton.selectedSubSummoner);

        menu.retryBtn();
        // Retry loads SelectedStage's scene, Stage 2-1, between 2.4 s and 2.6 s.
        UnityHost.RunSeconds(2.4f);
        Assert.Equal("Lose", Scene);
        UnityHost.RunSeconds(0.2f);
        Assert.Equal("Stage 2-1", Scene);

        BuildLoseScreen().returnBtn();
        UnityHost.RunSeconds(2.6f);
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void ManaStarFliesToThePlayerWhateverItsRotationRestoresItsManaUpToTheMaximumAndGoesInactive()
    {
        BuildBattle(false);
        ManaStarBehaviour star = SceneBuilder.Add<ManaStarBehaviour>("Mana Star");
        // The trigger collider lets the star meet the player's collider when it arrives.
        star.gameObject.AddComponent<Collider>().isTrigger = true;
        star.gameObject.SetActive(false);
        // The 90° turn about z checks that the flight does not depend on which way the star faces.
        star.transform.rotation = Quaternion.Euler(0, 0, 90);
        star.manaDrop = 5;
        UnityHost.RunFrame();

        // From (4, 3, 0) the star is 5 units from the player at the origin. Within 1 s it must
        // arrive and add its 5 mana: 2 + 5 = 7.
        star.Activate(new Vector3(4, 3, 0));
        UnityHost.RunSeconds(1);
        Assert.False(star.gameObject.activeSelf);
        Assert.Equal(7, PlayerStat.instance.mana);

        star.Activate(new Vector3(-4, 3, 0));
        UnityHost.RunSeconds(1);
        // 7 + 5 = 12 is capped at the maximum of 10.
        Assert.Equal(10, PlayerStat.instance.mana);
    }

    [Fact]
    public void BossAndMinionHitsShowTheirDamageWhereTheyStandOthersShowNothing()
    {
        bl_HUDText root = SceneBuilder.Add<bl_HUDText>("HUDRoot");
        // Fields are set by name and value pairs: the boss has BossType set to true and shows
        // "-25".
        HUDCall boss = SceneBuilder.Add<HUDCall>("Boss", "HUDRoot", root, "BossType", true, "DamageShow", "-25");
        boss.transform.position = new Vector3(2, 3, 0);

        boss.CallDamageHUd();
        SceneBuilder.Add<HUDCall>("Minion", "HUDRoot", root, "MinionType", true, "DamageShow", "-7").CallDamageHUd();
        // The rock sets neither type flag, so its call adds no text.
        SceneBuilder.Add<HUDCall>("Rock", "HUDRoot", root, "DamageShow", "-1").CallDamageHUd();

        Assert.Equal(new[] { "-25", "-7" }, root.texts.ConvertAll(t => t.text));
        // bl_HUDText places each text at its target's position, here the boss's (2, 3, 0).
        Assert.Equal(new Vector3(2, 3, 0), root.texts[0].transform.position);
    }

    [Fact]
    public void FloatingTextsTakePoolTextsAtTheCanvasPositionWithValueColourAndSound()
    {
        StartHome();
        UIPool pool = UIPoolManager.singleton.GetPool("Text");
        // The offset of 40 is added to the y of texts placed from a world position.
        pool.yPosOffset = 40;
        UIPoolObject[] texts = Get<UIPoolObject[]>(pool, "poolObjects");
        AudioClip coin = new AudioClip();
        AudioClip gem = new AudioClip();

        // (40/9, 2.5) is viewport (0.75, 0.75) to the home camera: canvas (480, 270).
        UIElementSpawner.singleton.SpawnText(new Vector3(40f / 9, 2.5f, 0), "+5", Color.red);
        // The Vector2 overload takes the canvas position as it is, with no offset, so the text
        // sits at (100, 200).
        UIElementSpawner.singleton.SpawnText(new Vector2(100, 200), "-3", Color.white);
        // (0, −2.5) maps to canvas (0, −270) by the same scale, so with the offset the text shows
        // at −230. The coin clip plays on the pool's AudioSource.
        UIElementSpawner.singleton.SpawnTextWithSound(new Vector3(0, -2.5f, 0), "+8", Color.grey, coin);
        ShowsText(texts[0], 480, 310, "+5", Color.red);
        ShowsText(texts[1], 100, 200, "-3", Color.white);
        ShowsText(texts[2], 0, -230, "+8", Color.grey);
        Assert.Same(coin, pool.GetComponent<AudioSource>().lastPlayed);

        // All three are showing: the first is taken again.
        UIElementSpawner.singleton.SpawnTextWithSound(new Vector3(0, -2.5f, 0), 20, "+2", Color.white, gem);
        // The extra 20 adds to the pool's 40: −270 + 60 = −210.
        ShowsText(texts[0], 0, -210, "+2", Color.white);
        Assert.Same(gem, pool.GetComponent<AudioSource>().lastPlayed);
    }

    /// <summary>
    /// Checks one pooled text: active, at (x, y) to two decimal places, and with this value and
    /// colour.
    /// </summary>
    private static void ShowsText(UIPoolObject text, float x, float y, string value, Color color)
    {
        Vector2 at = text.GetComponent<RectTransform>().anchoredPosition;
        Assert.True(text.gameObject.activeSelf);
        Assert.Equal(x, at.x, 2);
        Assert.Equal(y, at.y, 2);
        Assert.Equal(value, text.GetComponent<Text>().text);
        Assert.Equal(color, text.GetComponent<Text>().color);
    }

    /// <summary>
    /// Loads Lose with two summoners, the second selected as sub summoner. Stage 0 of world 1 has a
    /// Golem portrait and Stage 2-1 as its scene, and information holds one speech set per world.
    /// </summary>
    private static LoseMenuController BuildLoseScreen()
    {
        SceneManager.LoadScene("Lose");
        SceneBuilder.Add<SaveDataManager>("SaveDataManager");
        SummonerManager summoners = SceneBuilder.Add<SummonerManager>("SummonerManager",
            "summonerList", new List<Summoner> { new Summoner(), new Summoner() });
        summoners.selectedSubSummoner = summoners.summonerList[1];
        SceneBuilder.Add<SceneLoader>("SceneLoader");
        SceneBuilder.Add<SelectedStage>("SelectedStage", "selectedWorld", 1, "selectedStage", 0,
            "selectedBossPortrait", new Sprite { name = "Golem" }, "stageSceneName", "Stage 2-1");
        return SceneBuilder.Add<LoseMenuController>("LoseMenuController", "bossPotrait", SceneBuilder.Image("Boss Portrait"),
            "bossSpeechText", SceneBuilder.Text("Boss Speech"), "Transition", SceneBuilder.Hidden("Transition"), "HomeScene", "Home",
            "information", new[] { Speeches("Not yet."), Speeches("Again?", "Too slow.") });
    }

    /// <summary>
    /// Builds one holder with a single stage entry whose boss speech is the given lines.
    /// </summary>
    private static LoseMenuController.LoseSceneInformationHolder Speeches(params string[] speech)
    {
        return new LoseMenuController.LoseSceneInformationHolder
        {
            loseInformation = new[] { new LoseMenuController.LoseSceneInformation { bossSpeech = speech } },
        };
    }
}
