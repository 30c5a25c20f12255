using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a fresh process would: a new scene from the example host, an
/// empty save folder, the key-check stand-in on this machine, and the first frames run.
/// </summary>
public abstract class Play : IDisposable
{
    static readonly KeyCheckServer Server = new KeyCheckServer();
    protected string SaveDir = Path.Combine(Path.GetTempPath(), "gamesave-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        Start();
    }

    /// <summary>
    /// A start of the program: the engine and the game's static figures as a new process has them.
    /// </summary>
    protected void Start(int m_Width = 720, int m_Height = 1280)
    {
        EngineHost.Reset();
        EngineHost.LogToConsole = false;
        EngineHost.ScreenWidth = m_Width;
        EngineHost.ScreenHeight = m_Height;
        EngineHost.PersistentDataPath = SaveDir;
        UnityEngine.Random.InitState(7);
        QuestionModel.currentData = new float[QuestionModel.dataCount];
        QuestionModel.gameStage = QuestionModel.Stage.all;
        GameManage.gameState = GameManage.GameState.all;
        SaveDataModel.isFirstGame = true;
        GameScene.Build(Server.Link);
        GameScene.Run(1f);
    }

    /// <summary>
    /// A second start of the program that continues the saved run.
    /// </summary>
    protected void StartAgainAndContinue()
    {
        Start();
        ToOrigin();
        Press("OriginPanel/back/Continue");
    }

    public void Dispose()
    {
        EngineHost.Reset();
        if (Directory.Exists(SaveDir))
        {
            Directory.Delete(SaveDir, true);
        }
    }

    protected static string Screen()
    {
        return GameScene.Show();
    }

    protected static string Text(string m_Path)
    {
        return GameScene.Find(m_Path).GetComponent<UnityEngine.UI.Text>().text;
    }

    protected static bool Open(string m_Path)
    {
        return GameObject.Find("Canvas/Gen/" + m_Path) != null;
    }

    protected static void Press(string m_Path)
    {
        GameScene.Press(m_Path);
        GameScene.Run(1f);
    }

    /// <summary>
    /// Runs frames until the condition holds, for at most a few seconds of real time (web replies).
    /// </summary>
    protected static void WaitFor(Func<bool> m_Done)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!m_Done() && DateTime.Now < end)
        {
            GameScene.Run(0.1f);
        }
        Assert.True(m_Done(), Screen());
    }

    /// <summary>
    /// Answers the waiting cards until the project setting screen opens: the answer whose callback
    /// is projectStart, else the left one.
    /// </summary>
    protected static void ToProjectSetting()
    {
        PlayUntil(() => Open("ProjectSettingPanel"), 100, m_Card => m_Card.rightCallBack != "projectStart");
    }

    /// <summary>
    /// A new company with a common game of the first scale in development, back in the boss room.
    /// </summary>
    protected static void NewProject(string m_GameName = "测试游戏")
    {
        NewCompany("测试公司");
        ToProjectSetting();
        GameScene.Type("ProjectSettingPanel/Gen/GameName/InputField", m_GameName);
        Press("ProjectSettingPanel/Gen/OK");
        CloseHelp();
    }

    /// <summary>
    /// Begins behind the key check, at the first screen.
    /// </summary>
    protected static void ToOrigin()
    {
        GameScene.Call("gameManage", "ChangeToOriginState");
        GameScene.Run(1f);
    }

    /// <summary>
    /// From the first screen: a new game with the company name, into the boss room.
    /// </summary>
    protected static void NewCompany(string m_Name)
    {
        ToOrigin();
        Press("OriginPanel/back/NewGame");
        Press("beginUI/back/Close");
        GameScene.Type("CompanyNameSettingPanel/back/CompanyName/InputField", m_Name);
        Press("CompanyNameSettingPanel/back/OK");
        CloseHelp();
    }

    protected static void CloseHelp()
    {
        foreach (string help in new[] { "BossRoomHelpPanel", "CalendarHelpPanel", "helpPanel" })
        {
            if (Open(help))
            {
                Press(help + "/back/Close");
            }
        }
    }

    /// <summary>
    /// Opens the first question marker and answers it.
    /// </summary>
    protected static string AnswerCard(bool m_Left)
    {
        Press("questions/questions");
        CloseHelp();
        if (!Open("QuestionUI"))
        {
            return null;
        }
        string question = Text("QuestionUI/question");
        Press(m_Left ? "QuestionUI/ButtonLeft/Button" : "QuestionUI/ButtonRight/Button");
        return question;
    }

    /// <summary>
    /// Plays on as a player who answers every card on the left, presses the calendar when no card
    /// is waiting, reads every report, and accepts every message, until the condition holds.
    /// </summary>
    /// <summary>
    /// The auto player keeps its project going: it launches the game and never stops it.
    /// </summary>
    static bool Left(QuestionModel.QuestionSt m_Card)
    {
        return m_Card.index != 18 && m_Card.leftCallBack != "projectOver" && m_Card.leftCallBack != "BuyByTE";
    }

    protected static void PlayUntil(Func<bool> m_Done, int m_Steps = 400, Func<QuestionModel.QuestionSt, bool> m_Left = null)
    {
        for (int i = 0; i < m_Steps && !m_Done(); i++)
        {
            CloseHelp();
            if (Open("MessageBox"))
                Press("MessageBox/back/Button1");
            else if (Open("ChoiceBox"))
                Press("ChoiceBox/back/Button1");
            else if (Open("newReportPanel"))
                Press("newReportPanel/back/Button");
            else if (Open("PlatReportPanel"))
                Press("PlatReportPanel/back/OK");
            else if (Open("reportPanel"))
            {
                GameScene.Call("reportPanel", "outAnim");
                GameScene.Run(1f);
            }
            else if (Open("gameOverUI"))
                Press("gameOverUI/blackPanel/Restart");
            else if (Open("GrowUIPanel"))
                Press("GrowUIPanel/Gen/OK");
            else if (Open("ProjectSettingPanel"))
                Press("ProjectSettingPanel/Gen/OK");
            else if (Open("QuestionUI"))
                Press((m_Left ?? Left)(QuestionModel.instance.PendingQuestionsList[0]) ? "QuestionUI/ButtonLeft/Button" : "QuestionUI/ButtonRight/Button");
            else if (Open("questions/questions"))
                Press("questions/questions");
            else if (Open("BossUI/CalendarButton"))
                Press("BossUI/CalendarButton");
            else
                GameScene.Run(1f);
            Assert.Empty(EngineHost.ScriptErrors);
        }
        Assert.True(m_Done(), Screen());
    }
}
