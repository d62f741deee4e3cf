/*
 * Drives the employee record panel: it fills in ID, portrait, role title, cost, three stat bars
 * and two skill slots for one employee, and handles the chat, raise, discharge and skill buttons.
 * EnterAnim pushes the Report game state, fills the panel and plays the enter animation, and
 * DestroyThis removes that state again. The Person and m_Employ fields set by InitEmployeeData are
 * read by every button handler, so the panel must be filled before they are used. The skill slots
 * ask EmploySkillManager for unlock and cooldown state, and using a skill saves and redraws them.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmployeeRecordUIControl : MonoBehaviour
{
    /// <summary>
    /// The same value is added in EnterAnim and removed in DestroyThis, so the two must stay
    /// paired.
    /// </summary>
    GameManage.GameState currState = GameManage.GameState.Report;
    private GameManage.GameState lastGameState;
    PersonModel.PersonSt Person;
    QuestionModel.EmploySt m_Employ;
    EmploySkillManager.stPersonSkill personSkill;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void EnterAnim(QuestionModel.EmploySt employ)
    {
        GameManage.instance.AddGameState(currState);
        InitEmployeeData(employ);
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void InitEmployeeData(QuestionModel.EmploySt m_employ)
    {
        // PersonModel is found on the scene object named "questionModel".
        PersonModel m_personModel = GameObject.Find("questionModel").GetComponent<PersonModel>();
        m_Employ = m_employ;
        Person = m_personModel.GetPersonByIndex(m_employ.PersonIndex);
        // The employ index is zero-padded to four digits, so 7 shows as "# 0007"; longer numbers
        // are shown unchanged.
        GameObject.Find("Canvas/Gen/EmployeeRecord/back/ID").GetComponent<Text>().text = "# " + m_employ.employIndex.ToString().PadLeft(4, '0');
        GameObject.Find("Canvas/Gen/EmployeeRecord/back/RolePanel/Role/role").GetComponent<RoleUIControl>().ShowImage(RoleModel.instance.GetNature(Person.image));
        // The four known vocations get fixed titles; any other value falls back to the person's
        // own roleTitle.
        switch (Person.profession)
        {
            case PersonModel.vocation.Opera:
                GameObject.Find("Canvas/Gen/EmployeeRecord/back/RoleTitle").GetComponent<Text>().text = "运营";
                break;
            case PersonModel.vocation.Design:
                GameObject.Find("Canvas/Gen/EmployeeRecord/back/RoleTitle").GetComponent<Text>().text = "策划";
                break;
            case PersonModel.vocation.Program:
                GameObject.Find("Canvas/Gen/EmployeeRecord/back/RoleTitle").GetComponent<Text>().text = "程序";
                break;
            case PersonModel.vocation.Draw:
                GameObject.Find("Canvas/Gen/EmployeeRecord/back/RoleTitle").GetComponent<Text>().text = "美术";
                break;
            default:
                GameObject.Find("Canvas/Gen/EmployeeRecord/back/RoleTitle").GetComponent<Text>().text = Person.roleTitle;
                break;
        }
        GameObject.Find("Canvas/Gen/EmployeeRecord/back/Name").GetComponent<Text>().text = Person.name;
        // Cost is shown only when positive; zero or a negative value leaves the field empty.
        if (Person.Data[3]>0)
        {
            GameObject.Find("Canvas/Gen/EmployeeRecord/back/Cost").GetComponent<Text>().text = Person.Data[3] + "元";
        }
        else
        {
            GameObject.Find("Canvas/Gen/EmployeeRecord/back/Cost").GetComponent<Text>().text = "";
        }

        // Bar width is value over maximum times 80, so capability 5 with a maximum of 10 gives 40.
        // It is not clamped, so values above the maximum draw wider than 80.
        GameObject.Find("Canvas/Gen/EmployeeRecord/back/Capa/BarPanel/BarMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Person.Data[0] / m_personModel.CapaMax * 80, 7.4f);
        GameObject.Find("Canvas/Gen/EmployeeRecord/back/Morale/BarPanel/BarMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Person.Data[1] / m_personModel.MoraleMax * 80, 7.4f);
        GameObject.Find("Canvas/Gen/EmployeeRecord/back/Favor/BarPanel/BarMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Person.Data[2] / m_personModel.FavorMax * 80, 7.4f);

        // Person index 18 is the one OnDisCharge also refuses to dismiss, so its discharge button
        // is disabled here.
        if (m_employ.PersonIndex==18)//主角
        {
            GameObject.Find("Canvas/Gen/EmployeeRecord/back/Button3/Image").GetComponent<Button>().interactable= false;
        }

        showSkill();
    }

    public void showSkill()
    {
        personSkill = EmploySkillManager.instance.GetPersonSkillByPersonIndex(Person.index);
        for (int i = 0; i < 2; i++)
        {
            // Copying the loop variable gives each click handler its own index; capturing i
            // directly would leave both handlers seeing the value left after the loop.
            int m_i = i;
            // Old listeners are removed because showSkill runs again after every raise and skill
            // use, and handlers would otherwise pile up.
            transform.Find("back/Skill/Skill" + (i + 1) + "/Base").GetComponent<Button>().onClick.RemoveAllListeners();
            transform.Find("back/Skill/Skill" + (i + 1) + "/Base").GetComponent<Button>().onClick.AddListener(
                () =>
                {
                    OnSkill(m_i + 1, personSkill.skillList[m_i]);
                }
            );
            // CheckSkillLock can record an unlock as a side effect, so opening the panel alone can
            // unlock a skill once its limits are met.
            if (EmploySkillManager.instance.CheckSkillLock(Person,personSkill.skillList[i]))
            {
                transform.Find("back/Skill/Skill" + (i + 1) + "/Image").GetComponent<Image>().sprite = UIManager.instance.InsSprite(personSkill.skillList[i].image);
            }
            else
            {
                transform.Find("back/Skill/Skill" + (i + 1) + "/Image").GetComponent<Image>().sprite = UIManager.instance.InsSprite("Skill/lock");
            }
            // Shows the raw first stat, while DoSkill floors it for effect scaling.
            transform.Find("back/Skill/Skill" + (i + 1) + "/Level").GetComponent<Text>().text = Person.Data[0].ToString();
            float _cdWeek = EmploySkillManager.instance.CheckSkillCDWeek(personSkill.personIndex,personSkill.skillList[i]);
            // Fill is remaining cooldown over full cooldown, so 2 of 4 weeks shows half and a
            // ready skill shows empty.
            transform.Find("back/Skill/Skill" + (i + 1) + "/Timer").GetComponent<Image>().fillAmount = _cdWeek / personSkill.skillList[i].cdWeek;
        }
    }

    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }

    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(currState);
        Destroy(this.gameObject);
    }

    public void OnChat()
    {
        UIManager.instance.ShowPersonDialogue(Person);
        OutAnim();
    }
    /// <summary>
    /// Data is re-read after the raise so the cost and bars refresh before saving.
    /// </summary>
    public void OnRaise()
    {
        UIManager.instance.PlayOnButtonAudio();
        QuestionModel.instance.RaiseEmploy(m_Employ);
        InitEmployeeData(m_Employ);
        SaveDataModel.SaveData();
    }

    /// <summary>
    /// The choice box callback runs only on confirmation; it removes the employee, refreshes the
    /// employee list panel, closes this panel and saves.
    /// </summary>
    public void OnDisCharge()
    {
        if (m_Employ.PersonIndex!=18)//主角不可解雇
        {
            UIManager.instance.PlayOnButtonAudio();

            UIManager.instance.ShowChoiceBoxUI("你确定要开除" + Person.name + "吗？", "确定", "不要", new GameObject(),
                    (obj) =>
                    {
                        QuestionModel.instance.RemoveEmploy(m_Employ);
                        GameObject.Find("Canvas/Gen/EmployeeUI").GetComponent<EmployeeUIControl>().RefEmployees();
                        OutAnim();
                        SaveDataModel.SaveData();
                    },
                null
                );
        }
    }

    /// <summary>
    /// Three outcomes: locked shows the unlock condition text, cooling down shows the skill
    /// summary, and ready uses the skill.
    /// </summary>
    void OnSkill(int m_index, EmploySkillManager.stSkill m_skill)
    {
        UIManager.instance.PlayOnButtonAudio();

        if (!EmploySkillManager.instance.CheckSkillLock(Person, m_skill))
        {
            transform.Find("back/Skill/Skill" + m_index + "/Tip/Title").GetComponent<Text>().text = m_skill.name;
            transform.Find("back/Skill/Skill" + m_index + "/Tip/Summary").GetComponent<Text>().text = m_skill.limitSummary;
            transform.Find("back/Skill/Skill" + m_index + "/Tip").GetComponent<Animation>().Play("SkillTipAnim");
            return;
        }
        if (EmploySkillManager.instance.CheckSkillCDWeek(this.Person.index,m_skill) > 0)
        {
            transform.Find("back/Skill/Skill" + m_index + "/Tip/Title").GetComponent<Text>().text = m_skill.name;
            transform.Find("back/Skill/Skill" + m_index + "/Tip/Summary").GetComponent<Text>().text = m_skill.summary;
            transform.Find("back/Skill/Skill" + m_index + "/Tip").GetComponent<Animation>().Play("SkillTipAnim");
        }
        else
        {
            // DoSkill records the use, so the redraw below shows a full cooldown timer.
            EmploySkillManager.instance.DoSkill(this.personSkill.personIndex, m_skill);
            SaveDataModel.SaveData();
            showSkill();
        }
    }
}
