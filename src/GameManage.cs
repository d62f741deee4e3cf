/*
 * Runs as the single scene-wide game manager: it keeps the game calendar, the stack of open
 * screens, the table of rival company assets and the daily play-time limits for underage players.
 * Start looks up the model components, and initModel loads every model and the two CSV tables from
 * Resources. For a new game, initHisData and initGameData reset the saved history and game data;
 * initProjectData then starts each project. Each weekAdd call moves the calendar forward, queues
 * one question per whole week crossed, records assets, checks for the end of the world or the
 * project, and every reportUnit weeks shows a report and nudges rival assets. CompanyAssestsList
 * is re-sorted by assets after each change, so a company's list position plus one is its rank.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class GameManage : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts reach the manager through this static; if a second instance
    /// wakes, it replaces the first.
    /// </summary>
    public static GameManage instance;
    /// <summary>
    /// Filled in Start and again in initModel; every model reference other than uiManager comes
    /// from the scene object named "questionModel".
    /// </summary>
    private UIManager uiManager;
    private QuestionModel questionM;
    private tacticModel tacticM;
    private commentModel commentM;
    private RoleModel RoleM;
    private BossModel BossM;
    private PersonModel PersonM;
    public float SaveDataVersion = 2;

    public int yearCurr;
    public int monthCurr;
    /// <summary>
    /// Week inside the current month, running 1 to 4; weekAdd resets it to 1 when it passes 4 and
    /// advances monthCurr.
    /// </summary>
    public float weekForMonth;
    /// <summary>
    /// Week of the current project, starting at 1 in initProjectData; each whole week crossed
    /// queues one new question.
    /// </summary>
    public float weekCurr;
    /// <summary>
    /// Counts toward reportUnit; weekAdd shows a report once it exceeds reportUnit and then resets
    /// it to 1.
    /// </summary>
    public float weekForReport;
    public int reportUnit = 12;//报表周期为12周
    public int yearStart;
    public int monthStart;

    public int GameYearMax = 2028;
    /// <summary>
    /// initGameData starts yearCurr here, GetWorldTime measures from it, and CheckSaveData rejects
    /// any save whose year is earlier.
    /// </summary>
    public int GameYearStart = 2018;
    /// <summary>
    /// Static so the ending messages can print it; initGameData resets it to 15 and recomputes
    /// WorldTimeDura from it.
    /// </summary>
    public static int MaxYear = 15;
    /// <summary>
    /// Total weeks played across the whole game, starting at 1 in initGameData; weekAdd ends the
    /// game when it reaches WorldTimeDura.
    /// </summary>
    public float WorldTime;
    /// <summary>
    /// With MaxYear 15 this is 15 * 12 * 4 = 720 weeks, at four weeks to a month. The initializer
    /// reads MaxYear when the component is created, so initGameData recomputes it.
    /// </summary>
    public float WorldTimeDura = MaxYear * 12 * 4;

    public bool isProjectOver;
    public bool isGameOver;//是否在时间到了后还是结束游戏
    public bool isPlayMusic;
    public bool isPlaySound;

    /// <summary>
    /// Each value's integer position is used to index GameStateClass, so the enum order and the
    /// array order must stay the same.
    /// </summary>
    public enum GameState
    {
        all,
        Loading,
        Start,
        CompanyName,
        GameType,
        Park,
        Employee,
        Boss,
        Question,
        Report,
        Gameover,
        Grow,
        Box,
        Record,
        Panel,
        LvOne,
        LvTwo,
        OverUI,
    }
    /// <summary>
    /// Screen level for each GameState in enum order: 1 marks a main screen, which clears the stack
    /// when added; 2 and 3 mark overlays that stack on top; 0 belongs only to "all". A new enum
    /// member needs an entry at the same position, or lookups for it will be misaligned or out of
    /// range.
    /// </summary>
    private int[] GameStateClass = {0, //all
                                    1, //Loading
                                    1, //Start
                                    1, //CompanyName
                                    1, //GameType
                                    1, //Park
                                    1, //Employee
                                    1, //Boss
                                    1, //Question
                                    2, //Report
                                    2, //Gameover
                                    2, //Grow
                                    2, //Box
                                    2, //Record
                                    1, //Panel
                                    2, //LvOne
                                    3, //LvTwo
                                    1, //OverUI
    };
    /// <summary>
    /// Open screens in the order they were added; SetGameState derives gameState from it.
    /// </summary>
    public List<GameState> GameStateList = new List<GameState>();

    public enum RealName //0.未登录 1.未成年 2.成年
    {
        UnRegist = 0,
        Underage = 1,
        Adult = 2,
    }
    /// <summary>
    /// Only Underage triggers the limits in CheckUnderagePlayTime; other values play without
    /// limits.
    /// </summary>
    public RealName realNameState;
    public bool isActivation;
    /// <summary>
    /// Seconds of play today. CalcPlayTime adds 5 on each tick and zeroes it when the stamped date
    /// is not today.
    /// </summary>
    public float PlayTime;
    /// <summary>
    /// The LastPlay fields are restamped on every CalcPlayTime tick, and CheckPlayDate compares
    /// them with the local date.
    /// </summary>
    public int LastPlayYear;
    public int LastPlayMonth;
    public int LastPlayDay;
    /// <summary>
    /// PlayTime must be strictly greater than this, so 5400 still passes. With 5-second steps, the
    /// first check that blocks play sees 5405.
    /// </summary>
    public float PlayTimeMax = 5400;//1.5小时

    /// <summary>
    /// The screen currently in front. SetGameState sets it from GameStateList, while
    /// changeGameState and returnGameState set it directly without touching the list.
    /// </summary>
    public static GameState gameState;
    /// <summary>
    /// Holds one step of history for returnGameState; only changeGameState and returnGameState
    /// write it.
    /// </summary>
    public GameState lastGameState;

    private void Awake()
    {
        // Assigned in Awake so that scripts using instance in their own Start find it set.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Objects are found by name; if one is missing, GetComponent is called on null and Start
        // throws before the play-time coroutine begins.
        uiManager = GameObject.Find("uiManager").GetComponent<UIManager>();
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        tacticM = GameObject.Find("questionModel").GetComponent<tacticModel>();
        commentM = GameObject.Find("questionModel").GetComponent<commentModel>();
        RoleM = GameObject.Find("questionModel").GetComponent<RoleModel>();
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        PersonM = GameObject.Find("questionModel").GetComponent<PersonModel>();

        // The coroutine loops for as long as this component runs and is started only here.
        StartCoroutine(CalcPlayTime());
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Resets everything for a fresh company: the calendar goes to week 1 of January in
    /// GameYearStart, along with staff, trigger records, platform statistics, assets, the 120-slot
    /// asset history and the rival table. It then puts the question system into Idle and queues the
    /// first question.
    /// </summary>
    public void initGameData()
    {
        yearCurr = GameYearStart;
        monthCurr = 1;
        weekForMonth = 1;
        WorldTime = 1;
        PersonModel.instance.InitPersonBank();
        QuestionModel.instance.employList.Clear();
        QuestionModel.instance.EmployIndex = 0;
        QuestionModel.instance.addInitHR();
        QuestionModel.instance.isGameTigger.Clear();
        QuestionModel.instance.isProjectTigger.Clear();//初始化问题库，PERSON绑定属性，设置员工信息
        QuestionModel.instance.CurrPlatList.Clear();
        QuestionModel.instance.LastPlatList.Clear();//清理平台统计数据
        // Starting assets come from element 1 of the boss capacity values, and the running maximum
        // starts at the same figure.
        QuestionModel.instance.CompanyAssets = BossModel.instance.GetCapaNum()[1];
        QuestionModel.instance.CompanyAssetsMax = QuestionModel.instance.CompanyAssets;
        // 120 slots match the 0..119 clamp on the history index in weekAdd.
        QuestionModel.instance.CompanyAssHis = new float[120];
        QuestionModel.instance.GameHisList.Clear();
        QuestionModel.instance.LastSelfData = new QuestionModel.SelfSaveData();
        QuestionModel.instance.initCompanyData();
        // Rebuilds the rival table from config plus BossModel.HistoryList. If initHisData has just
        // cleared that list, no earlier companies are merged in.
        RefCompanyList();
        QuestionModel.instance.ClearPendingQuestionsList(QuestionModel.EventType.WorldEvent);

        QuestionModel.instance.LastProjectTigger.Clear();

        // The stage is set to Idle before the first question is queued; weekAdd skips all project
        // tracking while the stage is Idle.
        QuestionModel.gameStage = QuestionModel.Stage.Idle;
        QuestionModel.instance.AddNewQuestion();
        QuestionModel.instance.gameScale = QuestionModel.GameScale.lv1;
        MaxYear = 15;
        WorldTimeDura = MaxYear * 12 * 4;
        // Only the first PersonBank entry whose index field is 22 is rewritten: its image becomes
        // 51, the entry is written back into the list, and the game is saved at once.
        for (int i = 0; i < PersonModel.instance.PersonBank.Count; i++)
        {
            if (PersonModel.instance.PersonBank[i].index == 22)
            {
                PersonModel.PersonSt person = PersonModel.instance.PersonBank[i];
                person.image = 51;
                PersonModel.instance.PersonBank[i] = person;
                SaveDataModel.SaveData();
                break;
            }
        }
        EmploySkillManager.instance.skillUseRecord.Clear();
        EmploySkillManager.instance.skillUnlockList.Clear();//未用过技能
    }

    /// <summary>
    /// Wipes data that outlives a single game: boss history, gold coins, collections, boss image
    /// and capacity, item images and the record of which help screens were seen.
    /// </summary>
    public void initHisData()
    {
        BossModel.instance.HistoryList.Clear();
        BossModel.instance.GoldCoin = 0;//清理数据
        BossModel.instance.InitColListOnFirstGame();
        BossModel.instance.InitBossImage();
        BossModel.instance.InitBossCapa();
        BossModel.instance.InitItemImageList();
        UIManager.instance.ClearHelpRecord();
    }

    /// <summary>
    /// Starts a project within the current game: the project and report week counters return to 1,
    /// the start year and month are noted, starting assets are copied into GameStartAsses, and the
    /// project statistics and buff lists are cleared. The top bar is drawn only after
    /// questionM.initProjectData, because it reads QuestionModel.currentData.
    /// </summary>
    public void initProjectData()
    {
        weekCurr = 1;
        weekForReport = 1;
        uiManager.showFootData(yearCurr, monthCurr, weekCurr);

        yearStart = yearCurr;
        monthStart = monthCurr;

        QuestionModel.instance.GameStartAsses = QuestionModel.instance.CompanyAssets;
        // There are 104 slots, matching the clamp on dauIndex in weekAdd.
        QuestionModel.instance.dauEveryWeek = new float[104];
        QuestionModel.instance.ClearProjectData();

        tacticM.cleatList();
        commentM.clearList();//清理BUFF状态
        questionM.initProjectData();
        uiManager.showTopData(0, 0, questionM.countRank(1), 0, 0, 0, QuestionModel.currentData[0],
            QuestionModel.currentData[1], questionM.countRank(QuestionModel.currentData[5]), QuestionModel.currentData[3],
            QuestionModel.currentData[2], 0);//因为项目初始化而独立开来，gameover在前一项目计算
        QuestionModel.instance.AddNewQuestion();
    }

    public void GameOver()
    {       

    }

    /// <summary>
    /// A negative m_LongProfit is ignored rather than subtracted; zero or more is passed to
    /// changeOneData for "self". Either way the project data is cleared and a new question is
    /// queued.
    /// </summary>
    public void ProjectOver(float m_LongProfit)//传入长期结算的利润
    {
        if (m_LongProfit >= 0)
        {
            QuestionModel.instance.changeOneData("self", m_LongProfit, 1, false);//因为选项模块执行完成而分割函数入口
        }

        QuestionModel.instance.ClearProjectData();
        QuestionModel.instance.AddNewQuestion();
    }

    /// <summary>
    /// Calls each model's init in turn, then loads the rival table and the random event table from
    /// Resources. RandChangeCompanyAss and every rank lookup read these two tables.
    /// </summary>
    public void initModel()
    {//动态生成时重新查找
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        tacticM = GameObject.Find("questionModel").GetComponent<tacticModel>();
        commentM = GameObject.Find("questionModel").GetComponent<commentModel>();
        RoleM = GameObject.Find("questionModel").GetComponent<RoleModel>();
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        PersonM = GameObject.Find("questionModel").GetComponent<PersonModel>();

        questionM.initModel();
        SpecialEventModel.instance.InitModel();
        tacticM.initModel();
        commentM.initModel();
        RoleM.InitModel();
        BossM.InitBossModel();
        PersonM.InitModel();
        WorldEventsModel.instance.initWorldEventsModel();
        InitCompanyList();
        InitRandEventList();
        BaseFunc.instance.InitSensiTxtBank();
        EmploySkillManager.instance.InitSkillBank();
    }

    public void weekAddOffline()
    {
    }

    /// <summary>
    /// Advances the clock by addWeek, which may be fractional. Example: with weekForMonth at 4,
    /// adding 1 gives 5, which is over 4, so it returns to 1 and the month advances; December rolls
    /// over to January of the next year. Only one month can advance per call, and any fraction past
    /// 4 is dropped when the counter resets.
    /// </summary>
    public void weekAdd(float addWeek)
    {//偷懒的mod计算
        // Whole weeks before the step; compared below with the whole weeks after it to count how
        // many week boundaries were crossed.
        int weekBefore = Mathf.FloorToInt(GetProjectWeek());
        weekCurr += addWeek;
        WorldTime += addWeek;
        weekForMonth += addWeek;
        if (weekForMonth > 4)
        {
            weekForMonth = 1;
            monthCurr++;
            if (monthCurr > 12)
            {
                monthCurr = 1;
                yearCurr++;
            }
        }
        uiManager.showFootData(yearCurr, monthCurr, weekCurr);
        // One question and one save for each week boundary crossed. Example: weekCurr going from
        // 2.5 to 4.0 gives 4 - 2 = 2 new questions.
        if (Mathf.FloorToInt(weekCurr) > weekBefore)
        {
            for (int i = 0; i < Mathf.FloorToInt(weekCurr) - weekBefore; i++)
            {
                questionM.AddNewQuestion();
                SaveDataModel.SaveData();
            }
        }

        bool isGameOver = false;
        // Maps world time onto 120 history slots. With WorldTimeDura 720 each slot covers 6 weeks:
        // WorldTime 1 to 6.99 goes to slot 0, and WorldTime 13 goes to (13 - 1) / 6 = slot 2. The
        // slot keeps the latest assets written to it.
        int index = Mathf.FloorToInt((WorldTime-1) / (WorldTimeDura / 120));
        index = index > 119 ? 119 : index;
        index = index < 0 ? 0 : index;//爆store或者退出游戏才会出现负数次数的情况
        QuestionModel.instance.CompanyAssHis[index] = QuestionModel.instance.CompanyAssets;

        // Once world time is used up, this call marks the game as over and skips the rest of the
        // weekly processing. The ending is shown only when no message box is open, and the check
        // runs again on each later call while WorldTime stays at or past the limit.
        if (WorldTime >= WorldTimeDura)
        {
            isGameOver = true;
            if (!UIManager.instance.isHaveMessage())//判断界面是否有信息，如果有则跳过
            {
                bool isOver = false;
                // CountCompanyRank first writes the player's current assets into the table, then
                // returns a zero-based position; adding 1 turns it into a 1-based rank.
                int myrank = CountCompanyRank(QuestionModel.instance.companyName, QuestionModel.instance.CompanyAssets) + 1;
                // First place wins over all of the story endings below.
                if (myrank == 1)
                {
                    isOver = true;
                    uiManager.ShowMessageBox("不知不觉间" + MaxYear + "年就过去了，激荡青春，梦想成为了现实！", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                }
                if (isOver) return;

                // Each block asks QuestionModel whether particular questions were triggered,
                // passing week -1. Combinations needing more triggered questions are tested before
                // those needing fewer, so the most specific ending is chosen.
                if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 21994, week = -1f }))
                {
                    if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 21995, week = -1f }))
                    {
                        isOver = true;
                        uiManager.ShowMessageBox(MaxYear + "年啦，现在家庭幸福，父母安康，还有什么可遗憾的呢", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                    }
                }
                if (isOver) return;

                if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 21795, week = -1f })) 
                {
                    if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 20226, week = -1f }))
                    {
                        if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 21067, week = -1f }))
                        {
                            isOver = true;
                            uiManager.ShowMessageBox(MaxYear + "年这么快就过去了，回趟家吧，可是要带谁回去呢？好难选啊...", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                        }
                    }
                }
                if (isOver) return;

                if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 21795, week = -1f })) 
                {
                    if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 20226, week = -1f }))
                    {
                        isOver = true;
                        uiManager.ShowMessageBox(MaxYear + "年这么快就过去了，要带谁回家呢？二选一，都舍不得啊", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                    }
                }
                if (isOver) return;

                if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 20226, week = -1f }))
                {
                    if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 21067, week = -1f }))
                    {
                        isOver = true;
                        uiManager.ShowMessageBox(MaxYear + "年这么快就过去了，要带谁回家呢？二选一，都舍不得啊", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                    }
                }
                if (isOver) return;                

                if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 21795, week = -1f }))
                {
                    if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 21067, week = -1f }))
                    {
                        isOver = true;
                        uiManager.ShowMessageBox(MaxYear + "年这么快就过去了，要带谁回家呢？二选一，都舍不得啊", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                    }
                }
                if (isOver) return;

                if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 21795, week = -1f }))
                {
                    isOver = true;
                    uiManager.ShowMessageBox(MaxYear + "年好快啊，和桐奈一起去看看爸爸吧，是时候进入下一个阶段了", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                }

                if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 20226, week = -1f }))
                {
                    isOver = true;
                    uiManager.ShowMessageBox(MaxYear + "年好快啊，不管怎么说，爸爸看到新月和我一起应该会高兴的吧？", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                }
                if (isOver) return;

                if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = 21067, week = -1f }))
                {
                    isOver = true;
                    uiManager.ShowMessageBox("一转眼" + MaxYear + "年就过去啦，带上小桔子，和乖妮，一起回家吧", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                }
                if (isOver) return;

                // The remaining endings depend on rank band: below 6, below 30, below 50, or any
                // lower place.
                if (myrank == 1)
                {
                    uiManager.ShowMessageBox("不知不觉间" + MaxYear + "年就过去了，回望青春，梦想成为了现实！", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                }
                else if (myrank < 6)
                {
                    uiManager.ShowMessageBox(MaxYear + "年时间真快啊，就差一点点就可以实现梦想了。", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                }
                else if (myrank < 30)
                {
                    uiManager.ShowMessageBox(MaxYear + "年就这么快就结束了，虽然没有打败腾鹅，但也不错啦~", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                }
                else if (myrank < 50)
                {
                    uiManager.ShowMessageBox(MaxYear + "年之约到了，终于有一点小成绩了。", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                }
                else
                {
                    uiManager.ShowMessageBox(MaxYear + "年就这么过去了，还是回去帮父亲吧...", "查看回顾", this.gameObject, instance.ChangeUIToOverUI);
                }
            }
            

        }

        if (isGameOver) //判断是否已经进入了结算阶段
        {
            return;
        }
        // Project tracking runs only after the question system leaves Idle. GameWeek mirrors
        // weekCurr, and the project's daily user figure is written into one of 104 slots.
        if (QuestionModel.gameStage != QuestionModel.Stage.Idle)
        {
            QuestionModel.instance.GameWeek = weekCurr;
            // gameDura / 104 weeks make up each slot. Example: gameDura 52 gives 0.5 weeks per
            // slot, so GameWeek 3 maps to (3 - 1) / 0.5 = slot 4.
            int dauIndex = Mathf.FloorToInt((QuestionModel.instance.GameWeek - 1) / (QuestionModel.instance.gameDura / 104f));
            dauIndex = dauIndex > 103 ? 103 : dauIndex;
            dauIndex = dauIndex < 0 ? 0 : dauIndex;//爆store或者退出游戏才会出现负数次数的情况
            QuestionModel.instance.dauEveryWeek[dauIndex] = QuestionModel.currentData[0];
            // The project ends when GameWeek reaches gameDura. The message box's callback opens
            // the game-over screen, where the long-term profit is settled; the same open-message
            // guard applies as for the world ending.
            if (QuestionModel.instance.GameWeek >= QuestionModel.instance.gameDura)
            {
                isGameOver = true;
                if (!UIManager.instance.isHaveMessage())//判断界面是否有信息，如果有则跳过
                {
                    uiManager.ShowMessageBox(QuestionModel.GameMaxYear + "年时间到了，开始准备新项目吧！\n（立刻获得后续利润）", "后续利润", null, (a) => { uiManager.ShowGameOverUI(null, true); });
                }   
            }
        }

        if (isGameOver) //判断是否已经进入了结算阶段
        {
            return;
        }//其他阶段重置状态时开始报表显示
        // Reached only when neither ending fired. Example: starting from 1 and adding 1 per week,
        // the twelfth step makes it 13, which is over 12, so the report shows and the counter
        // resets.
        weekForReport += addWeek;
        if (weekForReport > reportUnit)//显示新版报表
        {
            uiManager.showNewReport(yearCurr, monthCurr, weekForMonth, reportUnit);
            weekForReport = 1;

            // Rival assets drift once per report period, after the report has been drawn.
            RandChangeCompanyAss();
        }

    }

    public float GetProjectWeek()
    {//周期的总周数
        return weekCurr;
    }

    /// <summary>
    /// Works out elapsed weeks from the calendar fields, starting at 0, not from the WorldTime
    /// field, which starts at 1. Example: one year past GameYearStart, month 3, weekForMonth 2
    /// gives (1 * 12 + 2) * 4 + 1 = 57. A calendar set before the start year is clamped to 0.
    /// </summary>
    public float GetWorldTime()
    {
        float WorldTime = ((yearCurr - GameYearStart) * 12 + (monthCurr - 1)) * 4 + (weekForMonth - 1);
        if (WorldTime < 0)
        {
            WorldTime = 0;
        }
        return WorldTime;
    }

    /// <summary>
    /// Adding a level-1 state clears the stack first, so a main screen replaces everything, while
    /// overlays pile up. List.Add accepts duplicates, and RemoveGameState takes out only one copy
    /// per call.
    /// </summary>
    public void AddGameState(GameState m_GameState)
    {
        if (GameStateClass[(int)m_GameState] == 1)
        {//一级界面需要清空，为返回首页或跳转时确保解除相关状态
            GameStateList.Clear();
        }
        GameStateList.Add(m_GameState);
        SetGameState();
    }

    public void RemoveGameState(GameState m_GameState)
    {
        // List.Remove drops the first matching entry only; a state that is not in the list leaves
        // the list unchanged, but gameState is still recomputed.
        GameStateList.Remove(m_GameState);
        SetGameState();
    }

    /// <summary>
    /// Picks the highest-level state, with ties going to the later entry because of the &gt;=
    /// comparison; an empty list gives "all". Example: [Park, Report, LvTwo] gives LvTwo, and
    /// [Park, Grow, Box] gives Box.
    /// </summary>
    public void SetGameState()
    {
        GameState m_GameState = GameState.all;
        int Lv = 0;
        foreach (GameState state in GameStateList)
        {
            if (GameStateClass[(int)state] >= Lv)
            {
                m_GameState = state;
                Lv = GameStateClass[(int)state];
            }
        }
        gameState = m_GameState;
    }

    public int GetGameStateLv(GameState m_GameState)
    {
        return GameStateClass[(int)m_GameState];
    }

    /// <summary>
    /// Bypasses GameStateList. Setting the state it already holds does nothing, so lastGameState is
    /// not overwritten with the same value.
    /// </summary>
    public void changeGameState(GameState m_gameState)
    {
        if (m_gameState != gameState)
        {
            lastGameState = gameState;
            gameState = m_gameState;
        }
    }

    /// <summary>
    /// Swaps the current and last states, so calling it twice in a row returns to where it started.
    /// </summary>
    public void returnGameState()
    {
        GameState oldGameState = gameState;
        gameState = lastGameState;
        lastGameState = oldGameState;
    }

    /// <summary>
    /// Begins another project for the same company. It does not go through initGameData, so the
    /// calendar and assets carry over, and the leftover game-over screen is removed by its scene
    /// path.
    /// </summary>
    public void restartGame()
    {
        initProjectData();
        uiManager.changeUIToBoss();
        Destroy(GameObject.Find("Canvas/Gen/gameOverUI"));
    }

    public void ChangeToProjectSetting()
    {
        // GameType is level 1, so this clears every other open state.
        AddGameState(GameState.GameType);
        uiManager.ShowProjectSettingUI();
    }

    public void ChangeToCompanyNameSetting()
    {
        uiManager.ShowCompanyNameUI();

        // The introduction screen appears only while its help record is unset. No state is pushed
        // here.
        if (!UIManager.instance.GetHelpRecord(UIManager.HelpRecordEnum.beignUI))
        {
            uiManager.ShowBeginUI();
        }
    }
    public void ChangeToGrowState()
    {
        // Grow is level 2, so it stacks on the current main screen instead of replacing it.
        AddGameState(GameState.Grow);
        uiManager.ShowGrowUI();        
    }

    public void ChangeToOriginState()
    {
        AddGameState(GameState.Start);
        uiManager.ShowOriginUI();
    }

    public void ChangeUIToPark()
    {
        // Other panels are torn down first. The panel is then shown and its state pushed only when
        // no object with its tag exists yet, so repeated clicks do not open duplicates.
        RecoverCurrUI("ParkUI");
        if (!GameObject.FindGameObjectWithTag("ParkUI"))
        {
            uiManager.ShowParkUI();
            AddGameState(GameManage.GameState.Park);
        }
    }

    public void ChangeUIToEmployee()
    {
        RecoverCurrUI("EmployeeUI");
        if (!GameObject.FindGameObjectWithTag("EmployeeUI"))
        {
            uiManager.ShowEmployeeUI();
            AddGameState(GameManage.GameState.Employee);
        }
    }

    public void ChangeUIToBoss()
    {
        RecoverCurrUI("BossUI");
        if (!GameObject.FindGameObjectWithTag("BossUI"))
        {
            uiManager.changeUIToBoss();
            AddGameState(GameManage.GameState.Boss);
        }
    }

    /// <summary>
    /// Has the GameObject-parameter shape that ShowMessageBox callbacks take; the argument itself
    /// is not used.
    /// </summary>
    public void ChangeUIToOverUI(GameObject obj)
    {
        uiManager.changeUIToOverUI();
    }

    /// <summary>
    /// Closes every panel except the one named by m_UIName. Park, employee and question panels are
    /// destroyed; the boss panel plays its exit animation instead, and its object is not destroyed
    /// here. The shown callers never pass "QuestionUI", so an open question panel is always
    /// removed.
    /// </summary>
    public void RecoverCurrUI(string m_UIName)//切换时收回界面 - 功能界面
    {
        if (m_UIName != "ParkUI" && GameObject.FindGameObjectWithTag("ParkUI"))
        {            
            Destroy(GameObject.Find("Canvas/Gen/ParkUI"));
            RemoveGameState(GameManage.GameState.Park);
        }
        if (m_UIName != "EmployeeUI" && GameObject.FindGameObjectWithTag("EmployeeUI"))
        {
            Destroy(GameObject.Find("Canvas/Gen/EmployeeUI"));
            RemoveGameState(GameManage.GameState.Employee);
        }
        if (m_UIName != "BossUI")
        {
            if (GameObject.FindGameObjectWithTag("BossUI"))
            {
                GameObject.FindGameObjectWithTag("BossUI").GetComponent<Animation>().Play("bossOutAnim");
                RemoveGameState(GameManage.GameState.Boss);
            }
            // Question option and calendar button objects are destroyed whenever the requested
            // panel is not BossUI, even when no boss panel is open.
            GameObject[] optItem = GameObject.FindGameObjectsWithTag("questions");//删除选项
            if (optItem.Length != 0)
            {
                for (int i = 0; i < optItem.Length; i++)
                {
                    Destroy(optItem[i]);
                }
            }
            if (GameObject.FindGameObjectWithTag("CalendarButton"))
            {
                foreach (GameObject o in GameObject.FindGameObjectsWithTag("CalendarButton"))
                {
                    Destroy(o);
                }
            }//回收时必须
        }//任何时候都应该回收
        if (m_UIName != "QuestionUI" && GameObject.FindGameObjectWithTag("QuestionUI"))
        {
            Destroy(GameObject.FindGameObjectWithTag("QuestionUI"));
            RemoveGameState(GameManage.GameState.Question);
        }
    }

    //公司名表
    [System.Serializable]
    public struct CompanyAssests
    {
        /// <summary>
        /// Set from the config column or by AddHisCompanyAss, and 500 for companies added at run
        /// time. Ranking uses list position, not this field.
        /// </summary>
        public int Rank;
        public string CompanyName;
        public float Assests;
    }
    /// <summary>
    /// Kept sorted by Assests in descending order after most changes. Entries are structs, so a
    /// change means copying an entry out, editing it and writing it back by index.
    /// </summary>
    public List<CompanyAssests> CompanyAssestsList = new List<CompanyAssests>();
    /// <summary>
    /// Resources path with no extension; the CSV has columns for rank, name and assets.
    /// </summary>
    public string InitCompanyListPath = "Config/InitCompanyList";

    //随机事件表
    public struct RandEventSt
    {
        public int index;
        public float weight;
        public string EventText;
        /// <summary>
        /// Percent change applied to a rival's assets when this event is drawn.
        /// </summary>
        public float AssRatio;//变动比率
        /// <summary>
        /// Name of a method on this component run through Invoke; the text "Null" means no call.
        /// </summary>
        public string callback;//函数名
        public float param;
    }
    public List<RandEventSt> RandEventList = new List<RandEventSt>();
    public string RandEventListPath = "Config/RandEventList";
    /// <summary>
    /// Filled by AddRandEventNews and emptied one entry at a time by GetRandEventNews.
    /// </summary>
    public List<string> NewsTextList = new List<string>();

    /// <summary>
    /// Rows are split on "\r\n" and fields on commas, and the first two rows are skipped as
    /// headers. Rows whose first field is not an integer, such as a trailing empty line, are
    /// skipped; any other row needs at least three fields. A file saved with LF-only line endings
    /// reads as one line and produces an empty list.
    /// </summary>
    public void InitCompanyList()
    {
        bool debug = false;

        if (CompanyAssestsList.Count > 0) CompanyAssestsList.Clear();
        
        List<string[]> allStringList = new List<string[]>();
        TextAsset binFile = Resources.Load<TextAsset>(InitCompanyListPath);
        if (binFile == null)
        {
            Debug.Log("InitCompanyList file open failed");
        }
        string[] strLine = binFile.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        for (int i = 0; i < strLine.Length; i++)
        {
            allStringList.Add(strLine[i].Split(','));//加载文档
        }
        // Reusing one struct variable is fine because each Add stores its own copy.
        CompanyAssests m_CompanyAssests = new CompanyAssests();

        for (int h = 2; h < allStringList.Count; h++)
        {
            if (int.TryParse(allStringList[h][0], out int result))
            {
                m_CompanyAssests.Rank = result;
                m_CompanyAssests.CompanyName = allStringList[h][1];
                // Columns are rank, name and assets, read with a '.' decimal point on every device.
                m_CompanyAssests.Assests = float.Parse(allStringList[h][2], CultureInfo.InvariantCulture);

                if (debug) Debug.Log(m_CompanyAssests.Rank + "  " + m_CompanyAssests.CompanyName);
                CompanyAssestsList.Add(m_CompanyAssests);
            }
        }

        SortCompanyList();
    }

    /// <summary>
    /// Reloads the rival table from config, then merges in each past company from BossModel history
    /// with only-max on. The history rank is parsed with int.Parse, so a rank that is not an
    /// integer throws.
    /// </summary>
    public void RefCompanyList()//初始化已退休的公司资产，与ChangeOneData,也注意HisList的读档次序
    {
        InitCompanyList();
        foreach(BossModel.History m_His in BossModel.instance.HistoryList)
        {
            AddHisCompanyAss(m_His.companyName, int.Parse(m_His.rank), true);
        }
    }

    /// <summary>
    /// Estimates a past company's assets from its rank. Ranks 1 and 2 (or anything up to 2) get 1.2
    /// times the leader's assets; a rank beyond the table gets 0.8 times the last entry; otherwise
    /// it is the average of the entries at positions rank - 2 and rank - 3. Example: rank 5
    /// averages the 3rd and 4th places. An existing name is replaced only when its stored Rank is
    /// worse, or always if m_OnlyMax is false. The table must not be empty.
    /// </summary>
    public void AddHisCompanyAss(string m_CompanyName, int m_Rank, bool m_OnlyMax)
    {//上一代公司资产进入历史公司表中
        bool isExist = false;
        SortCompanyList();
        CompanyAssests m_CompanyAssests = new CompanyAssests();
        m_CompanyAssests.CompanyName = m_CompanyName;
        if (m_Rank > 2)
        {
            if (m_Rank > CompanyAssestsList.Count)
            {
                m_CompanyAssests.Assests = CompanyAssestsList[CompanyAssestsList.Count - 1].Assests * 0.8f;
            }
            else
            {
                m_CompanyAssests.Assests = (CompanyAssestsList[m_Rank - 2].Assests + CompanyAssestsList[m_Rank - 3].Assests) / 2;
            }
        }
        else
        {
            m_CompanyAssests.Assests = CompanyAssestsList[0].Assests * 1.2f;
        }
        m_CompanyAssests.Rank = m_Rank;
        for (int i = 0; i < CompanyAssestsList.Count; i++)
        {
            if (CompanyAssestsList[i].CompanyName == m_CompanyName)
            {
                isExist = true;
                if (m_OnlyMax)
                {
                    if (CompanyAssestsList[i].Rank > m_Rank)
                    {
                        CompanyAssestsList[i] = m_CompanyAssests;
                    }
                }
                else
                {
                    CompanyAssestsList[i] = m_CompanyAssests;
                }
                
            }
        }
        if (!isExist)
        {
            CompanyAssestsList.Add(m_CompanyAssests);
        }
        SortCompanyList();
    }

    /// <summary>
    /// Adds a change to an existing company's assets, never letting them drop below zero; every
    /// entry with that name is updated. A company not yet in the table is inserted through
    /// CountCompanyRank.
    /// </summary>
    public void AddCompanyAssest(string CompanyName, float Assest)
    {
        bool has = false;
        for (int i = 0; i < CompanyAssestsList.Count; i++)
        {
            if (CompanyAssestsList[i].CompanyName == CompanyName)
            {
                has = true;
                CompanyAssests m_CompanyAssests = CompanyAssestsList[i];
                m_CompanyAssests.Assests += Assest;
                m_CompanyAssests.Assests = m_CompanyAssests.Assests > 0 ? m_CompanyAssests.Assests : 0;
                CompanyAssestsList[i] = m_CompanyAssests;
            }
        }
        if (!has)
        {
            CompanyAssests m_CompanyAssests = new CompanyAssests();
            m_CompanyAssests.CompanyName = CompanyName;
            m_CompanyAssests.Assests = Assest;
            // A new company's Rank is stored as its zero-based position after CountCompanyRank
            // inserts it, and the entry it inserted there takes that Rank.
            m_CompanyAssests.Rank = CountCompanyRank(CompanyName, Assest);
            CompanyAssestsList[m_CompanyAssests.Rank] = m_CompanyAssests;
        }
        SortCompanyList();
    }

    /// <summary>
    /// Same loading rules as InitCompanyList, but each kept row needs six fields: index, weight,
    /// text, ratio, callback and param. j steps through the columns after the index.
    /// </summary>
    public void InitRandEventList()
    {
        bool debug = false;

        if (RandEventList.Count > 0) RandEventList.Clear();
        
        List<string[]> allStringList = new List<string[]>();
        TextAsset binFile = Resources.Load<TextAsset>(RandEventListPath);
        if (binFile == null)
        {
            Debug.Log("RandEventList file open failed");
        }
        string[] strLine = binFile.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        for (int i = 0; i < strLine.Length; i++)
        {
            allStringList.Add(strLine[i].Split(','));//加载文档
        }
        RandEventSt m_RandEventSt = new RandEventSt();
        int j;//坐标套圈
        for (int h = 2; h < allStringList.Count; h++)
        {
            if (int.TryParse(allStringList[h][0], out int result))
            {
                m_RandEventSt.index = result;
                j = 1;
                m_RandEventSt.weight = float.Parse(allStringList[h][j], CultureInfo.InvariantCulture);
                j++;
                m_RandEventSt.EventText = allStringList[h][j];
                j++;
                m_RandEventSt.AssRatio = float.Parse(allStringList[h][j], CultureInfo.InvariantCulture);
                j++;
                m_RandEventSt.callback = allStringList[h][j];
                j++;
                m_RandEventSt.param = float.Parse(allStringList[h][j], CultureInfo.InvariantCulture);

                if (debug) Debug.Log(m_RandEventSt.index + "  " + m_RandEventSt.EventText + "   " + m_RandEventSt.AssRatio);
                RandEventList.Add(m_RandEventSt);
            }
        }
    }

    /// <summary>
    /// Picks an event by weighted roulette. Example: weights 1, 3 and 6 total 10; a draw of 2.5
    /// passes the running sum 1, reaches 4 on the second event, and so picks the second. An empty
    /// list returns a default value.
    /// </summary>
    public RandEventSt GetRandCompanyEvent()
    {
        RandEventSt m_RandEventSt = new RandEventSt();

        float weight = 0;
        foreach (RandEventSt RandEvent in RandEventList)//计算总权重
        {
            weight += RandEvent.weight;
        }
        // The float overload of Random.Range includes both ends, so the draw can equal the total
        // weight, which the >= test below still matches.
        float weightIndex = UnityEngine.Random.Range(0, weight);
        weight = 0;

        for (int i = 0; i < RandEventList.Count; i++)
        {
            weight += RandEventList[i].weight;
            
            if (weight >= weightIndex)
            {
                m_RandEventSt = RandEventList[i];
                break;
            }
        }
        return m_RandEventSt;
    }

    /// <summary>
    /// Goes through every rival, skipping the player's company. The integer Random.Range(1, 100)
    /// yields 1 to 99, so values 1 and 2 trigger a weighted event, a chance of 2 in 99; every other
    /// rival drifts by a uniform -1.2% to +1.5%. Example: 1,000,000 in assets with a 0.5% drift
    /// gains 5,000. Gains are capped at 100,000,000 per step, but losses are not capped.
    /// </summary>
    public void RandChangeCompanyAss()
    {
        for (int i = 0; i < CompanyAssestsList.Count; i++)
        {
            if (CompanyAssestsList[i].CompanyName != QuestionModel.instance.companyName)
            {
                //概率问题
                if (UnityEngine.Random.Range(1, 100) < 3)
                {
                    RandEventSt m_RandEventSt = GetRandCompanyEvent();
                    float m_num = CompanyAssestsList[i].Assests * m_RandEventSt.AssRatio / 100;
                    m_num = m_num > 100000000 ? 100000000 : m_num;
                    AddCompanyAssest(CompanyAssestsList[i].CompanyName, m_num);
                    AddRandEventNews(CompanyAssestsList[i].CompanyName, m_RandEventSt.EventText);

                    if (m_RandEventSt.callback != "Null")
                    {
                        // Invoke looks the method up by name on this component.
                        Invoke(m_RandEventSt.callback, 0);//调用回调函数
                    }
                }
                else
                {
                    float assRatio = UnityEngine.Random.Range(-1.2f, 1.5f);
                    float m_num = CompanyAssestsList[i].Assests * assRatio / 100;
                    m_num = m_num > 100000000 ? 100000000 : m_num;
                    AddCompanyAssest(CompanyAssestsList[i].CompanyName, m_num);
                }
            }
        }
    }

    public void AddRandEventNews(string m_CompanyName, string m_Event)
    {
        if (NewsTextList.Count < 0)
        {
            NewsTextList = new List<string>();
        }

        // Replaces the literal placeholder "CompanyName" in the event text with the rival's name.
        string Event = m_Event.Replace("CompanyName", m_CompanyName);
        NewsTextList.Add(Event);
    }

    /// <summary>
    /// Removes and returns one random entry, since the integer Random.Range excludes its upper
    /// bound. The list must hold at least one entry, or the index is out of range.
    /// </summary>
    public string GetRandEventNews()//消耗掉一条数据
    {
        int Index = UnityEngine.Random.Range(0, NewsTextList.Count);
        string temp = NewsTextList[Index];
        NewsTextList.RemoveAt(Index);
        return temp;
    }

    public void SortCompanyList()//排序
    {
        // Negating CompareTo puts the largest assets first. List.Sort is not stable, so companies
        // with equal assets may swap places.
        CompanyAssestsList.Sort(delegate (CompanyAssests a,CompanyAssests b)
        {
            return 0 - a.Assests.CompareTo(b.Assests);
        });
    }

    /// <summary>
    /// Writes m_Assest into the table as an absolute value, adding the company if needed, then
    /// returns the company's zero-based position. The value 500 remains only if no entry with that
    /// name is found.
    /// </summary>
    public int CountCompanyRank(string m_CompanyName, float m_Assest)//根据公司名字和资产，算出排名
    {
        ChangeCompanyAssest(m_CompanyName, m_Assest, false);

        int rank = 500;

        bool isCompanyExist = false;
        for (int i = 0; i < CompanyAssestsList.Count; i++)
        {
            if (CompanyAssestsList[i].CompanyName == m_CompanyName)
            {
                isCompanyExist = true;
                rank = i;
            }
        }
        if (!isCompanyExist)
        {
            CompanyAssests m_CompanyAssest = new CompanyAssests();
            m_CompanyAssest.CompanyName = m_CompanyName;
            m_CompanyAssest.Assests = m_Assest;
            m_CompanyAssest.Rank = 500;
            CompanyAssestsList.Add(m_CompanyAssest);
            SortCompanyList();
            rank = CountCompanyRank(m_CompanyName, m_Assest);
        }

        return rank;
    }
    
    /// <summary>
    /// Sets a company's assets to an absolute value; with m_OnlyMax it keeps whichever is larger.
    /// Every entry with that name is updated, a missing company is added with Rank 500, and the
    /// table is re-sorted in both cases.
    /// </summary>
    public void ChangeCompanyAssest(string m_CompanyName, float m_Assest, bool m_OnlyMax)
    {
        bool isCompanyExist = false;

        for (int i = 0; i < CompanyAssestsList.Count; i++)
        {
            if (CompanyAssestsList[i].CompanyName == m_CompanyName)
            {
                isCompanyExist = true;
                if (m_OnlyMax)
                {
                    if (m_Assest > CompanyAssestsList[i].Assests)
                    {
                        CompanyAssests m_CompanyAssest = CompanyAssestsList[i];
                        m_CompanyAssest.Assests = m_Assest;
                        CompanyAssestsList[i] = m_CompanyAssest;
                    }
                }
                else
                {
                    CompanyAssests m_CompanyAssest = CompanyAssestsList[i];
                    m_CompanyAssest.Assests = m_Assest;
                    CompanyAssestsList[i] = m_CompanyAssest;
                }
            }
        }
        if (isCompanyExist)
        {
            SortCompanyList();
        }
        else
        {
            CompanyAssests m_CompanyAssest = new CompanyAssests();
            m_CompanyAssest.CompanyName = m_CompanyName;
            m_CompanyAssest.Assests = m_Assest;
            m_CompanyAssest.Rank = 500;
            CompanyAssestsList.Add(m_CompanyAssest);
            SortCompanyList();
        }
    }

    /// <summary>
    /// Returns the last level-1 state in the stack, or "all" if none is open; CalcPlayTime uses it
    /// to skip the limits on the title screen.
    /// </summary>
    public GameState GetCurrMainGameState()
    {
        GameState m_GameState = GameState.all;

        foreach (GameState state in GameStateList)
        {
            if (GameStateClass[(int)state] == 1)
            {
                m_GameState = state;
            }
        }

        return m_GameState;
    }

    public string GetStringVersion()
    {
        return Application.version;
    }

    /// <summary>
    /// A save counts as valid only if it has at least one employee and its year is not before
    /// GameYearStart; a default yearCurr of 0, for example, fails.
    /// </summary>
    public bool CheckSaveData()
    {
        bool success = true;
        if (QuestionModel.instance.employList.Count == 0)
        {
            success = false;
        }
        if (yearCurr < GameYearStart)
        {
            success = false;
        }
        return success;
    }
    public int CheckUnderagePlayTime()//未成年不能玩超过1.5小时
    {
        // Returns 0 when play is allowed, 1 when today's time is used up and 2 during the 22:00 to
        // 8:00 window on the device's local clock; the time limit is checked first.
        int result = 0;
        if (realNameState == RealName.Underage && PlayTime > PlayTimeMax)//时间检测
        {
            return 1;
        }
        if (realNameState == RealName.Underage)//非休息时间检测
        {
            if (System.DateTime.Now.Hour >= 22 || System.DateTime.Now.Hour < 8)
            {
                return 2;
            }
        }
        return result;
    }
    /// <summary>
    /// Ticks every 5 seconds. It zeroes PlayTime when the stamped date is not today, applies the
    /// limits except on the title screen, then adds 5 seconds and restamps the date. Because the
    /// date is compared before it is restamped, the first tick on a new instance, with zeroed
    /// fields, resets PlayTime. WaitForSeconds follows Time.timeScale, so the count stops while the
    /// time scale is 0.
    /// </summary>
    private IEnumerator CalcPlayTime()
    {
        while (true)
        {
            if (!CheckPlayDate())
            {
                PlayTime = 0;
            }
            if (GetCurrMainGameState() != GameState.Start)
            {
                if (CheckUnderagePlayTime() == 1)
                {
                    // Both messages save before returning to the title screen, so progress up to
                    // the limit is kept.
                    UIManager.instance.ShowMessageBox("今日1.5小时游玩时间已用完", "返回标题", this.gameObject, (a) => {
                        SaveDataModel.SaveData();
                        ChangeToOriginState();
                    });
                }else if (CheckUnderagePlayTime() == 2)
                {
                    UIManager.instance.ShowMessageBox("今日22:00-次日8:00未成年玩家无法登陆", "返回标题", this.gameObject, (a) => {
                        SaveDataModel.SaveData();
                        ChangeToOriginState();
                    });
                }
            }

            PlayTime += 5f;
            LastPlayYear = System.DateTime.Now.Year;
            LastPlayMonth = System.DateTime.Now.Month;
            LastPlayDay = System.DateTime.Now.Day;//存储记录
            yield return new WaitForSeconds(5f);
        }
    }
    /// <summary>
    /// Returns true only when the stamped year, month and day all match today's local date.
    /// </summary>
    private bool CheckPlayDate()
    {
        if (!(LastPlayYear == System.DateTime.Now.Year && LastPlayMonth == System.DateTime.Now.Month 
            && LastPlayDay == System.DateTime.Now.Day))
        {
            return false;
        }
        return true;
    }
}
