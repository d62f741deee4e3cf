/*
 * Drives one character's conversation screen: it draws the stored event history as stacked chat
 * bubbles, picks or restores the pending event, shows two answer buttons and applies the chosen
 * answer's effects. EnterAnim starts the flow through InitData, which calls ShowPersonData and
 * ShowPersonDialog and then GetNewEvent or the restore branches, each ending in ShowOneDialog.
 * OnAns handles a button press: it updates stats and models, appends the boss reply through
 * ShowAns, saves, and schedules InvokeShowNextDialog to start the next round. Bubble layout shares
 * DialogHeight and DialogPosList, while CurrPerson, CurrEvent, CurrWorldEvent and CallBackParaTemp
 * carry state between calls, including to callbacks invoked by name from event data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PersonDialogueControl : MonoBehaviour
{
    GameManage.GameState lastGameState;
    /// <summary>
    /// Pushed onto the game-state stack by EnterAnim and removed by DestroyThis, so the two calls
    /// must stay paired.
    /// </summary>
    GameManage.GameState currGameState = GameManage.GameState.Report;

    public GameObject PersonDialogPre;
    public GameObject BossDialogPre;
    public GameObject NoNewDialogPre;
    
    PersonModel.PersonSt CurrPerson;
    RoleModel.ImageGroup PersonImage;
    RoleModel.ImageGroup BossImage;

    PersonModel.EventHisSt CurrEvent;
    WorldEventsModel.WorldEventsSt CurrWorldEvent;

    string CallBackParaTemp;
    
    /// <summary>
    /// Vertical gap in pixels placed above each bubble; it is also added to the running height
    /// after each bubble.
    /// </summary>
    float offset = 20f;
    /// <summary>
    /// Font size used by the row estimate in CountTextRow, and the line height basis (WordSize *
    /// 1.2 = 24 px per row).
    /// </summary>
    int WordSize = 20;
    /// <summary>
    /// Text width in pixels for bubbles; with WordSize 20 it allows 13 characters per row.
    /// </summary>
    float Weight = 260f;
    /// <summary>
    /// Running total of the stacked bubble heights, used as the y offset of the next bubble;
    /// ShowPersonDialog resets it to 0 before redrawing the history.
    /// </summary>
    float DialogHeight;
    /// <summary>
    /// Records a bubble and its intended local position so SetDialoguePanelSize can put each bubble
    /// back after resizing the content panel.
    /// </summary>
    struct DialogPos
    {
        public RectTransform RT;
        public Vector3 Pos;
    }
    /// <summary>
    /// Entries accumulate for the lifetime of this object; destroyed bubbles stay in the list and
    /// are skipped by their null check.
    /// </summary>
    List<DialogPos> DialogPosList = new List<DialogPos>();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    //外部调用动画雏型
    public void EnterAnim(PersonModel.PersonSt Person) {
        // Registers the screen's state before InitData, so anything InitData triggers already sees
        // the Report state.
        GameManage.instance.AddGameState(currGameState);
        BossModel.instance.AddRoleName(Person.name);
        InitData(Person);
        gameObject.GetComponent<Animation>().Play("UIEnterAnim");
    }
    //更改立绘和基础内容
    public void InitData(PersonModel.PersonSt Person) {
        //获取输入角色的角色数据，获取立绘
        CurrPerson = Person;
        // Portraits are fetched once here and reused by every bubble that ShowOneDialog and
        // ShowAns create later.
        PersonImage = RoleModel.instance.GetNature(Person.image);
        BossImage = BossModel.instance.GetBossImage();

        GameObject.Find("Canvas/Gen/PersonDialog/back/RoleName").GetComponent<Text>().text = Person.name;
        GameObject.Find("Canvas/Gen/PersonDialog/back/RoleTitle").GetComponent<Text>().text = Person.roleTitle;
        
        // History is drawn before the pending-event decision below, so a restored unanswered entry
        // already has its bubble and buttons when the branches run.
        ShowPersonData(Person.Data);
        ShowPersonDialog(Person.EventHisList);
        //再反向获取一个新的未选择过的事件并和玩家对话该事件，如果肯定或否定，即产生新的事件和刷新数据，
        //如果NoNew或没响应就产生NoNew文本
        if (Person.EventHisList.Count == 0)
        {
            // An empty history always starts with a freshly drawn event.
            GetNewEvent();
            ShowOneDialog(CurrEvent);
        }
        else  if (Person.EventHisList[Person.EventHisList.Count - 1].Answer != 0)
        {
            // The last entry was answered, so a new entry is appended and shown.
            GetNewEvent();
            ShowOneDialog(CurrEvent);
        }
        else
        {
            //继续空余上层安排的任务
            if (Person.EventHisList[Person.EventHisList.Count - 1].EventIndex < 0)
            {
                // A pending entry with a negative index is replaced only when the world model now
                // offers a positive index; otherwise it stays as drawn by ShowPersonDialog.
                WorldEventsModel.WorldEventsSt e = WorldEventsModel.instance.GetWorldEvent(CurrPerson);

                if (e.index > 0)
                {
                    // The old pending entry is dropped before the replacement is appended, so the
                    // history keeps one unanswered entry at its end.
                    Person.EventHisList.RemoveAt(Person.EventHisList.Count - 1);

                    CurrWorldEvent = e;
                    PersonModel.EventHisSt eventHis = new PersonModel.EventHisSt();
                    eventHis.Answer = 0;
                    eventHis.EventIndex = e.index;
                    eventHis.WorldTime = GameManage.instance.GetWorldTime();
                    CurrEvent = eventHis;
                    CurrPerson.EventHisList.Add(CurrEvent);

                    ShowOneDialog(CurrEvent);
                }
            }
            else if (Person.EventHisList[Person.EventHisList.Count - 1].EventIndex > 50000)
            {
                // A pending entry above 50000 is kept only while the video for EmployDailog is
                // ready; otherwise it is removed and a normal new event takes its place.
                if (!AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog)))
                {
                    Person.EventHisList.RemoveAt(Person.EventHisList.Count - 1);
                    GetNewEvent();
                    ShowOneDialog(CurrEvent);
                }
            }
        }
    }
    /// <summary>
    /// Appends a new unanswered history entry stamped with the current world time and makes it both
    /// CurrEvent and the source of CurrWorldEvent; callers must then call ShowOneDialog to draw it.
    /// </summary>
    public void GetNewEvent()
    {
        WorldEventsModel.WorldEventsSt e = WorldEventsModel.instance.GetWorldEvent(CurrPerson);
        CurrWorldEvent = e;
        PersonModel.EventHisSt eventHis = new PersonModel.EventHisSt();
        eventHis.Answer = 0;
        eventHis.EventIndex = e.index;
        eventHis.WorldTime = GameManage.instance.GetWorldTime();
        CurrEvent = eventHis;
        CurrPerson.EventHisList.Add(CurrEvent);
    }

    /// <summary>
    /// Same as GetNewEvent but always uses the event stored under index -1, which ShowOneDialog
    /// draws as a no-new bubble because its index is not positive.
    /// </summary>
    public void GetEmptyEvent() {
        WorldEventsModel.WorldEventsSt e = WorldEventsModel.instance.GetEventByIndex(-1);
        CurrWorldEvent = e;
        PersonModel.EventHisSt eventHis = new PersonModel.EventHisSt();
        eventHis.Answer = 0;
        eventHis.EventIndex = e.index;
        eventHis.WorldTime = GameManage.instance.GetWorldTime();
        CurrEvent = eventHis;
        CurrPerson.EventHisList.Add(CurrEvent);
    }
    /// <summary>
    /// Sizes the three stat bars as value / max * 80 px wide; for example a Capa of 50 with CapaMax
    /// 100 gives 40 px. Data[0] feeds Capa, Data[1] Morale and Data[2] Favor, so the array needs at
    /// least three entries.
    /// </summary>
    public void ShowPersonData(float[] Data) {
        float DataWordSize = 80f;
        GameObject.Find("Canvas/Gen/PersonDialog/back/Capa/BarPanel/BarMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Data[0] / PersonModel.instance.CapaMax * DataWordSize, 7.4f);
        GameObject.Find("Canvas/Gen/PersonDialog/back/Favor/BarPanel/BarMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Data[2] / PersonModel.instance.FavorMax * DataWordSize, 7.4f);
        GameObject.Find("Canvas/Gen/PersonDialog/back/Morale/BarPanel/BarMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Data[1] / PersonModel.instance.MoraleMax * DataWordSize, 7.4f);
    }
    public void ShowPersonDialog(List<PersonModel.EventHisSt> EventHisList) {
        DialogHeight = 0f;
        int count = EventHisList.Count;
        int InitDialog=0;
        // With 70 entries the loop starts at 20 and draws entries 20 to 69.
        if (count > 50) { InitDialog = count - 50; }//只保留最近的50条消息
        for (int i = InitDialog; i < count; i++)
        {
            ShowOneDialog(EventHisList[i]);
        }
    }
    /// <summary>
    /// Draws one history entry and its follow-up: entries with index 0 draw nothing, answered
    /// entries above 50000 are skipped, positive entries with text get a person bubble, and
    /// anything else gets a no-new bubble. The Answer value then decides whether buttons or the
    /// boss reply are shown.
    /// </summary>
    public void ShowOneDialog(PersonModel.EventHisSt EventHis) {
        
        if (EventHis.EventIndex == 0)
        {
            return;
        }

        if (EventHis.EventIndex > 50000 && EventHis.Answer != 0)
        {
            return;
        }
        // The raw event is passed through standardEvent with the person's name before its text is
        // used.
        WorldEventsModel.WorldEventsSt WorldEvent = WorldEventsModel.instance.standardEvent(WorldEventsModel.instance.GetEventByIndex(EventHis.EventIndex), CurrPerson.name);
        // Must be set here because ShowAns, called below for answered entries, reads the reply
        // text from CurrWorldEvent rather than from its argument.
        CurrWorldEvent = WorldEvent;
        if (EventHis.EventIndex > 0 && WorldEvent.Dialog!="")
        {
            GameObject Dialogue = Instantiate(PersonDialogPre, Vector2.zero, Quaternion.identity);
            Dialogue.transform.SetParent(GameObject.Find("Canvas/Gen/PersonDialog/back/DialoguePanel/mask/DialoguePanel").transform, false);
            Dialogue.name = "Dialogue";
            Dialogue.transform.SetAsLastSibling();
            // Bubbles hang downward from the top, so y is negative: the first bubble sits at -20
            // and later ones go lower as DialogHeight grows.
            Dialogue.GetComponent<RectTransform>().localPosition = new Vector3(-12, -DialogHeight- offset, 0);
            DialogPosList.Add(new DialogPos { RT = Dialogue.GetComponent<RectTransform>(), Pos = new Vector3(-12, -DialogHeight - offset, 0) });
            //初始化对话内容
            string text = WorldEvent.Dialog;
            Dialogue.transform.Find("Text").GetComponent<Text>().text = text;
            // Height follows the row estimate: 30 characters give 3 rows, so 3 * 24 = 72 px for
            // the text; adding one spare row gives 96, the 62 px minimum leaves it at 96, the
            // panel gets 96 / 4 = 24, and DialogHeight grows by 96 + 20 = 116.
            float H = WordSize * 1.2f * CountTextRow(text, WordSize, Weight);
            Dialogue.transform.Find("Text").GetComponent<RectTransform>().sizeDelta = new Vector2(Weight, H);
            H += WordSize * 1.2f;
            H = H > 62 ? H : 62;
            Dialogue.transform.Find("Panel").GetComponent<RectTransform>().sizeDelta = new Vector2(70f, H / 4);
            H += offset;
            DialogHeight += H;
            //初始化头像

            Dialogue.transform.Find("Role/role").GetComponent<RoleUIControl>().ShowImage(PersonImage);
        }
        else 
        {
            // This bubble does not add to DialogHeight, so the next bubble takes the same slot;
            // ShowAns destroys objects tagged NoNewDialog before placing the boss reply.
            GameObject NoNewDialog = Instantiate(NoNewDialogPre, Vector2.zero, Quaternion.identity);
            NoNewDialog.transform.SetParent(GameObject.Find("Canvas/Gen/PersonDialog/back/DialoguePanel/mask/DialoguePanel").transform, false);
            NoNewDialog.name = "NoNewDialog";
            NoNewDialog.transform.SetAsLastSibling();
            NoNewDialog.GetComponent<RectTransform>().localPosition = new Vector3(0, -DialogHeight - offset, 0);
            DialogPosList.Add(new DialogPos { RT = NoNewDialog.GetComponent<RectTransform>(), Pos = new Vector3(0, -DialogHeight - offset, 0) });
            
        }
        // Unanswered entries become CurrEvent and show the buttons; answers 1 and 2 both draw the
        // boss reply. Any other value shows neither.
        switch (EventHis.Answer)
        {
            case 0:
                CurrEvent = EventHis;
                ShowAnsButton(WorldEvent);
                break;
            case 1:
                ShowAns(EventHis);

                break;
            case 2:
                ShowAns(EventHis);

                break;
        }
        SetDialoguePanelSize();
    }
    /// <summary>
    /// Appends the boss reply bubble for an answered entry, using Ans1 or Ans2 of CurrWorldEvent,
    /// so CurrWorldEvent must already describe the answered event. Entries with Answer 0 draw
    /// nothing.
    /// </summary>
    public void ShowAns(PersonModel.EventHisSt Dialog)
    {
        //删除上次承接的匹配对话面板
        if (Dialog.Answer == 0)
        {
            return;
        }
        // Clears every no-new bubble first, since such bubbles occupy the slot the reply is about
        // to take.
        if (GameObject.FindGameObjectWithTag("NoNewDialog")) {
            GameObject[] NoNewDialog = GameObject.FindGameObjectsWithTag("NoNewDialog");
            foreach (GameObject item in NoNewDialog) { Destroy(item); }
        }

        //向完整对话框里面产生boss选择的预制
        //计算和准备面板信息
        GameObject BossDialogue = Instantiate(BossDialogPre, Vector2.zero, Quaternion.identity);
        BossDialogue.transform.SetParent(GameObject.Find("Canvas/Gen/PersonDialog/back/DialoguePanel/mask/DialoguePanel").transform, false);
        BossDialogue.name = "DialogueBoss";
        BossDialogue.transform.SetAsLastSibling();
        BossDialogue.GetComponent<RectTransform>().localPosition = new Vector3(-12, -DialogHeight - offset, 0);
        DialogPosList.Add(new DialogPos { RT = BossDialogue.GetComponent<RectTransform>(), Pos = new Vector3(-12, -DialogHeight - offset, 0) });
        //初始化对话内容
        WorldEventsModel.WorldEventsSt WorldEvent = CurrWorldEvent;
        // An answer other than 1 or 2 leaves the text empty, which still yields a bubble at the 62
        // px minimum height.
        string text = "";
        if (Dialog.Answer == 1)
        {
            text = WorldEvent.Ans1;
        }
        if (Dialog.Answer == 2)
        {
            text = WorldEvent.Ans2;
        }
        BossDialogue.transform.Find("Text").GetComponent<Text>().text = text;
        //初始化头像
        BossDialogue.transform.Find("Role/role").GetComponent<RoleUIControl>().ShowImage(BossImage);
        // Same height rule as the person bubble: for empty text, 0 rows give 0 + 24 = 24, raised
        // to 62, panel 15.5, and DialogHeight grows by 82.
        float H = WordSize * 1.2f * CountTextRow(text, WordSize, Weight);
        BossDialogue.transform.Find("Text").GetComponent<RectTransform>().sizeDelta = new Vector2(Weight, H);
        H += WordSize * 1.2f;
        H = H > 62 ? H : 62;
        BossDialogue.transform.Find("Panel").GetComponent<RectTransform>().sizeDelta = new Vector2(70f, H / 4);
        H += offset;
        DialogHeight += H;
        SetDialoguePanelSize();
    }
    /// <summary>
    /// Fills and reveals both answer buttons by setting their scale to 1. A reward icon shows under
    /// a button only when its callback parameter is one of the listed names; each shown icon is
    /// also reported with an AD_Show event.
    /// </summary>
    public void ShowAnsButton(WorldEventsModel.WorldEventsSt WorldEvent)
    {
        GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Text").GetComponent<Text>().text = WorldEvent.Ans1;
        GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1").GetComponent<RectTransform>().localScale=new Vector2(1,1);
        switch (WorldEvent.CallBack1Para) {
            default:
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.zero;
                break;
            // Only this name takes its image from getVideoRewardImage; the EmployDailog names
            // below use getEDialogRewardImage.
            case "ParkDailog":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getVideoRewardImage(WorldEvent.CallBack1Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack1Para);
                break;
            case "EmployDailogDe":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack1Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack1Para);
                break;
            case "EmployDailogPr":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack1Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack1Para);
                break;
            case "EmployDailogDr":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack1Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack1Para);
                break;
            case "EmployDailogOp":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack1Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack1Para);
                break;
            case "EmployDailogHr":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack1Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack1Para);
                break;
        }
        // Mirrors the switch above for the second button.
        switch (WorldEvent.CallBack2Para) {
            default:
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.zero;
                break;
            case "ParkDailog":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getVideoRewardImage(WorldEvent.CallBack2Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack2Para);
                break;
            case "EmployDailogDe":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack2Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack2Para);
                break;
            case "EmployDailogPr":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack2Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack2Para);
                break;
            case "EmployDailogDr":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack2Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack2Para);
                break;
            case "EmployDailogOp":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack2Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack2Para);
                break;
            case "EmployDailogHr":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack2Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack2Para);
                break;
        }
        GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Text").GetComponent<Text>().text = WorldEvent.Ans2;
        GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2").GetComponent<RectTransform>().localScale = new Vector2(1, 1);

    }
    /// <summary>
    /// Keeps the scroll content at least 566 px tall; once the bubbles are taller it becomes their
    /// height plus 40, so 600 px of bubbles give 640. It then scrolls to the end and reapplies
    /// every recorded bubble position.
    /// </summary>
    public void SetDialoguePanelSize()
    {
        float ds = DialogHeight > 566f ? DialogHeight + 40f : 566f;
        GameObject.Find("Canvas/Gen/PersonDialog/back/DialoguePanel/mask/DialoguePanel").GetComponent<RectTransform>().sizeDelta = new Vector2(518, ds);
        // Delayed by 0.05 s instead of running now, so the scrollbar is set after this resize has
        // taken effect.
        Invoke("SetBarToFoot",0.05f);
        foreach (DialogPos posp in DialogPosList) {
            // Destroyed bubbles compare equal to null in Unity and are skipped.
            if (posp.RT != null) {
                posp.RT.localPosition = posp.Pos;
            }
        }
    }
    public void SetBarToFoot() {GameObject.Find("Canvas/Gen/PersonDialog/back/DialoguePanel/Scrollbar").GetComponent<Scrollbar>().value = 0; }
    /// <summary>
    /// Estimates the wrapped row count by character count: with Weight 260 and WordSize 20 a row
    /// holds 13 characters, so 26 characters give 2 rows and 27 give 3. An empty string gives 0.
    /// Weight must be at least WordSize so that row is not 0.
    /// </summary>
    public float CountTextRow(string text, int WordSize, float Weight) {
        int row = Mathf.FloorToInt(Weight / WordSize);
        int hang = Mathf.FloorToInt(text.Length / row);
        if (text.Length % row > 0) { hang++; }
        return hang;//实际要补充的行数
    }

    //判断玩家选择动作
    public void OnAns(int AnsS) {
        UIManager.instance.PlayOnButtonAudio();

        PersonModel.EventHisSt PersonEvent = new PersonModel.EventHisSt();

        // The last entry with Answer 0 in the history is taken as the one being answered; if none
        // exists, PersonEvent stays a new default value.
        foreach (PersonModel.EventHisSt _item in CurrPerson.EventHisList)
        {
            if (_item.Answer == 0)
            {
                PersonEvent = _item;
            }
        }
        PersonEvent.Answer = AnsS;

        // Events above 50000 also go to SpecialEventModel with the chosen callback pair; any
        // answer other than 1 uses the second pair.
        if (CurrWorldEvent.index > 50000)
        {
            if (AnsS == 1)
            {
                SpecialEventModel.instance.ActionSpecialEvent(PersonEvent.Answer, CurrWorldEvent.CallBackAns1, CurrWorldEvent.CallBack1Para, SpecialEventModel.instance.WorldEventToSE(CurrWorldEvent));
            }
            else
            {
                SpecialEventModel.instance.ActionSpecialEvent(PersonEvent.Answer, CurrWorldEvent.CallBackAns2, CurrWorldEvent.CallBack2Para, SpecialEventModel.instance.WorldEventToSE(CurrWorldEvent));
            }
            #region 刷新所有员工状态
            // Employee states are re-rolled only when the main game state is Employee, where the
            // EmployeeUI object is looked up.
            if (GameManage.instance.GetCurrMainGameState() == GameManage.GameState.Employee)
            {
                GameObject employeeUI = GameObject.Find("Canvas/Gen/EmployeeUI");
                employeeUI.GetComponent<EmployeeUIControl>().RandAllEmployeeState();
            }
            #endregion
        }

        // Stat changes and named callbacks run before the history write and before ShowPersonData,
        // so the bars drawn below reflect the new values.
        ChangeAnsData(CurrWorldEvent.Plat, AnsS);
        QuestionModel.instance.AddEventToGameTigger(PersonEvent.EventIndex, AnsS);
        // Gives each event and answer pair its own id: event 7 gives 14 for answer 1 and 15 for
        // answer 2.
        BossModel.instance.AddSpecial(PersonEvent.EventIndex * 2 + AnsS - 1);
        BossModel.instance.AddEvent(PersonEvent.EventIndex);

        // The answered entry is stored into the last slot of the history, which InitData later
        // checks to decide whether a new event is needed.
        CurrPerson.EventHisList[CurrPerson.EventHisList.Count - 1] = PersonEvent;
        CurrEvent = PersonEvent;
        GameManage.instance.weekAdd(CurrWorldEvent.AddWeek);


        ShowPersonData(CurrPerson.Data);
        ShowAns(CurrEvent);
        
        HideAnsButton();
        // Every branch schedules InvokeShowNextDialog after a random 0.8 to 1.5 s delay.
        if (CurrPerson.EventHisList.Count >= 2)
        {
            if (CurrPerson.EventHisList[CurrPerson.EventHisList.Count - 2].EventIndex > 0)
            {
                Invoke("InvokeShowNextDialog", Random.Range(0.8f, 1.5f));
            }
            else
            {
                Invoke("InvokeShowNextDialog", Random.Range(0.8f, 1.5f));
            }
        }
        else
        {
            Invoke("InvokeShowNextDialog", Random.Range(0.8f, 1.5f));
        }
        // Saved after all model updates, so the stored state includes the answer and its effects.
        SaveDataModel.SaveData();
    }
    /// <summary>
    /// Applies the effects of answer 1 or 2 from CurrWorldEvent: person stat deltas, project data
    /// through QuestionModel, and an optional callback. AnsS 0 changes nothing.
    /// </summary>
    public void ChangeAnsData(string m_PlatName, int AnsS)
    {
        if (AnsS == 0)
        {
            return;
        }
        if (AnsS == 1)
        {
            ChangePersonData(CurrWorldEvent.ResPersonDataAns1);
            ChangeProjectData(m_PlatName, CurrWorldEvent.ResProjectDataAns1, CurrWorldEvent.forPara, CurrWorldEvent.AddWeek);
            // The string "Null" marks no callback. Otherwise the name is invoked as a method of
            // this component, so it must match one of the public callback methods below.
            if (CurrWorldEvent.CallBackAns1 != "Null")
            {
                // Invoke cannot pass arguments, so the parameter is left in CallBackParaTemp for
                // the callback to read.
                CallBackParaTemp = CurrWorldEvent.CallBack1Para;
                Invoke(CurrWorldEvent.CallBackAns1,0f);
            }
            
        }
        if (AnsS == 2)
        {
            ChangePersonData(CurrWorldEvent.ResPersonDataAns2);
            ChangeProjectData(m_PlatName, CurrWorldEvent.ResProjectDataAns2, CurrWorldEvent.forPara, CurrWorldEvent.AddWeek);
            if (CurrWorldEvent.CallBackAns2 != "Null")
            {
                CallBackParaTemp = CurrWorldEvent.CallBack2Para;
                Invoke(CurrWorldEvent.CallBackAns2, 0f);
            }
        }
    }
    /// <summary>
    /// Adds each delta to the matching stat, clamps negatives to 0, then caps the first three stats
    /// at their maxima; for example Favor 95 plus 10 with FavorMax 100 ends at 100. CurrPerson.Data
    /// must be at least as long as the deltas, and entries past index 2 are floored but not capped.
    /// </summary>
    public void ChangePersonData(float[] Data)
    {
        for (int i = 0; i <Data.Length; i++)
        {
            CurrPerson.Data[i] += Data[i];
            CurrPerson.Data[i]=CurrPerson.Data[i] >= 0 ? CurrPerson.Data[i] : 0;
        }
        CurrPerson.Data[0] = CurrPerson.Data[0] <= PersonModel.instance.CapaMax ? CurrPerson.Data[0] : PersonModel.instance.CapaMax;
        CurrPerson.Data[1] = CurrPerson.Data[1] <= PersonModel.instance.MoraleMax ? CurrPerson.Data[1] : PersonModel.instance.MoraleMax;
        CurrPerson.Data[2] = CurrPerson.Data[2] <= PersonModel.instance.FavorMax ? CurrPerson.Data[2] : PersonModel.instance.FavorMax;
    }
    public void ChangeProjectData(string m_PlatName, float[] Data, bool forPara, float m_Week = 0) {
        QuestionModel.instance.changeAllData(m_PlatName,Data,forPara,m_Week);
    }
    /// <summary>
    /// Hides both answer buttons by scaling them to zero; ShowAnsButton shows them again by
    /// restoring scale 1.
    /// </summary>
    public void HideAnsButton()
    {
        GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1").GetComponent<RectTransform>().localScale = new Vector2(0, 0);
        GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2").GetComponent<RectTransform>().localScale = new Vector2(0, 0);
    }
    /// <summary>
    /// Starts the next round that OnAns scheduled: it appends a new event and draws it, with
    /// buttons if it is unanswered.
    /// </summary>
    public void InvokeShowNextDialog()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetNewEvent();
        ShowOneDialog(CurrEvent);
    }
    /// <summary>
    /// Appends the index -1 event, draws it, and then switches the person's state to Work through
    /// ChangePersonState.
    /// </summary>
    public void InvokeShowEmptyDialog()
    {
        GetEmptyEvent();
        ShowOneDialog(CurrEvent);
        CallBackParaTemp = "Work";
        ChangePersonState();
    }
    /// <summary>
    /// Saves the person back to PersonModel and refreshes the employee list and record screens if
    /// they exist before the exit animation plays.
    /// </summary>
    public void OutAnim() {
        UIManager.instance.PlayOnButtonAudio();
        SavePersonData();
        GameObject employeeUI = GameObject.FindGameObjectWithTag("EmployeeUI");
        if (employeeUI)
        {
            employeeUI.GetComponent<EmployeeUIControl>().RefOneEmployState(CurrPerson);
        }
        GameObject employeeRecord = GameObject.FindGameObjectWithTag("EmployeeRecord");
        if (employeeRecord)
        {
            employeeRecord.GetComponent<EmployeeRecordUIControl>().showSkill();
        }
        gameObject.GetComponent<Animation>().Play("UIOutAnim");
    }
    public void SavePersonData() {
        PersonModel.instance.ChangePersonData(CurrPerson);
    }
    /// <summary>
    /// Pops the state pushed in EnterAnim before destroying the screen.
    /// </summary>
    public void DestroyThis() {
        GameManage.instance.RemoveGameState(currGameState);
        Destroy(gameObject);
    }
    /// <summary>
    /// Callback that parses CallBackParaTemp as a RoleState name; a string that names no member
    /// makes Enum.Parse throw.
    /// </summary>
    public void ChangePersonState() {
        CurrPerson.roleState = (RoleUIControl.RoleState)System.Enum.Parse(typeof(RoleUIControl.RoleState), CallBackParaTemp);
        Debug.Log(CurrPerson.name + " 状态改变为 " + CurrPerson.roleState);
    }
    public void GetCat() {
        BossModel.instance.isHaveCat = true;
    }
    public void FinancStart() {
        QuestionModel.instance.FinancStart();
    }
    /// <summary>
    /// Callback that hires the person whose index is in CallBackParaTemp. The counter is increased
    /// before use, so each new record gets the next EmployIndex value.
    /// </summary>
    public void addEmploy() {
        QuestionModel.EmploySt employ =new QuestionModel.EmploySt();
        employ.PersonIndex = int.Parse(CallBackParaTemp);
        string employName = PersonModel.instance.GetPersonByIndex(int.Parse(CallBackParaTemp)).name;
        Debug.Log("新入职员工：" + employName);
        QuestionModel.instance.EmployIndex++;
        employ.employIndex= QuestionModel.instance.EmployIndex;
        QuestionModel.instance.employList.Add(employ);
        Debug.Log("员工数量：" + QuestionModel.instance.employList.Count);
    }
    /// <summary>
    /// Callback that adds 90% of FinancRes() to the "self" data entry at slot 1.
    /// </summary>
    public void GetFinanc() {
        float FingancResose = QuestionModel.instance.FinancRes();
        QuestionModel.instance.changeOneData("self", FingancResose * 0.9f, 1,false);
    }
    /// <summary>
    /// Changes the portrait of the first PersonBank entry with index 22 to 160 and saves at once;
    /// if no entry matches, nothing changes or is saved.
    /// </summary>
    public void OldFather1() {
        for (int i = 0; i < PersonModel.instance.PersonBank.Count; i++) {
            if (PersonModel.instance.PersonBank[i].index == 22) {
                PersonModel.PersonSt tempPers = PersonModel.instance.PersonBank[i];
                tempPers.image = 160;
                PersonModel.instance.PersonBank[i] = tempPers;
                SaveDataModel.SaveData();
                return;
            }
        }
    }
    /// <summary>
    /// Same as OldFather1 but sets the portrait to 161.
    /// </summary>
    public void OldFather2()
    {
        for (int i = 0; i < PersonModel.instance.PersonBank.Count; i++)
        {
            if (PersonModel.instance.PersonBank[i].index == 22)
            {
                PersonModel.PersonSt tempPers = PersonModel.instance.PersonBank[i];
                tempPers.image = 161;
                PersonModel.instance.PersonBank[i] = tempPers;
                SaveDataModel.SaveData();
                return;
            }
        }
    }
    /// <summary>
    /// Callback that lengthens the game by the number of years in CallBackParaTemp and resamples
    /// CompanyAssHis to the new span. Slot i takes the value at i / MaxYear * newMax, interpolated
    /// between the two neighbors; slots that map past the array end become 0.
    /// </summary>
    public void AddGameYear() {
        int MaxReportIndex = GameManage.MaxYear + int.Parse(CallBackParaTemp);
        for (int i = 0; i < QuestionModel.instance.CompanyAssHis.Length; i++) {
            // With MaxYear 10 and 5 added years, slot 4 maps to 6.0, and a slot mapping to 6.5
            // takes the average of entries 6 and 7. When the added years are not negative, the
            // result is at least i, so each read hits an entry not yet overwritten in this loop.
            float a = (float)i / GameManage.MaxYear * MaxReportIndex; 
            if (a > QuestionModel.instance.CompanyAssHis.Length-1){
                QuestionModel.instance.CompanyAssHis[i] = 0;
                continue;
            }
            float weight = a - Mathf.FloorToInt(a);
            QuestionModel.instance.CompanyAssHis[i] = QuestionModel.instance.CompanyAssHis[Mathf.FloorToInt(a)] * (1 - weight) + QuestionModel.instance.CompanyAssHis[Mathf.CeilToInt(a)] * weight;
        }
        GameManage.MaxYear = MaxReportIndex;
        // The duration follows the new year count: 15 years give 15 * 12 * 4 = 720.
        GameManage.instance.WorldTimeDura = GameManage.MaxYear * 12 * 4;
    }
    /// <summary>
    /// Callback that removes the person whose index is in CallBackParaTemp from employList. Before
    /// that, it subtracts that person's Data[3] from the "self" data entry at slot 8.
    /// </summary>
    public void RemoveEmployee()
    {
        int perIndex = int.Parse(CallBackParaTemp);
        QuestionModel.instance.changeOneData("self", -PersonModel.instance.GetPersonByIndex(perIndex).Data[3], 8, false);
        QuestionModel.instance.employList.RemoveAll(delegate (QuestionModel.EmploySt employ)
        {
            if (employ.PersonIndex == perIndex)
            {
                return true;
            }
            else { return false; }
        });
    } //NPC离职
}
