/*
 * Builds the Home scene in code, in the order a scene file would wake its objects.
 * SceneBuilder.Add fills each script's fields before its Awake, so managers added earlier, such as
 * SaveDataManager, already have their static singleton set when later scripts reach them. Buttons
 * made through Bind are recorded in buttons under "Type.Method", and Program.Press looks them up
 * before it calls the method. Buttons made with SceneBuilder.Button alone, such as the sound
 * toggles, are not recorded, so a press on their methods gets no check.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Home scene, built as its scene file would: the home counters, summoners, detail panels,
/// shop, loot and the managers that join them.
/// </summary>
public static class HomeScene
{
    /// <summary>
    /// The buttons bound to a script's method, by "Type.Method": a press on one that is hidden or
    /// not interactable does nothing.
    /// </summary>
    public static Dictionary<string, Button> buttons = new Dictionary<string, Button>();

    public static void Build()
    {
        SceneManager.LoadScene("Home");
        // Cleared after the load so that bindings from an earlier build do not outlive their
        // buttons; Bind refills it below.
        buttons.Clear();

        // Tagged MainCamera so that Camera.main can find it.
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        // Added first: its Awake loads or creates the save that SummonerManager.Start,
        // RewardManager and the display read.
        SceneBuilder.Add<SaveDataManager>("SaveDataManager");
        // Three summoners, each with one minion and one skill; a new save has selectedSummoner 0,
        // so Start selects Aria.
        SceneBuilder.Add<SummonerManager>("SummonerManager", "summonerList", new List<Summoner>
        {
            NewSummoner("Aria", "Calls the wind.", "Sprite", "Gust"),
            NewSummoner("Borin", "Shapes the stone.", "Golem", "Quake"),
            NewSummoner("Cinder", "Keeps the flame.", "Imp", "Blaze"),
        });
        SceneBuilder.Add<TSGameServiceManager>("TSGameServiceManager");
        SceneBuilder.Add<SceneLoader>("SceneLoader");

        // Both panels start hidden, and the back button manager and the view buttons share these
        // same objects.
        GameObject minionDetailPanel = SceneBuilder.Hidden("Minion Detail Panel");
        GameObject skillDetailPanel = SceneBuilder.Hidden("Skill Detail Panel");
        SceneBuilder.Add<SummonerUIManager>("SummonerUIManager", "minionName", SceneBuilder.Text("Minion Name"),
            "minionPieces", SceneBuilder.Text("Minion Pieces"));
        SceneBuilder.Add<SkillUiManager>("SkillUiManager", "skillName", SceneBuilder.Text("Skill Name"),
            "skillDescription", SceneBuilder.Text("Skill Description"));
        SceneBuilder.Add<BackButtonManager>("BackButtonManager", "minionDetailPanel", minionDetailPanel,
            "skillDetailPanel", skillDetailPanel);
        // Index 0 is the only valid index here, since every summoner built by NewSummoner has
        // exactly one minion and one skill.
        SceneBuilder.Add<ViewMinionDetailButton>("View Minion 0", "minionIndex", 0, "minionDetailPanel", minionDetailPanel);
        SceneBuilder.Add<ViewSkillDetailButton>("View Skill 0", "skillIndex", 0, "skillDetailPanel", skillDetailPanel);

        // The sign-in button goes through Bind, so a press of HomeDisplayUI.BtnSignIn is refused
        // while the button is hidden or not interactable.
        SceneBuilder.Add<HomeDisplayUI>("HomeDisplayUI", "SelectedSummoner", SceneBuilder.Image("Selected Summoner"),
            "SummonerLevel", SceneBuilder.Text("Summoner Level"), "SummonerName", SceneBuilder.Text("Summoner Name"),
            "goldValue", SceneBuilder.Text("Gold Value"), "soulValue", SceneBuilder.Text("Soul Value"),
            "diamondValue", SceneBuilder.Text("Diamond Value"), "enableSound", SceneBuilder.Button("Enable Sound"),
            "disableSound", SceneBuilder.Button("Disable Sound"), "signInButton", Bind("HomeDisplayUI.BtnSignIn", "Sign In"));

        // Each pool holds three hidden objects; when all three are showing, UIPool reuses the
        // first, so a fourth spawn in quick succession moves object 0.
        SceneBuilder.Add<UIPoolManager>("UIPoolManager", "pools", new UIPool[]
        {
            SceneBuilder.Pool<RewardObject>("Gold", 3),
            SceneBuilder.Pool<RewardObject>("Soul", 3),
            SceneBuilder.Pool<RewardObject>("Diamond", 3),
            SceneBuilder.Pool<TextPoolObject>("Text", 3),
        });
        // txtPoolName must match the poolName of the Text pool above.
        SceneBuilder.Add<UIElementSpawner>("UIElementSpawner", "referenceResolution", new Vector2(1920, 1080), "txtPoolName", "Text");

        RewardManager chest = SceneBuilder.Add<RewardManager>("Chest");
        // The Collider lets OnMouseDown reach RewardManager when the chest is clicked.
        chest.gameObject.AddComponent<Collider>();

        // worldList holds one world, so RewardManager's random drops pass 1 as the world count;
        // the bonus list is empty.
        SceneBuilder.Add<LootTable>("LootTable", "gold", new Loot(), "soul", new Loot(), "worldList", new WorldLootList[]
        {
            new WorldLootList
            {
                summonerCardLoot = new Loot[] { new Loot("Borin Card", null, Loot.LootType.summonerCard, 1, 0, 0, 1, 1) },
                minionCardLoot = new Loot[] { new Loot("Sprite Card", null, Loot.LootType.MinionCard, 0, 0, 0, 1, 5) },
                enhancementCardLoot = new Loot[] { new Loot("Power Card", null, Loot.LootType.EnhancementCard, 0, 0, 1, 1, 4) },
            },
        }, "worldBonusList", new LootTable.WorldBonusLootHolder[0]);
        SceneBuilder.Add<LootManager>("LootManager", "lootList", new List<LootItem>
        {
            new LootItem { itemType = Loot.LootType.EnhancementCard, itemID = 1, weight = 3 },
            new LootItem { itemType = Loot.LootType.EnhancementCard, itemID = 2, weight = 1 },
        });
        SceneBuilder.Add<ItemManager>("ItemManager", "subCardDataBase", new List<SubCard>
        {
            new SubCard { name = "Power Card" },
            new SubCard { name = "Guard Card" },
        });

        // The confirmation panel is the confirm button, hidden until a purchase asks for it.
        Button confirm = Bind("ShopManager.BtnConfirmTransaction", "Confirm Transaction");
        // Hidden before ShopManager wakes, so Press refuses BtnConfirmTransaction until something
        // activates the button's object.
        confirm.gameObject.SetActive(false);
        SceneBuilder.Add<ShopManager>("ShopManager", "sufficientColor", Color.white,
            "chest1Button", Bind("ShopManager.BtnBuyChest1"), "chest1Cost", SceneBuilder.Text("Chest 1 Cost"),
            "chest2Button", Bind("ShopManager.BtnBuyChest2"), "chest2Cost", SceneBuilder.Text("Chest 2 Cost"),
            "chest3Button", Bind("ShopManager.BtnBuyChest3"), "chest3Cost", SceneBuilder.Text("Chest 3 Cost"),
            "worldChest1Button", Bind("ShopManager.BtnBuyWorldChest1"), "worldChest1Cost", SceneBuilder.Text("World Chest 1 Cost"),
            "worldChest2Button", Bind("ShopManager.BtnBuyWorldChest2"), "worldChest2Cost", SceneBuilder.Text("World Chest 2 Cost"),
            "worldChest3Button", Bind("ShopManager.BtnBuyWorldChest3"), "worldChest3Cost", SceneBuilder.Text("World Chest 3 Cost"),
            "gold1Button", Bind("ShopManager.BtnBuyGold1"), "gold1Cost", SceneBuilder.Text("Gold 1 Cost"),
            "gold2Button", Bind("ShopManager.BtnBuyGold2"), "gold2Cost", SceneBuilder.Text("Gold 2 Cost"),
            "gold3Button", Bind("ShopManager.BtnBuyGold3"), "gold3Cost", SceneBuilder.Text("Gold 3 Cost"),
            "soul1Button", Bind("ShopManager.BtnBuySoul1"), "soul1Cost", SceneBuilder.Text("Soul 1 Cost"),
            "soul2Button", Bind("ShopManager.BtnBuySoul2"), "soul2Cost", SceneBuilder.Text("Soul 2 Cost"),
            "soul3Button", Bind("ShopManager.BtnBuySoul3"), "soul3Cost", SceneBuilder.Text("Soul 3 Cost"),
            "diamond1Text", SceneBuilder.Text("Diamond 1 Price"), "diamond2Text", SceneBuilder.Text("Diamond 2 Price"),
            "diamond3Text", SceneBuilder.Text("Diamond 3 Price"), "confirmTransaction", confirm.gameObject);

        SceneBuilder.Add<LoadLevel>("LoadLevel", "transition", SceneBuilder.Hidden("Transition"));
    }

    private static Summoner NewSummoner(string name, string description, string minionName, string skillName)
    {
        // The skill description is built from its name, so "Gust" gets "Gust strikes every foe.";
        // minions start with 0 pieces and summoners start locked.
        return new Summoner
        {
            name = name,
            description = description,
            minion = new Minion[] { new Minion { name = minionName } },
            skill = new Skill[] { new Skill { name = skillName, description = skillName + " strikes every foe." } },
        };
    }

    /// <summary>
    /// Stores the button under method, replacing any earlier entry with that key; without a name
    /// the object takes the method's name, such as "ShopManager.BtnBuyChest1".
    /// </summary>
    private static Button Bind(string method, string name = null)
    {
        Button button = SceneBuilder.Button(name ?? method);
        buttons[method] = button;
        return button;
    }
}
