/*
 * Fills the game data report panel from QuestionModel and plays its enter and out animations. The
 * Report game state is added in enterAnim and removed in Destorythis.
 */
using UnityEngine;
using UnityEngine.UI;
public class gamedataUIControl : MonoBehaviour {
    private GameManage gameM;
    private QuestionModel QuestionM;
    private UIManager UIM;
    private GameManage.GameState lastGameState;
    // Start is called before the first frame update
    void Start()
    {
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void enterAnim() {
        QuestionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        UIM = GameObject.Find("uiManager").GetComponent<UIManager>();
        lastGameState = GameManage.gameState;
        GameManage.instance.AddGameState(GameManage.GameState.Report);
        // Retention is a fraction shown as a percent with one decimal, so 0.4 reads 40.0%. ARPU
        // keeps two decimals, while new users and peak DAU are formatted by dataNormali.
        transform.Find("Panel/remain/num").GetComponent<Text>().text = (QuestionM.remainNum * 100).ToString("f1")+"%";
        transform.Find("Panel/ARPU/num").GetComponent<Text>().text = QuestionM.ARPUNum.ToString("f2");
        transform.Find("Panel/DNU/num").GetComponent<Text>().text = UIM.dataNormali(QuestionM.DUNNum,1);
        Debug.Log("QuestionM.DUNNum :" + QuestionM.DUNNum);
        transform.Find("Panel/DAUMax/num").GetComponent<Text>().text = UIM.dataNormali(QuestionM.dauMax,1);
        GetComponent<Animation>().Play("gamedataEnterAnim");
    }
    public void outAnim() {
        gameObject.GetComponent<Animation>().Play("gamedataOutAnim");
    }
    void Destorythis() {
        GameManage.instance.RemoveGameState(GameManage.GameState.Report);
        Destroy(gameObject);
    }
}
