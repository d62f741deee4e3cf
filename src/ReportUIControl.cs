/*
 * Shows the periodic report. enterAnim fills four metrics with their figures and a
 * before-and-after bar chart, lists the pending comments, and gives the bottom button one of two
 * random actions. initHistogram draws one metric against a running maximum and returns the new
 * maximum, which enterAnim stores in QuestionModel so later reports share the scale. The button
 * either opens the tactic panel or plays the exit animation; Destorythis pops the Report state
 * that enterAnim pushed.
 */
using System;
using UnityEngine;

public class ReportUIControl : MonoBehaviour
{
    /*Vars*/
    private GameManage gameM;
    private UIManager uiManager;
    private commentModel commentM;   // In GameObject: questionModel.

    [Header("评论对象组件")]
    public GameObject informaUIPre;
    GameObject informaUI;
    public GameObject tacticUIPre;  //战略调整UI
    GameObject tacticUI;

    /// <summary>
    /// Bar width in pixels for a value equal to the current maximum.
    /// </summary>
    float histogramLength = 300;

    /// <summary>
    /// Percent chance that the report button opens the tactic panel.
    /// </summary>
    float tacticProba = 50f;    //触发战略调整事件的概率


    private GameManage.GameState lastGameState;

    private QuestionModel questionM;

