/*
 * Builds and runs a report screen that shows each active platform's results and the self-developed
 * game's results for one period, and lets the player toggle a bug fix, an advert or a reward
 * before the results are settled. EnterAnim starts the flow: InitData copies the saved figures
 * from QuestionModel, simulates each platform's new figures with InitPlatData, and instantiates
 * one panel per platform plus one self panel. Button handlers apply or undo fixed deltas on the
 * in-memory copies, tracking the toggle state in the isSolveBug, isAdvert and isReward flags.
 * OutAnim writes everything back through balancePlatReport, and DestroyThis hands control to the
 * time report.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class PlatReportUIControl : MonoBehaviour
{

    /// <summary>
    /// Registered with GameManage while the panel is open and removed again in DestroyThis.
    /// </summary>
    private GameManage.GameState currGameState = GameManage.GameState.Report;

    /// <summary>
    /// Prefabs cloned for each platform row and for the single self row.
    /// </summary>
    public GameObject PlatDataPre, SelfDataPre;

    /// <summary>
    /// One entry per platform whose isOnPlat flag is set. It is rebuilt by InitData, and handlers
    /// replace entries by platform name because the elements are structs.
    /// </summary>
    public List<m_PlatData> PlatDataList = new List<m_PlatData>();

    /// <summary>
    /// Edited in place by OnSelfSolve and replaced as a whole by OnReward, then read by
    /// balancePlatReport.
    /// </summary>
    public m_SelfData SelfData;

    string _TimePass;

    /// <summary>
    /// Stored only so DestroyThis can pass them on to UIManager.showReport.
    /// </summary>
    int yearCurr;
    int monthCurr;
    int weekCurr;
    int weekPass;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Deltas for one toggle button, computed on the first press and kept so that a second press
    /// subtracts exactly what the first one added.
    /// </summary>
    public struct ChangeData
    {
        public float Bills;//这些变化值
        public float Income;
        public float Player;
        public float Bug;
        public float Morale;
    }

    /// <summary>
    /// ratio holds one multiplier per platform Level (0 to 2), used as a DNU factor in
    /// InitPlatData.
    /// </summary>
    public struct PlatStanddata
    {
        public string PlatName;
        public float[] ratio;
    }

    /// <summary>
    /// LastPlatData is the previous report and is used only as the baseline for the up or down
    /// arrows. SavePlatData is the stored state, which feeds the simulation and settlement.
    /// CurrPlatData is the simulated value that the buttons edit.
    /// </summary>
    public struct m_PlatData
    {
        public QuestionModel.PlatDataSt LastPlatData;
        public QuestionModel.PlatDataSt SavePlatData;
        public QuestionModel.PlatDataSt CurrPlatData;
        public ChangeData Button1ChangeData;
        public ChangeData Button2ChangeData;
    }

    /// <summary>
    /// weekCurr arrives as a float and is floored to an int here. InitData runs before the
    /// animation, so the panels exist when it plays.
    /// </summary>
    public void EnterAnim(string timePass, int m_yearCurr, int m_monthCurr, float m_weekCurr, int m_weekPass)
    {
        GameManage.instance.AddGameState(currGameState);
        InitData();
        transform.Find("back/timeRoundTxt").GetComponent<Text>().text = timePass;
        _TimePass = timePass;

        yearCurr = m_yearCurr;
        monthCurr = m_monthCurr;
        weekCurr = Mathf.FloorToInt(m_weekCurr);
        weekPass = m_weekPass;

        GetComponent<Animation>().Play("UIEnterAnim");
    }

    /// <summary>
    /// Fills QuestionModel with fixed sample current and last entries for two platforms plus one
    /// last self entry, and writes constants into three currentData slots. InitData then has data
    /// to read without a running game.
    /// </summary>
    public void InitTestData()
    {
        QuestionModel.PlatDataSt m_PlatData = new QuestionModel.PlatDataSt();
        //hardcore
        m_PlatData.PlatName = "hardcore";
        m_PlatData.isOnPlat = true;
        m_PlatData.Level = 0;
        m_PlatData.Bills = 20000000;
        m_PlatData.Income = 10000000;
        m_PlatData.Player = 200000;
        m_PlatData.Bug = 3;
        m_PlatData.Morale = 20;
        m_PlatData.Division = 0.5f;
        m_PlatData.isSolveBug = false;
        m_PlatData.isAdvert = false;
        // Each platform's variable is reused after Add to build its last entry, which goes into
        // LastPlatList with the same PlatName so that GetLastPlatData can pair the two.
        QuestionModel.instance.CurrPlatList.Add(m_PlatData);
        //LastData
        m_PlatData.PlatName = "hardcore";
        m_PlatData.isOnPlat = true;
        m_PlatData.Level = 0;
        m_PlatData.Bills = 10000000;
        m_PlatData.Income = 1500000;
        m_PlatData.Player = 0;
        m_PlatData.Bug = 5;
        m_PlatData.Morale = 15;
        m_PlatData.Division = 0.5f;
        m_PlatData.isSolveBug = false;
        m_PlatData.isAdvert = false;
        QuestionModel.instance.LastPlatList.Add(m_PlatData);

        //tenge
        QuestionModel.PlatDataSt m_PlatData2 = new QuestionModel.PlatDataSt();
        m_PlatData2.isOnPlat = true;
        m_PlatData2.Bills = 20000000;
        m_PlatData2.Income = 10000000;
        m_PlatData2.isSolveBug = false;
        m_PlatData2.isAdvert = false;
        m_PlatData2.PlatName = "tenge";
        m_PlatData2.Level = 2;
        m_PlatData2.Player = 7000;
        m_PlatData2.Morale = 5;
        m_PlatData2.Division = 0.7f;
        m_PlatData2.Bug = 5;
        QuestionModel.instance.CurrPlatList.Add(m_PlatData2);
        m_PlatData2.isOnPlat = true;
        m_PlatData2.PlatName = "tenge";
        m_PlatData2.Bills = 20000;
        m_PlatData2.Income = 10000;
        m_PlatData2.Player = 0;
        m_PlatData2.Bug = 10;
        m_PlatData2.Morale = -10;
        m_PlatData2.isSolveBug = false;
        m_PlatData2.isAdvert = false;
        QuestionModel.instance.LastPlatList.Add(m_PlatData2);
        //自研
        QuestionModel.SelfSaveData m_SelfData = new QuestionModel.SelfSaveData();
        m_SelfData.PersonCost = 50000;
        m_SelfData.Player = 7000;
        m_SelfData.Income = 20000;
        m_SelfData.Reward = 0;
        m_SelfData.Bug = 10;
        m_SelfData.Morale = 80;
        m_SelfData.isSolveBug = false;
        m_SelfData.isReward = false;
        QuestionModel.instance.LastSelfData = m_SelfData;

        QuestionModel.currentData[8] = 60000;
        QuestionModel.currentData[2] = 34;
        QuestionModel.currentData[3] = 80;
    }
    //根据平台名字返回平台基础数据
    public PlatStanddata GetPlatStandData(string m_PlatName)
    {
        PlatStanddata m_PlatStanddata = new PlatStanddata();
        // Names not listed fall through, leaving PlatName and ratio at their defaults, so ratio is
        // null.
        switch (m_PlatName)
        {
            case "hardcore":
                m_PlatStanddata.PlatName = m_PlatName;
                m_PlatStanddata.ratio = new float[] { 0.8f, 2.4f, 6f };
                break;
            case "tenge":
                m_PlatStanddata.PlatName = m_PlatName;
                m_PlatStanddata.ratio = new float[] { 0.8f, 6.4f, 17f };
                break;
            case "10s":
                m_PlatStanddata.PlatName = m_PlatName;
                m_PlatStanddata.ratio = new float[] { 1.2f, 2.1f, 4f };
                break;
            case "2333":
                m_PlatStanddata.PlatName = m_PlatName;
                m_PlatStanddata.ratio = new float[] { 0.4f, 1f, 2f };
                break;
            case "HY":
                m_PlatStanddata.PlatName = m_PlatName;
                m_PlatStanddata.ratio = new float[] { 1f, 1.7f, 4f };
                break;
            case "self":
                m_PlatStanddata.PlatName = m_PlatName;
                m_PlatStanddata.ratio = new float[] { 1, 1.5f, 2.5f };
                break;
        }
        return m_PlatStanddata;
    }

    //初始化平台、自研数据
    public void InitData()
    {
        // A fresh list, so reopening the report does not keep rows from an earlier run.
        PlatDataList = new List<m_PlatData>();
        // Reset because InitPlatData adds each platform's DNU to this total rather than assigning
        // it.
        QuestionModel.instance.DUNNum = 0;
        //平台数据
        foreach (QuestionModel.PlatDataSt x in QuestionModel.instance.CurrPlatList)
        {
            if (x.isOnPlat)
            {
                m_PlatData m_PlatData = new m_PlatData();
                m_PlatData.LastPlatData = QuestionModel.instance.GetLastPlatData(x.PlatName);
                m_PlatData.SavePlatData = QuestionModel.instance.GetCurrPlatData(x.PlatName);
                // Simulation runs on the saved data, while SavePlatData stays as the input for
                // balancePlatReport.
                m_PlatData.CurrPlatData = InitPlatData(m_PlatData.SavePlatData);
                // Zeroed deltas mean "not yet computed". The handlers test a zero field to decide
                // whether to fill them.
                m_PlatData.Button1ChangeData = new ChangeData();
                m_PlatData.Button2ChangeData = new ChangeData();
                PlatDataList.Add(m_PlatData);
                InstPlatPlane(m_PlatData);
            }
        }
        //自研数据
        SelfData = new m_SelfData();
        SelfData.LastSelfData = QuestionModel.instance.GetLastSelfData();
        SelfData.SaveSelfData = QuestionModel.instance.GetCurrSelfData();
        // Unlike platforms, the self figures are shown as saved, with no simulation step here.
        SelfData.CurrSelfData = SelfData.SaveSelfData;
        SelfData.Button1ChangeData = new ChangeData();
        SelfData.Button2ChangeData = new ChangeData();
        InstSelfPlane(SelfData);

    }

    //初始化平台面板数据
    public QuestionModel.PlatDataSt InitPlatData(QuestionModel.PlatDataSt m_PlatData)
    {
        // Every later field write goes to this local, and the result is returned to the caller.
        QuestionModel.PlatDataSt m_PlatDaraSt = m_PlatData;
        PlatStanddata m_PlatStanddata = GetPlatStandData(m_PlatDaraSt.PlatName);

        // Brand bonus is capped at 30, so the (100 + brand) / 100 factor stays between 1.0 and 1.3
        // when the input is not negative.
        float m_ParaBrand = QuestionModel.currentData[6] / 12; //市场认知度
        if (m_ParaBrand > 30)
            m_ParaBrand = 30;

        // Capped at 50, so (1 + mean / 100) is at most 1.5.
        float m_ParaMean = QuestionModel.instance.GetRankPara(QuestionModel.currentData[5]); //制作力
        if (m_ParaMean > 50)
            m_ParaMean = 50;

        float m_ParaPopularity = 1 + QuestionModel.currentData[4] / 2 / 100; //知名度
        float m_ParaReward = 1 - QuestionModel.currentData[4] / 2 / 100;//福利度

        // DNU is the base rate scaled by the level ratio, brand, game scale, popularity and
        // production factor. For example, a base of 1000 at hardcore Level 1 (2.4) with brand 30,
        // ParaG 1, popularity 1 and mean 0 gives 1000 × 2.4 × 1.3 = 3120.
        float m_DNU = QuestionModel.instance.DNUStand * m_PlatStanddata.ratio[m_PlatData.Level] * ((100 + m_ParaBrand) / 100) * QuestionModel.instance.GameScaleData[(int)QuestionModel.instance.gameScale].ParaG * m_ParaPopularity * (1 + m_ParaMean / 100);
        float m_ARPU = QuestionModel.instance.ARPUStand * ((100 + m_ParaBrand) / 100) * m_ParaReward;
        QuestionModel.instance.DUNNum += m_DNU;
        QuestionModel.instance.ARPUNum = m_ARPU;
        // New players are DNU multiplied by reportUnit and by 3.
        float m_NewAdd = m_DNU * GameManage.instance.reportUnit * 3;

        // The churn factor is clamped to 80 to 120. When currentData[4] is 0 the factor is 100, so
        // remainNum becomes 0.6 and 40% of the existing players are lost.
        float m_ChurnFactor = 100 - QuestionModel.currentData[4];
        if (m_ChurnFactor > 120)
            m_ChurnFactor = 120;
        if (m_ChurnFactor < 80)
            m_ChurnFactor = 80;
        QuestionModel.instance.remainNum = 1 - 0.4f * m_ChurnFactor / 100;
        // For example, 200000 players with a factor of 100 lose 80000 this period.
        float m_Churn = m_PlatData.Player * 0.4f * (m_ChurnFactor / 100);

        m_PlatDaraSt.Player = m_PlatData.Player + m_NewAdd - m_Churn;
        m_PlatDaraSt.Morale = 0;
        // Bills are computed from the updated player count, and Income keeps the platform's
        // Division share. For example, Bills of 1000000 with a Division of 0.5 give 500000.
        m_PlatDaraSt.Bills = m_PlatDaraSt.Player * m_ARPU * GameManage.instance.reportUnit * 3;
        m_PlatDaraSt.Income = m_PlatDaraSt.Bills * m_PlatData.Division;
        // Every simulated period adds 8 bugs to the saved count.
        float m_Bug = 8;
        m_PlatDaraSt.Bug = m_PlatData.Bug + m_Bug;
        // Both toggles start off, so the first press of each button applies its delta.
        m_PlatDaraSt.isSolveBug = false;
        m_PlatDaraSt.isAdvert = false;
        return m_PlatDaraSt;
    }

    public void InstPlatPlane(m_PlatData m_PlatData)
    {
        GameObject m_Plane = Instantiate(PlatDataPre, Vector2.zero, Quaternion.identity);
        // The parent is found by absolute scene path. Passing false keeps the prefab's local
        // layout instead of its world position.
        m_Plane.transform.SetParent(GameObject.Find("Canvas/Gen/PlatReportPanel/back/RankPanel/mask/PlatPanel").transform, false);
        m_Plane.name = "PlatPanel";
        //设置到最上层
        m_Plane.transform.SetAsLastSibling();

        SetPlatData(m_Plane, m_PlatData);
        // Button 1 is the bug fix and button 2 is the advert. Each sprite reflects the current
        // flag before any listener runs.
        SetButtonState(m_Plane, 1, m_PlatData.CurrPlatData.isSolveBug);
        AddButtonLis(m_Plane, 1, OnPlatSolve, m_PlatData);
        SetButtonState(m_Plane, 2, m_PlatData.CurrPlatData.isAdvert);
        AddButtonLis(m_Plane, 2, OnAdvert, m_PlatData);

        // Morale is 0 here, so the single morale badge on a platform panel starts hidden.
        SetMorale(m_Plane, 1, 0);
    }

    //设置平台数据
    public void SetPlatData(GameObject obj, m_PlatData m_PlatData)
    {
        obj.transform.Find("PlatName").GetComponent<Text>().text = QuestionModel.instance.GetPlatName(m_PlatData.CurrPlatData.PlatName);
        SetOneData(obj, "Bills", m_PlatData.CurrPlatData.Bills, m_PlatData.LastPlatData.Bills);
        SetOneData(obj, "Income", m_PlatData.CurrPlatData.Income, m_PlatData.LastPlatData.Income);
        SetOneData(obj, "Player", m_PlatData.CurrPlatData.Player, m_PlatData.LastPlatData.Player);
        SetOneData(obj, "Bug", m_PlatData.CurrPlatData.Bug, m_PlatData.LastPlatData.Bug);
    }

    public void SetOneData(GameObject obj, string m_ChildPath, float m_Data, float m_LastData)
    {
        // The current value is formatted through UIManager.dataNormali with argument 1.
        obj.transform.Find(m_ChildPath + "/Num").GetComponent<Text>().text = UIManager.instance.dataNormali(m_Data, 1);
        // A value equal to the last one counts as up. The down arrow is shown with a y scale of
        // -1, which flips the image vertically.
        if (m_Data >= m_LastData)
        {
            obj.transform.Find(m_ChildPath + "/Up").GetComponent<RectTransform>().localScale = new Vector2(1, 1);
            obj.transform.Find(m_ChildPath + "/Down").GetComponent<RectTransform>().localScale = new Vector2(0, 0);
        }
        else
        {
            obj.transform.Find(m_ChildPath + "/Up").GetComponent<RectTransform>().localScale = new Vector2(0, 0);
            obj.transform.Find(m_ChildPath + "/Down").GetComponent<RectTransform>().localScale = new Vector2(1, -1);
        }
    }

    public void SetButtonState(GameObject obj, int m_ButtonNum, bool m_ButtonState)
    {
        Sprite m_sptSPrite;
        // Loaded by Resources path on every call. The pressed sprite is used when the flag is
        // true.
        if (m_ButtonState)
            m_sptSPrite = Resources.Load("NewUI/Button_Down", typeof(Sprite)) as Sprite;
        else
            m_sptSPrite = Resources.Load("NewUI/Button", typeof(Sprite)) as Sprite;

        obj.transform.Find("Button" + m_ButtonNum + "/Image").GetComponent<Image>().sprite = m_sptSPrite;
    }

    public void AddButtonLis(GameObject obj, int m_ButtonNum, UnityAction<GameObject, m_PlatData> m_callback, m_PlatData m_PlatData)
    {
        // The lambda captures obj and a copy of the struct taken at panel creation. The handlers
        // therefore look the row up again by name rather than trusting that copy.
        obj.transform.Find("Button" + m_ButtonNum + "/Image").GetComponent<Button>().onClick.AddListener(() =>
        {
            UIManager.instance.PlayOnButtonAudio();
            m_callback(obj, m_PlatData);
        });
    }

    /// <summary>
    /// Builds self figures from the model's helper methods. Player feeds GetSelfIncome, and Morale
    /// and Reward start at 0.
    /// </summary>
    public QuestionModel.SelfSaveData InitSelfData()
    {
        QuestionModel.SelfSaveData m_Data = new QuestionModel.SelfSaveData();
        m_Data.PersonCost = QuestionModel.currentData[8];
        m_Data.Player = QuestionModel.instance.GetSelfPlayer();
        m_Data.Income = QuestionModel.instance.GetSelfIncome(m_Data.Player);
        m_Data.Bug = QuestionModel.instance.GetSelfBug();
        m_Data.Morale = 0;
        m_Data.Reward = 0;
        return m_Data;
    }

    #region 自研分析报告面板相关
    /// <summary>
    /// Self counterpart of m_PlatData, with the same Last, Save and Curr roles.
    /// </summary>
    public struct m_SelfData
    {
        public QuestionModel.SelfSaveData LastSelfData;
        public QuestionModel.SelfSaveData SaveSelfData;
        public QuestionModel.SelfSaveData CurrSelfData;
        public ChangeData Button1ChangeData;
        public ChangeData Button2ChangeData;
    }

    public void InstSelfPlane(m_SelfData m_SelfData)
    {
        GameObject m_Plane = Instantiate(SelfDataPre, new Vector2(0, 0), Quaternion.identity);
        m_Plane.transform.SetParent(GameObject.Find("Canvas/Gen/PlatReportPanel/back/RankPanel/mask/PlatPanel").transform, false);
        m_Plane.name = "SelfPanel";
        //设置到最上层
        m_Plane.transform.SetAsLastSibling();

        // An empty placeholder that only satisfies the AddButtonLis signature. The self handlers
        // read the SelfData field instead.
        m_PlatData m_PlatData = new m_PlatData();

        SetSelfData(m_Plane, m_SelfData);
        SetButtonState(m_Plane, 1, m_SelfData.CurrSelfData.isSolveBug);
        AddButtonLis(m_Plane, 1, OnSelfSolve, m_PlatData);
        SetButtonState(m_Plane, 2, m_SelfData.CurrSelfData.isReward);
        AddButtonLis(m_Plane, 2, OnReward, m_PlatData);

        // Self panels have two morale badges, and the handlers use slot 1 for a rise and slot 2
        // for a fall. Both start hidden.
        SetMorale(m_Plane, 1, 0);
        SetMorale(m_Plane, 2, 0);
    }

    //设置自研数据
    public void SetSelfData(GameObject obj, m_SelfData m_SelfData)
    {
        // Player is not shown on the self panel. Only cost, income, reward and bug rows are
        // filled.
        obj.transform.Find("CompanyName").GetComponent<Text>().text = QuestionModel.instance.companyName;
        SetOneData(obj, "PersonCost", m_SelfData.CurrSelfData.PersonCost, m_SelfData.LastSelfData.PersonCost);
        SetOneData(obj, "Income", m_SelfData.CurrSelfData.Income, m_SelfData.LastSelfData.Income);
        SetOneData(obj, "Reward", m_SelfData.CurrSelfData.Reward, m_SelfData.LastSelfData.Reward);
        SetOneData(obj, "Bug", m_SelfData.CurrSelfData.Bug, m_SelfData.LastSelfData.Bug);
    }

    /// <summary>
    /// A positive value shows the badge with its up arrow, a negative value shows it with a flipped
    /// down arrow, and zero hides the whole badge.
    /// </summary>
    public void SetMorale(GameObject obj, int m_MoraleNum, float m_Morale)
    {
        if (m_Morale > 0)
        {
            obj.transform.Find("Morale" + m_MoraleNum).GetComponent<RectTransform>().localScale = new Vector2(1, 1);
            obj.transform.Find("Morale" + m_MoraleNum + "/Up").GetComponent<RectTransform>().localScale = new Vector2(1, 1);
            obj.transform.Find("Morale" + m_MoraleNum + "/Down").GetComponent<RectTransform>().localScale = new Vector2(0, 0);
        }
        else if (m_Morale < 0)
        {
            obj.transform.Find("Morale" + m_MoraleNum).GetComponent<RectTransform>().localScale = new Vector2(1, 1);
            obj.transform.Find("Morale" + m_MoraleNum + "/Up").GetComponent<RectTransform>().localScale = new Vector2(0, 0);
            obj.transform.Find("Morale" + m_MoraleNum + "/Down").GetComponent<RectTransform>().localScale = new Vector2(1, -1);
        }
        else
        {
            obj.transform.Find("Morale" + m_MoraleNum).GetComponent<RectTransform>().localScale = new Vector2(0, 0);
        }
    }
    #endregion

    #region 面板按键调用方法
    public void OnPlatSolve(GameObject obj, m_PlatData m_PlatData)
    {
        // Find returns a copy of the struct, so every edit below happens on that copy and is
        // written back at the end.
        m_PlatData m_PlatDataClone = PlatDataList.Find((m_PlatData a) =>
        {
            return a.CurrPlatData.PlatName == m_PlatData.CurrPlatData.PlatName;
        });

        if (m_PlatDataClone.Button1ChangeData.Bug == 0)
        {
            // Removes up to 10 bugs. For 13 bugs the delta is -10; for 4 bugs it is -4. When the
            // current count is 0 the delta stays 0, so this block runs again on every press.
            m_PlatDataClone.Button1ChangeData.Bug = m_PlatDataClone.CurrPlatData.Bug >= 10 ? -10 : -m_PlatDataClone.CurrPlatData.Bug;
            // Restores players in proportion to the bugs removed, capped at 50000. For example,
            // -10 bugs on 300000 players gives 300000 × 0.1 = 30000, and morale changes by -20.
            m_PlatDataClone.Button1ChangeData.Player = m_PlatDataClone.CurrPlatData.Player * (m_PlatDataClone.Button1ChangeData.Bug / -100) < 50000 ? m_PlatDataClone.CurrPlatData.Player * (m_PlatDataClone.Button1ChangeData.Bug / -100) : 50000;
            m_PlatDataClone.Button1ChangeData.Morale = m_PlatDataClone.Button1ChangeData.Bug * 2;
        }

        // A true flag means the fix is already applied, so the stored deltas are subtracted to
        // undo it. The flag is flipped after the display is updated.
        if (m_PlatDataClone.CurrPlatData.isSolveBug)
        {
            m_PlatDataClone.CurrPlatData.Bug -= m_PlatDataClone.Button1ChangeData.Bug;
            m_PlatDataClone.CurrPlatData.Player -= m_PlatDataClone.Button1ChangeData.Player;
            m_PlatDataClone.CurrPlatData.Morale -= m_PlatDataClone.Button1ChangeData.Morale;
        }
        else
        {
            m_PlatDataClone.CurrPlatData.Bug += m_PlatDataClone.Button1ChangeData.Bug;
            m_PlatDataClone.CurrPlatData.Player += m_PlatDataClone.Button1ChangeData.Player;
            m_PlatDataClone.CurrPlatData.Morale += m_PlatDataClone.Button1ChangeData.Morale;
        }

        SetOneData(obj, "Player", m_PlatDataClone.CurrPlatData.Player, m_PlatDataClone.LastPlatData.Player);
        SetOneData(obj, "Bug", m_PlatDataClone.CurrPlatData.Bug, m_PlatDataClone.LastPlatData.Bug);
        SetMorale(obj, 1, m_PlatDataClone.CurrPlatData.Morale);

        m_PlatDataClone.CurrPlatData.isSolveBug = !m_PlatDataClone.CurrPlatData.isSolveBug;
        SetButtonState(obj, 1, m_PlatDataClone.CurrPlatData.isSolveBug);
        // Writes the edited copy back into every entry with the same name. Without this step the
        // change would be lost on the next press and at settlement.
        for (int i = 0; i < PlatDataList.Count; i++)
        {
            if (PlatDataList[i].CurrPlatData.PlatName == m_PlatDataClone.CurrPlatData.PlatName)
            {
                PlatDataList[i] = m_PlatDataClone;
            }
        }
    }

    public void OnSelfSolve(GameObject obj, m_PlatData m_PlatData)
    {
        // SelfData is a field, so these member writes change the stored struct directly and need
        // no write back.
        if (SelfData.Button1ChangeData.Bug == 0)
        {
            SelfData.Button1ChangeData.Bug = SelfData.CurrSelfData.Bug >= 10 ? -10 : -SelfData.CurrSelfData.Bug;
            SelfData.Button1ChangeData.Morale = SelfData.Button1ChangeData.Bug * 2;
            // Each bug removed adds 5000 to PersonCost. For example, -10 bugs adds 50000 and
            // changes morale by -20.
            SelfData.Button1ChangeData.Income = -SelfData.Button1ChangeData.Bug * 5000;
        }

        if (SelfData.CurrSelfData.isSolveBug)
        {
            SelfData.CurrSelfData.Bug -= SelfData.Button1ChangeData.Bug;
            SelfData.CurrSelfData.PersonCost -= SelfData.Button1ChangeData.Income;
            SelfData.CurrSelfData.Morale -= SelfData.Button1ChangeData.Morale;
        }
        else
        {
            SelfData.CurrSelfData.Bug += SelfData.Button1ChangeData.Bug;
            SelfData.CurrSelfData.PersonCost += SelfData.Button1ChangeData.Income;
            SelfData.CurrSelfData.Morale += SelfData.Button1ChangeData.Morale;
        }
        SetOneData(obj, "PersonCost", SelfData.CurrSelfData.PersonCost, SelfData.LastSelfData.PersonCost);
        SetOneData(obj, "Bug", SelfData.CurrSelfData.Bug, SelfData.LastSelfData.Bug);

        // Morale is split across the two badges by sign, and the other badge is hidden.
        if (SelfData.CurrSelfData.Morale > 0)
        {
            SetMorale(obj, 1, SelfData.CurrSelfData.Morale);
            SetMorale(obj, 2, 0);
        }
        else if (SelfData.CurrSelfData.Morale < 0)
        {
            SetMorale(obj, 1, 0);
            SetMorale(obj, 2, SelfData.CurrSelfData.Morale);
        }
        else
        {
            SetMorale(obj, 1, 0);
            SetMorale(obj, 2, 0);
        }

        SelfData.CurrSelfData.isSolveBug = !SelfData.CurrSelfData.isSolveBug;
        SetButtonState(obj, 1, SelfData.CurrSelfData.isSolveBug);
    }

    public void OnReward(GameObject obj, m_PlatData m_PlatData)
    {
        // Works on a local copy and assigns it back to SelfData at the end. The assignment is
        // required for the edits to persist.
        m_SelfData m_SelfData = SelfData;
        if (m_SelfData.Button2ChangeData.Player == 0)
        {
            m_SelfData.Button2ChangeData.Morale = 20;
            // Button2ChangeData.Player holds the reward amount, half of the saved PersonCost. For
            // example, 60000 gives a reward of 30000 and +20 morale. If the saved cost is 0, this
            // block repeats on each press.
            m_SelfData.Button2ChangeData.Player = m_SelfData.SaveSelfData.PersonCost * 0.5f;
        }

        if (m_SelfData.CurrSelfData.isReward)
        {
            Debug.Log(m_SelfData.CurrSelfData.isReward);
            m_SelfData.CurrSelfData.Reward -= m_SelfData.Button2ChangeData.Player;
            m_SelfData.CurrSelfData.Morale -= m_SelfData.Button2ChangeData.Morale;
        }
        else
        {
            Debug.Log(m_SelfData.CurrSelfData.isReward);
            m_SelfData.CurrSelfData.Reward += m_SelfData.Button2ChangeData.Player;
            m_SelfData.CurrSelfData.Morale += m_SelfData.Button2ChangeData.Morale;
        }
        SetOneData(obj, "Reward", m_SelfData.CurrSelfData.Reward, m_SelfData.LastSelfData.Reward);
        if (m_SelfData.CurrSelfData.Morale > 0)
        {
            SetMorale(obj, 1, m_SelfData.CurrSelfData.Morale);
            SetMorale(obj, 2, 0);
        }
        else if (m_SelfData.CurrSelfData.Morale < 0)
        {
            SetMorale(obj, 1, 0);
            SetMorale(obj, 2, m_SelfData.CurrSelfData.Morale);
        }
        else
        {
            SetMorale(obj, 1, 0);
            SetMorale(obj, 2, 0);
        }

        m_SelfData.CurrSelfData.isReward = !m_SelfData.CurrSelfData.isReward;
        SetButtonState(obj, 2, m_SelfData.CurrSelfData.isReward);

        SelfData = m_SelfData;
    }

    public void OnAdvert(GameObject obj, m_PlatData m_PlatData)
    {
        m_PlatData m_PlatDataClone = PlatDataList.Find((m_PlatData a) =>
        {
            return a.CurrPlatData.PlatName == m_PlatData.CurrPlatData.PlatName;
        });
        // The advert deltas are fixed: -300000 income, +2 bugs and +40000 players. Player being 0
        // marks them as not yet set.
        if (m_PlatDataClone.Button2ChangeData.Player == 0)
        {
            m_PlatDataClone.Button2ChangeData.Income = -300000;
            m_PlatDataClone.Button2ChangeData.Bug = 2;
            m_PlatDataClone.Button2ChangeData.Player = 40000;
        }

        if (m_PlatDataClone.CurrPlatData.isAdvert)
        {
            Debug.Log(m_PlatDataClone.CurrPlatData.isAdvert);
            m_PlatDataClone.CurrPlatData.Income -= m_PlatDataClone.Button2ChangeData.Income;
            m_PlatDataClone.CurrPlatData.Bug -= m_PlatDataClone.Button2ChangeData.Bug;
            m_PlatDataClone.CurrPlatData.Player -= m_PlatDataClone.Button2ChangeData.Player;
        }
        else
        {
            Debug.Log(m_PlatDataClone.CurrPlatData.isAdvert);
            m_PlatDataClone.CurrPlatData.Income += m_PlatDataClone.Button2ChangeData.Income;
            m_PlatDataClone.CurrPlatData.Bug += m_PlatDataClone.Button2ChangeData.Bug;
            m_PlatDataClone.CurrPlatData.Player += m_PlatDataClone.Button2ChangeData.Player;
        }

        SetOneData(obj, "Income", m_PlatDataClone.CurrPlatData.Income, m_PlatDataClone.LastPlatData.Income);
        SetOneData(obj, "Player", m_PlatDataClone.CurrPlatData.Player, m_PlatDataClone.LastPlatData.Player);
        SetOneData(obj, "Bug", m_PlatDataClone.CurrPlatData.Bug, m_PlatDataClone.LastPlatData.Bug);
        // The advert leaves morale unchanged, but the badge is redrawn from the current value.
        SetMorale(obj, 1, m_PlatDataClone.CurrPlatData.Morale);

        m_PlatDataClone.CurrPlatData.isAdvert = !m_PlatDataClone.CurrPlatData.isAdvert;
        SetButtonState(obj, 2, m_PlatDataClone.CurrPlatData.isAdvert);

        // Same write back by name as in OnPlatSolve, needed because m_PlatDataClone is a copy.
        for (int i = 0; i < PlatDataList.Count; i++)
        {
            if (PlatDataList[i].CurrPlatData.PlatName == m_PlatDataClone.CurrPlatData.PlatName)
            {
                PlatDataList[i] = m_PlatDataClone;
            }
        }
    }
    #endregion

    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        // Settlement happens before the exit animation plays.
        balancePlatReport();
        GetComponent<Animation>().Play("UIOutAnim");
    }

    // 对整个平台分析报告进行数据结算
    public void balancePlatReport()
    {
        // Each platform passes both its edited and its saved state, so ChangePlatData receives the
        // two together.
        foreach (m_PlatData m_PlatData in PlatDataList)
        {
            QuestionModel.instance.ChangePlatData(m_PlatData.CurrPlatData.PlatName, m_PlatData.CurrPlatData, m_PlatData.SavePlatData);
        }

        //结算自研数据
        QuestionModel.instance.changeOneData("self", -SelfData.CurrSelfData.PersonCost, 1, false);
        // Slot 1 receives income as a positive value, while cost and reward are passed negated.
        QuestionModel.instance.changeOneData("self", SelfData.CurrSelfData.Income, 1, false);
        QuestionModel.instance.changeOneData("self", -SelfData.CurrSelfData.Reward, 1, false);
        // Only the change in bugs against the saved count is sent, along with the morale total in
        // slot 3.
        QuestionModel.instance.changeOneData("self", SelfData.CurrSelfData.Bug - SelfData.SaveSelfData.Bug, 2, false);
        QuestionModel.instance.changeOneData("self", SelfData.CurrSelfData.Morale, 3, false);
        // The settled figures become the arrow baseline for the next self report.
        QuestionModel.instance.LastSelfData = SelfData.CurrSelfData;
    }

    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(currGameState);
        // Passes on the time values stored by EnterAnim before the panel object is destroyed.
        UIManager.instance.showReport(yearCurr, monthCurr, weekCurr, weekPass);
        Destroy(gameObject);
    }
}
