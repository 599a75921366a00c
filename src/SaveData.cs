using System.Collections.Generic;

/// <summary>
/// Everything the game keeps between runs, written as JSON by SaveDataManager.
/// </summary>
[System.Serializable]
public class SaveData
{
    public int totalGold;
    public int totalSoul;
    public int totalDiamond;

    // True until the second home tutorial ends.
    public bool firstTime = true;

    public int selectedSummoner;
    public List<SummonerData> summonerData = new List<SummonerData>();
    public List<InventoryItem> itemInventory = new List<InventoryItem>();

    public SaveData()
    {

    }
}
