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
    protected void Start()
    {
        EngineHost.Reset();
        EngineHost.LogToConsole = false;
        EngineHost.PersistentDataPath = SaveDir;
        UnityEngine.Random.InitState(7);
        QuestionModel.currentData = new float[QuestionModel.dataCount];
        QuestionModel.gameStage = QuestionModel.Stage.all;
        GameManage.gameState = GameManage.GameState.all;
        SaveDataModel.isFirstGame = true;
        GameScene.Build(Server.Link);
        GameScene.Run(1f);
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
    public static System.Collections.Generic.List<string> Trace = new System.Collections.Generic.List<string>();

    protected static void PlayUntil(Func<bool> m_Done, int m_Steps = 400)
    {
        for (int i = 0; i < m_Steps && !m_Done(); i++)
        {
            Trace.Add(GameManage.instance.yearCurr + "-" + GameManage.instance.monthCurr + " " + QuestionModel.gameStage + " " + string.Join("|", GameManage.instance.GameStateList) + " " + (Open("QuestionUI") ? Text("QuestionUI/question") : ""));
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
                Press(QuestionModel.instance.PendingQuestionsList[0].index == 18 ? "QuestionUI/ButtonRight/Button" : "QuestionUI/ButtonLeft/Button");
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
