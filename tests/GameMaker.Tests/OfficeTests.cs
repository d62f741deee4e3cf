/*
 * Tests the office extras through the console and the components behind the screen: editing the
 * boss's look, placing items, drawing from the box, awarding titles, the company ranking and news
 * on the TV, settings, and the info panels. Each test builds a company with Game.Office, and some
 * set model fields or Engine.Seed directly to reach a case. The last one reuses CoreLoopTests'
 * StartProject and Answer to launch a game and pass a quarterly report.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>The office extras (jobs 13-19) and the rules beneath them.</summary>
public class OfficeTests
{
    const string Edit = "Canvas/Gen/BossImageEditUI/";
    const string Box = "Canvas/Gen/BoxPanel/back/";
    const string Rank = "Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel";


    /// <summary>
    /// Finds the object by its full path and takes one component; a path that is not on screen
    /// gives null from Find, so the call throws NullReferenceException.
    /// </summary>
    static T Get<T>(string path) where T : Component
    {
        return GameObject.Find(path).GetComponent<T>();
    }

    [Fact]
    public void BossLookIsEditedAndFoundAgainAfterRestart()
    {
        Game.Office();
        // One step forward on the hat and one back on the clothes, then OK closes the editor. The
        // choice must come back after a restart and Continue, which shows it is saved.
        Game.Run("click Canvas/Gen/BossUI/boss/role", "wait 1", "click " + Edit + "Inc/Hat", "click " + Edit + "Dec/Clothes",
            "click " + Edit + "OKButton", "wait 1");
        Assert.Null(GameObject.Find("Canvas/Gen/BossImageEditUI"));
        Assert.Contains("BossUI/boss/role/Hat  {RoleImage/Hat (7)}", Game.Show());

        Game.Start(fresh: false);
        Game.Run("click Canvas/Gen/OriginPanel/Gen/ContinueButton", "wait 2");
        string screen = Game.Show();
        Assert.Contains("BossUI/boss/role/Hat  {RoleImage/Hat (7)}", screen);
        Assert.Contains("BossUI/boss/role/Clothes  {RoleImage/Clothes (4)}", screen);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void EditorStepsThroughCollectedPartsOnly()
    {
        Game.Office();
        // The hat cycles only over collected parts: two steps give Hat (13), a third gives Empty,
        // and back gives Hat (13). Once the highest hat (ImagesMax[0]) is collected, one step
        // reaches it; Restore empties the editor's hat.
        Game.Run("click Canvas/Gen/BossUI/boss/role", "wait 1", "click " + Edit + "Inc/Hat", "click " + Edit + "Inc/Hat");
        Assert.Contains("role/Hat  {RoleImage/Hat (13)}", Game.Show());
        Game.Run("click " + Edit + "Inc/Hat");
        Assert.Contains("role/Hat  {RoleImage/Empty}", Game.Show());
        Game.Run("click " + Edit + "Dec/Hat");
        Assert.Contains("role/Hat  {RoleImage/Hat (13)}", Game.Show());

        BossModel.instance.GetItem("RoleImage/Hat (" + RoleModel.ImagesMax[0] + ")");
        Game.Run("click " + Edit + "Inc/Hat");
        Assert.Contains("role/Hat  {RoleImage/Hat (" + RoleModel.ImagesMax[0] + ")}", Game.Show());
        Game.Run("click " + Edit + "RestoreButton");
        Assert.Contains("BossImageEditUI/role/Hat  {RoleImage/Empty}", Game.Show());
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void ItemIsPlacedInASlotAndRemoved()
    {
        Game.Office();
        // An uncollected item's button is not interactable. Item17 fills slot 0 only, and
        // discharge empties slot 15, stored as -1.
        Game.Run("click Canvas/Gen/BossUI/bookshelf/item0", "wait 1");
        Assert.Contains("not interactable", Game.Run("click Canvas/Gen/ItemImageSettingPanel/back/mask/Panel/Item2"));
        Game.Run("click Canvas/Gen/ItemImageSettingPanel/back/mask/Panel/Item17", "wait 1");
        string screen = Game.Show();
        Assert.Contains("bookshelf/item0  [button]  {ItemImage/ItemImage17}", screen);
        Assert.Contains("bookshelf/item11  [button]  {ItemImage/Empty}", screen);
        Assert.DoesNotContain("ItemImageSettingPanel", screen);

        Game.Run("click Canvas/Gen/BossUI/desk/item15", "wait 1", "click Canvas/Gen/ItemImageSettingPanel/back/discharge", "wait 1");
        Assert.Contains("desk/item15  [button]  {ItemImage/Empty}", Game.Show());
        Assert.Equal(-1, BossModel.instance.ItemImageList[15]);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void BoxSellsADrawForCoinsAndRefusesTooFew()
    {
        Game.Office();
        // A draw costs 30 here, taking the coins from 30 to 0. The drawn sprite's name is its
        // collect path, already saved.
        BossModel.instance.GoldCoin = 30;
        int collected = BossModel.instance.CollectList.FindAll(c => c.isCollect).Count;
        Game.Run("click Canvas/Gen/topPanel/BoxButton", "wait 1", "click " + Box + "BuyButton/Image");

        Assert.Equal(0, BossModel.instance.GoldCoin);
        Assert.Equal(collected + 1, BossModel.instance.CollectList.FindAll(c => c.isCollect).Count);
        string item = Get<Image>(Box + "Box/Image/Item").sprite.name;
        Assert.True(BossModel.instance.isCol(item));
        Assert.Contains("GoldCoin/num  \"0\"", Game.Show());
        Assert.Contains(SaveDataModel.Read().CollectList, c => c.Path == item && c.isCollect);

        Game.Run("wait 3");
        // With 0 coins, the buy button stays inactive and its price text turns red.
        Assert.Contains("not interactable", Game.Run("click " + Box + "BuyButton/Image"));
        Assert.Equal(Color.red, Get<Text>(Box + "BuyButton/Text (1)").color);
        Assert.Equal(collected + 1, BossModel.instance.CollectList.FindAll(c => c.isCollect).Count);
        Game.Run("click " + Box + "CloseButton", "wait 1");
        Assert.Null(GameObject.Find("Canvas/Gen/BoxPanel"));
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void BoxDrawsUncollectedOfTheTypeByWeightThenAny()
    {
        Game.Office();
        Game.Run("click Canvas/Gen/topPanel/BoxButton", "wait 1");
        BoxUIcontrol box = Get<BoxUIcontrol>("Canvas/Gen/BoxPanel");
        var list = BossModel.instance.CollectList;
        for (int i = 0; i < list.Count; i++)
        {
            var c = list[i];
            // Every item is marked collected except 30 and 31, and 30 gets weight 0, so an item
            // draw always gives 31 and a role draw a RoleImage part. Once all are collected, an
            // item draw still returns some item.
            c.isCollect = c.type == BoxUIcontrol.ItemType.Item && c.Path != "ItemImage/ItemImage30" && c.Path != "ItemImage/ItemImage31";
            c.weight = c.Path == "ItemImage/ItemImage30" ? 0 : c.weight;
            list[i] = c;
        }
        for (int n = 0; n < 20; n++)
        {
            Assert.Equal("ItemImage/ItemImage31", box.RandomItem(BoxUIcontrol.ItemType.Item));
            Assert.StartsWith("RoleImage/", box.RandomItem(BoxUIcontrol.ItemType.Role));
        }
        BossModel.instance.GetItem("ItemImage/ItemImage30");
        BossModel.instance.GetItem("ItemImage/ItemImage31");
        Assert.StartsWith("ItemImage/", box.RandomItem(BoxUIcontrol.ItemType.Item));
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void TitleIsAwardedOnceWithItsCoinsAndShownInRecords()
    {
        Game.Office();
        // A second award of the same title adds no coins and opens no second panel; the panel is
        // gone after 4 s. In the records, the title's Get mark is 30 by 30 and UnSign has zero
        // size.
        BossModel.instance.AddSpecial(2);
        BossModel.instance.AddSpecial(2);
        Assert.Equal(30, BossModel.instance.GoldCoin);
        string screen = Game.Show();
        Assert.Contains("RecordGetPanel/mask/Gen/Text  \"创业起步\"", screen);
        Assert.DoesNotContain("RecordGetPanel#2", screen);
        Game.Run("wait 4");
        Assert.Null(GameObject.Find("Canvas/Gen/RecordGetPanel"));

        Game.Run("click Canvas/Gen/topPanel/RecordButton", "wait 1");
        string titles = "Canvas/Gen/RecordPanel/back/Panel/mask/Panel/SpecialTitle/";
        Assert.Contains(titles + "Special/Text  \"创业起步\"", Game.Show());
        Assert.Equal(new Vector2(30, 30), GameObject.Find(titles + "Special/Get").GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(Vector2.zero, GameObject.Find(titles + "Special/UnSign").GetComponent<RectTransform>().sizeDelta);
        Game.Run("click Canvas/Gen/RecordPanel/back/CloseButton", "wait 1");
        Assert.Null(GameObject.Find("Canvas/Gen/RecordPanel"));
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void TvOpensRankingWithLeadersAndThePlayersPlace()
    {
        // An empty name gives the default company, ranked past 10. The panel lists the top ten and
        // puts the player in row 11 with its one-based place.
        Game.Office("");
        Game.Run("click Canvas/Gen/BossUI/tv", "wait 1");
        var list = GameManage.instance.CompanyAssestsList;
        int place = list.FindIndex(c => c.CompanyName == "某游戏公司") + 1;
        Assert.True(place > 10);
        string screen = Game.Show();
        Assert.Contains(Rank + "1/CompanyName  \"" + list[0].CompanyName + "\"", screen);
        Assert.Contains(Rank + "10/CompanyName  \"" + list[9].CompanyName + "\"", screen);
        Assert.Contains(Rank + "11/CompanyName  \"某游戏公司\"", screen);
        Assert.Contains(Rank + "11/RankNum  \"" + place + "\"", screen);
        Game.Run("click Canvas/Gen/CompanyRankPanel/back/CloseButton", "wait 1");
        Assert.Null(GameObject.Find("Canvas/Gen/CompanyRankPanel"));

        // A huge index 1 puts the player first, so row 11 holds list[10] with rank 11, and
        // CompanyRankMax records place 0.
        QuestionModel.currentData[1] = 9e10f;
        Game.Run("click Canvas/Gen/BossUI/tv", "wait 1");
        screen = Game.Show();
        Assert.Contains(Rank + "1/CompanyName  \"某游戏公司\"", screen);
        Assert.Contains(Rank + "11/CompanyName  \"" + list[10].CompanyName + "\"", screen);
        Assert.Contains(Rank + "11/RankNum  \"11\"", screen);
        Assert.Equal(0, QuestionModel.instance.CompanyRankMax);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void TvTickerShowsRivalNewsAndPlaysItsSound()
    {
        Engine.Seed = 6;
        Game.Office();
        // Seed 6, then up to 100 rounds of rival changes until a news line exists. The placeholder
        // must be filled, and waits of 10 s, up to 300 s, go on until the TV shows the line and
        // its sound is logged.
        for (int week = 0; week < 100 && GameManage.instance.NewsTextList.Count == 0; week++)
        {
            GameManage.instance.RandChangeCompanyAss();
        }
        string news = GameManage.instance.NewsTextList[0];
        Assert.DoesNotContain("CompanyName", news);
        for (int s = 0; s < 300 && Get<Text>("Canvas/Gen/BossUI/tv/Text").text != news; s += 10)
        {
            Game.Run("wait 10");
        }
        Assert.Contains("BossUI/tv/Text  \"" + news + "\"", Game.Show());
        Assert.Contains(Engine.Log, l => l == "Play SoundEffect Music/tv");
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void SettingsSwitchSoundAndQuitToTitleSaved()
    {
        Game.Office();
        AudioSource bgm = GameObject.Find("Canvas").GetComponent<AudioSource>();
        Game.Run("click Canvas/Gen/topPanel/SettingButton", "wait 1");
        Assert.Contains("SettingPanel/Gen/Version  \"版本：  V" + Application.version + "\"", Game.Show());
        // Each press of the sound button switches both the state and the music. The third press
        // leaves sound off, which Quit saves, so a restart keeps it off.
        Game.Run("click Canvas/Gen/SettingPanel/Gen/SoundButton");
        Assert.False(SoundContrl.instance.GetSoundState());
        Assert.False(bgm.isPlaying);
        Game.Run("click Canvas/Gen/SettingPanel/Gen/SoundButton");
        Assert.True(SoundContrl.instance.GetSoundState());
        Assert.True(bgm.isPlaying);
        Game.Run("click Canvas/Gen/SettingPanel/Gen/SoundButton", "click Canvas/Gen/SettingPanel/Gen/QuitButton", "wait 2");
        string screen = Game.Show();
        Assert.Contains("OriginPanel/Gen/ContinueButton", screen);
        Assert.DoesNotContain("BossUI", screen);
        Assert.DoesNotContain("SettingPanel", screen);

        Game.Start(fresh: false);
        Assert.False(SoundContrl.instance.GetSoundState());
        Assert.False(bgm.isPlaying);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void InfoPanelsAndTopHelpOpenAndClose()
    {
        Game.Office();
        GameManage.GameState state = GameManage.gameState;
        // The three panels open with their first figures and close again, leaving gameState as it
        // was. isShowing is private, so it is read by reflection: true after Help, false 3 s
        // later.
        Game.Run("click Canvas/Gen/topPanel/moralePanel", "click Canvas/Gen/topPanel/dauPanel", "click Canvas/Gen/topPanel/SchedulePanel", "wait 1");
        string screen = Game.Show();
        Assert.Contains("companydat/Panel/morale/num  \"60%\"", screen);
        Assert.Contains("gamedata/Panel/remain/num  \"0.0%\"", screen);
        Assert.Contains("projectInfoUI/back/Info/week/num  \"1周\"", screen);
        Game.Run("click Canvas/Gen/companydat/CloseButton", "click Canvas/Gen/gamedata/CloseButton",
            "click Canvas/Gen/projectInfoUI/back/CloseButton", "wait 1");
        screen = Game.Show();
        Assert.DoesNotContain("companydat", screen);
        Assert.DoesNotContain("gamedata", screen);
        Assert.DoesNotContain("projectInfoUI", screen);
        Assert.Equal(state, GameManage.gameState);

        FieldInfo showing = typeof(TopHelpControl).GetField("isShowing", BindingFlags.NonPublic | BindingFlags.Instance);
        TopHelpControl help = Get<TopHelpControl>("Canvas/Gen/topPanel/TopHelp");
        Game.Run("click Canvas/Gen/topPanel/HelpButton");
        Assert.True((bool)showing.GetValue(help));
        Game.Run("wait 3");
        Assert.False((bool)showing.GetValue(help));

        // A launched game's quarterly report sets the data panel's figures.
        CoreLoopTests.StartProject();
        QuestionModel.instance.callback("SetPlatIsOn", new float[9], "hardcore", "Null", 1, 0.5f, 0, 0, 0);
        QuestionModel.currentData[7] = 25;
        // Question 18 is put first in the queue so that Answer opens it and launches the game.
        QuestionModel.instance.PendingQuestionsList.Insert(0, QuestionModel.instance.GetQuestionByIndex(18));
        UIManager.instance.RefresQuestions();
        CoreLoopTests.Answer("Right");
        Assert.Equal(QuestionModel.Stage.Opera, QuestionModel.gameStage);
        GameManage.instance.weekForReport = 12;
        GameManage.instance.weekAdd(1);
        Game.Run("wait 0.1", "click Canvas/Gen/newReportPanel/back/OKButton", "wait 1");
        // Retention is 1 - 0.4 × clamp(100 - index 4, 80, 120) / 100. With index 4 at 0, that is 1
        // - 0.4 × 100/100 = 0.6, shown as 60.0%; with index 4 at 50, 50 is clamped to 80, giving
        // 0.68.
        float kept = 1 - 0.4f * System.Math.Clamp(100 - QuestionModel.currentData[4], 80f, 120f) / 100;
        Game.Run("click Canvas/Gen/PlatReportPanel/back/OKButton", "wait 1", "click Canvas/Gen/reportPanel/Button/Button", "wait 1",
            "click Canvas/Gen/tacticPanel/tacticback/Button1", "wait 2", "click Canvas/Gen/topPanel/dauPanel", "wait 1");
        screen = Game.Show();
        Assert.Contains("gamedata/Panel/remain/num  \"" + (kept * 100).ToString("f1") + "%\"", screen);
        Assert.DoesNotContain("gamedata/Panel/ARPU/num  \"0.00\"", screen);
        Assert.DoesNotContain("gamedata/Panel/DNU/num  \"0\"", screen);
        Assert.Empty(Game.Errors());
    }
}
