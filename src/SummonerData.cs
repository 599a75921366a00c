/// <summary>
/// The saved state of one summoner, at the same index as SummonerManager.summonerList.
/// </summary>
[System.Serializable]
public class SummonerData
{
    public bool unlocked;

    public SummonerData()
    {

    }
}
