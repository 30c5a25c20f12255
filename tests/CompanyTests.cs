/*
 * Drives the start of a run through the UI: naming the company, answering the opening question
 * cards, choosing the project's type, scale and name, and pressing the calendar. Card answers move
 * the figures in QuestionModel.currentData and the week counter GameManage.WorldTime. Two checks
 * restart with StartAgainAndContinue and compare the reloaded QuestionModel figures with those
 * from before, which relies on answers and the calendar writing the save file.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Company naming, project setting, the boss room, question cards and the calendar.
/// </summary>
public class CompanyTests : Play
{
    /// <summary>
    /// Path of the company name input; its Text child shows the masked text.
    /// </summary>
    const string NameField = "CompanyNameSettingPanel/back/CompanyName/InputField";

    [Fact]
    public void CompanyNameMasksSensitiveWordsAndAnEmptyNameKeepsTheDefault()
    {
        ToOrigin();
        Press("OriginPanel/back/NewGame");
        Press("beginUI/back/Close");
        GameScene.Type(NameField, "赌博游戏公司");
        // The sensitive word is replaced by one asterisk per character, two here.
        Assert.Equal("**游戏公司", Text(NameField + "/Text"));
        // Clearing the field before OK gives the company the default name, both in the model and
        // on the boss screen.
        GameScene.Type(NameField, "");
        Press("CompanyNameSettingPanel/back/OK");
        Assert.Equal("某游戏公司", QuestionModel.instance.companyName);
        Assert.Equal("某游戏公司", Text("BossUI/Info/CompanyName"));
        Assert.Equal("开业大吉", Text("TempAnim/Text"));
        Assert.False(Open("CompanyNameSettingPanel"));
    }

    [Fact]
    public void ProjectSettingSetsTypeScaleAndNameAndStartsDevelopment()
    {
        NewCompany("测试公司");
        // 画个饼，直接开工！ (card 2) takes no week, so the boss room is up behind the setting.
        PlayUntil(() => Open("ProjectSettingPanel"), 100, m_Card => m_Card.index > 2);
        // The predicate above sends cards with index 2 or below to the right answer and later ones
        // to the left.
        Assert.True(Open("BossUI/CalendarButton"));
        GameScene.Toggle("ProjectSettingPanel/Gen/GameType/Panel/MOBA", true);
        // Slider value 2 selects the third scale, lv3, whose label is 细心打磨.
        GameScene.Slide("ProjectSettingPanel/Gen/GameScale/Slider", 2);
        Assert.Equal("细心打磨", Text("ProjectSettingPanel/Gen/GameScale/Text"));
        GameScene.Type("ProjectSettingPanel/Gen/GameName/InputField", "英雄对决");
        Press("ProjectSettingPanel/Gen/OK");

        Assert.Equal(QuestionModel.Stage.Develop, QuestionModel.gameStage);
        Assert.Equal(QuestionModel.GameType.MOBA, QuestionModel.instance.gameType);
        Assert.Equal(QuestionModel.GameScale.lv3, QuestionModel.instance.gameScale);
        // DNUStand follows from the chosen type and scale; for MOBA at lv3 it is 675.
        Assert.Equal(675, QuestionModel.instance.DNUStand);
        Assert.Equal("英雄对决", QuestionModel.instance.gameName);
        Assert.Equal("1 周", Text("footPanel/week"));
        Assert.Equal("游戏完成度", Text("topPanel/SchedulePanel/Text"));
        // The analytics record carries the type name and the slider value 2, not the enum name
        // lv3.
        Assert.Contains("SetYMEventWithPara|Project_Start|MOBA|2", AdsManager.instance.GetPlayerActivityInstance().CallList);
        Assert.False(Open("BossUI/CalendarButton"));
        // Only one question marker is left after development starts.
        Assert.Single(GameObject.FindGameObjectsWithTag("questions"));

        // After the restart the stage, the game name and the single pending card come back from
        // the save.
        StartAgainAndContinue();
        Assert.Equal(QuestionModel.Stage.Develop, QuestionModel.gameStage);
        Assert.Equal("英雄对决", QuestionModel.instance.gameName);
        Assert.Single(QuestionModel.instance.PendingQuestionsList);
    }

    [Fact]
    public void BossRoomShowsFiguresDateMarkersAndThenTheCalendar()
    {
        NewCompany("测试公司");
        Assert.Equal("2018年 1月", Text("footPanel/time"));
        Assert.Equal("无项目", Text("footPanel/week"));
        Assert.Equal("3.0M", Text("topPanel/incomePanel/incomeTxt"));
        Assert.Equal("50", Text("topPanel/moralePanel/moraleTxt"));
        Assert.Equal("35", Text("topPanel/bugPanel/bugTxt"));
        // Animator State 2 on Button3 marks the boss room as the current scene.
        Assert.Equal(2, GameObject.Find("Canvas/Gen/ScenceButton/Button3").GetComponent<Animator>().GetInteger("State"));
        Assert.Equal(QuestionModel.instance.PendingQuestionsList.Count, GameObject.FindGameObjectsWithTag("questions").Length);
        // The NewQuestion badge has scale 1 while cards wait and 0 once none is left.
        Assert.Equal(1, GameObject.Find("Canvas/Gen/ScenceButton/Button3/NewQuestion").transform.localScale.x);
        Assert.False(Open("BossUI/CalendarButton"));

        // The auto player gets at most 20 steps to clear the opening cards.
        PlayUntil(() => QuestionModel.instance.PendingQuestionsList.Count == 0 && !Open("QuestionUI"), 20);
        Assert.True(Open("BossUI/CalendarButton"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("questions"));
        Assert.Equal(0, GameObject.Find("Canvas/Gen/ScenceButton/Button3/NewQuestion").transform.localScale.x);
    }

    [Fact]
    public void AnsweringACardChangesTheFiguresSavesAndOnlyAWeeksWorkAdvancesAWeek()
    {
        NewCompany("测试公司");
        QuestionModel.QuestionSt card = QuestionModel.instance.PendingQuestionsList[0];
        float morale = QuestionModel.currentData[3];
        float worldTime = GameManage.instance.WorldTime;
        // With the save deleted first, the File.Exists check below passes only if answering writes
        // a new save.
        File.Delete(SaveDataModel.GetSavePath());

        Assert.Equal("再调研一周", card.rightAnswer);
        // AnswerCard(false) presses the right button, labelled 再调研一周, and returns the question
        // that was shown.
        Assert.Equal(card.question, AnswerCard(false));
        // Figure 3 of currentData moves by exactly the right answer's figure 3.
        Assert.Equal(morale + card.rightResult[3], QuestionModel.currentData[3]);
        // This answer costs one week, so WorldTime rises by 1.
        Assert.Equal(worldTime + 1, GameManage.instance.WorldTime);
        Assert.DoesNotContain(QuestionModel.instance.PendingQuestionsList, a => a.index == card.index);
        // The answered card is recorded as trigger index card.index*2+1 with week -1; card 1 would
        // give 3.
        Assert.True(QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = card.index * 2 + 1, week = -1 }));
        Assert.True(File.Exists(SaveDataModel.GetSavePath()));

        // A card whose answers take no week leaves the date, and with no card left the calendar comes.
        Assert.Equal("全员涨薪10%", QuestionModel.instance.PendingQuestionsList[0].leftAnswer);
        // This left answer takes no week, so WorldTime stays one past where it started.
        Press("QuestionUI/ButtonLeft/Button");
        Assert.Equal(worldTime + 1, GameManage.instance.WorldTime);
        Assert.Empty(QuestionModel.instance.PendingQuestionsList);
        Assert.True(Open("BossUI/CalendarButton"));
    }

    [Fact]
    public void CalendarAdvancesAWeekAndBringsTheNewsAndSavesTheWeek()
    {
        NewProject();
        // The calendar button shows only once no card is waiting.
        PlayUntil(() => Open("BossUI/CalendarButton"), 20);
        // CompanyName in the news template becomes the given company, so the calendar shows
        // 腾鹅发布了新游戏.
        GameManage.instance.AddRandEventNews("腾鹅", "CompanyName发布了新游戏");
        float worldTime = GameManage.instance.WorldTime;
        Press("BossUI/CalendarButton");
        Assert.Contains("  BossUI/CalendarAnim/News: 腾鹅发布了新游戏", Screen());
        Assert.Equal(worldTime + 1, GameManage.instance.WorldTime);
        // A second of frames lets the calendar animation close and the markers appear, one per
        // pending card.
        GameScene.Run(1f);
        Assert.False(Open("BossUI/CalendarAnim"));
        Assert.Equal(QuestionModel.instance.PendingQuestionsList.Count, GameObject.FindGameObjectsWithTag("questions").Length);
        float gameWeek = QuestionModel.instance.GameWeek;
        // A copy is kept so the comparison after the restart is against the values as they were.
        float[] dau = (float[])QuestionModel.instance.dauEveryWeek.Clone();

        StartAgainAndContinue();
        Assert.Equal(gameWeek, QuestionModel.instance.GameWeek);
        Assert.Equal(dau, QuestionModel.instance.dauEveryWeek);
    }
}
