/*
 * Registers the prefabs of the core game loop on UIManager, one panel at a time. Pre creates each
 * prefab and adds its controller. Btn wires each named button to a controller method by its name.
 * Clip gives the panel an out clip whose end event calls the removing method. BuildCoreLoop sets
 * uiM fields that later builders read, such as bossUIPre, CompanyNameUIPre and GrowUIPre. It
 * therefore has to run before BuildStaff, BuildOffice and BuildServices, which is the order Build
 * calls them in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static partial class GameStart
{
    /// <summary>The screens of the core loop: company name, office, questions, projects, reports, growth, career end.</summary>
    static void BuildCoreLoop(UIManager uiM, GameObject gen)
    {
        // Edits to the name field are bound through Editor.OnSet to ChangeSensiTxt on this panel's
        // controller, so that method name must exist on CompanyNameUIContorl exactly as written.
        CompanyNameUIContorl companyName = Pre<CompanyNameUIContorl>("CompanyNameSettingPanel");
        InputField nameField = companyName.transform.Find("back/CompanyName/InputField").GetComponent<InputField>();
        nameField.transform.Find("Text").GetComponent<Text>();
        Editor.OnSet(nameField, companyName, "ChangeSensiTxt");
        // OK only starts OutAnim. The panel is removed when the UIOutAnim clip reaches its end at
        // 0.5 and its event calls DestroyThis, so both names must stay in step with the
        // controller.
        Btn(companyName, "back/OKButton", "OutAnim");
        Clip(companyName, "UIOutAnim", "DestroyThis");
        uiM.CompanyNameUIPre = companyName.gameObject;

        beginUIControl begin = Pre<beginUIControl>("beginUI");
        begin.GetComponent<AudioSource>();
        Btn(begin, "back/OKButton", "OutAnim");
        // One Animation holds two clips here: the enter clip ends in AnimFinished and the out clip
        // ends in DestroyThis.
        Clip(begin, "BeginUIEnterAnim", "AnimFinished");
        Clip(begin, "UIOutAnim", "DestroyThis");
        uiM.beginUIPre = begin.gameObject;

        // The second argument sets the tag, for code that finds the boss room by tag. The portrait
        // gets RoleUIControl so its part sprites can be swapped.
        BossUIControl boss = Pre<BossUIControl>("BossUI", "BossUI");
        boss.transform.Find("boss/role").gameObject.AddComponent<RoleUIControl>();
        Clip(boss, "bossOutAnim", "destoryUI");
        uiM.bossUIPre = boss.gameObject;

        TempAnimControl tempAnim = Pre<TempAnimControl>("TempAnim");
        Clip(tempAnim, "GameStartAnim", "DestroyThis");
        uiM.TempAnimPre = tempAnim.gameObject;

        // These two prefabs get no controller, only a tag, so they are made with Engine.Prefab
        // directly instead of Pre.
        uiM.questionsPre = Engine.Prefab("questions");
        uiM.questionsPre.tag = "questions";
        uiM.CalendarButtonPre = Engine.Prefab("CalendarButton");
        uiM.CalendarButtonPre.tag = "CalendarButton";

        CalendarUIControl calendar = Pre<CalendarUIControl>("CalendarAnim");
        Clip(calendar, "UIOutAnim", "DestroyThis");
        uiM.CalendarAnimPre = calendar.gameObject;

        // Each call makes a separate help prefab with its own close button and out clip.
        uiM.helpUIPre = HelpPanel("helpPanel");
        uiM.BossRoomHelpPre = HelpPanel("BossRoomHelpPanel");
        uiM.CalendarHelpPre = HelpPanel("CalendarHelpPanel");

        QuestionUIControl question = Pre<QuestionUIControl>("QuestionUI", "QuestionUI");
        question.gameObject.AddComponent<QuestionUIView>();
        question.transform.Find("rolePanel/roleUI/mask/role").gameObject.AddComponent<RoleUIControl>();
        // Each side's button is registered twice, once for the down handler and once for the up
        // handler, both through Editor.OnClick on the same Button.
        Btn(question, "ButtonLeft/Button", "OnLeftButtonDown");
        Btn(question, "ButtonLeft/Button", "OnLeftButtonUp");
        Btn(question, "ButtonRight/Button", "OnRightButtonDown");
        Btn(question, "ButtonRight/Button", "OnRightButtonUp");
        // Both out clips, left and right, end in destroyCurrentQuestion, so either swipe direction
        // removes the question the same way.
        Clip(question, "questionLeftOutAnim", "destroyCurrentQuestion");
        Clip(question, "questionRightOutAnim", "destroyCurrentQuestion");
        uiM.questionUIPre = question.gameObject;

        uiM.ProjectSettingUIPre = ProjectSettingPanel();
        uiM.newReportUIPre = NewReportPanel();
        uiM.PlatReportUIPre = PlatReportPanel();
        uiM.reportUIPre = ReportPanel();
        BuildProjectEnd(uiM);
    }

    /// <summary>Game name, a toggle per game type in a group, the scale slider and confirm.</summary>
    static GameObject ProjectSettingPanel()
    {
        ProjectSettingUIControl setting = Pre<ProjectSettingUIControl>("ProjectSettingPanel");
        InputField gameName = setting.transform.Find("Gen/GameName/InputField").GetComponent<InputField>();
        gameName.transform.Find("Text").GetComponent<Text>();
        Editor.OnSet(gameName, setting, "ChangeSensiTxt");
        GameObject types = setting.transform.Find("Gen/GameType/Panel").gameObject;
        types.GetComponent<ToggleGroup>();
        // Adds one Toggle per listed game type, finding the child by the enum value's name.
        // GameType.RPG must match a child called RPG, and a missing child makes the chained call
        // throw.
        foreach (QuestionModel.GameType type in new[] { QuestionModel.GameType.MOBA, QuestionModel.GameType.RPG,
            QuestionModel.GameType.SIM, QuestionModel.GameType.Rest, QuestionModel.GameType.Inde })
        {
            types.transform.Find(type.ToString()).gameObject.AddComponent<Toggle>();
        }
        // MOBA starts switched on, so a type is chosen before the player touches the group.
        types.transform.Find("MOBA").GetComponent<Toggle>().isOn = true;
        Editor.OnSet(setting.transform.Find("Gen/GameScale/Slider").GetComponent<Slider>(), setting, "OnSliderChange");
        Btn(setting, "Gen/OKButton", "outAnim");
        // Clip event names differ between controllers (DestroyThis, Destorythis, destoryUI), and
        // each is matched as written against its own controller's method.
        Clip(setting, "commonUIOutAnim", "Destorythis");
        return setting.gameObject;
    }

    static GameObject NewReportPanel()
    {
        newRoportUIControl splash = Pre<newRoportUIControl>("newReportPanel");
        Btn(splash, "back/OKButton", "OutAnim");
        Clip(splash, "UIOutAnim", "DestroyThis");
        return splash.gameObject;
    }

    static GameObject PlatReportPanel()
    {
        PlatReportUIControl plat = Pre<PlatReportUIControl>("PlatReportPanel");
        plat.PlatDataPre = Engine.Prefab("PlatDataPre");
        plat.SelfDataPre = Engine.Prefab("SelfDataPre");
        Btn(plat, "back/OKButton", "OutAnim");
        Clip(plat, "UIOutAnim", "DestroyThis");
        return plat.gameObject;
    }

    /// <summary>The quarterly report with its comment card and the strategy cards it may open.</summary>
    static GameObject ReportPanel()
    {
        ReportUIControl report = Pre<ReportUIControl>("reportPanel");
        foreach (string chart in new[] { "income", "dau", "ranking", "bug" })
        {
            // Each chart's HelpButton calls OnHelpButton with that chart's own object. For
            // example, income/HelpButton passes the income child, so one method serves all four
            // charts.
            Btn(report, chart + "/HelpButton", "OnHelpButton", report.transform.Find(chart).gameObject);
        }
        Clip(report, "reportOutAnim", "Destorythis");
        report.informaUIPre = Engine.Prefab("informaBack");
        report.informaUIPre.transform.Find("roleUI/mask/role").gameObject.AddComponent<RoleUIControl>();

        // The tactic panel is kept in the report controller's tacticUIPre, not in a uiM field.
        tacticUIControl tactic = Pre<tacticUIControl>("tacticPanel");
        for (int i = 1; i <= 3; i++)
        {
            // i runs from 1 to 3, so tacticback/Button1 calls OnButton1, and so on up to Button3
            // calling OnButton3.
            Btn(tactic, "tacticback/Button" + i, "OnButton" + i);
        }
        Btn(tactic, "tacticback/KeepButton", "OnKeepButton");
        Clip(tactic, "tacticOutAnim", "Destorythis");
        report.tacticUIPre = tactic.gameObject;
        return report.gameObject;
    }

    /// <summary>Project review, growth, title popup and the career's closing review.</summary>
    static void BuildProjectEnd(UIManager uiM)
    {
        // The game-over panel gets only its restart button and no out clip.
        GameOverUIControl gameOver = Pre<GameOverUIControl>("gameOverUI");
        Btn(gameOver, "blackPanel/RestartButton", "OnRestartButton");
        uiM.gameoverUIPre = gameOver.gameObject;

        growUIcontrol grow = Pre<growUIcontrol>("GrowUIPanel");
        grow.transform.Find("Gen/role").gameObject.AddComponent<RoleUIControl>();
        Btn(grow, "Gen/OKButton", "outAnim");
        Clip(grow, "commonUIOutAnim", "Destorythis");
        uiM.GrowUIPre = grow.gameObject;

        OverUIControl over = Pre<OverUIControl>("OverUI");
        Btn(over, "back/OKButton", "OutAnim");
        Clip(over, "UIOutAnim", "DestroyThis");
        uiM.OverUIPre = over.gameObject;

        // No button is wired on the record popup; the end event of its out clip calls DestroyThis.
        RecordGetUIControl recordGet = Pre<RecordGetUIControl>("RecordGetPanel");
        Clip(recordGet, "RecordGetOutAnim", "DestroyThis");
        uiM.RecordGetUIPre = recordGet.gameObject;
    }

    /// <summary>
    /// The shared builder for the three help panels, using the plain baseUIcontrol controller.
    /// </summary>
    static GameObject HelpPanel(string name)
    {
        baseUIcontrol help = Pre<baseUIcontrol>(name);
        Btn(help, "back/CloseButton", "OutAnim");
        Clip(help, "UIOutAnim", "DestroyThis");
        return help.gameObject;
    }
}
