using UnityEngine;

/// <summary>
/// A gold reward on a summoner's model: once ready, a click on the model gives it.
/// </summary>
public class RewardObjectBehaviour : MonoBehaviour
{
    [SerializeField]
    private int goldReward;

    private bool rewardReady;

    public void ReadyReward()
    {
        rewardReady = true;
    }

    private void OnMouseDown()
    {
        if (!rewardReady)
        {
            return;
        }
        rewardReady = false;

        HomeDisplayUI.Singleton.UpdateGold(goldReward);
        SaveDataManager.singleton.SaveFile();

        if (SummonerUIManager.singleton.isTutorial)
        {
            Home2TutorialManager.singleton.DisableGoldArrow();
        }
    }
}
