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
        Assert.Empty(Game.Errors());

        Game.Start(fresh: false);
        Assert.True(GameManage.instance.isPlaySound);
    }

    [Fact]
    public void TitleListsCompanyOfEarlierSave()
    {
        Game.Start();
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
