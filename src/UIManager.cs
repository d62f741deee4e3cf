/*
 * Drives the game's screen-space UI from one scene-wide instance: it spawns prefab panels under
 * Canvas/Gen, switches between the boss office, the question screen and side screens, and keeps
 * the top statistics bar and the footer date in step with QuestionModel and GameManage. Most Show
 * methods follow one path: instantiate a prefab, parent it to Canvas/Gen, name it, set its sibling
 * order, start its control script's entry animation and play a sound. Top-bar numbers change
 * through showTopData, which records a target for each statistic in rolldata; Update then steps
 * each flagged row every rollInterval seconds through showTopDataRoll and showTopImageRoll until
 * it reaches the target. Start must run before any method that uses the cached RectTransforms,
 * questionM or gameM, and first-time help panels are gated by the flags in HelpRecordList.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other components can already reach it from their own Start; if several
    /// UIManager components exist, the one whose Awake ran last is the one kept.
    /// </summary>
    public static UIManager instance;
    /// <summary>
    /// Each field ending in Pre is a prefab assigned in the Inspector; the matching field without
    /// the suffix holds the copy spawned most recently from it and is overwritten on the next spawn
    /// without the earlier copy being destroyed.
    /// </summary>
    public GameObject bossUIPre;
    GameObject bossUI;
    public GameObject EmployeeUIPre;
    GameObject EmployeeUI;
    public GameObject ParkUIPre;
    GameObject ParkUI;
    public GameObject questionUIPre;
    GameObject questionUI;
    public GameObject questionsPre;
    GameObject questions;
    public GameObject newReportUIPre;
    GameObject newReportUI;
    public GameObject reportUIPre;
    GameObject reportUI;
    public GameObject gameoverUIPre;
    GameObject gameoverUI;
    public GameObject gamedataUIPre;
    GameObject gamedataUI;
    public GameObject companydataUIPre;
    GameObject companydataUI;
    public GameObject helpUIPre;
    GameObject helpUI;
    public GameObject beginUIPre;
    GameObject beginUI;
    public GameObject SettingUIPre;
    GameObject SettingUI;
    public GameObject OriginUIPre;
    GameObject OriginUI;
    public GameObject ProjectSettingUIPre;
    GameObject ProjectSettingUI;
    public GameObject GrowUIPre;
    GameObject GrowUI;
    public GameObject RecordUIPre;
    GameObject RecordUI;
    public GameObject RecordGetUIPre;
    GameObject RecordGetUI;
    public GameObject BoxUIPre;
    GameObject BoxUI;
    public GameObject EmployeeRecordUIPre;
    GameObject EmployeeRecordUI;
    /// <summary>
    /// Prefabs from here down have no stored instance field; their Show methods keep the spawned
    /// object only in a local variable.
    /// </summary>
    public GameObject PersonDialoguePre;
    public GameObject CompanyRankUIPre;
    public GameObject PlatReportUIPre;
    public GameObject CompanyNameUIPre;
    public GameObject ChoiceBoxUIPre;
    public GameObject TempAnimPre;
    public GameObject ProjectInfoUIPre;
    public GameObject MessageBoxPre;
    public GameObject ProjectOverUIPre;
    public GameObject OverUIPre;
    public GameObject ItemImageSettingUIPre;
    public GameObject CalendarAnimPre;
    public GameObject CalendarButtonPre;
    public GameObject CalendarHelpPre;
    public GameObject BossRoomHelpPre;
    public GameObject BossAdsUIPre;
    public GameObject LRDialogUIPre;
    public GameObject KeyCheckUIPre;
    public GameObject RealNameUIPre;
    public GameObject UnderageUIPre;
    public GameObject LoginUIPre;
    public GameObject VerifyNameUIPre;
    /// <summary>
    /// Markers beside the top-bar stats, found by hierarchy path in Start and resized by
    /// showAnswerResult.
    /// </summary>
    RectTransform dauRT;
    RectTransform incomeRT;
    RectTransform rankingRT;
    RectTransform moraleRT;
    RectTransform bugRT;
    /// <summary>
    /// True while any entry of rollStateArra is true; Update skips all rolling work when it is
    /// false.
    /// </summary>
    bool rollState;
    /// <summary>
    /// Accumulates scaled Time.deltaTime, so rolling pauses while Time.timeScale is 0; compared
    /// with rolldata[i, 4] to pace the steps of each row.
    /// </summary>
    float gameTime;

    /// <summary>
    /// Thresholds for showAnswerResult: a change of up to one unit shows a marker of side affectR,
    /// up to two units 1.5 times that, and more than two units twice that.
    /// </summary>
    private float dauUnit = 20000;
    private float incomeUnit = 50000;
    private float moraleUnit = 8;
    private float bugUnit = 10;
    /// <summary>
    /// Base side length of an affect marker in UI units, so the three sizes are 15, 22.5 and 30.
    /// </summary>
    private float affectR = 15f;

    /// <summary>
    /// One row per top-bar stat in the order dau, income, ranking, morale, bug, schedule, matching
    /// the switch in Update; the columns hold the value currently displayed, the target, the
    /// increment per step, how many steps have run, and the gameTime of the last step.
    /// </summary>
    float[,] rolldata = new float[6, 5];// dau,income,ranking,morale,bug,schedu 0:start 1:end 2:soFast 3:count 4:LastTime
    /// <summary>
    /// Divisor for the increment, so a change is split into thirds: two steps are added and the
    /// third tick snaps to the target.
    /// </summary>
    private float rollTimes = 3;
    /// <summary>
    /// Per-row flag saying that row still has to roll toward its target; cleared by showTopDataRoll
    /// when the row finishes.
    /// </summary>
    bool[] rollStateArra = new bool[6];
    /// <summary>
    /// A roll that starts right away therefore finishes a little over 0.4 seconds of game time
    /// after its first step, since ticks two and three each wait for more than this interval.
    /// </summary>
    private float rollInterval = 0.2f;//滚动数字时间间隔
    GameManage gameM;


    //强制看帮助
    public enum HelpRecordEnum
    {
        /// <summary>
        /// Each value is also the index of its entry in HelpRecordList, so the enum and the array
        /// must list their entries in the same order.
        /// </summary>
        beignUI = 0,
        BossRoom = 1,
        Question = 2,
        Calendar = 3,
    }
    /// <summary>
    /// Equals the number of HelpRecordEnum values and of HelpRecordList entries.
    /// </summary>
    public static int HelpRecordCount = 4;
    /// <summary>
    /// Serializable so that HelpRecordList appears in the Inspector; values saved on the component
    /// in the scene take the place of the initializer below.
    /// </summary>
    [System.Serializable]
    public struct HelpRecordSt
    {
        public HelpRecordEnum HelpRecord;
        public bool isShowed;
    }
    QuestionModel questionM;

    /// <summary>
    /// Read and written only by casting HelpRecordEnum to an index in GetHelpRecord and
    /// SetHelpRecord; every flag starts false, so each help panel is shown on first use.
    /// </summary>
    public HelpRecordSt[] HelpRecordList =
{
        new HelpRecordSt{ HelpRecord = HelpRecordEnum.beignUI,isShowed = false},
        new HelpRecordSt{ HelpRecord = HelpRecordEnum.BossRoom,isShowed = false},
        new HelpRecordSt{ HelpRecord = HelpRecordEnum.Question,isShowed = false},
        new HelpRecordSt{ HelpRecord = HelpRecordEnum.Calendar,isShowed = false},
    };




    private void Awake()
    {
        instance = this;
    }
    public enum UIState
    {
        Boss = 0,
        Question = 1,
    }
    // Start is called before the first frame update
    void Start()
    {
        //顶部数据
        dauRT = GameObject.Find("Canvas/Gen/topPanel/dauPanel/dauAffect").GetComponent<RectTransform>();
        // These lookups run once; GameObject.Find returns null for a path that does not exist, so
        // a renamed or missing panel makes GetComponent throw here and the rest of Start never
        // runs.
        incomeRT = GameObject.Find("Canvas/Gen/topPanel/incomePanel/incomeAffect").GetComponent<RectTransform>();
        rankingRT = GameObject.Find("Canvas/Gen/topPanel/rankingPanel/rankingAffect").GetComponent<RectTransform>();
        moraleRT = GameObject.Find("Canvas/Gen/topPanel/moralePanel/moraleAffect").GetComponent<RectTransform>();
        bugRT = GameObject.Find("Canvas/Gen/topPanel/bugPanel/bugAffect").GetComponent<RectTransform>();
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();

        ISingleton<SDKManager>.Instance.FirstLogin();
        // Hides every affect marker by calling showAnswerResult with zeros, which needs the
        // RectTransforms fetched above.
        init();
    }

    // Update is called once per frame
    void Update()
    {
        gameTime += Time.deltaTime;
        if (rollState)
        {
            for (int i = 0; i < 6; i++)
            {
                // A row steps only while flagged and once more than rollInterval seconds separate
                // gameTime from its last step; a row that has never stepped has time 0, so its
                // first step waits only until 0.2 seconds have passed since the scene started.
                if (rollStateArra[i] && Mathf.Abs(gameTime - rolldata[i, 4]) > rollInterval)
                {
                    string type;
                    // The type string is also the name prefix used to build
                    // Canvas/Gen/topPanel/{type}Panel/{type}Txt, so it must match the hierarchy
                    // exactly, including the capital S of Schedule; the default label is reached
                    // only for indexes outside 0 to 5, which this loop never produces.
                    switch (i)
                    {
                        case 0:
                        default:
                            type = "dau";
                            break;
                        case 1:
                            type = "income";
                            break;
                        case 2:
                            type = "ranking";
                            break;
                        case 3:
                            type = "morale";
                            break;
                        case 4:
                            type = "bug";
                            break;
                        case 5:
                            type = "Schedule";
                            break;
                    }
                    // Passes the row's displayed value, target, increment and step count;
                    // showTopDataRoll updates the same row of rolldata in place.
                    showTopDataRoll(i, type, rolldata[i, 0], rolldata[i, 1], rolldata[i, 2], rolldata[i, 3]);
                }
            }
        }
    }


    /// <summary>
    /// Builds the boss office. The panel is named BossUI because RefresQuestions and
    /// ShowCalendarAnim find it by the path Canvas/Gen/BossUI, and it is moved first among siblings
    /// so the top and foot panels, which showTopData and showFootData move last, draw over it.
    /// </summary>
    public void changeUIToBoss()
    {
        bossUI = Instantiate(bossUIPre, Vector2.zero, Quaternion.identity);
        bossUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        bossUI.name = "BossUI";
        showFootData(gameM.yearCurr,gameM.monthCurr, gameM.weekCurr);
        // Every start is 0 except ranking, whose start is countRank(1), so colours compare each
        // end with zero: a positive dau, income or morale end turns green and a positive bug end
        // red. The ends read currentData[3] as morale, currentData[2] as bug and ranks
        // currentData[5]; only rows whose end differs from the stored target begin rolling.
        showTopData(0, 0, questionM.countRank(1), 0, 0, 0, QuestionModel.currentData[0], QuestionModel.currentData[1], questionM.countRank(QuestionModel.currentData[5]), QuestionModel.currentData[3], QuestionModel.currentData[2], QuestionModel.currentData[7]);
        // Index 3 highlights the third scene button and dims the other two.
        ShowScenceButton(3);
        bossUI.transform.SetAsFirstSibling();
        bossUI.GetComponent<BossUIControl>().showUI();
        // Runs after showUI so the question icons or the calendar button are added on top of the
        // office that has just been built.
        RefresQuestions();

        // Clears the project-over flag and saves each time the office opens, so the saved data
        // reflects the state on returning to it.
        gameM.isProjectOver = false;
        SaveDataModel.SaveData();

        SoundContrl.instance.PlaySound(SoundContrl.SoundEnum.QuestionOut);

        //第一次显示说明
        if (!GetHelpRecord(UIManager.HelpRecordEnum.BossRoom))
        {
            ShowBossRoomHelpUI();
        }
    }
    /// <summary>
    /// Chooses between two office layouts from the pending question count: one clickable question
    /// icon per pending question, or, with none pending, a single calendar button inside BossUI.
    /// </summary>
    public void RefresQuestions()
    {
        if (QuestionModel.instance.PendingQuestionsList.Count > 0)
        {
            for (int i = 0; i < QuestionModel.instance.PendingQuestionsList.Count; i++)
            {
                // Icons land at random inside x -293 to -219 and y -437 to -44 relative to
                // Canvas/Gen; icons already on screen are left in place, so each call with
                // questions pending adds one icon per pending question.
                float x = Random.Range(-293f, -219f), y = Random.Range(-437f, -44f);
                questions = Instantiate(questionsPre, new Vector2(x, y), Quaternion.identity);
                questions.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
                questions.name = "questions";
                // Every icon gets the same handler, so clicking any of them opens the question
                // screen and plays the click sound.
                questions.transform.Find("questions").GetComponent<Button>().onClick.AddListener(() =>
                {
                    changeUIToQuestion();
                    instance.PlayOnButtonAudio();
                });
                questions.transform.SetAsLastSibling();
            }

            //删除日历
            if (GameObject.FindGameObjectWithTag("CalendarButton"))
            {
                GameObject[] calendarIcon = GameObject.FindGameObjectsWithTag("CalendarButton");
                foreach (GameObject item in calendarIcon)
                {
                    Destroy(item);
                }
            }

            // Shows the new-question marker on the third scene button.
            instance.ShowBossQuestionAt(true);
        }
        else
        {
            //删除question
            GameObject[] questionsI = GameObject.FindGameObjectsWithTag("questions");
            // Destroy takes effect at the end of the frame, so these icons still exist for the
            // rest of this frame.
            foreach (GameObject item in questionsI)
            {
                Destroy(item);
            }
            //添加日历按钮
            if (!GameObject.FindGameObjectWithTag("CalendarButton"))
            {
                // Created only when no CalendarButton-tagged object exists and parented to
                // Canvas/Gen/BossUI, so this branch needs the office panel in place; the button is
                // pinned at local position (-273, -77) inside it.
                GameObject calendarIcon = Instantiate(CalendarButtonPre, Vector2.zero, Quaternion.identity);
                calendarIcon.transform.SetParent(GameObject.Find("Canvas/Gen/BossUI").transform, false);
                calendarIcon.name = "CalendarButton";
                calendarIcon.GetComponent<RectTransform>().localPosition = new Vector2(-273, -77);
                calendarIcon.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ShowCalendarAnim();
                    instance.PlayOnButtonAudio();
                });
                calendarIcon.transform.SetAsLastSibling();
            }

            // Hides the new-question marker because nothing is pending.
            instance.ShowBossQuestionAt(false);

            //第一次显示日历说明
            if (!GetHelpRecord(UIManager.HelpRecordEnum.Calendar))
            {
                // First-time calendar help, gated by its flag the same way as the office help.
                ShowCalendarHelpUI();
            }
        }
    }
    /// <summary>
    /// Adds the Question state to GameManage before building the question screen, then opens the
    /// question help while its flag is still false.
    /// </summary>
    public void changeUIToQuestion()
    {
        gameM.AddGameState(GameManage.GameState.Question);
        ShowNextQuestion();


        //强制帮助
        if (!GetHelpRecord(UIManager.HelpRecordEnum.Question))
        {
            ShowHelpUI();
        }
    }
    /// <summary>
    /// Opens the company naming panel with the standard pop-up sequence and starts its entry
    /// animation.
    /// </summary>
    public void ShowCompanyNameUI()
    {
        GameObject m_CompanyName = Instantiate(CompanyNameUIPre, Vector2.zero, Quaternion.identity);
        // SetParent with worldPositionStays false keeps the prefab's local layout under
        // Canvas/Gen, and SetAsLastSibling makes the panel draw over everything already there; the
        // other pop-up Show methods repeat this sequence.
        m_CompanyName.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        m_CompanyName.name = "CompanyNameSettingPanel";
        m_CompanyName.GetComponent<CompanyNameUIContorl>().EnterAnim();
        m_CompanyName.transform.SetAsLastSibling();
        PlayUIEnterAudio();
    }



    /// <summary>
    /// The prompt, both button labels, obj and both callbacks go unchanged to
    /// ChoiceBoxUIControl.EnterAnim; what each callback is invoked with is decided there.
    /// </summary>
    public void ShowChoiceBoxUI(string m_Text, string m_Choice1Txt, string m_Choice2Txt, GameObject obj, UnityEngine.Events.UnityAction<GameObject> callback1, UnityEngine.Events.UnityAction<GameObject> callback2)
    {
        GameObject m_ChoiceBox = Instantiate(ChoiceBoxUIPre, Vector2.zero, Quaternion.identity);
        m_ChoiceBox.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        m_ChoiceBox.name = "ChoiceBox";
        m_ChoiceBox.GetComponent<ChoiceBoxUIControl>().EnterAnim(m_Text, m_Choice1Txt, m_Choice2Txt, obj, callback1, callback2);
        m_ChoiceBox.transform.SetAsLastSibling();
        PlayUIEnterAudio();
    }


    /// <summary>
    /// Single-button variant of ShowChoiceBoxUI; the text, label, obj and callback go unchanged to
    /// MessageBoxControl.EnterAnim.
    /// </summary>
    public void ShowMessageBox(string m_Text, string m_Choice1Txt, GameObject obj, UnityEngine.Events.UnityAction<GameObject> callback1)
    {
        GameObject m_MessageBox = Instantiate(MessageBoxPre, Vector2.zero, Quaternion.identity);
        m_MessageBox.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        m_MessageBox.name = "MessageBox";
        m_MessageBox.GetComponent<MessageBoxControl>().EnterAnim(m_Text, m_Choice1Txt, obj, callback1);
        m_MessageBox.transform.SetAsLastSibling();
        PlayUIEnterAudio();
    }

    /// <summary>
    /// Scans the whole GameStateList and returns true if any entry is GameState.LvTwo; an empty
    /// list gives false, and the loop keeps going after a match without changing the result.
    /// </summary>
    public bool isHaveMessage()
    {
        bool rst = false;
        foreach (GameManage.GameState item in GameManage.instance.GameStateList)
        {
            if (item == GameManage.GameState.LvTwo)
            {
                rst = true;
            }
        }
        return rst;
    }
    /// <summary>
    /// Like isHaveMessage, but asks GameManage.GetGameStateLv for each state's level and returns
    /// true when any level is 2 or more; an empty list gives false.
    /// </summary>
    public bool isLvTwoUiShowing()
    {
        bool rst = false;
        foreach (GameManage.GameState item in GameManage.instance.GameStateList)
        {
            if (GameManage.instance.GetGameStateLv(item) >= 2)
            {
                rst = true;
            }
        }
        return rst;
    }
    /// <summary>
    /// Spawns a text animation on top and hands the text to TempAnimControl.EnterAnim.
    /// </summary>
    public void ShowTempAnim(string m_Text)
    {
        GameObject m_TempAnim = Instantiate(TempAnimPre, Vector2.zero, Quaternion.identity);
        m_TempAnim.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        m_TempAnim.name = "TempAnim";
        m_TempAnim.GetComponent<TempAnimControl>().EnterAnim(m_Text);
        m_TempAnim.transform.SetAsLastSibling();
        PlayUIEnterAudio();
    }

    /// <summary>
    /// Parented to Canvas/Gen/BossUI rather than Canvas/Gen, so the office panel must exist and the
    /// animation sits inside it; it plays the DataUp sound instead of the UI-enter sound.
    /// </summary>
    public void ShowCalendarAnim()
    {
        GameObject m_CalendarAnim = Instantiate(CalendarAnimPre, Vector2.zero, Quaternion.identity);
        m_CalendarAnim.transform.SetParent(GameObject.Find("Canvas/Gen/BossUI").transform, false);
        m_CalendarAnim.name = "CalendarAnim";
        m_CalendarAnim.GetComponent<CalendarUIControl>().EnterAnim();
        m_CalendarAnim.transform.SetAsLastSibling();
        SoundContrl.instance.PlaySound(SoundContrl.SoundEnum.DataUp);
    }

    /// <summary>
    /// Opens the start panel on top and lets beginUIControl.initUI fill it.
    /// </summary>
    public void ShowBeginUI()
    {
        beginUI = Instantiate(beginUIPre, Vector2.zero, Quaternion.identity);
        beginUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        beginUI.name = "beginUI";
        beginUI.GetComponent<beginUIControl>().initUI();
        beginUI.transform.SetAsLastSibling();
        PlayUIEnterAudio();
    }
    /// <summary>
    /// Question help; initUI receives HelpRecordEnum.Question, which ties this panel to that
    /// record.
    /// </summary>
    public void ShowHelpUI()
    {
        helpUI = Instantiate(helpUIPre, Vector2.zero, Quaternion.identity);
        helpUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        helpUI.name = "helpPanel";
        helpUI.GetComponent<baseUIcontrol>().initUI(HelpRecordEnum.Question);
        helpUI.transform.SetAsLastSibling();
        PlayUIEnterAudio();
    }
    /// <summary>
    /// Office help, tied to HelpRecordEnum.BossRoom through initUI; called from changeUIToBoss
    /// while that flag is false.
    /// </summary>
    public void ShowBossRoomHelpUI()
    {
        GameObject BossRoomHelpUI = Instantiate(BossRoomHelpPre, Vector2.zero, Quaternion.identity);
        BossRoomHelpUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        BossRoomHelpUI.name = "BossRoomHelpPanel";
        BossRoomHelpUI.GetComponent<baseUIcontrol>().initUI(HelpRecordEnum.BossRoom);
        BossRoomHelpUI.transform.SetAsLastSibling();
        PlayUIEnterAudio();
    }
    /// <summary>
    /// Calendar help, tied to HelpRecordEnum.Calendar through initUI; called from RefresQuestions
    /// while that flag is false.
    /// </summary>
    public void ShowCalendarHelpUI()
    {
        GameObject CalendarHelpUI = Instantiate(CalendarHelpPre, Vector2.zero, Quaternion.identity);
        CalendarHelpUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        CalendarHelpUI.name = "CalendarHelpPanel";
        CalendarHelpUI.GetComponent<baseUIcontrol>().initUI(HelpRecordEnum.Calendar);
        CalendarHelpUI.transform.SetAsLastSibling();
        PlayUIEnterAudio();
    }
    /// <summary>
    /// Builds the question panel first among siblings so it sits behind everything already on the
    /// canvas, whatever the pending count. With questions pending, the office plays its exit
    /// animation and every question icon is destroyed; with none, RefresQuestions rebuilds the
    /// office layout instead.
    /// </summary>
    public void ShowNextQuestion()
    {
        questionUI = Instantiate(questionUIPre, Vector2.zero, Quaternion.identity);
        questionUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        questionUI.name = "QuestionUI";
        questionUI.GetComponent<QuestionUIControl>().showUI();
        questionUI.transform.SetAsFirstSibling();
        if (QuestionModel.instance.PendingQuestionsList.Count > 0)
        {
            if (GameObject.FindGameObjectWithTag("BossUI"))
            {
                // The office is only animated out here, not destroyed.
                GameObject.FindGameObjectWithTag("BossUI").GetComponent<Animation>().Play("bossOutAnim");
            }
            GameObject[] questionsI = GameObject.FindGameObjectsWithTag("questions");
            if (questionsI.Length > 0)
            {
                for (int i = 0; i < questionsI.Length; i++)
                {
                    Destroy(questionsI[i]);
                }
            }
        }
        else
        {
            RefresQuestions();
        }
        SoundContrl.instance.PlaySound(SoundContrl.SoundEnum.QuestionEnter);
    }

    ////////顶部数据/////////////////////////////////////////
    public void showTopData(float dauStart, float incomeStart, float rankStart, float moraleStart, float bugStart, float schStart,
        float dauEnd, float incomeEnd, float rankEnd, float moraleEnd, float bugEnd, float schEnd)
    {
        // Brings the top panel in front of all other children of Canvas/Gen.
        GameObject.Find("Canvas/Gen/topPanel").transform.SetAsLastSibling();


        //进度
        if (QuestionModel.gameStage == QuestionModel.Stage.Develop)
        {
            // In the Develop stage the schedule panel shows the completion label and
            // currentData[7] with one decimal; when the schedule row rolls, it writes the same
            // text as a whole number.
            RectTransform showSchedu = GameObject.Find("Canvas/Gen/topPanel/SchedulePanel/").GetComponent<RectTransform>();
            GameObject.Find("Canvas/Gen/topPanel/SchedulePanel/Text").GetComponent<Text>().text = "游戏完成度";
            GameObject.Find("Canvas/Gen/topPanel/SchedulePanel/ScheduleTxt").GetComponent<Text>().text = QuestionModel.currentData[7].ToString("f1") + "%";
            showSchedu.localScale = new Vector3(1, 1, 1);
        }
        else if (QuestionModel.gameStage == QuestionModel.Stage.Idle)
        {
            RectTransform showSchedu = GameObject.Find("Canvas/Gen/topPanel/SchedulePanel/").GetComponent<RectTransform>();
            // The Idle stage shows a no-project message and blanks the number.
            GameObject.Find("Canvas/Gen/topPanel/SchedulePanel/Text").GetComponent<Text>().text = "    当前没有游戏在研发";
            GameObject.Find("Canvas/Gen/topPanel/SchedulePanel/ScheduleTxt").GetComponent<Text>().text = "";
            showSchedu.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            RectTransform showSchedu = GameObject.Find("Canvas/Gen/topPanel/SchedulePanel/").GetComponent<RectTransform>();
            // Any other stage hides the panel by zeroing its vertical scale, which keeps it in the
            // layout.
            showSchedu.localScale = new Vector3(1, 0, 1);
        }

        // The test is against the stored target, not the displayed value, so repeating a call with
        // the same ends does not restart a row.
        if (dauEnd != rolldata[0, 1])
        {
            rolldata[0, 1] = dauEnd;
            rolldata[0, 2] = (rolldata[0, 1] - rolldata[0, 0]) / rollTimes;
            rolldata[0, 3] = 0;
            rollState = true;
            rollStateArra[0] = true;
        }
        showTopDataColor("dau", dauStart, dauEnd);
        if (incomeEnd != rolldata[1, 1])
        {
            rolldata[1, 1] = incomeEnd;
            rolldata[1, 2] = (rolldata[1, 1] - rolldata[1, 0]) / rollTimes;
            rolldata[1, 3] = 0;
            rollState = true;
            rollStateArra[1] = true;
        }
        showTopDataColor("income", incomeStart, incomeEnd);
        // The ranking and schedule rows get no colour update; only their targets are set.
        if (rankEnd != rolldata[2, 1])
        {
            rolldata[2, 1] = rankEnd;
            rolldata[2, 2] = (rolldata[2, 1] - rolldata[2, 0]) / rollTimes;
            rolldata[2, 3] = 0;
            rollState = true;
            rollStateArra[2] = true;
        }
        if (moraleEnd != rolldata[3, 1])
        {
            rolldata[3, 1] = moraleEnd;
            rolldata[3, 2] = (rolldata[3, 1] - rolldata[3, 0]) / rollTimes;
            rolldata[3, 3] = 0;
            rollState = true;
            rollStateArra[3] = true;
        }
        showTopDataColor("morale", moraleStart, moraleEnd);
        if (bugEnd != rolldata[4, 1])
        {
            rolldata[4, 1] = bugEnd;
            rolldata[4, 2] = (rolldata[4, 1] - rolldata[4, 0]) / rollTimes;
            rolldata[4, 3] = 0;
            rollState = true;
            rollStateArra[4] = true;
        }
        showTopDataColor("bug", bugStart, bugEnd);
        if (schEnd != rolldata[5, 1])
        {
            rolldata[5, 1] = schEnd;
            rolldata[5, 2] = (rolldata[5, 1] - rolldata[5, 0]) / rollTimes;
            rolldata[5, 3] = 0;
            rollState = true;
            rollStateArra[5] = true;
        }
    }
    /// <summary>
    /// 顶部数据变化颜色
    /// </summary>
    /// <param name="type"></param>
    /// <param name="startNum"></param>
    /// <param name="endNum"></param>
    void showTopDataColor(string type, float startNum, float endNum)
    {
        // Equal values turn the text white. A drop shows red and a rise green, with the two
        // colours swapped for bug. Example: bug going from 12 to 8 turns green, while income going
        // from 12 to 8 turns red.
        if (startNum == endNum)
        {
            GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        }
        else if (startNum > endNum)
        {
            if (type == "bug")
            {
                GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text>().color = new Color(54 / 255f, 248 / 255f, 56 / 255f);
            }
            else
            {
                GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text>().color = new Color(244 / 255f, 100 / 255f, 100 / 255f);
            }
        }
        else if (startNum < endNum)
        {
            if (type == "bug")
            {
                GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text>().color = new Color(244 / 255f, 100 / 255f, 100 / 255f);
            }
            else
            {
                GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text>().color = new Color(54 / 255f, 248 / 255f, 56 / 255f);
            }
        }
    }

    /// <summary>
    /// 滚动数据数字
    /// </summary>
    /// <param name="numStart">起始数</param>
    /// <param name="numEnd">结束数</param>
    /// <param name="numUnit">单位数</param>
    void showTopDataRoll(int index, string type, float numStart, float numEnd, float numUnit, float numCount)
    {
        // Nothing is done when the displayed value already equals the target.
        if (numStart != numEnd)
        {
            // Finishes when the gap is under 1% of the target or two steps have run: the target is
            // copied into the displayed value, the count set to 3, the row's flag cleared and
            // rollState recomputed from all six flags. Trace: dau from 0 to 30000 in steps of
            // 10000 shows 10000, then 20000, then snaps to 30000 on the third tick. With a target
            // of 0 or below the 1% test cannot pass, so only the count ends the roll.
            if (Mathf.Abs(numStart - numEnd) < numEnd / 100f || numCount >= 2)
            {
                rolldata[index, 0] = rolldata[index, 1];
                // Ranking shows a whole number, schedule a whole number with a percent sign, and
                // the other rows the K, M or B form from dataNormali with one decimal.
                if (type == "ranking")
                {
                    GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text>().text = rolldata[index, 0].ToString("f0");
                }
                else if (type == "Schedule")
                {
                    GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text>().text = rolldata[index, 0].ToString("f0") + "%";
                }
                else
                {
                    GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text>().text = dataNormali(rolldata[index, 0], 1);
                }
                GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Animation>().Play("twinkleAnim");
                // Redrawn with current and target equal, so both bars end at the same length.
                showTopImageRoll(index, type, rolldata[index, 0], rolldata[index, 1]);
                rolldata[index, 3] = 3;
                rolldata[index, 4] = gameTime;
                rollStateArra[index] = false;
                bool state = false;
                for (int i = 0; i < 6; i++)
                {
                    if (rollStateArra[i])
                    {
                        state = true;
                    }
                }
                rollState = state;
            }
            else if (numCount < 2)//加速2次
            {
                // A step adds the precomputed increment, which is negative for a falling value,
                // then redraws the text and bars between the new value and the target and stamps
                // the time used to pace the next step.
                rolldata[index, 0] = rolldata[index, 0] + rolldata[index, 2];
                if (type == "ranking")
                {
                    GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text>().text = rolldata[index, 0].ToString("f0");
                }
                else if (type == "Schedule")
                {
                    GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text>().text = rolldata[index, 0].ToString("f0") + "%";
                }
                else
                {
                    GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text>().text = dataNormali(rolldata[index, 0], 1);
                }
                GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Animation>().Play("twinkleAnim");
                showTopImageRoll(index, type, rolldata[index, 0], rolldata[index, 1]);
                rolldata[index, 3]++;
                rolldata[index, 4] = gameTime;
            }
        }
    }

    void showTopImageRoll(int index, string type, float numStart, float numEnd)
    {
        // Both values pass through questionM.dataSafeCount for the given type to become bar
        // lengths. The larger length goes to mask_m, drawn first, and the smaller to mask_u, drawn
        // last on top, so the difference between the displayed value and the target shows as the
        // uncovered part of the back bar. Schedule bars grow in width at a fixed height of 20; the
        // others grow in height at a fixed width of 100.
        float numStartFloat = questionM.dataSafeCount(type, numStart);
        float numEndFloat = questionM.dataSafeCount(type, numEnd);
        RectTransform showDisc_front = GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "/mask_u").GetComponent<RectTransform>();
        RectTransform showDisc_back = GameObject.Find("Canvas/Gen/topPanel/" + type + "Panel/" + type + "/mask_m").GetComponent<RectTransform>();
        if (numStartFloat >= numEndFloat)
        {
            if (type == "Schedule")
            {
                showDisc_back.sizeDelta = new Vector2(numStartFloat, 20.0f);
                showDisc_front.sizeDelta = new Vector2(numEndFloat, 20.0f);
            }
            else
            {
                showDisc_back.sizeDelta = new Vector2(100, numStartFloat);
                showDisc_front.sizeDelta = new Vector2(100, numEndFloat);
            }
            showDisc_back.SetAsFirstSibling();
            showDisc_front.SetAsLastSibling();
        }
        else if (numStartFloat < numEndFloat)
        {
            if (type == "Schedule")
            {
                showDisc_back.sizeDelta = new Vector2(numEndFloat, 20.0f);
                showDisc_front.sizeDelta = new Vector2(numStartFloat, 20.0f);
            }
            else
            {
                showDisc_back.sizeDelta = new Vector2(100, numEndFloat);
                showDisc_front.sizeDelta = new Vector2(100, numStartFloat);
            }
            showDisc_back.SetAsFirstSibling();
            showDisc_front.SetAsLastSibling();
        }
    }

    /// <summary>
    /// 回答问题后，影响值在老板办公室展示。根据不同大小显示不同的叠表盘
    /// </summary>
    /// <param name="dau"></param>
    /// <param name="income"></param>
    /// <param name="ranking"></param>
    /// <param name="morale"></param>
    /// <param name="bug"></param>
    public void showAnswerResult(float dau, float income, float ranking, float morale, float bug)
    {
        //显示dau
        if (Mathf.Abs(dau) == 0)
        {
            // Each marker picks one of four square sizes from the size of its change, sign
            // ignored: 0 hides it, up to one unit gives 15, up to two units 22.5, beyond that 30.
            // Example: morale -10 is above 8 and at most 16, so its marker is 22.5 square.
            dauRT.sizeDelta = new Vector2(0, 0);
        }
        else if (QuestionModel.gameStage == QuestionModel.Stage.Develop && dau > 0)
        {
            // A dau gain during the Develop stage is hidden like no change at all; dau losses in
            // that stage still show.
            dauRT.sizeDelta = new Vector2(0, 0);
        }
        else if (Mathf.Abs(dau) <= dauUnit)
        {
            dauRT.sizeDelta = new Vector2(affectR, affectR);
        }
        else if (Mathf.Abs(dau) <= dauUnit * 2)
        {
            dauRT.sizeDelta = new Vector2(1.5f * affectR, 1.5f * affectR);
        }
        else if (Mathf.Abs(dau) > dauUnit * 2)
        {
            // This last test always holds when reached, since every smaller magnitude was handled
            // above; the income, morale and bug chains follow the same shape with their own units.
            dauRT.sizeDelta = new Vector2(2 * affectR, 2 * affectR);
        }
        //显示income 
        if (Mathf.Abs(income) == 0)
        {
            incomeRT.sizeDelta = new Vector2(0, 0);
        }
        else if (Mathf.Abs(income) <= incomeUnit)
        {
            incomeRT.sizeDelta = new Vector2(affectR, affectR);
        }
        else if (Mathf.Abs(income) <= incomeUnit * 2)
        {
            incomeRT.sizeDelta = new Vector2(1.5f * affectR, 1.5f * affectR);
        }
        else if (Mathf.Abs(income) > incomeUnit * 2)
        {
            incomeRT.sizeDelta = new Vector2(2 * affectR, 2 * affectR);
        }
        //morale
        if (Mathf.Abs(morale) == 0)
        {
            moraleRT.sizeDelta = new Vector2(0, 0);
        }
        else if (Mathf.Abs(morale) <= moraleUnit)
        {
            moraleRT.sizeDelta = new Vector2(affectR, affectR);
        }
        else if (Mathf.Abs(morale) <= moraleUnit * 2)
        {
            moraleRT.sizeDelta = new Vector2(1.5f * affectR, 1.5f * affectR);
        }
        else if (Mathf.Abs(morale) > moraleUnit * 2)
        {
            moraleRT.sizeDelta = new Vector2(2 * affectR, 2 * affectR);
        }
        //显示bug 
        if (Mathf.Abs(bug) == 0)
        {
            bugRT.sizeDelta = new Vector2(0, 0);
        }
        else if (Mathf.Abs(bug) <= bugUnit)
        {
            bugRT.sizeDelta = new Vector2(affectR, affectR);
        }
        else if (Mathf.Abs(bug) <= bugUnit * 2)
        {
            bugRT.sizeDelta = new Vector2(1.5f * affectR, 1.5f * affectR);
        }
        else if (Mathf.Abs(bug) > bugUnit * 2)
        {
            bugRT.sizeDelta = new Vector2(2 * affectR, 2 * affectR);
        }
    }

    void init()
    {
        // Sizes every affect marker to zero so none shows until an answer reports a change.
        showAnswerResult(0, 0, 0, 0, 0);
    }

    //////////底部数据/////////////////////////////////////////
    public void showFootData(int year, int month, float week)
    {
        //修改UI在最上面
        GameObject.Find("Canvas/Gen/footPanel").transform.SetAsLastSibling();
        // The date reads as year and month; the week count is floored, and in the Idle stage it is
        // replaced by a no-project label.
        GameObject.Find("Canvas/Gen/footPanel/time").GetComponent<Text>().text = year + "年 " + month + "月";
        if (QuestionModel.gameStage == QuestionModel.Stage.Idle)
        {
            GameObject.Find("Canvas/Gen/footPanel/week").GetComponent<Text>().text = "无项目";
        }
        else
        {
            GameObject.Find("Canvas/Gen/footPanel/week").GetComponent<Text>().text = Mathf.FloorToInt(week) + " 周";
        }
    }

    ////////////周周报
    public void showNewReport(int yearCurr, int monthCurr, float weekCurr, int weekPass)
    {
        // Passes the date and the number of weeks covered to newRoportUIControl.initUI; unlike
        // showReport it builds no period label here.
        newReportUI = Instantiate(newReportUIPre, Vector2.zero, Quaternion.identity);
        newReportUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        newReportUI.name = "newReportPanel";
        newReportUI.transform.SetAsLastSibling();
        newReportUI.GetComponent<newRoportUIControl>().initUI(yearCurr, monthCurr, weekCurr, weekPass);
        PlayUIEnterAudio();
    }
    /// <summary>
    /// Opens the report panel with a label for the period covered and the totals that QuestionModel
    /// gathers for it.
    /// </summary>
    public void showReport(int yearCurr, int monthCurr, int weekCurr, int weekPass)
    {
        reportUI = Instantiate(reportUIPre, Vector2.zero, Quaternion.identity);
        reportUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        reportUI.name = "reportPanel";
        reportUI.transform.SetAsLastSibling();
        string timeStr;
        // Week index = (year × 12 + month − 1) × 4 + week − 1 − weekPass, assuming 4 weeks a
        // month; all operands are ints, so the divisions truncate before FloorToInt. Example: year
        // 2, month 3, week 2, weekPass 8 gives 97, start year 97 / 48 = 2 and start month (97 / 4)
        // % 12 + 1 = 1, so the label runs from year 2 month 1 to year 2 month 3.
        int m_yearStart = Mathf.FloorToInt(((yearCurr * 12 + monthCurr - 1) * 4 + weekCurr - 1 - weekPass) / 4 / 12);
        int m_monthStr = Mathf.FloorToInt(((yearCurr * 12 + monthCurr - 1) * 4 + weekCurr - 1 - weekPass) / 4) % 12 + 1;
        timeStr = m_yearStart + "年 " + m_monthStr + "月 - " + yearCurr + "年 " + monthCurr + "月";
        float[] m_DataRealAdd = new float[9];
        // getReportData assigns this array through its out parameter.
        questionM.getReportData(weekCurr, weekPass, out m_DataRealAdd);
        reportUI.GetComponent<ReportUIControl>().enterAnim(m_DataRealAdd, timeStr);
        PlayUIEnterAudio();
    }

    ////////////平台周报
    public void showPlatReport(int yearCurr, int monthCurr, int weekCurr, int weekPass)
    {
        // Same period label as showReport; the raw date values also go to
        // PlatReportUIControl.EnterAnim.
        GameObject platReportUI = Instantiate(PlatReportUIPre, Vector2.zero, Quaternion.identity);
        platReportUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        platReportUI.name = "PlatReportPanel";
        platReportUI.transform.SetAsLastSibling();
        string timeStr;
        int m_yearStart = Mathf.FloorToInt(((yearCurr * 12 + monthCurr - 1) * 4 + weekCurr - 1 - weekPass) / 4 / 12);
        int m_monthStr = Mathf.FloorToInt(((yearCurr * 12 + monthCurr - 1) * 4 + weekCurr - 1 - weekPass) / 4) % 12 + 1;
        timeStr = m_yearStart + "年 " + m_monthStr + "月 - " + yearCurr + "年 " + monthCurr + "月";
        platReportUI.GetComponent<PlatReportUIControl>().EnterAnim(timeStr, yearCurr, monthCurr, weekCurr, weekPass);
        PlayUIEnterAudio();
    }

    #region 游戏结束
    /// <summary>
    /// m_NeedLongP is forwarded to GameOverUIControl.initUI.
    /// </summary>
    public void ShowGameOverUI(GameObject obj, bool m_NeedLongP)
    {
        gameoverUI = Instantiate(gameoverUIPre, Vector2.zero, Quaternion.identity);
        gameoverUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        gameoverUI.name = "gameOverUI";
        gameoverUI.transform.SetAsLastSibling();
        gameoverUI.GetComponent<GameOverUIControl>().initUI(m_NeedLongP);
        PlayUIEnterAudio();
    }
    /// <summary>
    /// Opens the game statistics panel on top and starts its entry animation.
    /// </summary>
    public void ShowGameDataUI()
    {
        gamedataUI = Instantiate(gamedataUIPre, Vector2.zero, Quaternion.identity);
        gamedataUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        gamedataUI.name = "gamedata";
        gamedataUI.transform.SetAsLastSibling();
        gamedataUI.GetComponent<gamedataUIControl>().enterAnim();
        PlayUIEnterAudio();
    }
    /// <summary>
    /// Opens the company statistics panel on top and starts its entry animation.
    /// </summary>
    public void ShowCompanyDataUI()
    {
        companydataUI = Instantiate(companydataUIPre, Vector2.zero, Quaternion.identity);
        companydataUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        companydataUI.name = "companydat";
        companydataUI.transform.SetAsLastSibling();
        companydataUI.GetComponent<companydataUIControl>().enterAnim();
        PlayUIEnterAudio();
    }
    #endregion

    #region 设置界面
    /// <summary>
    /// Opens the settings panel on top and starts its entry animation.
    /// </summary>
    public void ShowSettingUI()
    {
        SettingUI = Instantiate(SettingUIPre, Vector2.zero, Quaternion.identity);
        SettingUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        SettingUI.name = "SettingPanel";
        SettingUI.transform.SetAsLastSibling();
        SettingUI.GetComponent<SettingUIControl>().enterAnim();
        PlayUIEnterAudio();
    }
    #endregion

    #region 初公司投资
    /// <summary>
    /// Opens the company setup panel on top and clears the other screens: the office plays its exit
    /// animation, every question icon and message box is destroyed, and one question panel, park
    /// panel, employee panel and person dialog each are destroyed if found, since
    /// FindGameObjectWithTag returns a single object. Each tag used here must be defined in the
    /// project, or Unity throws.
    /// </summary>
    public void ShowOriginUI()
    {
        OriginUI = Instantiate(OriginUIPre, Vector2.zero, Quaternion.identity);
        OriginUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        OriginUI.name = "OriginPanel";
        OriginUI.transform.SetAsLastSibling();

        // 删除boss界面和市场，员工界面
        if (GameObject.FindGameObjectWithTag("BossUI"))
        {
            GameObject.FindGameObjectWithTag("BossUI").GetComponent<Animation>().Play("bossOutAnim");
        }

        GameObject[] questionsI = GameObject.FindGameObjectsWithTag("questions");
        if (questionsI.Length > 0)
        {
            for (int i = 0; i < questionsI.Length; i++)
            {
                Destroy(questionsI[i]);
            }
        }

        if (GameObject.FindGameObjectWithTag("QuestionUI"))
        {
            Destroy(GameObject.FindGameObjectWithTag("QuestionUI"));
        }

        if (GameObject.FindGameObjectWithTag("ParkUI"))
        {
            Destroy(GameObject.FindGameObjectWithTag("ParkUI"));
        }

        if (GameObject.FindGameObjectWithTag("EmployeeUI"))
        {
            Destroy(GameObject.FindGameObjectWithTag("EmployeeUI"));
        }

        GameObject[] messageboxI = GameObject.FindGameObjectsWithTag("MessageBox");
        if (messageboxI.Length > 0)
        {
            for (int i = 0; i < messageboxI.Length; i++)
            {
                Destroy(messageboxI[i]);
            }
        }

        if (GameObject.FindGameObjectWithTag("PersonDialog"))
        {
            Destroy(GameObject.FindGameObjectWithTag("PersonDialog"));
        }

        OriginUI.GetComponent<OriginUIControl>().enterAnim();
        PlayUIEnterAudio();
    }
    #endregion

    #region 项目设置,变为整容手术系统
    /// <summary>
    /// Opens the project settings panel on top and starts its entry animation.
    /// </summary>
    public void ShowProjectSettingUI()
    {
        ProjectSettingUI = Instantiate(ProjectSettingUIPre, Vector2.zero, Quaternion.identity);
        ProjectSettingUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        ProjectSettingUI.name = "ProjectSettingPanel";
        ProjectSettingUI.transform.SetAsLastSibling();
        ProjectSettingUI.GetComponent<ProjectSettingUIControl>().enterAnim();
        PlayUIEnterAudio();
    }
    #endregion

    #region 公司生长设定
    /// <summary>
    /// Opens the growth panel on top and starts its entry animation.
    /// </summary>
    public void ShowGrowUI()
    {
        GrowUI = Instantiate(GrowUIPre, Vector2.zero, Quaternion.identity);
        GrowUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        GrowUI.name = "GrowUIPanel";
        GrowUI.transform.SetAsLastSibling();
        GrowUI.GetComponent<growUIcontrol>().enterAnim();
        PlayUIEnterAudio();
    }
    #endregion

    /// <summary>
    /// Click sound shared by the button handlers in this class.
    /// </summary>
    public void PlayOnButtonAudio()
    {
        SoundContrl.instance.PlaySound(SoundContrl.SoundEnum.Button);
    }
    /// <summary>
    /// Sound played after most pop-up panels are spawned.
    /// </summary>
    public void PlayUIEnterAudio()
    {
        SoundContrl.instance.PlaySound(SoundContrl.SoundEnum.UIEnter);
    }

    /// <summary>
    /// Works on the object passed in rather than spawning one, so obj must carry a TopHelpControl.
    /// </summary>
    public void ShowTopHelp(GameObject obj)
    {
        PlayOnButtonAudio();
        obj.GetComponent<TopHelpControl>().ShowUI();
    }
    #region 要点清单
    /// <summary>
    /// Plays the click sound before spawning and the UI-enter sound after it.
    /// </summary>
    public void ShowRecordUI()
    {
        PlayOnButtonAudio();
        RecordUI = Instantiate(RecordUIPre, Vector2.zero, Quaternion.identity);
        RecordUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        RecordUI.name = "RecordPanel";
        RecordUI.transform.SetAsLastSibling();
        RecordUI.GetComponent<RecordUIControl>().enterAnim();
        PlayUIEnterAudio();
    }
    #endregion

    #region 解锁变为新员工
    /// <summary>
    /// Plays the UIOut sound before spawning and no UI-enter sound afterwards; the special record
    /// goes to RecordGetUIControl.enterAnim.
    /// </summary>
    public void ShowRecordGetUI(BossModel.SpecialSt m_Special)
    {
        SoundContrl.instance.PlaySound(SoundContrl.SoundEnum.UIOut);
        RecordGetUI = Instantiate(RecordGetUIPre, Vector2.zero, Quaternion.identity);
        RecordGetUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        RecordGetUI.name = "RecordGetPanel";
        RecordGetUI.transform.SetAsLastSibling();
        RecordGetUI.GetComponent<RecordGetUIControl>().enterAnim(m_Special);
    }
    #endregion

    #region 装备发布，变为自动员工培训
    public void ShowBoxUIAll()
    {
        // Opens the box with the ItemType.All filter.
        ShowBoxUI(BoxUIcontrol.ItemType.All);
    }
    public void ShowBoxUI(BoxUIcontrol.ItemType m_ItemT)
    {
        // Click sound only; no UI-enter sound follows.
        PlayOnButtonAudio();
        BoxUI = Instantiate(BoxUIPre, Vector2.zero, Quaternion.identity);
        BoxUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        BoxUI.name = "BoxPanel";
        BoxUI.transform.SetAsLastSibling();
        BoxUI.GetComponent<BoxUIcontrol>().enterAnim(m_ItemT);
    }
    #endregion

    #region 手动研究变为付费研究,老系统，暂时不用了，
    /// <summary>
    /// Placed first among siblings so pop-ups stay above it, and highlights scene button 1.
    /// </summary>
    public void ShowParkUI()
    {
        ParkUI = Instantiate(ParkUIPre, Vector2.zero, Quaternion.identity);
        ParkUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        ParkUI.name = "ParkUI";
        ParkUI.transform.SetAsFirstSibling();
        ShowScenceButton(1);
        SoundContrl.instance.PlaySound(SoundContrl.SoundEnum.QuestionOut);
    }
    #endregion

    #region 员工分配界面变为自动员工培训
    /// <summary>
    /// Placed first among siblings, starts EmployeeUIControl.EnterAnim and highlights scene button
    /// 2.
    /// </summary>
    public void ShowEmployeeUI()
    {
        EmployeeUI = Instantiate(EmployeeUIPre, Vector2.zero, Quaternion.identity);
        EmployeeUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        EmployeeUI.name = "EmployeeUI";
        EmployeeUI.transform.SetAsFirstSibling();
        EmployeeUI.GetComponent<EmployeeUIControl>().EnterAnim();
        ShowScenceButton(2);
        SoundContrl.instance.PlaySound(SoundContrl.SoundEnum.QuestionOut);
    }
    /// <summary>
    /// Sets the Animator integer State of Button1 to Button3: 2 for the button at index and 1 for
    /// the others, so an index outside 1 to 3 leaves all three at 1.
    /// </summary>
    public void ShowScenceButton(int index)
    {
        for (int i = 1; i <= 3; i++)
        {
            int m_Lv;
            if (index == i)
            {
                m_Lv = 2;
            }
            else
            {
                m_Lv = 1;
            }
            GameObject.Find("Canvas/Gen/ScenceButton/Button" + i).GetComponent<Animator>().SetInteger("State", m_Lv);
        }
    }
    /// <summary>
    /// Shows or hides the new-question marker on Button3 by scaling it to one or to zero.
    /// </summary>
    public void ShowBossQuestionAt(bool state)
    {
        if (state)
        {
            GameObject.Find("Canvas/Gen/ScenceButton/Button3/NewQuestion").GetComponent<RectTransform>().localScale = Vector2.one;
        }
        else
        {
            GameObject.Find("Canvas/Gen/ScenceButton/Button3/NewQuestion").GetComponent<RectTransform>().localScale = Vector2.zero;
        }
    }
    /// <summary>
    /// Puts all three scene buttons in Animator state 0, the value ShowScenceButton never uses.
    /// </summary>
    public void HideScenceButton()
    {
        for (int i = 1; i <= 3; i++)
        {
            GameObject.Find("Canvas/Gen/ScenceButton/Button" + i).GetComponent<Animator>().SetInteger("State", 0);
        }
    }
    #endregion
    #region 图片设置界面
    /// <summary>
    /// obj is handed to ItemImageControl.enterAnim; the click sound plays before spawning and the
    /// UI-enter sound after.
    /// </summary>
    public void ShowItemImageSettingUI(GameObject obj)
    {
        instance.PlayOnButtonAudio();
        GameObject m_ItemImageSettingUI = Instantiate(ItemImageSettingUIPre, Vector2.zero, Quaternion.identity);
        m_ItemImageSettingUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        m_ItemImageSettingUI.name = "ItemImageSettingPanel";
        m_ItemImageSettingUI.transform.SetAsLastSibling();
        m_ItemImageSettingUI.GetComponent<ItemImageControl>().enterAnim(obj);
        PlayUIEnterAudio();
    }
    #endregion
    #region 图片设置界面
    /// <summary>
    /// The employee entry goes to EmployeeRecordUIControl.EnterAnim.
    /// </summary>
    public void ShowEmployeeRecordUI(QuestionModel.EmploySt employ)
    {
        EmployeeRecordUI = Instantiate(EmployeeRecordUIPre, Vector2.zero, Quaternion.identity);
        EmployeeRecordUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        EmployeeRecordUI.name = "EmployeeRecord";
        EmployeeRecordUI.transform.SetAsLastSibling();
        EmployeeRecordUI.GetComponent<EmployeeRecordUIControl>().EnterAnim(employ);
        PlayUIEnterAudio();
    }
    #endregion
    #region 对话框界面
    /// <summary>
    /// Named PersonDialog; ShowOriginUI finds this panel by the tag of the same name.
    /// </summary>
    public void ShowPersonDialogue(PersonModel.PersonSt Person)
    {
        GameObject PersonDialogue = Instantiate(PersonDialoguePre, Vector2.zero, Quaternion.identity);
        PersonDialogue.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        PersonDialogue.name = "PersonDialog";
        PersonDialogue.transform.SetAsLastSibling();
        PersonDialogue.GetComponent<PersonDialogueControl>().EnterAnim(Person);
        PlayUIEnterAudio();
    }
    #endregion

    #region 公司界面,排名次
    /// <summary>
    /// Opens the company ranking panel on top and starts its entry animation.
    /// </summary>
    public void ShowCompanyRankUI()
    {
        GameObject CompanyRank = Instantiate(CompanyRankUIPre, Vector2.zero, Quaternion.identity);
        CompanyRank.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        CompanyRank.name = "CompanyRankPanel";
        CompanyRank.transform.SetAsLastSibling();
        CompanyRank.GetComponent<CompanyRankUIControl>().EnterAnim();
        PlayUIEnterAudio();
    }
    #endregion

    #region ProjectInfoUI，影视进度
    /// <summary>
    /// Opens the project information panel on top and starts its entry animation.
    /// </summary>
    public void ShowProjectInfoUI()
    {
        GameObject projectInfoUI = Instantiate(ProjectInfoUIPre, Vector2.zero, Quaternion.identity);
        projectInfoUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        projectInfoUI.name = "projectInfoUI";
        projectInfoUI.transform.SetAsLastSibling();
        projectInfoUI.GetComponent<projectUIControl>().EnterAnim();
        PlayUIEnterAudio();
    }
    #endregion

    #region 实名制界面
    /// <summary>
    /// Opens the real-name panel on top and starts its entry animation.
    /// </summary>
    public void ShowRealNameUI()
    {
        GameObject m_RealNameUI = Instantiate(RealNameUIPre, Vector2.zero, Quaternion.identity);
        m_RealNameUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        m_RealNameUI.name = "RealNamePanel";
        m_RealNameUI.transform.SetAsLastSibling();
        m_RealNameUI.GetComponent<RealNameUIControl>().EnterAnim();
        PlayUIEnterAudio();
    }
    #endregion

    #region 未成年界面
    /// <summary>
    /// Opens the underage panel on top and starts its entry animation.
    /// </summary>
    public void ShowUnderageUI()
    {
        GameObject m_Underage = Instantiate(UnderageUIPre, Vector2.zero, Quaternion.identity);
        m_Underage.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        m_Underage.name = "UnderagePanel";
        m_Underage.transform.SetAsLastSibling();
        m_Underage.GetComponent<UnderageUIControl>().EnterAnim();
        PlayUIEnterAudio();
    }
    #endregion

    #region BossAdsUIPre
    /// <summary>
    /// 显示直播广告界面
    /// </summary>
    public void ShowBossAdsUI()
    {
        // Spawned as AdsUIPanel on top; AdsUIContrl.EnterAnim starts it.
        GameObject m_Ads = Instantiate(BossAdsUIPre, Vector2.zero, Quaternion.identity);
        m_Ads.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        m_Ads.name = "AdsUIPanel";
        m_Ads.transform.SetAsLastSibling();
        m_Ads.GetComponent<AdsUIContrl>().EnterAnim();
        PlayUIEnterAudio();
    }
    /// <summary>
    /// Sends a key-check request through PostManager.SendCheckKeyWeb and maps the reply string:
    /// "113" or "101" gives false, and any other reply, null included, leaves the result true.
    /// </summary>
    public bool CheckNeedKeyUI()
    {
        bool m_CheckNeedKeyUI = true;
        string newUrl = "http://keycheck.example/admincodes/codesapi.php";
        string m_rst = PostManager.instance.SendCheckKeyWeb(newUrl);
        if (m_rst == "113")
        {
            m_CheckNeedKeyUI = false;
        }
        if (m_rst == "101")
        {
            m_CheckNeedKeyUI = false;
        }
        if (m_rst == "100")
        {
            m_CheckNeedKeyUI = true;
        }
        return m_CheckNeedKeyUI;
    }

    /// <summary>
    /// Opens the key entry panel on top and starts its entry animation.
    /// </summary>
    public void ShowKeyCheckUI()
    {
        GameObject m_Ads = Instantiate(KeyCheckUIPre, Vector2.zero, Quaternion.identity);
        m_Ads.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        m_Ads.name = "HYKeyPanel";
        m_Ads.transform.SetAsLastSibling();
        m_Ads.GetComponent<KeyUIControl>().EnterAnim();
        PlayUIEnterAudio();
    }
    #endregion
    #region ProjectOver结束面板
    /// <summary>
    /// Opens the project-over panel on top and starts its entry animation.
    /// </summary>
    public void changeUIToOverUI()
    {
        GameObject m_Over = Instantiate(OverUIPre, Vector2.zero, Quaternion.identity);
        m_Over.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        m_Over.name = "OverUI";
        m_Over.transform.SetAsLastSibling();
        m_Over.GetComponent<OverUIControl>().EnterAnim();
        PlayUIEnterAudio();
    }
    #endregion
    #region 帮助提示面板
    /// <summary>
    /// Casts the enum to its array index, so a value outside 0 to 3 throws
    /// IndexOutOfRangeException; once set, the matching help panel stops appearing until
    /// ClearHelpRecord runs.
    /// </summary>
    public void SetHelpRecord(HelpRecordEnum m_HelpRecordEnum)
    {
        HelpRecordList[(int)m_HelpRecordEnum].isShowed = true;
    }
    /// <summary>
    /// Same indexing as SetHelpRecord; returns false for a help panel not yet marked as shown.
    /// </summary>
    public bool GetHelpRecord(HelpRecordEnum m_HelpRecordEnum)
    {
        return HelpRecordList[(int)m_HelpRecordEnum].isShowed;
    }
    /// <summary>
    /// Resets every flag, so all first-time help panels show again.
    /// </summary>
    public void ClearHelpRecord()
    {
        for (int i = 0; i < HelpRecordList.Length; i++)
        {
            HelpRecordList[i].isShowed = false;
        }
    }
    public Sprite InsSprite(string m_imagePath)
    {
        // Resources.Load returns null when nothing matches the path, and the as cast also gives
        // null when the asset found is not a Sprite.
        return Resources.Load(m_imagePath, typeof(Sprite)) as Sprite;
    }
    #endregion
    #region 副本剧情界面（对话框）
    /// <summary>
    /// The dialogue list is handed to LRDialogCtrl.InitData.
    /// </summary>
    public void ShowLRDialogUI(List<LRDialogCtrl.stLRDialog> m_dialogL)
    {
        GameObject m_LRDialogUI = Instantiate(LRDialogUIPre, Vector2.zero, Quaternion.identity);
        m_LRDialogUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        m_LRDialogUI.name = "LRDialogPanel";
        m_LRDialogUI.transform.SetAsLastSibling();
        m_LRDialogUI.GetComponent<LRDialogCtrl>().InitData(m_dialogL);
        PlayUIEnterAudio();
    }
    #endregion

    /// <summary>
    /// A bit of -1 returns a rounded whole number with no suffix. Otherwise the value is divided by
    /// the largest of 1e9, 1e6 or 1e3 that its magnitude reaches and printed with bit decimals plus
    /// B, M or K; below 1000 it is a whole number whatever bit is. Examples with bit 1: 1234567
    /// gives 1.2M, -2500 gives -2.5K and 999.6 gives 1000.
    /// </summary>
    public string dataNormali(float data, int bit)
    {
        if (bit == -1)
        {
            return data.ToString("f0");
        }
        float m_FloatData;
        string m_StringData;
        if (Mathf.Abs(data) >= 1000000000)
        {
            m_FloatData = data / 1000000000;
            m_StringData = m_FloatData.ToString("f" + bit) + "B";
        }
        else if (Mathf.Abs(data) >= 1000000)
        {
            m_FloatData = data / 1000000;
            m_StringData = m_FloatData.ToString("f" + bit) + "M";
        }
        else if (Mathf.Abs(data) >= 1000)
        {
            m_FloatData = data / 1000;
            m_StringData = m_FloatData.ToString("f" + bit) + "K";
        }
        else
        {
            m_StringData = data.ToString("f0");
        }
        return m_StringData;
    }
}
