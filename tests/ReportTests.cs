/*
 * Drives the report screens through the shared Play helpers: a new project is played until the
 * report panels open, each panel is read by path and pressed, and the figures in
 * QuestionModel.currentData are checked before and after. The tests put the game into a known
 * state through QuestionModel.instance.callback and UIManager.instance.showReport or
 * showPlatReport, and let queued work finish with GameScene.Run before the screen is read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The new report, the platform report and the yearly report with tactics and comments.
/// </summary>
public class ReportTests : Play
{
    [Fact]
    public void NewReportLeadsToThePlatformReportAndTheYearlyReportWithATactic()
    {
        NewProject();
        PlayUntil(() => Open("newReportPanel"), 100);
        Assert.Equal("2018年4月", Text("newReportPanel/back/time"));
        Press("newReportPanel/back/Button");

        // The expected cost is index 8 scaled by 1.5, the value the platform report shows. It and
        // the income at index 1 are read before OK is pressed, so the later check can subtract one
        // from the other.
        float cost = QuestionModel.currentData[8] * 1.5f;
        float income = QuestionModel.currentData[1];
        Assert.Equal("测试公司", Text("PlatReportPanel/back/RankPanel/mask/PlatPanel/SelfPanel/CompanyName"));
        Assert.Equal(UIManager.instance.dataNormali(cost, 1), Text("PlatReportPanel/back/RankPanel/mask/PlatPanel/SelfPanel/PersonCost/Num"));
        Press("PlatReportPanel/back/OK");
        // Pressing OK takes the cost off index 1. With an income of 1000 and a cost of 300, the
        // figure becomes 700. A precision of 0 compares both sides rounded to whole numbers.
        Assert.Equal(income - cost, QuestionModel.currentData[1], 0);

        Assert.Equal("2018年 1月 - 2018年 4月", Text("reportPanel/timeRoundTxt"));
        Assert.Equal(UIManager.instance.dataNormali(QuestionModel.currentData[1], 1), Text("reportPanel/income/data"));
        // The game keeps running, with 400 as the limit given to PlayUntil, until the report
        // button shows the tactic adjustment text that leads to the tactic panel.
        PlayUntil(() => Open("reportPanel") && Text("reportPanel/Button/Text") == "战略调整", 400);
        Press("reportPanel/Button/Button");
        // Entry 2 of the bank is chosen. Its own index field names the panel row, so the row path
        // is built from that field and not from 2.
        tacticModel.tacticSt tactic = GameObject.Find("questionModel").GetComponent<tacticModel>().tacticBank[2];
        Assert.Equal(tactic.name, Text("tacticPanel/back/mask/Panel/Tactic" + tactic.index + "/Name"));
        Press("tacticPanel/back/mask/Panel/Tactic" + tactic.index);
        Assert.Equal(tactic.emphasis, QuestionModel.instance.currEmphasis);
        Assert.False(Open("tacticPanel"));
        Assert.False(Open("reportPanel"));
    }

    [Fact]
    public void YearlyReportListsTheCommentsOnce()
    {
        NewProject();
        QuestionModel.gameStage = QuestionModel.Stage.Opera;
        // The comment callback gets a zero array of dataCount figures, the player name and text,
        // then 101, 9 and 4. The checks below expect star 4 shown and star 5 hidden.
        QuestionModel.instance.callback("addComment", new float[QuestionModel.dataCount], "氪金大佬", "这游戏真香", 101, 9, 4, 0, 0);
        GameScene.Run(0.1f);
        UIManager.instance.showReport(2018, 4, 1, 12);
        GameScene.Run(1f);
        Assert.Contains("  reportPanel/commentPanel/mask/comPanel/informaBack/roleName: 玩家 氪金大佬", Screen());
        Assert.Contains("  reportPanel/commentPanel/mask/comPanel/informaBack/information: 这游戏真香", Screen());
        Assert.True(Open("reportPanel/commentPanel/mask/comPanel/informaBack/start/start4"));
        Assert.False(Open("reportPanel/commentPanel/mask/comPanel/informaBack/start/start5"));
        // Once the report lists the comment, commentList must be empty, so showing a report
        // consumes the queued comments and a later report cannot list them again.
        Assert.Empty(GameObject.Find("questionModel").GetComponent<commentModel>().commentList);
    }

    [Fact]
    public void PlatformReportWritesTheShownPlatformFiguresBack()
    {
        NewProject();
        QuestionModel.gameStage = QuestionModel.Stage.Opera;
        QuestionModel.instance.callback("SetPlatIsOn", new float[QuestionModel.dataCount], "tenge", "Null", 1, 0.5f, 0, 0, 0);
        GameScene.Run(0.1f);
        // Thirty bugs go on the platform. Index 2 is read afterwards, so the check at the end
        // compares against the total that includes them.
        QuestionModel.instance.changeOneData("tenge", 30, 2, false);
        float bug = QuestionModel.currentData[2];
        UIManager.instance.showPlatReport(2018, 4, 1, 12);
        GameScene.Run(1f);
        string panel = "PlatReportPanel/back/RankPanel/mask/PlatPanel/PlatPanel/";
        Assert.Equal("腾鹅平台", Text(panel + "PlatName"));
        // A report adds 8 bugs on the platform; fixing takes 10 off.
        Assert.Equal("38", Text(panel + "Bug/Num"));
        Press(panel + "Button1/Image");
        Assert.Equal("28", Text(panel + "Bug/Num"));
        Press("PlatReportPanel/back/OK");
        QuestionModel.PlatDataSt tenge = QuestionModel.instance.GetCurrPlatData("tenge");
        Assert.Equal(28, tenge.Bug);
        // The platform went from 30 to 28 (plus 8 from the report, minus 10 from the fix). The
        // same net change of 2 comes off the total at index 2 when OK writes the figures back.
        Assert.Equal(bug - 2, QuestionModel.currentData[2]);
        Assert.True(Open("reportPanel"));
    }
}
