/*
 * Holds the inspector-set loot data for each world and serves random drops and shuffled loot lists
 * from it. Loot describes one drop, WorldLootList groups a world's summoner, minion and
 * enhancement cards, and BonusLootInfo with the nested holder structs carries bonus weights per
 * world, stage and difficulty. LootTable.Start stamps each card's type from the array it sits in
 * and fixes the names and types of gold and soul, so code that reads type should run after Start.
 * The list methods pool the cards of one or more worlds and shuffle them; the lists they return
 * hold the same Loot objects that worldList holds, not copies.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Loot
{
    public enum LootType{
        summonerCard,
        MinionCard,
        EnhancementCard,
        Gold,
        Soul,
    }
        public string name;
        public Sprite lootSprite;
        public LootType type;

        public int summonerID;
        public int minionID;
        public int enhancementID;

        public int amount;
        public int dropWeight;

        public bool isNew;

        public Loot()
        {

        }

        /// <summary>
        /// Copies every field but isNew, which keeps its default false in the copy.
        /// </summary>
        public Loot(Loot _loot)
        {
            name = _loot.name;
            lootSprite = _loot.lootSprite;
            type = _loot.type;

            summonerID = _loot.summonerID;
            minionID = _loot.minionID;
            enhancementID = _loot.enhancementID;

            amount = _loot.amount;
            dropWeight = _loot.dropWeight;
        }

        public Loot(string _name,Sprite _lootSprite ,LootType _lootType, int _summonerID, int _minionID, int _enhancementID, int _amount, int _dropWeight)
        {
            name = _name;
            lootSprite = _lootSprite;
            type = _lootType;

            summonerID = _summonerID;
            minionID = _minionID;
            enhancementID = _enhancementID;

            amount = _amount;
            dropWeight = _dropWeight;
        }
    
}

[System.Serializable]
public class BonusLootInfo
{
    public Loot.LootType type;
    public int index;
    public int bonusDropWeight;
    public int bonusAmount;

    public BonusLootInfo()
    {

    }
}

[System.Serializable]
public class WorldLootList
{
    /// <summary>
    /// LootTable.Start overwrites the type of every entry in these arrays to match the array it is
    /// in.
    /// </summary>
    public Loot[] summonerCardLoot;
    public Loot[] minionCardLoot;
    public Loot[] enhancementCardLoot;

    public WorldLootList()
    {

    }
    
}

public class LootTable : MonoBehaviour
{
    public Loot gold;
    public Loot soul;

    /// <summary>
    /// One stage's bonus entries, split by difficulty; WorldBonusLootHolder holds one of these per
    /// stage, so worldBonusList is indexed by world, then stage.
    /// </summary>
    [System.Serializable]
    public struct StageBonusLootHolder
    {
        public BonusLootInfo[] easyLoot;
        public BonusLootInfo[] normalLoot;
        public BonusLootInfo[] hardLoot;
    }

    [System.Serializable]
    public struct WorldBonusLootHolder
    {
        public StageBonusLootHolder[] stageLootList;
    }

    /// <summary>
    /// Awake assigns this without any check, so when several LootTables exist the last one to run
    /// Awake is the singleton.
    /// </summary>
    public static LootTable singleton { get; private set; }

    public WorldLootList[] worldList;

    public WorldBonusLootHolder[] worldBonusList;

    void Awake()
    {
        singleton = this;
    }

    void Start()
    {
        // These assignments replace whatever name and type were entered for gold and soul in the
        // inspector.
        gold.name = "Gold";
        gold.type = Loot.LootType.Gold;
        gold.isNew = false;
        soul.name = "Soul";
        soul.type = Loot.LootType.Soul;
        soul.isNew = false;

        for (int i = 0; i < worldList.Length; i++)
        {
            // The loop runs to the longest of the three arrays and bounds-checks each one, so
            // arrays of different lengths are all covered; lengths 4, 2 and 0 give four passes.
            int maxListSize = worldList[i].summonerCardLoot.Length;
            if(worldList[i].minionCardLoot.Length > maxListSize)
            {
                maxListSize = worldList[i].minionCardLoot.Length;
            }
            if(worldList[i].enhancementCardLoot.Length > maxListSize)
            {
                maxListSize = worldList[i].enhancementCardLoot.Length;
            }

            for (int j = 0; j < maxListSize; j++)
            {
                if(j < worldList[i].summonerCardLoot.Length)
                {
                    // The card's type comes from the array holding it, replacing any type set in
                    // the inspector.
                    worldList[i].summonerCardLoot[j].type = Loot.LootType.summonerCard;
                }
                if (j < worldList[i].minionCardLoot.Length)
                {
                    worldList[i].minionCardLoot[j].type = Loot.LootType.MinionCard;
                }
                if (j < worldList[i].enhancementCardLoot.Length)
                {
                    worldList[i].enhancementCardLoot[j].type = Loot.LootType.EnhancementCard;
                }
            }
        }
    }

    //Used to Drop random loot after boss kill
    public Loot DropRandomLoot(int numOfWorld)
    {
        // numOfWorld is a count starting from world 0, so 2 pools worlds 0 and 1; a value above
        // worldList.Length throws.
        List<Loot> tempLootList = new List<Loot>();

        for (int i = 0; i < numOfWorld; i++)
        {
            tempLootList.AddRange(new List<Loot>(worldList[i].summonerCardLoot));
            tempLootList.AddRange(new List<Loot>(worldList[i].minionCardLoot));
            tempLootList.AddRange(new List<Loot>(worldList[i].enhancementCardLoot));
        }

        List<Loot> pooledList = new List<Loot>();
        int totalWeight = 0;

        //Pool the list
        while (tempLootList.Count > 0)
        {
            // Taking a random remaining index and removing it shuffles the pool, and the weights
            // are summed in the same pass.
            int rand = Random.Range(0, tempLootList.Count);
            totalWeight += tempLootList[rand].dropWeight;
            pooledList.Add(tempLootList[rand]);
            tempLootList.RemoveAt(rand);
        }

        // Int Random.Range excludes totalWeight. In shuffled order, weights 5, 0 and 3 give rolls
        // 0-7: rolls 0-4 pick the first card, the zero-weight card can never be picked, and rolls
        // 5-7 pick the third. With all weights 0 the roll is 0, nothing matches and null comes
        // back.
        int dropper = Random.Range(0, totalWeight);
        int weightList = 0;

        for (int i = 0; i < pooledList.Count; i++)
        {
            weightList += pooledList[i].dropWeight;
            if (dropper < weightList)
            {
                return pooledList[i];
            }
        }

        // Reached when the pool is empty or all of its weights are 0.
        return null;
    }

    //Used to draw Item List on victory menu after boss kill
    public List<Loot> GetLootList(int numOfWorld)
    {
        List<Loot> tempLootList = new List<Loot>();

        for (int i = 0; i < numOfWorld; i++)
        {
            tempLootList.AddRange(new List<Loot>(worldList[i].summonerCardLoot));
            tempLootList.AddRange(new List<Loot>(worldList[i].minionCardLoot));
            tempLootList.AddRange(new List<Loot>(worldList[i].enhancementCardLoot));
        }

        List<Loot> lootList = new List<Loot>();

        while (tempLootList.Count > 0)
        {
            int rand = Random.Range(0, tempLootList.Count);
            // The list holds references, so setting amount changes the Loot stored in worldList
            // itself, and the value stays there for every later caller.
            tempLootList[rand].amount = 1;
            lootList.Add(tempLootList[rand]);
            tempLootList.RemoveAt(rand);
        }

        return lootList;
    }

    //Used to draw Item List on victory menu after boss kill
    public List<Loot> GetSLootList(int numOfWorld)
    {
        List<Loot> tempLootList = new List<Loot>();

        for (int i = 0; i < numOfWorld; i++)
        {
            // Only summoner cards are pooled here; GetMLootList and GetELootList do the same for
            // minion and enhancement cards.
            tempLootList.AddRange(new List<Loot>(worldList[i].summonerCardLoot));
        }

        List<Loot> lootList = new List<Loot>();

        while (tempLootList.Count > 0)
        {
            int rand = Random.Range(0, tempLootList.Count);
            tempLootList[rand].amount = 1;
            lootList.Add(tempLootList[rand]);
            tempLootList.RemoveAt(rand);
        }

        return lootList;
    }

    public List<Loot> GetMLootList(int numOfWorld)
    {
        List<Loot> tempLootList = new List<Loot>();

        for (int i = 0; i < numOfWorld; i++)
        {
            tempLootList.AddRange(new List<Loot>(worldList[i].minionCardLoot));
        }

        List<Loot> lootList = new List<Loot>();

        while (tempLootList.Count > 0)
        {
            int rand = Random.Range(0, tempLootList.Count);
            tempLootList[rand].amount = 1;
            lootList.Add(tempLootList[rand]);
            tempLootList.RemoveAt(rand);
        }

        return lootList;
    }

    //Used to draw Item List on victory menu after boss kill
    public List<Loot> GetELootList(int numOfWorld)
    {
        List<Loot> tempLootList = new List<Loot>();

        for (int i = 0; i < numOfWorld; i++)
        {
            tempLootList.AddRange(new List<Loot>(worldList[i].enhancementCardLoot));
        }

        List<Loot> lootList = new List<Loot>();

        while (tempLootList.Count > 0)
        {
            int rand = Random.Range(0, tempLootList.Count);
            tempLootList[rand].amount = 1;
            lootList.Add(tempLootList[rand]);
            tempLootList.RemoveAt(rand);
        }

        return lootList;
    }

    public List<Loot> GetWSLootList(int world)
    {
        List<Loot> tempLootList = new List<Loot>();

        // Here world is one zero-based index, not a count, so only that world's cards are listed.
        tempLootList.AddRange(new List<Loot>(worldList[world].summonerCardLoot));

        List<Loot> lootList = new List<Loot>();

        while (tempLootList.Count > 0)
        {
            int rand = Random.Range(0, tempLootList.Count);
            tempLootList[rand].amount = 1;
            lootList.Add(tempLootList[rand]);
            tempLootList.RemoveAt(rand);
        }

        return lootList;
    }

    public List<Loot> GetWMLootList(int world)
    {
        List<Loot> tempLootList = new List<Loot>();

        tempLootList.AddRange(new List<Loot>(worldList[world].minionCardLoot));

        List<Loot> lootList = new List<Loot>();

        while (tempLootList.Count > 0)
        {
            int rand = Random.Range(0, tempLootList.Count);
            tempLootList[rand].amount = 1;
            lootList.Add(tempLootList[rand]);
            tempLootList.RemoveAt(rand);
        }

        return lootList;
    }

    public List<Loot> GetWELootList(int world)
    {
        List<Loot> tempLootList = new List<Loot>();

        tempLootList.AddRange(new List<Loot>(worldList[world].enhancementCardLoot));

        List<Loot> lootList = new List<Loot>();

        while (tempLootList.Count > 0)
        {
            int rand = Random.Range(0, tempLootList.Count);
            // As in the other list methods, amount 1 is written onto the Loot stored in worldList.
            tempLootList[rand].amount = 1;
            lootList.Add(tempLootList[rand]);
            tempLootList.RemoveAt(rand);
        }

        return lootList;
    }
}
