/*
 * Exercises office staff: the employee card with its pay, skills and firing, talk events and their
 * answers, moods, skill locks and cooldowns, and the park's walkers and cars. Tests start from
 * Game.Office and either open a room through the scene buttons and drive it with Game.Run, or call
 * the models directly through the small helpers. Answered and AddEventToGameTigger mark talk
 * events so that the talk under test is the one offered. Weeks advances the game one week at a
 * time for cooldowns and time-limited marks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StaffTests
{
    const string Record = "Canvas/Gen/EmployeeRecord/back/";
    /// <summary>
    /// The first employee's seat; later seats add a #n suffix, as in Steat#2.
    /// </summary>
    const string Seat = "Canvas/Gen/EmployeeUI/Mask/EmployeeUIPanel/EmployeePanel/Steat";
    const string Answer1 = "Canvas/Gen/PersonDialog/back/Answer/Answer1";


    /// <summary>Answers already given to these talk events keep them out of the next talks.</summary>
    static void Answered(params int[] events)
    {
        foreach (int e in events)
        {
            // Mark 1 keeps an event out for good: 10001 marked this way is still missing after
            // eight weeks, while 10003 marked 2 comes back.
            QuestionModel.instance.AddEventToGameTigger(e, 1);
        }
    }

    static PersonModel.PersonSt Person(int index)
    {
        return PersonModel.instance.GetPersonByIndex(index);
    }

    /// <summary>
    /// Advances one week per call, so weekly effects run once for each week rather than once for
    /// the total.
    /// </summary>
    static void Weeks(int n)
    {
        for (int i = 0; i < n; i++)
        {
            GameManage.instance.weekAdd(1);
        }
    }

    /// <summary>
    /// Sorted indexes of the talk events open to the person, so tests can compare them in a fixed
    /// order.
    /// </summary>
    static int[] Talks(PersonModel.PersonSt person)
    {
        return WorldEventsModel.instance.LookUpWorldEvents(person).Select(e => e.index).OrderBy(i => i).ToArray();
    }

    [Fact]
    public void StaffCardRaisesPayRefusesLockedSkillAndUsesUnlockedOne()
    {
        Game.Office();
        // Button2 opens the employee room, and the first seat holds the staff member at person
        // index 18.
        Game.Run("click Canvas/Gen/ScenceButton/Button2", "wait 1", "click " + Seat, "wait 1");
        Assert.Contains(Record + "Name  \"苏新月\"", Game.Show());

        // Clicks Button2 and the locked second skill. The card then shows the cost 9000元, morale
        // 65, a lock icon and the unlock condition (favour 60 and a project started). Firing
        // through Button3 is disabled for this person.
        Game.Run("click " + Record + "Button2/Image", "click " + Record + "Skill/Skill2/Base", "wait 1");
        string card = Game.Show();
        Assert.Contains(Record + "Cost  \"9000元\"", card);
        Assert.Contains("moraleTxt  \"65\"", card);
        Assert.Contains("Skill2/Image  {Skill/lock}", card);
        Assert.Contains("Skill2/Tip/Summary  \"好感达到60并开始过项目\"", card);
        Assert.Contains("is not interactable", Game.Run("click " + Record + "Button3/Image"));

        // Using the first skill lifts morale from 65 to 75 and opens its dialog, which two clicks
        // close. A second use while the skill cools down only shows its tip.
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
        Game.Office();
        // Hires person 3 into a second seat, #2, which the firing then removes.
        QuestionModel.instance.employList.Add(new QuestionModel.EmploySt { employIndex = 2, PersonIndex = 3 });
        Game.Run("click Canvas/Gen/ScenceButton/Button2", "wait 1", "click " + Seat + "#2", "wait 1",
            "click " + Record + "Button3/Image");
        Assert.Contains("ChoiceBox/back/Text  \"你确定要开除陈程吗？\"", Game.Show());

        // Confirming removes the card and that seat, leaving only person 18 employed and only the
        // first seat.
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
        Game.Office();
        // With 10001, 10002 and 50006 answered, person 18 offers the talk whose opening line is
        // checked next.
        Answered(10001, 10002, 50006);
        Game.Run("click Canvas/Gen/ScenceButton/Button2", "wait 1", "click " + Seat, "wait 1", "click " + Record + "Button1/Image", "wait 1");
        Assert.Contains("Dialogue/Text  \"老板，最近觉得大家状态怎么样？\"", Game.Show());

        // The first answer shows the boss's reply, sets morale to 62 and chains a second line.
        // After closing, favour Data[2] is 60 and a state change to Happy is logged.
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
        Game.Office();
        // Answering 10007 and 10008 leaves 10006 as the only talk of the random person.
        Answered(10007, 10008, 50001);
        Game.Run("click Canvas/Gen/ScenceButton/Button1", "wait 1");
        ParkControl park = GameObject.Find("Canvas/Gen/ParkUI").GetComponent<ParkControl>();
        Assert.Contains(park.RoleMoveList, m => m.role.index == 30);
        Vector3 start = park.RoleMoveList.First(m => m.role.index == 30).roleObj.transform.localPosition;
        // Waits one second at a time, up to 60 seconds, for the first car; the loop stops as soon
        // as one appears.
        for (int s = 0; s < 60 && park.CarStateList.Count == 0; s++)
        {
            Game.Run("wait 1");
        }
        int car = park.CarStateList[0].index;
        // Twenty seconds later that car has left the list and walker 30 has moved from where it
        // stood.
        Game.Run("wait 20");
        Assert.DoesNotContain(park.CarStateList, c => c.index == car);
        Assert.NotEqual(start, park.RoleMoveList.First(m => m.role.index == 30).roleObj.transform.localPosition);

        int i = park.RoleMoveList.FindIndex(m => m.role.index == -1);
        // The first role object has no suffix, and the one at list index i is named roleGen#(i+1).
        // Choosing the talk's first answer hires person 8.
        Game.Run("click Canvas/Gen/ParkUI/Image/Role/roleGen" + (i > 0 ? "#" + (i + 1) : "") + "/role", "wait 1");
        Assert.Contains("Dialogue/Text  \"你是开游戏公司的吗？我是个美术，想找份工作！\"", Game.Show());
        Game.Run("click " + Answer1, "wait 1");
        Assert.Contains(QuestionModel.instance.employList, e => e.PersonIndex == 8);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void MoodIsQuestionWhileATalkWaitsElseTheRandomMoodItRecords()
    {
        Game.Office();
        // Person 3 joins, and 10005 marked 2 is held back, so at first only person 18 has a
        // waiting talk.
        QuestionModel.instance.employList.Add(new QuestionModel.EmploySt { employIndex = 2, PersonIndex = 3 });
        QuestionModel.instance.AddEventToGameTigger(10005, 2);
        Answered(50003);
        Game.Run("click Canvas/Gen/ScenceButton/Button2", "wait 1");
        EmployeeUIControl room = GameObject.Find("Canvas/Gen/EmployeeUI").GetComponent<EmployeeUIControl>();
        Assert.Equal(RoleUIControl.RoleState.Question, Person(18).roleState);
        PersonModel.PersonSt chen = Person(3);
        // With no talk waiting, a mood is recorded in the history as event -1, -2 or -3.
        // CheckPersonState accepts the recorded state and rejects Question.
        Assert.Contains(chen.EventHisList.Last().EventIndex, new[] { -1, -2, -3 });
        Assert.True(room.CheckPersonState(chen.EventHisList, chen.roleState));
        Assert.False(room.CheckPersonState(chen.EventHisList, RoleUIControl.RoleState.Question));

        // After ten weeks 10005 is offered again, so refreshing turns person 3 to Question with
        // 10005 as the last history entry.
        Weeks(10);
        room.RefOneEmployState(chen);
        Assert.Equal(RoleUIControl.RoleState.Question, Person(3).roleState);
        Assert.Equal(10005, Person(3).EventHisList.Last().EventIndex);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void SkillUnlocksAtFavourAndTriggerForGoodAndCoolsDownByWeeks()
    {
        Game.Office();
        EmploySkillManager skills = EmploySkillManager.instance;
        var hr = skills.GetPersonSkillByPersonIndex(18).skillList;
        PersonModel.PersonSt su = Person(18);
        // CheckSkillLock returns true for the first skill at once. The second needs favour Data[2]
        // of 60 plus trigger 37 set for the current week, and stays true even after favour drops
        // back to 0.
        Assert.True(skills.CheckSkillLock(su, hr[0]));
        Assert.False(skills.CheckSkillLock(su, hr[1]));
        su.Data[2] = 60;
        Assert.False(skills.CheckSkillLock(su, hr[1]));
        QuestionModel.instance.setTigger(37, GameManage.instance.weekCurr);
        Assert.True(skills.CheckSkillLock(su, hr[1]));
        su.Data[2] = 0;
        Assert.True(skills.CheckSkillLock(su, hr[1]));

        // A use sets a four-week cooldown that drops by one each week and reaches 0 after four.
        // The unused second skill reports 0.
        skills.DoSkill(18, hr[0]);
        Assert.Equal(4, skills.CheckSkillCDWeek(18, hr[0]));
        Weeks(1);
        Assert.Equal(3, skills.CheckSkillCDWeek(18, hr[0]));
        Assert.Equal(0, skills.CheckSkillCDWeek(18, hr[1]));
        Weeks(3);
        Assert.Equal(0, skills.CheckSkillCDWeek(18, hr[0]));
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void TalksFollowPersonFavourAndAnsweredTriggers()
    {
        Game.Office();
        Answered(50006);
        PersonModel.PersonSt su = Person(18);
        // With 50006 answered, person 18 offers 10001 to 10003, plus 10113 once favour is 60.
        Assert.Equal(new[] { 10001, 10002, 10003 }, Talks(su));
        su.Data[2] = 60;
        Assert.Equal(new[] { 10001, 10002, 10003, 10113 }, Talks(su));
        // Answers 10001 for good and holds 10003 back with mark 2. After eight weeks 10003 returns
        // but 10001 doesn't.
        Answered(10001);
        QuestionModel.instance.AddEventToGameTigger(10003, 2);
        Assert.Equal(new[] { 10002, 10113 }, Talks(su));
        Weeks(8);
        Assert.Equal(new[] { 10002, 10003, 10113 }, Talks(su));
        // A random person offers its own set of talks, separate from person 18's.
        Assert.Equal(new[] { 10006, 10007, 10008 }, Talks(PersonModel.instance.GetRandPerson()));

        Answered(10002, 10003, 10113);
        // Once every talk is answered, GetWorldEvent returns an event with index -1.
        Assert.Equal(-1, WorldEventsModel.instance.GetWorldEvent(su).index);
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void ParkPicksTheWalkersWhoseLimitsPassAndSendsPassersByOffOnRemovePaths()
    {
        Game.Office();
        Game.Run("click Canvas/Gen/ScenceButton/Button1", "wait 1");
        ParkControl park = GameObject.Find("Canvas/Gen/ParkUI").GetComponent<ParkControl>();
        // Walkers with positive indexes are persons 22, 30, 31 and 32. Every passer-by (index -1)
        // walks a path whose result is Remove.
        Assert.Equal(new[] { 22, 30, 31, 32 }, park.RoleMoveList.Select(m => m.role.index).Where(i => i > 0).OrderBy(i => i));
        Assert.All(park.RoleMoveList.Where(m => m.role.index == -1), m => Assert.Equal(PersonModel.moveResult.Remove, m.movePath.Result));

        // After 10011 is answered, GetParkInfoList no longer holds walker 32 and keeps the rest in
        // the order 30, 31, 22.
        Answered(10011);
        park.GetParkInfoList();
        Assert.Equal(new[] { 30, 31, 22 }, park.ParkInfoLookUpList.Select(m => m.role.index));
        park.RoleMoveList.Clear();
        // extractParkInfo moves every looked-up entry into RoleMoveList and empties the lookup
        // list.
        park.extractParkInfo();
        Assert.Empty(park.ParkInfoLookUpList);
        Assert.Equal(new[] { 22, 30, 31 }, park.RoleMoveList.Select(m => m.role.index).OrderBy(i => i));
        Assert.Empty(Game.Errors());
    }
}
