/*
 * Builds the record panel. enterAnim looks up the shared models, pushes the Record game state,
 * fills the role and event progress bars and best-ever stats, adds one row per special, then plays
 * the enter animation. OutAnim plays the exit animation, and DestroyThis pops the Record state and
 * destroys the panel. enterAnim must run first, since it assigns the uiM and gameM that the later
 * two use.
 */
using UnityEngine;

public class RecordUIControl : MonoBehaviour
{
    BossModel BossM;
    UIManager uiM;
    public GameObject SpecialPre;
    QuestionModel questionM;
    GameManage gameM;
    GameManage.GameState lastGameState;

    // Start is called before the first frame update
    void Start()
    {
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// References are fetched again here because Unity runs Start just before the first frame after
    /// instantiation, so a caller that invokes this right after Instantiate would otherwise find
    /// BossM unset.
    /// </summary>
    public void enterAnim()
    {
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();

        lastGameState = GameManage.gameState;

        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        // Every push here is paired with the RemoveGameState in DestroyThis.
        gameM.AddGameState(GameManage.GameState.Record);

        InitRecord();
        InitSpecial();

        GetComponent<Animation>().Play("UIEnterAnim");
    }
    public void InitRecord()
    {
        GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordBar1/num").GetComponent<UnityEngine.UI.Text>().text = BossM.RoleNameList.Count + "/" + BossM.RoleCount;
        // Width is the collected share times 81.5. The float cast avoids integer division, e.g. 3
        // of 10 roles gives 0.3 * 81.5 = 24.45 instead of 0.
        GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordBar1/BarPanel/mask").GetComponent<RectTransform>().sizeDelta = new Vector2((float)BossM.RoleNameList.Count / BossM.RoleCount * 81.5f, 6);

        GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordBar2/num").GetComponent<UnityEngine.UI.Text>().text = BossM.EventIndexList.Count + "/" + BossM.EventCount;
        GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordBar2/BarPanel/mask").GetComponent<RectTransform>().sizeDelta = new Vector2((float)BossM.EventIndexList.Count / BossM.EventCount * 81.5f, 6);

        // Shown one above the stored value, e.g. a stored 0 displays as 1.
        GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordNum1/num").GetComponent<UnityEngine.UI.Text>().text = (BossM.HisMaxCompanyRank + 1).ToString("f0");
        GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordNum2/num").GetComponent<UnityEngine.UI.Text>().text = uiM.dataNormali(BossM.HisMaxCompanyAss, 1);
        GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordNum3/num").GetComponent<UnityEngine.UI.Text>().text = BossM.HisMaxRank.ToString("f0");
        GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordNum4/num").GetComponent<UnityEngine.UI.Text>().text = uiM.dataNormali(BossM.HisMaxDauSum, 1);
        GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordNum5/num").GetComponent<UnityEngine.UI.Text>().text = uiM.dataNormali(BossM.HisMaxProfit, 1);
    }
    public void InitSpecial()
    {
        // A row is marked collected only when SpecialGetList has an entry at i and that entry is
        // true, so a shorter list leaves the remaining rows uncollected. SpecialBank needs at
        // least SpecialCount entries.
        for (int i = 0; i < BossModel.SpecialCount; i++)
        {
            GameObject Special = GameObject.Instantiate(SpecialPre, Vector2.zero, Quaternion.identity);
            Special.transform.SetParent(GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/SpecialTitle").transform, false);
            Special.name = "Special";
            Special.transform.SetAsLastSibling();
            if (BossM.SpecialGetList.Length > i)
            {
                if (BossM.SpecialGetList[i])
                {
                    Special.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = BossM.SpecialBank[i].text;
                    // Icons are shown or hidden by size: a zero sizeDelta hides Sign, UnSign or
                    // Get without deactivating them.
                    Special.transform.Find("Sign").GetComponent<RectTransform>().sizeDelta = new Vector2(10.6f, 10.6f);
                    Special.transform.Find("UnSign").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
                    Special.transform.Find("Get").GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
                }
                else
                {
                    Special.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = BossM.SpecialBank[i].text;
                    Special.transform.Find("Sign").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
                    Special.transform.Find("UnSign").GetComponent<RectTransform>().sizeDelta = new Vector2(10.6f, 10.6f);
                    Special.transform.Find("Get").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
                }
            }
            else
            {
                Special.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = BossM.SpecialBank[i].text;
                Special.transform.Find("Sign").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
                Special.transform.Find("UnSign").GetComponent<RectTransform>().sizeDelta = new Vector2(10.6f, 10.6f);
                Special.transform.Find("Get").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
            }
        }
        // Rows are appended rather than replaced, and the content height is 454 + 50 per special +
        // 20, e.g. 10 specials give 974.
        GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel").GetComponent<RectTransform>().sizeDelta = new Vector2(500, 454 + 50 * BossModel.SpecialCount + 20);
    }
    public void OutAnim()
    {
        uiM.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }
    /// <summary>
    /// Uses the gameM set in enterAnim to pop the Record state before destroying the panel.
    /// </summary>
    public void DestroyThis()
    {
        gameM.RemoveGameState(GameManage.GameState.Record);
        Destroy(gameObject);
    }
}
