/*
 * Drives the start screen. enterAnim either loads the save or sets first-run defaults, then starts
 * music, lists past company histories and preloads a reward video. The new and continue buttons
 * then decide whether to reset data, ask for confirmation or keep the player on this screen. If
 * play goes ahead, the screen switches to company naming or the running game and destroys this
 * panel. The BossModel, GameManage and UIManager references and the HaveData flag are filled in by
 * enterAnim, so it must run before any button handler. CheckNeedKey separately POSTs a signed
 * request and maps the reply code to a result.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class OriginUIControl : MonoBehaviour
{

    /// <summary>
    /// Scene objects looked up by name in enterAnim. They stay null until it runs.
    /// </summary>
    BossModel BossM;
    GameManage GameM;
    UIManager UIM;

    /// <summary>
    /// Records whether a save file existed when enterAnim ran. Both button coroutines branch on it
    /// instead of checking the disk again.
    /// </summary>
    bool HaveData;
    /// <summary>
    /// Prefab cloned once per history entry by ShowHistory. It must contain the child paths
    /// ShowHistory writes to, such as rank/num and gameName/gameType.
    /// </summary>
    public GameObject HistoryTextPre;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Appends one sample history entry with formatted figures. BossM must already be assigned by
    /// enterAnim or ShowHistory. The entry only appears on screen if ShowHistory runs afterwards.
    /// </summary>
    public void InitTestData()
    {
        BossModel.History myHis = new BossModel.History();
        UIM = GameObject.Find("uiManager").GetComponent<UIManager>();

        myHis.companyName = "测试游戏公司";
        myHis.rank = "3";
        myHis.Assets = UIM.dataNormali(3423200000, 1);
        myHis.gameName = "我要做游戏";
        myHis.gameType = QuestionModel.GameType.RPG;
        myHis.time = "2018年4月 - 2020年3月";
        myHis.dau = UIM.dataNormali(2540000, 1);
        myHis.profit = UIM.dataNormali(24000000, 1);


        BossM.HistoryList.Add(myHis);
    }

    /// <summary>
    /// Entry point of the screen. It caches references, then either loads the save or sets
    /// first-run defaults, and only then builds the history list.
    /// </summary>
    public void enterAnim()
    {
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        GameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        UIM = GameObject.Find("uiManager").GetComponent<UIManager>();

        HaveData = SaveDataModel.HaveData(SaveDataModel.Def.GameMakerDataPath);
        if (HaveData)
        {
            // Read replaces the static Data and ResolveData applies it. Later checks such as
            // SaveDataVersion therefore see the loaded values.
            SaveDataModel.Data = SaveDataModel.Read();
            SaveDataModel.Data.ResolveData();
        }
        else
        {
            // With no save, set first-run defaults (sound on, adult real-name state) and build the
            // boss model's initial lists and images.
            BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
            GameManage.instance.isPlaySound = true;
            GameManage.instance.realNameState = GameManage.RealName.Adult;
            BossM.InitColListOnFirstGame();
            BossM.InitItemImageList();
            BossM.InitBossImage();

        }
        SoundContrl.instance.PlayBGM();
        ShowHistory();
        // transform.Find also reaches the scrollbar while ShowHistory has hidden its panel.
        transform.Find("Gen/HistoryPanel/Scrollbar").GetComponent<Scrollbar>().value = 0.01f;

        // Starts loading the company-name reward video only if it is not already ready. The
        // callback only logs the returned code.
        if (AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.CompanyName))==false)
        {
            AdsManager.instance.loadRewardVideo(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.CompanyName), (string  l_code)=> {

                Debug.Log("Do Load.callback " + l_code);
            });
        }


    }

    /// <summary>
    /// Leaves at once by destroying the panel. No exit animation is played here.
    /// </summary>
    public void outAnim()
    {

        Destorythis();

    }

    /// <summary>
    /// Unity defers Destroy to the end of the frame, so code after this call, such as the yield
    /// break in the coroutines, still runs.
    /// </summary>
    public void Destorythis()
    {

        Object.Destroy(gameObject);

    }

    /// <summary>
    /// A logged-out player only gets the login prompt and has to press the button again after
    /// logging in.
    /// </summary>
    public void OnNewButton()
    {
        if (SDKManager.Unlogin)
        {
            SDKManager.Instance.Login();
            return;
        }
        StartCoroutine(OnNewGame());
    }

    /// <summary>
    /// Handles three cases: no save, a finished game, or a game in progress that needs
    /// confirmation. In the first two cases data is reset before the play-time check, so the reset
    /// happens even when play is refused. A CheckUnderagePlayTime result of 1 or 2 only shows a
    /// message and keeps this screen open. Any other value moves on to company naming. The
    /// coroutine never yields before the end, so it runs to completion inside StartCoroutine.
    /// </summary>
    public IEnumerator OnNewGame()
    {
        UIM.PlayOnButtonAudio();
        if (HaveData == false)
        {
            // Only this no-save path resets history as well. The game-over path below keeps past
            // histories.
            GameM.initHisData();
            GameM.initGameData();
            GameM.initProjectData();
            // CheckUnderagePlayTime is called again in the else-if, so it can be evaluated twice.
            if (GameManage.instance.CheckUnderagePlayTime()==1)
            {
                UIManager.instance.ShowMessageBox("今日1.5小时游玩时间已用完","确定",gameObject,(a)=> {

                    return;
                });
              
            }
            else if(GameManage.instance.CheckUnderagePlayTime() == 2)
            {
                UIManager.instance.ShowMessageBox("今日22:00-次日8:00未成年玩家无法登陆", "确定", gameObject, (a) => {

                    return;
                });
            }
            else
            {
                GameM.ChangeToCompanyNameSetting();
                Destorythis();
            }
        }
        else if (GameM.isGameOver)
        {
            // A finished game restarts without asking, and the history list is kept.
            GameM.initGameData();
            GameM.initProjectData();

            if (GameManage.instance.CheckUnderagePlayTime() == 1)
            {
                UIManager.instance.ShowMessageBox("今日1.5小时游玩时间已用完", "确定", gameObject, (a) => {

                    return;
                });

            }
            else if (GameManage.instance.CheckUnderagePlayTime() == 2)
            {
                UIManager.instance.ShowMessageBox("今日22:00-次日8:00未成年玩家无法登陆", "确定", gameObject, (a) => {

                    return;
                });
            }
            else
            {
                GameM.ChangeToCompanyNameSetting();
                Destorythis();
            }


        }
        else
        {

            // For an unfinished game, ask first. OnRestartGame runs only on confirm; cancel has no
            // handler.
            UIM.ShowChoiceBoxUI("重新开始游戏将会清空当前数据", "确认", "取消", gameObject, OnRestartGame, null);
        }
        yield break;
    }

    /// <summary>
    /// Confirmed restart. It applies the same reset and play-time check as the game-over path, and
    /// the early returns keep this screen open when play is refused.
    /// </summary>
    public void OnRestartGame(GameObject obj)
    {
        GameM.initGameData();
        GameM.initProjectData();

        if (GameManage.instance.CheckUnderagePlayTime() == 1)
        {
            UIManager.instance.ShowMessageBox("今日1.5小时游玩时间已用完", "确定", gameObject, (a) => {

                return;
            });
            return;
        }
        else if (GameManage.instance.CheckUnderagePlayTime() == 2)
        {
            UIManager.instance.ShowMessageBox("今日22:00-次日8:00未成年玩家无法登陆", "确定", gameObject, (a) => {

                return;
            });
            return;
        }
        
        GameM.ChangeToCompanyNameSetting();
        Destorythis();
    }

    /// <summary>
    /// Uses the same login check as OnNewButton.
    /// </summary>
    public void OnCountinueButton()
    {
        if (SDKManager.Unlogin)
        {
            SDKManager.Instance.Login();
            return;
        }
        StartCoroutine(OnCountinueGame());
    }



    /// <summary>
    /// Shares the no-save and game-over handling with OnNewGame. Otherwise it checks, in order,
    /// that the save version matches, that CheckSaveData passes and that play time is allowed. A
    /// failure on either of the first two offers a restart.
    /// </summary>
    public IEnumerator OnCountinueGame()
    {
        UIM.PlayOnButtonAudio();
        if (HaveData == false)
        {
            GameM.initHisData();
            GameM.initGameData();
            GameM.initProjectData();
            if (GameManage.instance.CheckUnderagePlayTime() == 1)
            {
                UIManager.instance.ShowMessageBox("今日1.5小时游玩时间已用完", "确定", gameObject, (a) => {

                    return;
                });

            }
            else if (GameManage.instance.CheckUnderagePlayTime() == 2)
            {
                UIManager.instance.ShowMessageBox("今日22:00-次日8:00未成年玩家无法登陆", "确定", gameObject, (a) => {

                    return;
                });
            }
            else
            {
                GameM.ChangeToCompanyNameSetting();
                Destorythis();
            }
        }
        else if (GameM.isGameOver)
        {
            GameM.initGameData();
            GameM.initProjectData();
            if (GameManage.instance.CheckUnderagePlayTime() == 1)
            {
                UIManager.instance.ShowMessageBox("今日1.5小时游玩时间已用完", "确定", gameObject, (a) => {

                    return;
                });

            }
            else if (GameManage.instance.CheckUnderagePlayTime() == 2)
            {
                UIManager.instance.ShowMessageBox("今日22:00-次日8:00未成年玩家无法登陆", "确定", gameObject, (a) => {

                    return;
                });
            }
            else
            {
                GameM.ChangeToCompanyNameSetting();
                Destorythis();
            }
        }
        else if (SaveDataModel.Data.SaveDataVersion != GameManage.instance.SaveDataVersion)
        {
            // Any version different from the current one lands here, older or newer, because the
            // test is inequality.
            UIM.ShowChoiceBoxUI("你的存储数据版本过旧，需要重新开始", "确认", "取消", gameObject, OnRestartGame, null);
        }
        else if (GameManage.instance.CheckSaveData() == false)
        {
            UIM.ShowChoiceBoxUI("你的存储数据不完整，需要重新开始新游戏", "确认", "取消", gameObject, OnRestartGame, null);
        }
        else if (GameManage.instance.CheckUnderagePlayTime() == 1)
        {
            UIManager.instance.ShowMessageBox("今日1.5小时游玩时间已用完", "确定", gameObject, (a) => {

                return;
            });

        }
        else if (GameManage.instance.CheckUnderagePlayTime() == 2)
        {
            UIManager.instance.ShowMessageBox("今日22:00-次日8:00未成年玩家无法登陆", "确定", gameObject, (a) => {

                return;
            });
        }
        else
        {
            
            // Resumes the saved game at the boss screen instead of company naming.
            GameM.ChangeUIToBoss();
            Destorythis();
        }
        yield break;
    }

    /// <summary>
    /// Rebuilds the history list and moves the logo and buttons to fit it. With no entries, the
    /// panel is hidden and the role animation is shown. Otherwise the role is hidden and one text
    /// row is cloned per entry.
    /// </summary>
    public void ShowHistory()
    {

        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        if (BossM.HistoryList.Count == 0)
        {
            GameObject.Find("Canvas/Gen/OriginPanel/Gen/HistoryPanel").SetActive(false);
            GameObject myObj = GameObject.Find("Canvas/Gen/OriginPanel/Gen/RoleAnim");
            myObj.SetActive(true);
            myObj.GetComponent<Animation>().Play("RoleJumpAnim");

            GameObject logoObj = GameObject.Find("Canvas/Gen/OriginPanel/Gen/logo");
            // Empty layout puts the buttons at -344 and -447, 80 units above their -424 and -527
            // positions when history exists. The logo sits at 219 instead of 380.
            logoObj.GetComponent<RectTransform>().localPosition = new Vector3(0, 219, 0);
            logoObj.GetComponent<Animation>().Play("LogoRoleAnim");

            GameObject.Find("Canvas/Gen/OriginPanel/Gen/NewButton").GetComponent<RectTransform>().localPosition = new Vector3(0, -344, 0);
            GameObject.Find("Canvas/Gen/OriginPanel/Gen/ContinueButton").GetComponent<RectTransform>().localPosition = new Vector3(0, -447, 0);
        }

        foreach (BossModel.History His in BossM.HistoryList)
        {
            // These layout steps repeat for every entry but set the same values each time, so the
            // result matches running them once.
            GameObject.Find("Canvas/Gen/OriginPanel/Gen/HistoryPanel").SetActive(true);
            transform.Find("Gen/RoleAnim").gameObject.SetActive(false);
            GameObject myObj = GameObject.Find("Canvas/Gen/OriginPanel/Gen/logo");
            myObj.GetComponent<RectTransform>().localPosition = new Vector3(0, 380, 0);
            myObj.GetComponent<Animation>().Play("LogoRoleAnim");

            GameObject.Find("Canvas/Gen/OriginPanel/Gen/NewButton").GetComponent<RectTransform>().localPosition = new Vector3(0, -424, 0);
            GameObject.Find("Canvas/Gen/OriginPanel/Gen/ContinueButton").GetComponent<RectTransform>().localPosition = new Vector3(0, -527, 0);

            GameObject HisTextInfo = GameObject.Instantiate(HistoryTextPre, Vector2.zero, Quaternion.identity);
            // Passing false keeps the prefab's local layout under the scroll content.
            HisTextInfo.transform.SetParent(GameObject.Find("Canvas/Gen/OriginPanel/Gen/HistoryPanel/mask/HistoryPanel").transform, false);
            HisTextInfo.name = "HistoryText";
            // Rows are appended in HistoryList order.
            HisTextInfo.transform.SetAsLastSibling();

            HisTextInfo.transform.Find("companyName").GetComponent<Text>().text = His.companyName;
            HisTextInfo.transform.Find("rank/num").GetComponent<Text>().text = His.rank;
            HisTextInfo.transform.Find("Assets/num").GetComponent<Text>().text = His.Assets;
            // A gameRank of -1 marks a run with no ranked game. The name then shows a placeholder
            // and the type is cleared, while time, players and profit are still copied.
            if (His.gameRank != -1)
            {
                HisTextInfo.transform.Find("gameName").GetComponent<Text>().text = "《" + His.gameName + "》";
                string myGameTypeText = QuestionModel.instance.GetGameTypeText(His.gameType);
                HisTextInfo.transform.Find("gameName/gameType").GetComponent<Text>().text = "(" + myGameTypeText + ")";
                HisTextInfo.transform.Find("GameTime").GetComponent<Text>().text = His.time;
                HisTextInfo.transform.Find("Player/num").GetComponent<Text>().text = His.dau;
                HisTextInfo.transform.Find("Profit/num").GetComponent<Text>().text = His.profit;
            }
            else
            {
                HisTextInfo.transform.Find("gameName").GetComponent<Text>().text = "无成功项目";
                HisTextInfo.transform.Find("gameName/gameType").GetComponent<Text>().text = "";
                HisTextInfo.transform.Find("GameTime").GetComponent<Text>().text = His.time;
                HisTextInfo.transform.Find("Player/num").GetComponent<Text>().text = His.dau;
                HisTextInfo.transform.Find("Profit/num").GetComponent<Text>().text = His.profit;
            }
        }


    }

    string _CheckUrl = "http://huodong.4399.com/hykb/admincodes/codesapi.php";



    /// <summary>
    /// Asks a remote endpoint whether a key is needed. Run Check as a coroutine and read res after
    /// it finishes. res starts as Need and keeps that value until a reply or an error overwrites
    /// it.
    /// </summary>
    public class CheckNeedKey
    {
        public enum eCheckRes
        {
            WebError,
            NoNeed,
            Error,
            Need,
        }

        public eCheckRes res = eCheckRes.Need;
        /// <summary>
        /// Yielding the nested Post enumerator means Check finishes only after the request
        /// completes, when it is started through StartCoroutine.
        /// </summary>
        public IEnumerator Check(string m_url)
        {
            yield return Post(m_url, CreatePostDataCheck());

        }

        public IEnumerator Post(string m_url, WWWForm m_form)
        {

            UnityWebRequest webRequest = UnityWebRequest.Post(m_url, m_form);
            Debug.Log("等待返回值");
            yield return webRequest.SendWebRequest();
            // An HTTP or network failure sets WebError, and the body is not parsed.
            if (webRequest.isHttpError || webRequest.isNetworkError)
            {
                Debug.Log(webRequest.error);

                res = eCheckRes.WebError;
            }
            else
            {
                Debug.Log("输出返回值");
                Debug.Log(webRequest.downloadHandler.text);
                // The reply JSON is parsed into PostManager.ResData, and only its code string is
                // used.
                PostManager.ResData _resData = JsonUtility.FromJson<PostManager.ResData>(webRequest.downloadHandler.text);
                Debug.Log("_resData.code = " + _resData.code);
                string codeStr = _resData.code;
                // Code 100 maps to Need. Codes 101, 113 and any other code fall back to NoNeed.
                eCheckRes m_checkRes = eCheckRes.NoNeed;
                if (codeStr == "113")
                {
                    m_checkRes = eCheckRes.NoNeed;
                }
                if (codeStr == "101")
                {
                    m_checkRes = eCheckRes.NoNeed;
                }
                if (codeStr == "100")
                {
                    m_checkRes = eCheckRes.Need;
                }
                res = m_checkRes;

            }
        }

        /// <summary>
        /// Builds the form fields ac, ts, gid and token, where token is an MD5 hex digest of the
        /// secret, timestamp and game id.
        /// </summary>
        public WWWForm CreatePostDataCheck()
        {
            long timeStamp = 0;
            // The epoch converted to local time is subtracted from local now, so the offset
            // cancels and ts is whole seconds since the Unix epoch.
            System.DateTime myTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            timeStamp = (long)(System.DateTime.Now - myTime).TotalSeconds;

            var form = new WWWForm();

            form.AddField("ac", "checkopen", Encoding.UTF8);
            form.AddField("ts", timeStamp.ToString(), Encoding.UTF8);
            form.AddField("gid", PostManager.instance._GameId, Encoding.UTF8);

            MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();

            // The same timeStamp goes into both the ts field and the hashed string, so both fields
            // describe one moment.
            string token = string.Format("#{0}*{1}|{2}$", PostManager.instance._secretCheck, timeStamp, PostManager.instance._GameId);
            byte[] Buffer = MD5.ComputeHash(Encoding.UTF8.GetBytes(token));
            string hash = string.Empty;
            for (int i = 0; i < Buffer.Length; i++)
            {
                // Each byte becomes two lowercase hex digits, e.g. 10 -> "a" -> "0a". The 16-byte
                // digest gives 32 characters.
                hash += System.Convert.ToString(Buffer[i], 16).PadLeft(2, '0');
            }
            form.AddField("token", hash, Encoding.UTF8);

            return form;
        }
    }
}
