/*
 * Runs the game clock, the screen-state stack and the table of company assets that ranks the
 * player. Awake publishes the static instance. initModel loads every model and the CSV company and
 * random-event tables, LoadingGame restores the save and opens the first screen, initGameData sets
 * up a new run and initProjectData a new project. weekAdd is the per-tick entry: it advances the
 * calendar and project week, queues one question and one save per whole week crossed, records
 * asset history, ends the run or project when time runs out, and otherwise fires a report and
 * rival drift every reportUnit weeks. CompanyAssestsList is shared by every ranking method and is
 * re-sorted, richest first, after each change.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManage : MonoBehaviour
{
    public static GameManage instance;
    //供修改的数据
    public float SaveDataVersion = 2;//存档版本
    public float GameVersion = 10002;//游戏版本
    /// <summary>
    /// Run length in years; WorldTimeDura and the ending messages are built from it.
    /// </summary>
    public static int MaxYear = 15;
    public int yearCurr;//当前年
    public int monthCurr;//当前月
    public float weekForMonth;//当前年月的周期
    public float weekCurr;//当前的项目周期
    public float weekForReport;//年报开启的周期
    /// <summary>
    /// Weeks between reports. weekForReport starts at 1 and a report fires once it passes 12, so
    /// one fires every 12 one-week steps.
    /// </summary>
    public int reportUnit = 12;
    public int yearStart;
    public int monthStart;
    public int GameYearMax = 2028;
    public int GameYearStart = 2018;
    public float WorldTime;//项目开始计时
    /// <summary>
    /// Whole-run length in weeks at four weeks a month: 15 × 12 × 4 = 720 with MaxYear 15. weekAdd
    /// ends the run when WorldTime reaches it.
    /// </summary>
    public float WorldTimeDura = MaxYear * 12 * 4;

    //基础脚本
    UIManager uiManager;
    QuestionModel questionM;
    tacticModel tacticM;
    commentModel commentM;
    RoleModel RoleM;
    BossModel BossM;
    PersonModel PersonM;

    public bool isProjectOver = false;
    public bool isGameOver;

    public bool isPlayMusic;
    public bool isPlaySound;

    public bool isActivation;


    //界面状态管理
    private int[] GameStateClass =
    {
        0,//all
        1,//Loading
        1,//Start
        1,//CompanyName
        1,//GameType
        1,//Park
        1,//Employee
        1,//Boss
        1,//Question
        2,//Report
        2,//Gameover
        2,//Grow
        2,//Box
        2,//Record
        1,//Panel
        2,//LvOne
        3,//LvTwo
        1,//OverUI
    };

    /// <summary>
    /// Stack of open screens. GameStateClass gives each GameState a level by enum order: 1 is a
    /// main screen that clears the list when added, 2 and 3 are overlays stacked on top, and 0 is
    /// all.
    /// </summary>
    public List<GameState> GameStateList = new List<GameState>();

    /// <summary>
    /// Screen the rest of the game reads. SetGameState sets it to the highest-level entry of
    /// GameStateList, while changeGameState and returnGameState set it directly.
    /// </summary>
    public static GameState gameState;
    public GameState lastGameState;

    /// <summary>
    /// Rank holds the file rank, 500 for companies added at run time, or a list index set by
    /// AddCompanyAssest. CountCompanyRank reports list position, not this field.
    /// </summary>
    [System.Serializable]
    public struct CompanyAssests
    {
        public int Rank;
        public string CompanyName;
        public float Assests;
    }

    /// <summary>
    /// Rival and player companies, re-sorted by assets (largest first) after each change.
    /// </summary>
    public List<CompanyAssests> CompanyAssestsList = new List<CompanyAssests>();
    public string InitCompanyListPath = "Config/InitCompanyList";

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Components are found by GameObject name, so scene objects named uiManager and
        // questionModel must exist; all six models sit on questionModel.
        uiManager = GameObject.Find("uiManager").GetComponent<UIManager>();
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        tacticM = GameObject.Find("questionModel").GetComponent<tacticModel>();
        commentM = GameObject.Find("questionModel").GetComponent<commentModel>();
        RoleM = GameObject.Find("questionModel").GetComponent<RoleModel>();
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        PersonM = GameObject.Find("questionModel").GetComponent<PersonModel>();
    }

    void Update()
    {

    }

    public void initGameData()
    {
        // Calendar restarts at GameYearStart, month 1, week 1. WorldTime also starts at 1, which
        // weekAdd's history index subtracts back out.
        yearCurr = GameYearStart;
        monthCurr = 1;
        weekForMonth = 1;
        WorldTime = 1;
        PersonModel.instance.InitPersonBank();

        QuestionModel.instance.employList.Clear();
        QuestionModel.instance.EmployIndex = 0;
        QuestionModel.instance.addInitHR();


        QuestionModel.instance.isGameTigger.Clear();
        QuestionModel.instance.isProjectTigger.Clear();
        QuestionModel.instance.CurrPlatList.Clear();
        QuestionModel.instance.LastPlatList.Clear();
        // Starting assets come from entry [1] of the boss capability numbers, and the same value
        // seeds the best-ever assets.
        QuestionModel.instance.CompanyAssets = BossModel.instance.GetCapaNum()[1];
        QuestionModel.instance.CompanyAssetsMax = QuestionModel.instance.CompanyAssets;
        QuestionModel.instance.LastSelfData = new QuestionModel.SelfSaveData();
        QuestionModel.instance.initCompanyData();
        // Reloads the company table with history entries before the player's rank is measured
        // against it.
        RefCompanyList();
        //新公司的最佳排名是起始资产的名次（从0计数）
        QuestionModel.instance.CompanyRankMax = CompanyAssestsList.FindAll(a => a.Assests > QuestionModel.instance.CompanyAssets).Count;
        QuestionModel.instance.PendingQuestionsList.Clear();
        QuestionModel.instance.LastProjectTigger.Clear();
        // Stage goes back to Idle before the first question is queued.
        QuestionModel.gameStage = QuestionModel.Stage.Idle;
        QuestionModel.instance.AddNewQuestion();
        QuestionModel.instance.gameScale = QuestionModel.GameScale.lv1;

    }

    public void initHisData()
    {
        BossModel.instance.HistoryList.Clear();
        BossModel.instance.GoldCoin = 0;
        BossModel.instance.InitColListOnFirstGame();
        BossModel.instance.InitBossImage();
        BossModel.instance.InitBossCapa();
        BossModel.instance.InitItemImageList();
        UIManager.instance.ClearHelpRecord();

    }

    public void initProjectData()
    {
        // Project week and report counter restart at 1, while the calendar keeps running from the
        // previous project.
        weekCurr = 1;
        weekForReport = 1;
        uiManager.showFootData(yearCurr, monthCurr, weekCurr);
        yearStart = yearCurr;
        monthStart = monthCurr;
        QuestionModel.instance.GameStartAsses = QuestionModel.instance.CompanyAssets;
        // One slot per project week; weekAdd spreads its writes over the first 104 slots.
        QuestionModel.instance.dauEveryWeek = new float[QuestionModel.gameDura];

        // Project data is cleared before questionM rebuilds it, so showTopData reads the new
        // project's currentData.
        QuestionModel.instance.ClearProjectData();

        tacticM.cleatList();
        commentM.clearList();
        questionM.initProjectData();
        uiManager.showTopData(0, 0, questionM.countRank(1), 0, 0, 0,
            QuestionModel.currentData[0],
        QuestionModel.currentData[1],
        questionM.countRank(QuestionModel.currentData[5]),
        QuestionModel.currentData[3],
        QuestionModel.currentData[2],
        QuestionModel.currentData[7]);

        QuestionModel.instance.AddNewQuestion();

    }

    public void GameOver()
    {

    }

    public void ProjectOver(float m_LongProfit)
    {
        // Only a non-negative long-term profit is added to the player's own data; a loss is not
        // applied here.
        if (m_LongProfit >= 0)
        {
            QuestionModel.instance.changeOneData("self", m_LongProfit, 1, false);
        }
        //结束后的内容
        QuestionModel.instance.ClearProjectData();
        // Queues the next question only after project data has been cleared.
        QuestionModel.instance.AddNewQuestion();
    }

    public void initModel()
    {
        // Same lookups as Start, repeated so the fields are filled when initModel runs.
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        tacticM = GameObject.Find("questionModel").GetComponent<tacticModel>();
        commentM = GameObject.Find("questionModel").GetComponent<commentModel>();
        RoleM = GameObject.Find("questionModel").GetComponent<RoleModel>();
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        PersonM = GameObject.Find("questionModel").GetComponent<PersonModel>();

        questionM.initModel();
        SpecialEventModel.instance.InitModel();
        tacticM.initModel();
        commentM.initModel();
        RoleM.InitModel();
        BossM.InitBossModel();
        PersonM.InitModel();

        WorldEventsModel.instance.initWorldEventsModel();

        // CSV tables load after the models; RefCompanyList and the ranking in weekAdd read the
        // CompanyAssestsList filled here.
        InitCompanyList();
        InitRandEventList();
        BaseFunc.instance.InitSensiTxtBank();
    }

    /// <summary>
    /// Loading step after initModel: the saved run goes back into the models, then the key check
    /// runs before the first screen opens.
    /// </summary>
    public void LoadingGame()
    {
        AddGameState(GameState.Loading);
        SaveDataModel.LoadData(Record.LoadData(SaveDataModel.GetSavePath()));
        // Key UI opens only when HaoYou is set (GameConfig.Awake sets it), isActivation is false
        // and UIManager reports it is needed. In every other case the Start screen opens, and as a
        // level-1 state it clears Loading from the stack.
        if (GameConfig.instance.HaoYou && !isActivation && UIManager.instance.CheckNeedKeyUI())
        {
            UIManager.instance.ShowKeyCheckUI();
        }
        else
        {
            ChangeToOriginState();
        }
    }

    public void weekAddOffline()
    {

    }

    /// <summary>
    /// Advances every clock by weekCount weeks. It can end the run or the project, and otherwise counts
    /// toward the next report.
    /// </summary>
    public void weekAdd(float weekCount)
    {
        // Taken before advancing, so each whole week crossed raises one question and one save.
        // Example: weekCurr 3 plus weekCount 2 gives 5 and two questions.
        int wholeWeekBefore = Mathf.FloorToInt(GetProjectWeek());
        weekCurr += weekCount;
        WorldTime += weekCount;
        // Only one month rolls per call: weekForMonth past 4 goes back to exactly 1, and month 13
        // becomes January of the next year. Example: week 4 of month 12 plus 1 gives week 1, month
        // 1, year + 1.
        weekForMonth += weekCount;
        if (weekForMonth > 4)
        {
            weekForMonth = 1;
            monthCurr += 1;
            if (monthCurr > 12)
            {
                monthCurr = 1;
                yearCurr += 1;
            }
        }
        uiManager.showFootData(yearCurr, monthCurr, weekCurr);
        if (Mathf.FloorToInt(weekCurr) > wholeWeekBefore)
        {
            for (int i = 0; i < Mathf.FloorToInt(weekCurr) - wholeWeekBefore; i++)
            {
                questionM.AddNewQuestion();
                SaveDataModel.SaveData();
            }
        }

        bool isOverProj = false;

        // Asset history has 120 slots over the run, 720 / 120 = 6 weeks each, so WorldTime 13
        // writes slot (13 − 1) / 6 = 2. The result is clamped to 0–119.
        int iHis = Mathf.FloorToInt((WorldTime - 1) / (WorldTimeDura / 120));
        iHis = iHis > 119 ? 119 : iHis;
        iHis = iHis < 0 ? 0 : iHis;
        QuestionModel.instance.CompanyAssHis[iHis] = QuestionModel.instance.CompanyAssets;

        // Run end takes priority. Once WorldTime reaches WorldTimeDura, the method returns before
        // the project and report steps, whether or not a message was shown. While another message
        // is open the ending text is skipped and is tried again on the next call.
        if (WorldTime >= WorldTimeDura)
        {
            isOverProj = true;
            if (UIManager.instance.isHaveMessage() == false)
            {
                bool haveLastEvent = false;


                // Ending text is picked in this order: both triggers 20226 and 21067 set, then
                // 20226 alone, then 21067 alone, then by company rank. The method returns as soon
                // as a text is shown.
                if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType()
                {
                    index = 20226,
                    week = -1
                }))
                {
                    if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType()
                    {
                        index = 21067,
                        week = -1
                    }))
                    {
                        haveLastEvent = true;
                        uiManager.ShowMessageBox(MaxYear + "年这么快就过去了，回趟家吧，可是要带谁回去呢？发愁...", "查看回顾", gameObject, ChangeUIToOverUI);
                    }

                }

                if (haveLastEvent)
                {
                    return;
                }
                if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType()
                {
                    index = 20226,
                    week = -1
                }))
                {
                    haveLastEvent = true;
                    uiManager.ShowMessageBox(MaxYear + "年好快啊，不管怎么说，爸爸看到新月和我一起应该会高兴的吧？", "查看回顾", gameObject, ChangeUIToOverUI);
                }

                if (haveLastEvent)
                {
                    return;
                }


                if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType()
                {
                    index = 21067,
                    week = -1
                }))
                {
                    haveLastEvent = true;
                    uiManager.ShowMessageBox("一转眼" + MaxYear + "年就过去啦，带上小桔子，和乖妮，一起回家吧", "查看回顾", gameObject, ChangeUIToOverUI);
                }

                if (haveLastEvent)
                {
                    return;
                }

                // CountCompanyRank first writes the player's current assets into the table and
                // then gives a 0-based place, so adding 1 makes first place 1.
                int comRank = CountCompanyRank(QuestionModel.instance.companyName, QuestionModel.instance.CompanyAssets) + 1;

                // Brackets: 1, 2–5, 6–29, 30–49, and 50 or worse.
                if (comRank == 1)
                {
                    uiManager.ShowMessageBox("不知不觉间" + MaxYear+ "年就过去了，回望青春，梦想成为了现实！", "查看回顾", gameObject, ChangeUIToOverUI);
                }
                else if (comRank < 6)
                {
                    uiManager.ShowMessageBox(MaxYear + "年时间真快啊，就差一点点就可以实现梦想了。", "查看回顾", gameObject, ChangeUIToOverUI);
                }
                else if (comRank < 30)
                {
                    uiManager.ShowMessageBox(MaxYear + "年就这么快就结束了，虽然没有打败腾鹅，但也不错啦~", "查看回顾", gameObject, ChangeUIToOverUI);
                }
                else if (comRank < 50)
                {
                    uiManager.ShowMessageBox(MaxYear + "年之约到了，终于有一点小成绩了。", "查看回顾", gameObject, ChangeUIToOverUI);
                }
                else
                {
                    uiManager.ShowMessageBox(MaxYear + "年就这么过去了，还是回去帮父亲吧...", "查看回顾", gameObject, ChangeUIToOverUI);
                }
            }

        }
        if (isOverProj)
        {
            return;
        }

        // Project timing runs only outside the Idle stage.
        if (QuestionModel.gameStage != QuestionModel.Stage.Idle)
        {
            QuestionModel.instance.GameWeek = weekCurr;
            // Daily-active history has 104 slots over gameDura weeks. If gameDura were 208,
            // GameWeek 5 would write slot (5 − 1) / 2 = 2. The index is clamped to 0–103.
            int iReport = Mathf.FloorToInt((QuestionModel.instance.GameWeek - 1) / (QuestionModel.gameDura / 104f));
            iReport = iReport > 103 ? 103 : iReport;
            iReport = iReport < 0 ? 0 : iReport;
            QuestionModel.instance.dauEveryWeek[iReport] = QuestionModel.currentData[0];
            // Reaching gameDura ends the project. The message button, labelled for the follow-up
            // profit, opens the game-over UI, and again nothing is shown while another message is
            // open.
            if (QuestionModel.instance.GameWeek >= QuestionModel.gameDura)
            {
                isOverProj = true;
                if (UIManager.instance.isHaveMessage() == false)
                {
                    uiManager.ShowMessageBox(QuestionModel.GameMaxYear + "年时间到了，开始准备新项目吧！\n（立刻获得后续利润）", "后续利润", null, _a =>
                    {
                        uiManager.ShowGameOverUI(null, true);
                    });
                }
            }

        }
        if (isOverProj)
        {
            return;
        }

        // Report counter advances only when neither end was reached. Example: starting from 1,
        // twelve one-week steps give 13 > 12, so the report fires and the counter restarts at 1.
        weekForReport += weekCount;
        if (weekForReport > reportUnit)
        {
            uiManager.showNewReport(yearCurr, monthCurr, weekForMonth, reportUnit);
            weekForReport = 1;
            // Rival companies drift once per report.
            RandChangeCompanyAss();
        }
    }

    public float GetProjectWeek()
    {
        // May be fractional; weekAdd floors it when counting whole weeks.
        return weekCurr;
    }

    public float GetWorldTime()
    {
        // Week count from the calendar, 0 at the first week of GameYearStart. March, week 2 of the
        // second year gives 48 + 8 + 1 = 57. Dates before the start clamp to 0.
        float m_Time = ((yearCurr - GameYearStart) * 12 * 4 + (monthCurr - 1) * 4 + (weekForMonth - 1));
        if (m_Time < 0)
        {
            m_Time = 0;
        }
        return m_Time;
    }

    #region 游戏状态管理
    public void AddGameState(GameManage.GameState m_GameState)
    {
        // A level-1 state clears the stack first, so a main screen replaces the main screen and
        // any overlays that were open.
        if (GameStateClass[(int)m_GameState] == 1)
        {
            GameStateList.Clear();
        }
        GameStateList.Add(m_GameState);
        SetGameState();

    }

    public void RemoveGameState(GameManage.GameState m_GameState)
    {
        GameStateList.Remove(m_GameState);
        SetGameState();

    }

    public void SetGameState()
    {
        GameState topState = GameState.all;
        int topLevel = 0;
        foreach (var gamestate in GameStateList)
        {
            // Strictly greater, so among equal levels the earliest listed wins; an empty list
            // gives all. Example: [Boss, Report, Box] gives Report.
            if (GameStateClass[(int)gamestate] > topLevel)
            {
                topState = gamestate;
                topLevel = GameStateClass[(int)gamestate];
            }
        }
        GameManage.gameState = topState;
    }


    public int GetGameStateLv(GameManage.GameState m_GameState)
    {
        return GameStateClass[(int)m_GameState];
    }

    public void changeGameState(GameState m_gameState)
    {
        // Sets gameState directly, bypassing GameStateList, and the next SetGameState overwrites
        // it. The previous value is kept for returnGameState, and asking for the current state
        // leaves lastGameState unchanged.
        if (m_gameState != gameState)
        {
            lastGameState = gameState;
            gameState = m_gameState;
        }
    }

    public void returnGameState()
    {
        // Swaps current and last, so two calls in a row restore the original pair.
        GameState current = gameState;
        gameState = lastGameState;
        lastGameState = current;
    }

    public void restartGame()
    {
        // New project from the game-over screen: data is reset, and RecoverCurrUI with an empty
        // name closes every tracked UI because no name matches. Then the boss screen opens and the
        // game-over object is destroyed by its path.
        initProjectData();
        RecoverCurrUI("");
        uiManager.changeUIToBoss();
        AddGameState(GameState.Boss);
        GameObject t_overObj = GameObject.Find("Canvas/Gen/gameOverUI");
        Destroy(t_overObj);

    }

    public void ChangeToProjectSetting()
    {
        AddGameState(GameManage.GameState.GameType);
        uiManager.ShowProjectSettingUI();
    }
    public void ChangeToCompanyNameSetting()
    {
        uiManager.ShowCompanyNameUI();
        if (!UIManager.instance.GetHelpRecord(UIManager.HelpRecordEnum.beignUI))
            uiManager.ShowBeginUI();
    }
    public void ChangeToGrowState()
    {
        AddGameState(GameManage.GameState.Grow);
        uiManager.ShowGrowUI();
    }

    public void ChangeToOriginState()
    {
        AddGameState(GameManage.GameState.Start);
        uiManager.ShowOriginUI();
    }

    public void ChangeUIToPark()
    {
        // Other screens close first. The park screen is created only if none is tagged yet, so a
        // repeat call adds no second copy or state.
        RecoverCurrUI("ParkUI");
        if (!GameObject.FindGameObjectWithTag("ParkUI"))
        {
            uiManager.ShowParkUI();
            AddGameState(GameState.Park);
        }

    }

    public void ChangeUIToEmployee()
    {
        // Same pattern as ChangeUIToPark: close the others, then open only if not already present.
        RecoverCurrUI("EmployeeUI");

        if (!GameObject.FindGameObjectWithTag("EmployeeUI"))
        {
            uiManager.ShowEmployeeUI();
            AddGameState(GameState.Employee);
        }

    }

    public void ChangeUIToBoss()
    {
        // Boss screen is opened and its state added only when no BossUI-tagged object exists.
        RecoverCurrUI("BossUI");

        if (!GameObject.FindGameObjectWithTag("BossUI"))
        {
            uiManager.changeUIToBoss();
            AddGameState(GameState.Boss);
        }
    }

    public void ChangeUIToOverUI(GameObject obj)
    {
        // Takes a GameObject so it can serve as the message box callback in weekAdd.
        uiManager.changeUIToOverUI();
    }

    public void RecoverCurrUI(string m_UIName)
    {
        // m_UIName names the screen to keep. Each other screen found by its tag is closed and its
        // state removed.
        if (m_UIName != "ParkUI" && GameObject.FindGameObjectWithTag("ParkUI"))
        {
            Destroy(GameObject.Find("Canvas/Gen/ParkUI"));
            RemoveGameState(GameState.Park);
        }

        if (m_UIName != "EmployeeUI" && GameObject.FindGameObjectWithTag("EmployeeUI"))
        {
            Destroy(GameObject.Find("Canvas/Gen/EmployeeUI"));
            RemoveGameState(GameState.Employee);
        }

        // Boss screen plays its exit animation instead of being destroyed here. Question markers
        // and calendar buttons are destroyed on any change away from the boss screen, even when
        // the boss UI is not open.
        if (m_UIName != "BossUI")
        {
            if (GameObject.FindGameObjectWithTag("BossUI"))
            {
                GameObject.FindGameObjectWithTag("BossUI").GetComponent<Animation>().Play("bossOutAnim");
                RemoveGameState(GameState.Boss);

            }

            GameObject[] questionMarkers = GameObject.FindGameObjectsWithTag("questions");
            if (questionMarkers.Length > 0)
            {
                for (int i = 0; i < questionMarkers.Length; i++)
                {
                    Destroy(questionMarkers[i]);
                }
            }

            if (GameObject.FindGameObjectWithTag("CalendarButton"))
            {
                GameObject[] calendarButtons = GameObject.FindGameObjectsWithTag("CalendarButton");
                for (int n = 0; n < calendarButtons.Length; n++)
                {
                    Destroy(calendarButtons[n]);

                }
            }
        }

        if (m_UIName != "QuestionUI")
        {
            if (GameObject.FindGameObjectWithTag("QuestionUI"))
            {
                Destroy(GameObject.FindGameObjectWithTag("QuestionUI"));
                RemoveGameState(GameState.Question);
            }
        }
    }
    #endregion

    #region 公司资产列表
    public void InitCompanyList()
    {
        bool logMsg = false;
        if (CompanyAssestsList.Count > 0)
        {
            CompanyAssestsList.Clear();
        }
        List<string[]> allBlocksList = new List<string[]>();
        // Reads the Resources text asset as CSV: rows split on CRLF, fields on commas.
        TextAsset CompanyListAsset = Resources.Load<TextAsset>(InitCompanyListPath);
        if (!CompanyListAsset)
        {
            Debug.Log("InitCompanyList file open failed");

        }
        string[] lines = CompanyListAsset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);

        for (int i = 0; i < lines.Length; i++)
        {
            allBlocksList.Add(lines[i].Split(new char[] { ',' }));
        }

        int rank = 0;

        CompanyAssests comps = new CompanyAssests();
        // First two rows are skipped as headers. A row counts only when its first field parses as
        // an int, and then fields 1 and 2 must hold a name and a float, or float.Parse throws.
        for (int i = 2; i < allBlocksList.Count; i++)
        {
            if (int.TryParse(allBlocksList[i][0], out rank))
            {
                comps.Rank = rank;
                comps.CompanyName = allBlocksList[i][1];
                comps.Assests = float.Parse(allBlocksList[i][2]);
                if (logMsg)
                    Debug.Log(comps.Rank + "  " + comps.CompanyName);
                CompanyAssestsList.Add(comps);
            }

        }
        // Afterwards the list is ordered by assets, not by file rank.
        SortCompanyList();
    }

    public void RefCompanyList()
    {
        InitCompanyList();
        // Each history entry is placed with m_OnlyMax true, so a name already in the table keeps
        // its better rank.
        foreach (var m_HisData in BossModel.instance.HistoryList)
        {
            AddHisCompanyAss(m_HisData.companyName, int.Parse(m_HisData.rank), true);
        }
    }

    /// <summary>
    /// Places a company by rank. For rank 5, assets are the average of entries [4] and [3]. Past
    /// the end, it takes 80% of the last entry. For rank 1 or 2, it takes 120% of the top. With
    /// m_OnlyMax, an existing entry is replaced only when the new rank is better, i.e. a smaller
    /// number.
    /// </summary>
    public void AddHisCompanyAss(string m_CompanyName, int m_Rank, bool m_OnlyMax)
    {
        bool isChangeList = false;

        // Sorted first because the asset estimate reads neighbouring entries by position.
        SortCompanyList();


        CompanyAssests comps = new CompanyAssests();
        comps.CompanyName = m_CompanyName;

        // Every branch reads the list, so it must not be empty. Example with assets [100, 80, 60]:
        // rank 3 gives (80 + 60) / 2 = 70, rank 5 gives 60 × 0.8 = 48, and rank 1 gives 120.
        if (m_Rank > 2)
        {
            if (m_Rank > CompanyAssestsList.Count)
            {
                comps.Assests = CompanyAssestsList[CompanyAssestsList.Count - 1].Assests * 0.8f;
            }
            else
            {
                comps.Assests = (CompanyAssestsList[m_Rank - 1].Assests + CompanyAssestsList[m_Rank - 2].Assests) / 2f;
            }
        }
        else
        {
            comps.Assests = CompanyAssestsList[0].Assests * 1.2f;//第一和第二（预留参数位置）
        }

        comps.Rank = m_Rank;

        for (int i = 0; i < CompanyAssestsList.Count; i++)
        {
            // Every entry with this name is checked. The comparison uses the stored Rank, so an
            // entry added at run time with Rank 500 is replaced by any smaller rank.
            if (CompanyAssestsList[i].CompanyName == m_CompanyName)
            {
                isChangeList = true;
                if (m_OnlyMax)
                {
                    if (CompanyAssestsList[i].Rank > m_Rank)
                    {
                        CompanyAssestsList[i] = comps;
                    }
                }
                else
                {
                    CompanyAssestsList[i] = comps;
                }
            }
        }
        // Absent names are appended, and the final sort moves them into place by assets.
        if (!isChangeList)
        {
            CompanyAssestsList.Add(comps);
        }

        SortCompanyList();
    }

    //在列表内增加或修改公司资产
    public void AddCompanyAssest(string CompanyName, float Assest)
    {
        bool isCompanyInList = false;
        for (int i = 0; i < CompanyAssestsList.Count; i++)
        {

            if (CompanyAssestsList[i].CompanyName == CompanyName)
            {
                isCompanyInList = true;
                CompanyAssests comps = CompanyAssestsList[i];
                // An existing entry takes the change as a delta and is floored at 0: 50 with −80
                // becomes 0.
                comps.Assests = comps.Assests + Assest;
                comps.Assests = comps.Assests > 0 ? comps.Assests : 0;
                CompanyAssestsList[i] = comps;
            }
        }

        // A new company takes Assest as its whole value, not a delta.
        if (!isCompanyInList)
        {
            CompanyAssests comps = new CompanyAssests();
            comps.CompanyName = CompanyName;
            comps.Assests = Assest;
            // Its Rank becomes its 0-based position at the moment it is inserted.
            comps.Rank = CountCompanyRank(CompanyName, Assest);
            // CountCompanyRank has already listed the company at that place.
            CompanyAssestsList[comps.Rank] = comps;
        }

        SortCompanyList();
    }



    #endregion

    #region 公司随机事件列表
    public struct RandEventSt
    {

        public int index;
        public float weight;
        public string EventText;
        public float AssRatio;
        public string callback;
        public float param;

    }

    public List<RandEventSt> RandEventList = new List<RandEventSt>();

    public string RandEventListPath = "Config/RandEventList";

    public void InitRandEventList()
    {
        bool logMsg = false;
        if (RandEventList.Count > 0)
        {
            RandEventList.Clear();
        }
        List<string[]> allBlocksList = new List<string[]>();
        // Same CSV layout as the company table.
        TextAsset RandEventListAsset = Resources.Load<TextAsset>(RandEventListPath);
        if (!RandEventListAsset)
        {
            Debug.Log("RandEventList file open failed");

        }
        string[] lines = RandEventListAsset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);

        for (int i = 0; i < lines.Length; i++)
        {
            allBlocksList.Add(lines[i].Split(new char[] { ',' }));
        }
        RandEventSt comps = new RandEventSt();
        int index = 0;
        for (int i = 2; i < allBlocksList.Count; i++)
        {
            // Columns after the int id are weight, event text, asset ratio in percent, callback
            // method name and float param. Once the id is stored, index is reused as the column
            // cursor.
            if (int.TryParse(allBlocksList[i][0], out index))
            {
                comps.index = index;
                index = 1;
                comps.weight = float.Parse(allBlocksList[i][index]);
                index++;
                comps.EventText = allBlocksList[i][index];
                index++;
                comps.AssRatio = float.Parse(allBlocksList[i][index]);
                index++;
                comps.callback = allBlocksList[i][index];
                index++;
                comps.param = float.Parse(allBlocksList[i][index]);
                if (logMsg)
                    Debug.Log(comps.index + "  " + comps.EventText + "   " + comps.AssRatio);
                RandEventList.Add(comps);
            }

        }
    }

    public RandEventSt GetRandCompanyEvent()
    {
        RandEventSt m_Even = new RandEventSt();
        float total = 0;
        foreach (var item in RandEventList)
        {
            total += item.weight;
        }
        // Weighted pick. With weights 1 and 3 the total is 4; a roll of 2.5 passes 1, reaches 4 at
        // the second entry and picks it. An empty list returns the default struct.
        float randposi = UnityEngine.Random.Range(0f, total);
        total = 0;
        for (int i = 0; i < RandEventList.Count; i++)
        {
            total += RandEventList[i].weight;
            if (total >= randposi)
            {
                m_Even = RandEventList[i];
                break;
            }
        }

        return m_Even;

    }
    #endregion

    #region 公司资产变化事件
    public void RandChangeCompanyAss()
    {
        // AddCompanyAssest re-sorts the list, so the walk goes over a copy taken before any move.
        List<CompanyAssests> companys = new List<CompanyAssests>(CompanyAssestsList);
        for (int i = 0; i < companys.Count; i++)
        {
            // The player's company never drifts here.
            if (companys[i].CompanyName != QuestionModel.instance.companyName)
            {
                // Integer Range(1, 100) returns 1–99, so a roll below 3 gives an event 2 times in
                // 99.
                float eventRoll = UnityEngine.Random.Range(1, 100);

                if (eventRoll < 3)
                {
                    RandEventSt randEv = GetRandCompanyEvent();
                    // AssRatio is a percent of current assets. Gains are capped at 1e8, and
                    // AddCompanyAssest stops losses at 0.
                    float RandAssest = companys[i].Assests * randEv.AssRatio / 100f;
                    RandAssest = RandAssest > 1E8f ? 1e8f : RandAssest;

                    AddCompanyAssest(companys[i].CompanyName, RandAssest);
                    AddRandEventNews(companys[i].CompanyName, randEv.EventText);
                    // Callback names a method on this component, run through Invoke; the text Null
                    // means none.
                    if (randEv.callback != "Null")
                        Invoke(randEv.callback, 0);
                }
                else
                {
                    // Otherwise assets drift by −1.2% to +1.5%: 1000 with a roll of 1.0 gains 10.
                    float driftPercent = UnityEngine.Random.Range(-1.2f, 1.5f);
                    float RandAssest = companys[i].Assests * driftPercent / 100f;
                    RandAssest = RandAssest > 1E8f ? 1e8f : RandAssest;
                    AddCompanyAssest(companys[i].CompanyName, RandAssest);
                }

            }
        }

    }

    public List<string> NewsTextList = new List<string>();

    //公司资产变化的文字信息
    public void AddRandEventNews(string m_CompanyName, string m_Event)
    {
        if (NewsTextList.Count < 0)
        {
            NewsTextList = new List<string>();
        }
        // Event text holds the placeholder CompanyName, which is replaced by the company's name.
        string newsText = m_Event.Replace("CompanyName", m_CompanyName);
        NewsTextList.Add(newsText);

    }

    //获取随机的新闻文字并从列表中删除
    public string GetRandEventNews()
    {
        // Removes the pick, so each news line is returned once; the list must not be empty.
        int index = UnityEngine.Random.Range(0, NewsTextList.Count);
        string news = NewsTextList[index];
        NewsTextList.RemoveAt(index);
        return news;
    }
    #endregion

    #region 公司排序函数
    public void SortCompanyList()
    {
        CompanyAssestsList.Sort(delegate (CompanyAssests a, CompanyAssests b)
        {
            // Negated compare puts the largest assets first. List.Sort is not stable, so equal
            // assets may swap order.
            return -a.Assests.CompareTo(b.Assests);
        }
        );
    }

    public int CountCompanyRank(string m_CompanyName, float m_Assest)
    {
        // Writes m_Assest as the company's value, not only a higher one, and re-sorts before
        // measuring, so this call changes the table.
        ChangeCompanyAssest(m_CompanyName, m_Assest, false);
        int rank = 500;
        bool companyIsInList = false;
        // Result is a 0-based index; with duplicate names the last match wins, and 500 remains if
        // the name is absent.
        for (int i = 0; i < CompanyAssestsList.Count; i++)
        {
            if (CompanyAssestsList[i].CompanyName == m_CompanyName)
            {
                companyIsInList = true;
                rank = i;
            }

        }
        if (!companyIsInList)
        {
            CompanyAssests comps = new CompanyAssests();

            comps.CompanyName = m_CompanyName;
            comps.Assests = m_Assest;
            comps.Rank = 500;

            CompanyAssestsList.Add(comps);
            SortCompanyList();
            rank = CountCompanyRank(m_CompanyName, m_Assest);
        }

        return rank;
    }

    public void ChangeCompanyAssest(string m_CompanyName, float m_Assest, bool m_OnlyMax)
    {
        bool isCompanyInList = false;
        for (int i = 0; i < CompanyAssestsList.Count; i++)
        {

            if (CompanyAssestsList[i].CompanyName == m_CompanyName)
            {
                isCompanyInList = true;
                // With m_OnlyMax only a higher value replaces the stored one; without it any value
                // does. Unknown names are appended with Rank 500.
                if (m_OnlyMax)
                {
                    if (m_Assest > CompanyAssestsList[i].Assests)
                    {
                        CompanyAssests comps = CompanyAssestsList[i];
                        comps.Assests = m_Assest;
                        CompanyAssestsList[i] = comps;
                    }
                }
                else
                {
                    CompanyAssests comps = CompanyAssestsList[i];
                    comps.Assests = m_Assest;
                    CompanyAssestsList[i] = comps;
                }
            }
        }
        if (isCompanyInList)
        {
            SortCompanyList();
        }
        else
        {
            CompanyAssests comps = new CompanyAssests();

            comps.CompanyName = m_CompanyName;
            comps.Assests = m_Assest;
            comps.Rank = 500;

            CompanyAssestsList.Add(comps);
            SortCompanyList();
        }
    }
    public GameState GetCurrMainGameState()
    {
        GameState mainState = GameState.all;
        foreach (var gamestate in GameStateList)
        {
            // Returns the last level-1 entry in the stack, or all when there is none; overlays are
            // ignored.
            if (GameStateClass[(int)gamestate] == 1)
            {
                mainState = gamestate;
            }
        }
        return mainState;
    }
    #endregion

    public string GetStringVersion()
    {
        string str;
        // GameVersion packs the parts as major × 10000 + minor × 100 + patch, so 10002 gives
        // 1.0.2.
        int major = Mathf.FloorToInt(GameVersion / 10000f);
        int minor = Mathf.FloorToInt((GameVersion % 10000) / 100f);
        int patch = Mathf.FloorToInt((GameVersion % 100));
        str = major + "." + minor + "." + patch;
        return str;
    }
    /// <summary>
    /// Order must match GameStateClass, which is indexed by the enum value.
    /// </summary>
    public enum GameState
    {
        all,//默认
        Loading,//loading界面，无需关闭
        Start,//第一界面，无需关闭
        CompanyName,//公司命名
        GameType,//项目类型
        Park,
        Employee,//员工界面/已保存
        Boss,//boss界面/已保存保存
        Question,//任务界面
        Report,//年报界面
        Gameover,//游戏结束后续结算界面
        Grow,//初创界面
        Box,//收集箱
        Record,//记录总览
        Panel,//点击关闭界面
        LvOne,//常驻总览界面
        LvTwo,//常驻详细界面
        OverUI,//查看游戏结束总览
    }

}
