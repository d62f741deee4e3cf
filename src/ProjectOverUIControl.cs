/*
 * Shows the end-of-project report. EnterAnim registers the Report game state, fills the panel from
 * GameManage and QuestionModel and plays the enter animation. DestroyThis removes the same state
 * along with the panel, so each EnterAnim pairs with one DestroyThis.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProjectOverUIControl : MonoBehaviour
{

    GameManage.GameState currGameState = GameManage.GameState.Report;
    // Start is called before the first frame update
    void Start()
    {
           
    }

    // Update is called once per frame
    void Update()
    {
           
    }
    /// <summary>
    /// 进入动画
    /// </summary>
    public void EnterAnim()
    {
        GameManage.instance.AddGameState(currGameState);
        InitData();
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void InitData()
    {
        transform.Find("back/Info/time").GetComponent<Text>().text = string.Format("{0}年{1}月 - {2}年{3}月", GameManage.instance.yearStart, GameManage.instance.monthStart, GameManage.instance.yearCurr, GameManage.instance.monthCurr);
        transform.Find("back/Info/ProjectName").GetComponent<Text>().text = "《" + QuestionModel.instance.gameName + "》";
        // Rank, DAU sum and profit are shown without decimals or through UIManager's number
        // formatter.
        transform.Find("back/Info/Rank/num").GetComponent<Text>().text = QuestionModel.instance.countRank(QuestionModel.instance.rankMax).ToString("f0");
        transform.Find("back/Info/DAUSum/num").GetComponent<Text>().text = UIManager.instance.dataNormali( QuestionModel.instance.dauSum,1);
        transform.Find("back/Info/profit/num").GetComponent<Text>().text = UIManager.instance.dataNormali( QuestionModel.instance.GameProfit,1);
        if (QuestionModel.instance.GameWeek >= QuestionModel.instance.gameDura)
        {
            // Long-term profit appears only once the game has run its full duration, estimated as
            // the last week's DAU times 20; e.g. 30000 gives 600000. Otherwise that field keeps
            // whatever text it already had.
            float _tempprofit = QuestionModel.instance.dauEveryWeek[QuestionModel.instance.dauEveryWeek.Length - 1] * 20f;
            transform.Find("back/Info/Longprofit/num").GetComponent<Text>().text = UIManager.instance.dataNormali( _tempprofit,1); 
        }
        transform.Find("back/Info/week/num").GetComponent<Text>().text = QuestionModel.instance.GameWeek.ToString("f0") +"周";
        float _tempDauMax;
        // Bars are scaled against the larger of the peak DAU and one million. For example, a peak
        // of 800000 scales by 1E6, so a week of 500000 draws 125 units high.
        if (QuestionModel.instance.dauMax > 1E6f)
        {
            _tempDauMax = QuestionModel.instance.dauMax;

        }
        else
        {
            _tempDauMax = 1E6f;
        }
        for (int i = 0; i < QuestionModel.instance.dauEveryWeek.Length; i++)
        {
            // Needs one child named "dauPanel (i)" for each entry of dauEveryWeek. A missing child
            // makes Find return null and throws here.
            transform.Find(string.Format("back/histogramPanel/histograms/dauPanel ({0})/dau", i)).GetComponent<RectTransform>().sizeDelta = new Vector2(0f, (QuestionModel.instance.dauEveryWeek[i] / _tempDauMax) * 250);
        }

    }
    /// <summary>
    ///  出去动画
    /// </summary>
    public void OutAnim()
    {
        GetComponent<Animation>().Play("UIOutAnim");
    }
    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(currGameState);
        Destroy(this.gameObject);
    }
}
