/*
 * Runs the end-of-game summary panel. EnterAnim registers the OverUI game state and calls
 * InitData. InitData fills in company and top-game text, places up to three top-game labels hidden
 * over an assets histogram, records the run in BossModel's history, marks the game over and saves.
 * Update then grows one histogram bar every 0.1 seconds, reveals each label when the bar under it
 * is drawn, and stops the panel's audio once the last bar is done. OutAnim only plays the exit
 * animation, and DestroyThis removes the state and returns to the start screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class OverUIControl : MonoBehaviour
{
    GameManage.GameState currGameState = GameManage.GameState.OverUI;
    /// <summary>
    /// index is the next bar to draw. gameTime and lastTime keep bars at least 0.1 s apart.
    /// </summary>
    int index = 0;
    float gameTime = 0;
    float lastTime = 0;
    /// <summary>
    /// Histogram scale: bar height is assets / CompanyAssMax * 250.
    /// </summary>
    float CompanyAssMax = 0;

    /// <summary>
    /// Bar index at which each label appears. 10000 means already shown, because bar indices stay
    /// below 120.
    /// </summary>
    int[] TextTime=new int[3];
    /// <summary>
    /// Position in TextTime of the label with the smallest pending bar index.
    /// </summary>
    int TextTimeIndex = 0;
    int TimeIndexMax = 0;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Fills QuestionModel with rising sample assets ((i+1) * 100,000 per entry), company figures
    /// and four sample games for the summary.
    /// </summary>
    void InitTestData()
    {
        GameManage.instance.WorldTime = 960;
        for (int i = 0; i < QuestionModel.instance.CompanyAssHis.Length; i++)
        {
            QuestionModel.instance.CompanyAssHis[i] = (i + 1) * 100000;
        }

        QuestionModel.instance.CompanyAssetsMax = 12100000;
        QuestionModel.instance.companyName = "TTT";
        QuestionModel.instance.CompanyRankMax = 3;

        QuestionModel.GameHisSt myGameHis = new QuestionModel.GameHisSt();
        myGameHis.GameName = "超级游戏3";
        myGameHis.gameType = QuestionModel.GameType.RPG;

        myGameHis.yearStart = 2025;
        myGameHis.monthStart = 5;
        myGameHis.yearEnd = 2027;
        myGameHis.monthEnd = 5;

        myGameHis.Rank = 40;
        myGameHis.PlayerSum = 3230000;
        myGameHis.Profit = 520400000;

        QuestionModel.instance.GameHisList.Add(myGameHis);

        myGameHis.GameName = "超级游戏1";
        myGameHis.gameType = QuestionModel.GameType.SIM;
        myGameHis.yearStart = 2015;
        myGameHis.monthStart = 10;
        myGameHis.yearEnd = 2017;
        myGameHis.monthEnd = 10;

        myGameHis.Rank = 30;
        myGameHis.PlayerSum = 5530000;
        myGameHis.Profit = 745400000;

        QuestionModel.instance.GameHisList.Add(myGameHis);

        myGameHis.GameName = "超级游戏2";
        myGameHis.gameType = QuestionModel.GameType.SLG;

        myGameHis.yearStart = 2018;
        myGameHis.monthStart = 8;
        myGameHis.yearEnd = 2020;
        myGameHis.monthEnd = 8;

        myGameHis.Rank = 50;
        myGameHis.PlayerSum = 1230000;
        myGameHis.Profit = 242400000;


        QuestionModel.instance.GameHisList.Add(myGameHis);

        myGameHis.GameName = "超级游戏4";
        myGameHis.gameType = QuestionModel.GameType.MOBA;

        myGameHis.yearStart = 2028;
        myGameHis.monthStart = 2;
        myGameHis.yearEnd = 2030;
        myGameHis.monthEnd = 2;

        myGameHis.Rank = 10;
        myGameHis.PlayerSum = 21230000;
        myGameHis.Profit = 3242400000;

        QuestionModel.instance.GameHisList.Add(myGameHis);
    }


    // Update is called once per frame
    void Update()
    {

        gameTime += Time.deltaTime;
        // The bar limit is the elapsed share of WorldTimeDura times 120, also capped at 120. For
        // example, WorldTime at half of WorldTimeDura draws 60 bars over about 6 seconds. At most
        // one bar is added per frame.
        if (gameTime - lastTime > 0.1f && index < Mathf.FloorToInt(GameManage.instance.WorldTime / GameManage.instance.WorldTimeDura * 120) && index < 120)
        {
            transform.Find(string.Format("back/histogramPanel/histograms/dauPanel ({0})/dau", index)).GetComponent<RectTransform>().sizeDelta = new Vector2(2, QuestionModel.instance.CompanyAssHis[index] / CompanyAssMax * 250);
            // Reveal the pending label once its bar is drawn, then set its entry to 10000 so
            // GetMinTextTime moves on to the next one.
            if (index >= TextTime[TextTimeIndex])
            {
                transform.Find("back/histogramPanel/Text" + (TextTimeIndex+1).ToString()).GetComponent<RectTransform>().localScale=Vector2.one;
                TextTime[TextTimeIndex] = 10000;
                TextTimeIndex = GetMinTextTime();
            }

            index++;
            lastTime = gameTime;
        }


        // Stop the drawing sound once the bar count reaches this run's limit.
        if (index >= Mathf.FloorToInt(GameManage.instance.WorldTime / GameManage.instance.WorldTimeDura * 120))
        {
            transform.Find("back/histogramPanel").GetComponent<AudioSource>().Stop();
        }
    }

    public void EnterAnim()
    {
        GameManage.instance.AddGameState(currGameState);
        InitData();
        GetComponent<Animation>().Play("UIEnterAnim");

        // Audio plays only when sound is enabled.
        if (SoundContrl.instance.GetSoundState())
        {
            transform.Find("back/histogramPanel").GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Sets up the texts and label positions and resets the bar counters. It also adds a history
    /// entry, sets isGameOver, saves and reports income.
    /// </summary>
    public void InitData()
    {
        // A floor of 10,000,000 keeps bars for small companies short. For example, max assets of
        // 2,000,000 give bars of at most 50 px.
        CompanyAssMax = QuestionModel.instance.CompanyAssetsMax > 10000000 ? QuestionModel.instance.CompanyAssetsMax : 10000000;
        TimeIndexMax = Mathf.FloorToInt(GameManage.instance.WorldTime / 6) < Mathf.FloorToInt(GameManage.instance.WorldTimeDura / 6) ? Mathf.FloorToInt(GameManage.instance.WorldTime / 6) : Mathf.FloorToInt(GameManage.instance.WorldTimeDura / 6);
        transform.Find("back/TitleTxt").GetComponent<Text>().text = QuestionModel.instance.companyName;
        float myCompanyRankMax = QuestionModel.instance.CompanyRankMax;
        // A stored maximum rank of 0 is replaced by a rank counted from the company name and
        // currentData[1].
        if (myCompanyRankMax == 0)
        {
            myCompanyRankMax = GameManage.instance.CountCompanyRank(QuestionModel.instance.companyName, QuestionModel.currentData[1]);
        }
        // The rank is shown plus one, e.g. 0 is shown as 1.
        transform.Find("back/Info/Rank/num").GetComponent<Text>().text = (myCompanyRankMax + 1).ToString("f0");
        transform.Find("back/Info/Assest/num").GetComponent<Text>().text = UIManager.instance.dataNormali(QuestionModel.instance.CompanyAssetsMax, 1);
        List<QuestionModel.GameHisSt> myTGameList = QuestionModel.instance.GetTopThreeGame();
        for (int i = 0; i < myTGameList.Count; i++)
        {
            // Unranked games get year 10000, which SetGameName clamps to bar 119, and an empty
            // name.
            if (myTGameList[i].Rank != -1)
            {
                TextTime[i] = SetGameName(transform.Find("back/histogramPanel/Text" + (i+1).ToString()).gameObject, myTGameList[i].GameName, myTGameList[i].yearStart, myTGameList[i].monthStart);
            }
            else
            {
                TextTime[i] = SetGameName(transform.Find("back/histogramPanel/Text" + (i+1).ToString()).gameObject, "", 10000, 12);
            }
        }
        // Pick the label whose bar comes first.
        TextTimeIndex = GetMinTextTime();
        string TimeStr = "";
        QuestionModel.GameHisSt myTopGame = QuestionModel.instance.GetTopGame();
        // Without a ranked top game, the game block is scaled to zero and TimeStr stays empty for
        // the history entry.
        if (myTopGame.Rank != -1)
        {
            transform.Find("back/Info/Game/GameName").GetComponent<Text>().text = myTopGame.GameName;
            transform.Find("back/Info/Game/GameType").GetComponent<Text>().text = QuestionModel.instance.GetGameTypeText(myTopGame.gameType);
            TimeStr = string.Format("{0}年{1}月 - {2}年{3}月", myTopGame.yearStart, myTopGame.monthStart, myTopGame.yearEnd, myTopGame.monthEnd);
            transform.Find("back/Info/Game/Time").GetComponent<Text>().text = TimeStr;
            transform.Find("back/Info/Game/Rank/num").GetComponent<Text>().text = myTopGame.Rank.ToString();
            transform.Find("back/Info/Game/Player/num").GetComponent<Text>().text = UIManager.instance.dataNormali(myTopGame.PlayerSum, 1);
            transform.Find("back/Info/Game/Profit/num").GetComponent<Text>().text = UIManager.instance.dataNormali(myTopGame.Profit, 1);
            transform.Find("back/Info/Game").GetComponent<RectTransform>().localScale = Vector2.one;
        }
        else
        {
            transform.Find("back/Info/Game").GetComponent<RectTransform>().localScale = Vector2.zero;
        }

        // Counters reset so Update draws again from bar 0.
        index = 0;
        gameTime = 0;
        lastTime = 0;

        // The rank is stored plus one, matching the displayed value.
        BossModel.instance.AddHistory(TimeStr, myTopGame.GameName, myTopGame.gameType, QuestionModel.instance.companyName, myCompanyRankMax + 1, myTopGame.PlayerSum, myTopGame.Rank, myTopGame.Profit);

        // Set before SaveData is called. OriginUIControl's new and continue handlers check a flag
        // of this name to reset instead of resume.
        GameManage.instance.isGameOver = true;
        SaveDataModel.SaveData();
        Debug.Log("BossModel.His count = " + BossModel.instance.HistoryList.Count);

        YMEvent.instance.SetYMEventValue(YMEvent.YMEventID.Over_Income, "Income", Mathf.FloorToInt(QuestionModel.currentData[1]));

    }

    /// <summary>
    /// Returns the position of the smallest TextTime value below 10000, the first one on ties. If
    /// every value is 10000 it returns 0, whose value Update's index never reaches.
    /// </summary>
    public int GetMinTextTime()
    {
        int index = 0;
        int min = 10000;
        for (int i = 0; i < TextTime.Length; i++)
        {
            if (min>TextTime[i])
            {
                min = TextTime[i];
                index = i;
            }
        }
        return index;
    }

    /// <summary>
    /// Sets the label text and parks it, hidden, above the bar for the game's start month. It
    /// returns that bar index for TextTime.
    /// </summary>
    public int SetGameName(GameObject m_obj, string m_GameName, float m_yearS, float m_monthS)
    {
        m_obj.GetComponent<Text>().text = "《" + m_GameName + "》";
        // Months since GameYearStart, times 4, minus 1, divided by the time per bar. For example,
        // January of GameYearStart gives -1 over the step, which floors to a negative number and
        // is clamped to 0.
        int myPysIndex = Mathf.FloorToInt((((m_yearS - GameManage.instance.GameYearStart) * 12 + (m_monthS - 1)) * 4 - 1) / (GameManage.instance.WorldTimeDura / 120));
        myPysIndex = myPysIndex > 119 ? 119 : myPysIndex;
        myPysIndex = myPysIndex < 0 ? 0 : myPysIndex;
        // x runs from -141.5 at bar 0 to about 331.5 at bar 119, 3.975 units per bar.
        float myX = 3.975f * myPysIndex - 229.5f + 88;
        float myCompanyAssets;
        if (myPysIndex > GameManage.instance.WorldTimeDura)
        {
            myCompanyAssets = 0;
        }
        else
        {
            myCompanyAssets = QuestionModel.instance.CompanyAssHis[myPysIndex];
        }
        float myHisHeight = myCompanyAssets / CompanyAssMax * 250;
        // Label y follows the bar height scaled by 1.05, offset by -123.
        float myY = 1.05f * myHisHeight - 136 + 13;
        m_obj.GetComponent<RectTransform>().localPosition = new Vector2(myX, myY);
        // Hidden until Update reveals it.
        m_obj.GetComponent<RectTransform>().localScale = Vector2.zero;

        return myPysIndex;
    }


    /// <summary>
    /// Only plays the exit animation. Destruction is left to DestroyThis.
    /// </summary>
    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }

    /// <summary>
    /// Undoes the state registration made in EnterAnim, switches back to the origin state and
    /// destroys the panel.
    /// </summary>
    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(currGameState);
        GameManage.instance.ChangeToOriginState();
        Destroy(gameObject);
    }
}
