/*
 * Runs the second home-screen tutorial. The player picks one of three summoners and is then led
 * step by step through cards, minions, upgrades, a gold reward, a chest and the shop, after which
 * progress is saved and the Home scene loads. UI buttons call the public Btn methods. Each step
 * starts a named DialogueManager dialogue and reveals the next indicator either after a fixed
 * Invoke delay or from OnDialogueEnd. currentSummoner indexes the summoner, summonerArrow and
 * SummonerManager lists, so those must stay aligned. Boolean flags let several steps run only
 * once, however often their button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Home2TutorialManager : MonoBehaviour
{
    [SerializeField]
    [Header("Summoner Selection")]
    private GameObject summonerSelectionPanel;
    [SerializeField]
    private Text summonerDescription;
    [SerializeField]
    private Text summonerName;
    [SerializeField]
    private Color selectedColor;
    [SerializeField]
    private Color unselectedColor;
    /// <summary>
    /// The loops index summonerPotrait, summonerButton and summonerThumnbail from 0 to 2, so each
    /// needs at least three entries, ordered like SummonerManager.summonerList.
    /// </summary>
    [SerializeField]
    private Image[] summonerPotrait;

    [Header("View summoner")]
    [SerializeField]
    private Button openSummonerPanel;
    [SerializeField]
    private Button[] summonerButton;
    [SerializeField]
    private Image[] summonerThumnbail;


    [Header("Arrow GO")]
    [SerializeField]
    private GameObject cardIndicator;
    [SerializeField]
    private GameObject minionIndicator;
    [SerializeField]
    private GameObject upgradeIndicator;
    [SerializeField]
    private GameObject chestIndicator;
    [SerializeField]
    private GameObject shopIndicator;
    [SerializeField]
    private GameObject buyIndicator;

    [Header("Reward")]
    [SerializeField]
    private RewardObjectBehaviour[] summoner;
    [SerializeField]
    private GameObject[] summonerArrow;
    [SerializeField]
    private Collider chest;
    [SerializeField]
    public int chestGold;
    [SerializeField]
    public int chestSoul;
    [SerializeField]
    public int chestDiamond;

    [Header("Button")]
    [SerializeField]
    private Button shopButton;

    [SerializeField]
    [Header("Transition")]
    private GameObject transition;

    /// <summary>
    /// Starts at 0 and is changed only by BtnViewSummoner; every later step reads it to pick the
    /// chosen summoner's objects.
    /// </summary>
    public int currentSummoner { get; private set; }
    /// <summary>
    /// Assigned in Awake so other scripts, such as ViewMinionDetailButton, can reach this manager.
    /// </summary>
    public static Home2TutorialManager singleton { get; private set; }

    private void Awake()
    {
        singleton = this;
    }

    private void Start()
    {
        // Index 0 is previewed so the panel text matches the default selection before any portrait
        // is pressed.
        currentSummoner = 0;

        summonerDescription.text = SummonerManager.singleton.summonerList[0].description;
        summonerName.text = SummonerManager.singleton.summonerList[0].name;

        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay("Tutorial 17", 1));
        // The selector opens 1.5s after Start, 0.5s after the time given for Tutorial 17. Invoke
        // looks the method up by its string name, so renaming EnableSelector silently breaks this
        // call.
        Invoke("EnableSelector", 1.5f);
    }

    void EnableSelector()
    {
        summonerSelectionPanel.SetActive(true);
    }

    void EnableCardIndicator()
    {
        cardIndicator.SetActive(true);
    }

    void EnableMinionIndicator()
    {
        minionIndicator.SetActive(true);
    }

    void EnableUpgradeIndicator()
    {
        upgradeIndicator.SetActive(true);

        // Unsubscribing here makes the upgrade indicator respond only to the end of the dialogue
        // started in BtnDisableMinionIndicator, not to every later dialogue.
        DialogueManager.instance.OnDialogueEnd -= EnableUpgradeIndicator;
    }

    void EnableGoldRewardIndicator()
    {
        summonerArrow[currentSummoner].SetActive(true);
        summoner[currentSummoner].GetComponent<Collider>().enabled = true;
    }

    void EnableChest()
    {
        chestIndicator.SetActive(true);
        // The chest collider was switched off in ReadyReward and is switched back on only here, so
        // the chest can't be clicked before the gold reward step.
        chest.enabled = true;
    }

    void EnableShopIndicator()
    {
        shopButton.enabled = true;
        shopIndicator.SetActive(true);
    }

    void EnableBuyIndicator()
    {
        buyIndicator.SetActive(true);
    }

    void ShowShopIndicator()
    {
        // The shop indicator appears 0.3s after Tutorial 25 starts. ActiveShopIndicator adds 0.5s
        // before this, so the total is 0.8s after that call.
        Invoke("EnableShopIndicator", 0.3f);

        DialogueManager.instance.StartDialogue("Tutorial 25");
    }

    void CallTransition()
    {
        transition.SetActive(true);
    }

    void LoadHomeScene()
    {
        SceneLoader.singleton.LoadScene("Home");
    }

    /// <summary>
    /// Highlights one portrait and shows its text. For _index 1, portrait 1 gets selectedColor,
    /// portraits 0 and 2 get unselectedColor, and the name and description come from
    /// summonerList[1]. With an index outside 0..2, all three portraits turn unselected and the
    /// text stays as it was.
    /// </summary>
    public void BtnViewSummoner(int _index)
    {
        currentSummoner = _index;

        for (int i = 0; i < 3; i++)
        {
            if (i == _index)
            {
                summonerPotrait[i].color = selectedColor;
                summonerDescription.text = SummonerManager.singleton.summonerList[i].description;
                summonerName.text = SummonerManager.singleton.summonerList[i].name;
            }
            else
            {
                summonerPotrait[i].color = unselectedColor;
            }
        }
    }

    public void BtnSelectSummoner()
    {
        // Unlock is written to both the save data and the runtime list so they agree; this class
        // writes the save to disk only in EndTutorial.
        SaveDataManager.singleton.saveData.summonerData[currentSummoner].unlocked = true;
        SummonerManager.singleton.summonerList[currentSummoner].unlocked = true;

        summonerSelectionPanel.SetActive(false);

        SummonerManager.singleton.summonerList[currentSummoner].minion[0].totalPieces = 2;

        SummonerManager.singleton.selectedSummoner = SummonerManager.singleton.summonerList[currentSummoner];
        SaveDataManager.singleton.saveData.selectedSummoner = currentSummoner;

        openSummonerPanel.enabled = true;

        // Only the chosen summoner's button stays interactable and its thumbnail white; the other
        // two are greyed out.
        for (int i = 0; i < 3; i++)
        {
            summonerButton[i].interactable = i == currentSummoner;
            summonerThumnbail[i].color = i == currentSummoner ? Color.white : Color.grey;
        }
        

        summoner[currentSummoner].gameObject.SetActive(true);

        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay("Tutorial 18", 0.3f));
        // The card indicator is scheduled 0.5s after the press, while Tutorial 18 is given a 0.3s
        // delay.
        Invoke("EnableCardIndicator", 0.5f);

        summoner[currentSummoner].gameObject.SetActive(true);
    }

    public void BtnStartDialogueWithDelay(string _dialogue)
    {
        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay(_dialogue, 0.2f));
    }


    bool dialogue20Started = false;

    /// <summary>
    /// The flag keeps a second press from subscribing the handler twice. The handler is subscribed
    /// before Tutorial 20 starts, so the minion indicator appears when that dialogue ends.
    /// </summary>
    public void BtnStartDialogue20WithDelay()
    {
        if (dialogue20Started) return;

        summoner[currentSummoner].gameObject.SetActive(true);

        dialogue20Started = true;

        DialogueManager.instance.OnDialogueEnd += BtnEnableMinionIndicator;
        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay("Tutorial 20", 0.2f));
    }

    bool minionindicatorEnabled = false;
    /// <summary>
    /// Runs at most once, whether it is reached through OnDialogueEnd or called directly, and it
    /// unsubscribes itself after running.
    /// </summary>
    public void BtnEnableMinionIndicator()
    {
        if (minionindicatorEnabled) return;

        minionindicatorEnabled = true;

        EnableMinionIndicator();

        DialogueManager.instance.OnDialogueEnd -= BtnEnableMinionIndicator;
    }

    bool dialogue21Started = false;

    /// <summary>
    /// Guarded by dialogue22Started, which is declared further down; C# field order doesn't matter
    /// here.
    /// </summary>
    public void BtnStartDialogue22WithDelay()
    {
        if (dialogue22Started) return;

        dialogue22Started = true;

        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay("Tutorial 22", 0.2f));
    }

    /// <summary>
    /// Reached from ViewMinionDetailButton during the tutorial and guarded by dialogue21Started. It
    /// hides the minion indicator and chains the upgrade indicator to the end of Tutorial 21.
    /// </summary>
    public void BtnDisableMinionIndicator()
    {
        if (dialogue21Started) return;

        dialogue21Started = true;

        minionIndicator.SetActive(false);

        DialogueManager.instance.OnDialogueEnd += EnableUpgradeIndicator;
        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay("Tutorial 21", 0.2f));
    }

    bool dialogue22Started = false;


    /// <summary>
    /// The reward is readied at once, and its arrow and collider are enabled 0.8s later.
    /// </summary>
    public void BtnEnableGoldRewardIndicator()
    {
        ReadyReward();
        Invoke("EnableGoldRewardIndicator", 0.8f);
    }

    public void BtnEnableBuyIndicator()
    {
        Invoke("EnableBuyIndicator", 0.6f);
        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay("Tutorial 26", 0.3f));
    }

    public void ReadyReward()
    {
        summoner[currentSummoner].gameObject.SetActive(true);
        summoner[currentSummoner].ReadyReward();
        RewardManager.singleton.ReadyChest();
        // Keeps the chest unclickable until DisableGoldArrow schedules EnableChest.
        chest.enabled = false;
    }

    public void DisableGoldArrow()
    {
        summonerArrow[currentSummoner].SetActive(false);
        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay("Tutorial 24", 0.5f));
        // Tutorial 24 is given 0.5s and the chest unlocks at 0.8s, both timed from this call.
        Invoke("EnableChest", 0.8f);
    }

    public void DisableChestIndicator()
    {
        chestIndicator.SetActive(false);
    }

    public void ActiveShopIndicator()
    {
        Invoke("ShowShopIndicator", 0.5f);

    }

    public void EndTutorial()
    {
        // firstTime is cleared and saved before the scene change, so the flag is persisted before
        // Home loads.
        SaveDataManager.singleton.saveData.firstTime = false;
        SaveDataManager.singleton.SaveFile();

        TSAnalytic.ReportLevelComplete("Tutorial_Home2", 0);

        TSGameServiceManager.singleton.UnlockAchievement("Journey Begin!");
        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay("Tutorial 27", 0.3f));
        // Tutorial 27 is given 0.3s, the transition starts at 0.6s and Home loads at 2.6s, which
        // leaves the transition 2s to play.
        Invoke("CallTransition", 0.6f);
        Invoke("LoadHomeScene", 2.6f);
    }
}
