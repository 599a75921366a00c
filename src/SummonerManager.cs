using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the summoners and the selected one, matched at Start with the saved summoner data.
/// </summary>
public class SummonerManager : MonoBehaviour
{
    public static SummonerManager singleton { get; private set; }

    public List<Summoner> summonerList;

    public Summoner selectedSummoner;
    public Summoner selectedSubSummoner;

    private void Awake()
    {
        singleton = this;
    }

    private void Start()
    {
        SaveData saveData = SaveDataManager.singleton.saveData;

        // A new save gets one entry per summoner, starting from the scene's values.
        for (int i = saveData.summonerData.Count; i < summonerList.Count; i++)
        {
            saveData.summonerData.Add(new SummonerData { unlocked = summonerList[i].unlocked });
        }

        for (int i = 0; i < summonerList.Count; i++)
        {
            summonerList[i].unlocked = saveData.summonerData[i].unlocked;
        }

        selectedSummoner = summonerList[saveData.selectedSummoner];
    }

    public void DeselectSubSummoner()
    {
        selectedSubSummoner = null;
    }
}
