/*
 * Loads a CSV table of tactics from Resources into tacticBank, filters it against the current game
 * state, draws three weighted-random candidates, and applies or reverses the chosen one's effects.
 * initModel must run first to fill the bank. lookupThreeTactic then copies the bank, drops the
 * current tactic, filters by game type, week, stage, data limits, profit and earlier triggers, and
 * draws without repeats. changeTacticResult applies a choice's ResultData and named callback and
 * records it in tacticCurr, so rechangeTacticResult can later run the matching "re"-prefixed
 * callback. Callback arguments are staged in temp fields because Unity's Invoke calls a method by
 * name without parameters.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class tacticModel : MonoBehaviour
{
    //先列一个tacticBank
    [SerializeField]
    public List<tacticSt> tacticBank = new List<tacticSt>();
    /// <summary>
    /// Holds the last three draws from lookupThreeTactic; the same list object is cleared and
    /// refilled on each call, so a caller holding it sees it change.
    /// </summary>
    public List<tacticSt> tacticResult = new List<tacticSt>();
    /// <summary>
    /// Path under a Resources folder, without extension, passed to Resources.Load&lt;TextAsset&gt;.
    /// </summary>
    private string tacticBankPathName = "Config/TacticBank";

    /// <summary>
    /// One row of the tactic table; -1 in WeekMax, profitMax or the upper column of LimitData means
    /// no upper bound, and Index 0 stands for no tactic.
    /// </summary>
    [System.Serializable]
    public struct tacticSt
    {
        public int Index;
        public float Weight;
        public string WeightFunc;
        public float WeightFuncPara;
        public QuestionModel.GameType Type;
        public string Title;
        public string Information;
        public float WeekMin;
        public float WeekMax;
        public QuestionModel.Stage StageLimit;
        /// <summary>
        /// Per data slot, [j,0] is the minimum and [j,1] the maximum allowed for
        /// QuestionModel.currentData[j].
        /// </summary>
        public float[,] LimitData;
        public float profitMin;
        public float profitMax;
        /// <summary>
        /// Amounts applied to the data slots through changeAllData when the tactic is chosen.
        /// </summary>
        public float[] ResultData;
        /// <summary>
        /// Name of a method on this component, run through Invoke; "Null" or "0" means none.
        /// </summary>
        public string Callback;
        public string CBstring1;
        public string CBstring2;
        public float CBNum1;
        public float CBNum2;
        public float CBNum3;
        public float CBNum4;
        public float CBNum5;
        /// <summary>
        /// Prerequisite triggers; a tactic with any entries passes only if one of them matches
        /// questionM.isProjectTigger within its week window.
        /// </summary>
        public List<QuestionModel.tiggerType> paraPreQuestion;
    }





    //obj
    public static tacticModel instance;
    //cache
    private string tempCBFunc;
    /// <summary>
    /// Staged arguments for the callback named in tempCBFunc, read by callbacks such as CapaUp
    /// (tempCBNum1) and changeEmphasis (tempCBStr1).
    /// </summary>
    private float[] tempCBResult;
    private string tempCBStr1;
    private string tempCBStr2;
    private float tempCBNum1;
    private float tempCBNum2;
    private float tempCBNum3;
    private float tempCBNum4;
    private float tempCBNum5;
    //curr
    public tacticSt tacticCurr;
    private QuestionModel questionM;
    private GameManage gameM;
    private void Awake()
    {
        // Static handle for other components; it is set in Awake so it exists before any Start
        // runs.
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Found by GameObject name; filtrateTacticList and the callbacks use these references, so
        // they depend on Start having run.
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void cleatList()
    {
        // Index 0 marks no current tactic, so rechangeTacticResult skips the undo and
        // removeTacticfromList removes nothing for it.
        tacticCurr.Index = 0;
         
    }
    public void initModel()
    {
        // The current tactic is reset before the bank is rebuilt from the file.
        cleatList();
        initTacticBank();
    }
    /// <summary>
    /// 从资源文件中读取预设的Tactic
    /// 一定要包含所有资源
    /// </summary>
    private void initTacticBank()
    {
        bool isdebug = false;
        // Reloading replaces the bank rather than appending to it.
        if (tacticBank.Count > 0)
        {
            tacticBank.Clear();
        }
        List<string[]> fileDataList = new List<string[]>();
        TextAsset m_txt = Resources.Load<TextAsset>(tacticBankPathName);
        if (!m_txt)
        {
            Debug.Log("TacticBank file open failed");
        }
        // Rows are split on CRLF only and cells on commas, so no cell can contain a comma.
        string[] fileData = m_txt.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        // One struct is reused for every row; Add stores a copy of it, and the arrays and list are
        // allocated anew for each row so rows don't share them.
        tacticSt tempTactic = new tacticSt();
        //逐行读取数据
        for (int i = 0; i < fileData.Length; i++)
        {
            fileDataList.Add(fileData[i].Split(','));
        }
        //新做的表格单条数据长
        for (int i = 2; i < fileDataList.Count; i++)
        {
            // The loop skips rows 0 and 1; any later row whose first cell is not an integer, such
            // as a blank final line, is ignored.
            int index = 0;
            if (int.TryParse(fileDataList[i][0], out index))
            {
                tempTactic.Index = index;
                tempTactic.Weight = float.Parse(fileDataList[i][1], CultureInfo.InvariantCulture);
                tempTactic.WeightFunc = fileDataList[i][2];
                tempTactic.WeightFuncPara = float.Parse(fileDataList[i][3], CultureInfo.InvariantCulture);
                // Enum.Parse is case-sensitive here and throws on a name that is not in GameType.
                tempTactic.Type = (QuestionModel.GameType)System.Enum.Parse(typeof(QuestionModel.GameType), fileDataList[i][4]);
                tempTactic.Title = fileDataList[i][5];
                tempTactic.Information = fileDataList[i][6];
                tempTactic.WeekMin = float.Parse(fileDataList[i][7], CultureInfo.InvariantCulture);
                tempTactic.WeekMax = float.Parse(fileDataList[i][8], CultureInfo.InvariantCulture);
                tempTactic.StageLimit = (QuestionModel.Stage)System.Enum.Parse(typeof(QuestionModel.Stage), fileDataList[i][9]);
                // Sized on each load from QuestionModel.dataCount, which also sets how many
                // columns the limit and result blocks use.
                tempTactic.LimitData = new float[QuestionModel.dataCount, 2];

                // From here on the column cursor depends on dataCount: with dataCount 9, limits
                // fill columns 10-27, profit 28-29 and results 30-38.
                index = 10;//变为转移光标量

                //导量限制，包括研发进度（已完成） 和营销量（预期市场规模），都是一个和 负一 的对比
                for (int j = 0; j < QuestionModel.dataCount; j++)
                {
                    tempTactic.LimitData[j, 0] = float.Parse(fileDataList[i][index], CultureInfo.InvariantCulture);
                    tempTactic.LimitData[j, 1] = float.Parse(fileDataList[i][index + 1], CultureInfo.InvariantCulture);
                    index += 2;
                }

                tempTactic.profitMin = float.Parse(fileDataList[i][index], CultureInfo.InvariantCulture);
                tempTactic.profitMax = float.Parse(fileDataList[i][index + 1], CultureInfo.InvariantCulture);
                index += 2;

                //结果导量
                tempTactic.ResultData = new float[QuestionModel.dataCount];
                for (int j = 0; j < QuestionModel.dataCount; j++)
                {
                    tempTactic.ResultData[j] = float.Parse(fileDataList[i][index], CultureInfo.InvariantCulture);
                    index++;
                }
                tempTactic.Callback = fileDataList[i][index];//返回函数
                tempTactic.CBstring1 = fileDataList[i][index + 1];
                tempTactic.CBstring2 = fileDataList[i][index + 2];
                // Callback numbers are parsed as integers and stored as floats, so these cells
                // must hold whole numbers.
                tempTactic.CBNum1 = int.Parse(fileDataList[i][index + 3]);
                tempTactic.CBNum2 = int.Parse(fileDataList[i][index + 4]);
                tempTactic.CBNum3 = int.Parse(fileDataList[i][index + 5]);
                tempTactic.CBNum4 = int.Parse(fileDataList[i][index + 6]);
                tempTactic.CBNum5 = int.Parse(fileDataList[i][index + 7]);

                // Skips the callback name, two strings, five numbers and the count cell, leaving
                // index - 1 on the prerequisite count. With dataCount 9, Callback is column 39,
                // the count is 47 and pairs start at 48.
                index += 9;
                tempTactic.paraPreQuestion = new List<QuestionModel.tiggerType>();
                int paraPreQuestionCount = 0;
                // A count cell that is not an integer leaves the prerequisite list empty, which
                // filtrateTacticList treats as no prerequisite.
                if (int.TryParse(fileDataList[i][index - 1], out paraPreQuestionCount))
                {
                    for (int j = 0; j < paraPreQuestionCount; j++)
                    {
                        if (isdebug)
                        {
                            Debug.Log("QuestionCount:" + paraPreQuestionCount + "  index:" + index);

                        }
                        // Each prerequisite takes two cells: the trigger index, then its week
                        // window.
                        tempTactic.paraPreQuestion.Add(new QuestionModel.tiggerType { index = int.Parse(fileDataList[i][index]), week = int.Parse(fileDataList[i][index + 1]) });
                        index += 2;
                    }
                }
                if (isdebug)
                {
                    Debug.Log("index:" + tempTactic.Index);
                }
                tacticBank.Add(tempTactic);
            }
        }
        if (isdebug)
        {
            Debug.Log("tacticBankCount: " + tacticBank.Count);
        }
    }
    /// <summary>
    /// 从列表中删除指定Index的策略
    /// </summary>
    /// <param name="m_index"></param>
    /// <param name="m_List"></param>
    private void removeTacticfromList(int m_index, List<tacticSt> m_List)
    {
        // An m_index of 0 leaves the list unchanged, since 0 marks no tactic.
        for (int i = 0; i < m_List.Count; i++)
        {
            tacticSt tempTactic = m_List[i];
            if (m_index != 0)
            {
                if (tempTactic.Index == m_index)
                {
                    m_List.Remove(tempTactic);
                }
            }
        }
    }

    /// <summary>
    /// 查询3个重要事件
    /// </summary>
    /// <returns></returns>
    public List<tacticSt> lookupThreeTactic()
    {
        //先使用随机函数选第一个
        tacticResult.Clear();
        tacticSt result;
        // Working copy, so removals and filtering leave tacticBank intact.
        List<tacticSt> tacticList = new List<tacticSt>(tacticBank.ToArray());
        tacticBank.CopyTo(tacticList.ToArray());
        //清除当前的策略，保证三个策略不相同
        removeTacticfromList(tacticCurr.Index, tacticList);
        //展示的时候才筛选
        tacticList = filtrateTacticList(tacticList);
        // Each draw is removed from the working list so a later draw does not pick it again.
        for (int i = 0; i < 3; i++)
        {
            result = lookupOneTactic(tacticList);
            removeTacticfromList(result.Index, tacticList);
            tacticResult.Add(result);
        }
        return tacticResult;
    }
    /// <summary>
    /// 筛选列表中，并修改
    /// 限制游戏类型
    /// 限制周数
    /// 限制研发进度
    /// 限制修改权重
    /// </summary>
    /// <returns></returns>
    public List<tacticSt> filtrateTacticList(List<tacticSt> m_tacticListTemp)
    {
        // Builds a new list of copies and leaves the input and tacticBank unchanged; a passing
        // tactic's Weight may be replaced by changeWeight.
        List<tacticSt> resultList = new List<tacticSt>();
        foreach (tacticSt t in m_tacticListTemp)
        {
            tacticSt tempTactic = t;
            bool isLimit = true;
            //限制游戏类型
            if (t.Type == QuestionModel.GameType.common || t.Type == questionM.gameType)
            {
                //限制周数
                //先筛选WeekMax，是-1则只看WeekMin
                if (t.WeekMax == -1)
                {
                    // Example: WeekMin 4 with WeekMax -1 passes from week 4 on; WeekMin 4 with
                    // WeekMax 6 passes weeks 4 to 6 only.
                    if (gameM.weekCurr < t.WeekMin)
                    {
                        isLimit = false;
                    }
                }
                else if (gameM.weekCurr < t.WeekMin || gameM.weekCurr > t.WeekMax)
                {
                    isLimit = false;
                }
                //限制游戏阶段
                bool isOk = true;
                // Stage all passes, Game passes in the Develop or Opera stage, and any other limit
                // must equal QuestionModel.gameStage. A stage mismatch drops the tactic without
                // checking the rest.
                if (t.StageLimit != QuestionModel.Stage.all)
                {
                    if (t.StageLimit == QuestionModel.Stage.Game)
                    {
                        if (QuestionModel.gameStage == QuestionModel.Stage.Develop || QuestionModel.gameStage == QuestionModel.Stage.Opera)
                        {
                        }
                        else
                        {
                            isOk = false;
                        }
                    }
                    else if (t.StageLimit != QuestionModel.gameStage)
                    {
                        isOk = false;
                    }

                }

                if (isOk)
                {
                    //限制量
                    for (int j = 0; j < QuestionModel.dataCount; j++)
                    {
                        // Same open-ended rule as the weeks: an upper bound of -1 checks only the
                        // minimum.
                        if (t.LimitData[j, 1] == -1)
                        {
                            if (QuestionModel.currentData[j] < t.LimitData[j, 0])
                            {
                                isLimit = false;
                            }
                        }
                        else if (QuestionModel.currentData[j] < t.LimitData[j, 0] || QuestionModel.currentData[j] > t.LimitData[j, 1])
                        {
                            isLimit = false;
                        }
                    }
                    //预期盈利
                    if (t.profitMax == -1)
                    {
                        if (QuestionModel.instance.GameProfit < t.profitMin)
                        {
                            isLimit = false;
                        }
                    }
                    else if (QuestionModel.instance.GameProfit < t.profitMin || QuestionModel.instance.GameProfit > t.profitMax)
                    {
                        isLimit = false;
                    }
                    //之前的问题

                    bool isReady = false;
                    // With prerequisites, at least one must match a triggered entry by index, and
                    // its week must be -1 or the sum of both weeks must exceed the current week.
                    // Example: ptigger.week 3 and qtigger.week 5 qualify while weekCurr is below
                    // 8.
                    if (t.paraPreQuestion.Count > 0)
                    {
                        foreach (QuestionModel.tiggerType ptigger in t.paraPreQuestion)
                        {
                            if (questionM.isProjectTigger.Count > 0)
                            {
                                foreach (QuestionModel.tiggerType qtigger in questionM.isProjectTigger)
                                {
                                    if (ptigger.index == qtigger.index)
                                    {
                                        if (ptigger.week == -1 || ptigger.week + qtigger.week > gameM.weekCurr)
                                        {
                                            isReady = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (isReady)
                            {
                                break;
                            }
                        }
                        if (!isReady)
                        {
                            isLimit = false;
                        }
                    }
                    if (isLimit)
                    {
                        //权重修改
                        if (tempTactic.WeightFunc != "null")
                        {
                            // The weight is adjusted on the copy, so each call starts again from
                            // the weight in the file.
                            tempTactic.Weight = questionM.changeWeight(tempTactic.WeightFunc, tempTactic.Weight, tempTactic.WeightFuncPara);
                        }
                        resultList.Add(tempTactic);
                    }
                }
            }

        }
        return resultList;
    }

    /// <summary>
    /// 在选择的列表中随机抽取一个
    /// </summary>
    /// <returns></returns>
    private tacticSt lookupOneTactic(List<tacticSt> m_tacticListTemp)
    {
        //计算总权值 
        float totalWight = 0;

        // Roulette selection: each tactic's chance is its Weight divided by the total.
        foreach (tacticSt t in m_tacticListTemp)
        {
            totalWight += t.Weight;
        }
        //随机抽取
        float randomWeight = Random.Range(0f, totalWight);
        float tempWeight = 0;
        //根据随机权值查找对应事件

        foreach (tacticSt t in m_tacticListTemp)
        {
            tempWeight += t.Weight;
            // Example: weights 1 and 3 give a total of 4; a roll of 2.5 passes the first (running
            // sum 1) and returns the second (running sum 4).
            if (tempWeight > randomWeight)
            {
                return t;
            }
        }
        // Reached when no running sum exceeds the roll, as when all weights are 0 (roll 0) or the
        // roll equals the total, since Random.Range includes its float maximum.
        return m_tacticListTemp[0];
    }
    public void setTacticCurr(tacticSt m_tactic)
    {
        tacticCurr = m_tactic;
    }
    /// <summary>
    /// 重新执行上一个策略的结果
    /// </summary>
    public void rechangeTacticResult()
    {
        // Undoes only the callback side of the current tactic through its "re"-prefixed method;
        // ResultData is not reversed here.
        if (tacticCurr.Index != 0)
        {
            if (tacticCurr.Callback != "Null" && tacticCurr.Callback != "0")
            {
                callback(tacticCurr.Callback, "re", tacticCurr.ResultData, tacticCurr.CBstring1, tacticCurr.CBstring2, tacticCurr.CBNum1, tacticCurr.CBNum2, tacticCurr.CBNum3, tacticCurr.CBNum4, tacticCurr.CBNum5);
            }
        }

    }
    public void changeTacticResult(tacticSt m_tactic)
    {
        // ResultData is applied before the callback, and tacticCurr is replaced last so that a
        // later rechangeTacticResult undoes this tactic.
        questionM.changeAllData("self", m_tactic.ResultData, true);
        if (m_tactic.Callback != "Null" && m_tactic.Callback != "0")
        {
            callback(m_tactic.Callback, "forward", m_tactic.ResultData, m_tactic.CBstring1, m_tactic.CBstring2, m_tactic.CBNum1, m_tactic.CBNum2, m_tactic.CBNum3, m_tactic.CBNum4, m_tactic.CBNum5);
        }
        setTacticCurr(m_tactic);
    }
    public void callback(string funcName, string dir, float[] result, string string1, string string2, float num1, float num2, float num3, float num4, float num5)
    {
        Debug.Log("CallBack:re" + funcName);
        if (dir == "re")
        {
            // Example: Callback "headhunter" runs headhunter forward and reheadhunter in reverse.
            tempCBFunc = "re" + funcName;
        }
        else
        {
            tempCBFunc = funcName;
        }
        tempCBResult = result;
        tempCBStr1 = string1;
        tempCBStr2 = string2;
        tempCBNum1 = num1;
        tempCBNum2 = num2;
        tempCBNum3 = num3;
        tempCBNum4 = num4;
        tempCBNum5 = num5;
        // Invoke takes only a method name, so the arguments above are staged in fields for the
        // callback to read.
        Invoke(tempCBFunc, 0f);
    }
    /// <summary>
    /// 变换重点
    /// </summary>
    public void changeEmphasis()
    {
        // tempCBStr1 must be an exact Emphasis name; the reverse resets to Ave rather than
        // restoring an earlier value.
        GameObject.Find("questionModel").GetComponent<QuestionModel>().currEmphasis = (QuestionModel.Emphasis)System.Enum.Parse(typeof(QuestionModel.Emphasis), tempCBStr1);
    }
    public void rechangeEmphasis()
    {
        GameObject.Find("questionModel").GetComponent<QuestionModel>().currEmphasis = QuestionModel.Emphasis.Ave;
    }


    /// <summary>
    /// 宣传
    /// </summary>
    public void publicity()
    {
        // Forward and reverse only log the staged number.
        Debug.Log("publicity : " + tempCBNum1);
    }
    public void republicity()
    {
        Debug.Log("republicity : " + tempCBNum1);
    }
    /// <summary>
    /// 猎头
    /// </summary>
    public void headhunter()
    {
        // Sets the flag, registers 527 with 2 through AddEventToGameTigger, and adds 50000 to data
        // slot 8; reheadhunter clears the flag and subtracts the same 50000.
        questionM.headhunter = true;
        QuestionModel.instance.AddEventToGameTigger(527, 2);
        questionM.changeOneData("self", 50000f, 8, false);
    }

    public void reheadhunter()
    {
        questionM.headhunter = false;
        questionM.changeOneData("self", -50000f, 8, false);
    }

    /// <summary>
    /// Empty reverses, so undoing CapaUp or MoraleUp finds a method by name and changes nothing.
    /// </summary>
    public void reCapaUp()
    {
    }
    public void reMoraleUp()
    {
    }
    public void ProjectOver()
    {
        // Only one message box at a time; its button opens the game-over UI.
        if (!UIManager.instance.isHaveMessage()) {
			
			UIManager.instance.ShowMessageBox ("做不下去了，还是把这个项目结束掉吧...","查看报告",null,(GameObject a) =>
				{
					UIManager.instance.ShowGameOverUI(null, false);
				});
		}
    }

    public void CapaUp()
    {
        // Each employee with Data[0] below 15 gets +1 with a 20% chance, and the loop ends once
        // tempCBNum1 raises are reached. Example: 2 stops after the second raise; with 0 the loop
        // stops after the first employee.
        int addCapaSum = (int)tempCBNum1;
        int nowUp = 0;
        for (int i = 0; i < QuestionModel.instance.employList.Count; i++)
        {
            // The employee record is edited, then passed back through ChangePersonData for the
            // change to take effect.
            PersonModel.PersonSt tempPerson = PersonModel.instance.GetPersonByIndex(QuestionModel.instance.employList[i].PersonIndex);
            if (tempPerson.Data[0] < 15)
            {
                if (Random.Range(0, 100) < 20)
                {
                    tempPerson.Data[0]++;
                    nowUp++;
                     PersonModel.instance.ChangePersonData(tempPerson);
                }
            }
            // The number of raises, not the target, is added to data slot 6.
            if (nowUp >= addCapaSum)
            {
                break;
            }
        }
        //人数也变化了
        QuestionModel.instance.changeOneData("self", nowUp, 6, false);
    }

    /// <summary>
    /// Overload taking an explicit target; 0, the default, falls back to tempCBNum1.
    /// </summary>
    public void CapaUp(int AddCapaSum=0)
    {
        if (AddCapaSum == 0)
        {
            AddCapaSum = (int)tempCBNum1;
        }
        int nowUp = 0;
        for (int i = 0; i < QuestionModel.instance.employList.Count; i++)
        {
            PersonModel.PersonSt tempPerson = PersonModel.instance.GetPersonByIndex(QuestionModel.instance.employList[i].PersonIndex);
            if (tempPerson.Data[0] < 15)
            {
                if (Random.Range(0, 100) < 20)
                {
                    tempPerson.Data[0]++;
                    nowUp++;
                    PersonModel.instance.ChangePersonData(tempPerson);
                }
            }
            if (nowUp >= AddCapaSum)
            {
                break;
            }
        }
        //人数也变化了
        QuestionModel.instance.changeOneData("self", nowUp, 6, false);
    }
    public void MoraleUp()
    {
        // Adds tempCBNum1 to Data[1] of each employee below 100; the check comes before the
        // addition, so 95 plus 10 gives 105.
        int addSum = (int)tempCBNum1;
        for (int i = 0; i < QuestionModel.instance.employList.Count; i++)
        {
            PersonModel.PersonSt tempPerson = PersonModel.instance.GetPersonByIndex(QuestionModel.instance.employList[i].PersonIndex);
            if (tempPerson.Data[1] < 100)
            {
                tempPerson.Data[1] += addSum;
                PersonModel.instance.ChangePersonData(tempPerson);
            }
        }
    }

    /// <summary>
    /// Same as MoraleUp with an explicit amount; 0, the default, uses tempCBNum1.
    /// </summary>
    public void MoraleUp(int AddNum=0)
    {
        if (AddNum == 0)
        {
            AddNum = (int)tempCBNum1;
        }
        for (int i = 0; i < QuestionModel.instance.employList.Count; i++)
        {
            PersonModel.PersonSt tempPerson = PersonModel.instance.GetPersonByIndex(QuestionModel.instance.employList[i].PersonIndex);
            if (tempPerson.Data[1] < 100)
            {
                tempPerson.Data[1] += AddNum;
                PersonModel.instance.ChangePersonData(tempPerson);
            }
        }
    }
}
