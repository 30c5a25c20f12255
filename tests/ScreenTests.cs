/*
 * Walks the boss room's info screens and the settings and help panels by pressing named paths and
 * reading texts or the Screen() dump. In the dump, a line with two leading spaces shows a label
 * and its text, and a bracketed path marks a pressable control. Each panel is closed again and
 * checked as shut, so later steps run against the boss room alone.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Rank and data screens, settings, and help screens shown once.
/// </summary>
public class ScreenTests : Play
{
    [Fact]
    public void RankAndDataScreensShowTheCompanyAndTheProject()
    {
        NewProject("数据游戏");
        Press("BossUI/Rank");
        string rows = "CompanyRankPanel/back/RankPanel/mask/RankPanel/";
        Assert.Equal("腾鹅", Text(rows + "CompayPanel1/CompanyName"));
        // Row 1 holds the top company and the player's company sits in row 11. Its shown rank
        // number is its place in CompanyAssestsList, found by name and counted from 1.
        Assert.Equal("测试公司", Text(rows + "CompayPanel11/CompanyName"));
        int place = GameManage.instance.CompanyAssestsList.FindIndex(a => a.CompanyName == "测试公司") + 1;
        Assert.Equal(place.ToString(), Text(rows + "CompayPanel11/RankNum"));
        Press("CompanyRankPanel/back/Close");
        Assert.False(Open("CompanyRankPanel"));

        Press("BossUI/CompanyData");
        // Morale is index 3, printed with no decimals and a percent sign.
        Assert.Equal(QuestionModel.currentData[3].ToString("f0") + "%", Text("companydat/Panel/morale/num"));
        Press("companydat/Close");
        Assert.False(Open("companydat"));

        Press("BossUI/GameData");
        Assert.Equal(UIManager.instance.dataNormali(QuestionModel.instance.dauMax, 1), Text("gamedata/Panel/DAUMax/num"));
        Press("gamedata/Close");
        Assert.False(Open("gamedata"));

        Press("BossUI/ProjectInfo");
        Assert.Equal("《数据游戏》", Text("projectInfoUI/back/Info/ProjectName"));
        // A fresh project shows one week.
        Assert.Equal("1周", Text("projectInfoUI/back/Info/week/num"));
        Press("projectInfoUI/back/Close");
        Assert.False(Open("projectInfoUI"));
        // With every panel closed, the state must fall back to Boss.
        Assert.Equal(GameManage.GameState.Boss, GameManage.gameState);
    }

    [Fact]
    public void SettingsTurnSoundOffRestartTheProjectAndGoBack()
    {
        // Behind the key screen no run is played: neither restart nor back to the title.
        Press("topPanel/Setting");
        Assert.DoesNotContain("[SettingPanel/back/Restart]", Screen());
        Assert.DoesNotContain("[SettingPanel/back/Origin]", Screen());
        Press("SettingPanel/back/Close");
        NewProject();
        Press("topPanel/Setting");
        // Music shows as on by default, and the music source must be playing before the toggle
        // turns it off.
        Assert.Contains("  SettingPanel/back/Music: 开", Screen());
        AudioSource music = GameObject.Find("soundContrl/Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        GameScene.Toggle("SettingPanel/back/Music", false);
        Assert.False(music.isPlaying);
        Assert.False(GameManage.instance.isPlayMusic);
        GameScene.Toggle("SettingPanel/back/Sound", false);
        AudioSource sound = GameObject.Find("soundContrl/Sound").GetComponent<AudioSource>();
        // The count of one-shot clips is taken after sound is turned off, so pressing Restart must
        // add none.
        int played = sound.PlayedOneShots.Count;
        Press("SettingPanel/back/Restart");
        Assert.Equal(played, sound.PlayedOneShots.Count);
        Assert.Equal(QuestionModel.Stage.Idle, QuestionModel.gameStage);
        Assert.False(Open("SettingPanel"));
        // The boss room is built again in place of the open one: one name, one marker a card.
        string screen = Screen();
        Assert.Single(Regex.Matches(screen, "BossUI/Info/CompanyName: "));
        // Each pending card has one questions marker, so the marker count must equal
        // PendingQuestionsList.Count. A second copy of the room would double both this count and
        // the company name line.
        Assert.Equal(QuestionModel.instance.PendingQuestionsList.Count, Regex.Matches(screen, @"\[questions/questions\]").Count);
        Assert.Equal(GameManage.GameState.Boss, GameManage.gameState);

        // With no project under way, only back to the title; on the first screen, neither.
        Press("topPanel/Setting");
        Assert.DoesNotContain("[SettingPanel/back/Restart]", Screen());
        Press("SettingPanel/back/Origin");
        Assert.True(Open("OriginPanel"));
        // A saved run gives the title screen Continue. Settings opened from the title screen hide
        // both Restart and Origin.
        Assert.Contains("[OriginPanel/back/Continue]", Screen());
        Press("OriginPanel/back/Setting");
        Assert.DoesNotContain("[SettingPanel/back/Restart]", Screen());
        Assert.DoesNotContain("[SettingPanel/back/Origin]", Screen());
    }

    [Fact]
    public void HelpScreensShowOnceEachAndTopHelpExplainsAFigure()
    {
        ToOrigin();
        Press("OriginPanel/back/NewGame");
        Press("beginUI/back/Close");
        Press("CompanyNameSettingPanel/back/OK");
        // The boss room help appears after the company is named, and the question help after the
        // first card is pressed. GetHelpRecord then reports the question help as seen, which keeps
        // it from showing again.
        Assert.True(Open("BossRoomHelpPanel"));
        Press("BossRoomHelpPanel/back/Close");
        Press("questions/questions");
        Assert.True(Open("helpPanel"));
        Press("helpPanel/back/Close");
        Assert.True(UIManager.instance.GetHelpRecord(UIManager.HelpRecordEnum.Question));
        // The calendar help comes later in play, so it is waited for with 20 as the PlayUntil
        // limit.
        PlayUntil(() => Open("CalendarHelpPanel"), 20);
        Press("CalendarHelpPanel/back/Close");
        Assert.False(Open("CalendarHelpPanel"));

        // Leaving the boss room and coming back shows no help again.
        Press("ScenceButton/Button1");
        Press("ScenceButton/Button3");
        PlayUntil(() => Open("BossUI/CalendarButton"), 20);
        Assert.False(Open("BossRoomHelpPanel"));
        Assert.False(Open("CalendarHelpPanel"));
        Assert.False(Open("helpPanel"));

        // Pressing the bug figure shows a line explaining it, and three seconds of play hide it
        // again.
        Press("topPanel/bugPanel");
        Assert.Equal("游戏问题：问题太多玩家会流失", Text("topPanel/bugPanel/Help/Text"));
        Assert.Contains("topPanel/bugPanel/Help/Text", Screen());
        GameScene.Run(3f);
        Assert.DoesNotContain("topPanel/bugPanel/Help/Text", Screen());
    }
}
