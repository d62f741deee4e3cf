/*
 * Fills the company ranking board. EnterAnim pushes the Report state and calls InitData. InitData
 * asks GameManage for the player's rank from the company name and currentData[1], stores it, and
 * keeps the best rank seen. It then writes names and formatted assets from CompanyAssestsList into
 * eleven rows. DestroyThis pops the Report state.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompanyRankUIControl : MonoBehaviour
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

    //进入动画
    public void EnterAnim()
    {
        GameManage.instance.AddGameState(currGameState);
        InitData();
        this.GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void InitData()
    {
        int m_rank = GameManage.instance.CountCompanyRank(QuestionModel.instance.companyName, QuestionModel.currentData[1]);
        QuestionModel.instance.CompanyRank = m_rank;

        // Ranks are zero-based and lower is better, so CompanyRankMax holds the best rank reached.
        // Moving from 5 to 3 stores 3, and a later 8 leaves it at 3.
        if (QuestionModel.instance.CompanyRank < QuestionModel.instance.CompanyRankMax)
        {
            QuestionModel.instance.CompanyRankMax = QuestionModel.instance.CompanyRank;
        }

        // m_rank is the zero-based list position. Outside the top ten, the first ten rows show the
        // leaders. Row 11 shows the player with their real rank.
        if (m_rank >= 10)
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel" + (i + 1).ToString() + "/CompanyName").GetComponent<Text>().text = GameManage.instance.CompanyAssestsList[i].CompanyName;
                GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel" + (i + 1).ToString() + "/CompanyAssests").GetComponent<Text>().text = UIManager.instance.dataNormali(GameManage.instance.CompanyAssestsList[i].Assests, 1);
            }
            GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel11/CompanyName").GetComponent<Text>().text = QuestionModel.instance.companyName;
            GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel11/CompanyAssests").GetComponent<Text>().text = UIManager.instance.dataNormali(QuestionModel.currentData[1], 1);
            // Shown one-based, so an m_rank of 14 displays as 15.
            GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel11/RankNum").GetComponent<Text>().text = (m_rank + 1).ToString();
        }
        else
        {
            // Inside the top ten, the first eleven list entries are shown directly, so the list
            // must hold at least eleven companies.
            for (int i = 0; i < 11; i++)
            {
                GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel" + (i + 1).ToString() + "/CompanyName").GetComponent<Text>().text = GameManage.instance.CompanyAssestsList[i].CompanyName;
                GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel" + (i + 1).ToString() + "/CompanyAssests").GetComponent<Text>().text = UIManager.instance.dataNormali(GameManage.instance.CompanyAssestsList[i].Assests, 1);
            }

            // Row 11's rank label is set back to 11, because the other branch writes the player's
            // real rank there.
            GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel11/RankNum").GetComponent<Text>().text = "11";
        }
    }

    //出去动画
    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        this.GetComponent<Animation>().Play("UIOutAnim");
    }

    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(currGameState);
        Destroy(gameObject);
    }
}
