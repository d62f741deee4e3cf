/*
 * Holds the boss's long-term progress for the game scene: four capability stats derived from
 * experience, best-ever company records, collected role names, events and special titles, gold
 * coins, the room item layout, project history and the collectible bank. InitBossModel resets
 * capabilities and reloads the special-title and collectible tables from CSV text resources, and
 * InitColBank has to run before CheckItemList because it sets ItemImageControl.ItemBankCount.
 * Experience flows through ExpToLevel into levels, then through LevelToCapa into stat values and
 * through NextLevelNeedExp into thresholds, and CountExpInc recomputes all four arrays together.
 * Other classes reach it through the static instance set in Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.UI;

/// <summary>
/// Attach to QuestionModel (in Game Scene)
/// handle Boss related matter.
/// </summary>

public class BossModel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to the awakening BossModel; BossUIControl reads ItemPlaceInBossRoomCount
    /// through it.
    /// </summary>
    public static BossModel instance;

    // Boss related data
    public RoleModel.ImageGroup BossImage;
    // collect best record of company
    public float HisMaxDau = 0;
    public float HisMaxDauSum = 0;
    /// <summary>
    /// HisMaxRank and HisMaxCompanyRank keep the smallest value seen, with 0 meaning no record yet,
    /// while the other HisMax fields keep the largest (see RecordAtProjectOver).
    /// </summary>
    public float HisMaxRank = 0;
    public int HisMaxWeek = 0;
    public float HisMaxProfit = 0;
    public float HisMaxLongProfit = 0;
    public float HisMaxCompanyRank = 0;
    public float HisMaxCompanyAss = 0;

    // Difficulty-Capability System
    public enum BossCapa { Prestige /*knowledge*/, SeedMoney, Capa/*ability*/, Leadership }
    /// <summary>
    /// Length of every per-capability array; indexes follow BossCapa order: 0 Prestige, 1
    /// SeedMoney, 2 Capa, 3 Leadership.
    /// </summary>
    public const int BossCapaCount = 4;
    public float[] CapaNum = new float[BossCapaCount];
    public float[] CapaExp = new float[BossCapaCount];
    public float[] CapaLevel = new float[BossCapaCount];
    /// <summary>
    /// Stat value gained per level, added to CapaInital in LevelToCapa; e.g. SeedMoney at level 2
    /// is 3000000 + 2 * 500000 = 4000000.
    /// </summary>
    float[] CapaAddUnit = { 25, 500000, 1, 1 };
    float[] CapaInital = { 0, 3000000, 8, 5 };
    /// <summary>
    /// Multipliers turning a project's summed results into experience in CountExpInc, e.g. a
    /// weekSum of 50 gives floor(50 * 0.2) = 10 Leadership experience before the flat bonus of 30.
    /// </summary>
    float[] RatioToExp = { 0.00001f, 0.00000175f, 0.13f, 0.2f };
    /// <summary>
    /// Total experience needed to reach the next level of each capability, refreshed whenever
    /// levels change.
    /// </summary>
    public float[] NextLevelExp = new float[BossCapaCount];
    // Statment
    public int RoleCount = 304; // Refer to RoleImageControl
    public List<string> RoleNameList = new List<string>();
    public int EventCount = 2138;
    public List<int> EventIndexList = new List<int>();
    /// <summary>
    /// Flags of titles already earned, indexed by SpecialSt.index and sized by the static
    /// SpecialCount, which InitSpecialBank replaces with the loaded row count.
    /// </summary>
    public bool[] SpecialGetList = new bool[SpecialCount];
    /// <summary>
    /// Loaded flags that InitSpecialGetList copies into SpecialGetList.
    /// </summary>
    public bool[] SpecialGetListSave; // Use to save
    /// <summary>
    /// Grows through CountGoldCoin and AddGoldCoin; only AddGoldCoin clamps it at zero.
    /// </summary>
    public int GoldCoin = 0; // coins submiting project could earn.
    // sepcial account
    public bool isHaveCat = false;

    UIManager uiM;

    // special title
    public struct SpecialSt
    {
        public int index;
        public string text;
        /// <summary>
        /// Event or answer indexes that unlock this title in AddSpecial; a single match is enough.
        /// </summary>
        public int[] limitEvent;
        /// <summary>
        /// Gold coins granted once, when the title is first unlocked.
        /// </summary>
        public int reward;
    }
    /// <summary>
    /// Only slots 0 to 15 of ItemImageList are drawn in the boss room; the remaining slots up to
    /// ItemPlaceCount are stored but not drawn by BossUIControl.ShowAllItemImage.
    /// </summary>
    public int ItemPlaceInBossRoomCount = 16;
    public static int ItemPlaceCount = 37;
    /// <summary>
    /// Item index per placement slot, with -1 meaning empty; CheckItemList rejects out-of-range or
    /// duplicated items.
    /// </summary>
    public int[] ItemImageList = new int[ItemPlaceCount];
    // bank
    public static int SpecialCount = 161;
    public List<SpecialSt> SpecialBank = new List<SpecialSt>();
    public string SpecialDataPathName = "Config/SpecialBank";

    // Item/Role Collect
    [Serializable]
    public struct CollectorSt
    {
        public int index;
        public float weight;
        public string Path;
        /// <summary>
        /// Cleared by InitColBank and set by GetItem or ReadItemData; isCol reports it.
        /// </summary>
        public bool isCollect;
        public RoleImageControl.RoleImage roleType;
        public BoxUIcontrol.ItemType type;
    }
    /// <summary>
    /// Filled from CSV by InitColBank; Path is the lookup key for GetItem, ReadItemData, FindCol
    /// and isCol, and the first matching entry wins.
    /// </summary>
    public List<CollectorSt> CollectList = new List<CollectorSt>();
    public string CollectListPathName = "Config/CollectBank";

    // History
    [Serializable]
    public struct History
    {
        public string companyName;
        public string rank; // XXXth
        public string Assets; // XXXX
        public string gameName;
        public QuestionModel.GameType gameType;
        public float gameRank;
        public string time; //February 6th 2020
        public string dau;
        public string profit;
    }
    public List<History> HistoryList = new List<History>();

    void Awake()
    {
        // Assigned in Awake so the reference is ready before other components' Start methods use
        // it.
        instance = this;
    }
    void Start ()
    {
        // Cached for AddSpecial, which shows the title popup through it.
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Afterwards SpecialCount, ItemImageControl.ItemBankCount and RoleModel.ImagesMax reflect the
    /// rows just loaded.
    /// </summary>
    public void InitBossModel()
    {
        InitBossCapa();
        InitSpecialBank();
        InitColBank();
    }
    /// <summary>
    /// Puts every capability back to level 0 with 0 experience, so CapaNum becomes CapaInital (0,
    /// 3000000, 8, 5) and every NextLevelExp becomes 100.
    /// </summary>
    public void InitBossCapa()
    {
        // BossModel
        for (int i=0; i<BossCapaCount; i++)
        {
            CapaLevel[i] = 0;
            CapaExp[i] = 0;
        }
        CapaNum = LevelToCapa(CapaLevel);
        NextLevelExp = NextLevelNeedExp(CapaLevel);
    }

    public RoleModel.ImageGroup GetBossImage()
    {
        // A BossImage whose index is not -1 is replaced by the default outfit, so only an image
        // marked -1 is returned as stored.
        if (BossImage.index != -1)
        {
            InitBossImage();
        }
        return BossImage;
    }
    public void InitBossImage()
    {
        // Initial BossImage
        if (BossImage.index != -1)
        {
            // -1 is the marker GetBossImage checks to decide whether to reset.
            BossImage.index = -1;
            // Seven parts in the order noted on each line; the Index values pick the default part
            // images.
            BossImage.Images = new RoleModel.ImageNature[7]
            {
                    new RoleModel.ImageNature() { Index= 0, OffsetX= 0, OffsetY= 0 },//Hair
                    new RoleModel.ImageNature() { Index= 28, OffsetX= 0, OffsetY= 0 },//Hat
                    new RoleModel.ImageNature() { Index= 8, OffsetX= 0, OffsetY= 0 },//Glasses
                    new RoleModel.ImageNature() { Index= 8, OffsetX= 0, OffsetY= 0 },//Moustache
                    new RoleModel.ImageNature() { Index= 0, OffsetX= 0, OffsetY= 0 },//Ear
                    new RoleModel.ImageNature() { Index= 0, OffsetX= 0, OffsetY= 0 },//Necklace
                    new RoleModel.ImageNature() { Index= 34, OffsetX= 0, OffsetY= 0 }//Clothes
            };
        }
    }

    public void InitItemImageList()
    {
        // Rebuilds the default layout when the beignUI help record is unset or CheckItemList
        // rejects the list; with short-circuiting, CheckItemList (which may reallocate the array)
        // only runs when the record is set.
        if (!UIManager.instance.GetHelpRecord(UIManager.HelpRecordEnum.beignUI) || !CheckItemList())
        {
            // The six items placed here (1, 3, 5, 9, 11, 17) are the same item images that
            // InitColListOnFirstGame marks as collected.
            ItemImageList[0] = -1; // bookshelf
            ItemImageList[1] = 9;
            ItemImageList[2] = -1;
            ItemImageList[3] = -1;
            ItemImageList[4] = -1;
            ItemImageList[5] = -1;
            ItemImageList[6] = -1;
            ItemImageList[7] = 11;
            ItemImageList[8] = 5;
            ItemImageList[9] = -1;
            ItemImageList[10] = 3;
            ItemImageList[11] = 17;
            ItemImageList[12] = -1;
            ItemImageList[13] = -1;
            ItemImageList[14] = -1;
            ItemImageList[15] = 1; // desk
            ItemImageList[16] = -1; // door
            ItemImageList[17] = -1;
            ItemImageList[18] = -1;
            ItemImageList[19] = -1;
            ItemImageList[20] = -1;
            ItemImageList[21] = -1;
            ItemImageList[22] = -1;
            ItemImageList[23] = -1;
            ItemImageList[24] = -1;
            ItemImageList[25] = -1;
            ItemImageList[26] = -1;
            ItemImageList[27] = -1;
            ItemImageList[28] = -1;
            ItemImageList[29] = -1;
            ItemImageList[30] = -1;
            ItemImageList[31] = -1;
            ItemImageList[32] = -1;
            ItemImageList[33] = -1;
            ItemImageList[34] = -1;
            ItemImageList[35] = -1;
            ItemImageList[36] = -1;
        }
    }
    public bool CheckItemList()
    {
        // Null or short lists are replaced by a zero-filled array of ItemPlaceCount slots and
        // reported invalid, so the caller resets the layout.
        if (ItemImageList==null)
        {
            ItemImageList = new int[ItemPlaceCount];
            return false;
        }
        if (ItemImageList.Length < ItemPlaceCount)
        {
            ItemImageList = new int[ItemPlaceCount];
            return false;
        }
        else
        {
            // One counter per item index; ItemBankCount comes from InitColBank.
            int[] itemcheck = new int[ItemImageControl.ItemBankCount];
            for (int i = 0; i < ItemImageList.Length; i++)
            {
                // An index at or beyond the bank size fails at once; negative values are empty
                // slots and are not counted.
                if (ItemImageList[i] >= itemcheck.Length)
                {
                    return false;
                }
                if (ItemImageList[i] >= 0 )
                {
                    itemcheck[ItemImageList[i]]++;
                }
            }
            bool noDuplicate = true;
            // Any item counted more than once fails, e.g. item 5 in two slots gives itemcheck[5] =
            // 2.
            for (int i = 0; i < itemcheck.Length; i++)
            {
                if (itemcheck[i] > 1)
                {
                    noDuplicate = false;
                }
            }
            return noDuplicate;
        }
    }

    /// <summary>
    /// Returns a copy, so callers cannot change the model's arrays through the result; GetCapaLevel
    /// and GetCapaExp do the same.
    /// </summary>
    public float[] GetCapaNum()
    {
        float[] fA = new float[BossCapaCount];
        for (int i = 0; i < BossCapaCount; i++)
        {
            fA[i] = CapaNum[i];
        }
        return fA;
    }
    public float[] GetCapaLevel()
    {
        float[] fA = new float[BossCapaCount];
        for (int i = 0; i < BossCapaCount; i++)
        {
            fA[i] = CapaLevel[i];
        }
        return fA;
    }
    public float[] GetCapaExp()
    {
        float[] fA = new float[BossCapaCount];
        for (int i = 0; i < BossCapaCount; i++)
        {
            fA[i] = CapaExp[i];
        }
        return fA;
    }
    /// <summary>
    /// Adds experience from one project's totals to the stored experience, plus a flat 30 per
    /// capability, then recomputes levels, stat values and thresholds. Example: with 0 stored
    /// Leadership experience and weekSum 50, experience becomes floor(50 * 0.2) + 0 + 30 = 40,
    /// still level 0 with 100 needed.
    /// </summary>
    public float[] CountExpInc(float dauSum, float incomSum,float CapaSum, float weekSum)
    {
        float[] fA = new float[BossCapaCount];
        fA[0] = Mathf.Floor(dauSum * RatioToExp[0]) + CapaExp[0] + 30;
        fA[1] = Mathf.Floor(incomSum * RatioToExp[1]) + CapaExp[1] + 30;
        fA[2] = Mathf.Floor(CapaSum * RatioToExp[2]) + CapaExp[2] + 30;
        fA[3] = Mathf.Floor(weekSum * RatioToExp[3]) + CapaExp[3] + 30;

        // The new array replaces CapaExp, so the returned array is the very object the model now
        // holds.
        CapaExp = fA;
        CapaLevel = ExpToLevel(fA);
        CapaNum = LevelToCapa(CapaLevel);
        NextLevelExp = NextLevelNeedExp(CapaLevel);
        return fA;
    }
    public int CountGoldCoin(float week)
    {
        // Adds 5% of the week count rounded down, e.g. 59 weeks adds floor(2.95) = 2 coins.
        GoldCoin += Mathf.FloorToInt(week * 0.05f);
        return GoldCoin;
    }
    public float[] ExpToLevel(float[] exp)
    {
        float[] fA = new float[BossCapaCount];
        for (int i = 0; i < BossCapaCount; i++)
        {
            if (exp[i] >= 100)
            {
                // Inverse of LevelToExpByOne; below 100 experience the level stays 0, e.g. 199
                // gives sqrt(132 / 33) = 2 while 198 gives level 1.
                fA[i] = Mathf.Floor(Mathf.Sqrt((exp[i] - 67) / 33));
            }
            else
            {
                fA[i] = 0;
            }
        }
        return fA;
    }
    /// <summary>
    /// Threshold of level + 1, e.g. level 2 needs 33 * 9 + 67 = 364.
    /// </summary>
    public float[] NextLevelNeedExp(float[] level)
    {
        float[] fA = new float[BossCapaCount];
        for (int i = 0; i < BossCapaCount; i++)
        {
            fA[i] = LevelToExpByOne(level[i] + 1);
        }
        return fA;
    }
    /// <summary>
    /// Threshold of the current level itself; together with NextLevelNeedExp it bounds a level's
    /// experience range.
    /// </summary>
    public float[] LevelNeedExp(float[] level)
    {
        float[] fA = new float[BossCapaCount];
        for (int i = 0; i < BossCapaCount; i++)
        {
            fA[i] = LevelToExpByOne(level[i]);
        }
        return fA;
    }
    /// <summary>
    /// Level 0 or below needs no experience; level 1 needs 100 and level 2 needs 199.
    /// </summary>
    public float LevelToExpByOne(float level)
    {
        if (level > 0)
            return Mathf.Floor(33 * level * level + 67);
        else
            return 0;
    } 
    /// <summary>
    /// e.g. Capa at level 3 is 8 + 3 * 1 = 11.
    /// </summary>
    public float[] LevelToCapa(float[] level)
    {
        float[] fA = new float[BossCapaCount];
        for (int i = 0; i < BossCapaCount; i++)
        {
            fA[i] = Mathf.Floor(CapaInital[i] + level[i] * CapaAddUnit[i]);
        }
        return fA;
    }

    //////// History
    public void AddHistory(string time, string gameName, QuestionModel.GameType gameType, string companyName, float CompanyRank, float dau, float GameRank, float profit)
    {
        History m_his = new History();
        // Looked up locally rather than through the field set in Start, so this does not depend on
        // Start having run.
        UIManager uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
        QuestionModel quesM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        m_his.companyName = companyName;
        // f0 writes the rank without decimals, e.g. 12.6 becomes 13.
        m_his.rank = CompanyRank.ToString("f0");
        // Assets come from QuestionModel.CompanyAssetsMax, not from a parameter.
        m_his.Assets = uiM.dataNormali(quesM.CompanyAssetsMax, 1);
        m_his.gameName = gameName;
        m_his.gameType = gameType;
        m_his.gameRank = GameRank;
        m_his.time = time;
        m_his.dau = uiM.dataNormali(dau, 1);
        m_his.profit = uiM.dataNormali(profit, 1);
        HistoryList.Add(m_his);
        Debug.Log("His count = " + HistoryList.Count);
    }

    /////// Collect title
    public void InitSpecialBank()
    {
        bool isCheck_func=false;

        if (SpecialBank.Count > 0)
        {
            SpecialBank.Clear();
        }
        List<string[]> CsvList = new List<string[]>();
        TextAsset SpecialData;
        // Loads the CSV text asset from a Resources folder by its path without extension.
        SpecialData = Resources.Load(SpecialDataPathName, typeof(TextAsset)) as TextAsset;
        if (!SpecialData)
        {
            Debug.Log("SpecialBank file open failed");
        }
        // Rows are split on CR LF line endings and then on commas, so no field can hold a comma.
        string[] linesData = SpecialData.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        for (int i=0; i< linesData.Length; i++)
        {
            CsvList.Add(linesData[i].Split(','));
        }

        // ss is reused across rows, but limitEvent gets a fresh array each row, so titles never
        // share event arrays.
        SpecialSt ss = new SpecialSt();
        // Parsing skips the first two rows and any row whose first column is not an integer, such
        // as an empty line; columns are index, text, reward, event count, then that many event
        // indexes.
        for(int l=2; l<CsvList.Count; l++)
        {
            int index;
            if (int.TryParse(CsvList[l][0], out index))
            {
                ss.index = index;
                ss.text = CsvList[l][1];
                if (isCheck_func)
                    Debug.Log("SpecialIndex: " + ss.index +"   "+ ss.text);
                ss.reward = int.Parse(CsvList[l][2]);
                int eventNum = int.Parse(CsvList[l][3]);
                ss.limitEvent = new int[eventNum];
                for (int eventIndex = 0; eventIndex < eventNum; eventIndex++)
                {
                    ss.limitEvent[eventIndex] = int.Parse(CsvList[l][4 + eventIndex]);
                }
                SpecialBank.Add(ss);
            }
        }
        // The static count now matches the loaded rows.
        SpecialCount = SpecialBank.Count;
    }
    public void InitSpecialGetList()
    {
        // Copies the saved flags into an array of SpecialCount, leaving titles beyond the saved
        // length false.
        SpecialGetList= new bool[SpecialCount];
        for (int i=0; i< SpecialGetListSave.Length; i++)
        {
            SpecialGetList[i] = SpecialGetListSave[i];
        }
        if (SpecialGetList.Length > SpecialGetListSave.Length)
        {
            for (int i = SpecialGetListSave.Length; i < SpecialGetList.Length; i++)
            {
                SpecialGetList[i] = false;
            }
        }
    }
    // Record the Max value of project
    public void RecordAtProjectOver(float Maxdau, float MaxdauSum, float MaxRank, int MaxWeek, float MaxProfit, float MaxLongProfit, float MaxCompanyRank, float MaxCompanyAss)
    {
        if (Maxdau > HisMaxDau)
        {
            HisMaxDau = Maxdau;
        }
        if (MaxdauSum > HisMaxDauSum)
        {
            HisMaxDauSum = MaxdauSum;
        }
        // Ranks count smaller as better, and 0 as no record yet, so the first recorded rank is
        // taken whatever its value.
        if (MaxRank < HisMaxRank || HisMaxRank == 0)
        {
            HisMaxRank = MaxRank;
        }
        if (MaxWeek > HisMaxWeek)
        {
            HisMaxWeek = MaxWeek;
        }
        if (MaxProfit > HisMaxProfit)
        {
            HisMaxProfit = MaxProfit;
        }
        if (MaxLongProfit > HisMaxLongProfit)
        {
            HisMaxLongProfit = MaxLongProfit;
        }
        if (MaxCompanyRank < HisMaxCompanyRank || HisMaxCompanyRank == 0)
        {
            HisMaxCompanyRank = MaxCompanyRank;
        }
        if (MaxCompanyAss > HisMaxCompanyAss)
        {
            HisMaxCompanyAss = MaxCompanyAss;
        }
    }
    public void AddRoleName(string m_name)
    {
        // Duplicates are ignored, so each name is held once; AddEvent does the same for event
        // indexes.
        if (!RoleNameList.Contains(m_name))
        {
            RoleNameList.Add(m_name);
        }
    }
    public void AddEvent(int EventIndex)
    {
        if (!EventIndexList.Contains(EventIndex))
        {
            EventIndexList.Add(EventIndex);
        }
    }
    public void AddSpecial(int AnsIndex)
    {
        // A size mismatch replaces the flags with a fresh all-false array, dropping earlier flags.
        if (SpecialGetList.Length != SpecialCount)
        {
            SpecialGetList = new bool[SpecialCount];
        }
        // Every title listing AnsIndex is granted; the flag stops a repeat reward, popup and event
        // if the index comes again.
        foreach (var sp in SpecialBank)
        {
            for (int i = 0; i < sp.limitEvent.Length; ++i)
            {
                if (sp.limitEvent[i] == AnsIndex)
                {
                    // sp.index is used directly as the flag position, so it has to be below
                    // SpecialCount.
                    if (!SpecialGetList[sp.index])
                    {
                        SpecialGetList[sp.index] = true;
                        AddGoldCoin(sp.reward);
                        // Pop UI
                        uiM.ShowRecordGetUI(sp);
                        // Add to YMEvent
                        YMEvent.instance.SetYMEvent(YMEvent.YMEventID.Special_Get, sp.text);
                    }
                }
            }
        }
    }
    public void AddGoldCoin(int num)
    {
        GoldCoin += num;
        // Negative amounts are accepted, and the balance is floored at zero, e.g. 10 plus -25
        // becomes 0.
        if (GoldCoin < 0)
        {
            GoldCoin = 0;
        }
    }
    /// <summary>
    /// Returns ItemImage0 for every item type.
    /// </summary>
    public string GetRandomItem(BoxUIcontrol.ItemType itemt)
    {
        string str;
        switch (itemt)
        {
            case BoxUIcontrol.ItemType.Item:
                str = "ItemImage0";
                break;
            default:
                str = "ItemImage0";
                break;
        }
        return str;
    }
    public void InitColListOnFirstGame()
    {
        string[] defaultItemList = { "ItemImage/ItemImage1","ItemImage/ItemImage3","ItemImage/ItemImage11","ItemImage/ItemImage17"
            ,"ItemImage/ItemImage9","ItemImage/ItemImage5"
            , "RoleImage/Hair (11)","RoleImage/Hair (28)", "RoleImage/Hat (7)", "RoleImage/Hat (13)"
            ,"RoleImage/Glasses (2)","RoleImage/Glasses (8)"
            ,"RoleImage/Mustache (1)","RoleImage/Mustache (8)"
            ,"RoleImage/Earings (1)"
            ,"RoleImage/Necklace (3)","RoleImage/Necklace (6)"
            ,"RoleImage/Clothes (4)","RoleImage/Clothes (34)"};
        // Each GetItem call also saves, so this writes save data once per entry, 19 times.
        foreach (string aString in defaultItemList)
        {
            GetItem(aString);
        }
    }
    public void InitColBank()
    {
        bool isCheck_func=false;

        if (CollectList.Count > 0)
        {
            CollectList.Clear();
        }

        List<string[]> CsvList = new List<string[]>();
        TextAsset CollectData;
        CollectData = Resources.Load(CollectListPathName, typeof(TextAsset)) as TextAsset;
        if (!CollectData)
        {
            Debug.Log("CollectBank file open failed");
        }
        // Same row and column splitting rules as InitSpecialBank.
        string[] linesData = CollectData.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        for (int i = 0; i < linesData.Length; i++)
        {
            CsvList.Add(linesData[i].Split(','));
        }

        CollectorSt cs = new CollectorSt();
        int maxItemindex = 0;
        // One maximum per role image type, indexed by the enum value cast to int, so the enum can
        // have at most seven values.
        int[] maxRoleIndex = new int[7] { 0, 0, 0, 0, 0, 0, 0 };
        // From row 2 on, rows with an integer index hold index, weight (parsed with invariant
        // culture so a dot is the decimal mark), path, item type name and role type name;
        // Enum.Parse throws on an unknown name.
        for (int j = 2; j < CsvList.Count; j++)
        {
            // TryParse writes straight into cs.index; cs is reused, but every field is set again
            // before it is added.
            if (int.TryParse(CsvList[j][0], out cs.index))
            {
                cs.weight = float.Parse(CsvList[j][1], CultureInfo.InvariantCulture);
                cs.Path = CsvList[j][2];
                cs.type = (BoxUIcontrol.ItemType)Enum.Parse(typeof(BoxUIcontrol.ItemType), CsvList[j][3]);
                cs.roleType = (RoleImageControl.RoleImage)Enum.Parse(typeof(RoleImageControl.RoleImage), CsvList[j][4]);
                cs.isCollect = false;
                if (isCheck_func)
                    Debug.Log("Collect  Path = " + cs.Path);

                if (cs.type == BoxUIcontrol.ItemType.Item)
                {
                    if (cs.index > maxItemindex)
                    {
                        maxItemindex = cs.index;
                    }
                }
                if (cs.type == BoxUIcontrol.ItemType.Role)
                {
                    if (cs.index>maxRoleIndex[(int)cs.roleType])
                    {
                        maxRoleIndex[(int)cs.roleType] = cs.index;
                    }
                }
                CollectList.Add(cs);
            } 
        }
        // Highest item index plus one, e.g. a highest index of 37 gives 38; CheckItemList sizes
        // its counters from it.
        ItemImageControl.ItemBankCount = maxItemindex + 1;
        // Hands over the array of the highest index per role type.
        RoleModel.ImagesMax = maxRoleIndex;
    }

    public void GetItem(string m_Path)
    {
        for (int i = 0; i < CollectList.Count; ++i)
        {
            // Only the first entry with this path is marked; an unknown path marks nothing, yet
            // the save below still runs.
            if (CollectList[i].Path.Equals(m_Path))
            {
                var cols = CollectList[i];
                cols.isCollect = true;
                CollectList[i] = cols;
                break;
            }
        }
        SaveDataModel.SaveData();
    }
    /// <summary>
    /// Same marking as GetItem, without saving.
    /// </summary>
    public void ReadItemData(string m_Path)
    {
        for (int i = 0; i < CollectList.Count; ++i)
        {
            if (CollectList[i].Path.Equals(m_Path))
            {
                var cols = CollectList[i];
                cols.isCollect = true;
                CollectList[i] = cols;
                break;
            }
        }
    }
    public CollectorSt FindCol(string m_Path)
    {
        // List.Find returns a default CollectorSt (null Path, index 0) when nothing matches.
        return CollectList.Find(col => col.Path.Equals(m_Path));
    }
    /// <summary>
    /// The first entry with a matching path decides; an unknown path reports false.
    /// </summary>
    public bool isCol(string m_Path)
    {
        bool isCollected = false;
        foreach (var col in CollectList)
        {
            if (col.Path.Equals(m_Path))
            {
                if (col.isCollect)
                {
                    isCollected = true;
                }
                break;
            }
        }
        return isCollected;
    }
}
