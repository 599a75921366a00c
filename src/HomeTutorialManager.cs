/*
 * Runs the first home-screen tutorial. Four dialogues each reveal a UI indicator when they end,
 * and then the tutorial battle scene loads. Each Btn method subscribes a matching Show handler to
 * OnDialogueEnd before it starts its dialogue. Each handler unsubscribes itself, so each indicator
 * reacts to a single dialogue end.
 */
using UnityEngine;

public class HomeTutorialManager : MonoBehaviour
{
    [SerializeField]
    private GameObject battleIndicator;
    [SerializeField]
    private GameObject worldIndicator;
    [SerializeField]
    private GameObject stageIndicator;
    [SerializeField]
    private GameObject startIndicator;

    private int buttonCount;

    private void Start()
    {
        // Subscribing before the dialogue starts ensures the end event of Tutorial 1 is not
        // missed.
        DialogueManager.instance.OnDialogueEnd += ShowBattleIndicator;
        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay("Tutorial 1", 1));
    }

    public void BtnShowWorldIndicator()
    {
        DialogueManager.instance.OnDialogueEnd += ShowWorldIndicator;
        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay("Tutorial 2", 0.5f));
    }

    public void BtnShowStageIndicator()
    {
        DialogueManager.instance.OnDialogueEnd += ShowStageIndicator;
        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay("Tutorial 3", 0.5f));
    }

    public void BtnShowStartIndicator()
    {
        DialogueManager.instance.OnDialogueEnd += ShowStartIndicator;
        StartCoroutine(DialogueManager.instance.StartDialogueWithDelay("Tutorial 4", 0.5f));
    }

    public void BtnLoadBattleScene()
    {
        TSAnalytic.ReportLevelComplete("Tutorial_Home", 0);
        // The scene change waits 3s after the completion report; Invoke uses the method's string
        // name.
        Invoke("LoadBattleScene", 3);
    }

    public void BtnSecretButton()
    {
    }

    void LoadBattleScene()
    {
        SceneLoader.singleton.LoadScene("Tutorial_Battle");
    }

    private void ShowBattleIndicator()
    {
        battleIndicator.SetActive(true);
        DialogueManager.instance.OnDialogueEnd -= ShowBattleIndicator;
    }

    private void ShowWorldIndicator()
    {
        worldIndicator.SetActive(true);
        DialogueManager.instance.OnDialogueEnd -= ShowWorldIndicator;
    }

    private void ShowStageIndicator()
    {
        stageIndicator.SetActive(true);
        DialogueManager.instance.OnDialogueEnd -= ShowStageIndicator;
    }

    private void ShowStartIndicator()
    {
        startIndicator.SetActive(true);
        DialogueManager.instance.OnDialogueEnd -= ShowStartIndicator;
    }
}
