using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, a fresh save folder and a seeded Random; the scene
/// builders put the game's objects together as their scenes do.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        UnityHost.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
        UnityEngine.Random.InitState(7);
        // ShopManager keeps the store's controller in static fields across scenes.
        SetStatic(typeof(ShopManager), "m_StoreController", null);
        SetStatic(typeof(ShopManager), "m_StoreExtensionProvider", null);
    }

    public void Dispose()
    {
        UnityHost.Reset();
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected static T Get<T>(object target, string field)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (info != null)
            {
                return (T)info.GetValue(target);
            }
        }
        throw new ArgumentException(target.GetType().Name + " has no field " + field);
    }

    private static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    protected static SaveData Save => SaveDataManager.singleton.saveData;

    private static string SaveFile => Path.Combine(Application.persistentDataPath, "saveData.json");

    /// <summary>
    /// The save as it stands in its file.
    /// </summary>
    protected static SaveData Saved()
    {
        return JsonUtility.FromJson<SaveData>(File.ReadAllText(SaveFile));
    }

    /// <summary>
    /// The Home scene after its first second of frames, from a save with these totals and this
    /// selected summoner.
    /// </summary>
    protected static void StartHome(int gold = 0, int soul = 0, int diamond = 0, int selectedSummoner = 0)
    {
        File.WriteAllText(SaveFile, JsonUtility.ToJson(new SaveData
        {
            totalGold = gold, totalSoul = soul, totalDiamond = diamond, selectedSummoner = selectedSummoner,
        }));
        HomeScene.Build();
        UnityHost.RunSeconds(1);
    }

    /// <summary>
    /// A DialogueManager holding the named dialogues, two sentences each.
    /// </summary>
    protected static DialogueManager Dialogues(params string[] names)
    {
        Dialogue[] dialogues = Array.ConvertAll(names, name => new Dialogue { name = name, sentences = new[] { name + " a", name + " b" } });
        return SceneBuilder.Add<DialogueManager>("DialogueManager", "dialogues", dialogues,
            "dialogueBox", SceneBuilder.Hidden("Dialogue Box"), "dialogueText", SceneBuilder.Text("Dialogue Text"));
    }

    /// <summary>
    /// Reads the dialogue that is showing to its end, as the continue button would.
    /// </summary>
    protected static void FinishDialogue()
    {
        DialogueManager.instance.BtnContinue();
        DialogueManager.instance.BtnContinue();
    }

    /// <summary>
    /// The second home tutorial's scene: Home with its tutorial, the summoners' reward models
    /// (100 gold each) and the chest's reward of 300 gold, 20 soul and 40 diamonds.
    /// </summary>
    protected static Home2TutorialManager BuildHome2Tutorial()
    {
        HomeScene.Build();
        SummonerUIManager.singleton.isTutorial = true;
        Dialogues("Tutorial 17", "Tutorial 18", "Tutorial 20", "Tutorial 21", "Tutorial 22", "Tutorial 24",
            "Tutorial 25", "Tutorial 26", "Tutorial 27");
        RewardObjectBehaviour[] models = new RewardObjectBehaviour[3];
        for (int i = 0; i < 3; i++)
        {
            models[i] = SceneBuilder.Add<RewardObjectBehaviour>("Summoner Model " + i, "goldReward", 100);
            models[i].gameObject.AddComponent<Collider>().enabled = false;
            models[i].gameObject.SetActive(false);
        }
        return SceneBuilder.Add<Home2TutorialManager>("Home2TutorialManager",
            "summonerSelectionPanel", SceneBuilder.Hidden("Summoner Selection"),
            "summonerDescription", SceneBuilder.Text("Summoner Description"), "summonerName", SceneBuilder.Text("Summoner Name"),
            "selectedColor", Color.white, "unselectedColor", Color.grey,
            "summonerPotrait", Array3(i => SceneBuilder.Image("Portrait " + i)),
            "openSummonerPanel", SceneBuilder.Button("Open Summoner Panel"),
            "summonerButton", Array3(i => SceneBuilder.Button("Summoner Button " + i)),
            "summonerThumnbail", Array3(i => SceneBuilder.Image("Thumbnail " + i)),
            "cardIndicator", SceneBuilder.Hidden("Card Arrow"), "minionIndicator", SceneBuilder.Hidden("Minion Arrow"),
            "upgradeIndicator", SceneBuilder.Hidden("Upgrade Arrow"), "chestIndicator", SceneBuilder.Hidden("Chest Arrow"),
            "shopIndicator", SceneBuilder.Hidden("Shop Arrow"), "buyIndicator", SceneBuilder.Hidden("Buy Arrow"),
            "summoner", models, "summonerArrow", Array3(i => SceneBuilder.Hidden("Gold Arrow " + i)),
            "chest", RewardManager.singleton.GetComponent<Collider>(), "chestGold", 300, "chestSoul", 20, "chestDiamond", 40,
            "shopButton", SceneBuilder.Button("Shop"), "transition", SceneBuilder.Hidden("Transition"));
    }

    /// <summary>
    /// A battle scene with a 1 min 5 s timer, a player of 80/100 health and 2/10 mana at the
    /// origin, and a boss; the scene loader, stage and end details are there as the stage select
    /// leaves them.
    /// </summary>
    protected static UIController BuildBattle(bool tutorial)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Stage 1-1");
        SceneBuilder.Add<SceneLoader>("SceneLoader");
        SceneBuilder.Add<SelectedStage>("SelectedStage", "stageSceneName", "Stage 1-1");
        SceneBuilder.Add<EndGameDetails>("EndGameDetails");
        SceneBuilder.Add<GameStarter>("GameStarter");
        SceneBuilder.Add<MinionSpawner>("MinionSpawner", "isTutorial", tutorial);
        PlayerStat player = SceneBuilder.Add<PlayerStat>("Player", "health", 80f, "mana", 2);
        player.gameObject.tag = "Player";
        player.gameObject.AddComponent<Collider>();
        Dialogues("Tutorial 15");

        Image boss = SceneBuilder.Image("Boss");
        boss.sprite = new Sprite { name = "Boss Sprite" };
        UIController ui = SceneBuilder.Add<UIController>("UIController", "BossPic", boss,
            "Transition", SceneBuilder.Hidden("Transition"), "winLoadLevel", "Win", "loseLoadLevel", "Lose",
            "LandHolder", new GameObject("Land").transform, "LandMovePosition", Array3(i => new GameObject("Land Position " + i).transform as RectTransform),
            "pauseMenu", SceneBuilder.Hidden("Pause Menu"), "WinPanel", SceneBuilder.Hidden("Win Panel"),
            "LosePanel", SceneBuilder.Hidden("Lose Panel"), "SpawnLand", new GameObject("Spawn Land"));
        SceneBuilder.Add<InGameTime>("InGameTime", "SecondLabel", SceneBuilder.Text("Seconds"), "MinuteLabel", SceneBuilder.Text("Minutes"),
            "TimerMin", 1, "TimerSec", 5, "TimePlusAnim", new GameObject("Time Plus").AddComponent<Animation>(),
            "TimePlusText", SceneBuilder.Text("Time Plus Text"), "TimeBonusAnim", new GameObject("Time Bonus").AddComponent<Animator>(),
            "UIControl", ui);
        return ui;
    }

    /// <summary>
    /// The first live component of type T in the scene, as a scene reference would find it.
    /// </summary>
    protected static T Find<T>() where T : Component
    {
        foreach (GameObject gameObject in UnityHost.sceneObjects)
        {
            T component = gameObject.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        throw new InvalidOperationException("No " + typeof(T).Name + " in the scene");
    }

    private static T[] Array3<T>(Func<int, T> make)
    {
        return new[] { make(0), make(1), make(2) };
    }
}