    /*Function*/
    // Start is called before the first frame update
    void Start()
    {
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        commentM = GameObject.Find("questionModel").GetComponent<commentModel>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Index: 0: cur income, 1: last income, 2: cur dau, 3: last dau, 4: cur ranking, 5: last ranking, 6: cur bug, 7: last bug.
    public void enterAnim(float[] reportData, string timePass)
    {
        // reportData must hold at least eight entries in the order listed above; each metric pairs
        // its current value at an even index with its previous value right after it.
        uiManager = GameObject.Find("uiManager").GetComponent<UIManager>();
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();


        GameManage.instance.AddGameState(GameManage.GameState.Report);

        // 显示数字.
        transform.Find("timeRoundTxt").GetComponent<UnityEngine.UI.Text>().text = timePass;
        transform.Find("income/data").GetComponent<UnityEngine.UI.Text>().text = uiManager.dataNormali(reportData[0], 1);
        questionM.incomeReportMax = initHistogram("income", reportData[1], reportData[0], questionM.incomeReportMax);
        transform.Find("dau/data").GetComponent<UnityEngine.UI.Text>().text = uiManager.dataNormali(reportData[2], 1);
        questionM.DauReportMax = initHistogram("dau", reportData[3], reportData[2], questionM.DauReportMax);
        transform.Find("ranking/data").GetComponent<UnityEngine.UI.Text>().text = reportData[4].ToString("f0");
        questionM.assessReportMax = initHistogram("ranking", reportData[5], reportData[4], questionM.assessReportMax);
        transform.Find("bug/data").GetComponent<UnityEngine.UI.Text>().text = uiManager.dataNormali(reportData[6], 1);
        questionM.bugReportMax = initHistogram("bug", reportData[7], reportData[6], questionM.bugReportMax);

        // 初始化评论列表.
        initCommentList();
        transform.Find("commentPanel/Scrollbar").GetComponent<UnityEngine.UI.Scrollbar>().value = 1f;

        // 设置检查报告中的button.随机.
        float proba = UnityEngine.Random.Range(0, 100);
        GameObject button = transform.Find("Button").gameObject;
        if (proba <= tacticProba)
        {
            button.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "战略调整";
            // AddListener adds to any existing listeners; outAnimOnInvoke clears them before
            // switching the button to outAnim.
            button.transform.Find("Button").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(createTacticUI);
        }
        else
        {
            button.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "回复“1”";
            button.transform.Find("Button").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(outAnim);
        }

        // 播放动画
        GetComponent<Animation>().Play("reportEnterAnim");
    }

    // 现在已经有范围了，前三个数据根据范围初始化进度条.
    // endNum是目前最新数据，startNum是之前的数据，max用于做比例
    private float initHistogram(string type, float startNum, float endNum, float max)
    {

        // 解决没有设置max的情况和没有设置startNum而设置了endNum
        if (max == 0)
        {
            // Falls back from max to startNum, then endNum, then 1, so an all-zero first report
            // still divides safely, e.g. max 0, start 0, end 40 gives max 40.
            max = startNum;
        }
        if (max == 0)
        {
            max = endNum;
        }
        // 解决全部都未初始化的情况
        if (max == 0)
        {
            max = 1;
        }

        // 进度条一直无法降低。。
        var compareMax = startNum > endNum ? startNum : endNum;
        // When both values are under half the maximum, the scale shrinks by 30 percent per report
        // except for bug, e.g. max 100 with values 30 and 40 becomes 70; a value above max then
        // raises max to that value.
        if (compareMax < max / 2)
        {
            // 减少浪费
            if (type != "bug") max *= 0.7f;
        }
        if (compareMax > max)
        {
            max = compareMax;
        }

        float baseLength, curDecLength, curDecPos, curDecArrowLength, curDecArrowPos, curIncLength, curIncPos, curIncArrowLength, curIncArrowPos;
        // Growth: the bar shows the previous value and an inc segment for the gain starts where it
        // ends. With max 100, start 50 and end 80 this gives base 150, inc 90 and the arrow at 150
        // + 90 - 9 = 231.
        if (startNum <= endNum)
        { // 正增长

            // 当前数值和之前数值的进度条长度
            baseLength = startNum / max * histogramLength;
            baseLength = baseLength < 0 ? 0 : baseLength;
            // 当前数值第一段的长度:降低部分
            curDecLength = 0;
            curDecPos = baseLength;
            // 当前数值第一段的箭头长度
            curDecArrowLength = 0;
            curDecArrowPos = baseLength;
            // 当前数值第二段的长度:增加部分
            curIncLength = (endNum - startNum) / max * histogramLength;
            curIncPos = baseLength;
            // 当前数值第二段的箭头长度
            if (curIncLength > 12)
            {
                // Arrows appear only when their segment is longer than 12 pixels; shorter ones get
                // zero width.
                curIncArrowLength = 15f;
            }
            else
            {
                curIncArrowLength = 0;
            }
            curIncArrowPos = baseLength + curIncLength - 9;
        }
        else
        {

            // 当前数值和之前数值的进度条长度
            baseLength = endNum / max * histogramLength;
            baseLength = baseLength < 0 ? 0 : baseLength;
            // 当前数值第一段的长度:降低部分
            curDecLength = (startNum - endNum) / max * histogramLength;
            // Decline: the bar shows the new value and a dec segment covers the drop. Negative
            // values clamp the base to 0, so a negative start draws no dec segment, and a positive
            // start with a negative end draws only the start's length, e.g. start 20, end -10, max
            // 100 gives base 0 and dec 60.
            if (startNum < 0) curDecLength = 0;
            if (startNum > 0 && endNum < 0) curDecLength = startNum / max * histogramLength;
            curDecPos = baseLength;
            // 当前数值第一段的箭头长度
            if (curDecLength > 12)
            {
                curDecArrowLength = 15f;
            }
            else
            {
                curDecArrowLength = 0;
            }
            // The dec arrow sits 9 pixels right of the base end, while the inc arrow sits 9 pixels
            // left of the inc segment's end.
            curDecArrowPos = baseLength + 9;
            // 当前数值第二段的长度:增加部分
            curIncLength = 0;
            curIncPos = baseLength;
            // 当前数值第二段的箭头长度
            curIncArrowLength = 0;
            curIncArrowPos = baseLength;
        }
        // Expects curr, dec, decArrow, inc and incArrow children under type/histogram; bars are 25
        // pixels tall and arrows 15.
        transform.Find(type + "/histogram/curr").GetComponent<RectTransform>().sizeDelta = new Vector2(baseLength, 25);
        transform.Find(type + "/histogram/dec").GetComponent<RectTransform>().sizeDelta = new Vector2(curDecLength, 25);
        transform.Find(type + "/histogram/dec").GetComponent<RectTransform>().localPosition = new Vector3(curDecPos, 0, 0);
        transform.Find(type + "/histogram/decArrow").GetComponent<RectTransform>().sizeDelta = new Vector2(curDecArrowLength, 15);
        transform.Find(type + "/histogram/decArrow").GetComponent<RectTransform>().localPosition = new Vector3(curDecArrowPos, 0, 0);
        transform.Find(type + "/histogram/inc").GetComponent<RectTransform>().sizeDelta = new Vector2(curIncLength, 25);
        transform.Find(type + "/histogram/inc").GetComponent<RectTransform>().localPosition = new Vector3(curIncPos, 0, 0);
        transform.Find(type + "/histogram/incArrow").GetComponent<RectTransform>().sizeDelta = new Vector2(curIncArrowLength, 15);
        transform.Find(type + "/histogram/incArrow").GetComponent<RectTransform>().localPosition = new Vector3(curIncArrowPos, 0, 0);

        // The possibly raised or shrunk max is returned for the caller to store.
        return max;
    }

    private void initCommentList()
    {
        // insertSysComment is called before commentList is read, so any entry it adds appears in
        // this report.
        commentM = GameObject.Find("questionModel").GetComponent<commentModel>();

        // 尝试插入sysComment.
        commentM.insertSysComment();

        // 生成评论UI.
        foreach (commentModel.commentSt comment in commentM.commentList)
        {
            informaUI = GameObject.Instantiate(informaUIPre, Vector2.zero, Quaternion.identity);
            informaUI.transform.SetParent(GameObject.Find("Canvas/Gen/reportPanel/commentPanel/mask/comPanel").transform, false);
            informaUI.name = "informaBack";
            // Each entry becomes the first child, so the last comment in the list appears at the
            // top.
            informaUI.transform.SetAsFirstSibling();

            informaUI.transform.Find("roleName").GetComponent<UnityEngine.UI.Text>().text = comment.Title + " " + comment.Name;
            GameObject.Find("questionModel").GetComponent<BossModel>().AddRoleName(comment.Name);
            informaUI.transform.Find("roleUI/mask/role").GetComponent<RoleUIControl>().ShowImage(GameObject.Find("questionModel").GetComponent<RoleModel>().GetNature(comment.Image));

            // Hides the stars after the rating, e.g. Star 3 hides start4 and start5; a Star of 5
            // or more hides none.
            for (int j = comment.Star; j < 5; j++)
            {
                informaUI.transform.Find("start/start" + (j + 1)).gameObject.SetActive(false);
            }
            informaUI.transform.Find("information").GetComponent<UnityEngine.UI.Text>().text = comment.Information;


        }
        // Clearing the list after building the UI keeps each comment out of later reports.
        commentM.commentList.Clear();
    }

    /// <summary>
    /// Opens the tactic panel as the topmost child of Canvas/Gen and initializes it, with the
    /// report still open underneath.
    /// </summary>
    void createTacticUI()
    {
        uiManager.PlayOnButtonAudio();
        tacticUI = GameObject.Instantiate(tacticUIPre, Vector2.zero, Quaternion.identity);
        tacticUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        tacticUI.name = "tacticPanel";
        tacticUI.transform.SetAsLastSibling();

        tacticUI.GetComponent<tacticUIControl>().initTacticUI();
        UIManager.instance.PlayUIEnterAudio();
    }

    // 用于战略调整出现后点击报告页面的回复“1”，因为删除了报告页面，attach一个新的Invoke.
    public void outAnimOnInvoke()
    {
        GameObject button = transform.Find("Button/Button").gameObject;
        button.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        button.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(outAnim);
        Invoke("outAnim", 0.5f);
    }
    public void outAnim()
    {
        uiManager.PlayOnButtonAudio();
        GetComponent<Animation>().Play("reportOutAnim");
    }

    /// <summary>
    /// Pops the Report state that enterAnim pushed, then destroys the panel.
    /// </summary>
    void Destorythis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.Report);
        Destroy(gameObject);
    }

    // tip.
    public void OnHelpButton(GameObject obj)
    {
        uiManager.PlayOnButtonAudio();
        // obj must have a child named Help that carries a ReportHelpAnim clip.
        obj.transform.Find("Help").GetComponent<Animation>().Play("ReportHelpAnim");
    }
}
