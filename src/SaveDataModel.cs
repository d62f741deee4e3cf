/*
 * Saves and restores the game's progress as one GameMakerData snapshot in a file under Unity's
 * persistent data folder. SaveData fills the static Data snapshot through GetData, which copies
 * values out of live scene components and singletons. Save then makes sure the save folder exists
 * and hands the struct to Record.SaveData. Read returns whatever Record.LoadData gives back, and
 * ResolveData pushes a loaded snapshot into the same components, applying floors and recomputing
 * derived values. Both GetData and ResolveData expect the objects named "questionModel" and
 * "gameManage" and the singleton instances to exist in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

public class SaveDataModel {
    //存档数据
    static public GameMakerData Data;
    //------------------Save------------------//
    static public void Save(GameMakerData data) {
        // The folder is created before the write so that Record.SaveData gets a path whose parent
        // directory exists, including on the very first save.
        CreateDirectory(Def.RecordDir);
        Record.SaveData(Def.GameMakerDataPath, data);
    }

    /// <summary>
    /// Returns whatever Record.LoadData yields for the fixed save path; the snapshot has no effect
    /// on the game until ResolveData is called on it.
    /// </summary>
    static public GameMakerData Read() {
        return Record.LoadData(Def.GameMakerDataPath);
    }

    static public void CreateDirectory(string path) {
        if (Directory.Exists(path))
            return;
        Directory.CreateDirectory(path);
    }
    /// <summary>
    /// Reports whether the file exists. When it does not, it logs the missing path and clears the
    /// help records through UIManager before returning false, so the check has a side effect beyond
    /// its answer.
    /// </summary>
    static public bool HaveData(string fname) {
        if (!File.Exists(fname)) {
            Debug.LogError("文件不存在:" + fname);
            UIManager.instance.ClearHelpRecord();
            return false;
        }
        return true;
    }

    static public void SaveData()
    {
        // Data is a static struct field, so calling GetData on it changes the stored snapshot
        // itself rather than a copy. Save then serializes that updated value, and any field
        // GetData skips keeps what the snapshot held before.
        Data.GetData();
        Save(Data);
    }
    public class Def {
        /// <summary>
        /// Application.persistentDataPath is Unity's per-platform writable folder; the save lives
        /// in its Save subfolder.
        /// </summary>
        public static readonly string RecordDir = Application.persistentDataPath + "/Save";
        public static readonly string GameMakerDataPath = RecordDir + "/GameMakerData.txt";
    }
    /// <summary>
    /// Marked Serializable so that its public fields, including the nested lists and arrays, can be
    /// written out as one record.
    /// </summary>
    [Serializable]
    public struct GameMakerData {
        /// <summary>
        /// GetData fills SaveDataVersion from GameManage but never sets GameVersion, and
        /// ResolveData reads neither value back.
        /// </summary>
        public float SaveDataVersion;
        public float GameVersion;
        //实名信息
        public GameManage.RealName realNameState;
        //游戏时长信息
        public float PlayTime;
        public int LastPlayYear;
        public int LastPlayMonth;
        public int LastPlayDay;
        //Boss数据
        public RoleModel.ImageGroup BossImage;
        public int[] ItemImageList;
        public float[] CapaLevel;
        public float[] CapaExp;
        public bool isProjectOver;

        //游戏数据
        public float[] currentData;
        public List<QuestionModel.tiggerType> isTigger;
        public QuestionModel.GameType gameType;
        public string gameName;
        public string companyName;
        public QuestionModel.Stage gameStage;
        public float dauMax;
        public float rankMax;
        public float currRank;
        public bool headhunter;
        public float dauSum;
        public float incomeSum;
        public float CapaSum;
        public float lastIncome;
        public float lastDAU;
        public float lastRank;
        public float lastBug;
        public float[] dauEveryWeek;
        public float DauReportMax;
        public float incomeReportMax;
        public float assessReportMax;
        public float bugReportMax;
        public float gameDiffcult;
        //中间变量
        public List<QuestionModel.EmploySt> employList;
        public int EmployIndex;
        public List<commentModel.commentSt> commentList;
        public tacticModel.tacticSt tacticCurr; // 当前战术
        public int MaxYear;
        public int GameMaxYear;
        public int yearCurr;
        public int monthCurr;
        public float weekForMonth;
        public float weekCurr;
        public float weekForReport;
        public int yearStart;
        public int monthStart;
        public List<BossModel.History> HistoryList;
        /// <summary>
        /// ResolveData loops over this array without a null check, so a loaded snapshot must carry
        /// it; only entries marked isShowed are replayed.
        /// </summary>
        public UIManager.HelpRecordSt[] HelpRecordList;
        public List<string> RoleNameList;
        public List<int> EventIndexList;
        //成就记录模块
        public float HisMaxDau;
        public float HisMaxDauSum;
        public float HisMaxRank;
        public int HisMaxWeek;
        public float HisMaxProfit;
        public float HisMaxLongProfit;
        public float HisMaxCompanyRank;
        public float HisMaxCompanyAss;
        /// <summary>
        /// Saved copy of BossModel.SpecialGetList. On load it is copied into a new array of
        /// BossModel.SpecialCount entries, so its length must not exceed that count.
        /// </summary>
        public bool[] SpecialGetListSave;
        //商店记录模块
        public int GoldCoin;
        /// <summary>
        /// On load this list is not assigned back to BossModel; instead, each entry with isCollect
        /// set is replayed through BossModel.ReadItemData using its Path.
        /// </summary>
        public List<BossModel.CollectorSt> CollectList;
        public bool isHaveCat;
        //公司数据
        public float CompanyAssets;
        public float CompanyAssetsMax;
        public float CompanyRank;
        public float CompanyRankMax;
        public List<QuestionModel.tiggerType> isProjectTigger;
        public List<QuestionModel.tiggerType> LastProjectTigger;
        public List<QuestionModel.tiggerType> isGameTigger;

        //EndProject参数存档
        public float WorldTime;
        public bool isGameOver;
        public bool isPlayMusic;
        public bool isPlaySound;
        public bool isActivation;
        //离职者选择储存
        public List<PersonModel.PersonSt> PersonBank;

        //游戏单独数据
        public float GameStartAsses;
        public float GameProfit;
        public float LongProfit;
        public float GameWeek;
        public float DNUStand;
        public float ARPUStand;
        public float SchedulePara;//工期
        public float DAUPara;//DAU
        public float IncomePara;//收入
        public QuestionModel.GameScale gameScale;
        public float[] CompanyAssHis;
        public List< QuestionModel.GameHisSt> GameHisList;
        /// <summary>
        /// Only the index of each pending question is stored; ResolveData turns each index back
        /// into a question with QuestionModel.GetQuestionByIndex, keeping the saved order.
        /// </summary>
        public List<int> PendingQuestionsIndexList;
        public List<QuestionModel.PlatDataSt> CurrPlatList;
        public List<QuestionModel.PlatDataSt> LastPlatList;
        public QuestionModel.SelfSaveData LastSelfData;
        public List<GameManage.CompanyAssests> CompanyAssestsList;
        //财报资金储存
        public float[] financResInWeek;//统计现金收入
        /// <summary>
        /// financResInWeek and financStartWeek are copied as a pair, and only when the week array
        /// is non-null on the side being copied from.
        /// </summary>
        public float financStartWeek;
        //Ads数据存储
        public int BoxAdsCount;
        /// <summary>
        /// Year, Month and Day hold the date part of AdsManager.LastBoxAdsShowTime; a Year of 0,
        /// the int default, marks that no date was stored.
        /// </summary>
        public int Year;
        public int Month;
        public int Day;
        //技能数据存储
        public List<EmploySkillManager.stSkillUse> skillUseRecord;
        public List<EmploySkillManager.stSkillUse> skillUnlockList;
        public GameMakerData NewDefault() {

            return this;
        }

        /// <summary>
        /// Copies live state into this snapshot by finding the holder objects by name and reading
        /// from BossModel, QuestionModel, commentModel, tacticModel, GameManage and the UIManager,
        /// PersonModel, AdsManager and EmploySkillManager singletons. GameObject.Find returns null
        /// for a missing object, so calling this outside the game scene throws. Lists and arrays
        /// are assigned by reference, so until they are written out the snapshot shares them with
        /// the live components.
        /// </summary>
        public void GetData() {

            SaveDataVersion = GameManage.instance.SaveDataVersion;
            //实名信息
            realNameState = GameManage.instance.realNameState;
            //游戏时长信息
            PlayTime = GameManage.instance.PlayTime;
            LastPlayYear = GameManage.instance.LastPlayYear;
            LastPlayMonth = GameManage.instance.LastPlayMonth;
            LastPlayDay = GameManage.instance.LastPlayDay;
            GameObject beModel = GameObject.Find("questionModel");
            // Boss模块
            BossModel beM = beModel.GetComponent<BossModel>();
            BossImage = beM.BossImage;
            ItemImageList = beM.ItemImageList;
            CapaExp = beM.CapaExp;
            CapaLevel = beM.CapaLevel;

            GameManage gm = GameObject.Find("gameManage").GetComponent<GameManage>();
            isProjectOver = gm.isProjectOver;

            QuestionModel qm = beModel.GetComponent<QuestionModel>();
            //游戏数据获取
            currentData = QuestionModel.currentData;
            isTigger = qm.isProjectTigger;
            gameType = qm.gameType;
            gameName = qm.gameName;
            companyName = qm.companyName;
            gameStage = QuestionModel.gameStage;
            dauMax = qm.dauMax;
            rankMax = qm.rankMax;
            currRank = qm.currRank;
            headhunter = qm.headhunter;
            dauSum = qm.dauSum;
            incomeSum = qm.incomeSum;
            CapaSum = qm.CapaSum;
            lastIncome = qm.lastIncome;          
            lastDAU = qm.lastDAU;
            lastRank = qm.lastRank;
            lastBug = qm.lastBug;
            dauEveryWeek = qm.dauEveryWeek;
            DauReportMax = qm.DauReportMax;
            incomeReportMax = qm.incomeReportMax;
            assessReportMax = qm.assessReportMax;
            bugReportMax = qm.bugReportMax;
            gameDiffcult = qm.gameDiffcult;
            //游戏中间数据
            commentModel cm = beModel.GetComponent<commentModel>();
            commentList = cm.commentList;
            tacticModel tm = beModel.GetComponent<tacticModel>();
            tacticCurr = tm.tacticCurr;
            MaxYear = GameManage.MaxYear;
            GameMaxYear = QuestionModel.GameMaxYear;
            yearCurr = gm.yearCurr;
            monthCurr = gm.monthCurr;
            weekForMonth = gm.weekForMonth;
            weekCurr = gm.weekCurr;
            weekForReport = gm.weekForReport;
            yearStart = gm.yearStart;
            monthStart = gm.monthStart;
            //成就记录模块
            HistoryList = beM.HistoryList;
            HelpRecordList = UIManager.instance.HelpRecordList;
            RoleNameList = beM.RoleNameList;
            EventIndexList = beM.EventIndexList;
            HisMaxDau = beM.HisMaxDau;
            HisMaxDauSum = beM.HisMaxDauSum;
            HisMaxRank = beM.HisMaxRank;
            HisMaxWeek = beM.HisMaxWeek;
            HisMaxProfit = beM.HisMaxProfit;
            HisMaxLongProfit = beM.HisMaxLongProfit;
            HisMaxCompanyRank = beM.HisMaxCompanyRank;
            HisMaxCompanyAss = beM.HisMaxCompanyAss;
            SpecialGetListSave = beM.SpecialGetList;
            //商店相关
            GoldCoin = beM.GoldCoin;
            CollectList = beM.CollectList;
            isHaveCat = beM.isHaveCat;
            //公司数据
            employList = qm.employList;
            EmployIndex = qm.EmployIndex;
            CompanyAssets = qm.CompanyAssets;
            CompanyAssetsMax = qm.CompanyAssetsMax;
            CompanyRank = qm.CompanyRank;
            CompanyRankMax = qm.CompanyRankMax;
            isProjectTigger = qm.isProjectTigger;
            LastProjectTigger = qm.LastProjectTigger;
            isGameTigger = qm.isGameTigger;
            //EndProject
            WorldTime = gm.WorldTime;
            isGameOver = gm.isGameOver;
            isPlayMusic = gm.isPlayMusic;
            isPlaySound = gm.isPlaySound;
            isActivation = gm.isActivation;

            PersonBank = PersonModel.instance.PersonBank;
            //游戏单独数据
            GameStartAsses= qm.GameStartAsses;
            GameProfit = qm.GameProfit;
            LongProfit = qm.LongProfit;
            GameWeek = qm.GameWeek;
            DNUStand = qm.DNUStand;
            ARPUStand = qm.ARPUStand;
            SchedulePara = qm.SchedulePara;
            DAUPara = qm.DAUPara;
            IncomePara = qm.IncomePara;
            gameScale = qm.gameScale;
            CompanyAssHis = qm.CompanyAssHis;
            GameHisList = qm.GameHisList;
            // A new list is built on each call so that indices from an earlier save do not pile
            // up.
            PendingQuestionsIndexList = new List<int>();
            foreach (var item in qm.PendingQuestionsList)
            {
                PendingQuestionsIndexList.Add(item.index);
            }
            CurrPlatList = qm.CurrPlatList;
            LastPlatList = qm.LastPlatList;
            LastSelfData = qm.LastSelfData;
            CompanyAssestsList = gm.CompanyAssestsList;
            //财报资金储存
            if (QuestionModel.instance.financResInWeek != null)
            {
                // When the live array is null, this block is skipped and the snapshot keeps the
                // values from its previous GetData call, because Data is reused between saves.
                financResInWeek = QuestionModel.instance.financResInWeek;
                financStartWeek = QuestionModel.instance.financStartWeek;
            }
            //Ads数据存储
            BoxAdsCount= AdsManager.instance.BoxAdsCount;
            // Only year, month and day are kept, so the time of day of the last box ad is dropped.
            Year = AdsManager.instance.LastBoxAdsShowTime.Year;
            Month= AdsManager.instance.LastBoxAdsShowTime.Month;
            Day = AdsManager.instance.LastBoxAdsShowTime.Day;
            //技能数据存储
            skillUseRecord = EmploySkillManager.instance.skillUseRecord;
            skillUnlockList = EmploySkillManager.instance.skillUnlockList;
        }

        /// <summary>
        /// Applies a loaded snapshot to the live scene, the reverse of GetData. It also recomputes
        /// values derived from the restored ones and raises some values to fixed floors. It needs
        /// the same named objects and singletons as GetData. HelpRecordList, SpecialGetListSave,
        /// CollectList, PersonBank and PendingQuestionsIndexList are iterated without null checks,
        /// so the loaded data must contain them.
        /// </summary>
        public void ResolveData() {
            GameObject beModel = GameObject.Find("questionModel");
            //实名信息
            GameManage.instance.realNameState = realNameState;
            //游戏时长信息
            GameManage.instance.PlayTime = PlayTime ;
            GameManage.instance.LastPlayYear = LastPlayYear;
            GameManage.instance.LastPlayMonth = LastPlayMonth;
            GameManage.instance.LastPlayDay = LastPlayDay;
            BossModel beM = beModel.GetComponent<BossModel>();
            beM.BossImage = BossImage;
            beM.ItemImageList = ItemImageList;
            beM.CapaExp = CapaExp;
            // CapaLevel has to be restored before the two calls below, which derive CapaNum and
            // NextLevelExp from it.
            beM.CapaLevel = CapaLevel;
            //经验计算模块同步
            beM.CapaNum = beM.LevelToCapa(beM.CapaLevel);
            //经验计算模块计算初始升级需求
            beM.NextLevelExp = beM.NextLevelNeedExp(beM.CapaLevel);

            GameManage gm = GameObject.Find("gameManage").GetComponent<GameManage>();
            gm.isProjectOver = isProjectOver;

            QuestionModel qm = beModel.GetComponent<QuestionModel>();
            //游戏数据获取
            QuestionModel.currentData = currentData;
            // qm.isProjectTigger is assigned again from isProjectTigger in the company block
            // below, and that later value is the one that stays.
            qm.isProjectTigger = isTigger;
            qm.gameType = gameType;
            qm.gameName = gameName;
            qm.companyName = companyName;
            QuestionModel.gameStage = gameStage;
            qm.dauMax = dauMax;
            qm.rankMax = rankMax;
            qm.currRank = currRank;
            qm.headhunter = headhunter;
            qm.dauSum = dauSum;
            qm.incomeSum = incomeSum;
            qm.CapaSum = CapaSum;
            qm.lastIncome = lastIncome;
            qm.lastDAU = lastDAU;
            qm.lastRank = lastRank;
            qm.lastBug = lastBug;
            qm.dauEveryWeek = dauEveryWeek;
            qm.DauReportMax = DauReportMax;
            qm.incomeReportMax = incomeReportMax;
            qm.assessReportMax = assessReportMax;
            qm.bugReportMax = bugReportMax;
            // A difficulty of zero or less, such as the float default 0, is replaced by 1.1.
            if (gameDiffcult >0)
            {
                qm.gameDiffcult= gameDiffcult;
            }
            else
            {
                qm.gameDiffcult = 1.1f;
            }
            // A null list leaves in place the employ list QuestionModel already holds.
            if (employList != null)
            {
                qm.employList = employList;
            }
            qm.EmployIndex = EmployIndex;
            //游戏中间数据
            commentModel cm = beModel.GetComponent<commentModel>();
            cm.commentList = commentList;
            tacticModel tm = beModel.GetComponent<tacticModel>();
            tm.tacticCurr = tacticCurr;
            // MaxYear is raised to at least 15 before use. The world duration is MaxYear * 12 * 4,
            // so a saved 10 becomes 15 and gives 720.
            if (MaxYear < 15)
                MaxYear = 15;
            GameManage.MaxYear = MaxYear;
            GameManage.instance.WorldTimeDura = MaxYear * 12 * 4;
            // GameMaxYear has a floor of 2 and the game duration is GameMaxYear * 52, so a saved 0
            // or 1 becomes 2 and gives 104, while a saved 3 gives 156.
            if (GameMaxYear < 2)
                GameMaxYear = 2;
            QuestionModel.GameMaxYear = GameMaxYear;
            QuestionModel.instance. gameDura = GameMaxYear * 52;

            gm.yearCurr = yearCurr ;
            gm.monthCurr = monthCurr;
            gm.weekForMonth = weekForMonth;
            gm.weekCurr = weekCurr;
            gm.weekForReport = weekForReport;
            gm.yearStart = yearStart;
            gm.monthStart = monthStart;
            //成就记录模块
            beM.HistoryList = HistoryList;
            // Each help record marked as shown is registered again through
            // UIManager.SetHelpRecord; unshown entries are skipped.
            for(int i=0;i<HelpRecordList.Length;i++)
            {
                if(HelpRecordList[i].isShowed)
                {                 
                    UIManager.instance.SetHelpRecord(HelpRecordList[i].HelpRecord);
                }
            }
            beM.RoleNameList = RoleNameList;
            beM.EventIndexList = EventIndexList;
            beM.HisMaxDau=HisMaxDau;
            beM.HisMaxDauSum = HisMaxDauSum;
            beM.HisMaxRank = HisMaxRank;
            beM.HisMaxWeek = HisMaxWeek;
            beM.HisMaxProfit = HisMaxProfit;
            beM.HisMaxLongProfit = HisMaxLongProfit;
            beM.HisMaxCompanyRank = HisMaxCompanyRank;
            beM.HisMaxCompanyAss = HisMaxCompanyAss;
            // A fresh array sized to the current BossModel.SpecialCount lets saves with fewer
            // entries load. For example, with 5 saved flags and a count of 8, indices 0–4 are
            // copied and indices 5–7 end up false. A saved array longer than the count would index
            // past the end of the new array.
            beM.SpecialGetList = new bool[BossModel.SpecialCount];
            for(int i=0;i< SpecialGetListSave.Length;i++)
            {
                beM.SpecialGetList[i] = SpecialGetListSave[i];
            }
            if(beM.SpecialGetList.Length>SpecialGetListSave.Length)
            {
                for (int i = SpecialGetListSave.Length; i < beM.SpecialGetList.Length; i++)
                {
                    beM.SpecialGetList[i] = false;
                }
            }
            //商店相关
            beM.GoldCoin = GoldCoin;
            
            foreach(var item in CollectList)
            {
                if(item.isCollect)
                {
                    beM.ReadItemData(item.Path);
                }
            }
            beM.isHaveCat = isHaveCat;
            //公司数据
            employList = qm.employList;
            qm.CompanyAssets = CompanyAssets;
            qm.CompanyAssetsMax = CompanyAssetsMax ;
            qm.CompanyRank = CompanyRank;
            qm.CompanyRankMax = CompanyRankMax;
            qm.isProjectTigger = isProjectTigger;
            qm.LastProjectTigger = LastProjectTigger;
            qm.isGameTigger = isGameTigger;
            //EndProject
            gm.WorldTime = WorldTime;
            gm.isGameOver = isGameOver;
            gm.isPlayMusic = isPlayMusic;
            gm.isPlaySound = isPlaySound;
            gm.isActivation = isActivation;
            // The person bank is reset first and each saved PersonSt is then applied with
            // ChangePersonData, so people not in the save keep their initial data.
            PersonModel.instance.InitPersonBank();
            foreach (var item in PersonBank)
            {
                PersonModel.instance.ChangePersonData(item);
            }
            //游戏单独数据
            qm.GameStartAsses = GameStartAsses;
            qm.GameProfit = GameProfit;
            qm.LongProfit = LongProfit;
            qm.GameWeek = GameWeek;
            qm.DNUStand = DNUStand;
            qm.ARPUStand = ARPUStand;
            qm.SchedulePara = SchedulePara;
            qm.DAUPara = DAUPara;
            qm.IncomePara = IncomePara;
            qm.gameScale = gameScale;
            qm.CompanyAssHis = CompanyAssHis;
            qm.GameHisList = GameHisList;
            // The pending list is emptied and rebuilt in saved order; GetQuestionByIndex decides
            // which question each stored index maps to.
            qm.PendingQuestionsList.Clear();
            foreach (var index in PendingQuestionsIndexList)
            {
                qm.PendingQuestionsList.Add(qm.GetQuestionByIndex(index));
            }
            qm.CurrPlatList = CurrPlatList;
            qm.LastPlatList = LastPlatList;
            qm.LastSelfData= LastSelfData ;
            gm.CompanyAssestsList = CompanyAssestsList;
            //财报资金储存
            if (financResInWeek != null)
            {
                QuestionModel.instance.financResInWeek = financResInWeek;
                QuestionModel.instance.financStartWeek= financStartWeek ;
            }
            //Ads数据存储
            AdsManager.instance.BoxAdsCount = BoxAdsCount;
            // A Year of 0 means no ad date was saved, so the current time is used instead.
            // Otherwise the stored parts rebuild a midnight DateTime, which throws if Month or Day
            // is out of range.
            if (Year > 0)
            {
                AdsManager.instance.LastBoxAdsShowTime = new System.DateTime(Year, Month, Day);
            }
            else {
                AdsManager.instance.LastBoxAdsShowTime =System.DateTime.Now;
            }
                //技能数据存储
                EmploySkillManager.instance.skillUseRecord = skillUseRecord ;
            EmploySkillManager.instance.skillUnlockList = skillUnlockList;

        }
    }
}
