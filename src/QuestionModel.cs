/*
 * Holds the simulation's numeric state and its random event system. The state covers a static
 * nine-slot currentData array, with slots named by projectData, plus per-platform stats,
 * employees, trigger history and game records. At start-up, initquestionBank parses a CSV text
 * resource into QuestionSt rows. getQuestionData then filters those rows with isQuestionHit,
 * adjusts their weights with changeWeight, drops any already pending, makes a weighted random pick
 * and fills its placeholders in standardQuestion. Answers and other effects go through
 * changeAllData, which scales each delta, routes players and bugs to platforms, clamps every slot
 * and sends before/after values to UIManager. Named follow-up effects run through callback, which
 * stores its arguments in the tempCB fields and then invokes a parameterless method of this
 * component by name.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;
using System.Globalization;
using UnityEngine.Networking;
using UnityEngine.Events;

public class QuestionModel : MonoBehaviour
{
    /// <summary>
    /// Singleton reference assigned in Awake; the rest of this class also reaches itself through
    /// it, for example instance.changeOneData.
    /// </summary>
    public static QuestionModel instance;

    public static int dataCount = 9;//player:0、income:1、bug:2、morale:3、balance:4、ranking:5、capa:6、Schedule:7、cost:8
    /// <summary>
    /// Static, so the values outlive any single component instance and are shared with every reader
    /// of QuestionModel.currentData. Changes normally go through changeAllData so that the clamps
    /// and UI refresh are applied.
    /// </summary>
    public static float[] currentData = new float[dataCount];//当前data
    /// <summary>
    /// Project length in years. ClearGameData and ClearProjectData reset it to 2, and AddTime
    /// extends it. gameDura is always recomputed as GameMaxYear * 52 right after it changes.
    /// </summary>
    public static int GameMaxYear = 2;

    private UIManager uiManager;
    private GameManage gameM;
    private PersonModel PersonM;
    /// <summary>
    /// Arguments stored by callback just before it invokes the named method, which reads them
    /// instead of taking parameters. They keep their values until the next callback overwrites
    /// them, so only a method reached through callback should rely on them.
    /// </summary>
    private string tempCBFunc;//CallBack返回函数
    private string tempCBStr1;
    private string tempCBStr2;
    private float tempCBNum1;
    private float tempCBNum2;
    private float tempCBNum3;
    private float tempCBNum4;
    private float tempCBNum5;

    /// <summary>
    /// Company-level record kept across projects. Its fields mirror the loose public fields below.
    /// </summary>
    public struct CompanyData//公司级,跨游戏保留数据
    {
        public string companyName;//公司名

        //人力成本
        public float PersonCost;
        public float CompanyCost;
        public float Bug;
        public List<tiggerType> LastProjectTigger;//上次项目事件触发状态
        public float CompanyAssets;//公司资产，游戏刚开始的时候，数值一致,游戏结束会回归原值

        public List<tiggerType> isGameTigger;//触发过的事件
        public List<EmploySt> employList;//雇佣的员工表
        public int EmployIndex;
    }
    public CompanyData currCompanyData;

    /// <summary>
    /// Project-level record. The per-project tuning values it lists are kept as loose fields on
    /// this class and set by initProjectData.
    /// </summary>
    public struct GameData//项目级数据，临时数据用于被主管控制，跨公司不保留
    {
        public string gameName;//游戏名
        public GameType gameType;//游戏类型
        public float DAU;
        public float profit;
        public float ranking;
        public float Schedule;
        public float DNUStand;
        public float ARPUStand;
        public float SchedulePara;
        public List<tiggerType> isProjectTigger;//触发过的事件
        public List<PlatDataSt> PlatList;//每个平台的数据
        public tacticModel.tacticSt tacticCurr;//当前战略
    }
    public GameData currGameData;

    public string gameName;
    public string companyName;
    public GameType gameType;//老板自己的游戏类型

    //成本系数
    public float PersonCost;
    public float CompanyCost;
    public float SelfBug;
    //游戏开发数据
    public GameScale gameScale;
    public float GameStartAsses;
    public float GameProfit;
    public float LongProfit;
    public float GameWeek;
    /// <summary>
    /// Static stage shared by every reader. changeAllData and isQuestionHit both branch on it, so
    /// it must be set before effects that depend on the stage are applied.
    /// </summary>
    public static Stage gameStage;
    //资产
    public float dauMax;
    public float rankMax;
    public float currRank;

    public bool headhunter;

    //数据统计
    public float dauSum;
    public float incomeSum;
    public float CapaSum;
    //excel制作
    public float lastIncome;
    public float lastDAU;
    public float lastRank;
    public float lastBug;
    //显示统计
    public float remainNum;
    public float ARPUNum;
    public float DUNNum;

    /// <summary>
    /// Filled by initquestionBank from the CSV resource. lookupData works on copies, so weight
    /// changes never write back into this list.
    /// </summary>
    List<QuestionSt> questionBank = new List<QuestionSt>();//问题库
    /// <summary>
    /// Each entry pairs an event index with the project week it fired. setTigger keeps at most one
    /// entry per index; ClearProjectData copies the list to LastProjectTigger before clearing it.
    /// </summary>
    public List<tiggerType> isProjectTigger = new List<tiggerType>();//触发过的事件
    public List<tiggerType> LastProjectTigger = new List<tiggerType>();//上次项目事件触发状态
    string questionsDataPathName = "Config/QuestionsBank";
    /// <summary>
    /// Replaced by callback with the caller's array reference, not with a copy.
    /// </summary>
    float[] tempCBResult = new float[dataCount];

    /// <summary>
    /// With the default of 2 years this gives 104 weeks, matching the length of dauEveryWeek.
    /// </summary>
    public int gameDura = GameMaxYear * 52;
    /// <summary>
    /// initProjectData clamps this into [gameDiffcultMin, gameDiffcultMax] before multiplying the
    /// game-type parameters by it. For example, 3 becomes 2 and 1 becomes 1.2.
    /// </summary>
    public float gameDiffcult = 1.5f;//难度
    public float gameDiffcultMin = 1.2f;
    public float gameDiffcultMax = 2f;
    public int protectWeek = 8;//周必产数量
    float moraleStand = 60f;

    //----平台数据，关于平台结算数据 DUN ARPU 游戏阶段
    public float DNUStand = 1500f;//每萌新流水
    public float ARPUStand = 0.15f;//平均获取RMB

    public float DauReportMax;
    public float incomeReportMax;
    public float assessReportMax;
    public float bugReportMax;

    public Emphasis currEmphasis;

    //-----平台花费数据
    public float SchedulePara = 1;//关于日程部分的数据调整系数
    public float DAUPara = 1f;
    public float IncomePara = 1;
    /// <summary>
    /// Weekly history buffers. dauEveryWeek is zeroed by initProjectData and resampled by AddTime
    /// when the project is lengthened.
    /// </summary>
    public float[] CompanyAssHis = new float[120];
    public float[] dauEveryWeek = new float[104];
    /// <summary>
    /// Runs before Start, so the singleton is available to other components' Start methods.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Looks up managers by GameObject name. changeAllData and isQuestionHit use uiManager and
    /// gameM, so neither should run before this has completed.
    /// </summary>
    void Start()
    {
        uiManager = GameObject.Find("uiManager").GetComponent<UIManager>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        PersonM = GetComponent<PersonModel>();
    }

    public void clearList()
    {
        currEmphasis = Emphasis.Ave;
    }
    /// <summary>
    /// Summary of a finished game, appended by AddGameHis and ranked by profit in GetTopGame and
    /// GetTopThreeGame.
    /// </summary>
    [System.Serializable]
    public struct GameHisSt
    {
        public string GameName;
        public GameType gameType;
        public float yearStart;
        public float monthStart;
        public float yearEnd;
        public float monthEnd;

        public float Rank;
        public float PlayerSum;
        public float Profit;
    }
    /// <summary>
    /// Sorted in place by profit, descending, each time GetTopGame or GetTopThreeGame runs, so
    /// index order changes after those calls.
    /// </summary>
    public List<GameHisSt> GameHisList = new List<GameHisSt>();


    //运营数据

    private int onlineWeek;
    //公司数据
    public float CompanyAssets;//公司总资产
    public float CompanyAssetsMax;
    public float CompanyRank;
    public float CompanyRankMax;
    public List<tiggerType> isGameTigger = new List<tiggerType>();//触发过的事件
    public List<EmploySt> employList = new List<EmploySt>();//雇佣的员工表
    public int EmployIndex;
    /// <summary>
    /// Questions already picked but not yet answered. getQuestionDataInPend reads the first one,
    /// and checkupQuestionList keeps any question with a pending index from being drawn again.
    /// </summary>
    public List<QuestionSt> PendingQuestionsList = new List<QuestionSt>();

    /// <summary>
    /// Per-platform stats. Player and Bug hold each platform's share of the totals in
    /// currentData[0] and currentData[2]; isOnPlat decides whether AddBug and AddPlayer route into
    /// it.
    /// </summary>
    [System.Serializable]
    public struct PlatDataSt
    {
        public string PlatName;
        public bool isOnPlat;
        //平台建设
        public int Level;
        public float Bills;
        public float Income;
        public float Player;
        public float Bug;
        public float Morale;//平台口碑
        public float Division;
        //游戏建设
        public bool isSolveBug;
        public bool isAdvert;
    }

    /// <summary>
    /// Both lists hold structs, so every update copies an element, edits the copy and writes it
    /// back by index; editing a copy alone changes nothing in the list.
    /// </summary>
    public List<PlatDataSt> CurrPlatList = new List<PlatDataSt>();
    public List<PlatDataSt> LastPlatList = new List<PlatDataSt>();
    [System.Serializable]
    public struct SelfSaveData
    {
        public float PersonCost;
        public float Reward;
        public float Player;
        public float Income;
        public float Bug;
        public float Morale;
        public bool isSolveBug;
        public bool isReward;
    }
    public SelfSaveData LastSelfData;
    /// <summary>
    /// Resets every platform's stats but keeps its name and Morale. LastPlatList is rebuilt as a
    /// snapshot of the reset entries, so current and last start out equal.
    /// </summary>
    public void clearPlatList()
    {
        LastPlatList.Clear();
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            PlatDataSt temp = CurrPlatList[i];
            temp.isOnPlat = false;
            temp.Level = 0;
            temp.Bills = 0f;
            temp.Income = 0f;
            temp.Player = 0f;
            temp.Bug = 0f;
            temp.Division = 0.5f;
            temp.isSolveBug = false;
            temp.isAdvert = false;

            CurrPlatList[i] = temp;
            LastPlatList.Add(temp);
        }
    }
    public void initModel()
    {
        initquestionBank();
    }
    /// <summary>
    /// Company-level reset. currentData is left alone; initCompanyData sets that.
    /// </summary>
    public void ClearGameData()
    {
        gameStage = Stage.Idle;
        employList.Clear();
        isGameTigger.Clear();
        isProjectTigger.Clear();
        CompanyAssets = 3000000f;
        GameMaxYear = 2;
        gameDura = GameMaxYear * 52;
    }
    /// <summary>
    /// The trigger history is copied before it is cleared, so conditions on the previous project
    /// can still read it afterwards.
    /// </summary>
    public void ClearProjectData()
    {//项目数据需要设置，开始的时候设置一次，项目结束的时候调整一次
     //在项目刚结束的时候 还需要一个currentData
        gameStage = Stage.Idle;
        LastProjectTigger = new List<tiggerType>(isProjectTigger);
        isProjectTigger.Clear();
        instance.ClearPendingQuestionsList(EventType.Question);
        currentData[0] = 0f;
        currentData[4] = 0f;
        currentData[5] = 1f;
        currentData[7] = 0f;
        // Platform bug shares are subtracted from the total below, so only the self share carries
        // into the next project. The boss value GetCapaNum()[2] is then removed, with a floor of
        // 0. For example, a total of 50 with platform shares 10 and 15 leaves 25; a capa value of
        // 5 then leaves 20.
        float bugInProj = currentData[2];
        LastPlatList.Clear();
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            PlatDataSt temp = CurrPlatList[i];
            temp.isOnPlat = false;
            temp.Level = 0;
            temp.Bills = 0f;
            temp.Income = 0f;
            temp.Player = 0f;
            bugInProj -= temp.Bug;
            temp.Bug = 0f;
            temp.Division = 0.5f;
            temp.isSolveBug = false;
            temp.isAdvert = false;

            CurrPlatList[i] = temp;
            LastPlatList.Add(temp);
        }
        currentData[2] = bugInProj - BossModel.instance.GetCapaNum()[2] > 0 ? bugInProj - BossModel.instance.GetCapaNum()[2] : 0;
        SelfBug = currentData[2];
        // Runs the full changeAllData path, which also clamps every slot and refreshes the top
        // bar. gameStage is already Idle, so no rank decay or player change happens here.
        changeOneData("self", BossModel.instance.GetCapaNum()[3], 3, false);
        GameMaxYear = 2;
        gameDura = GameMaxYear * 52;
    }
    /// <summary>
    /// Removes only entries of the given type; other pending events stay queued.
    /// </summary>
    public void ClearPendingQuestionsList(EventType m_EventType)
    {
        PendingQuestionsList.RemoveAll(a => a.eventType == m_EventType);
    }
    /// <summary>
    /// Seeds the company slots from the boss capability array. For example, a capa value of 10
    /// gives 25 starting bugs, and any value of 35 or more gives 0. The cost slot starts at
    /// PersonCost.
    /// </summary>
    public void initCompanyData()
    {
        float[] capaData = BossModel.instance.GetCapaNum();
        instance.PersonCost = 30000;
        instance.CompanyCost = 60000;
        currentData[8] = PersonCost;
        currentData[1] = capaData[1];
        currentData[6] = capaData[2] + 6;
        currentData[2] = 35 - capaData[2] >= 0 ? 35 - capaData[2] : 0;
        currentData[3] = 50 + capaData[3];
    }
    /// <summary>
    /// Starts a project: zeroes the weekly history, sets the starting rank score and bugs from the
    /// boss, and clamps difficulty. It then picks per-type tuning values and resets the report
    /// maxima and running totals.
    /// </summary>
    public void initProjectData()
    {
        for (int i = 0; i < dauEveryWeek.Length; i++)
        {
            dauEveryWeek[i] = 0f;
        }
        headhunter = false;
        float[] capaData = GetComponent<BossModel>().GetCapaNum();
        currentData[5] = 1f + capaData[0];//与老板当前能力有关
        // Adds to the bugs carried over rather than replacing them. A capa value of 12 adds 8; 20
        // or more adds nothing.
        currentData[2] += 20 - capaData[2] >= 0 ? 20 - capaData[2] : 0;//开发初期的bug与老板能力有关
        currentData[7] = 0f;

        GameProfit = 0f;
        LongProfit = 0f;
        GameWeek = 1f;
        if (gameDiffcult < gameDiffcultMin)
        {
            gameDiffcult = gameDiffcultMin;
        }
        if (gameDiffcult > gameDiffcultMax)
        {
            gameDiffcult = gameDiffcultMax;
        }
        // For common, Brains, Card, Action, SLG and Chess the tuning values are left as they were.
        // The default branch runs only for a value outside the enum's named members.
        switch (gameType)
        {
            case GameType.MOBA:
                SchedulePara = 0.8f;//300%
                DAUPara = 0.34f * gameDiffcult;//54%
                IncomePara = 1.44f * gameDiffcult;//94.5%
                DNUStand = 609f * gameDiffcult;//游戏数据基础数据
                ARPUStand = 0.162f * gameDiffcult;
                break;
            case GameType.RPG:
                SchedulePara = 0.64f;//150%
                DAUPara = 0.048f * gameDiffcult;//9%
                IncomePara = 9.6f * gameDiffcult;//3060%
                DNUStand = 58.8f * gameDiffcult;
                ARPUStand = 2.28f * gameDiffcult;
                break;
            case GameType.SIM:
                SchedulePara = 0.8f;//250%
                DAUPara = 0.2f * gameDiffcult;//35%
                IncomePara = 2.4f * gameDiffcult;//160%
                DNUStand = 231f * gameDiffcult;
                ARPUStand = 0.2268f * gameDiffcult;
                break;
            case GameType.Rest:
                SchedulePara = 1.2f;//100%
                DAUPara = 0.42f * gameDiffcult;//75%
                IncomePara = 0.84f * gameDiffcult;//80%
                DNUStand = 546f * gameDiffcult;
                ARPUStand = 0.0756f * gameDiffcult;
                break;
            case GameType.Inde:
                SchedulePara = 1.6f;//100%
                DAUPara = 0.32f * gameDiffcult;//70%
                IncomePara = 0.96f * gameDiffcult;//40%
                DNUStand = 420f * gameDiffcult;
                ARPUStand = 0.0756f * gameDiffcult;
                break;
            case GameType.common:
                break;
            case GameType.Brains:
                break;
            case GameType.Card:
                break;
            case GameType.Action:
                break;
            case GameType.SLG:
                break;
            case GameType.Chess:
                break;
            default:
                SchedulePara = 0.8f;//300%
                DAUPara = 0.2f * gameDiffcult;//54%
                IncomePara = 1.2f * gameDiffcult;//94.5%
                DNUStand = 252f * gameDiffcult;//游戏数据基础数据
                ARPUStand = 0.108f * gameDiffcult;
                break;
        }
        // Baselines for the first report; lastDAU starts at 0 because there are no players during
        // development.
        lastBug = currentData[2];
        lastDAU = 0f;
        lastIncome = currentData[1];
        lastRank = currentData[5];
        DauReportMax = 100000f;
        incomeReportMax = 2250000f;
        assessReportMax = 10f;
        bugReportMax = 50f;

        currentData[0] = 0f;
        dauMax = 0f;
        dauSum = 0f;
        rankMax = 0f;
        incomeSum = 0f;
        CapaSum = 0f;
    }
    /// <summary>
    /// Applies a nine-slot delta to currentData. It scales the delta when forPara is set, routes
    /// players and bugs through the platform split, clamps every slot, updates company totals and
    /// maxima, refreshes the UI and checks for bankruptcy. m_Week multiplies the per-week schedule
    /// gain and rank decay, so the default 0 adds neither.
    /// </summary>
    public void changeAllData(string m_PlatName, float[] m_result, bool forPara, float m_Week = 0f)//几个unit后开始结算月结
    {
        // Works on a copy, so the caller's array (often a question's answer row) is never altered.
        float[] result = new float[dataCount];
        for (int i = 0; i < dataCount; i++)
        {
            result[i] = m_result[i];
        }

        // Values before the change, passed to showTopData with the new values after it.
        float dauStart = currentData[0];
        float incomeStart = currentData[1];
        float rankStart = currRank;
        float moraleStart = currentData[3];
        float bugStart = currentData[2];
        float schStart = currentData[7];
        // Outside Opera, player changes are dropped entirely; GameOpera sets the stage first for
        // this reason.
        if (gameStage != Stage.Opera)
        {
            result[0] = 0f;//gamestate 进行限制
        }
        if (gameStage == Stage.Develop)
        {
            result[7] += 1f * m_Week;//gamestate 进行限制
        }
        if (gameStage == Stage.Develop || gameStage == Stage.Opera)
        {
            result[5] += (GetRankDecByWeek() * m_Week);

        }//如果有排名，那么每一次的都会降下去

        // Capability bonus: capa / 12, capped at 30%. A capa of 120 gives 10, so gains grow by 10%
        // and losses shrink by 10% in countCapaPara. The rank bonus is capped at 30 even though
        // GetRankPara can return 50.
        if (forPara)
        {
            float[] capaData = GetComponent<BossModel>().GetCapaNum();
            float capaChange = currentData[6] / 12f;
            capaChange = capaChange > 30f ? 30f : capaChange;

            float rankChange = GetRankPara(currentData[5]);
            rankChange = rankChange > 30 ? 30 : rankChange;

            // Balance is clamped to [-100, 100], so both factors fall in [0.5, 1.5] and always sum
            // to 2. A balance of 40 gives moraleChange 1.2 and balanceChange 0.8, favouring
            // players over income; a negative balance does the reverse.
            float moraleChange = 1f + currentData[4] / 2f / 100f;
            float balanceChange = 1f - currentData[4] / 2f / 100f;
            //--------------开发速度
            result[7] = countCapaPara(result[7] * SchedulePara, capaChange, true) * GameScaleData[(int)gameScale].ParaScd;

            //-----------------dau
            if (result[0] > 0f)//正收益的情况下会有平衡性区分
            {
                result[0] = countCapaPara(result[0] * DAUPara, capaChange, true) * GameScaleData[(int)gameScale].ParaG * moraleChange * (1f + rankChange / 100f);
            }
            else
            {
                result[0] = countCapaPara(result[0] * DAUPara, capaChange, true) * GameScaleData[(int)gameScale].ParaB * balanceChange;
            }

            //------------------income
            if (result[1] > 0f)//正收益的情况下会有平衡性区分
            {
                result[1] = countCapaPara(result[1] * IncomePara, capaChange, true) * GameScaleData[(int)gameScale].ParaG * balanceChange;
            }
            else
            {
                result[1] = countCapaPara(result[1] * IncomePara, capaChange, true) * GameScaleData[(int)gameScale].ParaB * moraleChange;
            }

            //---------------bug
            result[2] = countCapaPara(result[2], capaChange, false);

            //---------------posphrase
            if (result[5] > 0f)
            {
                result[5] = countCapaPara(result[5], capaChange, true) * GameScaleData[(int)gameScale].ParaB / 4f;
            }
            else
            {
                result[5] = countCapaPara(result[5], capaChange, true) * GameScaleData[(int)gameScale].ParaG / 4f;
            }




        }
        // Slots 0 and 2 are skipped here because they must pass through AddPlayer and AddBug.
        // Those return only the amount actually absorbed after the per-platform floors at 0.
        for (int i = 0; i < result.Length; i++)
        {
            if (i != 2 && i != 0)
            {
                currentData[i] += result[i];
            }
        }
        currentData[2] += AddBug(m_PlatName, result[2]);
        currentData[0] += AddPlayer(m_PlatName, result[0]);
        currentData[0] = currentData[0] < 0f ? 0f : currentData[0];

        // Cash floor is -1,000,000, which also triggers the game-over check below. Morale is kept
        // in 0–100, balance in -100–100, schedule in 0–100, rank score at least 1; bugs, capa,
        // players and cost have no negative values.
        currentData[1] = currentData[1] > -1000000f ? currentData[1] : -1000000f;
        currentData[2] = currentData[2] < 0f ? 0f : currentData[2];
        currentData[3] = currentData[3] > 100f ? 100f : currentData[3];
        currentData[3] = currentData[3] < 0f ? 0f : currentData[3];
        currentData[4] = currentData[4] > 100f ? 100f : currentData[4];
        currentData[4] = currentData[4] < -100f ? -100f : currentData[4];
        currentData[5] = currentData[5] < 1f ? 1f : currentData[5];
        currentData[6] = currentData[6] < 0f ? 0f : currentData[6];
        currentData[7] = currentData[7] < 0f ? 0f : currentData[7];
        currentData[7] = currentData[7] > 100f ? 100f : currentData[7];
        currentData[8] = currentData[8] < 0f ? 0f : currentData[8];
        // Converts the rank score into a displayed position with countRank, and compares the
        // result with rankStart to show the change.
        currRank = countRank(currentData[5]);


        CompanyAssets = currentData[1];
        CompanyRank = GameManage.instance.CountCompanyRank(companyName, CompanyAssets);
        // Only the morale delta reaches employees, one fifth of it as whole points; see
        // ChangeEmployMorale.
        ChangeEmployMorale(result[3]);
        if (gameStage != Stage.Idle)
        {
            GameProfit = CompanyAssets - GameStartAsses;
        }
        if (currentData[0] > dauMax)
        {
            dauMax = currentData[0];
        }
        if (currentData[5] > rankMax)
        {
            rankMax = currentData[5];
        }
        if (CompanyAssetsMax < CompanyAssets)
        {
            CompanyRankMax = CompanyRank;
            CompanyAssetsMax = CompanyAssets;
        }
        // Positive deltas are counted four times.
        dauSum += result[0] > 0f ? (result[0] * 4f) : 0f;
        incomeSum += result[1] > 0f ? (result[1] * 4f) : 0f;
        CapaSum = currentData[6];
        uiManager.showTopData(dauStart, incomeStart, rankStart, moraleStart, bugStart, schStart, currentData[0], currentData[1], currRank, currentData[3], currentData[2], currentData[7]);
        // Shows the game-over box only if no other message is open, so repeated calls while it is
        // showing add nothing.
        if (currentData[1] <= -1000000f)
        {
            if (!UIManager.instance.isHaveMessage())
                uiManager.ShowMessageBox("钱呢？这就没啦？创业好难，只能回去继承家产了...", "游戏结束", gameObject, GameManage.instance.ChangeUIToOverUI);
        }
    }

    /// <summary>
    /// Rank score decay per week, growing with the global week. For example, week 75 gives -10 and
    /// week 200 gives -50.
    /// </summary>
    private float GetRankDecByWeek()
    {
        float tempWeekCurr = GameManage.instance.weekCurr;
        if (tempWeekCurr < 30)
        {
            return 0f;
        }
        else if (tempWeekCurr < 70)
        {
            return -5f;

        }
        else if (tempWeekCurr < 85)
        {
            return -10f;

        }
        else if (tempWeekCurr < 110)
        {
            return -15f;

        }
        else if (tempWeekCurr < 130)
        {
            return -22f;

        }
        else if (tempWeekCurr < 160)
        {
            return -30f;

        }
        else if (tempWeekCurr < 180)
        {
            return -40f;
        }
        else
        {
            return -50f;
        }


    }
    /// <summary>
    /// Maps a rank score to a percentage bonus. Below 500 gives -30, below 1000 gives -20, below
    /// 1500 gives -5. From 1500 the bonus is 10 below 2000, 15 below 2500, 20 below 3000, 30 below
    /// 3500, and 50 above that.
    /// </summary>
    public float GetRankPara(float m_rank)
    {
        if (m_rank < 500)
        {
            return -30;
        }
        if (m_rank < 1000f)
        {
            return -20;
        }
        else if (m_rank < 1500)
        {
            return -5;
        }
        if (m_rank < 1500f)
        {
            return 5;
        }
        else if (m_rank < 2000)
        {
            return 10;
        }
        if (m_rank < 2500f)
        {
            return 15;
        }
        else if (m_rank < 3000)
        {
            return 20;
        }
        if (m_rank < 3500f)
        {
            return 30;
        }
        else
        {
            return 50;
        }
    }

    /// <summary>
    /// Scales m_num by m_para percent toward or away from zero. With m_para 10 and isUp: 100
    /// becomes 110 and -100 becomes -90. With isUp false: 100 becomes 90 and -100 becomes -110.
    /// Zero stays zero.
    /// </summary>
    public float countCapaPara(float m_num, float m_para, bool isUp)
    {
        float returnNum = 0f;
        if (isUp)
        {//如果为正向增长，那么就会进行增加效果
            if (m_num > 0f)
            {
                returnNum = m_num * ((100 + m_para) / 100f);
            }
            else
            {
                returnNum = m_num * ((100 - m_para) / 100f);
            }
        }
        else
        {//如果为反向增长，那么就会进行减去效果
            if (m_num > 0f)
            {
                returnNum = m_num * ((100 - m_para) / 100f);
            }
            else
            {
                returnNum = m_num * ((100 + m_para) / 100f);
            }
        }
        return returnNum;
    }
    /*根据游戏当前进度来计算期望排行榜分数 
     * 883999:1
     * 220999:2
     * 55249:3
     * 
     */
    public float countRank(float rankNum)
    {
        // Higher scores give smaller (better) positions. A score of 1380 gives sqrt(1,000,000) =
        // 1000, which makes position 500. A score of 0 gives 1500, and large scores are held at 1.
        float sqrRank = Mathf.Floor(Mathf.Sqrt(rankNum / 0.00138f));
        sqrRank = 1500f - sqrRank;
        sqrRank = sqrRank < 1f ? 1f : sqrRank;
        return sqrRank;
    }
    /// <summary>
    /// Builds a zeroed delta with one slot set and sends it through changeAllData with m_Week 0, so
    /// it never adds schedule or rank decay.
    /// </summary>
    public void changeOneData(string m_PlatName, float num, int index, bool forPara)
    {
        float[] tempResult = new float[dataCount];
        for (int i = 0; i < tempResult.Length; i++)
        {
            tempResult[i] = 0;
        }//清零处理
        tempResult[index] = num;
        changeAllData(m_PlatName, tempResult, forPara);
    }

    /// <summary>
    /// Converts a raw value into a bounded display length. Each type has its own full-scale value
    /// and result cap, and the result is clamped at 0 from below. For example, morale 50 gives
    /// 22.5, bugs 100 give 23, and a schedule of 100 gives the full 720. "ranking" always gives 0,
    /// and an unknown type gives 100.
    /// </summary>
    public float dataSafeCount(string type, float num)
    {
        float returnNum;
        float temp = 100f;
        float resultNum;
        switch (type)
        {
            case "dau":
                temp = 48f;
                resultNum = (num / (DNUStand * 1000f)) * temp;
                resultNum = resultNum > temp ? temp : resultNum;
                resultNum = resultNum < 0f ? 0f : resultNum;
                returnNum = resultNum;
                break;
            case "income":
                temp = 45f;
                resultNum = (num / (DNUStand * 8f * ARPUStand * 7f * 400f)) * temp;
                resultNum = resultNum > temp ? temp : resultNum;
                resultNum = resultNum < 0f ? 0f : resultNum;
                returnNum = resultNum;
                break;
            case "ranking":
                temp = 49f;
                returnNum = 0f;
                break;
            case "morale":
                temp = 45f;
                resultNum = (num / 100f) * temp;
                resultNum = resultNum > temp ? temp : resultNum;
                resultNum = resultNum < 0f ? 0f : resultNum;
                returnNum = resultNum;
                break;
            case "bug":
                temp = 46f;
                resultNum = (num / 200f) * temp;
                resultNum = resultNum > temp ? temp : resultNum;
                resultNum = resultNum < 0f ? 0f : resultNum;
                returnNum = resultNum;
                break;
            case "Schedule":
                temp = 720f;
                resultNum = (num / 100f) * temp;
                resultNum = resultNum > temp ? temp : resultNum;
                resultNum = resultNum < 0f ? 0f : resultNum;
                returnNum = resultNum;
                break;//进度
            default:
                returnNum = temp;
                break;
        }
        return returnNum;
    }
    /// <summary>
    /// Rebuilds questionBank from the CSV resource. Lines are split on CRLF only and cells on every
    /// comma, so a cell cannot contain a comma. The first two lines are skipped, as is any line
    /// whose first cell is not an integer. Enum and number parsing throws on a bad cell and aborts
    /// loading.
    /// </summary>
    void initquestionBank()
    {
        bool debug = false;
        if (questionBank.Count > 0)
        {
            questionBank.Clear();
        }
        List<string[]> rowTemp = new List<string[]>();
        TextAsset questionTemp = Resources.Load<TextAsset>(questionsDataPathName);
        if (!questionTemp)
        {
            Debug.Log("QuestionBank file open failed");
        }

        string[] lineArray = questionTemp.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);//根据换行符将string切割为字符数组

        for (int i = 0; i < lineArray.Length; i++)
        {
            rowTemp.Add(lineArray[i].Split(new char[] { ',' }));
        }

        // Cell layout: index, gameType, eventType, weight, weightFunc, weightFuncPara, week
        // min/max, world week min/max, stage, Plat, addWeek, then min/max for each slot and profit
        // min/max. After those come forPara and the question text cells, then each answer's text,
        // nine results, callback name, two strings and five numbers. Three count-prefixed lists of
        // index/week pairs close the row.
        for (int i = 2; i < rowTemp.Count; i++)
        {
            if (int.TryParse(rowTemp[i][0], out int tempInt))
            {
                QuestionSt question = new QuestionSt();
                question.index = tempInt;

                question.gameType = (GameType)System.Enum.Parse(typeof(GameType), rowTemp[i][1]);
                // tempInt held the parsed index until here; from now on it is the column cursor.
                tempInt = 2;
                question.eventType = (EventType)System.Enum.Parse(typeof(EventType), rowTemp[i][tempInt]);
                tempInt += 1;
                // Float cells are parsed with the invariant culture, so '.' is always the decimal
                // separator.
                question.weight = float.Parse(rowTemp[i][tempInt], CultureInfo.InvariantCulture);
                question.weightFunc = rowTemp[i][tempInt + 1];
                question.weightFuncPara = float.Parse(rowTemp[i][tempInt + 2], CultureInfo.InvariantCulture);
                tempInt += 3;
                if (debug)
                {
                    Debug.Log("i:" + question.index + "  index 3,4");
                }

                question.weekMin = int.Parse(rowTemp[i][tempInt]);
                question.weekMax = int.Parse(rowTemp[i][tempInt + 1]);
                tempInt += 2;
                question.worldWeekMin = int.Parse(rowTemp[i][tempInt]);
                question.worldWeekMax = int.Parse(rowTemp[i][tempInt + 1]);
                tempInt += 2;

                question.stageLimit = (Stage)System.Enum.Parse(typeof(Stage), rowTemp[i][tempInt]);
                tempInt++;
                question.Plat = rowTemp[i][tempInt];
                tempInt++;
                question.addWeek = float.Parse(rowTemp[i][tempInt], CultureInfo.InvariantCulture);
                tempInt++;
                // Row j holds slot j's lower and upper bound; an upper bound of -1 means no upper
                // limit in isQuestionHit.
                question.limitData = new float[dataCount, 2];
                for (int j = 0; j < question.limitData.GetLength(0); j++)
                {
                    for (int k = 0; k < 2; k++)
                    {

                        question.limitData[j, k] = float.Parse(rowTemp[i][tempInt], CultureInfo.InvariantCulture);
                        tempInt++;
                    }
                }

                question.profitMin = float.Parse(rowTemp[i][tempInt], CultureInfo.InvariantCulture);
                question.profitMax = float.Parse(rowTemp[i][tempInt + 1], CultureInfo.InvariantCulture);
                tempInt += 2;
                question.forPara = bool.Parse(rowTemp[i][tempInt]);
                tempInt++;
                question.question = rowTemp[i][tempInt];
                question.roleTitle = rowTemp[i][tempInt + 1];
                question.roleName = rowTemp[i][tempInt + 2];
                if (debug)
                {
                    Debug.Log("i:" + question.index + "  index:" + (tempInt + 3) + " data:" + rowTemp[i][tempInt + 3]);
                }

                question.roleImage = int.Parse(rowTemp[i][tempInt + 3]);
                question.companyName = rowTemp[i][tempInt + 4];
                tempInt += 5;

                question.leftAnswer = rowTemp[i][tempInt];
                tempInt++;
                if (debug)
                {
                    Debug.Log("i:" + question.index + "  index:" + tempInt + "  LeftAns:" + question.leftAnswer);
                }

                question.leftResult = new float[dataCount];

                for (int j = 0; j < question.leftResult.Length; j++)
                {
                    question.leftResult[j] = float.Parse(rowTemp[i][tempInt], CultureInfo.InvariantCulture);
                    tempInt++;
                }

                question.leftCallBack = rowTemp[i][tempInt];
                question.leftBCstring1 = rowTemp[i][tempInt + 1];
                question.leftBCstring2 = rowTemp[i][tempInt + 2];
                question.leftBCNum1 = float.Parse(rowTemp[i][tempInt + 3], CultureInfo.InvariantCulture);
                question.leftBCNum2 = float.Parse(rowTemp[i][tempInt + 4], CultureInfo.InvariantCulture);
                question.leftBCNum3 = float.Parse(rowTemp[i][tempInt + 5], CultureInfo.InvariantCulture);
                question.leftBCNum4 = float.Parse(rowTemp[i][tempInt + 6], CultureInfo.InvariantCulture);
                question.leftBCNum5 = float.Parse(rowTemp[i][tempInt + 7], CultureInfo.InvariantCulture);
                tempInt += 8;

                question.rightAnswer = rowTemp[i][tempInt];
                tempInt++;
                if (debug)
                {
                    Debug.Log("i:" + question.index + "  index:" + tempInt + "  RightAns:" + question.rightAnswer);
                }
                question.rightResult = new float[dataCount];

                for (int j = 0; j < question.rightResult.Length; j++)
                {
                    question.rightResult[j] = float.Parse(rowTemp[i][tempInt], CultureInfo.InvariantCulture);
                    tempInt++;
                }

                question.rightCallBack = rowTemp[i][tempInt];
                question.rightBCstring1 = rowTemp[i][tempInt + 1];
                question.rightBCstring2 = rowTemp[i][tempInt + 2];
                question.rightBCNum1 = float.Parse(rowTemp[i][tempInt + 3], CultureInfo.InvariantCulture);
                question.rightBCNum2 = float.Parse(rowTemp[i][tempInt + 4], CultureInfo.InvariantCulture);
                question.rightBCNum3 = float.Parse(rowTemp[i][tempInt + 5], CultureInfo.InvariantCulture);
                question.rightBCNum4 = float.Parse(rowTemp[i][tempInt + 6], CultureInfo.InvariantCulture);
                question.rightBCNum5 = float.Parse(rowTemp[i][tempInt + 7], CultureInfo.InvariantCulture);
                tempInt += 8;

                // The cursor moves past the count cell before the pairs are read, so the count is
                // at tempInt - 1. For example, the cells "2,5,-1,7,3" give the pairs (5,-1) and
                // (7,3). A non-integer count gives an empty list, and the cursor still moves past
                // that one cell.
                tempInt++;
                question.preQuestions = new List<tiggerType>();
                if (int.TryParse(rowTemp[i][tempInt - 1], out int preQuestionsCount))
                {
                    if (debug)
                    {
                        Debug.Log("i:" + question.index + " index:" + tempInt + "  preQuestionCount:" + preQuestionsCount);
                    }

                    for (int j = 0; j < preQuestionsCount; j++)
                    {
                        tiggerType tiggerTemp = new tiggerType();
                        tiggerTemp.index = int.Parse(rowTemp[i][tempInt]);
                        tiggerTemp.week = int.Parse(rowTemp[i][tempInt + 1]);
                        question.preQuestions.Add(tiggerTemp);
                        tempInt += 2;
                    }
                }
                tempInt++;
                question.repelQuestions = new List<tiggerType>();

                if (int.TryParse(rowTemp[i][tempInt - 1], out int repelQuestionsCount))
                {
                    if (debug)
                    {
                        Debug.Log("i:" + question.index + " index:" + tempInt + "  repelQuestionCount:" + repelQuestionsCount);
                    }

                    for (int j = 0; j < repelQuestionsCount; j++)
                    {
                        tiggerType tiggerTemp = new tiggerType();
                        tiggerTemp.index = int.Parse(rowTemp[i][tempInt]);
                        tiggerTemp.week = int.Parse(rowTemp[i][tempInt + 1]);
                        question.repelQuestions.Add(tiggerTemp);
                        tempInt += 2;
                    }
                }
                tempInt++;
                question.paraPreQuestions = new List<tiggerType>();

                if (int.TryParse(rowTemp[i][tempInt - 1], out int paraPreQuestionsCount))
                {
                    if (debug)
                    {
                        Debug.Log("i:" + question.index + " index:" + tempInt + "  paraPreQuestionCount:" + paraPreQuestionsCount);
                    }

                    for (int j = 0; j < paraPreQuestionsCount; j++)
                    {
                        tiggerType tiggerTemp = new tiggerType();
                        tiggerTemp.index = int.Parse(rowTemp[i][tempInt]);
                        tiggerTemp.week = int.Parse(rowTemp[i][tempInt + 1]);
                        question.paraPreQuestions.Add(tiggerTemp);
                        tempInt += 2;
                    }
                }
                questionBank.Add(question);
            }
        }
    }
    /*问题权重处理
     * 1.随机当前条件下可能出现的情况
     * 2.筛选出符合条件的所有情况
     * 3.根据其功能属性，权重进行更改、包括："hunter"、"capaUp"、"capaDown"
     * 4.将所有满足条件的行都记录下来，以备后面的功能处理使用
     */
    List<QuestionSt> lookupData()
    { //条件包括plat，weekCurr+addweek;data;profit;preQist;repelQist;
        List<QuestionSt> returnquestionList = new List<QuestionSt>();//意味着 条件判定
        foreach (QuestionSt question in questionBank)
        {
            // The foreach variable is read-only, so the weight is changed on a copy; the bank
            // keeps its original weights.
            QuestionSt temp = question;
            if (isQuestionHit(temp))
            {
                if (temp.weightFunc != "null")//存在权重调用函数的情况
                {
                    temp.weight = changeWeight(temp.weightFunc, temp.weight, temp.weightFuncPara);//调整权重
                }
                returnquestionList.Add(temp);//将所有符合的情况都添加至问题集合
            }
        }
        return returnquestionList;
    }

    /// <summary>
    /// Checks game type, project week, world week, stage, employee presence, slot bounds, profit,
    /// and three trigger lists. A bound of -1 means open-ended, and common matches any game type.
    /// The stage filter all matches every stage, and Game matches Develop or Opera.
    /// </summary>
    public bool isQuestionHit(QuestionSt questionTemp)
    {
        //(游戏类型GameStage、周数限制WeekLim、世界事件WorldWeek、游戏阶段条件StageLim、数值限制LimitData、收益限制ProfitLim、前置条件PreQuestion) 满足以上条件
        bool result = true;

        //判定类型，游戏类型
        if (questionTemp.gameType != GameType.common && questionTemp.gameType != gameType)//不相符则为false
        {
            result = false;

            return result;
        }
        // A week failure does not return here; the false result makes the slot-bounds loop below
        // stop and return.
        if (questionTemp.weekMax == -1)
        {
            if (gameM.weekCurr < questionTemp.weekMin)
            {
                result = false;

            }
        }
        else if (gameM.weekCurr < questionTemp.weekMin || gameM.weekCurr > questionTemp.weekMax)
        {
            result = false;
        }
        if (questionTemp.worldWeekMax == -1)
        {
            if (gameM.GetWorldTime() < questionTemp.worldWeekMin)
            {
                result = false;

            }
        }
        else if (gameM.GetWorldTime() < questionTemp.worldWeekMin || gameM.GetWorldTime() > questionTemp.worldWeekMax)
        {
            result = false;
        }
        bool resultStage = true;
        if (questionTemp.stageLimit != Stage.all)
        {
            if (questionTemp.stageLimit == Stage.Game)
            {
                if (gameStage != Stage.Develop && gameStage != Stage.Opera)
                {
                    resultStage = false;
                }
            }
            else if (questionTemp.stageLimit != gameStage)//不相符则为false
            {
                resultStage = false;
            }
        }
        if (!resultStage)
        {
            return resultStage;
        }
        //判定人物是否是雇员
        if (questionTemp.companyName == "XX游戏公司")
        {
            foreach (var person in PersonModel.instance.PersonBank)
            {//当玩家匹配到名字，且名字合法，可以进行替换处理
                if (person.name == questionTemp.roleName)
                {
                    bool isFind = false;
                    foreach (var employ in employList)
                    {
                        if (person.index == employ.PersonIndex)
                        {
                            isFind = true;
                            break;
                        }
                    }
                    if (isFind)
                    {
                        break;
                    }
                    else
                    {
                        result = false;
                        return result;
                    }
                }
            }
        }
        for (int i = 0; i < currentData.Length; i++)
        {
            if (!result)
            {
                break;
            }
            if (questionTemp.limitData[i, 1] == -1)
            {
                if (currentData[i] < questionTemp.limitData[i, 0])
                {
                    result = false;
                    break;
                }
            }
            else
            {
                if (currentData[i] < questionTemp.limitData[i, 0] || currentData[i] > questionTemp.limitData[i, 1])
                {
                    result = false;
                    break;
                }
            }
        }
        if (!result)
        {
            return result;
        }
        //判定游戏收益
        if (questionTemp.profitMax == -1)
        {
            if (GameProfit < questionTemp.profitMin)
            {
                result = false;
            }
        }
        else
        {
            if (GameProfit < questionTemp.profitMin || GameProfit > questionTemp.profitMax)
            {
                result = false;
            }
        }
        // Every preQuestions entry must be active, and no repelQuestions entry may be; see
        // isTiggerQuestion.
        if (questionTemp.preQuestions.Count > 0)
        {
            foreach (var preInfo in questionTemp.preQuestions)
            {
                if (!isTiggerQuestion(preInfo))
                {
                    result = false;
                    break;
                }
            }
        }
        if (!result)
        {
            return result;
        }
        if (questionTemp.repelQuestions.Count > 0)
        {
            foreach (var preInfo in questionTemp.repelQuestions)
            {
                if (isTiggerQuestion(preInfo))
                {
                    result = false;
                    break;
                }
            }
        }
        if (!result)
        {
            return result;
        }
        // At least one paraPreQuestions entry must be active; the loop stops at the first active
        // one.
        bool[] resultArray = new bool[questionTemp.paraPreQuestions.Count];
        if (questionTemp.paraPreQuestions.Count > 0)
        {
            for (int i = 0; i < questionTemp.paraPreQuestions.Count; i++)
            {
                if (isTiggerQuestion(questionTemp.paraPreQuestions[i]))
                {
                    resultArray[i] = true;
                    break;
                }
                else
                {
                    resultArray[i] = false;
                }
            }
            bool resultPara = false;
            for (int i = 0; i < resultArray.Length; i++)
            {
                if (resultArray[i])
                {
                    resultPara = true;
                }
            }
            if (!resultPara)
            {
                result = false;
            }
        }

        return result;
    }


    //判断前期问题是否被触发
    public bool isTiggerQuestion(tiggerType GoalTigger)
    {
        bool hitResult = false;
        if (isTiggerInTiggerList(GoalTigger, isProjectTigger, GameManage.instance.GetProjectWeek()))
        {
            hitResult = true;
        }
        if (isTiggerInTiggerList(GoalTigger, isGameTigger, GameManage.instance.GetWorldTime()))
        {
            hitResult = true;
        }

        return hitResult;
    }
    /// <summary>
    /// An entry with week -1 matches whenever the index has ever fired. Otherwise it matches only
    /// inside the window after firing. For example, an event fired at week 10 with a window of 5
    /// matches through week 14 but not at week 15.
    /// </summary>
    public bool isTiggerInTiggerList(tiggerType GoalTigger, List<tiggerType> tiggerList, float CurrWeek)
    {

        foreach (var tigger in tiggerList)
        {
            if (GoalTigger.index == tigger.index)
            {
                if (GoalTigger.week == -1)//所有情况下都会触发
                {

                    return true;

                }
                else
                {

                    if (GoalTigger.week + tigger.week > CurrWeek)
                    {
                        return true;
                    }
                }

            }
        }
        return false;
    }
    //权重处理
    public float changeWeight(string func, float weight, float weightPara)
    {
        if (func == "capaUp")
        {
            return weight + currentData[(int)projectData.capa] * weightPara;
        }
        else if (func == "capaDown")
        {
            float changeWeight = weight - currentData[(int)projectData.capa] * weightPara;
            changeWeight = changeWeight < 0f ? 0f : changeWeight;
            return changeWeight;
        }
        else if (func == "hunter" && headhunter)
        {
            return weight * 10f;
        }
        else if (func == "AddByWeek")
        {
            // "AddByWeek" adds 100 per week since the project trigger whose index equals
            // weightPara. If that event never fired, week stays at weekCurr and nothing is added.
            float week = gameM.weekCurr;
            foreach (var item in isProjectTigger)
            {
                if (item.index == weightPara)
                {
                    week = item.week;
                }
            }
            return weight + (gameM.weekCurr - week) * 100;
        }
        else
            return weight;
    }

    /// <summary>
    /// Roulette pick. With weights 10, 30 and 60 and a draw of 35, the running sums are 10 and then
    /// 40, so the second question wins. No matches gives a question with index -1, which
    /// AddNewQuestion checks for.
    /// </summary>
    public QuestionSt getQuestionData()
    {//随机权重获取事件
        QuestionSt returnData;
        List<QuestionSt> currQuesBank = new List<QuestionSt>();
        currQuesBank = lookupData();
        currQuesBank = checkupQuestionList(currQuesBank);//检测有没有已经选过
        float sumWeight = 0f;//随机数值匹配
        foreach (var question in currQuesBank)
        {
            sumWeight += question.weight;
        }
        Debug.Log("可选问题数 : " + currQuesBank.Count + "  ,总权重：" + sumWeight);
        float randWeight = UnityEngine.Random.Range(0f, sumWeight);//随机情况：0 与总权重之间随机
        float sumWeightTemp = sumWeight;
        sumWeight = 0f;
        foreach (var question in currQuesBank)
        {
            sumWeight += question.weight;
            if (sumWeight > randWeight)//数值达到一定权重
            {
                returnData = standardQuestion(question);
                Debug.Log("选中序号：" + returnData.index + "  ,权重：" + question.weight + "  ,概率： " + ((question.weight / sumWeightTemp) * 100f).ToString("f1") + "%");
                return returnData;
            }
        }
        //兜底处理
        if (currQuesBank.Count != 0)
        {
            Debug.Log("选中序号：" + currQuesBank[currQuesBank.Count - 1].index);
            return standardQuestion(currQuesBank[currQuesBank.Count - 1]);
        }
        else
        {
            return new QuestionSt() { index = -1 };
        }
    }

    /// <summary>
    /// Removes pending indices from the list passed in and returns that same list, not a copy.
    /// </summary>
    public List<QuestionSt> checkupQuestionList(List<QuestionSt> m_questionTempList)
    {
        List<QuestionSt> returnList = m_questionTempList;
        returnList.RemoveAll(a =>
        {
            bool rst = false;
            foreach (var item in PendingQuestionsList)
            {
                if (item.index == a.index)
                {
                    rst = true;
                }
            }
            return rst;
        });
        return returnList;
    }
    /// <summary>
    /// Only checks PersonBank names, not employList. With several matches, the index of the last
    /// one is returned; with none it is -1.
    /// </summary>
    public bool isEmployee(string m_name, out int m_personIndex)
    {
        bool rstBool = false;
        m_personIndex = -1;
        foreach (var person in PersonModel.instance.PersonBank)
        {
            if (person.name == m_name)
            {
                m_personIndex = person.index;
                rstBool = true;
            }
        }
        return rstBool;
    }

    /// <summary>
    /// Queues a newly drawn question and signals the UI; nothing is queued when no question
    /// qualifies.
    /// </summary>
    public void AddNewQuestion()
    {
        QuestionSt m_question = getQuestionData();
        if (m_question.index != -1)
        {
            PendingQuestionsList.Add(m_question);
            UIManager.instance.ShowBossQuestionAt(true);
        }
    }
    /// <summary>
    /// Returns the oldest pending question. The list must not be empty, or the indexer throws.
    /// </summary>
    public QuestionSt getQuestionDataInPend()
    {
        Debug.Log("待处理问题数：" + PendingQuestionsList.Count);
        return PendingQuestionsList[0];
    }
    /// <summary>
    /// Removes the first pending entry with the given index.
    /// </summary>
    public void RemoveQuestionInPend(int QuestionIndex)
    {
        PendingQuestionsList.Remove(PendingQuestionsList.Find(q => q.index == QuestionIndex));
    }


    /// <summary>
    /// Returns a default QuestionSt, with index 0 and null arrays, if no question has that index.
    /// </summary>
    public QuestionSt GetQuestionByIndex(int m_index)
    {
        return questionBank.Find(a => a.index == m_index);
    }
    /// <summary>
    /// "rand" picks a random employee of the given vocation; "max" picks the one with the highest
    /// Data[0] above 0. Both give the name "Null" when none qualifies. Any other type returns the
    /// default part-time name for the vocation, since the name is still "Null" at that point.
    /// </summary>
    public PersonModel.PersonSt findEmploy(PersonModel.vocation m_vocation, string type, string m_Name)
    {
        PersonM = GetComponent<PersonModel>();
        PersonModel.PersonSt tempResult = new PersonModel.PersonSt();
        tempResult.name = "Null";
        tempResult.Data = new float[PersonModel.PersonDataCount];
        if (type == "rand")
        {
            List<PersonModel.PersonSt> tempPersonList = new List<PersonModel.PersonSt>();
            if (employList.Count > 0)
            {
                foreach (var employ in employList)
                {
                    PersonModel.PersonSt tempPerson = PersonM.GetPersonByIndex(employ.PersonIndex);
                    if (tempPerson.profession == m_vocation)
                    {
                        tempPersonList.Add(tempPerson);
                    }
                }
                int randNum = UnityEngine.Random.Range(0, tempPersonList.Count);
                if (tempPersonList.Count > 0)
                {
                    tempResult = tempPersonList[randNum];
                }
            }
            return tempResult;
        }
        else if (type == "max")
        {
            if (employList.Count > 0)
            {
                foreach (var employ in employList)
                {
                    PersonModel.PersonSt tempPerson = PersonM.GetPersonByIndex(employ.PersonIndex);
                    if (tempPerson.profession == m_vocation)
                    {
                        if (tempPerson.Data[0] > tempResult.Data[0])
                        {
                            tempResult = tempPerson;
                        }
                    }
                }
            }
            return tempResult;
        }
        else
        {
            if (tempResult.name == "Null" || tempResult.name == m_Name)
            {
                tempResult.name = GetDefEmployName(m_vocation);
            }
            return tempResult;
        }
    }

    public string GetDefEmployName(PersonModel.vocation m_vocation)
    {
        string resultName = "兼职-晓云";
        switch (m_vocation)
        {
            case PersonModel.vocation.Opera:
                resultName = "兼职-晓云";
                break;
            case PersonModel.vocation.Design:
                resultName = "兼职-肖华";
                break;
            case PersonModel.vocation.Program:
                resultName = "兼职-小陈";
                break;
            case PersonModel.vocation.Draw:
                resultName = "兼职-小玫";
                break;
            case PersonModel.vocation.other:
                resultName = "兼职-晓云";
                break;
        }
        return resultName;
    }
    /// <summary>
    /// Returns a copy with placeholders resolved. The two placeholder company literals become the
    /// company or game name. Role tokens such as "opera" and "drawMax" become an actual employee,
    /// or a fixed part-time name and image when there is none. The % tokens in the text are then
    /// filled in.
    /// </summary>
    public QuestionSt standardQuestion(QuestionSt m_question)
    {
        QuestionSt returnData = m_question;
        if (returnData.companyName == "XX游戏公司")//匹配身份，公司身份匹配
        {
            returnData.companyName = companyName;
        }
        if (returnData.companyName == "XX游戏")//匹配身份，公司身份匹配
        {
            returnData.companyName = gameName;
        }
        PersonModel.PersonSt tempResult;
        switch (m_question.roleName)
        {
            case ("opera"):
                {
                    tempResult = findEmploy(PersonModel.vocation.Opera, "rand", m_question.roleName);
                    returnData.roleTitle = "运营";
                    returnData.roleName = tempResult.name;
                    returnData.roleImage = tempResult.image;
                    if (returnData.roleName == "Null")
                    {
                        returnData.roleName = "兼职-晓云";
                        returnData.roleImage = 26;
                    }
                    break;
                }
            case ("operaMax"):
                {
                    tempResult = findEmploy(PersonModel.vocation.Opera, "max", m_question.roleName);
                    returnData.roleTitle = "运营经理";
                    returnData.roleName = tempResult.name;
                    returnData.roleImage = tempResult.image;
                    if (returnData.roleName == "Null")
                    {
                        returnData.roleName = "兼职-晓云";
                        returnData.roleImage = 26;
                    }
                    break;
                }
            case ("desgin"):
                {
                    tempResult = findEmploy(PersonModel.vocation.Design, "rand", m_question.roleName);
                    Debug.Log("tempResult.name = " + tempResult.name);
                    returnData.roleTitle = "策划";
                    returnData.roleName = tempResult.name;
                    returnData.roleImage = tempResult.image;
                    if (returnData.roleName == "Null")
                    {
                        returnData.roleName = "兼职-肖华";
                        returnData.roleImage = 44;
                    }
                    break;
                }
            case ("desginMax"):
                {
                    tempResult = findEmploy(PersonModel.vocation.Design, "max", m_question.roleName);
                    returnData.roleTitle = "主策划";
                    returnData.roleName = tempResult.name;
                    returnData.roleImage = tempResult.image;
                    if (returnData.roleName == "Null")
                    {
                        returnData.roleName = "兼职-肖华";
                        returnData.roleImage = 44;
                    }
                    break;
                }
            case ("program"):
                {
                    tempResult = findEmploy(PersonModel.vocation.Program, "rand", m_question.roleName);
                    returnData.roleTitle = "程序";
                    returnData.roleName = tempResult.name;
                    returnData.roleImage = tempResult.image;
                    if (returnData.roleName == "Null")
                    {
                        returnData.roleName = "兼职-小陈";
                        returnData.roleImage = 2;
                    }
                    break;
                }
            case ("programMax"):
                {
                    tempResult = findEmploy(PersonModel.vocation.Program, "max", m_question.roleName);
                    returnData.roleTitle = "主程序";
                    returnData.roleName = tempResult.name;
                    returnData.roleImage = tempResult.image;
                    if (returnData.roleName == "Null")
                    {
                        returnData.roleName = "兼职-小陈";
                        returnData.roleImage = 2;
                    }
                    break;
                }
            case ("draw"):
                {
                    tempResult = findEmploy(PersonModel.vocation.Draw, "rand", m_question.roleName);
                    returnData.roleTitle = "美术";
                    returnData.roleName = tempResult.name;
                    returnData.roleImage = tempResult.image;
                    if (returnData.roleName == "Null")
                    {
                        returnData.roleName = "兼职-小玫";
                        returnData.roleImage = 1;
                    }
                    break;
                }
            case ("drawMax"):
                {
                    tempResult = findEmploy(PersonModel.vocation.Draw, "max", m_question.roleName);
                    returnData.roleTitle = "主美术";
                    returnData.roleName = tempResult.name;
                    returnData.roleImage = tempResult.image;
                    if (returnData.roleName == "Null")
                    {
                        returnData.roleName = "兼职-小玫";
                        returnData.roleImage = 1;
                    }
                    break;
                }
        }
        returnData.question = ReplaceStr(returnData.question, "%CompanyName", companyName);
        // With no game history, GetTopGame's GameName is null, and string.Replace with a null
        // value removes the token.
        returnData.question = ReplaceStr(returnData.question, "%TopGameName", GetTopGame().GameName);
        returnData.question = ReplaceStr(returnData.question, "%financ", UIManager.instance.dataNormali(FinancRes(), 1));
        returnData.question = ReplaceStr(returnData.question, "%GameName", gameName);
        // Only independent-game questions get the three sales-model figures, each computed by
        // CalcIndeData.
        if (returnData.gameType == GameType.Inde)
        {
            CalcIndeData("Ad", out float AdPlayerNum, out float AdIncomeNum);
            CalcIndeData("One", out float OnePlayerNum, out float OneIncomeNum);
            CalcIndeData("In", out float InPlayerNum, out float InIncomeNum);
            returnData.question = ReplaceStr(returnData.question, "%AdPlayer", UIManager.instance.dataNormali(AdPlayerNum, 1));
            returnData.question = ReplaceStr(returnData.question, "%AdIncome", UIManager.instance.dataNormali(AdIncomeNum, 1));
            returnData.question = ReplaceStr(returnData.question, "%OnePlayer", UIManager.instance.dataNormali(OnePlayerNum, 1));
            returnData.question = ReplaceStr(returnData.question, "%OneIncome", UIManager.instance.dataNormali(OneIncomeNum, 1));
            returnData.question = ReplaceStr(returnData.question, "%InPlayer", UIManager.instance.dataNormali(InPlayerNum, 1));
            returnData.question = ReplaceStr(returnData.question, "%InIncome", UIManager.instance.dataNormali(InIncomeNum, 1));
        }
        return returnData;
    }

    public string ReplaceStr(string m_String, string m_GoalStr, string m_RepStr)
    {
        return m_String.Replace(m_GoalStr, m_RepStr);
    }

    /// <summary>
    /// Estimates players and income for a sales model. Ad trades players for income at 2 and 0.3,
    /// One at 0.4 and 2, In at 1.2 and 1; any other value uses 1 and 1. Balance raises players and
    /// lowers income by balance/300. The rank term is zero at a ranking score of 800: (800 + 1000)
    /// / 3000 - 0.6 = 0.
    /// </summary>
    public void CalcIndeData(string BuyType, out float PlayerNum, out float IncomeNum)
    {
        float m_PlayRate = 1;
        float m_IncomeRate = 1;
        switch (BuyType)
        {
            case "Ad":
                m_PlayRate = 2f;
                m_IncomeRate = 0.3f;
                break;
            case "One":
                m_PlayRate = 0.4f;
                m_IncomeRate = 2;
                break;
            case "In":
                m_PlayRate = 1.2f;
                m_IncomeRate = 1;
                break;
        }
        PlayerNum = DNUStand * 40f * 2 * m_PlayRate;
        // Income is computed from the unadjusted player count, so the rank term never reaches
        // income.
        IncomeNum = ARPUStand * PlayerNum * 25f * m_IncomeRate;
        float incomeChange = currentData[(int)projectData.balance] / 300f;
        float rankChange = (currentData[(int)projectData.ranking] + 1000f) / 3000f - 0.6f;
        PlayerNum = PlayerNum * (1 + incomeChange);
        PlayerNum = PlayerNum * (1 + rankChange);
        IncomeNum = IncomeNum * (1 - incomeChange);
    }
    /// <summary>
    /// Records or refreshes the project week at which an event fired, keeping one entry per index.
    /// </summary>
    public void setTigger(int eventIndex, float week)
    {
        bool isFind = false;
        for (int i = 0; i < isProjectTigger.Count; i++)
        {
            if (isProjectTigger[i].index == eventIndex)
            {
                tiggerType temp = isProjectTigger[i];
                temp.week = week;
                isProjectTigger[i] = temp;
                isFind = true;
            }
        }
        if (!isFind)
        {
            tiggerType temp;
            temp.index = eventIndex;
            temp.week = week;
            isProjectTigger.Add(temp);
        }
    }
    /// <summary>
    /// Returns initData through protectWeek weeks after onlineWeek, then grows linearly, for at
    /// most 90 weeks. With onlineWeek 0 and protectWeek 8, week 20 gives 11 * speed + initData.
    /// </summary>
    float countCapaByTime(int weekCurr, int protectWeek, float speed, float initData)
    {
        if (weekCurr - onlineWeek - 1 <= protectWeek)
        {
            return initData;
        }
        else
        {
            return ((weekCurr - onlineWeek - protectWeek - 1 > 90 ? 90 : (weekCurr - onlineWeek - protectWeek - 1)) * speed + initData);
        }
    }
    /// <summary>
    /// Outputs pairs of current and previous-report values, then makes the current values the new
    /// baseline. Two calls in a row therefore return equal pairs. Rank is reported as a position,
    /// not as the raw score.
    /// </summary>
    public void getReportData(int weekCurr, int weekPass, out float[] reportData)
    {
        reportData = new float[9];
        reportData[0] = currentData[1];
        reportData[1] = lastIncome;
        reportData[2] = currentData[0];
        reportData[3] = lastDAU;
        reportData[4] = countRank(currentData[5]);
        reportData[5] = lastRank;
        reportData[6] = currentData[2];
        reportData[7] = lastBug;
        reportData[8] = currentData[3];

        lastIncome = currentData[1];
        lastDAU = currentData[0];
        lastRank = countRank(currentData[5]);
        lastBug = currentData[2];
    }
    /// <summary>
    /// Stores the arguments in the tempCB fields and then invokes funcName on this component. The
    /// name must match a parameterless method, such as addEmploy, report or SetPlatIsOn, that reads
    /// those fields.
    /// </summary>
    public void callback(string funcName, float[] result, string string1, string string2, float num1, float num2, float num3, float num4, float num5)
    {
        Debug.Log("CallBack:" + funcName);
        tempCBFunc = funcName;
        tempCBResult = result;
        tempCBStr1 = string1;
        tempCBStr2 = string2;
        tempCBNum1 = num1;
        tempCBNum2 = num2;
        tempCBNum3 = num3;
        tempCBNum4 = num4;
        tempCBNum5 = num5;
        Invoke(funcName, 0);
    }

    public int getQuestionCount()
    {
        return questionBank.Count;
    }
    public int getTiggerCount()
    {
        return isProjectTigger.Count;
    }

    /// <summary>
    /// An empty or null name keeps the current name and falls back to a default literal only if
    /// there is none.
    /// </summary>
    public void SetCompanyName(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            companyName = name;
        }
        else
        {
            if (string.IsNullOrEmpty(companyName))
                companyName = "某游戏公司";
        }
    }
    public void SetGameName(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            gameName = name;
        }
        else
        {
            if (string.IsNullOrEmpty(gameName))
                gameName = "某游戏";
        }
    }
    /// <summary>
    /// Enum.Parse is case-sensitive here and throws for a name that is not a GameType member.
    /// </summary>
    public void SetGameType(string typeName)
    {
        gameType = (GameType)System.Enum.Parse(typeof(GameType), typeName);
    }

    /// <summary>
    /// Stores each answer of an event under its own index: EventIndex * 2 + AnsS - 1. Event 7 with
    /// AnsS 1 or 2 maps to 14 or 15. Re-firing only updates the world time.
    /// </summary>
    public void AddEventToGameTigger(int EventIndex, int AnsS)
    {
        int GoalIndex = EventIndex * 2 + AnsS - 1;
        bool isFind = false;
        for (int i = 0; i < isGameTigger.Count; i++)
        {
            if (isGameTigger[i].index == GoalIndex)
            {
                tiggerType temp = isGameTigger[i];
                temp.week = GameManage.instance.GetWorldTime();
                isGameTigger[i] = temp;
                isFind = true;
                break;
            }
        }
        if (!isFind)
        {
            tiggerType tempAdd = new tiggerType();
            tempAdd.index = GoalIndex;
            tempAdd.week = GameManage.instance.GetWorldTime();
            isGameTigger.Add(tempAdd);
        }
    }
    /// <summary>
    /// Adds a live platform to both lists only if no entry with that name exists in CurrPlatList.
    /// </summary>
    public void AddPlat(string m_PlatName, int m_Level, float m_divi)
    {
        bool isFind = false;
        foreach (var plat in CurrPlatList)
        {
            if (plat.PlatName == m_PlatName)
            {
                isFind = true;
            }
        }
        if (!isFind)
        {
            PlatDataSt temp = new PlatDataSt();
            temp.PlatName = m_PlatName;
            temp.isOnPlat = true;
            temp.Level = m_Level;
            temp.Bills = 0;
            temp.Income = 0;
            temp.Player = 0;
            temp.Bug = 0;
            temp.Morale = 0;
            temp.Division = m_divi;
            temp.isSolveBug = false;
            temp.isAdvert = false;
            CurrPlatList.Add(temp);
            LastPlatList.Add(temp);
        }
    }
    /// <summary>
    /// Returns a default struct, with a null name and zeros, when the platform is missing.
    /// </summary>
    public PlatDataSt GetCurrPlatData(string m_PlatName)
    {
        PlatDataSt tempPlatData = CurrPlatList.Find(a =>
        {
            if (a.PlatName == m_PlatName)
            {
                return true;
            }
            else
                return false;
        });
        return tempPlatData;
    }
    public PlatDataSt GetLastPlatData(string m_PlatName)
    {
        return LastPlatList.Find(a => a.PlatName == m_PlatName);
    }
    public SelfSaveData GetCurrSelfData()
    {
        SelfSaveData temp;
        temp.PersonCost = currentData[(int)projectData.cost] * 1.5f;
        temp.Reward = 0;
        temp.Player = GetSelfPlayer();
        temp.Income = GetSelfIncome(temp.Player);
        temp.Bug = GetSelfBug();
        temp.Morale = 0f;
        temp.isSolveBug = false;
        temp.isReward = false;
        return temp;
    }
    public SelfSaveData GetLastSelfData()
    {
        return LastSelfData;
    }
    public string GetPlatName(string m_PlatName)
    {
        string tempStr;
        switch (m_PlatName)
        {
            case "hardcore":
                tempStr = "哈扣平台";
                break;
            case "tenge":
                tempStr = "腾鹅平台";
                break;
            case "10s":
                tempStr = "10s平台";
                break;
            case "2333":
                tempStr = "2333平台";
                break;
            case "HY":
                tempStr = "好游快爆";
                break;
            case "self":
                tempStr = companyName;
                break;
            default:
                tempStr = m_PlatName;
                break;
        }
        return tempStr;
    }
    /// <summary>
    /// Returns -1 for an unknown field name; a missing platform reads as 0 for a known field.
    /// </summary>
    public float GetLastPlatData(string m_PlatName, string m_Path)
    {
        PlatDataSt tempPlatData = LastPlatList.Find(a =>
                {
                    if (a.PlatName == m_PlatName)
                    {
                        return true;
                    }
                    else
                        return false;
                });
        switch (m_Path)
        {
            case "Bills":
                return tempPlatData.Bills;
            case "Income":
                return tempPlatData.Income;
            case "Player":
                return tempPlatData.Player;
            case "Bug":
                return tempPlatData.Bug;
        }
        return -1f;
    }
    public float GetLastSelfData(string m_Path)
    {

        switch (m_Path)
        {
            case "PersonCost":
                return LastSelfData.PersonCost;
            case "Player":
                return LastSelfData.Player;
            case "Income":
                return LastSelfData.Income;
            case "Reward":
                return LastSelfData.Reward;
            case "Bug":
                return LastSelfData.Bug;
        }
        return -1;
    }
    public void SetPlatLevel(string m_PlatName, int m_Level)
    {
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == m_PlatName)
            {
                PlatDataSt temp = CurrPlatList[i];
                temp.Level = m_Level;
                CurrPlatList[i] = temp;
            }
        }
    }
    public void SetPlatMorale(string m_PlatName, int m_Morale)
    {
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == m_PlatName)
            {
                PlatDataSt temp = CurrPlatList[i];
                temp.Morale = m_Morale;
                CurrPlatList[i] = temp;
            }
        }
    }
    /// <summary>
    /// The int parameter limits division to whole numbers; the callback form SetPlatIsOn and
    /// SetPlatLevel() take a float.
    /// </summary>
    public void SetPlatDivision(string m_PlatName, int m_Division)
    {
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == m_PlatName)
            {
                PlatDataSt temp = CurrPlatList[i];
                temp.Division = m_Division;
                CurrPlatList[i] = temp;
            }
        }
    }

    /// <summary>
    /// Self share of bugs: the total minus every platform's share, with a floor of 0. GetSelfPlayer
    /// does the same for players.
    /// </summary>
    public float GetSelfBug()
    {
        float temp = currentData[2];
        foreach (var plat in CurrPlatList)
        {
            temp -= plat.Bug;
        }
        temp = temp > 0 ? temp : 0;
        return temp;
    }
    public float GetSelfPlayer()
    {
        float temp = currentData[0];
        foreach (var plat in CurrPlatList)
        {
            temp -= plat.Player;
        }
        temp = temp > 0 ? temp : 0;
        return temp;
    }
    /// <summary>
    /// incomeChange is 100 - balance, clamped to [80, 120]. Balance 0 gives a factor of 1 - 0.4 =
    /// 0.6, balance 50 gives 0.68, and balance -100 gives 0.52. The result is m_Player * ARPUStand
    /// * reportUnit * 1.8 times that factor.
    /// </summary>
    public float GetSelfIncome(float m_Player)
    {
        float incomeChange = 100f - currentData[(int)projectData.balance];
        incomeChange = incomeChange > 120f ? 120f : incomeChange;
        incomeChange = incomeChange < 80f ? 80f : incomeChange;
        return (m_Player * ARPUStand * GameManage.instance.reportUnit * 3 * 0.6f) * (1f - 0.4f * (incomeChange / 100f));
    }
    public float AddBug(string m_PlatName, float m_Bug)
    {
        // The return value is the amount the total should change by. A platform holding 3 bugs
        // that is given -5 returns -3 and drops to 0. Splitting -9 over three live platforms
        // holding 5, 1 and 4 gives -3, -1 and -3, so the total changes by -7.
        float Result = 0f;
        // The target "self" changes only the total. The target "ave" splits the amount evenly
        // across live platforms, or falls back to the total when there are none. Any other name
        // goes to the live platform of that name. No platform ever goes below 0.
        if (m_PlatName == "self")
        {
            Result = m_Bug;
            return Result;
        }
        if (m_PlatName == "ave")
        {
            int count = 0;
            foreach (var item in CurrPlatList)
            {
                if (item.isOnPlat)
                {
                    count++;
                }
            }
            if (count == 0)
            {
                Result = m_Bug;
                return Result;
            }
            float totalResult = 0f;
            float AveBug = m_Bug / count;
            for (int i = 0; i < CurrPlatList.Count; i++)
            {
                if (CurrPlatList[i].isOnPlat)
                {
                    PlatDataSt temp = CurrPlatList[i];
                    if (temp.Bug + AveBug > 0)
                    {
                        totalResult += AveBug;
                        temp.Bug += AveBug;
                    }
                    else
                    {
                        totalResult -= temp.Bug;
                        temp.Bug = 0;

                    }
                    CurrPlatList[i] = temp;
                }
            }
            Result = totalResult;
            return Result;
        }

        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].isOnPlat && CurrPlatList[i].PlatName == m_PlatName)
            {
                PlatDataSt temp = CurrPlatList[i];
                if (temp.Bug + m_Bug > 0)
                {
                    Result = m_Bug;
                    temp.Bug += m_Bug;
                }
                else
                {
                    Result = -temp.Bug;
                    temp.Bug = 0;
                }
                CurrPlatList[i] = temp;
                return Result;
            }
        }
        // An unknown or offline platform name absorbs nothing, so the delta is lost from the total
        // as well.
        return Result;
    }

    /// <summary>
    /// Same routing as AddBug, applied to player counts: "self" changes only the total, "ave"
    /// splits across live platforms, and each platform is floored at 0.
    /// </summary>
    public float AddPlayer(string m_PlatName, float m_Player)
    {
        float Result = 0f;
        if (m_PlatName == "self")
        {
            Result = m_Player;
            return Result;
        }
        if (m_PlatName == "ave")
        {
            int count = 0;
            foreach (var item in CurrPlatList)
            {
                if (item.isOnPlat)
                {
                    count++;
                }
            }
            if (count == 0)
            {
                Result = m_Player;
                return Result;
            }
            float totalResult = 0f;
            float AvePlayer = m_Player / count;
            for (int i = 0; i < CurrPlatList.Count; i++)
            {
                if (CurrPlatList[i].isOnPlat)
                {
                    PlatDataSt temp = CurrPlatList[i];
                    if (temp.Player + AvePlayer > 0)
                    {
                        totalResult += AvePlayer;
                        temp.Player += AvePlayer;
                    }
                    else
                    {
                        totalResult -= temp.Player;
                        temp.Player = 0;

                    }
                    CurrPlatList[i] = temp;
                }
            }
            Result = totalResult;
            return Result;
        }

        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].isOnPlat && CurrPlatList[i].PlatName == m_PlatName)
            {
                PlatDataSt temp = CurrPlatList[i];
                if (temp.Player + m_Player > 0)
                {
                    Result = m_Player;
                    temp.Player += m_Player;
                }
                else
                {
                    Result = -temp.Player;
                    temp.Player = 0;
                }
                CurrPlatList[i] = temp;
                return Result;
            }
        }
        return Result;
    }
    /// <summary>
    /// Each employee gets one fifth of the company morale delta, floored and clamped to 0–100. For
    /// example, 12 gives +2, 4 gives nothing, and -3 gives -1.
    /// </summary>
    public void ChangeEmployMorale(float m_Morale)
    {
        float everyMorale = Mathf.FloorToInt(m_Morale / 5);
        if (everyMorale != 0)
        {
            for (int i = 0; i < employList.Count; i++)
            {
                PersonModel.PersonSt temp = PersonModel.instance.GetPersonByIndex(employList[i].PersonIndex);
                temp.Data[1] += everyMorale;
                temp.Data[1] = temp.Data[1] > 100 ? 100 : temp.Data[1];
                temp.Data[1] = temp.Data[1] < 0 ? 0 : temp.Data[1];
                PersonModel.instance.ChangePersonData(temp);
            }
        }
    }

    /// <summary>
    /// Writes m_CurrData into both lists. Player and bug changes are passed on as differences from
    /// m_SaveData, while income and morale are passed as full amounts. Each changeOneData runs the
    /// complete changeAllData path, including a UI refresh.
    /// </summary>
    public void ChangePlatData(string m_PlatName, PlatDataSt m_CurrData, PlatDataSt m_SaveData)
    {
        for (int i = 0; i < LastPlatList.Count; i++)
        {
            if (LastPlatList[i].PlatName == m_PlatName)
            {
                LastPlatList[i] = m_CurrData;
            }
        }
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == m_PlatName)
            {
                CurrPlatList[i] = m_CurrData;
                changeOneData(m_PlatName, m_CurrData.Player - m_SaveData.Player, 0, false);
                changeOneData(m_PlatName, m_CurrData.Bug - m_SaveData.Bug, 2, false);
                changeOneData(m_PlatName, m_CurrData.Income, 1, false);
                changeOneData(m_PlatName, m_CurrData.Morale, 3, false);
            }
        }
    }
    public string GetGameTypeText(GameType m_GameType)
    {
        string tempStr;
        switch (m_GameType)
        {
            case GameType.common:
                tempStr = "其他游戏";
                break;
            case GameType.Brains:
                tempStr = "智力游戏";
                break;
            case GameType.MOBA:
                tempStr = "竞技游戏";
                break;
            case GameType.Card:
                tempStr = "卡牌游戏";
                break;
            case GameType.RPG:
                tempStr = "角色扮演";
                break;
            case GameType.Action:
                tempStr = "动作游戏";
                break;
            case GameType.SIM:
                tempStr = "模拟经营";
                break;
            case GameType.SLG:
                tempStr = "策略游戏";
                break;
            case GameType.Chess:
                tempStr = "棋牌游戏";
                break;
            case GameType.Rest:
                tempStr = "休闲游戏";
                break;
            case GameType.Inde:
                tempStr = "独立游戏";
                break;
            default:
                tempStr = "其他游戏";
                break;
        }
        return tempStr;
    }
    /// <summary>
    /// EmployIndex is increased before use, so employee ids start at 1 from a zero counter.
    /// </summary>
    public void addInitHR()
    {
        EmploySt tempEmploy = new EmploySt();
        tempEmploy.PersonIndex = PersonM.GetIndexByName("苏新月");
        EmployIndex++;
        tempEmploy.employIndex = EmployIndex;
        Debug.Log("新入职员工：No." + tempEmploy.employIndex + " 苏新月");
        employList.Add(tempEmploy);
        Debug.Log("员工数量：" + employList.Count);
    }
    public void AddGameHis(string m_GameName, GameType m_GameType, float m_yearS, float m_monthS, float m_yearE, float m_monthE, float m_PlayerSum, float m_Rank, float m_Profit)
    {
        GameHisSt temp = new GameHisSt();
        temp.GameName = m_GameName;
        temp.gameType = m_GameType;
        temp.yearStart = m_yearS;
        temp.monthStart = m_monthS;
        temp.yearEnd = m_yearE;
        temp.monthEnd = m_monthE;
        temp.PlayerSum = m_PlayerSum;
        temp.Rank = m_Rank;
        temp.Profit = m_Profit;
        GameHisList.Add(temp);
    }
    /// <summary>
    /// Always returns three entries. Missing places are filled with a record whose Rank is -1, so
    /// callers can tell them apart from real games.
    /// </summary>
    public List<GameHisSt> GetTopThreeGame()
    {
        List<GameHisSt> returnGameList = new List<GameHisSt>();
        GameHisList.Sort((a, b) => -a.Profit.CompareTo(b.Profit));//按照收益金额，从大到小排序
        if (GameHisList.Count >= 1)
        {
            returnGameList.Add(GameHisList[0]);
        }
        else
        {
            GameHisSt temp = new GameHisSt();
            temp.Rank = -1;
            returnGameList.Add(temp);
        }
        if (GameHisList.Count >= 2)
        {
            returnGameList.Add(GameHisList[1]);
        }
        else
        {
            GameHisSt temp = new GameHisSt();
            temp.Rank = -1;
            returnGameList.Add(temp);
        }
        if (GameHisList.Count >= 3)
        {
            returnGameList.Add(GameHisList[2]);
        }
        else
        {
            GameHisSt temp = new GameHisSt();
            temp.Rank = -1;
            returnGameList.Add(temp);
        }
        return returnGameList;
    }
    public GameHisSt GetTopGame()
    {
        GameHisSt returnGame = new GameHisSt();
        GameHisList.Sort((a, b) => -a.Profit.CompareTo(b.Profit));//按照收益金额，从大到小排序
        if (GameHisList.Count > 0)
        {
            returnGame = GameHisList[0];
        }
        else
        {
            returnGame.Rank = -1;
        }
        return returnGame;
    }

    /// <summary>
    /// Hires the person named in tempCBStr1, so it must be reached through callback.
    /// </summary>
    public void addEmploy()
    {
        EmploySt tempEmploy = new EmploySt();
        tempEmploy.PersonIndex = PersonM.GetIndexByName(tempCBStr1);
        Debug.Log("新入职员工：" + tempCBStr1);
        EmployIndex++;
        tempEmploy.employIndex = EmployIndex;
        employList.Add(tempEmploy);
        Debug.Log("员工数量：" + employList.Count);
    }
    /// <summary>
    /// Lowers the cost slot by the person's Data[3], then removes every employList entry for that
    /// person.
    /// </summary>
    public void RemoveEmploy()
    {
        string employName = tempCBStr1;
        int personIndex = PersonM.GetIndexByName(employName);
        instance.changeOneData("self", -PersonModel.instance.GetPersonByIndex(personIndex).Data[3], 8, false);
        employList.RemoveAll(employ =>
        {
            if (employ.PersonIndex == personIndex)
            {
                return true;
            }
            else
            {
                return false;
            }
        });
    }
    /// <summary>
    /// Dismissal by record: lowers morale by 5 and cost by Data[3], then removes the first equal
    /// entry.
    /// </summary>
    public void RemoveEmploy(EmploySt m_Employ)
    {
        PersonModel.PersonSt tempPerson = PersonModel.instance.GetPersonByIndex(m_Employ.PersonIndex);
        changeOneData("self", -5, 3, false);
        changeOneData("self", -tempPerson.Data[3], 8, false);
        employList.Remove(m_Employ);
    }
    /// <summary>
    /// Raises salary by 3000 and employee morale by 20, up to MoraleMax. It then adds 10 -
    /// salary/3000 to Data[2], with a floor of 0: a salary of 15000 after the raise adds 5, and
    /// 30000 or more adds nothing. Company morale rises by 5 and cost by 3000.
    /// </summary>
    public void RaiseEmploy(EmploySt m_Employ)
    {
        PersonModel.PersonSt tempPerson = PersonModel.instance.GetPersonByIndex(m_Employ.PersonIndex);
        tempPerson.Data[3] += 3000f;
        tempPerson.Data[1] += 20f;
        tempPerson.Data[1] = tempPerson.Data[1] <= PersonModel.instance.MoraleMax ? tempPerson.Data[1] : PersonModel.instance.MoraleMax;
        float changeData = 10 - tempPerson.Data[3] / 3000;
        changeData = changeData > 0 ? changeData : 0;
        tempPerson.Data[2] += changeData;
        changeOneData("self", 5, 3, false);
        changeOneData("self", 3000f, 8, false);
        PersonModel.instance.ChangePersonData(tempPerson);
    }
    public void gameOver()
    {
    }

    //---------------------项目类
    public void projectStart()
    {
        uiManager.ShowProjectSettingUI();
    }
    /// <summary>
    /// tempCBStr1 selects the closing message; any value other than the listed causes uses the
    /// generic one.
    /// </summary>
    public void projectOver()
    {
        if (!UIManager.instance.isHaveMessage())
        {
            string dialogTxt = "这个项目没法做了，停止吧";
            switch (tempCBStr1)
            {
                case "Income":
                    dialogTxt = "这个项目没法做了，停止吧";
                    break;
                case "Prison":
                    dialogTxt = "老板入狱，项目停止";
                    break;
                case "Loss":
                    dialogTxt = "这个游戏亏损太多了，做不下去了";
                    break;
                case "Morale":
                    dialogTxt = "士气太低，大家都不想再做这个游戏了";
                    break;
                case "Bug":
                    dialogTxt = "这个游戏的问题太多了，只能停掉了";
                    break;
                case "Brush":
                    dialogTxt = "被勒令下架，这也太惨了";
                    break;
                default:
                    dialogTxt = "这个项目没法做了，停止吧";
                    break;
            }

            uiManager.ShowMessageBox(dialogTxt, "查看报告", null, a => { uiManager.ShowGameOverUI(null, false); });
        }
    }
    public void projectOverByInde()
    {
        if (!UIManager.instance.isHaveMessage())
        {
            uiManager.ShowMessageBox("这个游戏结束了，准备做新游戏吧~ \n（立刻获得后续利润）", "获得利润", null, a => { uiManager.ShowGameOverUI(null, true); });
        }
    }
    /// <summary>
    /// Builds a player comment from the callback numbers: Index from num1, Image from num2, Star
    /// from num3, name from str1 and text from str2. profitMax -1 leaves the profit range open at
    /// the top.
    /// </summary>
    public void addComment()
    {
        commentModel.commentSt comment = new commentModel.commentSt();
        commentModel commentM = gameObject.GetComponent<commentModel>();
        comment.Index = (int)tempCBNum1;
        comment.prob = 100;
        comment.type = gameType;
        comment.Title = "玩家";
        comment.WeekMin = 0;
        comment.WeekMax = 200;
        comment.stageLimit = Stage.all;
        comment.profitMin = -1000000000000f;
        comment.profitMax = -1;
        comment.Image = (int)tempCBNum2;
        comment.Star = (int)tempCBNum3;
        comment.Name = tempCBStr1;
        comment.Information = tempCBStr2;
        comment.LimitData = new float[dataCount, 2];
        comment.paraPreQuestion = new List<tiggerType>();
        commentM.commentList.Add(commentM.standardComment(comment));
    }
    /// <summary>
    /// Adds cost times tempCBNum1 to the cost slot; for example, 0.1 raises costs by 10%.
    /// </summary>
    public void salary()
    {
        changeOneData("self", currentData[(int)projectData.cost] * tempCBNum1, 8, false);
    }
    //设置游戏参数
    public void report()
    {//报表收入，所有的数值考虑不同的平台
        float tempPlayer = DNUStand * 12 * 2;
        float tempIncome = ARPUStand * tempPlayer * 12;
        int bugPara = -15;
        switch (tempCBStr1)
        {
            case "hardcore":
                tempPlayer = tempPlayer * 3;
                tempIncome = tempIncome * 3;
                bugPara = (int)(bugPara * 2.5);
                break;
            case "tenge":
                tempPlayer = tempPlayer * 5;
                tempIncome = tempIncome * 5;
                bugPara = bugPara * 3;
                break;
            case "10s":
                tempPlayer = tempPlayer * 3;
                tempIncome = tempIncome * 4;
                bugPara = (int)(bugPara * 2.5);
                break;
            case "2333":
                tempPlayer = tempPlayer * 1;
                tempIncome = tempIncome * 1;
                bugPara = bugPara * 1;
                break;
            case "HY":
                tempPlayer = tempPlayer * 2;
                tempIncome = tempIncome * 3;
                bugPara = bugPara * 5;
                break;
            case "self":
                tempPlayer = tempPlayer * 1;
                tempIncome = tempIncome * 1;
                bugPara = bugPara * 1;
                break;
        }
        float incomeChange = currentData[(int)projectData.balance] / 300f;
        float rankChange = (currentData[(int)projectData.ranking] + 1000f) / 3000f - 0.6f;
        tempPlayer = tempPlayer * (1 + incomeChange);
        tempPlayer = tempPlayer * (1 + rankChange);
        tempIncome = tempIncome * (1 - incomeChange);

        changeOneData(tempCBStr1, tempPlayer, 0, false);
        changeOneData(tempCBStr1, tempIncome, 1, false);
    }
    public void GetCat()
    {
        GetComponent<BossModel>().isHaveCat = true;
    }
    public void DiscardCat()
    {//丢弃布丁
        GetComponent<BossModel>().isHaveCat = false;
    }
    public void GetItem()
    {
        BossModel.instance.GetItem("ItemImage/ItemImage" + tempCBStr1);
    }
    public void ShowInTv()
    {
        GameManage.instance.AddRandEventNews(companyName, tempCBStr1);
    }

    //设置阶段数据
    public void setStage()//阶段性发展
    {
        Stage tempStage = (Stage)Enum.Parse(typeof(Stage), tempCBStr1);
        if (gameStage != tempStage)
        {
            gameStage = tempStage;
        }
    }
    /// <summary>
    /// Sets Opera first so that changeAllData keeps the player delta instead of zeroing it. The
    /// launch players depend on the rank score tier, minus a bug penalty, and are then scaled with
    /// forPara. For example, score 1000 with 10 bugs gives 40000 - 2000 * 0.6 = 38800 before
    /// scaling.
    /// </summary>
    public void GameOpera()
    {
        //数据结算，设置游戏状态为运营
        if (gameStage != Stage.Opera)
        {
            gameStage = Stage.Opera;
        }
        float tempCapaPlus = 20000;
        float tempBug = currentData[2] * 200;
        if (currentData[5] < 500)
        {
            changeOneData("self", tempCapaPlus * 1f - tempBug * 0.3f, 0, true);
        }
        else if (currentData[5] < 1200)
        {
            changeOneData("self", tempCapaPlus * 2f - tempBug * 0.6f, 0, true);
        }
        else if (currentData[5] < 1800)
        {
            changeOneData("self", tempCapaPlus * 4f - tempBug * 1.2f, 0, true);
        }
        else if (currentData[5] < 2500)
        {
            changeOneData("self", tempCapaPlus * 7f - tempBug * 2.1f, 0, true);
        }
        else if (currentData[5] < 2900)
        {
            changeOneData("self", tempCapaPlus * 12f - tempBug * 3.6f, 0, true);
        }
        else if (currentData[5] < 3300)
        {
            changeOneData("self", tempCapaPlus * 20f - tempBug * 6f, 0, true);
        }
        else
        {
            changeOneData("self", tempCapaPlus * 30f - tempBug * 9f, 0, true);
        }
    }

    /// <summary>
    /// Turns on the platform named in tempCBStr1 at level tempCBNum1; the division changes only if
    /// tempCBNum2 is positive. AddPlat then adds a new live entry only when no entry with that name
    /// exists.
    /// </summary>
    public void SetPlatIsOn()
    {
        string m_PlatName = tempCBStr1;
        int m_Level = Mathf.FloorToInt(tempCBNum1);
        float m_Div = tempCBNum2;
        bool isFind = false;
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == m_PlatName)
            {

                PlatDataSt temp = CurrPlatList[i];
                temp.isOnPlat = true;
                temp.Level = m_Level;
                if (m_Div > 0)
                {
                    temp.Division = m_Div;
                }
                CurrPlatList[i] = temp;
            }
        }
        if (!isFind)
        {
            AddPlat(m_PlatName, m_Level, m_Div);
        }
    }
    public void SetPlatLevel()
    {
        string m_PlatName = tempCBStr1;
        float m_Level = tempCBNum1;
        float m_Div = tempCBNum2;
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == m_PlatName)
            {

                PlatDataSt temp = CurrPlatList[i];
                temp.Level = Mathf.FloorToInt(m_Level);
                if (m_Div > 0)
                {
                    temp.Division = m_Div;
                }
                CurrPlatList[i] = temp;
            }
        }
    }
    /// <summary>
    /// Level steps are kept within 0–2, as in DecPlatLevel.
    /// </summary>
    public void AddPlatLevel()
    {
        string m_PlatName = tempCBStr1;
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == m_PlatName)
            {

                PlatDataSt temp = CurrPlatList[i];
                temp.Level++;
                temp.Level = temp.Level > 2 ? 2 : temp.Level;
                temp.Level = temp.Level < 0 ? 0 : temp.Level;
                CurrPlatList[i] = temp;
            }
        }
    }
    public void DecPlatLevel()
    {
        string m_PlatName = tempCBStr1;
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == m_PlatName)
            {

                PlatDataSt temp = CurrPlatList[i];
                temp.Level--;
                temp.Level = temp.Level > 2 ? 2 : temp.Level;
                temp.Level = temp.Level < 0 ? 0 : temp.Level;
                CurrPlatList[i] = temp;
            }
        }
    }

    //金融数据
    public void FinancStart()
    {
        financResInWeek = new float[53];
        financResInWeek[0] = 5000000f;
        financStartWeek = GameManage.instance.GetWorldTime();
    }
    /// <summary>
    /// Fills the weekly value lazily as a random walk of -4.5% to +5% per week, with a floor of
    /// 1,000,000, and stops at 52 weeks. A slot holding 0 counts as unfilled, so values already
    /// drawn are reused and repeated calls agree.
    /// </summary>
    public float FinancRes()
    {
        int passWeek = (int)(GameManage.instance.GetWorldTime() - financStartWeek);
        passWeek = passWeek > 52 ? 52 : passWeek;
        passWeek = passWeek < 0 ? 0 : passWeek;
        for (int i = 1; i < passWeek + 1; i++)
        {
            if (financResInWeek[i] == 0)
            {
                float changeRate = UnityEngine.Random.Range(-0.045f, 0.05f);
                financResInWeek[i] = financResInWeek[i - 1] * (1 + changeRate);
                financResInWeek[i] = financResInWeek[i] > 1000000f ? financResInWeek[i] : 1000000f;
            }
        }
        return financResInWeek[passWeek];
    }
    /// <summary>
    /// Pays the investment's current value into cash.
    /// </summary>
    public void FinancOver()
    {
        float endFinanc = FinancRes();
        changeOneData("self", endFinanc, 1, false);
    }
    public void BuyByTE()
    {
        if (!UIManager.instance.isHaveMessage())
        {
            uiManager.ShowMessageBox("公司卖给了腾鹅，也算是功成身退吧，要去哪个国家买个庄园呢？", "查看报告", gameObject, GameManage.instance.ChangeUIToOverUI);
        }
    }
    //休闲 独立结算函数
    public void IndeResult()
    {
        CalcIndeData(tempCBStr1, out float m_PlayerNum, out float m_IncomeNum);
        float[] tempResult = new float[dataCount];
        tempResult[0] = m_PlayerNum;
        tempResult[1] = m_IncomeNum;
        changeAllData("ave", tempResult, false);
    }

    /// <summary>
    /// Extends the project by tempCBNum1 years and resamples dauEveryWeek. Each slot i reads
    /// position i / oldYears * newYears, interpolated between neighbours, and positions past the
    /// end become 0. Going from 2 to 3 years, slot 10 reads slot 15 and slot 11 averages slots 16
    /// and 17.
    /// </summary>
    public void AddTime()
    {//最大时长  每次增加一年
        int tempMaxYear = GameMaxYear + Mathf.FloorToInt(tempCBNum1);
        for (int i = 0; i < dauEveryWeek.Length; i++)
        {
            float tempDauIndex = ((float)i / GameMaxYear) * tempMaxYear;
            if (tempDauIndex > dauEveryWeek.Length - 1)
            {
                dauEveryWeek[i] = 0f;
            }
            else
            {//使用int向上或向下取整
                float tempDauScale = tempDauIndex - Mathf.FloorToInt(tempDauIndex);
                dauEveryWeek[i] = dauEveryWeek[Mathf.FloorToInt(tempDauIndex)] * (1f - tempDauScale) + dauEveryWeek[Mathf.CeilToInt(tempDauIndex)] * tempDauScale;
            }
        }
        GameMaxYear = tempMaxYear;
        gameDura = GameMaxYear * 52;
    }
    /// <summary>
    /// Indexed with (int)gameScale, so the order must match GameScale lv1 to lv5. ParaG scales
    /// player and income gains and rank losses, ParaB the opposite cases; ParaScd scales schedule
    /// gains.
    /// </summary>
    public GameScaleSt[] GameScaleData = new GameScaleSt[] {
        new GameScaleSt(){Name = "赶工上线",level=GameScale.lv1,ParaB = 0.6f,ParaG = 0.7f,ParaScd = 1.2f },
        new GameScaleSt(){Name = "认真开发",level=GameScale.lv2,ParaB = 1f,ParaG = 1f,ParaScd = 1.1f},
        new GameScaleSt(){Name = "细心打磨",level=GameScale.lv3,ParaB = 2f,ParaG = 1.7f,ParaScd = 0.9f},
        new GameScaleSt(){Name = "一流大作",level=GameScale.lv4,ParaB = 5f,ParaG = 4.3f,ParaScd = 0.8f},
        new GameScaleSt(){Name = "史诗巨制",level=GameScale.lv5,ParaB = 7f,ParaG = 6.5f,ParaScd = 0.7f}};

    public enum GameScale
    {
        lv1, lv2, lv3, lv4, lv5
    }
    public struct GameScaleSt
    {
        public GameScale level;
        public string Name;//规模名字
        public float ParaB;//留存影响
        public float ParaG;//活跃影响
        public float ParaScd;//进度影响

    }

    /// <summary>
    /// all and Game are used only as question filters: all matches any stage, and Game matches
    /// Develop or Opera.
    /// </summary>
    public enum Stage//游戏的不同开发阶段
    {
        all, Idle, Game, Develop, Opera
    }

    /// <summary>
    /// A value type, so lookups and standardQuestion return copies; changing one does not touch
    /// questionBank or PendingQuestionsList.
    /// </summary>
    public struct QuestionSt
    {//问题库
        public int index;
        public GameType gameType;
        public EventType eventType;
        //权重函数
        public float weight;
        public string weightFunc;
        public float weightFuncPara;
        //外包平台
        public string Plat;
        //周数界限
        public float weekMin;
        public float weekMax;
        //世界周界限
        public float worldWeekMin;
        public float worldWeekMax;
        public Stage stageLimit;
        public float addWeek;
        //收益界限
        public float profitMin;
        public float profitMax;
        //数值界限
        public float[,] limitData;//各项数据的上下限取值
        public List<tiggerType> preQuestions;
        public List<tiggerType> repelQuestions;
        public List<tiggerType> paraPreQuestions;
        public bool forPara;

        //问题描述
        public string question;
        public string roleTitle;
        public string roleName;
        public int roleImage;
        public string companyName;
        //选项一
        public string leftAnswer;
        public float[] leftResult;
        public string leftCallBack;
        public string leftBCstring1;//callback参数
        public string leftBCstring2;//callback参数
        public float leftBCNum1;
        public float leftBCNum2;
        public float leftBCNum3;
        public float leftBCNum4;
        public float leftBCNum5;
        //选项二
        public string rightAnswer;
        public float[] rightResult;
        public string rightCallBack;
        public string rightBCstring1;//callback参数
        public string rightBCstring2;//callback参数
        public float rightBCNum1;
        public float rightBCNum2;
        public float rightBCNum3;
        public float rightBCNum4;
        public float rightBCNum5;
    }
    //事件类型的判断
    public enum EventType
    {
        WorldEvent,
        Question,
    }
    [System.Serializable]
    public struct EmploySt
    {
        public int employIndex;
        public int PersonIndex;
    }
    public enum Emphasis
    {
        Ave, Opera, Design, Program, Draw
    }

    public enum GameType
    {
        common, Brains, MOBA, Card, RPG, Action, SIM,
        SLG, Chess, Rest, Inde//休闲与独立游戏
    }

    /// <summary>
    /// In trigger lists, week is when the event fired. In a question's condition lists, it is the
    /// window length, with -1 meaning any time.
    /// </summary>
    [System.Serializable]
    public struct tiggerType
    {
        public int index;
        public float week;
    }
    /// <summary>
    /// Names the currentData slots in order; casting a member to int gives its slot index.
    /// </summary>
    public enum projectData
    { //player:0、income:1、bug:2、morale:3、balance:4、ranking:5、capa:6、Schedule:7、cost:8
        DAU,
        Income,
        Bug,
        Morale,
        balance,
        ranking,
        capa,
        Schedule,
        cost
    }

    /// <summary>
    /// Filled lazily by FinancRes; a 0 entry marks a week not yet drawn.
    /// </summary>
    public float[] financResInWeek = new float[53];
    public float financStartWeek;//排行榜公式 = 1500-排名 ； Rank = INT(SQRT(分数 / 0.00138)） ; 分数 = (1500 - 排名)^2 × 0.00138
}
