/*
 * Drives the game through scripted UI commands to check the real-name ID check, underage play
 * limits, licence-key activation, rewarded ads with their cooldowns and daily cap, sign-in and the
 * log file. Each test first resets the game with Game.Start or Game.Office, then sends Game.Run
 * commands such as click, set and wait, and reads the screen text from Game.Show or the singletons
 * directly. Most tests end by asserting Game.Errors is empty, so any error logged along the way
 * fails them. The path constants hold UI prefixes that many commands share.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PhoneStandIn;
using PlatformSignIn;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// The panel paths end with a slash so a child name can be appended directly, as in RealName +
    /// "OKButton".
    /// </summary>
    const string RealName = "Canvas/Gen/RealNamePanel/back/";
    const string Key = "Canvas/Gen/HYKeyPanel/back/";
    /// <summary>
    /// A full command rather than a path: it clicks the message box's first button, which the tests
    /// use to dismiss each popup.
    /// </summary>
    const string MessageOK = "click Canvas/Gen/MessageBox/back/Button1/Image";

    /// <summary>
    /// Builds an 18-character resident ID: the 6-digit area 110101, a birth year age years back,
    /// then rest, which holds month and day (0101), three sequence digits and a final digit. The
    /// birthday is 1 January, so the holder has already reached age on any day of the current year.
    /// With current year Y, Id(12) is 110101, then Y-12, then 01011234.
    /// </summary>
    static string Id(int age, string rest = "01011234")
    {
        return "110101" + (DateTime.Now.Year - age) + rest;
    }

    [Fact]
    public void RealNameSortsWrongIdUnderageAndAdult()
    {
        // Game.Start resets to the title screen, where the real-name button opens the panel.
        Game.Start();
        string open = "click Canvas/Gen/OriginPanel/Gen/RealNameButton", name = "set " + RealName + "Name/InputField 张三";
        // Substring(1) drops the first digit, leaving 17 characters, which the panel rejects with
        // its wrong name-or-ID message.
        Game.Run(open, name, "set " + RealName + "ID/InputField " + Id(12).Substring(1), "click " + RealName + "OKButton");
        Assert.Contains("\"你输入的姓名或身份证号码有误\"", Game.Show());

        // The first MessageOK dismisses that refusal. A 12-year-old's ID is then accepted, its
        // message dismissed, and the state becomes Underage with the panel closed.
        Game.Run(MessageOK, "wait 1", "set " + RealName + "ID/InputField " + Id(12), "click " + RealName + "OKButton", MessageOK, "wait 1");
        Assert.Equal(GameManage.RealName.Underage, GameManage.instance.realNameState);
        Assert.DoesNotContain("RealNamePanel", Game.Show());
        // Confirming the underage notice sets the SDK flag recording that it was shown.
        Game.Run("click Canvas/Gen/UnderagePanel/back/OKButton", "wait 1");
        Assert.True(SDKManager.IsShowUnderageUI);

        // Reopening the panel with a 30-year-old's ID replaces the Underage state with Adult.
        Game.Run(open, name, "set " + RealName + "ID/InputField " + Id(30), "click " + RealName + "OKButton", MessageOK, "wait 1");
        Assert.Equal(GameManage.RealName.Adult, GameManage.instance.realNameState);
        Assert.DoesNotContain("RealNamePanel", Game.Show());
        Assert.Empty(Game.Errors());

        // An ID ending in X in place of its last digit is also accepted as adult.
        Assert.Equal(GameManage.RealName.Adult, CheckRealName("张三", Id(30, "0101123X")));
    }

    [Fact]
    public void UnderagePlayerIsSentBackToTitleWhenPlayTimeIsUsed()
    {
        // Game.Office starts in the office scene, where the periodic play-time check runs.
        Game.Office();
        GameManage.instance.realNameState = GameManage.RealName.Underage;
        // The Underage state is set by hand instead of through the panel, and play time is put 10
        // past the limit.
        GameManage.instance.PlayTime = GameManage.instance.PlayTimeMax + 10;

        // Six seconds is enough for the check to fire and show the limit message. Dismissing it
        // returns to the title, which the New button shows.
        Game.Run("wait 6");
        Assert.Contains("\"今日1.5小时游玩时间已用完\"", Game.Show());
        Game.Run(MessageOK, "wait 2");
        Assert.Contains("Canvas/Gen/OriginPanel/Gen/NewButton", Game.Show());
        Assert.Empty(Game.Errors());
    }

    /// <summary>
    /// Each row gives a name, an age fed to Id, a suffix appended after the last digit, and the
    /// expected state. The rows bound accepted ages at 8 to 70: 7 and 71 are refused, 8 and 17 are
    /// Underage, 18 is Adult. Names of two and four characters pass. Names of one or seven
    /// characters, a Latin letter, or the row starting with 丑 are refused. A trailing X on the
    /// age-70 ID is accepted, while a trailing Y or digit is refused.
    /// </summary>
    [Theory]
    [InlineData("张三", 30, "", GameManage.RealName.Adult)]
    [InlineData("欧阳小明", 18, "", GameManage.RealName.Adult)]
    [InlineData("张三", 70, "X", GameManage.RealName.Adult)]
    [InlineData("张三", 17, "", GameManage.RealName.Underage)]
    [InlineData("张三", 8, "", GameManage.RealName.Underage)]
    [InlineData("张三", 7, "", GameManage.RealName.UnRegist)]
    [InlineData("张三", 71, "", GameManage.RealName.UnRegist)]
    [InlineData("张", 30, "", GameManage.RealName.UnRegist)]
    [InlineData("张三四五六七八", 30, "", GameManage.RealName.UnRegist)]
    [InlineData("张A", 30, "", GameManage.RealName.UnRegist)]
    [InlineData("丑三", 30, "", GameManage.RealName.UnRegist)]
    [InlineData("张三", 30, "Y", GameManage.RealName.UnRegist)]
    [InlineData("张三", 30, "1", GameManage.RealName.UnRegist)]
    public void RealNameRulesOnNameAgeAndLength(string name, int age, string suffix, GameManage.RealName expected)
    {
        Assert.Equal(expected, CheckRealName(name, Id(age) + suffix));
    }

    /// <summary>
    /// Each row breaks one part of an otherwise valid adult ID: an unknown area code, month 13 or
    /// 00, day 32 or 00, or a letter other than X as the last character.
    /// </summary>
    [Theory]
    [InlineData("999999", "01011234")]
    [InlineData("110101", "13011234")]
    [InlineData("110101", "00011234")]
    [InlineData("110101", "01321234")]
    [InlineData("110101", "01001234")]
    [InlineData("110101", "0101123A")]
    public void RealNameRefusesWrongAreaMonthDayOrDigit(string area, string rest)
    {
        // Substring(6) strips Id's own area code so the row's area takes its place, while the
        // birth year still comes from Id.
        Assert.Equal(GameManage.RealName.UnRegist, CheckRealName("张三", area + Id(30, rest).Substring(6)));
    }

    /// <summary>
    /// Resets the game, opens the real-name panel directly and fills both fields. It then calls
    /// OnOKButton instead of clicking, so no message box has to be dismissed before the state is
    /// read. A refused entry leaves the state at its reset value, which the theory rows expect to
    /// be UnRegist.
    /// </summary>
    static GameManage.RealName CheckRealName(string name, string id)
    {
        Game.Start();
        UIManager.instance.ShowRealNameUI();
        Game.Run("set " + RealName + "Name/InputField " + name, "set " + RealName + "ID/InputField " + id);
        GameObject.Find("Canvas/Gen/RealNamePanel").GetComponent<RealNameUIControl>().OnOKButton();
        return GameManage.instance.realNameState;
    }

    [Fact]
    public void UnderagePlayTimeRules()
    {
        Game.Start();
        GameManage gm = GameManage.instance;
        // CheckUnderagePlayTime returns 0 for an adult even past PlayTimeMax, and 1 for an
        // underage player past it.
        gm.PlayTime = gm.PlayTimeMax + 1;
        gm.realNameState = GameManage.RealName.Adult;
        Assert.Equal(0, gm.CheckUnderagePlayTime());
        gm.realNameState = GameManage.RealName.Underage;
        Assert.Equal(1, gm.CheckUnderagePlayTime());
        gm.PlayTime = 0;
        // With no play time used, the expected result follows the clock hour: 2 from 22:00 until
        // 08:00, otherwise 0.
        int hour = DateTime.Now.Hour;
        Assert.Equal(hour >= 22 || hour < 8 ? 2 : 0, gm.CheckUnderagePlayTime());
    }

    [Fact]
    public void LaunchChecksAskTheLicenceServerAndOpenKeyPanel()
    {
        // keepKeyPanel leaves open the activation-key panel that the launch checks bring up, so
        // its prompt can be read.
        Game.Start(keepKeyPanel: true);
        Assert.Contains("\"请输入激活码！\"", Game.Show());
        // The launch check's result is logged as WebError.
        Assert.Contains("ApkCheck result = WebError", UnityStandIn.Engine.Log);
        // Requests is read under a lock on the list itself, so the checks don't race with anything
        // adding to it under that lock.
        lock (Game.Licence.Requests)
        {
            // The two entries show that a secure connection and a plain HTTP form post with
            // ac=checkopen were both recorded.
            Assert.Contains("CONNECT huodong3.3839.com:443", Game.Licence.Requests);
            Assert.Contains("POST http://keycheck.example/admincodes/codesapi.php ac=checkopen", Game.Licence.Requests);
        }

        // Saving an activated flag and restarting from the save (fresh: false) skips the key
        // panel.
        GameManage.instance.isActivation = true;
        SaveDataModel.SaveData();
        Game.Start(fresh: false, keepKeyPanel: true);
        Assert.DoesNotContain("HYKeyPanel", Game.Show());
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void KeyPanelShowsRefusalAndGivesButtonBack()
    {
        Game.Start(keepKeyPanel: true);
        // Submitting a key disables the OK button and shows a 15-second countdown as its text.
        Game.Run("set " + Key + "InputField ABCD-1234", "click " + Key + "OKButton/Button");
        Assert.Contains(Key + "OKButton/Text  \"15秒\"", Game.Show());
        Assert.Contains("not interactable", Game.Run("click " + Key + "OKButton/Button"));

        // Within 0.1 seconds the refusal arrives, its message is shown and the button text is
        // restored. Closing the panel then leaves the game unactivated.
        Game.Run("wait 0.1");
        string screen = Game.Show();
        Assert.Contains(Key + "ResText  \"激活码错误！请核对！\"", screen);
        Assert.Contains(Key + "OKButton/Text  \"激活\"", screen);
        Game.Run("click " + Key + "CloseButton", "wait 1");
        Assert.DoesNotContain("HYKeyPanel", Game.Show());
        Assert.False(GameManage.instance.isActivation);
        Assert.Empty(Game.Errors());
    }

    /// <summary>
    /// Each row calls CheckKeyRes directly with a server code. Codes 101, 104, 107 and 108 each
    /// have their own message, and any other code (999 here) gets the generic one. None of them
    /// activates the game.
    /// </summary>
    [Theory]
    [InlineData("101", "请求超时！")]
    [InlineData("104", "激活码不存在！")]
    [InlineData("107", "激活码已过期！")]
    [InlineData("108", "激活码已被使用！")]
    [InlineData("999", "激活异常！")]
    public void KeyResultCodesShowTheirMessage(string code, string message)
    {
        Game.Start(keepKeyPanel: true);
        GameObject.Find("Canvas/Gen/HYKeyPanel").GetComponent<KeyUIControl>().CheckKeyRes(code);
        Assert.Contains(Key + "ResText  \"" + message + "\"", Game.Show());
        Assert.False(GameManage.instance.isActivation);
    }

    [Fact]
    public void KeySuccessCodeActivatesAndClosesPanel()
    {
        Game.Start(keepKeyPanel: true);
        // Code 100 is the success path: it sets isActivation, records a KeyCheck_Succ event, shows
        // the success message and closes the panel within a second.
        GameObject.Find("Canvas/Gen/HYKeyPanel").GetComponent<KeyUIControl>().CheckKeyRes("100");
        Game.Run("wait 1");
        Assert.True(GameManage.instance.isActivation);
        Assert.Contains("KeyCheck_Succ KeyCheck_Succ", UnityPlayerActivity.Events);
        string screen = Game.Show();
        Assert.Contains("\"已激活成功\\n卸载游戏后须重新激活\"", screen);
        Assert.DoesNotContain("HYKeyPanel", screen);
    }

    [Fact]
    public void CompanyNameAdGivesItsRewardOnce()
    {
        Game.Start();
        // A new game leads through the intro panel to the company-name panel, whose starting funds
        // read 300万 before the reward.
        Game.Run("click Canvas/Gen/OriginPanel/Gen/NewButton", "wait 2", "click Canvas/Gen/beginUI/back/OKButton", "wait 2");
        Assert.Contains("back/txt2/txt  \"300万\"", Game.Show());

        Game.Run("click Canvas/Gen/CompanyNameSettingPanel/back/txt2/Reward", "wait 0.1");
        // Assert.Single on the screen lines checks that the reward message is shown once and not
        // stacked.
        Assert.Single(Game.Show().Split('\n'), l => l.Contains("\"获得奖励：起始资金增加！\""));
        Game.Run(MessageOK, "wait 1");

        string screen = Game.Show();
        // The reward adds 150万, taking 300 to 450. Its button is then shrunk to zero scale so it
        // can't be used again, and an AD_Click event is logged for this scene.
        Assert.Contains("back/txt2/txt  \"450万\"", screen);
        Assert.DoesNotContain("MessageBox", screen);
        Assert.Equal(Vector3.zero, GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/txt2/Reward").transform.localScale);
        Assert.Contains("AD_Click CompanyName", UnityPlayerActivity.Events);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void DeskAdGivesIncomeOnceThenWaitsForItsCooldown()
    {
        Game.Office();
        // Loading the reward video for the desk slot first makes it ready to show.
        AdsManager ads = AdsManager.instance;
        string slot = ads.getVideoCodeId(AdsManager.VideoSceneName.BossDeskIncome);
        ads.loadRewardVideo(slot, code => { });
        // The desk's first cooldown runs on the real clock: show the button as the office does once it has run.
        GameObject.Find("Canvas/Gen/BossUI").GetComponent<BossUIControl>().ShowAdsButton();
        float assets = QuestionModel.instance.CompanyAssets;

        // Clicking the desk opens the ad panel, whose button plays the video and pays
        // c_AdsforIncome once the popup is dismissed.
        Game.Run("click Canvas/Gen/BossUI/desk/Ads", "wait 1", "click Canvas/Gen/AdsUIPanel/back/AdsButton");
        Assert.Single(Game.Show().Split('\n'), l => l.Contains("\"获得奖励：资金增加！\""));
        Game.Run(MessageOK, "wait 1");
        Assert.Equal(assets + ads.c_AdsforIncome, QuestionModel.instance.CompanyAssets);
        Assert.DoesNotContain("AdsUIPanel", Game.Show());

        Transform desk = GameObject.Find("Canvas/Gen/BossUI/desk/Ads").transform;
        // After 31 seconds the slot has reloaded, yet the desk button stays at zero scale because
        // its cooldown is still running.
        Game.Run("wait 31");
        Assert.True(ads.isVideoReady(slot));
        Assert.Equal(Vector3.zero, desk.localScale);
        Assert.Contains("AD_Click BossDeskIncome", UnityPlayerActivity.Events);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void WatchedVideoReportsRewardOnceAfterTheShowReturns()
    {
        Game.Start();
        AdsManager ads = AdsManager.instance;
        string slot = ads.getVideoCodeId(AdsManager.VideoSceneName.GrowGold);
        ads.loadRewardVideo(slot, code => { });
        List<string> codes = new List<string>();

        // showRewardVideo doesn't call back during the call itself, and while the video shows the
        // slot isn't ready.
        ads.showRewardVideo(slot, code => codes.Add(code));
        Assert.Empty(codes);
        Assert.False(ads.isVideoReady(slot));
        // On the following frames the callback gets the scene name exactly once, and the slot is
        // ready again.
        Game.Run("wait 0.1");
        Assert.Equal(new[] { "GrowGold" }, codes);
        Assert.True(ads.isVideoReady(slot));
    }

    [Fact]
    public void AdCooldownsAndBoxDailyCap()
    {
        Game.Office();
        AdsManager ads = AdsManager.instance;
        // Right after Office the desk-income cooldown is still running, while the park-dialog one
        // has already passed.
        Assert.False(ads.isTimeOverforAdsDure(AdsManager.VideoSceneName.BossDeskIncome));
        Assert.True(ads.isTimeOverforAdsDure(AdsManager.VideoSceneName.ParkDailog));
        // setAdsShowTime starts the park cooldown but leaves BoxGold still reported as over.
        ads.setAdsShowTime(AdsManager.VideoSceneName.ParkDailog);
        ads.setAdsShowTime(AdsManager.VideoSceneName.BoxGold);
        Assert.False(ads.isTimeOverforAdsDure(AdsManager.VideoSceneName.ParkDailog));
        Assert.True(ads.isTimeOverforAdsDure(AdsManager.VideoSceneName.BoxGold));

        // isBoxAdsCountMax is true while today's count is below c_BoxAdsCountMax and false once it
        // reaches it. A last show time from the previous day makes it true again and resets
        // BoxAdsCount to 0.
        ads.LastBoxAdsShowTime = DateTime.Now;
        ads.BoxAdsCount = ads.c_BoxAdsCountMax - 1;
        Assert.True(ads.isBoxAdsCountMax());
        ads.BoxAdsCount = ads.c_BoxAdsCountMax;
        Assert.False(ads.isBoxAdsCountMax());
        ads.LastBoxAdsShowTime = DateTime.Now.AddDays(-1);
        Assert.True(ads.isBoxAdsCountMax());
        Assert.Equal(0, ads.BoxAdsCount);

        // The fifth view of the day, then the box closed and reopened: no sixth view.
        ads.BoxAdsCount = ads.c_BoxAdsCountMax - 1;
        ads.LastBoxAdsShowTime = DateTime.Now;
        string open = "click Canvas/Gen/topPanel/BoxButton", reward = "click Canvas/Gen/BoxPanel/back/Reward";
        // Opens the box, takes the reward as the fifth view, dismisses the popup, then closes and
        // reopens the box.
        Game.Run(open, "wait 1", reward, "wait 0.2", MessageOK, "wait 1", "click Canvas/Gen/BoxPanel/back/CloseButton", "wait 1", open, "wait 1");
        float coins = BossModel.instance.GoldCoin;
        Assert.DoesNotContain("BoxPanel/back/Reward", Game.Show());
        // The reward button is gone and a click on it reports it hidden, so gold and the count
        // stay unchanged.
        Assert.Contains("hidden", Game.Run(reward, "wait 0.2"));
        Assert.Equal(coins, BossModel.instance.GoldCoin);
        Assert.Equal(ads.c_BoxAdsCountMax, ads.BoxAdsCount);
    }

    [Fact]
    public void SignInAtStartAndAgainBeforeNewWhenSignedOut()
    {
        // Counts are compared with the value read before Start, so earlier sign-ins in the same
        // run don't matter.
        int before = SignInService.LoginCount;
        Game.Start();
        Assert.Equal(before + 1, SignInService.LoginCount);
        Assert.False(SDKManager.Unlogin);

        // With Unlogin set, the New button signs in again and stays on the title. The next click,
        // now signed in, opens the intro panel.
        SDKManager.Unlogin = true;
        Game.Run("click Canvas/Gen/OriginPanel/Gen/NewButton", "wait 1");
        Assert.Equal(before + 2, SignInService.LoginCount);
        Assert.DoesNotContain("beginUI", Game.Show());
        Game.Run("click Canvas/Gen/OriginPanel/Gen/NewButton", "wait 1");
        Assert.Contains("beginUI", Game.Show());
    }

    [Fact]
    public void LogFileIsWritten()
    {
        Game.Start();
        // The log file lives in Game.DataDir and holds the start marker and the launch check's
        // result.
        string log = File.ReadAllText(Path.Combine(Game.DataDir, "outLog.txt"));
        Assert.Contains("LogStart", log);
        Assert.Contains("ApkCheck result = WebError", log);
    }
}
