using System.Linq;
using UnityEngine;
using Xunit;

public class StaffTests
{
    const string Record = "Canvas/Gen/EmployeeRecord/back/";
    const string Seat = "Canvas/Gen/EmployeeUI/Mask/EmployeeUIPanel/EmployeePanel/Steat";
    const string Answer1 = "Canvas/Gen/PersonDialog/back/Answer/Answer1";

    static void ToOffice()
    {
        Game.Start();
        Game.Run("click Canvas/Gen/OriginPanel/Gen/NewButton", "click Canvas/Gen/beginUI/back/OKButton",
            "click Canvas/Gen/CompanyNameSettingPanel/back/OKButton", "wait 1");
    }

    /// <summary>Answers already given to these talk events keep them out of the next talks.</summary>
    static void Answered(params int[] events)
    {
        foreach (int e in events)
        {
            QuestionModel.instance.AddEventToGameTigger(e, 1);
        }
    }

    static PersonModel.PersonSt Person(int index)
    {
        return PersonModel.instance.GetPersonByIndex(index);
    }

    [Fact]
    public void StaffCardRaisesPayRefusesLockedSkillAndUsesUnlockedOne()
    {
        ToOffice();
        Game.Run("click Canvas/Gen/ScenceButton/Button2", "wait 1", "click " + Seat, "wait 1");
        Assert.Contains(Record + "Name  \"苏新月\"", Game.Show());

        Game.Run("click " + Record + "Button2/Image", "click " + Record + "Skill/Skill2/Base", "wait 1");
        string card = Game.Show();
        Assert.Contains(Record + "Cost  \"9000元\"", card);
        Assert.Contains("moraleTxt  \"65\"", card);
        Assert.Contains("Skill2/Image  {Skill/lock}", card);
        Assert.Contains("Skill2/Tip/Summary  \"好感达到60并开始过项目\"", card);
        Assert.Contains("is not interactable", Game.Run("click " + Record + "Button3/Image"));

        Game.Run("click " + Record + "Skill/Skill1/Base", "wait 1");
        string used = Game.Show();
        Assert.Contains("moraleTxt  \"75\"", used);
        Assert.Contains("Canvas/Gen/LRDialogPanel/Dialog/Text", used);
        Game.Run("click Canvas/Gen/LRDialogPanel/Dialog", "click Canvas/Gen/LRDialogPanel/Dialog", "click " + Record + "Skill/Skill1/Base");
        string cooling = Game.Show();
        Assert.DoesNotContain("LRDialogPanel", cooling);
        Assert.Contains("Skill1/Tip/Summary  \"全员士气提升\"", cooling);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void FiringAsksFirstThenRemovesTheSeat()
    {
        ToOffice();
        QuestionModel.instance.employList.Add(new QuestionModel.EmploySt { employIndex = 2, PersonIndex = 3 });
        Game.Run("click Canvas/Gen/ScenceButton/Button2", "wait 1", "click " + Seat + "#2", "wait 1",
            "click " + Record + "Button3/Image");
        Assert.Contains("ChoiceBox/back/Text  \"你确定要开除陈程吗？\"", Game.Show());

        Game.Run("click Canvas/Gen/ChoiceBox/back/Button1/Image", "wait 1");
        string screen = Game.Show();
        Assert.DoesNotContain("EmployeeRecord", screen);
        Assert.DoesNotContain("Steat#2", screen);
        Assert.Contains(Seat + "  [button]", screen);
        Assert.Equal(new[] { 18 }, QuestionModel.instance.employList.Select(e => e.PersonIndex));
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void TalkAnswerChangesFiguresAndRunsItsCallback()
    {
        ToOffice();
        Answered(10001, 10002);
        Game.Run("click Canvas/Gen/ScenceButton/Button2", "wait 1", "click " + Seat, "wait 1", "click " + Record + "Button1/Image", "wait 1");
        Assert.Contains("Dialogue/Text  \"老板，最近觉得大家状态怎么样？\"", Game.Show());

        Game.Run("click " + Answer1, "wait 2");
        string talk = Game.Show();
        Assert.Contains("DialogueBoss/Text  \"挺好的\"", talk);
        Assert.Contains("moraleTxt  \"62\"", talk);
        Assert.Contains("Dialogue#2/Text  \"老板，周末……有空一起吃个饭吗？\"", talk);

        Game.Run("click Canvas/Gen/PersonDialog/back/CloseButton", "wait 1");
        Assert.DoesNotContain("PersonDialog", Game.Show());
        Assert.Equal(60, Person(18).Data[2]);
        Assert.Contains(UnityStandIn.Engine.Log, l => l == "苏新月 状态改变为 Happy");
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void ParkHasWalkersAndPassingCarsAndATapOpensATalk()
    {
        ToOffice();
        Answered(10007, 10008, 50001);
        Game.Run("click Canvas/Gen/ScenceButton/Button1", "wait 1");
        ParkControl park = GameObject.Find("Canvas/Gen/ParkUI").GetComponent<ParkControl>();
        Assert.Contains(park.RoleMoveList, m => m.role.index == 30);
        Vector3 start = park.RoleMoveList.First(m => m.role.index == 30).roleObj.transform.localPosition;
        for (int s = 0; s < 60 && park.CarStateList.Count == 0; s++)
        {
            Game.Run("wait 1");
        }
        int car = park.CarStateList[0].index;
        Game.Run("wait 20");
        Assert.DoesNotContain(park.CarStateList, c => c.index == car);
        Assert.NotEqual(start, park.RoleMoveList.First(m => m.role.index == 30).roleObj.transform.localPosition);

        int i = park.RoleMoveList.FindIndex(m => m.role.index == -1);
        Game.Run("click Canvas/Gen/ParkUI/Image/Role/roleGen" + (i > 0 ? "#" + (i + 1) : "") + "/role", "wait 1");
        Assert.Contains("Dialogue/Text  \"你是开游戏公司的吗？我是个美术，想找份工作！\"", Game.Show());
        Game.Run("click " + Answer1, "wait 1");
        Assert.Contains(QuestionModel.instance.employList, e => e.PersonIndex == 8);
        Assert.Empty(Game.Errors());
    }
}
