/*
 * Checks the title screen after a fresh start and after reloading a save: the New and Continue
 * buttons, the loaded tables, the sound setting, number parsing under a comma-decimal culture, and
 * the list of earlier companies. Saves go through SaveDataModel before a restart with fresh:
 * false.
 */
using System.Globalization;
using System.Linq;
using Xunit;

public class TitleTests
{
    [Fact]
    public void StartOpensTitleWithModelsLoaded()
    {
        Game.Start();

        string screen = Game.Show();
        Assert.Contains("Canvas/Gen/OriginPanel/Gen/NewButton  [button]", screen);
        Assert.Contains("Canvas/Gen/OriginPanel/Gen/ContinueButton  [button]", screen);
        Assert.True(PersonModel.instance.PersonBank.Count > 0);
        Assert.True(GameManage.instance.CompanyAssestsList.Count >= 11);
        // Company names and random-event indexes must each be unique within their lists.
        Assert.Equal(GameManage.instance.CompanyAssestsList.Count, GameManage.instance.CompanyAssestsList.Select(c => c.CompanyName).Distinct().Count());
        Assert.Equal(GameManage.instance.RandEventList.Count, GameManage.instance.RandEventList.Select(e => e.index).Distinct().Count());
        Assert.Empty(Game.Errors());

        Game.Start(fresh: false);
        Assert.True(GameManage.instance.isPlaySound);

        // A phone whose locale writes decimals with a comma reads the tables the same way.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The culture is restored in finally, so later tests parse numbers as before even if an
        // assertion fails.
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Game.Start();
            // Under de-DE, the decimal read from the question table must still equal 0.2.
            Assert.Equal(0.2f, QuestionModel.instance.GetQuestionByIndex(10).leftBCNum1);
            Assert.Empty(Game.Errors());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void TitleListsCompanyOfEarlierSave()
    {
        Game.Start();
        // Each history entry takes a span of years, game name, type, company and four figures. The
        // second entry appears as HistoryText#2.
        BossModel.instance.AddHistory("2018年1月 - 2033年1月", "大作", QuestionModel.GameType.RPG, "老牌公司", 3, 120000, 2, 900000);
        BossModel.instance.AddHistory("2033年1月 - 2048年1月", "续作", QuestionModel.GameType.RPG, "新秀公司", 5, 80000, 4, 500000);
        SaveDataModel.SaveData();

        Game.Start(fresh: false);

        string screen = Game.Show();
        Assert.Contains("HistoryText/companyName  \"老牌公司\"", screen);
        Assert.Contains("《大作》", screen);
        Assert.Contains("HistoryText#2/companyName  \"新秀公司\"", screen);
        Assert.Empty(Game.Errors());
    }
}
