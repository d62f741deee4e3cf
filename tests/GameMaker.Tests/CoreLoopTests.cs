/*
 * End-to-end tests of the core loop that drive the built scene with the console's click, set and
 * wait commands. They check both the screen listing from Game.Show and the static models it
 * updates (QuestionModel, GameManage, BossModel, tacticModel). Each test first builds its state
 * through Game.Start, Game.Office or StartProject, because the engine keeps one global state.
 * Answer and StartProject are shared steps that OfficeTests also calls. Most tests end by checking
 * that the engine logged no exception.
 */
using System.Linq;
using Xunit;

/// <summary>The core loop (jobs 2 to 9) run through the start's scene and the console.</summary>
public class CoreLoopTests
{
    /// <summary>
    /// Root of the generated panels' paths; a screen line reads path, two spaces, then a quoted
    /// text, a [button] mark or a {sprite}.
    /// </summary>
    const string Gen = "Canvas/Gen/";

    /// <summary>Opens the first question bubble and takes its answer on that side.</summary>
    public static void Answer(string side)
    {
        Game.Run("click " + Gen + "questions/questions", "wait 1");
        if (Game.Show().Contains(Gen + "helpPanel/")) Game.Run("click " + Gen + "helpPanel/back/CloseButton", "wait 1");
        Game.Run("click " + Gen + "QuestionUI/Button" + side + "/Button", "wait 1");
    }

    /// <summary>From the office: the first question starts a project, set up as typed.</summary>
    public static void StartProject(string name = "星际", string type = "RPG", int scale = 0)
    {
        Game.Office();
        Answer("Left");
        Game.Run("set " + Gen + "ProjectSettingPanel/Gen/GameName/InputField " + name,
            "set " + Gen + "ProjectSettingPanel/Gen/GameType/Panel/" + type + " 1",
            "set " + Gen + "ProjectSettingPanel/Gen/GameScale/Slider " + scale,
            "click " + Gen + "ProjectSettingPanel/Gen/OKButton", "wait 1",
            "click " + Gen + "CalendarHelpPanel/back/CloseButton", "wait 1");
    }

    [Fact]
    public void CompanyNameIsFilteredAndEmptyNameGetsDefault()
    {
        // Two fresh starts: in the first name, the filtered first two characters come back as one
        // asterisk; the empty name becomes the default company name, and no ranking entry is left
        // nameless.
        foreach (var (typed, expected) in new[] { ("傻瓜游戏", "*游戏"), ("", "某游戏公司") })
        {
            Game.Start();
            Game.Run("click " + Gen + "OriginPanel/Gen/NewButton", "click " + Gen + "beginUI/back/OKButton",
                "set " + Gen + "CompanyNameSettingPanel/back/CompanyName/InputField \"" + typed + "\"",
                "click " + Gen + "CompanyNameSettingPanel/back/OKButton", "wait 0.6");

            Assert.Equal(expected, QuestionModel.instance.companyName);
            Assert.DoesNotContain(GameManage.instance.CompanyAssestsList, c => string.IsNullOrEmpty(c.CompanyName));
            string screen = Game.Show();
            Assert.Contains(Gen + "TempAnim/Text  \"开业大吉\"", screen);
            Assert.Contains(Gen + "BossRoomHelpPanel/back/CloseButton  [button]", screen);
            Assert.Contains(Gen + "questions/questions  [button]", screen);
            Assert.Empty(Game.Errors());
        }
    }

