/*
 * Drives the growth screen, which animates the boss's four capabilities and a gold coin counter
 * from their stored values toward newly earned goals. enterAnim loads levels, experience and
 * thresholds from BossModel and draws them. SetGoal and SetGoldCoin then set the targets and raise
 * the moving flags. While isMoveing holds, Update calls MoveExp and MoveGoldCoin on a roughly 0.05
 * second tick, redrawing bars, numbers and level-up markers as levels are crossed. The parallel
 * arrays share one index per capability, and the BossModel.BossCapa enum names double as the child
 * object names under the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class growUIcontrol : MonoBehaviour
{
    //每次GrowUI都要从bossModel中获得一次数值
    private float[] BossCapa = new float[BossModel.BossCapaCount];//bossModel总等级
    private float[] BossExp = new float[BossModel.BossCapaCount];//bossmodel当前等级经验
    private float[] BossLevel = new float[BossModel.BossCapaCount];//bossmodel当前等级
    /// <summary>
    /// BossLevelExp and BossNextLevelExp are thresholds on the same scale as BossExp, marking the
    /// start of the current level and of the next one; progress is measured between them.
    /// </summary>
    private float[] BossNextLevelExp = new float[BossModel.BossCapaCount];//bossmodel升级经验
    private float[] BossLevelExp = new float[BossModel.BossCapaCount];//boss当前等级经验

    /// <summary>
    /// Experience each capability should reach by the end of the animation, computed by
    /// BossModel.CountExpInc.
    /// </summary>
    private float[] GoalExp = new float[BossModel.BossCapaCount];

    private float GoldCoinGoal = 0;
    private float GoldCoinCurr = 0;

    private QuestionModel questionM;
    private BossModel BossM;
    private UIManager uiM;

    /// <summary>
    /// isMoves marks capabilities still climbing, isMoveing gates the Update tick and isMovesGold
    /// marks the coin counter; GetMoveResult combines the per-capability and coin flags.
    /// </summary>
    private bool[] isMoves = new bool[BossModel.BossCapaCount];
    private bool isMoveing = false;
    private bool isMovesGold = false;
    private float moveTime = 0;
    // Start is called before the first frame update
    void Start()
    {
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        moveTime += Time.deltaTime;
        // Time gathers every frame, but a step runs only after more than 0.05 s has built up while
        // something moves, so values advance at most about twenty times a second whatever the
        // frame rate.
        if (moveTime > 0.05f && isMoveing) {
            MoveExp();
            MoveGoldCoin();
            moveTime = 0;
        }
    }
    //只在TestScene中进行数值初始化
    public void TestInit() {
        BossCapa = new float[BossModel.BossCapaCount] { 10, 2500000, 15, 25 };
        BossExp = new float[BossModel.BossCapaCount] { 10, 50, 30, 60 };
        BossLevel = new float[BossModel.BossCapaCount] { 0, 0, 0, 0 };
        BossLevelExp = new float[BossModel.BossCapaCount] { 0, 0, 0, 0 };
        BossNextLevelExp = new float[BossModel.BossCapaCount] { 100, 100, 100, 100 };

        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        GoalExp= BossM.CountExpInc(100000, 100000, 200,80);
    }
    //每次进入GrowUI的图像，得到游戏中当前bossModel中的数值和获得每个数值应当获得的升级经验：captain n boss是否升级
    public void enterAnim() {
        moveTime = 0;
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        RoleModel.ImageGroup roleImage = BossM.BossImage;
        GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/role").GetComponent<RoleUIControl>().ShowImage(roleImage);

        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        GameObject.Find("gameManage").GetComponent<GameManage>();
        BossCapa = BossM.GetCapaNum();
        BossExp = BossM.GetCapaExp();
        BossLevel = BossM.GetCapaLevel();
        // Thresholds must come from the loaded levels before ShowExp divides by their difference,
        // and BossExp must be loaded before SetGoal compares goals against it.
        BossLevelExp = BossM.LevelNeedExp(BossLevel);
        BossNextLevelExp = BossM.NextLevelNeedExp(BossLevel);
        ShowNum();
        ShowExp();
        // Hide every level-up marker; MoveExp shows a marker again when its capability crosses a
        // level.
        for (int i = 0; i < BossModel.BossCapaCount; i++) { ShowLevelUp(i,false); }
        SetGoal();
        SetGoldCoin();
        GetComponent<Animation>().Play("commonUIEnterAnim");
        if (SoundContrl.instance.GetSoundState()) {
            transform.Find("Gen/Panel").GetComponent<AudioSource>().Play();
        }
        // The gold reward button appears only when the GrowGold rewarded video reports ready.
        if (AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.GrowGold)))
        {
            ShowAdsButton();
        }
        else {
            HideAdsButton();
        }
    }
    public void outAnim() {
        uiM.PlayOnButtonAudio();
        GetComponent<Animation>().Play("commonUIOutAnim");
    }
    //destory the growUI，get the bossModel next peroidNum.目的是切换到bossUI
    public void Destorythis() {
        // Switch the game to the boss UI before this panel is destroyed.
        GameObject.Find("gameManage").GetComponent<GameManage>().ChangeUIToBoss();
        Destroy(gameObject);
    }
    public void SetGoal() {
        GoalExp=BossM.CountExpInc(questionM.dauSum, questionM.incomeSum, questionM.CapaSum, GameObject.Find("gameManage").GetComponent<GameManage>().weekCurr);
        Debug.Log("----------------------------Grow UI-------------------------------");
        Debug.Log("Dau: " + questionM.dauSum + "   ,   exp:  " + (GoalExp[0]-BossExp[0]) + "   ,  GoalExp:  " + GoalExp[0] + "  ，  Level:  " + BossLevel[0]+"   ,  Num: "+BossCapa[0]);
        Debug.Log("Income: " + questionM.incomeSum + "   ,   exp:  " + (GoalExp[1] - BossExp[1]) + "   ,  GoalExp:  " + GoalExp[1] + "  ，  Level:  " + BossLevel[1] + "   ,  Num: " + BossCapa[1]);
        Debug.Log("CapaSum: " + questionM.CapaSum + "   ,   exp:  " + (GoalExp[2] - BossExp[2]) + "   ,  GoalExp:  " + GoalExp[2] + "  ，  Level:  " + BossLevel[2] + "   ,  Num: " + BossCapa[2]);
        Debug.Log("Week: " + GameObject.Find("gameManage").GetComponent<GameManage>().weekCurr + "   ,   exp:  " + (GoalExp[3] - BossExp[3]) + "   ,  GoalExp:  " + GoalExp[3] + "  ，  Level:  " + BossLevel[3] + "   ,  Num: " + BossCapa[3]);
        SaveDataModel.SaveData();
        for (int i = 0; i < BossModel.BossCapaCount; i++) {
            // Only capabilities whose goal exceeds their current experience animate, and any such
            // capability also starts the shared tick.
            if (GoalExp[i] > BossExp[i]) { isMoves[i] = true; isMoveing = true; }
        }
    }
    public void MoveExp() {
        for (int i = 0; i < BossModel.BossCapaCount; i++) {
            // Each tick moves one twentieth of the current level's span, so a level takes twenty
            // ticks: with thresholds 0 and 100 the step is 5.
            float moveNum = (BossNextLevelExp[i] - BossLevelExp[i]) / 20;
            // When the remaining gap is under one step, including a gap of zero or less,
            // experience is set exactly to the goal and the flags are recomputed; the panel's
            // sound stops once nothing, coins included, is still moving.
            if (GoalExp[i] - BossExp[i] < moveNum) { BossExp[i] = GoalExp[i]; isMoves[i] = false; isMoveing = GetMoveResult();
                if (!isMoveing)
                {
                    transform.Find("Gen/Panel").GetComponent<AudioSource>().Stop();
                }
            }
            else { BossExp[i] += moveNum; }
            // Crossing the next threshold raises the level by one, shows its marker and refetches
            // capability values and both thresholds for the new level, so at most one level is
            // gained per capability per tick.
            if (BossExp[i] >= BossNextLevelExp[i]) { BossLevel[i]++; ShowLevelUp(i, true); BossCapa = BossM.LevelToCapa(BossLevel); BossLevelExp = BossM.LevelNeedExp(BossLevel); BossNextLevelExp = BossM.NextLevelNeedExp(BossLevel); }
        }
        ShowExp();
        ShowNum();
    }
    public void SetGoldCoin()
    {
        // The counter starts from the coin total already stored and climbs toward CountGoldCoin's
        // result for the current week.
        GoldCoinCurr = BossM.GoldCoin;
        ShowGoldCoin();
        GoldCoinGoal = BossM.CountGoldCoin(GameObject.Find("gameManage").GetComponent<GameManage>().weekCurr);
        isMovesGold = true;
    }
    public void MoveGoldCoin() {
        if (GoldCoinCurr < GoldCoinGoal)
        {
            // Half a coin per tick, about ten a second; the display floors, so the shown number
            // changes every second tick.
            GoldCoinCurr += 0.5f;
            ShowGoldCoin();
        }
        else { isMovesGold = false; }
    }
    public void ShowGoldCoin() {
        GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/GoldCoin/Num").GetComponent<Text>().text = Mathf.FloorToInt(GoldCoinCurr).ToString();
    }
    public bool GetMoveResult()
    {
        bool isMove = false;
        for (int i = 0; i < BossModel.BossCapaCount; i++) { if (isMoves[i]) { isMove = true; break; } }
        if (isMovesGold) { isMove = true; }
        return isMove;
    }
    public void ShowExp() {
        for(int i= 0; i < BossModel.BossCapaCount; i++)
        {
            GameObject BarMask = GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/" + ((BossModel.BossCapa)i).ToString() + "/BarPanel/mask");
            // Bar width is progress through the current level scaled to 66.7 units: 30 experience
            // between thresholds 0 and 100 gives 20.01.
            float BarMaskSizeX = (BossExp[i] - BossLevelExp[i]) / (BossNextLevelExp[i] - BossLevelExp[i]) * 66.7f;
            BarMask.GetComponent<RectTransform>().sizeDelta = new Vector2(BarMaskSizeX, 8.6f);
        }
    }
    public void ShowLevelUp(int index,bool state) {
        GameObject GainLevelUp = GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/" + ((BossModel.BossCapa)index).ToString());
        if (state)
        {
            // A 7 by 7 size shows the level-up marker and 0 by 0 hides it, without deactivating
            // the object.
            GainLevelUp.transform.Find("LevelUp").GetComponent<RectTransform>().sizeDelta = new Vector2(7, 7);
        }
        else { GainLevelUp.transform.Find("LevelUp").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0); }
    }
    public void ShowNum() {
        for (int i = 0; i< BossModel.BossCapaCount; i++)
        {
            GameObject gainNum = GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/" + ((BossModel.BossCapa)i).ToString() + "/Num");
            UIManager um = GameObject.Find("uiManager").GetComponent<UIManager>();
            gainNum.GetComponent<Text>().text = um.dataNormali(BossCapa[i], 1);
        }
    }
    public void HideAdsButton() {
        // Scaling the reward button to zero hides it; ShowAdsButton sets its reward image,
        // restores scale one and logs an ad-show event.
        GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/GoldCoin/Reward").GetComponent<RectTransform>().localScale = Vector2.zero;
    }
    public void ShowAdsButton()
    {
        GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/GoldCoin/Reward/Image").GetComponent<Image>().sprite
            = AdsManager.instance.getVideoRewardImage(AdsManager.VideoSceneName.GrowGold.ToString());
        GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/GoldCoin/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
        YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, AdsManager.VideoSceneName.GrowGold.ToString());
    }
    public void AddGoldCoin()
    {
        AdsManager.instance.GiveReward("Gold");
        // After the reward, the goal becomes BossModel's updated coin total, and both flags are
        // raised so Update resumes counting toward it.
        GoldCoinGoal = BossModel.instance.GoldCoin;
        ShowGoldCoin();
        isMovesGold = true;
        isMoveing = true;
    }
}
