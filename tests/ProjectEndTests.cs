/*
 * Follows a project and a run to their ends. The two-year limit or low morale brings the game-over
 * screen with its chart, and Restart leads to the grow screen, which pays coins and levels. The
 * new-record badge compares the rank with BossModel.HisMaxRank. Bankruptcy or the fifteen-year end
 * of the calendar brings the overview screen. The checks set GameManage's week and time counters
 * or call QuestionModel.callback directly to reach these ends without playing every week, then
 * answer the message boxes as a player would.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The project-over screen, growth of the boss, the game-over screen and the
/// end of the calendar.
/// </summary>
public class ProjectEndTests : Play
{
    [Fact]
    public void ProjectOverShowsTipsAndLongProfitThenTheBossGrows()
    {
        NewProject("长青游戏");
        // Week 103 is one short of 104, two years, so the next calendar week ends the project.
        GameManage.instance.weekCurr = 103;
        PlayUntil(() => Open("MessageBox") && Text("MessageBox/back/Text").StartsWith("2年"), 30);
        Assert.Equal("2年时间到了，开始准备新项目吧！\n（立刻获得后续利润）", Text("MessageBox/back/Text"));
        Press("MessageBox/back/Button1");

        Assert.Equal("《长青游戏》", Text("gameOverUI/blackPanel/gameOver"));
        // Only that some tip text is shown is checked, not its content.
        Assert.NotEqual("", Text("gameOverUI/blackPanel/gameOver/tips/Text"));
        Assert.Contains("[gameOverUI/blackPanel/Restart]", Screen());
        Assert.Contains("  gameOverUI/blackPanel/gameOver/LongProfit/num: ", Screen());
        // The finished game becomes the top game on record.
        Assert.Equal("长青游戏", QuestionModel.instance.GetTopGame().GameName);
        float gold = BossModel.instance.GoldCoin;
        Press("gameOverUI/blackPanel/Restart");

        // Grow: 104 weeks give 26 coins and a level of leadership.
        GameScene.Run(10f);
        // Ten seconds of frames let the grow screen settle before its figures are read.
        Assert.Equal(gold + 26, BossModel.instance.GoldCoin);
        Assert.Equal((gold + 26).ToString(), Text("GrowUIPanel/Gen/GoldCoin/Num"));
        // The model holds Lead level 1 while the screen's Lead number reads 3.
        Assert.Equal(1, BossModel.instance.CapaLevel[(int)BossModel.BossCapa.Lead]);
        Assert.Equal("3", Text("GrowUIPanel/Gen/Lead/Num"));
        Assert.Contains("  GrowUIPanel/Gen/Lead/LevelUp: 升级", Screen());
        Press("GrowUIPanel/Gen/OK");
        Assert.True(Open("BossUI"));
        // Back in the boss room the stage is Idle, and the first waiting card is a question
        // limited to the idle stage.
        Assert.Equal(QuestionModel.Stage.Idle, QuestionModel.gameStage);
        Assert.Equal(QuestionModel.EventType.Question, QuestionModel.instance.PendingQuestionsList[0].eventType);
        Assert.Equal(QuestionModel.Stage.Idle, QuestionModel.instance.PendingQuestionsList[0].stageLimit);
    }

    [Fact]
    public void ChartSoundStopsWhenTheBarsReachThePlayedWeeks()
    {
        NewProject();
        // With weekCurr at 52 and DAU filled for the first 52 weeks, the chart's bars run up to
        // the played weeks.
        GameManage.instance.weekCurr = 52;
        for (int i = 0; i < 52; i++)
        {
            QuestionModel.instance.dauEveryWeek[i] = 10000;
        }
        // The Morale reason makes projectOver show the low-morale message.
        QuestionModel.instance.callback("projectOver", new float[QuestionModel.dataCount], "Morale", "Null", 0, 0, 0, 0, 0);
        GameScene.Run(0.1f);
        Assert.Equal("士气太低，大家都不想再做这个游戏了", Text("MessageBox/back/Text"));
        Press("MessageBox/back/Button1");
        AudioSource chart = GameScene.Find("gameOverUI/blackPanel/histogramPanel").GetComponent<AudioSource>();
        Assert.True(chart.isPlaying);
        // Eight seconds is long enough for the bars to reach week 52 and the sound to stop.
        GameScene.Run(8f);
        Assert.False(chart.isPlaying);
    }

    [Fact]
    public void NewRecordBadgeShowsOnlyWhenTheRankBeatsTheBest()
    {
        NewProject();
        Press("BossUI/Rank");
        string place = Text("CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel11/RankNum");
        Press("CompanyRankPanel/back/Close");
        // After changeOneData with 100 on the ranking figure, a best of 1 is not beaten: no badge,
        // and HisMaxRank stays 1. Against a best of 1500 the badge shows.
        QuestionModel.instance.changeOneData("self", 100, (int)QuestionModel.projectData.ranking, false);
        BossModel.instance.HisMaxRank = 1;
        UIManager.instance.ShowGameOverUI(null, false);
        GameScene.Run(1f);
        Assert.DoesNotContain("Rank/NewRecord", Screen());
        Assert.Equal(1, BossModel.instance.HisMaxRank);
        // Renaming the first game-over screen keeps its texts out of the lookups on the second
        // one.
        GameScene.Find("gameOverUI").name = "oldGameOverUI";
        BossModel.instance.HisMaxRank = 1500;
        UIManager.instance.ShowGameOverUI(null, false);
        GameScene.Run(1f);
        Assert.Contains("  gameOverUI/blackPanel/gameOver/Rank/NewRecord: 新纪录", Screen());

        // The company never passed its starting assets: its best place on record is its own.
        Press("BossUI/Record");
        // Record bar 1 shows the company's best place, equal to the rank panel entry read at the
        // start.
        Assert.Equal(place, Text("RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordNum1/num"));
    }

    [Fact]
    public void BankruptcyEndsTheRunWithTheOverview()
    {
        NewCompany("破产公司");
        // Changing figure 1 by -5,000,000 brings the bankruptcy message at once, with no frame
        // run.
        QuestionModel.instance.changeOneData("self", -5000000, 1, false);
        Assert.Equal("钱呢？这就没啦？创业好难，只能回去继承家产了...", Text("MessageBox/back/Text"));
        Press("MessageBox/back/Button1");
        Assert.Equal("破产公司", Text("OverUI/back/CompanyName"));
        Assert.Equal("-1.0M", Text("OverUI/back/Assets"));
        Assert.True(GameManage.instance.isGameOver);
        // The ended run is stored first in HistoryList.
        Assert.Equal("破产公司", BossModel.instance.HistoryList[0].companyName);
        Press("OverUI/back/Back");
        Assert.True(Open("OriginPanel"));
        // With the run over, the first screen no longer offers Continue.
        Assert.DoesNotContain("[OriginPanel/back/Continue]", Screen());
    }

    [Fact]
    public void EndOfTheCalendarEndsTheRunByRankAndEvents()
    {
        NewCompany("十五年公司");
        // WorldTime one week short of the calendar's end, so the next week ends the run.
        GameManage.instance.WorldTime = 719;
        PlayUntil(() => Open("MessageBox"), 30);
        Assert.Equal("15年就这么过去了，还是回去帮父亲吧...", Text("MessageBox/back/Text"));
        Press("MessageBox/back/Button1");
        Assert.Equal("十五年公司", Text("OverUI/back/CompanyName"));
        Assert.Equal("2018年 - 2018年", Text("OverUI/back/Time"));
        // The last card was 马上立项！: its project setting goes with the run.
        Assert.True(Open("ProjectSettingPanel"));
        // Going back also removes the project setting left open from the run.
        Press("OverUI/back/Back");
        Assert.True(Open("OriginPanel"));
        Assert.False(Open("ProjectSettingPanel"));

        // Both run-long events take priority over the rank.
        QuestionModel.instance.AddEventToGameTigger(10113, 1);
        // With triggers 10113 and 10533 recorded, one more week past the end brings the message
        // for these events instead of the rank one.
        QuestionModel.instance.AddEventToGameTigger(10533, 2);
        GameManage.instance.weekAdd(1);
        Assert.Equal("15年这么快就过去了，回趟家吧，可是要带谁回去呢？发愁...", Text("MessageBox/back/Text"));
    }
}
