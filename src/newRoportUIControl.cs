/*
 * Shows a report panel and, when destroyed, passes its stored year, month, week and weeks-passed
 * values to UIManager.showPlatReport. initUI must run first so those values are set; the Report
 * game state is added there and removed in OutAnim.
 */
using UnityEngine;
using UnityEngine.UI;

public class newRoportUIControl : MonoBehaviour
{
    private int yearCurr = 0;
    private int monthCurr = 0;
    private int weekCurr = 0;
    private int weekPass = 0;
    private UIManager uim;
    private GameManage.GameState lastGameState;
    // Start is called before the first frame update
    void Start()
    {
        uim = GameObject.Find("uiManager").GetComponent<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void initUI(int m_yearCurr, int m_monthCurr, float m_weekCurr, int m_weekPass)
    {
        yearCurr = m_yearCurr;
        monthCurr = m_monthCurr;
        // The fractional week is floored, so 3.7 is stored as 3.
        weekCurr = Mathf.FloorToInt(m_weekCurr);
        weekPass = m_weekPass;

        lastGameState = GameManage.gameState;
        GameManage.instance.AddGameState(GameManage.GameState.Report);
        GetComponent<Animation>().Play("UIEnterAnim");
    }
    public void OutAnim()
    {
        uim.PlayOnButtonAudio();
        GameManage.instance.RemoveGameState(GameManage.GameState.Report);
        GetComponent<Animation>().Play("UIOutAnim");
    }
    public void DestroyThis()
    {
        uim.showPlatReport(yearCurr, monthCurr, weekCurr, weekPass);
        Destroy(gameObject);
    }
}
