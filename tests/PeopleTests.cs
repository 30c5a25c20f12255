/*
 * Exercises the employee screens and the park. Employees are hired through the addEmploy callback,
 * given raises, talked to and dismissed; a talk's answer changes a person's figures and event
 * history. In the park, people walk their paths and some open a dialogue when clicked. Employees
 * are kept in QuestionModel.employList in seat order, and each person's figures and answered
 * events in PersonModel, so the checks read both the screen texts and these models after each
 * press.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Employees (list, record, talk, raise, dismiss) and people in the park.
/// </summary>
public class PeopleTests : Play
{
    /// <summary>
    /// Parent of the employee seats; its child count equals the number of employees.
    /// </summary>
    const string Seats = "EmployeeUI/Mask/EmployeeUIPanel/EmployeePanel";

    [Fact]
    public void EmployeeRecordRaisesTalksAndDismisses()
    {
        NewCompany("测试公司");
        // The addEmploy callback hires 小陈 directly, without a card.
        QuestionModel.instance.callback("addEmploy", new float[QuestionModel.dataCount], "小陈", "Null", 0, 0, 0, 0, 0);
        GameScene.Run(0.1f);
        Press("ScenceButton/Button2");
        // The starting employee and 小陈 make two seats.
        Assert.Equal(2, GameScene.Find(Seats).transform.childCount);

        // The first seat is 苏新月; a raise adds 3000 to her pay and to the company's cost.
        UIManager.instance.ShowEmployeeRecordUI(QuestionModel.instance.employList[0]);
        // The record screen needs a second of frames before its texts are read.
        GameScene.Run(1f);
        Assert.Equal("苏新月", Text("EmployeeRecord/back/Name"));
        Assert.Equal("人力", Text("EmployeeRecord/back/RoleTitle"));
        Assert.Equal("6000元", Text("EmployeeRecord/back/Cost"));
        float cost = QuestionModel.currentData[8];
        Press("EmployeeRecord/back/Button2/Image");
        // 6000 plus the 3000 raise gives the 9000 shown.
        Assert.Equal("9000元", Text("EmployeeRecord/back/Cost"));
        Assert.Equal(cost + 3000, QuestionModel.currentData[8]);

        // Talking: the answer's person figures go to her record when the dialogue closes.
        Press("EmployeeRecord/back/Button1/Image");
        // The dialogue shows the last event in her history still unanswered (Answer 0), so its
        // answers are the ones on screen.
        Assert.Equal("苏新月", Text("PersonDialog/back/RoleName"));
        PersonModel.PersonSt person = PersonModel.instance.GetPersonByIndex(1);
        int eventIndex = person.EventHisList.Last(a => a.Answer == 0).EventIndex;
        WorldEventsModel.WorldEventsSt worldEvent = WorldEventsModel.instance.GetEventByIndex(eventIndex);
        Assert.Equal(worldEvent.Ans1, Text("PersonDialog/back/Answer/Answer1/Text"));
        float favor = person.Data[2];
        Press("PersonDialog/back/Answer/Answer1");
        Assert.Equal(worldEvent.Ans1, Text("PersonDialog/back/DialoguePanel/mask/DialoguePanel/DialogueBoss/Text"));
        Press("PersonDialog/back/Close");
        Assert.False(Open("PersonDialog"));
        Assert.Equal(favor + worldEvent.ResPersonDataAns1[2], PersonModel.instance.GetPersonByIndex(1).Data[2]);
        // Choosing Answer1 turns that history entry's Answer from 0 to 1.
        Assert.Equal(1, PersonModel.instance.GetPersonByIndex(1).EventHisList.First(a => a.EventIndex == eventIndex).Answer);

        // Dismissing 小陈 takes his seat and 5 morale.
        float morale = QuestionModel.currentData[3];
        // employList[1] is the second seat, 小陈.
        UIManager.instance.ShowEmployeeRecordUI(QuestionModel.instance.employList[1]);
        GameScene.Run(1f);
        Assert.Equal("小陈", Text("EmployeeRecord/back/Name"));
        // Button3 dismisses the employee shown.
        Press("EmployeeRecord/back/Button3/Image");
        Assert.Single(QuestionModel.instance.employList);
        Assert.Equal(1, GameScene.Find(Seats).transform.childCount);
        Assert.Equal(morale - 5, QuestionModel.currentData[3]);
    }

    [Fact]
    public void ParkPeopleWalkTheirPathsAndATalkerOpensADialogue()
    {
        NewCompany("测试公司");
        Press("ScenceButton/Button1");
        // State 2 on Button1 marks the park as the current scene.
        Assert.Equal(2, GameObject.Find("Canvas/Gen/ScenceButton/Button1").GetComponent<Animator>().GetInteger("State"));
        Transform persons = GameScene.Find("ParkUI/Persons").transform;
        Assert.True(persons.childCount > 0);
        Transform walker = persons.GetChild(0);
        Vector3 start = walker.localPosition;
        GameScene.Run(1f);
        // After one second the first person has moved from where it started.
        Assert.NotEqual(start, walker.localPosition);

        // Only the people whose appearance says Dialog can be talked to.
        for (int step = 0; step < 60 && !Open("PersonDialog"); step++)
        {
            // Each round clicks every person in turn, and the outer loop lets the walkers change
            // for up to 60 seconds, stopping as soon as a dialogue opens.
            for (int i = 0; i < persons.childCount && !Open("PersonDialog"); i++)
            {
                // onClick is invoked directly instead of through Press, so no frames run between
                // clicks.
                persons.GetChild(i).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            }
            GameScene.Run(1f);
        }
        // The talker found is either a passer-by or 苏新月.
        Assert.Contains(Text("PersonDialog/back/RoleName"), new[] { "路人", "苏新月" });
    }
}
