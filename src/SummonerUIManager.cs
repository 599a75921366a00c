using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the selected summoner's minions in the minion detail panel.
/// </summary>
public class SummonerUIManager : MonoBehaviour
{
    public static SummonerUIManager singleton { get; private set; }

    // Set in the tutorial scene, where the views also move the tutorial on.
    public bool isTutorial;

    [Header("Minion Detail")]
    [SerializeField]
    private Text minionName;
    [SerializeField]
    private Text minionPieces;

    private void Awake()
    {
        singleton = this;
    }

    public void BtnViewSummonerMinionDetail(int _index)
    {
        Minion minion = SummonerManager.singleton.selectedSummoner.minion[_index];
        minionName.text = minion.name;
        minionPieces.text = minion.totalPieces.ToString();
    }
}
