/*
 * Checks the game's core rules directly on the singletons: GameManage's screen-state list,
 * QuestionModel's rank, platform and per-project figures, and the coins BossModel keeps. Most
 * tests start from NewProject and set gameStage to Opera by hand, so platform figures and
 * callbacks apply without playing up to launch. Figures are addressed both by raw index into
 * currentData and by projectData values, and the tests read Bug as slot 2 and DAU as slot 0.
 */
using Xunit;

/// <summary>
/// The rules the game rests on: the screen-state stack, the report's ranks, platform and game data
/// figures, what carries from one project to the next, and the coins the grow screen saves.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void HighestLevelStateIsTheCurrentOne()
    {
        GameManage gameM = GameManage.instance;
        // Boss, LvTwo and Report are added in that order, yet LvTwo is current, so the current
        // state is chosen by level and not by the last one added.
        gameM.AddGameState(GameManage.GameState.Boss);
        gameM.AddGameState(GameManage.GameState.LvTwo);
        gameM.AddGameState(GameManage.GameState.Report);
        Assert.Equal(GameManage.GameState.LvTwo, GameManage.gameState);
        gameM.RemoveGameState(GameManage.GameState.LvTwo);
        Assert.Equal(GameManage.GameState.Report, GameManage.gameState);
        // GetCurrMainGameState gives the main screen beneath the overlays, which stays Boss while
        // LvTwo and Report come and go.
        Assert.Equal(GameManage.GameState.Boss, gameM.GetCurrMainGameState());
        // A main screen clears the others.
        gameM.AddGameState(GameManage.GameState.Park);
        Assert.Equal(new[] { GameManage.GameState.Park }, gameM.GameStateList);
    }

    [Fact]
    public void FirstReportComparesWithTheRankAtTheProjectStart()
    {
        NewProject();
        // The rank for the starting figure at index 5 is worked out before the ranking figure
        // grows by 500, because the first report must compare against the rank at the start.
        float startRank = QuestionModel.instance.countRank(QuestionModel.currentData[5]);
        QuestionModel.instance.changeOneData("self", 500, (int)QuestionModel.projectData.ranking, false);
        float[] report;
        QuestionModel.instance.getReportData(1, 12, out report);
        Assert.Equal(startRank, report[5]);
        Assert.True(report[4] < report[5]);
    }

    [Fact]
    public void LaunchBringsPlayersWithoutAnyPlatform()
    {
        NewProject();
        // GameOpera with no platform name still moves the stage to Opera and must leave a positive
        // player figure at index 0.
        QuestionModel.instance.callback("GameOpera", new float[QuestionModel.dataCount], "Null", "Null", 0, 0, 0, 0, 0);
        GameScene.Run(0.1f);
        Assert.Equal(QuestionModel.Stage.Opera, QuestionModel.gameStage);
        Assert.True(QuestionModel.currentData[0] > 0);
    }

    [Fact]
    public void PlatformFiguresGoToTheNamedPlatformOnly()
    {
        NewProject();
        QuestionModel.gameStage = QuestionModel.Stage.Opera;
        QuestionModel.instance.AddPlat("tenge", 1, 0.5f);
        QuestionModel.instance.AddPlat("hardcore", 0, 0.3f);
        // Figures given under a platform name land on that platform's record only. The DAU change
        // also shows in the total at index 0, so platform players count toward currentData.
        QuestionModel.instance.changeOneData("hardcore", 20, (int)QuestionModel.projectData.Bug, false);
        QuestionModel.instance.changeOneData("hardcore", 1000, (int)QuestionModel.projectData.DAU, false);
        Assert.Equal(0, QuestionModel.instance.GetCurrPlatData("tenge").Bug);
        Assert.Equal(20, QuestionModel.instance.GetCurrPlatData("hardcore").Bug);
        Assert.Equal(1000, QuestionModel.instance.GetCurrPlatData("hardcore").Player);
        Assert.Equal(1000, QuestionModel.currentData[0]);
    }

    [Fact]
    public void GameDataShowsTheShareOfPlayersKeptIncomePerPlayerAndNewPlayers()
    {
        NewProject();
        QuestionModel.gameStage = QuestionModel.Stage.Opera;
        QuestionModel.instance.changeOneData("self", 1000, (int)QuestionModel.projectData.DAU, false);
        float[] result = new float[QuestionModel.dataCount];
        // On top of 1000 players, changeAllData adds 500 to slot 0 and 300 to slot 1. The screen
        // then reads 500 new players and an income per player of 300 over 1500, shown as 0.20.
        result[0] = 500;
        result[1] = 300;
        QuestionModel.instance.changeAllData("self", result, false);
        Press("BossUI/GameData");
        Assert.Equal("100.0%", Text("gamedata/Panel/remain/num"));
        Assert.Equal("0.20", Text("gamedata/Panel/ARPU/num"));
        Assert.Equal("500", Text("gamedata/Panel/DNU/num"));
        Press("gamedata/Close");

        // Taking 300 players off leaves 1200 of 1500, shown as 80.0%. The income per player stays
        // 0.20 and new players read 0, so a loss adds no new players.
        QuestionModel.instance.changeOneData("self", -300, (int)QuestionModel.projectData.DAU, false);
        Press("BossUI/GameData");
        Assert.Equal("80.0%", Text("gamedata/Panel/remain/num"));
        Assert.Equal("0.20", Text("gamedata/Panel/ARPU/num"));
        Assert.Equal("0", Text("gamedata/Panel/DNU/num"));
    }

    [Fact]
    public void EachProjectStartsFromItsOwnTypesFactors()
    {
        NewCompany("测试公司");
        ToProjectSetting();
        GameScene.Toggle("ProjectSettingPanel/Gen/GameType/Panel/Inde", true);
        Press("ProjectSettingPanel/Gen/OK");
        // The Inde type sets DNUStand to 540. After projectOver, the next project is set up as
        // common, and every factor must take that type's values with nothing carried from the
        // first project.
        Assert.Equal(540, QuestionModel.instance.DNUStand);
        CloseHelp();
        QuestionModel.instance.callback("projectOver", new float[QuestionModel.dataCount], "Null", "Null", 0, 0, 0, 0, 0);
        GameScene.Run(0.1f);
        Assert.True(Open("MessageBox"));
        ToProjectSetting();
        GameScene.Toggle("ProjectSettingPanel/Gen/GameType/Panel/common", true);
        Press("ProjectSettingPanel/Gen/OK");
        QuestionModel questionM = QuestionModel.instance;
        Assert.Equal(new[] { 1, 1, 1, 1500, 0.15f }, new[] { questionM.SchedulePara, questionM.DAUPara, questionM.IncomePara, questionM.DNUStand, questionM.ARPUStand });
    }

    [Fact]
    public void GrowScreenSavesTheCoinsItGives()
    {
        NewProject();
        // With the week counter at 40, the grow screen gives 10 coins. StartAgainAndContinue then
        // shows the coins were written to the save and not only held in memory.
        GameManage.instance.weekCurr = 40;
        UIManager.instance.ShowGrowUI();
        Assert.Equal(10, BossModel.instance.GoldCoin);
        StartAgainAndContinue();
        Assert.Equal(10, BossModel.instance.GoldCoin);
    }

    [Fact]
    public void OnlyTheCompanysOwnBugCarriesIntoTheNextProject()
    {
        NewProject();
        QuestionModel.gameStage = QuestionModel.Stage.Opera;
        QuestionModel.instance.AddPlat("tenge", 1, 0.5f);
        QuestionModel.instance.changeOneData("tenge", 30, (int)QuestionModel.projectData.Bug, false);
        // The company's own bug is the total less the 30 put on the platform. ClearProjectData
        // must keep only that part, zero the platform's bug and take the platform off.
        float ownBug = QuestionModel.currentData[2] - 30;
        QuestionModel.instance.ClearProjectData();
        Assert.Equal(ownBug, QuestionModel.currentData[2]);
        Assert.Equal(0, QuestionModel.instance.GetCurrPlatData("tenge").Bug);
        Assert.False(QuestionModel.instance.GetCurrPlatData("tenge").isOnPlat);
    }
}