    [Fact]
    public void AnswerAppliesResultsRecordsTriggerAndShowsNextQuestion()
    {
        Game.Office();
        Game.Run("click " + Gen + "questions/questions", "wait 1");
        string card = Game.Show();
        Assert.Contains(Gen + "helpPanel/back/CloseButton  [button]", card);
        Assert.Contains(Gen + "QuestionUI/question  \"老板，公司该做一款新游戏了，开始吧？\"", card);
        float morale = QuestionModel.currentData[3];

        Game.Run("click " + Gen + "helpPanel/back/CloseButton", "click " + Gen + "QuestionUI/ButtonRight/Button", "wait 0.5");

        // The Right choice on the first card lowers index 3 by 2, moves the week from 1 to 2 and
        // records trigger 3; the next card is then already on screen.
        Assert.Equal(morale - 2, QuestionModel.currentData[3]);
        Assert.Equal(2, GameManage.instance.weekCurr);
        Assert.Contains(QuestionModel.instance.isGameTigger, t => t.index == 3);
        string next = Game.Show();
        Assert.Contains(Gen + "QuestionUI/ButtonLeft/Button  [button]", next);
        Assert.DoesNotContain("开始吧？", next);
        // The next card came in the last frame of the wait; it takes a touch at once.
        Game.Run("click " + Gen + "QuestionUI/ButtonLeft/Button");
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void FiringAnswerAsksFirst()
    {
        StartProject();
        // addEmploy hires 陈程, and question 6 is queued by hand; RefresQuestions redraws the bubble
        // so that Answer opens that card.
        QuestionModel.instance.callback("addEmploy", new float[9], "陈程", "Null", 0, 0, 0, 0, 0);
        Game.Run("wait 0.1");
        QuestionModel.instance.PendingQuestionsList.Add(QuestionModel.instance.GetQuestionByIndex(6));
        UIManager.instance.RefresQuestions();
        int staff = QuestionModel.instance.employList.Count;

        Answer("Left");
        Assert.Contains(Gen + "ChoiceBox/back/Text  \"你确定要开除陈程吗？\"", Game.Show());
        // Button2 declines, so the count holds and the card stays open; the next click goes
        // straight to its Left button, and Button1 then confirms and removes one worker.
        Game.Run("click " + Gen + "ChoiceBox/back/Button2/Image", "wait 1");
        Assert.Equal(staff, QuestionModel.instance.employList.Count);

        Game.Run("click " + Gen + "QuestionUI/ButtonLeft/Button", "click " + Gen + "ChoiceBox/back/Button1/Image", "wait 1");
        Assert.Equal(staff - 1, QuestionModel.instance.employList.Count);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void CalendarRunsFourWeeksWhenNoQuestionWaits()
    {
        StartProject();
        // With no question waiting, the 3 s wait lets the calendar run four weeks: week 1 becomes
        // 5, the month becomes 2, and the animation is gone.
        Assert.Empty(QuestionModel.instance.PendingQuestionsList);

        Game.Run("click " + Gen + "BossUI/CalendarButton", "wait 3");

        Assert.Equal(5, GameManage.instance.weekCurr);
        Assert.Equal(2, GameManage.instance.monthCurr);
        string screen = Game.Show();
        Assert.Contains(Gen + "footPanel/week  \"5 周\"", screen);
        Assert.Contains(Gen + "questions/questions  [button]", screen);
        Assert.DoesNotContain("CalendarAnim", screen);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void ProjectTakesChosenNameTypeAndScaleThenLaunches()
    {
        Game.Office();
        Answer("Left");
        Assert.Contains(Gen + "RecordGetPanel/mask/Gen/Text  \"创业起步\"", Game.Show());
        Game.Run("set " + Gen + "ProjectSettingPanel/Gen/GameName/InputField 笨蛋大冒险",
            "set " + Gen + "ProjectSettingPanel/Gen/GameType/Panel/SIM 1", "set " + Gen + "ProjectSettingPanel/Gen/GameScale/Slider 2");
        Assert.Contains(Gen + "ProjectSettingPanel/Gen/GameScale/Text  \"细心打磨\"", Game.Show());
        Game.Run("click " + Gen + "ProjectSettingPanel/Gen/OKButton", "wait 1");

        // The filtered first two characters become one asterisk, slider value 2 gives lv3, and
        // confirming moves the stage to Develop.
        Assert.Equal("*大冒险", QuestionModel.instance.gameName);
        Assert.Equal(QuestionModel.GameType.SIM, QuestionModel.instance.gameType);
        Assert.Equal(QuestionModel.GameScale.lv3, QuestionModel.instance.gameScale);
        Assert.Equal(QuestionModel.Stage.Develop, QuestionModel.gameStage);

        // Index 7 at 25 lets question 18 qualify in Develop (10 fails and 20 passes in
        // CoreRulesTests). Answering it Right shows the launch animation, then moves the stage to
        // Opera with index 0 above zero.
        QuestionModel.currentData[7] = 25;
        QuestionModel.instance.PendingQuestionsList.Add(QuestionModel.instance.GetQuestionByIndex(18));
        UIManager.instance.RefresQuestions();
        Game.Run("click " + Gen + "questions/questions", "wait 1", "click " + Gen + "QuestionUI/ButtonRight/Button", "wait 0.3");

        Assert.Contains(Gen + "TempAnim/Text  \"游戏上线\"", Game.Show());
        Game.Run("wait 1");
        Assert.Equal(QuestionModel.Stage.Opera, QuestionModel.gameStage);
        Assert.True(QuestionModel.currentData[0] > 0);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void QuarterlyReportLeadsToStrategyCard()
    {
        StartProject();
        // The game is put on the hardcore platform, whose row the report checks, and a fixed
        // Engine.Seed is set before the reports are drawn.
        QuestionModel.instance.callback("SetPlatIsOn", new float[9], "hardcore", "Null", 1, 0.5f, 0, 0, 0);
        UnityStandIn.Engine.Seed = 4;
        string plat = Gen + "PlatReportPanel/back/RankPanel/mask/PlatPanel/";
        string button = "";
        // Up to ten reports. Each sets weekForReport to 12 so that one more week opens a report,
        // then reads the report's button. A 回复“1” report is dismissed at the top of the next pass,
        // and the loop stops at the first 战略调整.
        for (int i = 0; i < 10 && button != "战略调整"; i++)
        {
            if (button != "") Game.Run("click " + Gen + "reportPanel/Button/Button", "wait 1");
            GameManage.instance.weekForReport = 12;
            GameManage.instance.weekAdd(1);
            Game.Run("wait 0.1", "click " + Gen + "newReportPanel/back/OKButton", "wait 1");
            string platScreen = Game.Show();
            Assert.Contains(plat + "PlatPanel/PlatName  \"哈扣平台\"", platScreen);
            Assert.Contains(plat + "SelfPanel/CompanyName  \"星辰\"", platScreen);
            Game.Run("click " + plat + "SelfPanel/Button1/Image", "click " + Gen + "PlatReportPanel/back/OKButton", "wait 1");
            string report = Game.Show();
            Assert.Contains(Gen + "reportPanel/commentPanel/mask/comPanel/informaBack/information", report);
            button = report.Contains("\"战略调整\"") ? "战略调整" : "回复“1”";
        }
        Assert.Equal("战略调整", button);

        // The strategy button opens three cards with distinct titles from tacticResult; choosing
        // the first makes it tacticCurr and closes both panels.
        Game.Run("click " + Gen + "reportPanel/Button/Button", "wait 1");
        string cards = Game.Show();
        var titles = tacticModel.instance.tacticResult.Select(t => t.Title).ToArray();
        Assert.Equal(3, titles.Distinct().Count());
        Assert.Contains(Gen + "tacticPanel/tacticback/Button1/title  \"" + titles[0] + "\"", cards);
        Game.Run("click " + Gen + "tacticPanel/tacticback/Button1", "wait 2");

        Assert.Equal(titles[0], tacticModel.instance.tacticCurr.Title);
        Assert.DoesNotContain("reportPanel", Game.Show());
        Assert.DoesNotContain("tacticPanel", Game.Show());
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void ProjectEndsAtItsDurationThenBossGrows()
    {
        StartProject();
        Game.Run("click " + Gen + "BossUI/CalendarButton", "wait 3");
        // One week short of gameDura, so the next answer, which adds a week, ends the project.
        GameManage.instance.weekCurr = QuestionModel.instance.gameDura - 1;

        Answer("Right");
        Assert.Contains(Gen + "MessageBox/back/Text  \"2年时间到了，开始准备新项目吧！\\n（立刻获得后续利润）\"", Game.Show());
        Game.Run("click " + Gen + "MessageBox/back/Button1/Image", "wait 3");
        string review = Game.Show();
        Assert.Contains(Gen + "gameOverUI/blackPanel/gameOver  \"《星际》\"", review);
        Assert.Contains(Gen + "gameOverUI/blackPanel/gameOver/GameType  \"角色扮演\"", review);

        // The growth panel's coin figure matches BossModel and every CapaExp is at least 30; OK
        // leaves an idle office with one GameHisList entry.
        Game.Run("click " + Gen + "gameOverUI/blackPanel/RestartButton", "wait 3");
        Assert.Contains(Gen + "GrowUIPanel/Gen/GoldCoin/Num  \"" + BossModel.instance.GoldCoin + "\"", Game.Show());
        Assert.True(BossModel.instance.CapaExp.All(e => e >= 30));
        Game.Run("click " + Gen + "GrowUIPanel/Gen/OKButton", "wait 1");

        Assert.Equal(QuestionModel.Stage.Idle, QuestionModel.gameStage);
        Assert.Single(QuestionModel.instance.GameHisList);
        Assert.Contains(Gen + "BossUI/", Game.Show());
        Assert.DoesNotContain("GrowUIPanel", Game.Show());
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void CareerEndShowsReviewThenTitleListsCompany()
    {
        Game.Office();
        // One week short of WorldTimeDura, so the next answer ends the career: a review message,
        // an OverUI titled with the company, then a title screen that lists it.
        GameManage.instance.WorldTime = GameManage.instance.WorldTimeDura - 1;

        Answer("Right");
        Assert.Contains(Gen + "MessageBox/back/Button1/Text  \"查看回顾\"", Game.Show());
        Game.Run("click " + Gen + "MessageBox/back/Button1/Image", "wait 2");
        Assert.Contains(Gen + "OverUI/back/TitleTxt  \"星辰\"", Game.Show());
        Game.Run("click " + Gen + "OverUI/back/OKButton", "wait 1");

        string title = Game.Show();
        Assert.Contains("HistoryText/companyName  \"星辰\"", title);
        Assert.Contains(Gen + "OriginPanel/Gen/ContinueButton  [button]", title);
        Assert.DoesNotContain("QuestionUI", title);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void ContinueRestoresSavedCompany()
    {
        Game.Office();
        Answer("Right");
        // The queued indices after one answer are kept so that their order can be compared after a
        // restart that keeps the save.
        var pending = QuestionModel.instance.PendingQuestionsList.Select(q => q.index).ToArray();

        Game.Start(fresh: false);
        Game.Run("click " + Gen + "OriginPanel/Gen/ContinueButton", "wait 1");

        Assert.Equal("星辰", QuestionModel.instance.companyName);
        Assert.Equal(2, GameManage.instance.weekCurr);
        Assert.Equal(pending, QuestionModel.instance.PendingQuestionsList.Select(q => q.index).ToArray());
        Assert.Single(QuestionModel.instance.employList);
        Assert.Contains(Gen + "questions/questions  [button]", Game.Show());
        Assert.Empty(Game.Errors());
    }
}
