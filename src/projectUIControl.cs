/*
 * Builds the project summary panel: the start-to-current date range, game name, rank, total DAU,
 * the sum of GameProfit and LongProfit, the week count and a weekly DAU histogram. All of it is
 * read from the GameManage, QuestionModel and UIManager singletons. EnterAnim adds the Report game
 * state before filling the data, and DestroyThis removes it.
 */
using UnityEngine;
using UnityEngine.UI;
public class projectUIControl : MonoBehaviour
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
    ///<summary>EnterAnim</summary>
    public void EnterAnim ()
    {
        GameManage.instance.AddGameState(currGameState);
        InitData();

        GetComponent<Animation>().Play("UIEnterAnim");
    }
    ///<summary>initData</summary>
    public void InitData ()
    {
        transform.Find("back/Info/time").GetComponent<Text>().text
            = string.Format("{0}年{1}月 - {2}年{3}月",GameManage.instance.yearStart.ToString(),GameManage.instance.monthStart.ToString() ,GameManage.instance.yearCurr,GameManage.instance.monthCurr);
        transform.Find("back/Info/ProjectName").GetComponent<Text>().text
            = "《" + QuestionModel.instance.gameName + "》";

        transform.Find("back/Info/Rank/num").GetComponent<Text>().text
            = QuestionModel.instance.countRank(QuestionModel.instance.rankMax).ToString("f0");
        transform.Find("back/Info/DAUSum/num").GetComponent<Text>().text
            = UIManager.instance.dataNormali(QuestionModel.instance.dauSum,1);
        transform.Find("back/Info/profit/num").GetComponent<Text>().text
            = UIManager.instance.dataNormali((QuestionModel.instance.GameProfit+QuestionModel.instance.LongProfit),1);
        transform.Find("back/Info/week/num").GetComponent<Text>().text
            = QuestionModel.instance.GameWeek.ToString("f0") + "周";

        // The histogram scale is the peak DAU but never below 1,000,000: with a peak of 400,000, a
        // week of 200,000 is 50 units tall, and with a peak of 2,000,000, a week of 500,000 is
        // 62.5.
        float maxDau = QuestionModel.instance.dauMax > 1000000 ? QuestionModel.instance.dauMax : 1000000;

        // A bar object named "dauPanel (i)" must exist under the histogram for each entry of
        // dauEveryWeek.
        for (int i = 0; i < QuestionModel.instance.dauEveryWeek.Length ; i++)
        {
            // The sizeDelta width is zero, so only the height carries data, up to 250 units at the
            // scale maximum.
            transform.Find(string.Format("back/histogramPanel/histograms/dauPanel ({0})/dau",i)).GetComponent<RectTransform>().sizeDelta
                = new Vector2(0,(QuestionModel.instance.dauEveryWeek[i]/ maxDau) * 250);
            
        }
    }
    ///<summary>OutAnim</summary>
    public void OutAnim ()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }
    ///<summary>DestroyThis</summary>
    public void DestroyThis ()
    {
        GameManage.instance.RemoveGameState(currGameState);
        Destroy(gameObject);
    }
}
