/*
 * Loads a comma-separated table of special events from Resources into SpecialEventBank, then
 * selects and runs events by method name through reflection. InitModel must run first, because it
 * rebuilds the bank with one SpecialEventSt per data row. LookupSpecialEvent filters the bank by
 * event type and game stage. It then calls the public static condition method named in each row's
 * LimitFunc (the l_ methods) with the row's parameter, the row itself and a value from the caller.
 * ActionSpecialEvent then calls the answer method that a row names (a_Nothing, a_ShowAds) with the
 * chosen answer and its parameter. The ad conditions give each event two trigger keys, Index*2 and
 * Index*2+1, and check them with QuestionModel before checking ad readiness and the ad cooldown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;

public class SpecialEventModel : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so it holds the most recently awakened component; a second component
    /// would replace the first.
    /// </summary>
    public static SpecialEventModel instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// Filled only by InitSpecialEventBank and kept in file order, which is also the order in which
    /// LookupSpecialEvent returns its matches.
    /// </summary>
    public List<SpecialEventSt> SpecialEventBank = new List<SpecialEventSt>();
    /// <summary>
    /// Resources path without a file extension; Resources.Load looks for a TextAsset at this path
    /// under a Resources folder.
    /// </summary>
    private string SpecialEventaPathName = "Config/SpecialEventBank";

    /// <summary>
    /// One table row: the fields map to CSV columns 0 to 13 in declaration order, and the *Func
    /// fields hold names of methods on this class that are looked up at run time.
    /// </summary>
    public struct SpecialEventSt
    {
        public int Index;
        public e_EventTypeE EventType;
        public QuestionModel.EventType QuestionType;
        public float Weight;
        public QuestionModel.Stage LimitStage;
        /// <summary>
        /// Name of a public static method on this class that takes (string, SpecialEventSt,
        /// PersonModel.PersonSt); LookupSpecialEvent casts its result to bool, so it has to return
        /// bool.
        /// </summary>
        public string LimitFunc;
        public string LimitFuncPara;
        public string Question;
        public string Ans1;
        /// <summary>
        /// Name of a public static method that takes (int, string); ActionSpecialEvent runs it with
        /// the answer number and Ans1FuncPara.
        /// </summary>
        public string Ans1Func;
        public string Ans1FuncPara;
        public string Ans2;
        public string Ans2Func;
        public string Ans2FuncPara;
    }

    /// <summary>
    /// The EventType column must spell one of these names exactly, because Enum.Parse is
    /// case-sensitive by default.
    /// </summary>
    public enum e_EventTypeE
    {
        Question,
        Dialogue

    }

    /// <summary>
    /// Must run before LookupSpecialEvent or GetSEByIndex, which see an empty bank until it does;
    /// calling it again reloads the table from scratch.
    /// </summary>
    public void InitModel()
    {
        InitSpecialEventBank();
    }

    private void InitSpecialEventBank()
    {
        // Set this to true to log the Index of each loaded row.
        bool showLog = false;

        // Clearing first means a repeated load does not add duplicate rows.
        if (SpecialEventBank.Count > 0)
        {
            SpecialEventBank.Clear();
        }

        List<string[]> csvData = new List<string[]>();
        TextAsset QuestionBankAsset = Resources.Load<TextAsset>(SpecialEventaPathName);
        if (!QuestionBankAsset)
        {
            Debug.Log("QuestionBank file open failed");
        }
        // The text is split on CRLF only, so the asset needs Windows line endings; with bare LF
        // line endings the whole file becomes one line.
        string[] tArrLine = QuestionBankAsset.text.Split(new[] { "\r\n" }, StringSplitOptions.None);
        // The same struct is reused for every row, and List.Add stores a copy of the value, so
        // overwriting it for the next row leaves earlier entries intact; all 14 fields are
        // assigned before Add, as the compiler requires for a local struct that was never
        // initialised.
        SpecialEventSt scTemp;


        for (int i = 0; i < tArrLine.Length; i++)
        {
            // This is a plain comma split with no quote handling, so no cell, including question
            // or answer text, may contain a comma.
            csvData.Add(tArrLine[i].Split(','));
        }


        // Starting at 2 skips two header lines; any row whose first cell is not an integer, such
        // as a blank last line, is skipped as well.
        for (int i = 2; i < csvData.Count; i++)
        {
            int tempPint;
            if (int.TryParse(csvData[i][0], out tempPint))
            {
                scTemp.Index = tempPint;
                // From here tempPint serves as a column cursor: 1 EventType, 2 QuestionType, 3
                // Weight, 4 LimitStage, 5 and 6 LimitFunc and its parameter, 7 Question, 8 to 10
                // answer 1, 11 to 13 answer 2; a row needs at least 14 cells or the indexing
                // throws.
                tempPint = 1;
                // Enum.Parse throws on an unknown name, and the exception ends the load for every
                // later row too.
                scTemp.EventType = (e_EventTypeE)Enum.Parse(typeof(e_EventTypeE), csvData[i][tempPint]);
                tempPint++;
                scTemp.QuestionType = (QuestionModel.EventType)Enum.Parse(typeof(QuestionModel.EventType), csvData[i][tempPint]);
                tempPint++;
                // The table's '.' decimal point is read the same on every device locale.
                scTemp.Weight = float.Parse(csvData[i][tempPint], CultureInfo.InvariantCulture);
                tempPint++;
                scTemp.LimitStage = (QuestionModel.Stage)Enum.Parse(typeof(QuestionModel.Stage), csvData[i][tempPint]);
                tempPint++;
                scTemp.LimitFunc = csvData[i][tempPint];
                tempPint++;
                scTemp.LimitFuncPara = csvData[i][tempPint];
                tempPint++;
                scTemp.Question = csvData[i][tempPint];
                tempPint++;
                scTemp.Ans1 = csvData[i][tempPint];
                tempPint++;
                scTemp.Ans1Func = csvData[i][tempPint];
                tempPint++;
                scTemp.Ans1FuncPara = csvData[i][tempPint];
                tempPint++;
                scTemp.Ans2 = csvData[i][tempPint];
                tempPint++;
                scTemp.Ans2Func = csvData[i][tempPint];
                tempPint++;
                scTemp.Ans2FuncPara = csvData[i][tempPint];
                tempPint++;

                if (showLog)
                {
                    Debug.Log("SpecialEventBank index = " + scTemp.Index);
                }
                SpecialEventBank.Add(scTemp);
            }
        }
    }


    /// <summary>
    /// Returns, in bank order, every row of the requested type whose stage fits
    /// QuestionModel.gameStage and whose LimitFunc returns true. m_Para is passed to LimitFunc as
    /// its third argument, so for the l_ methods it must be a PersonModel.PersonSt. An empty list
    /// means no row qualified.
    /// </summary>
    public List<SpecialEventSt> LookupSpecialEvent(e_EventTypeE m_EventType, object m_Para)
    {



        List<SpecialEventSt> tReturn = new List<SpecialEventSt>();

        // Names are resolved on this class only, and Invoke is called with a null target, so each
        // LimitFunc must name a public static method declared here.
        System.Type self = typeof(SpecialEventModel);


        foreach (SpecialEventSt tempSe in SpecialEventBank)
        {
            if (tempSe.EventType == m_EventType)
            {
                if (m_EventType == e_EventTypeE.Dialogue)
                {
                    m_Para = (PersonModel.PersonSt)m_Para;
                }
                bool PreJudge = true;
                // Stage filter. all always passes, Game passes in either Develop or Opera, and
                // any other value needs an exact match with the current stage.
                switch (tempSe.LimitStage)
                {
                    case QuestionModel.Stage.all:
                        break;
                    case QuestionModel.Stage.Game:
                        if ((QuestionModel.gameStage != QuestionModel.Stage.Develop) && (QuestionModel.gameStage != QuestionModel.Stage.Opera))
                        {
                            PreJudge = false;
                        }
                        break;
                    default:
                        if (tempSe.LimitStage != QuestionModel.gameStage)
                        {
                            PreJudge = false;
                        }
                        break;
                }

                if (PreJudge)
                {
                    // GetMethod with a name alone throws AmbiguousMatchException if that name is
                    // overloaded, so condition method names must stay unique.
                    MethodInfo mi = self.GetMethod(tempSe.LimitFunc);
                    if (mi == null)
                    {
                        Debug.Log("Func " + tempSe.LimitFunc + " Not Found");
                        // A misspelled function name is logged and that row is skipped, and the
                        // lookup continues with the next row.
                        continue;
                    }
                    else
                    {
                        // The argument array must match (string, SpecialEventSt, PersonSt) in that
                        // order; if the types do not match, Invoke throws ArgumentException.
                        if ((bool)mi.Invoke(null, new object[] { tempSe.LimitFuncPara, tempSe, m_Para }))
                        {
                            tReturn.Add(tempSe);
                        }
                    }
                }
            }

        }
        return tReturn;

    }

    /// <summary>
    /// Runs the answer function that a row names, for example Ans1Func with Ans1FuncPara, as a
    /// static call with (m_Ans, m_AnsFuncPara); an unknown name is only logged.
    /// </summary>
    public void ActionSpecialEvent(int m_Ans, string m_AnsFunc, string m_AnsFuncPara, SpecialEventSt _SETemp)
    {

        System.Type self = typeof(SpecialEventModel);

        MethodInfo mi = self.GetMethod(m_AnsFunc);
        if (mi == null)
        {
            Debug.Log("Func " + m_AnsFunc + " Not Found");

        }
        else
        {
            mi.Invoke(null, new object[] { m_Ans, m_AnsFuncPara });
        }
    }

    /// <summary>
    /// Linear search that returns the first row with this Index; when nothing matches it returns a
    /// default struct with Index 0 and null strings, which a caller cannot tell apart from a real
    /// row numbered 0.
    /// </summary>
    public SpecialEventSt GetSEByIndex(int m_Index)
    {
        SpecialEventSt tReturn = new SpecialEventSt();
        foreach (SpecialEventSt tTemp in SpecialEventBank)
        {
            if (tTemp.Index == m_Index)
            {
                tReturn = tTemp;
                break;
            }
        }
        return tReturn;
    }

    /// <summary>
    /// Builds a world event from a row for the given person. Text, weight, stage limit and answer
    /// callbacks are copied, and the scene limit is all. The four result arrays are zero-filled at
    /// their model sizes, so the answers carry no stat changes of their own. QuestionType and
    /// LimitFunc are not carried over.
    /// </summary>
    public WorldEventsModel.WorldEventsSt SEToWorldEvent(SpecialEventSt m_SE, int m_PersonIndex)
    {
        WorldEventsModel.WorldEventsSt tReturn = new WorldEventsModel.WorldEventsSt();


        string Plat = "ave";


        GameManage.GameState _LimitScence = GameManage.GameState.all;

        float[] ResPersonDataAns1 = new float[PersonModel.PersonDataCount];

        float[] ResProjectDataAns1 = new float[QuestionModel.dataCount];

        float[] ResPersonDataAns2 = new float[PersonModel.PersonDataCount];

        float[] ResProjectDataAns2 = new float[QuestionModel.dataCount];


        tReturn = new WorldEventsModel.WorldEventsSt
        {
            index = m_SE.Index,
            PersonIndex = m_PersonIndex,
            Plat = Plat,

            LimitgameStage = m_SE.LimitStage,
            LimitScence = _LimitScence,
            Weight = m_SE.Weight,
            Dialog = m_SE.Question,
            Ans1 = m_SE.Ans1,
            ResPersonDataAns1 = ResPersonDataAns1,
            ResProjectDataAns1 = ResProjectDataAns1,
            CallBackAns1 = m_SE.Ans1Func,
            CallBack1Para = m_SE.Ans1FuncPara,
            Ans2 = m_SE.Ans2,
            ResPersonDataAns2 = ResPersonDataAns2,
            ResProjectDataAns2 = ResProjectDataAns2,
            CallBackAns2 = m_SE.Ans2Func,
            CallBack2Para = m_SE.Ans2FuncPara


        };



        return tReturn;
    }

    public QuestionModel.QuestionSt SEToQuestion(SpecialEventSt m_SE)
    {
        QuestionModel.QuestionSt tReturn = new QuestionModel.QuestionSt();




        return tReturn;
    }

    public SpecialEventSt WorldEventToSE(WorldEventsModel.WorldEventsSt m_WE)
    {
        SpecialEventSt tReturn = new SpecialEventSt();




        return tReturn;
    }

    public SpecialEventSt QuestionToSE(QuestionModel.QuestionSt m_Q)
    {
        SpecialEventSt tReturn = new SpecialEventSt();




        return tReturn;
    }



    /// <summary>
    /// Passes only when m_Person.index is -1. Both of the event's trigger keys must also be
    /// unreported by isTiggerQuestion at week 20; for example, Index 7 checks keys 14 and 15.
    /// Finally, the ParkDailog video must be ready and its ad cooldown must have passed.
    /// </summary>
    public static bool l_PassbyAds(string m_Para, SpecialEventSt m_SE, PersonModel.PersonSt m_Person)
    {
        bool temp = false;
        if (m_Person.index != -1)
        {
            temp = false;

        }
        else
        {

            // Each check runs only if the previous one passed, so the ad calls are skipped as soon
            // as a key is reported.
            temp = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2, week = 20f });
            if (!temp)
            {

            }
            else
            {
                temp = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2 + 1, week = 20f });
                if (!temp)
                {


                }
                else
                {
                    string videoCodID = AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.ParkDailog);
                    temp = AdsManager.instance.isVideoReady(videoCodID);
                    if (!temp)
                    {
                    }
                    else
                    {
                        temp = AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.ParkDailog);

                    }
                }
            }
        }

        return temp;

    }


    /// <summary>
    /// Same chain as l_PassbyAds, but for a person with the Design profession, using week 50 and
    /// the EmployDailog video.
    /// </summary>
    public static bool l_DeAds(string m_Para, SpecialEventSt m_SE, PersonModel.PersonSt m_Person)
    {
        bool temp = false;

        if (m_Person.profession != PersonModel.vocation.Design)
        {
            temp = false;

        }
        else
        {

            temp = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2, week = 50f });
            if (!temp)
            {

            }
            else
            {
                temp = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2 + 1, week = 50f });
                if (!temp)
                {

                }
                else
                {
                    string videoCodID = AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog);
                    temp = AdsManager.instance.isVideoReady(videoCodID);
                    if (!temp)
                    {
                    }
                    else
                    {
                        temp = AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.EmployDailog);
                    }
                }
            }
        }

        return temp;

    }



    /// <summary>
    /// Program variant of the chain, with one extra rule at the end: it fails when
    /// QuestionModel.currentData[2] is below 30.
    /// </summary>
    public static bool l_PrAds(string m_Para, SpecialEventSt m_SE, PersonModel.PersonSt m_Person)
    {
        bool temp = false;

        if (m_Person.profession != PersonModel.vocation.Program)
        {
            temp = false;
        }
        else
        {


            temp = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2, week = 50f });
            if (!temp)
            {

            }
            else
            {
                temp = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2 + 1, week = 50f });
                if (!temp)
                {

                }
                else
                {
                    string videoCodID = AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog);
                    temp = AdsManager.instance.isVideoReady(videoCodID);
                    if (!temp)
                    {
                    }
                    else
                    {
                        temp = AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.EmployDailog);
                        if (!temp)
                        {
                        }
                        else
                        {
                            // For example, currentData[2] = 25 turns an otherwise passing result
                            // into false, while exactly 30 still passes.
                            if (QuestionModel.currentData[2] < 30f)
                            {
                                temp = false;
                            }
                        }
                    }
                }
            }
        }
        return temp;

    }

    /// <summary>
    /// Draw variant of the chain, with no extra stat rule.
    /// </summary>
    public static bool l_DrAds(string m_Para, SpecialEventSt m_SE, PersonModel.PersonSt m_Person)
    {
        bool temp = false;

        if (m_Person.profession != PersonModel.vocation.Draw)
        {
            temp = false;

        }
        else
        {
            temp = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2, week = 50f });
            if (!temp)
            {

            }
            else
            {
                temp = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2 + 1, week = 50f });
                if (!temp)
                {

                }
                else
                {
                    string videoCodID = AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog);
                    temp = AdsManager.instance.isVideoReady(videoCodID);
                    if (!temp)
                    {
                    }
                    else
                    {
                        temp = AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.EmployDailog);

                    }
                }
            }
        }
        return temp;

    }

    /// <summary>
    /// Opera variant of the chain, with no extra stat rule.
    /// </summary>
    public static bool l_OpAds(string m_Para, SpecialEventSt m_SE, PersonModel.PersonSt m_Person)
    {
        bool temp = false;

        if (m_Person.profession != PersonModel.vocation.Opera)
        {
            temp = false;

        }
        else
        {
            temp = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2, week = 50f });
            if (!temp)
            {

            }
            else
            {
                temp = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2 + 1, week = 50f });
                if (!temp)
                {

                }
                else
                {
                    string videoCodID = AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog);
                    temp = AdsManager.instance.isVideoReady(videoCodID);
                    if (!temp)
                    {
                    }
                    else
                    {
                        temp = AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.EmployDailog);
                    }
                }
            }
        }
        return temp;

    }

    /// <summary>
    /// Matches the person by the roleTitle string rather than by profession; after the usual chain
    /// it fails when currentData[3] is above 80, while exactly 80 passes.
    /// </summary>
    public static bool l_HrAds(string m_Para, SpecialEventSt m_SE, PersonModel.PersonSt m_Person)
    {
        bool temp = false;

        if (m_Person.roleTitle != "人力")
        {
            temp = false;

        }
        else
        {
            temp = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2, week = 50f });
            if (!temp)
            {

            }
            else
            {
                temp = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2 + 1, week = 50f });
                if (!temp)
                {

                }
                else
                {
                    string videoCodID = AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog);
                    temp = AdsManager.instance.isVideoReady(videoCodID);
                    if (!temp)
                    {
                    }
                    else
                    {
                        temp = AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.EmployDailog);
                        if (!temp)
                        {
                        }
                        else
                        {
                            if (QuestionModel.currentData[3] > 80f)
                            {
                                temp = false;
                            }
                        }
                    }
                }
            }
        }
        return temp;

    }



    /// <summary>
    /// Answer function with no effect, for rows whose answer needs none; it keeps the (int, string)
    /// signature that ActionSpecialEvent invokes.
    /// </summary>
    public static void a_Nothing(int m_Ans, string m_Para)
    {






    }

    /// <summary>
    /// Instance form of the trigger-key check with a caller-chosen week and scene: it returns false
    /// as soon as key Index*2 or Index*2+1 is reported, and otherwise returns the cooldown result.
    /// Unlike the l_ methods it does not call isVideoReady, and the int week converts implicitly to
    /// the float field.
    /// </summary>
    public bool AdsLoadCheck(int m_Eindex, int m_week, AdsManager.VideoSceneName m_VSN)
    {
        bool tReturn = true;
        tReturn = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_Eindex * 2, week = m_week });
        if (!tReturn)
        {
            return tReturn;
        }
        tReturn = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_Eindex * 2 + 1, week = m_week });
        if (!tReturn)
        {
            return tReturn;

        }
        tReturn = AdsManager.instance.isTimeOverforAdsDure(m_VSN);

        return tReturn;

    }





    /// <summary>
    /// Answer function whose parameter chooses the ad scene and reward: ParkDailog uses its own
    /// scene, each EmployDailog* value uses the EmployDailog scene with its own reward key, and any
    /// other value only records the click.
    /// </summary>
    public static void a_ShowAds(int m_Ans, string m_Para)
    {

        // The click is recorded before the switch, so it is logged even for an unknown parameter
        // or a video that never reports back.
        YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Click, m_Para);

        switch (m_Para)
        {
            case "ParkDailog":
                // _VideoName is declared in this case but assigned in the later cases too, because
                // all switch sections share one scope; each closure captures the value set by
                // whichever case ran.
                AdsManager.VideoSceneName _VideoName = (AdsManager.VideoSceneName)Enum.Parse(typeof(AdsManager.VideoSceneName), m_Para);
                AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VideoName), delegate (string code)
                {
                    // The show time and reward are applied only inside the message box callback,
                    // which is registered from within the video callback, so neither happens
                    // unless both callbacks fire.
                    UIManager.instance.ShowMessageBox("获得奖励：玩家额外增加！", "确定", null, delegate (GameObject a)
                    {
                        AdsManager.instance.setAdsShowTime(_VideoName);
                        AdsManager.instance.GiveReward("Player");
                    });
                });




                break;
            case "EmployDailogDe":
                _VideoName = AdsManager.VideoSceneName.EmployDailog;
                AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VideoName), delegate (string code)
                {
                    UIManager.instance.ShowMessageBox("获得奖励：玩家额外增加！", "确定", null, delegate (GameObject a)
                    {
                        AdsManager.instance.setAdsShowTime(_VideoName);
                        AdsManager.instance.GiveReward("Player");
                    });
                });



                break;

            case "EmployDailogPr":
                _VideoName = AdsManager.VideoSceneName.EmployDailog;
                AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VideoName), delegate (string code)
                {
                    UIManager.instance.ShowMessageBox("获得奖励：问题额外减少！", "确定", null, delegate (GameObject a)
                    {
                        AdsManager.instance.setAdsShowTime(_VideoName);
                        AdsManager.instance.GiveReward("Bug");
                    });
                });


                break;
            case "EmployDailogDr":
                _VideoName = AdsManager.VideoSceneName.EmployDailog;
                AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VideoName), delegate (string code)
                {
                    UIManager.instance.ShowMessageBox("获得奖励：排名额外上升！", "确定", null, delegate (GameObject a)
                    {
                        AdsManager.instance.setAdsShowTime(_VideoName);
                        AdsManager.instance.GiveReward("Rank");
                    });
                });



                break;
            case "EmployDailogOp":
                _VideoName = AdsManager.VideoSceneName.EmployDailog;
                AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VideoName), delegate (string code)
                {
                    UIManager.instance.ShowMessageBox("获得奖励：资金额外增加！", "确定", null, delegate (GameObject a)
                    {
                        AdsManager.instance.setAdsShowTime(_VideoName);
                        AdsManager.instance.GiveReward("Income");
                    });
                });



                break;

            case "EmployDailogHr":
                _VideoName = AdsManager.VideoSceneName.EmployDailog;
                AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VideoName), delegate (string code)
                {
                    UIManager.instance.ShowMessageBox("获得奖励：士气额外提高！", "确定", null, delegate (GameObject a)
                    {
                        AdsManager.instance.setAdsShowTime(_VideoName);
                        AdsManager.instance.GiveReward("Morale");
                    });
                });


                break;

            default:
                break;
        }



    }





}
