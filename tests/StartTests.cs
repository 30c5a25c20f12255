/*
 * Covers launch up to the first screen and beyond. Start sets the screen size and loads the game
 * tables, the key panel comes before the title screen, and the title screen leads to a new game or
 * continues a saved run. Save and load are checked by copying the figures, world time, cards and
 * coins, starting again and comparing each one.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The start, the key check, the first screen, and save and load.
/// </summary>
public class StartTests : Play
{
    [Fact]
    public void StartScalesTheCanvasLoadsEveryTableAndRunsTheKeyCheck()
    {
        Start(1080, 1920);
        Assert.Equal(1.5f, GameObject.Find("Canvas").transform.localScale.x);
        // Start alone must load every table the game reads, with exactly 36 questions.
        Assert.Equal(36, QuestionModel.instance.getQuestionCount());
        Assert.NotEmpty(WorldEventsModel.instance.WorldEventsBank);
        Assert.NotEmpty(SpecialEventModel.instance.SpecialEventBank);
        Assert.NotEmpty(PersonModel.instance.PersonBank);
        Assert.NotEmpty(PersonModel.instance.movePathBank);
        Assert.NotEmpty(PersonModel.instance.RoleParkBank);
        Assert.NotEmpty(RoleModel.instance.RoleImagesBank);
        Assert.NotEmpty(GameManage.instance.CompanyAssestsList);
        Assert.NotEmpty(GameManage.instance.RandEventList);
        Assert.NotEmpty(BaseFunc.instance.SensiTxtBank);
        Assert.NotEmpty(GameObject.Find("questionModel").GetComponent<tacticModel>().tacticBank);
        Assert.NotEmpty(GameObject.Find("questionModel").GetComponent<commentModel>().commentBank);
        // The stand-in server says a key is needed, so the key screen comes before the first screen.
        Assert.True(Open("HYKeyPanel"));
        Assert.False(Open("OriginPanel"));
        // Loading stays in the state list while the key panel is up.
        Assert.Contains(GameManage.GameState.Loading, GameManage.instance.GameStateList);
    }

    [Fact]
    public void KeyCheckRefusesAnEmptyKeyAndTheServerRefusesATypedOne()
    {
        Press("HYKeyPanel/back/Send");
        // An empty key is refused with a message on the panel. A typed key gets its answer later,
        // so the test waits for the refusal text before reading code 102.
        Assert.Equal("激活码不能为空", Text("HYKeyPanel/back/Info"));
        GameScene.Type("HYKeyPanel/back/InputField", "ABCD-1234");
        Press("HYKeyPanel/back/Send");
        WaitFor(() => Text("HYKeyPanel/back/Info").Contains("无效"));
        Assert.Equal("激活码无效（102），请重新输入", Text("HYKeyPanel/back/Info"));
        // Neither refusal activates the game or opens the title screen.
        Assert.False(GameManage.instance.isActivation);
        Assert.False(Open("OriginPanel"));
    }

    [Fact]
    public void FirstScreenStartsANewGameAndAsksBeforeOverwritingASavedRun()
    {
        // The scene buttons stay hidden until the boss room shows them.
        Assert.DoesNotContain("ScenceButton", Screen());
        ToOrigin();
        Assert.DoesNotContain("ScenceButton", Screen());
        // Pressing a hidden control throws ArgumentException, which shows the scene buttons cannot
        // be pressed yet.
        Assert.Throws<ArgumentException>(() => GameScene.Press("ScenceButton/Button3"));
        // There is no Continue before any run is saved.
        Assert.DoesNotContain("[OriginPanel/back/Continue]", Screen());
        Press("OriginPanel/back/NewGame");
        Assert.True(Open("beginUI"));
        Assert.True(Open("CompanyNameSettingPanel"));
        Press("beginUI/back/Close");
        Assert.True(UIManager.instance.GetHelpRecord(UIManager.HelpRecordEnum.beignUI));
        Press("CompanyNameSettingPanel/back/OK");
        CloseHelp();
        ToProjectSetting();
        Press("ProjectSettingPanel/Gen/OK");
        // Play runs until a card limited to the Develop stage is pending, so a project under way
        // is in the saved run.
        PlayUntil(() => QuestionModel.instance.PendingQuestionsList.Exists(a => a.stageLimit == QuestionModel.Stage.Develop), 20);

        Start();
        ToOrigin();
        Press("OriginPanel/back/NewGame");
        // With a saved run, NewGame asks first. Button2 declines and leaves the title screen in
        // place.
        Assert.Equal("开始新游戏会覆盖现在的进度，确定吗？", Text("ChoiceBox/back/Text"));
        Press("ChoiceBox/back/Button2");
        Assert.True(Open("OriginPanel"));
        Press("OriginPanel/back/Continue");
        Assert.True(Open("BossUI"));
        Assert.False(Open("OriginPanel"));

        // A new game over the saved run keeps none of its project's cards.
        Assert.Contains(QuestionModel.instance.PendingQuestionsList, a => a.stageLimit == QuestionModel.Stage.Develop);
        ToOrigin();
        Press("OriginPanel/back/NewGame");
        // Button1 confirms, so the saved project's Develop cards are dropped and only Idle cards
        // remain.
        Press("ChoiceBox/back/Button1");
        Assert.True(Open("CompanyNameSettingPanel"));
        Assert.All(QuestionModel.instance.PendingQuestionsList, a => Assert.Equal(QuestionModel.Stage.Idle, a.stageLimit));
    }

    [Fact]
    public void SecondStartLoadsTheSavedRun()
    {
        NewCompany("存档公司");
        AnswerCard(true);
        // Clone copies the array, so the check after loading compares against the figures from
        // before the restart and not against the same array.
        float[] figures = (float[])QuestionModel.currentData.Clone();
        float worldTime = GameManage.instance.WorldTime;
        string[] cards = QuestionModel.instance.PendingQuestionsList.Select(a => a.question).ToArray();
        float gold = BossModel.instance.GoldCoin;
        Assert.True(File.Exists(SaveDataModel.GetSavePath()));

        StartAgainAndContinue();
        Assert.Equal("存档公司", Text("BossUI/Info/CompanyName"));
        Assert.Equal(figures, QuestionModel.currentData);
        Assert.Equal(worldTime, GameManage.instance.WorldTime);
        Assert.Equal(cards, QuestionModel.instance.PendingQuestionsList.Select(a => a.question).ToArray());
        Assert.Equal(gold, BossModel.instance.GoldCoin);
        // Loading a save leaves isFirstGame false.
        Assert.False(SaveDataModel.isFirstGame);
    }
}
