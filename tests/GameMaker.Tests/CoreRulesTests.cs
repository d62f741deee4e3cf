/*
 * Checks the rules under the core loop by calling the game's model methods directly, after
 * Game.Office builds a company. Data changes are routed by stage and platform, weeks roll over
 * into months, years, reports and the project end, questions are chosen by stage, data and
 * triggers, and companies are ranked. The save is written, read and resolved back, and Continue
 * refuses old or incomplete saves. The tests set statics such as gameStage and currentData by hand
 * to reach each case.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The rules the core loop rests on, through the game's own methods.</summary>
public class CoreRulesTests
{
    /// <summary>
    /// A change vector of dataCount zeros with one entry set, in the form changeAllData takes.
    /// </summary>
    static float[] Result(int index, float value)
    {
        float[] result = new float[QuestionModel.dataCount];
        result[index] = value;
        return result;
    }

    [Fact]
    public void ChangeAllDataFollowsStageAndPlatformSplit()
    {
        Game.Office();
        QuestionModel q = QuestionModel.instance;
        float[] data = QuestionModel.currentData;

        // In the starting stage, a change to index 0 is dropped. In Develop, adding 3 to index 7
        // with a last argument of 2 raises it by 5.
        q.changeAllData("self", Result(0, 1000), false, 1);
        Assert.Equal(0, data[0]);
        QuestionModel.gameStage = QuestionModel.Stage.Develop;
        float schedule = data[7];
        q.changeAllData("self", Result(7, 3), false, 2);
        Assert.Equal(schedule + 5, data[7]);

        QuestionModel.gameStage = QuestionModel.Stage.Opera;
        // Two platforms with share 0.5 each. 1000 sent to tenge goes to tenge alone, 1000 for ave
        // is split 500 and 500, and self touches no platform: hardcore ends at 500, tenge at 1500,
        // and index 0 takes all three for 3000.
        q.AddPlat("hardcore", 0, 0.5f);
        q.AddPlat("tenge", 0, 0.5f);
        q.changeAllData("tenge", Result(0, 1000), false);
        q.changeAllData("ave", Result(0, 1000), false);
        q.changeAllData("self", Result(0, 1000), false);
        Assert.Equal(500, q.GetCurrPlatData("hardcore").Player);
        Assert.Equal(1500, q.GetCurrPlatData("tenge").Player);
        Assert.Equal(3000, data[0]);

        float bugs = data[2];
        // A platform's bug count stops at 0 (4 - 10 gives 0), and these platform changes leave the
        // company's index 2 as it was.
        q.changeAllData("hardcore", Result(2, 4), false);
        q.changeAllData("hardcore", Result(2, -10), false);
        Assert.Equal(0, q.GetCurrPlatData("hardcore").Bug);
        Assert.Equal(bugs, data[2]);
    }

    [Fact]
    public void WeekAddTurnsMonthYearAndAsksOneQuestionPerWholeWeek()
    {
        Game.Office();
        GameManage gm = GameManage.instance;
        // Month 12 with weekForMonth 4: one week gives month 1, the next year and weekForMonth 1.
        gm.weekForMonth = 4;
        gm.monthCurr = 12;
        gm.weekAdd(1);
        Assert.Equal(1, gm.monthCurr);
        Assert.Equal(gm.GameYearStart + 1, gm.yearCurr);
        Assert.Equal(1, gm.weekForMonth);

        QuestionModel.gameStage = QuestionModel.Stage.Develop;
        int pending = QuestionModel.instance.PendingQuestionsList.Count;
        // Questions follow whole weeks crossed: week 2 to 2.5 adds none, while 2.5 to 3.5 crosses
        // 3 and adds one.
        gm.weekAdd(0.5f);
        Assert.Equal(pending, QuestionModel.instance.PendingQuestionsList.Count);
        gm.weekAdd(1);
        Assert.Equal(pending + 1, QuestionModel.instance.PendingQuestionsList.Count);
        Assert.Equal(3.5f, gm.weekCurr);
    }

    [Fact]
    public void ReportEveryTwelveWeeksAndProjectEndSteps()
    {
        Game.Office();
        GameManage gm = GameManage.instance;
        QuestionModel q = QuestionModel.instance;
        QuestionModel.gameStage = QuestionModel.Stage.Opera;
        // In Opera, weekForReport 12 plus one week opens a report and resets the counter to 1.
        // Reaching gameDura shows the end message instead and leaves the counter at 12.
        gm.weekForReport = 12;
        gm.weekAdd(1);
        Assert.Equal(1, gm.weekForReport);
        Assert.Contains("Canvas/Gen/newReportPanel/", Game.Show());

        gm.weekCurr = q.gameDura - 1;
        gm.weekForReport = 12;
        gm.weekAdd(1);
        Assert.Equal(12, gm.weekForReport);
        Assert.Contains("年时间到了", Game.Show());

        q.AddPlat("hardcore", 0, 0.5f);
        q.changeAllData("hardcore", Result(2, 10), false);
        q.setTigger(14, gm.weekCurr);
        float bugs = QuestionModel.currentData[2], assets = q.CompanyAssets;
        // ProjectOver adds its sum to the assets and lowers index 2 by the platform's 10 bugs plus
        // the boss's third capability. It also returns to Idle and moves the project triggers to
        // LastProjectTigger.
        gm.ProjectOver(100000);
        Assert.Equal(assets + 100000, q.CompanyAssets);
        Assert.Equal(bugs - 10 - BossModel.instance.GetCapaNum()[2], QuestionModel.currentData[2]);
        Assert.Equal(QuestionModel.Stage.Idle, QuestionModel.gameStage);
        Assert.Contains(q.LastProjectTigger, t => t.index == 14);
        Assert.Empty(q.isProjectTigger);
    }

    [Fact]
    public void QuestionSelectionFollowsLimitsStageAndTriggers()
    {
        Game.Office();
        QuestionModel q = QuestionModel.instance;
        QuestionModel.QuestionSt launch = q.GetQuestionByIndex(18), cat = q.GetQuestionByIndex(2), start = q.GetQuestionByIndex(1);

        // Question 18 hits only in Develop, with index 7 between 10 and 20 or above. Question 2
        // needs AddEventToGameTigger(1, 2) first. Question 1 stops after AddEventToGameTigger(1,
        // 1) and hits again two weeks later in the month.
        QuestionModel.gameStage = QuestionModel.Stage.Develop;
        QuestionModel.currentData[7] = 10;
        Assert.False(q.isQuestionHit(launch));
        QuestionModel.currentData[7] = 20;
        Assert.True(q.isQuestionHit(launch));
        QuestionModel.gameStage = QuestionModel.Stage.Opera;
        Assert.False(q.isQuestionHit(launch));

        QuestionModel.gameStage = QuestionModel.Stage.Idle;
        Assert.False(q.isQuestionHit(cat));
        q.AddEventToGameTigger(1, 2);
        Assert.True(q.isQuestionHit(cat));

        Assert.True(q.isQuestionHit(start));
        q.AddEventToGameTigger(1, 1);
        Assert.False(q.isQuestionHit(start));
        GameManage.instance.weekForMonth += 2;
        Assert.True(q.isQuestionHit(start));
    }

    [Fact]
    public void CountCompanyRankGivesZeroBasedPositionByAssets()
    {
        Game.Office();
        GameManage gm = GameManage.instance;
        // Ranks are zero-based by assets. The existing company moves from first to last without a
        // new entry, while a new name is added and placed just above the old third entry.
        Assert.Equal(0, gm.CountCompanyRank("星辰", 1e12f));
        int companies = gm.CompanyAssestsList.Count;
        Assert.Equal(companies - 1, gm.CountCompanyRank("星辰", -1));
        int rank = gm.CountCompanyRank("新来的", gm.CompanyAssestsList[2].Assests + 1);
        Assert.Equal(2, rank);
        Assert.Equal(companies + 1, gm.CompanyAssestsList.Count);
    }

    [Fact]
    public void SaveRoundTripsThroughJsonUtility()
    {
        Game.Office();
        QuestionModel q = QuestionModel.instance;
        // Trigger 5 at week 3 and index 3 at 77 must survive SaveData and Read. Resolving the read
        // data then overwrites the changed name and zeroed data.
        q.setTigger(5, 3);
        QuestionModel.currentData[3] = 77;
        SaveDataModel.SaveData();

        SaveDataModel.GameMakerData data = SaveDataModel.Read();
        Assert.Equal("星辰", data.companyName);
        Assert.Equal(77, data.currentData[3]);
        Assert.Contains(data.isProjectTigger, t => t.index == 5 && t.week == 3);
        Assert.Equal(q.PendingQuestionsList.Select(p => p.index), data.PendingQuestionsIndexList);
        Assert.Equal(7, data.BossImage.Images.Length);
        Assert.Equal(GameManage.instance.CompanyAssestsList.Count, data.CompanyAssestsList.Count);

        q.companyName = "别家";
        QuestionModel.currentData = new float[QuestionModel.dataCount];
        data.ResolveData();
        Assert.Equal("星辰", q.companyName);
        Assert.Equal(77, QuestionModel.currentData[3]);
        Assert.Single(q.employList);
    }

    [Fact]
    public void ContinueRefusesOldOrIncompleteSaveAndNewAsksOverRunningGame()
    {
        string save = Path.Combine(Game.DataDir, "Save", "GameMakerData.txt");
        // Three cases: rewriting the version to 1.0, emptying employList, or a pattern that
        // matches nothing in a non-empty save, so the file is written back as it was. Each shows
        // its warning, and Button1 leads to a new company.
        foreach (var (pattern, value, button, message) in new[] {
            ("\"SaveDataVersion\":[^,]*", "\"SaveDataVersion\":1.0", "ContinueButton", "你的存储数据版本过旧，需要重新开始"),
            ("\"employList\":\\[[^\\]]*\\]", "\"employList\":[]", "ContinueButton", "你的存储数据不完整，需要重新开始新游戏"),
            ("^$", "", "NewButton", "重新开始游戏将会清空当前数据") })
        {
            Game.Office();
            File.WriteAllText(save, Regex.Replace(File.ReadAllText(save), pattern, value));
            Game.Start(fresh: false);
            Game.Run("click Canvas/Gen/OriginPanel/Gen/" + button, "wait 1");
            Assert.Contains("Canvas/Gen/ChoiceBox/back/Text  \"" + message + "\"", Game.Show());

            Game.Run("click Canvas/Gen/ChoiceBox/back/Button1/Image", "wait 1");
            Assert.Contains("Canvas/Gen/CompanyNameSettingPanel/back/OKButton  [button]", Game.Show());
            Assert.Empty(Game.Errors());
        }
    }
}
