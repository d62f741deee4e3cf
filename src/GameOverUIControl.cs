/*
 * Shows the end-of-project results panel and animates its histogram. initUI fills in the game's
 * name, type, date span, rank, dauSum, profit, week count and LongProfit, and shows a record badge
 * beside each figure that beats the stored best. It then hands the run to BossModel and
 * QuestionModel, picks a hint, and starts the enter animation and sound. Update then grows the
 * dauEveryWeek histogram at most one bar per frame, one every 0.1 s, using the max and index
 * values that initUI sets. OnRestartButton passes LongProfit to GameManage and destroys the panel,
 * and AddGameDiff and DecGameDiff move the shared difficulty by 0.1 within its bounds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverUIControl : MonoBehaviour
{
    /// <summary>
    /// Model references found by scene object name; Start and initUI both fill them.
    /// </summary>
    private GameManage gameM=null;
    private QuestionModel questionM=null;
    private UIManager uiM=null;
    private BossModel BossM;
    /// <summary>
    /// Copied from GameProfit in initUI; initTips reads it to choose hints.
    /// </summary>
    private float Profit=0;
    private float LongProfit = 0;
    /// <summary>
    /// Next histogram bar Update draws. initUI starts it at the first week whose dauEveryWeek entry
    /// is nonzero, and initTips also reads it as that week number.
    /// </summary>
    private int index=0;
    /// <summary>
    /// gameTime collects frame time; a new bar is drawn only once it is more than 0.1 s past
    /// lastTime, the time of the previous bar.
    /// </summary>
    private float gameTime=0;
    private float lastTime=0;
    /// <summary>
    /// Histogram scale: a week whose dauEveryWeek value equals max gets a bar 250 units tall.
    /// </summary>
    private float max = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Resolves the models on the first frame, for the case where Update needs them before
        // initUI has run.
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();        
    }

    // Update is called once per frame
    void Update()
    {
        gameTime += Time.deltaTime;
        // Bars are revealed only up to the share of gameDura already played, capped at the 104 bar
        // objects. With weekCurr 26 and gameDura 52, the limit is FloorToInt(0.5 * 104) = 52 bars.
        if (gameTime - lastTime > 0.1f && index < Mathf.FloorToInt(gameM.weekCurr / QuestionModel.instance.gameDura * 104) && index< 104)
        {
            // The bar is 2 wide and scaled against max: 500000 with max 1000000 gives 0.5 * 250 =
            // 125.
            transform.Find("blackPanel/histogramPanel/histograms/dauPanel ("+index+")/dau").GetComponent<RectTransform>().sizeDelta = new Vector2(2, questionM.dauEveryWeek[index] / max * 250);
            index++;
            lastTime = gameTime;
        }

        // Checked on every frame, so the histogram sound is stopped as soon as no further bar may
        // be drawn.
        if (index >= 104 || index >= Mathf.FloorToInt(gameM.weekCurr / QuestionModel.instance.gameDura * 104))
        {
            transform.Find("blackPanel/histogramPanel").GetComponent<AudioSource>().Stop();
        }
    }
    //GameOverUI初始化
    public void initUI(bool m_NeedLongP)
    {
        // Repeats Start's lookups so the fields are set even when initUI runs before Start has.
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        // Adds the Gameover state; OnRestartButton removes it again.
        gameM.AddGameState(GameManage.GameState.Gameover);
        transform.Find("blackPanel/gameOver").GetComponent<Text>().text = "《" + questionM.gameName+ "》";

        //游戏类型
        transform.Find("blackPanel/gameOver/GameType").GetComponent<Text>().text = questionM.GetGameTypeText(questionM.gameType);

        // Start and current year and month, each printed with no decimals and joined by the year
        // and month characters and a dash.
        string time = gameM.yearStart.ToString("f0") + "年" + gameM.monthStart.ToString("f0") + "月" + " - " + gameM.yearCurr.ToString("f0") + "年" + gameM.monthCurr.ToString("f0") + "月";
        transform.Find("blackPanel/gameOver/time").GetComponent<Text>().text = time;

        //排名
        float Rank = questionM.countRank(questionM.rankMax);
        // Rank keeps the same countRank value for the history entry written by AddGameHis further
        // down.
        transform.Find("blackPanel/gameOver/Rank/num").GetComponent<Text>().text = questionM.countRank(questionM.rankMax).ToString("f0");
        //游戏人数
        transform.Find("blackPanel/gameOver/DAUSum/num").GetComponent<Text>().text = uiM.dataNormali(questionM.dauSum,1);
        //游戏收入
        Profit = questionM.GameProfit;
        transform.Find("blackPanel/gameOver/Profit/num").GetComponent<Text>().text = uiM.dataNormali(questionM.GameProfit,1);

        // The week figure comes from GameWeek, while the week record check and RecordAtProjectOver
        // use gameM.weekCurr.
        transform.Find("blackPanel/gameOver/week/num").GetComponent<Text>().text = QuestionModel.instance.GameWeek.ToString("f0") + "周";
        
        //长久收入
        float m_popMax = 0;
        // Scans dauEveryWeek from the end to find the last week with a value above zero. If every
        // week is zero, m_popMax stays 0 and m_popIndex stays 0.
        int m_popIndex = 0;
        for (int i = questionM.dauEveryWeek.Length-1; i >= 0; i--)
        {
            if (questionM.dauEveryWeek[i] > 0)
            {
                m_popMax = questionM.dauEveryWeek[i];
                m_popIndex = i;
                break;
            }
        }
        // LongProfit is granted when dauEveryWeek was still nonzero in its last slot, or when the
        // caller forces it with m_NeedLongP. The bitwise | evaluates both sides, and the result is
        // the same as an "or".
        if (m_popIndex >= questionM.dauEveryWeek.Length - 1 | m_NeedLongP)
        {
            // Worked example: a last weekly value of 10000, ARPUStand 0.5 and GameMaxYear 2 give
            // 10000 * 0.5 * 48 * 2 / 2 = 240000. Earning it lowers the difficulty.
            LongProfit = m_popMax * QuestionModel.instance.ARPUStand * 12 * 4 * QuestionModel.GameMaxYear/2;
            transform.Find("blackPanel/gameOver/LongProfit/num").GetComponent<Text>().text = uiM.dataNormali(LongProfit,1);
            DecGameDiff();
        }
        else
        {
            // With no LongProfit, its label is blanked and its row shrunk to zero size, and the
            // difficulty is raised instead.
            LongProfit = 0;
            transform.Find("blackPanel/gameOver/LongProfit/num").GetComponent<Text>().text = "";
            transform.Find("blackPanel/gameOver/LongProfit").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
            AddGameDiff();
        }
        // Stores the chosen LongProfit, including 0, on the shared model.
        QuestionModel.instance.LongProfit = LongProfit;
        // A smaller countRank counts as better here. All five badges are decided before
        // RecordAtProjectOver receives this run's figures, so they compare against the BossM
        // values as they stood before this run.
        if (questionM.countRank(questionM.rankMax) < questionM.countRank(BossM.HisMaxRank))
        {
            // Badges are shown by giving them a 60x48 size and hidden by giving them zero size,
            // not by deactivating them.
            transform.Find("blackPanel/gameOver/Rank/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(60,48);
        }
        else
        {
            transform.Find("blackPanel/gameOver/Rank/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(0 ,0);
        }
        if (questionM.dauSum > BossM.HisMaxDauSum)
        {
            transform.Find("blackPanel/gameOver/DAUSum/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(60, 48);
        }
        else
        {
            transform.Find("blackPanel/gameOver/DAUSum/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        }
        if (gameM.weekCurr > BossM.HisMaxWeek)
        {
            transform.Find("blackPanel/gameOver/week/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(60, 48);
        }
        else
        {
            transform.Find("blackPanel/gameOver/week/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        }
        if (questionM.GameProfit > BossM.HisMaxProfit)
        {
            transform.Find("blackPanel/gameOver/Profit/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(60, 48);
        }
        else
        {
            transform.Find("blackPanel/gameOver/Profit/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        }
        if (LongProfit > BossM.HisMaxLongProfit )
        {
            transform.Find("blackPanel/gameOver/LongProfit/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(60, 48);
        }
        else
        {
            transform.Find("blackPanel/gameOver/LongProfit/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        }

        // The total profit passed on is GameProfit plus LongProfit, with LongProfit also passed
        // separately.
        GameObject.Find("questionModel").GetComponent<BossModel>().RecordAtProjectOver(questionM.dauMax, questionM.dauSum, questionM.countRank(questionM.rankMax), Mathf.FloorToInt(gameM.weekCurr), questionM.GameProfit+ LongProfit, LongProfit, questionM.CompanyRankMax, questionM.CompanyAssetsMax);
        // Collapses all 104 bars, so that Update can regrow them from zero.
        for (int i = 0; i < 104; i++)
        {
            transform.Find(string.Format("blackPanel/histogramPanel/histograms/dauPanel ({0})/dau",i)).GetComponent<RectTransform>().sizeDelta = new Vector2(0,0);
        }
        QuestionModel.instance.AddGameHis(questionM.gameName, questionM.gameType, gameM.yearStart, gameM.monthStart, gameM.yearCurr, gameM.monthCurr, questionM.dauSum, Rank, questionM.GameProfit + LongProfit);

        // The histogram scale never drops below 1000000. A peak dauMax of 400000 still scales
        // against 1000000, so that week's bar reaches only 100.
        max = questionM.dauMax > 1000000 ? questionM.dauMax : 1000000;
        // Bars before the first nonzero week are never drawn. If all weeks are zero, index equals
        // the array length and no bar is drawn.
        index = questionM.dauEveryWeek.Length;
        for (int i=0;i< questionM.dauEveryWeek.Length;i++)
        {
            if(questionM.dauEveryWeek[i] != 0 )
            {
                index = i;
                break;
            }
        }

        // Must come after the search above, because initTips tests index as the first nonzero
        // week.
        string str = initTips();
        transform.Find("blackPanel/gameOver/tips/Text").GetComponent<Text>().text = str;

        // Resets the timers so the first bar appears 0.1 s after the panel opens.
        gameTime = 0;
        lastTime = 0;
        GetComponent<Animation>().Play("gameoverEnterAnim");

        Debug.Log("-------------GameOver--------------");
        Debug.Log(string.Format("解锁事件：{0}", questionM.getTiggerCount().ToString("F0")));        
        Debug.Log(string.Format("最高人数：{0}, 持续时间：{1}", uiM.dataNormali(questionM.dauMax,1), gameM.weekCurr.ToString("f0") + "周"));
        Debug.Log(string.Format("tip：{0}", str));

        // The histogram sound plays only when sound is switched on; Update stops it when the bars
        // finish.
        if (SoundContrl.instance.GetSoundState())
        {
            transform.Find("blackPanel/histogramPanel").GetComponent<AudioSource>().Play();
        }

        // Requests the GrowGold reward video if it is not yet loaded; the callback only logs the
        // returned code.
        if (!AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.GrowGold)))
        {
            AdsManager.instance.loadRewardVideo(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.GrowGold), (string l_code) =>
            {
                Debug.Log("Do Load.callback " + l_code);
            });
        }
    }

    /// <summary>
    /// Builds a list of candidate tip indices from the run's results and returns one picked at
    /// random. Fixed offsets from the end are tied to the array order: with 24 tips, Length-1 is 23
    /// and Length-11 is 13.
    /// </summary>
    string initTips()
    {
        string[] Tips = new string[]
        {
            "团队的能力越高，就容易解决问题。",
            "团队的能力不足时，很容易产生不可预知的问题",            
            "士气高昂时，大家可以发挥出更高的战斗力。",
            "士气低落时，可能会出现很多的问题。",
            "过多的问题，会导致玩家对游戏产生反感，进而怒删游戏。",
            "如果没有人来玩你的游戏，可以尝试上一些游戏平台。",
            "来玩的玩家玩了一下就走了，那怎么能算一个好游戏呢",
            "不赚钱的游戏，是没有办法做长久的。",
             "做游戏总是会遇到很多的问题，好的游戏总是万里挑一",
            "据说观看了广告的人，有概率走上人生巅峰",
            "多和员工们聊聊天，说不定会有意想不到的发现",
            "你喜欢那个妹子？光靠钱砸好感肯定是不行的",
            "工作累了，去公园散散步，聊聊天，可能会有惊喜哦",
            "代金卷可以开出各种装饰，给自己和办公室变个形象吧",
            "游戏的排名越高，就越容易吸引玩家来玩",
            "加大开发投入，也要量力而行",
            "更大的开发投入，意味着更高的风险，和更高的回报",
            "想要获得更多的回报，可尝试尝试开发其他类型的游戏",
            "不注意控制成本，可是很容易玩脱的",
            "虽然在短时间内没有收回成本，但是后续收益还是略有盈余",
            "过长的开发周期，有可能会浪费宝贵的运营时间",
            "这个游戏虽然不太出名，但是已经很棒了。",
            "这个游戏被很多玩家认可，真的是一个口碑佳作~",
            "这个游戏火爆全国，入选了殿堂巨作！必将载入史册。"
        };
        int tipIndex;
        List<int> availableIndex=new List<int>();
        // A run that lasted the full gameDura gets exactly one of the last three tips, 21 to 23,
        // chosen by thresholds on currentData[0]. Shorter runs get tips 0 to 7, selected by the
        // checks on currentData entries.
        if (gameM.weekCurr >= QuestionModel.instance.gameDura)
        {
            // Below 700000 picks tip 21, below 1500000 picks tip 22, and anything higher picks tip
            // 23.
            if (QuestionModel.currentData[0] < 700000)
            {
                availableIndex.Add(Tips.Length - 3);
            }else if(QuestionModel.currentData[0] < 1500000)
            {
                availableIndex.Add(Tips.Length - 2);
            }else
            {
                availableIndex.Add(Tips.Length - 1);
            }
        }
        else
        {
            if (QuestionModel.currentData[6] < 100)
            {
                availableIndex.Add(0);
                availableIndex.Add(1);
            }
            if (QuestionModel.currentData[3] < 20)
            {
                availableIndex.Add(2);
                availableIndex.Add(3);
            }
            if (QuestionModel.currentData[2] > 100)
            {
                availableIndex.Add(4);
            }
            if (QuestionModel.currentData[0] < 50000)
            {
                availableIndex.Add(5);
                availableIndex.Add(6);
            }
            if (QuestionModel.currentData[4] > 25)
            {
                availableIndex.Add(7);
            }
        }

        // A first nonzero week later than week 60 adds tip 20.
        if(index > 60)
        {
            availableIndex.Add(Tips.Length - 4);
        }

        // A negative Profit that LongProfit turns positive overall adds tip 19.
        if (Profit < 0 && Profit + LongProfit>0)
        {
            availableIndex.Add(Tips.Length - 5);
        }

        // Tip 18 for a Profit below -20000000.
        if (Profit < -20000000)
        {
            availableIndex.Add(Tips.Length - 6);
        }

        // Tip 17 for a total above 2e7 when gameType is neither RPG nor MOBA.
        if (Profit + LongProfit > 2e7 && QuestionModel.instance.gameType != QuestionModel.GameType.RPG && QuestionModel.instance.gameType != QuestionModel.GameType.MOBA)
        {
            availableIndex.Add(Tips.Length - 7);
        }

        // Tip 16 for a total above 1e7 with a gameScale value below 2.
        if (Profit + LongProfit > 1e7 && (int)QuestionModel.instance.gameScale < 2)
        {
            availableIndex.Add(Tips.Length - 8);
        }

        // Tip 15 for a Profit below -5000000 with a gameScale value above 2.
        if (Profit < -5000000 && (int)QuestionModel.instance.gameScale > 2)
        {
            availableIndex.Add(Tips.Length - 9);
        }

        // Tip 14 when currentData[5] is below 1500, and tip 13 when GoldCoin exceeds 150.
        if (QuestionModel.currentData[5] < 1500)
        {
            availableIndex.Add(Tips.Length - 10);
        }

        if (BossModel.instance.GoldCoin > 150)
        {
            availableIndex.Add(Tips.Length - 11);
        }

        // Tips 8 to 12 are always candidates, so the list is never empty and Random.Range has a
        // valid range.
        availableIndex.Add(8);
        availableIndex.Add(9);
        availableIndex.Add(10);
        availableIndex.Add(11);
        availableIndex.Add(12);
        // The integer Random.Range excludes its upper bound, so every entry, duplicates included,
        // has an equal chance.
        tipIndex = availableIndex[UnityEngine.Random.Range(0, availableIndex.Count)];
        // Falls back to tip 8 for any index outside the array.
        if (tipIndex < 0 || tipIndex >= Tips.Length)
        {
            tipIndex = 8;
        }

        return Tips[tipIndex];
    }
    
    /// <summary>
    /// Closes the results screen. It removes the Gameover state, hands LongProfit to ProjectOver,
    /// marks the project over, switches GameManage to the grow state, and then destroys this panel.
    /// </summary>
    public void OnRestartButton()
    {
        uiM.PlayOnButtonAudio();
        GameManage.instance.RemoveGameState(GameManage.GameState.Gameover);

        GameManage.instance.ProjectOver(LongProfit);
        GameManage.instance.isProjectOver = true;
        GameObject.Find("gameManage").GetComponent<GameManage>().ChangeToGrowState();
        Destroy(gameObject);
    }

    /// <summary>
    /// Raises the shared difficulty by 0.1, clamped at gameDiffcultMax: 0.95 with a maximum of 1
    /// becomes 1.
    /// </summary>
    public void AddGameDiff()
    {
        QuestionModel.instance.gameDiffcult += 0.1f;
        if(QuestionModel.instance.gameDiffcult > QuestionModel.instance.gameDiffcultMax)
        {
            QuestionModel.instance.gameDiffcult = QuestionModel.instance.gameDiffcultMax;
        }
        Debug.Log("gameDiffcult Add = " + QuestionModel.instance.gameDiffcult);
    }

    /// <summary>
    /// Lowers the shared difficulty by 0.1, clamped at gameDiffcultMin.
    /// </summary>
    public void DecGameDiff()
    {
        QuestionModel.instance.gameDiffcult -= 0.1f;
        if (QuestionModel.instance.gameDiffcult < QuestionModel.instance.gameDiffcultMin)
        {
            QuestionModel.instance.gameDiffcult = QuestionModel.instance.gameDiffcultMin;
        }
        Debug.Log("gameDiffcult dec = " + QuestionModel.instance.gameDiffcult);
    }
    
}
