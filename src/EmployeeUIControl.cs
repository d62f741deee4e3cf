/*
 * Runs the employee screen. On entry it builds one clickable seat per employee, fills the
 * bookshelf item images, sizes the scrolling panel and rolls a state for each employee. EnterAnim
 * must run first: it sets questionM and PersonM and fills employObjList. Update walks
 * employObjList every frame, advancing each person's CurrTime and re-rolling the state once
 * NextTime is passed. RandOneEmployeeState chooses either a world event or a weighted special
 * event. It then updates the person's EventHisList, rebinds the seat button, sets the Animator's
 * RoleState integer and returns the person for callers to store through ChangePersonData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EmployeeUIControl : MonoBehaviour
{
    /// <summary>
    /// Cloned once per seat by AddEmptySteat; the Find calls need a Button on the root, an "Item"
    /// child with an Image, and a "Role/role" child carrying RoleUIControl and an Animator.
    /// </summary>
    public GameObject SteatPre;
    public GameObject AddSteatPre;
    /// <summary>
    /// Replaced by questionM.employList in InitEmployees; its Count is what SetPanelHeight uses to
    /// size the panel.
    /// </summary>
    List<QuestionModel.EmploySt> employList = new List<QuestionModel.EmploySt>(); // 员工列表
    private QuestionModel questionM;
    private PersonModel PersonM;
    /// <summary>
    /// Seconds: each re-roll in Update draws the next interval between 120 and 240.
    /// </summary>
    private float RefTimeMin = 2 * 60f;         //员工状态刷新时间范围
    private float RefTimeMax = 4 * 60f;

    /// <summary>
    /// Pairs an employee record with the seat GameObject built for it, so Update and
    /// RandOneEmployeeState can reach both the data and the view.
    /// </summary>
    struct EmployInsSt
    {
        public QuestionModel.EmploySt employ;
        public GameObject employIns;
    };

    /// <summary>
    /// One entry per seat made by InitEmployees; RefEmployees destroys the seats and clears it.
    /// </summary>
    List<EmployInsSt> employObjList = new List<EmployInsSt>();

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Empty until EnterAnim has run InitEmployees, so the loop does nothing before the screen
        // is entered.
        for (int i = 0; i < employObjList.Count; i++)//处理时间逻辑
        {
            EmployInsSt employIns = employObjList[i];
            // The person is read from and written back to the model on every frame, so CurrTime
            // accumulates in PersonModel rather than in this component.
            PersonModel.PersonSt Person = PersonModel.instance.GetPersonByIndex(employIns.employ.PersonIndex);
            Person.CurrTime += Time.deltaTime;
            if (Person.CurrTime > Person.NextTime)
            {
                // CurrTime already exceeds NextTime here, so the keep-current-state branch inside
                // RandOneEmployeeState cannot be taken from this call.
                Person = RandOneEmployeeState(employIns);
                Person.CurrTime = 0;
                Person.NextTime = UnityEngine.Random.Range(RefTimeMin, RefTimeMax);//随机下一刷新时间。
            }
            PersonModel.instance.ChangePersonData(Person);
            employObjList[i] = employIns;
        }
    }

    public void EnterAnim()//从书架界面进入员工界面时激活动画，与BossSheft共享脚本
    {
        // Both models sit on the same "questionModel" object and must be set before InitEmployees
        // and RandOneEmployeeState read them.
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        PersonM = GameObject.Find("questionModel").GetComponent<PersonModel>();
        // Order matters: seats must be in employObjList before RandAllEmployeeState walks it, and
        // employList must be loaded before SetPanelHeight counts it.
        InitEmployees();//初始化
        ShowAllItemImage();//显示桌上物品
        SetPanelHeight();//设置状态栏高度
        RandAllEmployeeState();//随机员工状态

        // A rewarded video load is requested only when one of the special-event checks passes; the
        // callback just logs the returned code.
        if (AdsLoadCheck())
        {
            AdsManager.instance.loadRewardVideo(
                AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog),
                (string l_code) =>
                {
                    Debug.Log("Do Load.callback " + l_code);
                });
        }
    }

    /// <summary>
    /// Checks each event id in turn with the same second argument and scene, returning true at the
    /// first one that passes so the later checks are skipped.
    /// </summary>
    private bool AdsLoadCheck() {
        bool ret = false;
        ret = SpecialEventModel.instance.AdsLoadCheck(50002, 50, AdsManager.VideoSceneName.EmployDailog);
        if (ret)
            return ret;
        ret = SpecialEventModel.instance.AdsLoadCheck(50003, 50, AdsManager.VideoSceneName.EmployDailog);
        if (ret)
            return ret;
        ret = SpecialEventModel.instance.AdsLoadCheck(50004, 50, AdsManager.VideoSceneName.EmployDailog);
        if (ret)
            return ret;
        ret = SpecialEventModel.instance.AdsLoadCheck(50005, 50, AdsManager.VideoSceneName.EmployDailog);
        if (ret)
            return ret;
        ret = SpecialEventModel.instance.AdsLoadCheck(50006, 50, AdsManager.VideoSceneName.EmployDailog);
        return ret;
    }

    /// <summary>
    /// Appends to employObjList without clearing it, so a second call without RefEmployees adds a
    /// second set of seats.
    /// </summary>
    public void InitEmployees()
    {
        // 读取员工列表,创建员工对象
        employList = questionM.employList;
        foreach (var employ in employList)
        {
            // Copied into a local so each click lambda captures its own employee.
            QuestionModel.EmploySt employTemp = employ;
            GameObject steat = AddEmptySteat();//座位
            PersonModel.PersonSt personSt = PersonM.GetPersonByIndex(employTemp.PersonIndex);//在人物库中根据员工献策的人物模板序列号匹配到登场人物
            steat.transform.Find("Role/role").GetComponent<RoleUIControl>().ShowImageByIndex(personSt.image);//根据人物形象值随机形象
            // The sprite path comes from the person's vocation via GetEmployItem.
            Sprite pImg = Resources.Load(GetEmployItem(personSt.profession), typeof(Sprite)) as Sprite;
            Image SteatImg = steat.transform.Find("Item").GetComponent<Image>();//找到座位上的物品
            SteatImg.sprite = pImg;

            SteatImg.SetNativeSize();//阻疗
            // Initial click handler only; RandOneEmployeeState removes all listeners and installs
            // its own when it rolls a state.
            steat.GetComponent<Button>().onClick.AddListener(() =>
            {
                UIManager.instance.PlayOnButtonAudio();
                ShowEmployeeRecordUI(employTemp);
            });
            EmployInsSt empInsSt = new EmployInsSt();
            empInsSt.employ = employTemp;
            empInsSt.employIns = steat;
            employObjList.Add(empInsSt);
        }
    }

    /// <summary>
    /// Maps each of the five vocation values to a fixed sprite path under Resources; any other
    /// value leaves just "ItemImage/".
    /// </summary>
    private string GetEmployItem(PersonModel.vocation m_voca)
    {
        string result = "ItemImage/";
        switch (m_voca)
        {
            case PersonModel.vocation.Opera: result += "ItemImage6"; break;
            case PersonModel.vocation.Design: result += "ItemImage27"; break;
            case PersonModel.vocation.Program: result += "ItemImage17"; break;
            case PersonModel.vocation.Draw: result += "ItemImage34"; break;
            case PersonModel.vocation.other: result += "ItemImage4"; break;
        }
        return result;
    }

    /// <summary>
    /// 清除员工显示列表,刷新员工
    /// </summary>
    public void RefEmployees()
    {
        for (int i = 0; i < employObjList.Count; i++)
        {
            // Destroy takes effect at the end of the frame, but the list is cleared at once so
            // InitEmployees starts from an empty list.
            Destroy(employObjList[i].employIns);
        }
        employObjList.Clear();
        InitEmployees();
    }

    public GameObject AddEmptySteat()
    {
        // 生成座位
        GameObject steat = Instantiate(SteatPre, Vector2.zero, Quaternion.identity);
        // worldPositionStays is false so the seat takes the panel's local layout; SetAsLastSibling
        // keeps seats in the order they are created.
        steat.transform.SetParent(GameObject.Find("Canvas/Gen/EmployeeUI/Mask/EmployeeUIPanel/EmployeePanel").transform, false);
        steat.name = "Steat";
        steat.transform.SetAsLastSibling();
        return steat;
    }

    /// <summary>
    /// The seat made here is not added to employObjList, so Update, RefEmployees and the state
    /// rolls never touch it.
    /// </summary>
    public void OnAddSteat()
    {
        // 生成座位
        AddEmptySteat();
    }

    /// <summary>
    /// 获取根据员工数量范围设定员工界面的内部panel的高度
    /// </summary>
    public void SetPanelHeight()
    {
        float PanelMinH = 1100;//状态栏设置最小高度为1100，这样在没有员工时刚够显示前四个格子
        // Example: 9 employees give 2 full rows (416), the remainder of 1 adds a row (624), and
        // the margins bring it to 1024, which is below 1100 so 1100 is used; 13 employees give
        // 624+208+400 = 1232.
        float PanelNow = 208 * Mathf.FloorToInt(employList.Count / 4);
        if (employList.Count % 4 > 0)
        {
            PanelNow += 208f;
        }
        PanelNow += 50f + 350f;//底边距离以及标题头高度
        PanelNow = PanelNow > PanelMinH ? PanelNow : PanelMinH;
        // Width stays fixed at 720; only the height follows the row count.
        GameObject.Find("Canvas/Gen/EmployeeUI/Mask/EmployeeUIPanel").GetComponent<RectTransform>().sizeDelta = new Vector2(720, PanelNow);//每增加一行加高208
    }

    /// <summary>
    /// 查看员工信息
    /// </summary>
    public void ShowEmployeeRecordUI(QuestionModel.EmploySt employ)
    {
        // Finds UIManager by object name here, while the rest of the class uses
        // UIManager.instance.
        GameObject.Find("uiManager").GetComponent<UIManager>().ShowEmployeeRecordUI(employ);
    }


    public void ShowItemImageSettingUI(GameObject obj)
    {
        UIManager.instance.PlayOnButtonAudio();
        UIManager.instance.ShowItemImageSettingUI(obj);
    }

    public void ShowAllItemImage()//刷新界面职员管理
    {
        // If the boss model's item list fails its check, the list is rebuilt before it is indexed
        // below.
        if (!BossModel.instance.CheckItemList())//再查一遍，确保countbuffer里有三个元素
        {
            BossModel.instance.InitItemImageList();
        }
        // Slots below ItemPlaceInBossRoomCount belong to the boss room and are skipped; slots from
        // there up to ItemPlaceCount-1 are drawn here.
        for (int i = BossModel.instance.ItemPlaceInBossRoomCount; i < BossModel.ItemPlaceCount; i++)//避开已经被占用的前三个
        {
            ShowOneItemImage(i, BossModel.instance.ItemImageList[i]);
        }

    }

    public void PlaceOneItem(int Placeindex, int ItemIndex)//用户在物品设置界面点选确定之后会在物品替换列表+展示，保存读取
    {
        // Finds the first slot already holding this item so it is moved rather than shown twice.
        int ItemPlace = -1;
        for (int i = 0; i < BossModel.ItemPlaceCount; i++)
        {
            if (BossModel.instance.ItemImageList[i] == ItemIndex)//如果已经有物品，在原来表中清除
            {
                ItemPlace = i;
                break;
            }
        }
        if (ItemPlace != -1)
        {
            BossModel.instance.ItemImageList[ItemPlace] = -1;
            // The vacated slot's image is refreshed only when it is at or above
            // ItemPlaceInBossRoomCount; lower slots keep their sprite here.
            if (ItemPlace >= BossModel.instance.ItemPlaceInBossRoomCount)//如果正好原先那个物品放在职员房间里。
            {
                ShowOneItemImage(ItemPlace, -1);
            }
        }
        // Placeindex is not range-checked and must be a valid index into ItemImageList.
        BossModel.instance.ItemImageList[Placeindex] = ItemIndex;//在物品替换列表替换内容
        ShowOneItemImage(Placeindex, ItemIndex);                //替换图片
    }

    public void dischargeItem(int PlaceIndex)//用户在物品设置界面点选清除
    {
        // -1 marks an empty slot, which ShowOneItemImage draws with ItemImage/Empty.
        BossModel.instance.ItemImageList[PlaceIndex] = -1;//在物品替换列表替换内容
        ShowOneItemImage(PlaceIndex, -1);                //替换图片
    }

    public void ShowOneItemImage(int Placeindex, int ItemIndex)
    {
        // 根据游戏世界数据显示桌子
        Image ItemImgae;
        // The first two branches resolve the same "item"+index path; any index at or above
        // ItemPlaceCount maps to item36.
        if (Placeindex < BossModel.instance.ItemPlaceInBossRoomCount)
        {
            ItemImgae = GameObject.Find("Canvas/Gen/EmployeeUI/Mask/EmployeeUIPanel/Bookshelf/Item/item" + Placeindex).GetComponent<Image>();
        }
        else if (Placeindex < BossModel.ItemPlaceCount)
        {
            ItemImgae = GameObject.Find("Canvas/Gen/EmployeeUI/Mask/EmployeeUIPanel/Bookshelf/Item/item" + Placeindex).GetComponent<Image>();
        }
        else//最后一个是老板对象
        {
            ItemImgae = GameObject.Find("Canvas/Gen/EmployeeUI/Mask/EmployeeUIPanel/Bookshelf/Item/item36").GetComponent<Image>();
        }


        Sprite pImg;
        // Non-negative indices load "ItemImage/ItemImage<n>"; negative ones load the empty sprite.
        if (ItemIndex >= 0)
        {
            pImg = Resources.Load("ItemImage/ItemImage" + ItemIndex.ToString(), typeof(Sprite)) as Sprite;
        }
        else//用空替换物品
        {
            pImg = Resources.Load("ItemImage/Empty", typeof(Sprite)) as Sprite;
        }

        ItemImgae.sprite = pImg;

        ItemImgae.SetNativeSize();//阻疗
        // Scales the image after SetNativeSize, so the final size is 1.6 times the sprite's pixel
        // size.
        ItemImgae.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.6f, 1.6f, 0);//放大图片
    }


    public void RandAllEmployeeState()
    {
        // 随机员工状态
        foreach (var employObj in employObjList)
        {
            // The returned person has to be written back, because RandOneEmployeeState hands back
            // the changed person rather than storing it.
            PersonModel.PersonSt Person = RandOneEmployeeState(employObj);
            PersonModel.instance.ChangePersonData(Person);
        }
    }

    private PersonModel.PersonSt RandOneEmployeeState(EmployInsSt employObj)
    {
        PersonModel.PersonSt Person = PersonM.GetPersonByIndex(employObj.employ.PersonIndex);
        GameObject steat = employObj.employIns;
        GameObject role = employObj.employIns.transform.Find("Role/role").gameObject;
        //绑定ui跳转
        if (Person.EventHisList.Count == 0 ||
            Person.EventHisList[Person.EventHisList.Count - 1].EventIndex < 0 ||
            Person.EventHisList[Person.EventHisList.Count - 1].Answer != 0)
        {//检验获得事件不为空，有特殊事件或者事件已经结束
            // Reached when the history is empty, its last entry is a special event (negative
            // index), or its last entry has been answered; a pending non-negative entry falls to
            // the later branches instead.
            WorldEventsModel.WorldEventsSt WorldEvent = WorldEventsModel.instance.GetWorldEvent(Person);

            // A positive index means a normal world event. It replaces an unanswered special event
            // at the end of the history, so pending special events do not stack.
            if (WorldEvent.index > 0)
            {//如果有一般事件
                if (Person.EventHisList.Count > 0 && Person.EventHisList[Person.EventHisList.Count - 1].EventIndex < 0 && Person.EventHisList[Person.EventHisList.Count - 1].Answer == 0)
                {//如果历史中特殊事件在最后，替换之
                    Person.EventHisList.RemoveAt(Person.EventHisList.Count - 1);
                }
                PersonModel.EventHisSt EvenHis = new PersonModel.EventHisSt();
                EvenHis.Answer = 0;
                EvenHis.EventIndex = WorldEvent.index;
                EvenHis.WorldTime = GameManage.instance.GetWorldTime();
                Person.EventHisList.Add(EvenHis);
                // Listeners are cleared first so one click opens one window, including over the
                // handler set in InitEmployees.
                steat.GetComponent<Button>().onClick.RemoveAllListeners();
                steat.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ShowEmployeeRecordUI(employObj.employ);
                });
                // Animator values used across the branches: 1 Work, 2 Happy, 3 Question, 4 Sleep.
                role.GetComponent<Animator>().SetInteger("RoleState", 3);
                Person.roleState = RoleUIControl.RoleState.Question;
            }
            else if (Person.CurrTime + Time.deltaTime < Person.NextTime && CheckPersonState(Person.EventHisList, Person.roleState))
            {
                //如果没到时间跳转，且事件与情绪匹配，保留原状态
                role.GetComponent<Animator>().SetInteger("RoleState", (int)Person.roleState);
            }
            else
            {//生成特殊事件
                //理论上每种人对五种事件应有不同的概率，这里简化为三种事件
                //第一种基础值
                float value_1 = Person.Data[1] + Person.Data[2] + (Person.Data[3] / 3000 - Person.Data[0]) * 30;
                // Floored at 10. Example: Data = [2, 30, 40, 6000] gives 30+40+(6000/3000−2)*30 =
                // 70.
                value_1 = value_1 > 10 ? value_1 : 10;
                //第二种基础值：固定值
                float value_2 = 700;
                value_2 = value_2 > 0 ? value_2 : 0;
                //第三种基础值
                float value_3 = 100 - Person.Data[1] + (Person.Data[0] - Person.Data[3] / 3000) * 30;
                value_3 = value_3 > 10 ? value_3 : 10;
                // value_3 is clamped to 10..100; with the same data it is 100−30+(2−2)*30 = 70.
                value_3 = value_3 > 100 ? 100 : value_3;

                // With the example the sum is 840: Happy covers 70/840 ≈ 8%, Work 700/840 ≈ 83%,
                // Sleep ≈ 8%.
                float value_sum = value_1 + value_2 + value_3;

                // rand < value_1 picks Happy, rand < value_1+value_2 picks Work, and anything else
                // picks Sleep.
                float rand = UnityEngine.Random.Range(0.0f, value_sum);

                if (rand < value_1)
                {
                    if (Person.EventHisList.Count > 0 && Person.EventHisList[Person.EventHisList.Count - 1].EventIndex < 0 && Person.EventHisList[Person.EventHisList.Count - 1].Answer == 0)
                    {//如果历史中特殊事件在最后，替换之
                        Person.EventHisList.RemoveAt(Person.EventHisList.Count - 1);
                    }
                    // Happy records event -2, Work records -1 and Sleep records -3;
                    // CheckPersonState pairs these indices with the same states.
                    WorldEventsModel.WorldEventsSt EvenSt = WorldEventsModel.instance.GetEventByIndex(-2);
                    PersonModel.EventHisSt EvenHis = new PersonModel.EventHisSt();
                    EvenHis.Answer = 0;
                    EvenHis.EventIndex = EvenSt.index;
                    EvenHis.WorldTime = GameManage.instance.GetWorldTime();
                    Person.EventHisList.Add(EvenHis);
                    steat.GetComponent<Button>().onClick.RemoveAllListeners();
                    steat.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ShowEmployeeRecordUI(employObj.employ);
                        // Happy and Sleep clicks also open a person dialogue with the Person
                        // variable captured here.
                        UIManager.instance.ShowPersonDialogue(Person);
                    });
                    role.GetComponent<Animator>().SetInteger("RoleState", 2);
                    Person.roleState = RoleUIControl.RoleState.Happy;
                }
                else if (rand < value_1 + value_2)
                {

                    if (Person.EventHisList.Count > 0 && Person.EventHisList[Person.EventHisList.Count - 1].EventIndex < 0 && Person.EventHisList[Person.EventHisList.Count - 1].Answer == 0)
                    {//如果历史中特殊事件在最后，替换之
                        Person.EventHisList.RemoveAt(Person.EventHisList.Count - 1);
                    }
                    WorldEventsModel.WorldEventsSt EvenSt = WorldEventsModel.instance.GetEventByIndex(-1);
                    PersonModel.EventHisSt EvenHis = new PersonModel.EventHisSt();
                    EvenHis.Answer = 0;
                    EvenHis.EventIndex = EvenSt.index;
                    EvenHis.WorldTime = GameManage.instance.GetWorldTime();
                    Person.EventHisList.Add(EvenHis);
                    steat.GetComponent<Button>().onClick.RemoveAllListeners();
                    steat.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ShowEmployeeRecordUI(employObj.employ);
                    });
                    role.GetComponent<Animator>().SetInteger("RoleState", 1);
                    Person.roleState = RoleUIControl.RoleState.Work;
                }
                else
                {
                    if (Person.EventHisList.Count > 0 && Person.EventHisList[Person.EventHisList.Count - 1].EventIndex < 0 && Person.EventHisList[Person.EventHisList.Count - 1].Answer == 0)
                    {//如果历史中特殊事件在最后，替换之
                        Person.EventHisList.RemoveAt(Person.EventHisList.Count - 1);
                    }
                    WorldEventsModel.WorldEventsSt EvenSt = WorldEventsModel.instance.GetEventByIndex(-3);
                    PersonModel.EventHisSt EvenHis = new PersonModel.EventHisSt();
                    EvenHis.Answer = 0;
                    EvenHis.EventIndex = -3;
                    EvenHis.WorldTime = GameManage.instance.GetWorldTime();
                    Person.EventHisList.Add(EvenHis);
                    steat.GetComponent<Button>().onClick.RemoveAllListeners();
                    steat.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ShowEmployeeRecordUI(employObj.employ);
                        UIManager.instance.ShowPersonDialogue(Person);
                    });
                    role.GetComponent<Animator>().SetInteger("RoleState", 4);
                    Person.roleState = RoleUIControl.RoleState.Sleep;
                }
            }
        }
        else if (Person.EventHisList[Person.EventHisList.Count - 1].EventIndex > 50000)
        {
            //在不满足广告要求但仍存储本应获得广告历史的情况下，尽量重复广告
            if (!AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog)))
            {
                // The last entry is above 50000. With no rewarded video ready it is dropped and
                // the person shown working; with one ready the entry stays and the Question state
                // is shown.
                Person.EventHisList.RemoveAt(Person.EventHisList.Count - 1);
                role.GetComponent<Animator>().SetInteger("RoleState", 1);
                Person.roleState = RoleUIControl.RoleState.Work;
            }
            else
            {
                role.GetComponent<Animator>().SetInteger("RoleState", 3);
                Person.roleState = RoleUIControl.RoleState.Question;
            }
        }
        else
        {
            // The last entry is unanswered with an index from 0 to 50000, so the person keeps the
            // Question state until it is answered.
            role.GetComponent<Animator>().SetInteger("RoleState", 3);
            Person.roleState = RoleUIControl.RoleState.Question;//剩余任务随机意愿事件
        }

        return Person;
    }

    /// <summary>
    /// Returns true when the last history entry matches the state: positive index with Question, -1
    /// with Work, -2 with Happy, -3 with Sleep; an empty list returns false.
    /// </summary>
    public bool CheckPersonState(List<PersonModel.EventHisSt> m_EventHisSt, RoleUIControl.RoleState m_roleState)
    {//检查左侧是否有历史事件记录，无历史事件记录需要刷新，有历史事件记录检查记录最后与随机状态是否同，如是刷新
        bool result = false;

        if (m_EventHisSt.Count == 0)//暂时默认为false跳转
        {
            result = false;
        }
        else
        {
            if (m_EventHisSt[m_EventHisSt.Count - 1].EventIndex > 0 && m_roleState == RoleUIControl.RoleState.Question)
            {
                result = true;
            }
            if (m_EventHisSt[m_EventHisSt.Count - 1].EventIndex == -1 && m_roleState == RoleUIControl.RoleState.Work)
            {
                result = true;
            }
            if (m_EventHisSt[m_EventHisSt.Count - 1].EventIndex == -2 && m_roleState == RoleUIControl.RoleState.Happy)
            {
                result = true;
            }
            if (m_EventHisSt[m_EventHisSt.Count - 1].EventIndex == -3 && m_roleState == RoleUIControl.RoleState.Sleep)
            {
                result = true;
            }
        }
        return result;
    }

    public void RefOneEmployState(PersonModel.PersonSt Person)
    {//寻找到与PersonIndex匹配的listindex，刷新其状态
        // List.Find returns default(EmployInsSt) when nothing matches, with a null employIns, so
        // the person must already have a seat in employObjList.
        EmployInsSt employObj = employObjList.Find(a => a.employ.PersonIndex.Equals(Person.index));
        PersonModel.PersonSt PersonEx = RandOneEmployeeState(employObj);

        PersonModel.instance.ChangePersonData(PersonEx);
    }
}
