using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static partial class GameStart
{
    /// <summary>The screens of the core loop: company name, office, questions, projects, reports, growth, career end.</summary>
    static void BuildCoreLoop(UIManager uiM, GameObject gen)
    {
        CompanyNameUIContorl companyName = Pre<CompanyNameUIContorl>("CompanyNameSettingPanel");
        InputField nameField = companyName.transform.Find("back/CompanyName/InputField").GetComponent<InputField>();
        nameField.transform.Find("Text").GetComponent<Text>();
        Editor.OnSet(nameField, companyName, "ChangeSensiTxt");
        Btn(companyName, "back/OKButton", "OutAnim");
        Clip(companyName, "UIOutAnim", "DestroyThis");
        uiM.CompanyNameUIPre = companyName.gameObject;

        beginUIControl begin = Pre<beginUIControl>("beginUI");
        begin.GetComponent<AudioSource>();
        Btn(begin, "back/OKButton", "OutAnim");
        Clip(begin, "BeginUIEnterAnim", "AnimFinished");
        Clip(begin, "UIOutAnim", "DestroyThis");
        uiM.beginUIPre = begin.gameObject;

        BossUIControl boss = Pre<BossUIControl>("BossUI", "BossUI");
        boss.transform.Find("boss/role").gameObject.AddComponent<RoleUIControl>();
        Clip(boss, "bossOutAnim", "destoryUI");
        uiM.bossUIPre = boss.gameObject;

        TempAnimControl tempAnim = Pre<TempAnimControl>("TempAnim");
        Clip(tempAnim, "GameStartAnim", "DestroyThis");
        uiM.TempAnimPre = tempAnim.gameObject;

        uiM.questionsPre = Engine.Prefab("questions");
        uiM.questionsPre.tag = "questions";
        uiM.CalendarButtonPre = Engine.Prefab("CalendarButton");
        uiM.CalendarButtonPre.tag = "CalendarButton";

        CalendarUIControl calendar = Pre<CalendarUIControl>("CalendarAnim");
        Clip(calendar, "UIOutAnim", "DestroyThis");
        uiM.CalendarAnimPre = calendar.gameObject;

        uiM.helpUIPre = HelpPanel("helpPanel");
        uiM.BossRoomHelpPre = HelpPanel("BossRoomHelpPanel");
        uiM.CalendarHelpPre = HelpPanel("CalendarHelpPanel");
    }

    static GameObject HelpPanel(string name)
    {
        baseUIcontrol help = Pre<baseUIcontrol>(name);
        Btn(help, "back/CloseButton", "OutAnim");
        Clip(help, "UIOutAnim", "DestroyThis");
        return help.gameObject;
    }
}
