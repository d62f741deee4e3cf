/*
 * Manages six rewarded-video ad slots through a native Android activity. It loads and shows
 * videos, tracks which slots are ready, keeps per-slot cooldown times and a daily counter for the
 * box slot, and holds the reward amounts. Each slot is known three ways that must stay in step:
 * its VideoSceneName member, its slot ID from getVideoCodeId, and its array index from
 * getVideoIndex, which follows the enum order. A slot must be loaded with loadRewardVideo, which
 * marks it ready on success, before showRewardVideo will play it; showing clears the ready flag,
 * and the activity's close event starts the next load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Filled by GetPlayerActivityInstance on first use, so the Java class lookup happens once.
    /// </summary>
    AndroidJavaObject playerActivityInstance;
    public static AdsManager instance;
    /// <summary>
    /// Ready flag per slot, indexed by getVideoIndex. It is true only between a successful load and
    /// the next show request.
    /// </summary>
    private bool[] VideoState = new bool[c_VideoCount];
    /// <summary>
    /// The declared order must match the indices in getVideoIndex. It must also match InitAdsData,
    /// which casts 0 to c_VideoCount-1 to this enum.
    /// </summary>
    public enum VideoSceneName
    {
        BossDeskIncome, 
        ParkDailog,
        CompanyName,
        GrowGold,
        BoxGold,
        EmployDailog,
    }

    /// <summary>
    /// Holds one cooldown record per slot and is rebuilt by InitAdsData from Start.
    /// </summary>
    private List<AdsTime> AdsTimeList = new List<AdsTime>();

    /// <summary>
    /// Box views counted for the current day; isBoxAdsCountMax resets it to 0 when the date moves
    /// on.
    /// </summary>
    public int BoxAdsCount;
    public DateTime LastBoxAdsShowTime;


    public float c_AdsforPlayer = 100000;       //广告增加玩家属性
    public float c_AdsforIncome = 500000;       //广告增加收入
    public float c_AdsforRank = 200;            //广告增加排名
    public float c_AdsforMorale = 40;           //广告增加士气
    public float c_AdsforBug = -30;             //广告减少BUG
    public int c_AdsforGold = 10;               //广告奖励代金券数量

    public int c_BoxAdsCountMax = 5;            //箱子广告每天可看次数

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        InitAdsData();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Cooldown record for one slot: when it was last shown and the minimum gap before
    /// isTimeOverforAdsDure allows it again.
    /// </summary>
    struct AdsTime
    {
        public VideoSceneName AdsName;
        public DateTime LastAdsShowTime;
        public TimeSpan c_AdsDure;
    }

    /// <summary>
    /// Sizes VideoState, so it must equal the number of VideoSceneName members. As a static field
    /// it is set before any instance field initializer reads it.
    /// </summary>
    static int c_VideoCount = 6;//广告位数
    private void InitAdsData()
    {
        AdsTimeList = new List<AdsTime>();

        for (int i = 0; i < c_VideoCount; i++)
        {
            AdsTime INC = default(AdsTime);
            INC.AdsName = (VideoSceneName)i;

            INC.LastAdsShowTime = DateTime.Now;//获得奖励的上次间隔时间
            // Backdating by two minutes means the two-minute ParkDailog cooldown has already
            // passed at start. The four-minute slots still need two more minutes.
            INC.LastAdsShowTime = INC.LastAdsShowTime.AddMinutes(-2);//获得奖励的上次间隔时间

            switch (INC.AdsName)
            {
                case VideoSceneName.BossDeskIncome:
                    INC.c_AdsDure = new TimeSpan(0, 4, 0);//获得奖励的间隔时间  给几分钟的差值，防止切换时间时调整时间导致的误差
                    break;
                case VideoSceneName.ParkDailog:
                    INC.c_AdsDure = new TimeSpan(0, 2, 0);//获得奖励的间隔时间
                    break;
                case VideoSceneName.CompanyName:
                    // A zero duration makes isTimeOverforAdsDure return true for this slot at any
                    // time.
                    INC.c_AdsDure = new TimeSpan(0, 0, 0);
                    break;
                case VideoSceneName.GrowGold:
                    INC.c_AdsDure = new TimeSpan(0, 0, 0);
                    break;
                case VideoSceneName.BoxGold:
                    INC.c_AdsDure = new TimeSpan(0, 0, 0);
                    break;
                case VideoSceneName.EmployDailog:
                    INC.c_AdsDure = new TimeSpan(0, 4, 0);//获得奖励的间隔时间
                    break;
                default: break;
            }

            AdsTimeList.Add(INC);
        }
    }

    /// <summary>
    /// 加载激励视频
    /// </summary>
    public void loadRewardVideo(string m_codeId, UnityAction<string> m_callback) 
    {
        Debug.Log("加载激励视频");

        // The Java side reports the load result as a string. Only "Success" invokes m_callback, so
        // callers hear nothing on "Fail", and any other code is ignored.
        JavaCallback callback = new JavaCallback(code => {
            Debug.Log(code);
            if (code == "Success")
            {
                Debug.Log("LoadVideo Success " + m_codeId);
                m_callback(code);

                // The flag is set after m_callback returns, so isVideoReady still reads false
                // inside that callback.
                VideoState[getVideoIndex(m_codeId)] = true;
                Debug.Log("RewardV LoadState true = " + m_codeId);
            }
            else if (code == "Fail")
            {
                Debug.Log("LoadVideo Fail");

                VideoState[getVideoIndex(m_codeId)] = false;
                Debug.Log("RewardV LoadState false = " + m_codeId);
            }
        });

        Debug.Log("StartLoadVideo");
        //加载激励视频的方法在UnityPlayerActivity中，方法名叫loadRewardVideo，需要传递两个参数：广告位ID、只用于回调的名字
        GetPlayerActivityInstance().Call("loadRewardVideo", m_codeId, getRewardName(m_codeId), callback);
    }

    /// <summary>
    /// 显示激励视频
    /// </summary>
    public void showRewardVideo(string m_codeId, UnityAction<string> m_callback)
    {
        Debug.Log("RewardV  显示激励视频 " + m_codeId + "   VideoState = " + VideoState[getVideoIndex(m_codeId)]);

        // When the slot is unloaded, the method returns without calling the activity or
        // m_callback.
        if (VideoState[getVideoIndex(m_codeId)] == false) return;

        // A code is either the slot's reward name from getRewardName, sent for a granted reward,
        // or that name plus "Close"; any other code is ignored.
        JavaCallback callback = new JavaCallback(code => {
            Debug.Log(code);
            switch (code)
            {
                case "BossDeskIncome":
                    // m_callback runs before setAdsShowTime, so any cooldown check inside it still
                    // sees the previous show time.
                    m_callback(code);
                    //回调过来时，验证是否达到发放广告奖励的条件，如果达到，则执行发放奖励的代码
                    setAdsShowTime(VideoSceneName.BossDeskIncome);
                    break;
                case "ParkDailog":
                    m_callback(code);
                    //回调过来时，验证是否达到发放广告奖励的条件，如果达到，则执行发放奖励的代码
                    setAdsShowTime(VideoSceneName.ParkDailog);
                    break;
                case "CompanyName":
                    m_callback(code);
                    //回调过来时，验证是否达到发放广告奖励的条件，如果达到，则执行发放奖励的代码
                    setAdsShowTime(VideoSceneName.CompanyName);
                    break;
                case "GrowGold":
                    m_callback(code);
                    //回调过来时，验证是否达到发放广告奖励的条件，如果达到，则执行发放奖励的代码
                    setAdsShowTime(VideoSceneName.GrowGold);
                    break;
                case "BoxGold":
                    m_callback(code);
                    //回调过来时，验证是否达到发放广告奖励的条件，如果达到，则执行发放奖励的代码
                    setAdsShowTime(VideoSceneName.BoxGold);
                    break;
                case "EmployDailog":
                    m_callback(code);
                    //回调过来时，验证是否达到发放广告奖励的条件，如果达到，则执行发放奖励的代码
                    setAdsShowTime(VideoSceneName.EmployDailog);
                    break;
                // Close event: the slot is reloaded so it can be shown again (the caller got the
                // reward code only).
                case "BossDeskIncomeClose":
                    //广告关闭弹窗回调
                    loadRewardVideo(getVideoCodeId(VideoSceneName.BossDeskIncome), (l_code) =>
                    {
                        Debug.Log("Close To ReLoad BossDeskIncome");
                    });
                    break;
                case "ParkDailogClose":
                    loadRewardVideo(getVideoCodeId(VideoSceneName.ParkDailog), (l_code) =>
                    {
                        Debug.Log("Close To ReLoad ParkDailog");
                    });
                    break;
                case "CompanyNameClose":
                    loadRewardVideo(getVideoCodeId(VideoSceneName.CompanyName), (l_code) =>
                    {
                        Debug.Log("Close To ReLoad CompanyName");
                    });
                    break;
                case "GrowGoldClose":
                    loadRewardVideo(getVideoCodeId(VideoSceneName.GrowGold), (l_code) =>
                    {
                        Debug.Log("Close To ReLoad GrowGold");
                    });
                    break;
                case "BoxGoldClose":
                    loadRewardVideo(getVideoCodeId(VideoSceneName.BoxGold), (l_code) =>
                    {
                        Debug.Log("Close To ReLoad BoxGold");
                    });
                    break;
                case "EmployDailogClose":
                    loadRewardVideo(getVideoCodeId(VideoSceneName.EmployDailog), (l_code) =>
                    {
                        Debug.Log("Close To ReLoad EmployDailog");
                    });
                    break;
            }
        });

        Debug.Log("StartShowVideo");
        // The ready flag is cleared right after the show request, without waiting for the
        // callback. A second press before a reload therefore finds the slot unloaded.
        GetPlayerActivityInstance().Call("showRewardVideo", m_codeId, callback);

        //显示完当前视频，将加载状态置为false  要播放完视频再加载
        VideoState[getVideoIndex(m_codeId)] = false;
    }

    /// <summary>
    /// Maps a slot ID to the name used in callback codes. An unknown ID yields the literal string
    /// "null".
    /// </summary>
    public string getRewardName(string m_codeId)
    {
        string RewardName = "";
        switch (m_codeId)
        {
            case "<AD_SLOT_ID_BOSS_DESK_INCOME>":
                RewardName = "BossDeskIncome";
                break;
            case "<AD_SLOT_ID_PARK_DIALOG>":
                RewardName = "ParkDailog";
                break;
            case "<AD_SLOT_ID_COMPANY_NAME>":
                RewardName = "CompanyName";
                break;
            case "<AD_SLOT_ID_GROW_GOLD>":
                RewardName = "GrowGold";
                break;
            case "<AD_SLOT_ID_BOX_GOLD>":
                RewardName = "BoxGold";
                break;
            case "<AD_SLOT_ID_EMPLOY_DIALOG>":
                RewardName = "EmployDailog";
                break;
            default:
                RewardName = "null";
                break;
        }
        return RewardName;
    }

    /// <summary>
    /// Any value outside the six listed falls back to the BossDeskIncome slot ID.
    /// </summary>
    public string getVideoCodeId(VideoSceneName m_SceneName)
    {
        switch (m_SceneName)
        {
            case VideoSceneName.BossDeskIncome:
                return "<AD_SLOT_ID_BOSS_DESK_INCOME>";
            case VideoSceneName.ParkDailog:
                return "<AD_SLOT_ID_PARK_DIALOG>";
            case VideoSceneName.CompanyName:
                return "<AD_SLOT_ID_COMPANY_NAME>";
            case VideoSceneName.GrowGold:
                return "<AD_SLOT_ID_GROW_GOLD>";
            case VideoSceneName.BoxGold:
                return "<AD_SLOT_ID_BOX_GOLD>";
            case VideoSceneName.EmployDailog:
                return "<AD_SLOT_ID_EMPLOY_DIALOG>";
            default:
                return "<AD_SLOT_ID_BOSS_DESK_INCOME>";
        }
    }

    /// <summary>
    /// Returns the VideoState position for a slot ID in enum order, or -1 for an unknown ID.
    /// </summary>
    public int getVideoIndex(string m_CodeId)
    {
        int Index = -1;
        switch (m_CodeId)
        {
            case "<AD_SLOT_ID_BOSS_DESK_INCOME>":
                Index = 0;
                break;
            case "<AD_SLOT_ID_PARK_DIALOG>":
                Index = 1;
                break;
            case "<AD_SLOT_ID_COMPANY_NAME>":
                Index = 2;
                break;
            case "<AD_SLOT_ID_GROW_GOLD>":
                Index = 3;
                break;
            case "<AD_SLOT_ID_BOX_GOLD>":
                Index = 4;
                break;
            case "<AD_SLOT_ID_EMPLOY_DIALOG>":
                Index = 5;
                break;
            default:
                Index = -1;
                break;
        }
        return Index;
    }


    /// <summary>
    /// Parses the name with Enum.Parse, which throws on unknown names, then loads the icon from
    /// Resources. The result is null if the asset is absent or is not a Sprite.
    /// </summary>
    public Sprite getVideoRewardImage(string m_VideoName)
    {
        VideoSceneName _VideoName = (VideoSceneName)System.Enum.Parse(typeof(VideoSceneName), m_VideoName);
        switch (_VideoName)
        {
            case VideoSceneName.BossDeskIncome:
                return Resources.Load("NewUI/钱包-u", typeof(Sprite)) as Sprite;
            case VideoSceneName.ParkDailog:
                return Resources.Load("NewUI/玩家-u", typeof(Sprite)) as Sprite;
            case VideoSceneName.CompanyName:
                return Resources.Load("NewUI/钱包-u", typeof(Sprite)) as Sprite;
            case VideoSceneName.GrowGold:
                return Resources.Load("NewUI/代金券", typeof(Sprite)) as Sprite;
            case VideoSceneName.BoxGold:
                return Resources.Load("NewUI/代金券", typeof(Sprite)) as Sprite;
            case VideoSceneName.EmployDailog:
                return Resources.Load("NewUI/Empty", typeof(Sprite)) as Sprite;

            default: return Resources.Load("ItemImage/Empty", typeof(Sprite)) as Sprite;
        }
    }
    /// <summary>
    /// Keys are EmployDailog plus a suffix rather than enum names; an unmatched key gets the
    /// ItemImage/Empty sprite.
    /// </summary>
    public Sprite getEDialogRewardImage(string m_VideoName)
    {
        switch (m_VideoName)
        {
            case "EmployDailogDe":
                return Resources.Load("NewUI/玩家-u", typeof(Sprite)) as Sprite;
            case "EmployDailogPr":
                return Resources.Load("NewUI/问题-u", typeof(Sprite)) as Sprite;
            case "EmployDailogDr":
                return Resources.Load("NewUI/record3", typeof(Sprite)) as Sprite;
            case "EmployDailogOp":
                return Resources.Load("NewUI/钱包-u", typeof(Sprite)) as Sprite;
            case "EmployDailogHr":
                return Resources.Load("NewUI/笑脸-u", typeof(Sprite)) as Sprite;
            default: return Resources.Load("ItemImage/Empty", typeof(Sprite)) as Sprite;
        }
    }


    /// <summary>
    /// Five reward types pass their amount and a fixed field index to QuestionModel.changeOneData.
    /// Gold adds c_AdsforGold coins through BossModel, and an unrecognised type does nothing.
    /// </summary>
    public void GiveReward(string m_RewardType)
    {
        switch(m_RewardType)
        {
            case "Player":
                QuestionModel.instance.changeOneData("ave", c_AdsforPlayer, 0, false);
                break;
            case "Income":
                QuestionModel.instance.changeOneData("ave", c_AdsforIncome, 1, false);
                break;
            case "Rank":
                QuestionModel.instance.changeOneData("ave", c_AdsforRank, 5, false);
                break;
            case "Morale":
                QuestionModel.instance.changeOneData("ave", c_AdsforMorale, 3, false);
                break;
            case "Bug":
                QuestionModel.instance.changeOneData("ave", c_AdsforBug, 2, false);
                break;
            case "Gold":
                BossModel.instance.AddGoldCoin(c_AdsforGold);
                break;
        }
    }


    /// <summary>
    /// 广告视频的状态
    /// </summary>
    public bool isVideoReady(string m_codeId)
    {
        return VideoState[getVideoIndex(m_codeId)];
    }

    /// <summary>
    /// Gets the running activity from the activity class's static getCurrInstance method and caches
    /// it, so later calls reuse the same object.
    /// </summary>
    public AndroidJavaObject GetPlayerActivityInstance()
    {
        //通过Unity Sample获取插件中的Activity
        if (playerActivityInstance == null)
        {
            AndroidJavaClass playerActivityClass = new AndroidJavaClass("com.QuaroBex.GameMaker.UnityPlayerActivity");
            playerActivityInstance = playerActivityClass.CallStatic<AndroidJavaObject>("getCurrInstance");//运行时获取Activity
        }
        return playerActivityInstance;
    }

    /// <summary>
    /// Returns true when the time since the slot's last recorded show is at least its cooldown. For
    /// example, BossDeskIncome right after InitAdsData has 2 minutes elapsed against 4 and returns
    /// false. A name with no record returns false.
    /// </summary>
    public bool isTimeOverforAdsDure(VideoSceneName m_VideoName)
    {
        for (int i = 0; i < AdsTimeList.Count; i++)
            if (AdsTimeList[i].AdsName == m_VideoName)
            {
                if (DateTime.Now - AdsTimeList[i].LastAdsShowTime >= AdsTimeList[i].c_AdsDure)//判断当前时间到收益时间的差值，是否大于间隔奖励时间
                    return true;
                else return false;
            }
        return false;
    }

    public void setAdsShowTime(VideoSceneName m_VideoName)
    {
        for (int i = 0; i < AdsTimeList.Count; i++)
        {
            if (AdsTimeList[i].AdsName == m_VideoName)
            {
                // AdsTime is a struct held in a List, so AdsTimeList[i].LastAdsShowTime cannot be
                // assigned in place. The element is copied, changed and stored back.
                AdsTime _AdsTime = AdsTimeList[i];
                _AdsTime.LastAdsShowTime = DateTime.Now;
                AdsTimeList[i] = _AdsTime;
                break;
            }
        }
    }

    /// <summary>
    /// Returns true when another box view is allowed. That happens after the date has moved past
    /// LastBoxAdsShowTime, which also resets BoxAdsCount, or while BoxAdsCount is below
    /// c_BoxAdsCountMax. With a maximum of 5, counts 0 to 4 give true and 5 gives false on the same
    /// day.
    /// </summary>
    public bool isBoxAdsCountMax()
    {
        DateTime nowTime = DateTime.Now;
        // A default LastBoxAdsShowTime has year 1, so the year test passes and the counter resets.
        if (nowTime.Day > LastBoxAdsShowTime.Day || nowTime.Month > LastBoxAdsShowTime.Month
            || nowTime.Year > LastBoxAdsShowTime.Year)
        {
            //ad每日清零
            BoxAdsCount = 0;
            return true;
        }

        if (BoxAdsCount < c_BoxAdsCountMax)
            return true;
        else
            return false;
    }
}
