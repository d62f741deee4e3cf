/*
 * Shows the company report panel. enterAnim adds the Report game state, fills the cost and morale
 * labels from QuestionModel.currentData and plays the entry animation. Destorythis removes that
 * state again and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class companydataUIControl : MonoBehaviour {
    GameManage gameM;
    QuestionModel QuestionM;
    UIManager UIM;

    GameManage.GameState lastGameState;
	// Use this for initialization
	void Start () {
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void enterAnim()
    {
        // The lookups are repeated here, so enterAnim works even if it runs before Start.
        QuestionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        UIM = GameObject.Find("uiManager").GetComponent<UIManager>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        GameManage.instance.AddGameState(GameManage.GameState.Report);
        // Cost is slot 8 times reportUnit divided by 4: a value of 100 with reportUnit 2 gives 50
        // before dataNormali formats it.
        transform.Find("Panel/cost/num").GetComponent<Text>().text = UIM.dataNormali(QuestionModel.currentData[8] * gameM.reportUnit / 4f, 1);
        transform.Find("Panel/morale/num").GetComponent<Text>().text = QuestionModel.currentData[3].ToString("f0") + "%";
        GetComponent<Animation>().Play("companydataEnterAnim");
    }

    public void outAnim()
    {
        gameObject.GetComponent<Animation>().Play("companydataOutAnim");
    }

    void Destorythis()
    {
        // Removing Report here balances the AddGameState call in enterAnim.
        GameManage.instance.RemoveGameState(GameManage.GameState.Report);
        Destroy(gameObject);
    }
}
