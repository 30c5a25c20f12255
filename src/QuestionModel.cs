/*
 * Holds the run-time numbers of a game-studio simulation and the bank of random events that change
 * them. Event rows are loaded from a comma-separated resource into questionBank. getQuestionData
 * filters them against the current stage, week, numbers, profit and earlier events, then picks one
 * at random by weight. A chosen answer's nine-value result goes through changeAllData into the
 * static currentData array. Player and bug changes are split across publishing platforms in
 * CurrPlatList. Answers can also name a method that callback runs through Unity's Invoke, after
 * caching its string and number arguments in the tempCB fields.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Random = UnityEngine.Random;

/// <summary>
/// Works as a scene singleton: Awake stores the component in instance, and the numbers array and
/// stage are static. Every copy of the component therefore shares one set of project values.
/// </summary>
public class QuestionModel : MonoBehaviour
{
    //游戏类型分类
    public enum GameType
    {
        /// <summary>
        /// These names are matched against text by Enum.Parse, in SetGameType and in the event
        /// file's second column. A spelling change breaks loading. In isQuestionHit, common marks
        /// an event that fits every game type.
        /// </summary>
        common,
        Brains,
        MOBA,
        Card,
        RPG,
        Action,
        SIM,
        SLG,
        Chess,
        Rest,
        Inde
    }

    //判断阶段限制
    public enum Stage
    {
        /// <summary>
        /// In isQuestionHit, all matches any stage and Game matches either Develop or Opera. Every
        /// other value must equal gameStage exactly. setStage and the event file parse these names
        /// from text.
        /// </summary>
        all,
        Idle,
        Game,
        Develop,
        Opera,
    }

    //判断事件类型
    public enum EventType
    {
        /// <summary>
        /// Pending events are cleared by this value in ClearPendingQuestionsList. The event file's
        /// third column is parsed into it by name.
        /// </summary>
        WorldEvent,
        Question,
        GameEvent,
    }

    //强调方
    public enum Emphasis
    {
        Ave,
        Opera,
        Design,
        Program,
        Draw,
    }

    //结算提示用的数值序号（对应currentData）
    public enum statusType
    {
        DAU = 0,
        Loophole = 2,
        MoraleSkill = 3,
        Active = 4,
        Fans = 5,
        MoraleViolence = 6,
    }

    //数值序号
    public enum projectData
    {
        /// <summary>
        /// The numeric values 0 to 8 are the positions in currentData and in each nine-value result
        /// array. ClearProjectData casts Morale to get index 3.
        /// </summary>
        DAU,
        Income,
        Bug,
        Morale,
        balance,
        ranking,
        capa,
        Schedule,
        cost,
    }

    //游戏类
    public static QuestionModel instance;
    //游戏类型
    public GameType gameType;
    /// <summary>
    /// 关键数据
    /// </summary>
    public string gameName;                 //当前游戏名称
    public string companyName;              //当前公司名称
    public float PersonCost;                //人员花费
    public float CompanyCost;               //公司花费
    public float SelfBug;                   //本平台Bug，后面扣除其他平台的Bug值
    /// <summary>
    /// 游戏规模
    /// </summary>
    public enum GameScale
    {
        /// <summary>
        /// The integer value of a scale is used directly as the index into GameScaleData. The enum
        /// order and that array's order must stay the same.
        /// </summary>
        lv1,
        lv2,
        lv3,
        lv4,
        lv5,
    }
    /// <summary>
    /// Multipliers applied in changeAllData when forPara is set. ParaG scales gains and ParaB
    /// scales losses for DAU and income, and ParaScd scales schedule progress.
    /// </summary>
    public struct GameScaleSt
    {
        public GameScale level;         //规模等级
        public string Name;             //规模名称
        public float ParaB;             //Bad结果倍率
        public float ParaG;             //Good结果倍率
        public float ParaScd;           //进度耗时倍率
    }
    /// <summary>
    /// Example: at lv3, a schedule step of 5 becomes 5 * 0.9 = 4.5 before the other factors. A DAU
    /// loss of -100 is multiplied by 2.0, and a DAU gain of 100 by 1.7.
    /// </summary>
    public GameScaleSt[] GameScaleData = new GameScaleSt[] {
        new GameScaleSt()
        {
            level = GameScale.lv1,
            Name = "赶工上线",
            ParaB = 0.6f,
            ParaG = 0.7f,
            ParaScd = 1.2f,
        },
        new GameScaleSt()
        {
            level = GameScale.lv2,
            Name = "认真开发",
            ParaB = 1.0f,
            ParaG = 1.0f,
            ParaScd = 1.1f,
        },
        new GameScaleSt()
        {
            level = GameScale.lv3,
            Name = "细心打磨",
            ParaB = 2.0f,
            ParaG = 1.7f,
            ParaScd = 0.9f,
        },
        new GameScaleSt()
        {
            level = GameScale.lv4,
            Name = "一流大作",
            ParaB = 5.0f,
            ParaG = 4.3f,
            ParaScd = 0.8f,
        },
        new GameScaleSt()
        {
            level = GameScale.lv5,
            Name = "史诗巨制",
            ParaB = 7.0f,
            ParaG = 6.5f,
            ParaScd = 0.7f,
        },
};
    /// <summary>
    /// Cast to int to index GameScaleData. Any value outside lv1..lv5 would index past the array.
    /// </summary>
    public GameScale gameScale;             //游戏项目规模
    public float GameStartAsses;            //项目开始的公司评估
    public float GameProfit;                //项目目前利润
    public float LongProfit;                //游戏运营时的盈利计算
    public float GameWeek;                  //游戏项目时间
    /// <summary>
    /// Static, so it is shared by every caller. It decides which parts of a result changeAllData
    /// applies and which events isQuestionHit accepts.
    /// </summary>
    public static Stage gameStage;          //当前阶段
    /// <summary>
    /// 数值相关,数值顺序如下
    ///  0：活跃人数（DAU）
    ///  1：公司财务（Income）
    ///  2：Bug数（Bug）
    ///  3：士气
    ///  4：数值平衡度（balance）
    ///  5：玩家排名热度（ranking）
    ///  6：当前研发能力（capa）
    ///  7：进度 0~100
    ///  8：花费
    /// </summary>
    public static int dataCount = 9;
    /// <summary>
    /// Static array of the nine project values, in the order listed above. changeAllData clamps
    /// each value after every change, and isQuestionHit compares events' limitData against it.
    /// </summary>
    public static float[] currentData = new float[dataCount];
    public static int GameMaxYear = 2;
    /// <summary>
    /// GameMaxYear weeks per year gives 2 * 52 = 104. This matches the length of dauEveryWeek.
    /// </summary>
    public static int gameDura = GameMaxYear * 52;
    public float dauMax;                    //最大DAU
    public float rankMax;                   //最大排名
    public float currRank;                  //当前排名
    public bool headhunter;                 //猎头标识，猎头用
    public float dauSum;                    //DAU总值（4*周值）
    public float incomeSum;                 //收入总值（4*周值）
    public float CapaSum;                   //能力值
    public float lastIncome;                //为了Report准备的上周财务
    public float lastDAU;                   //为了Report准备的上周DAU
    public float lastRank;                  //为了Report准备的上周排名
    public float lastBug;                   //为了Report准备的上周Bug
    /// <summary>
    /// Default grace period in weeks. countCapaByTime takes its own protectWeek argument rather
    /// than reading this field.
    /// </summary>
    public int protectWeek = 8;

    /// <summary>
    /// Filled in by changeAllData. remainNum is the share of last step's players kept, DUNNum the
    /// players gained, and ARPUNum the income gain per current player.
    /// </summary>
    public float remainNum;
    public float ARPUNum;
    public float DUNNum;


    /// <summary>
    /// 公式相关
    /// </summary>
    private float moraleStand = 60;
    /// <summary>
    /// Per-type baselines. initProjectData resets them to these defaults and then overrides them
    /// for some game types. report, CalcIndeData and dataSafeCount scale their numbers from them.
    /// </summary>
    public float DNUStand = 1500;
    public float ARPUStand = 0.15f;
    public float SchedulePara = 1;  //不同类型游戏的进度倍率(MOBA为0.8)
    public float DAUPara = 1;       //不同类型游戏的DAU倍率(MOBA为0.45)
    public float IncomePara = 1;    //不同类型游戏收入倍率(MOBA为1.2)

    //本结构对应游戏库的顺序，以及Excel的顺序
    public struct QuestionSt
    {
        /// <summary>
        /// Unique event id taken from the first column. PendingQuestionsList, GetQuestionByIndex
        /// and the trigger lists all refer to events by this value.
        /// </summary>
        public int index;
        public GameType gameType;
        public EventType eventType;                          //事件类型
        //出题信息
        public float weight;                                //出题权重
        /// <summary>
        /// Read by changeWeight. capaUp, capaDown, hunter and AddByWeek change the weight, and the
        /// text "null" leaves it untouched.
        /// </summary>
        public string weightFunc;                           //权重变化方法
        public float weightFuncPara;                        //方法参数
        public string Plat;                                 //平台
        public float weekMin;                               //最早时间
        /// <summary>
        /// A value of -1 means no upper bound. Only weekMin is then checked against the current
        /// week.
        /// </summary>
        public float weekMax;                               //最晚时间
        /// <summary>
        /// Compared with gameStage in isQuestionHit, where all and Game have the wider meanings
        /// given at the Stage enum.
        /// </summary>
        public Stage stageLimit;                            //阶段限定
        public float addWeek;                               //额外出事件周数
        public float profitMin;                             //最小利润
        /// <summary>
        /// As with weekMax, -1 removes the upper bound, so only GameProfit &gt;= profitMin is
        /// required.
        /// </summary>
        public float profitMax;                             //最大利润
                                                            /// <summary>
                                                            ///  0：活跃人数（DAU）
                                                            ///  1：公司财务（Income）
                                                            ///  2：Bug数（Bug）
                                                            ///  3：士气
                                                            ///  4：数值平衡度（balance）
                                                            ///  5：玩家排名热度（ranking）
                                                            ///  6：当前研发能力（capa）
                                                            ///  7：进度 0~100
                                                            ///  8：花费
                                                            /// </summary>
        public float[,] limitData;                          //数值限制
        /// <summary>
        /// Each entry pairs an event id with a week window. Every pre entry must have happened, no
        /// repel entry may have happened, and at least one paraPre entry must have happened.
        /// isTiggerInTiggerList judges each one.
        /// </summary>
        public List<tiggerType> preQuestions;               //进出问题限定
        public List<tiggerType> repelQuestions;             //反向限定
        public List<tiggerType> paraPreQuestions;           //并列进出限定
        /// <summary>
        /// When true, changeAllData scales the answer's result by capability, game type, scale and
        /// balance.
        /// </summary>
        public bool forPara;                                //是否开启参数修正
        public string question;                             //问题描述
        public string roleTitle;                            //角色职位
        public string roleName;                             //角色姓名
        public int roleImage;                               //角色立绘
        /// <summary>
        /// A placeholder company name makes isQuestionHit require that the named role is on staff.
        /// standardQuestion swaps it for the player's company name.
        /// </summary>
        public string companyName;                          //问题发生的公司
        public string leftAnswer;                           //A回答
        /// <summary>
        /// Nine values in the same order as currentData, applied as deltas when this answer is
        /// chosen.
        /// </summary>
        public float[] leftResult;                          //A结果 同顺序数据
        /// <summary>
        /// Name of a parameterless method of this class. callback runs it after caching the BC
        /// strings and numbers that follow in the tempCB fields.
        /// </summary>
        public string leftCallBack;                         //A回调函数名字
        public string leftBCstring1;
        public string leftBCstring2;
        public float leftBCNum1;
        public float leftBCNum2;
        public float leftBCNum3;
        public float leftBCNum4;
        public float leftBCNum5;
        public string rightAnswer;
        public float[] rightResult;
        public string rightCallBack;
        public string rightBCstring1;
        public string rightBCstring2;
        public float rightBCNum1;
        public float rightBCNum2;
        public float rightBCNum3;
        public float rightBCNum4;
        public float rightBCNum5;
    }
    /// <summary>
    /// Filled once per initModel call. lookupData works on copies of its entries, so weight changes
    /// do not stick here.
    /// </summary>
    private List<QuestionSt> questionBank = new List<QuestionSt>();

    /// <summary>
    /// 已经处理事件时间
    /// </summary>
    [Serializable]
    public struct tiggerType
    {
        /// <summary>
        /// index is an event id, or in isGameTigger an answer slot. week is the time it was
        /// recorded or, in a condition, the window length.
        /// </summary>
        public int index;
        public float week;
    }
    /// <summary>
    /// Events recorded during the current project, with project-relative weeks from setTigger.
    /// ClearProjectData copies it into LastProjectTigger and then empties it.
    /// </summary>
    public List<tiggerType> isProjectTigger = new List<tiggerType>();
    /// <summary>
    /// A separate list copy, so clearing isProjectTigger afterwards leaves this snapshot intact.
    /// </summary>
    public List<tiggerType> LastProjectTigger = new List<tiggerType>();


    //读Question数据用
    private string questionsDataPathName = "Config/QuestionsBank";
    //回调参数缓存
    private float[] tempCBResult = new float[dataCount];
    /// <summary>
    /// Arguments cached by callback for the method it invokes. Those methods take no parameters and
    /// read these fields instead, so the values stay until the next callback.
    /// </summary>
    private string tempCBFunc;
    private string tempCBStr1;
    private string tempCBStr2;
    private float tempCBNum1;
    private float tempCBNum2;
    private float tempCBNum3;
    private float tempCBNum4;
    private float tempCBNum5;

    //报告上限
    public float DauReportMax;
    public float incomeReportMax;
    public float assessReportMax;
    public float bugReportMax;


    //GameModel
    private UIManager uiManager;                                        //UI处理
    private GameManage gameM;                                           //游戏流程处理
    private PersonModel PersonM;

    /// <summary>
    /// clearList resets it to Ave.
    /// </summary>
    public Emphasis currEmphasis;                                        //需要Question数据时的强调员工
    private int onlineWeek;                                              //游戏上线的周数
    public float CompanyAssets;                                         //公司财务
    public float CompanyAssetsMax;                                      //公司财务最佳
    public float CompanyRank;                                           //公司排名
    public float CompanyRankMax;                                        //公司排名最佳
    /// <summary>
    /// Running counter that gives each new EmploySt a sequential employIndex. It is never reduced
    /// when staff leave, so numbers are not reused.
    /// </summary>
    public int EmployIndex;
    /// <summary>
    /// World time when FinancStart ran. FinancRes measures elapsed weeks from it.
    /// </summary>
    public float financStartWeek;

    /// <summary>
    /// One slot per week of the 104-week game, zeroed by initProjectData.
    /// </summary>
    public float[] dauEveryWeek = new float[104];
    /// <summary>
    /// 公司数据结构
    /// </summary>
    public struct CompanyData
    {
        public string companyName;
        public float PersonCost;
        public float CompanyCost;
        public float Bug;
        public List<tiggerType> LastProjectTigger;
        public float CompanyAssets;
        public List<tiggerType> isGameTigger;
        public List<EmploySt> employList;
        public int EmployIndex;
    }
    //储存公司数据
    public CompanyData currCompanyData;

    /// <summary>
    /// 游戏数据结构
    /// </summary>
    public struct GameData
    {
        public string gameName;
        public GameType gameType;
        public float DAU;
        public float profit;
        public float ranking;
        public float Schedule;
        public float DNUStand;
        public float ARPUStand;
        public float SchedulePara;

        public List<tiggerType> isProjectTigger;

        public List<PlatDataSt> PlatList;
        public tacticModel.tacticSt tacticCurr;
    }
    //储存游戏数据
    public GameData currGameData;
    /// <summary>
    /// Answers recorded by AddEventToGameTigger with world time. This list lasts across projects
    /// until ClearGameData clears it.
    /// </summary>
    public List<tiggerType> isGameTigger = new List<tiggerType>();

    public List<EmploySt> employList = new List<EmploySt>();

    [Serializable]
    public struct EmploySt
    {
        /// <summary>
        /// employIndex is the hire number, and PersonIndex is the key passed to PersonModel to
        /// fetch the person's data.
        /// </summary>
        public int employIndex;
        public int PersonIndex;
    }
    /// <summary>
    /// Events drawn but not yet answered. getQuestionData never offers an event that is already
    /// here, and getQuestionDataInPend serves them in order of addition.
    /// </summary>
    public List<QuestionSt> PendingQuestionsList = new List<QuestionSt>();

    //公司财务历史
    public float[] CompanyAssHis = new float[120];
    //理财每周结果
    public float[] financResInWeek = new float[53];

    /// <summary>
    /// Runs before any Start, so other components can read instance from their own Start onward.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Finds the managers by GameObject name. Renaming those scene objects makes these lookups
    /// fail.
    /// </summary>
    private void Start()
    {
        uiManager = GameObject.Find("uiManager").GetComponent<UIManager>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        PersonM = GetComponent<PersonModel>();
    }

    //人事Tigger
    //雇佣
    public void addEmploy()
    {
        // Callback for a hiring answer. The person is looked up by the name in tempCBStr1, and the
        // counter is bumped before use, so the first hire gets number 1.
        EmploySt newEmploy = new EmploySt();
        newEmploy.PersonIndex = PersonM.GetIndexByName(tempCBStr1);
        Debug.Log("新入职员工：" + tempCBStr1);
        EmployIndex++;
        newEmploy.employIndex = EmployIndex;
        employList.Add(newEmploy);
        Debug.Log("员工数量：" + employList.Count);
    }
    //裁员
    public void RemoveEmploy()
    {
        // Callback form: drops every staff entry whose person matches the name in tempCBStr1. It
        // changes no numbers, unlike the overload below.
        string name = tempCBStr1;
        int personIndex = PersonM.GetIndexByName(name);
        employList.RemoveAll((employ) => { if (employ.PersonIndex == personIndex) { return true; } return false; });
    }
    //裁员
    public void RemoveEmploy(EmploySt m_Employ)
    {
        // Firing from the staff screen lowers company morale by 5. It also subtracts the person's
        // Data[3], used here as salary, from the weekly cost.
        PersonModel.PersonSt person = PersonModel.instance.GetPersonByIndex(m_Employ.PersonIndex);
        changeOneData("self", -5, 3, false);
        changeOneData("self", -person.Data[3], 8, false);
        employList.Remove(m_Employ);
    }
    //加薪
    public void RaiseEmploy(EmploySt m_Employ)
    {
        // A raise adds 3000 to the person's Data[3] and 20 to their morale, capped at MoraleMax.
        // Company morale goes up by 5 and the cost by 3000, and the changed person is written back
        // through ChangePersonData.
        PersonModel.PersonSt person = PersonModel.instance.GetPersonByIndex(m_Employ.PersonIndex);
        person.Data[3] += 3000;
        person.Data[1] += 20;
        person.Data[1] = person.Data[1] <= PersonModel.instance.MoraleMax
            ? person.Data[1]
            : PersonModel.instance.MoraleMax;
        // The favour gain shrinks as pay rises. At a new Data[3] of 12000 it is 8 - 4 = 4, and at
        // 24000 or more it is floored to 0.
        float favorGain = 8 - (person.Data[3] / 3000);
        favorGain = favorGain > 0 ? favorGain : 0;
        person.Data[2] += favorGain;
        changeOneData("self", 5, 3, false);
        changeOneData("self", 3000, 8, false);
        PersonModel.instance.ChangePersonData(person);
    }
    //修改所有员工士气
    public void ChangeEmployMorale(float m_Morale)
    {
        // A company morale change is passed to each employee at one fifth, rounded down. 12 gives
        // 2, 4 gives 0 (nothing happens), and -3 gives -1. Each person is clamped to 0..100.
        float moraleChange = Mathf.FloorToInt(m_Morale / 5);
        if (moraleChange != 0)
        {
            for (int i = 0; i < employList.Count; i++)
            {
                PersonModel.PersonSt person = PersonModel.instance.GetPersonByIndex(employList[i].PersonIndex);
                person.Data[1] += moraleChange;
                person.Data[1] = person.Data[1] > 100 ? 100 : person.Data[1];
                person.Data[1] = person.Data[1] < 0 ? 0 : person.Data[1];
                PersonModel.instance.ChangePersonData(person);
            }
        }
    }
    //获取游戏类型对应名称
    public string GetGameTypeText(GameType m_GameType)
    {
        // Maps each GameType to its display text. Unknown values fall back to the same text as
        // common.
        string gameTypeText;
        switch (m_GameType)
        {
            case GameType.common:
                gameTypeText = "其他游戏";
                break;
            case GameType.Brains:
                gameTypeText = "智力游戏";
                break;
            case GameType.MOBA:
                gameTypeText = "竞技游戏";
                break;
            case GameType.Card:
                gameTypeText = "卡牌游戏";
                break;
            case GameType.RPG:
                gameTypeText = "角色扮演";
                break;
            case GameType.Action:
                gameTypeText = "动作游戏";
                break;
            case GameType.SIM:
                gameTypeText = "模拟经营";
                break;
            case GameType.SLG:
                gameTypeText = "策略游戏";
                break;
            case GameType.Chess:
                gameTypeText = "棋牌游戏";
                break;
            case GameType.Rest:
                gameTypeText = "休闲游戏";
                break;
            case GameType.Inde:
                gameTypeText = "独立游戏";
                break;
            default:
                gameTypeText = "其他游戏";
                break;
        }
        return gameTypeText;
    }
    //HR初始化
    public void addInitHR()
    {
        // Adds one fixed starting employee by name. It uses the same counter as addEmploy, so it
        // should run before other hires for that person to get number 1.
        EmploySt newEmploy = new EmploySt();
        newEmploy.PersonIndex = PersonM.GetIndexByName("苏新月");
        EmployIndex++;
        newEmploy.employIndex = EmployIndex;
        Debug.Log("新入职员工：No." + newEmploy.employIndex + " 苏新月");
        employList.Add(newEmploy);
        Debug.Log("员工数量：" + employList.Count);
    }

    [System.Serializable]
    //游戏历史记录结构
    public struct GameHisSt
    {
        public string GameName;
        public GameType gameType;
        public float yearStart;
        public float monthStart;
        public float yearEnd;
        public float monthEnd;
        public float Rank;
        public float PlayerSum;
        public float Profit;
    }
    public List<GameHisSt> GameHisList = new List<GameHisSt>();               //游戏记录列表
    //新增游戏记录
    public void AddGameHis(string m_GameName, GameType m_GameType, float m_yearS, float m_monthS, float m_yearE, float m_monthE, float m_PlayerSum, float m_Rank, float m_Profit)
    {
        // Appends one finished-project record. Nothing here sorts or deduplicates it;
        // GetTopThreeGame and GetTopGame sort the list when they read it.
        GameHisSt gameHis = new GameHisSt();
        gameHis.GameName = m_GameName;
        gameHis.gameType = m_GameType;
        gameHis.yearStart = m_yearS;
        gameHis.monthStart = m_monthS;
        gameHis.yearEnd = m_yearE;
        gameHis.monthEnd = m_monthE;
        gameHis.PlayerSum = m_PlayerSum;
        gameHis.Rank = m_Rank;
        gameHis.Profit = m_Profit;
        GameHisList.Add(gameHis);
    }
    /// <summary>
    /// 获取利润前三的游戏结果
    /// </summary>
    /// <returns></returns>
    public List<GameHisSt> GetTopThreeGame()
    {
        // Always returns exactly three entries, highest profit first. Missing places are filled
        // with an empty record whose Rank is -1, which callers can test for.
        List<GameHisSt> topGames = new List<GameHisSt>();
        // Sorts GameHisList itself, not a copy, so its order stays by descending profit after this
        // call.
        GameHisList.Sort((a, b) => -a.Profit.CompareTo(b.Profit));
        if (GameHisList.Count >= 1)
        {
            topGames.Add(GameHisList[0]);
        }
        else
        {
            GameHisSt emptyGame = new GameHisSt();
            emptyGame.Rank = -1;
            topGames.Add(emptyGame);
        }
        if (GameHisList.Count >= 2)
        {
            topGames.Add(GameHisList[1]);
        }
        else
        {
            GameHisSt emptyGame = new GameHisSt();
            emptyGame.Rank = -1;
            topGames.Add(emptyGame);
        }
        if (GameHisList.Count >= 3)
        {
            topGames.Add(GameHisList[2]);
        }
        else
        {
            GameHisSt emptyGame = new GameHisSt();
            emptyGame.Rank = -1;
            topGames.Add(emptyGame);
        }
        return topGames;
    }
    //获取利润最高的游戏记录
    public GameHisSt GetTopGame()
    {
        // With no history the result is an empty record with Rank -1 and a null GameName.
        // standardQuestion uses that name for %TopGameName.
        GameHisSt topGame = new GameHisSt();
        GameHisList.Sort((a, b) => -a.Profit.CompareTo(b.Profit));
        if (GameHisList.Count > 0)
        {
            topGame = GameHisList[0];
        }
        else
        {
            topGame.Rank = -1;
        }
        return topGame;
    }

    //返回回调
    public void callback(string funcName, float[] result, string string1, string string2, float num1, float num2, float num3, float num4, float num5)
    {
        // Dispatches an answer's callback by name. All arguments are stored first because the
        // target methods have no parameters and read the tempCB fields.
        Debug.Log("CallBack:" + funcName);
        tempCBFunc = funcName;
        tempCBResult = result;
        tempCBStr1 = string1;
        tempCBStr2 = string2;
        tempCBNum1 = num1;
        tempCBNum2 = num2;
        tempCBNum3 = num3;
        tempCBNum4 = num4;
        tempCBNum5 = num5;
        // Unity's Invoke finds the method by name on this component. The name must match a
        // parameterless method here exactly, or Unity reports it and nothing runs.
        Invoke(funcName, 0);
    }

    /// <summary>
    /// gameManage
    /// </summary>
    public int getQuestionCount()
    {
        return questionBank.Count;
    }

    public int getTiggerCount()
    {
        return isProjectTigger.Count;
    }

    /// <summary>
    /// A null or empty name keeps the current name. The default name is set only if no name has
    /// been stored yet.
    /// </summary>
    public void SetCompanyName(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            companyName = name;
        }
        else if (string.IsNullOrEmpty(companyName))
        {
            companyName = "某游戏公司";
        }
    }
    public void SetGameName(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            gameName = name;
        }
        else if (string.IsNullOrEmpty(gameName))
        {
            gameName = "某游戏";
        }
    }
    public void SetGameType(string typeName)
    {
        // Enum.Parse is case-sensitive and throws on a name that is not a GameType member.
        gameType = (GameType)System.Enum.Parse(typeof(GameType), typeName);
    }
    //将事件加入事件计时表
    public void AddEventToGameTigger(int EventIndex, int AnsS)
    {
        // Each event gets two answer slots, index * 2 + answer - 1. Event 7 with answer 1 maps to
        // 14 and with answer 2 to 15.
        int ansIndex = EventIndex * 2 + AnsS - 1;
        bool isHaveEvent = false;
        for (int i = 0; i < isGameTigger.Count; i++)
        {
            if (isGameTigger[i].index == ansIndex)
            {
                tiggerType thisTigger = isGameTigger[i];
                // An answer seen before only has its time moved to now. The list therefore holds
                // at most one entry per slot.
                thisTigger.week = GameManage.instance.GetWorldTime();
                isGameTigger[i] = thisTigger;
                isHaveEvent = true;
                break;
            }
        }
        if (!isHaveEvent)
        {
            tiggerType newTigger;
            newTigger = new tiggerType();
            newTigger.index = ansIndex;
            newTigger.week = GameManage.instance.GetWorldTime();
            isGameTigger.Add(newTigger);
        }
    }
    //游戏平台信息
    public List<PlatDataSt> CurrPlatList = new List<PlatDataSt>();
    /// <summary>
    /// Holds the previous snapshot of each platform. ChangePlatData and the report getters compare
    /// it with CurrPlatList.
    /// </summary>
    public List<PlatDataSt> LastPlatList = new List<PlatDataSt>();
    [Serializable]
    public struct PlatDataSt
    {
        /// <summary>
        /// Per-platform state. Player and Bug are the platform's share of the totals in
        /// currentData[0] and currentData[2], and Level is kept between 0 and 2 by AddPlatLevel and
        /// DecPlatLevel.
        /// </summary>
        public string PlatName;
        public bool isOnPlat;           //是否上线
        public int Level;
        public float Bills;             //账单收益
        public float Income;            //游戏总收益
        public float Player;              //游戏玩家数
        public float Bug;               //Bug数量
        public float Morale;            //士气影响
        public float Division;          //收入分成
        public bool isSolveBug;        //是否以处理Bug
        public bool isAdvert;          //是否添加广告
    }
    //添加发行平台
    public void AddPlat(string m_PlatName, int m_Level, float m_divi)
    {
        // A platform name already in CurrPlatList is ignored. A new one starts live with zero
        // figures and the given revenue share.
        bool isHavePlat = false;
        foreach (PlatDataSt item in CurrPlatList)
        {
            if (item.PlatName == m_PlatName)
            {
                isHavePlat = true;
            }
        }
        if (!isHavePlat)
        {
            PlatDataSt newPlat = new PlatDataSt();
            newPlat.PlatName = m_PlatName;
            newPlat.isOnPlat = true;
            newPlat.Level = m_Level;
            newPlat.Bills = 0;
            newPlat.Income = 0;
            newPlat.Player = 0;
            newPlat.Bug = 0;
            newPlat.Morale = 0;
            newPlat.Division = m_divi;
            newPlat.isSolveBug = false;
            newPlat.isAdvert = false;
            // Being a struct, the entry goes into each list as its own value. Later edits to one
            // list do not show in the other.
            CurrPlatList.Add(newPlat);
            LastPlatList.Add(newPlat);
        }
    }
    /// <summary>
    /// 从 当前平台数据 里面获取指定平台数据
    /// </summary>
    /// <param name="m_PlatName"></param>
    /// <returns></returns>
    public PlatDataSt GetCurrPlatData(string m_PlatName)
    {
        // List.Find returns a default struct when nothing matches: null name and zero figures.
        // Callers cannot tell that apart from a real empty entry.
        return CurrPlatList.Find((a) =>
        {
            if (a.PlatName == m_PlatName)
            {
                return true;
            }
            return false;
        });
    }
    /// <summary>
    /// 从 之前平台数据 里面获取指定平台数据
    /// </summary>
    /// <param name="m_PlatName"></param>
    /// <returns></returns>
    public PlatDataSt GetLastPlatData(string m_PlatName)
    {
        // Same lookup as GetCurrPlatData, but against the previous snapshot in LastPlatList.
        return LastPlatList.Find((a) => a.PlatName == m_PlatName);
    }

    [Serializable]
    public struct SelfSaveData
    {
        public float PersonCost;
        public float Reward;
        public float Player;
        public float Income;
        public float Bug;
        public float Morale;
        public bool isSolveBug; //是否以处理Bug
        public bool isReward;
    }
    public SelfSaveData LastSelfData; //自研数据暂存
    ///获取本次自研数据
    public SelfSaveData GetCurrSelfData()
    {
        SelfSaveData selfSaveData = new SelfSaveData();
        // Builds this week's figures for the company's own channel. Cost is 1.5 times
        // currentData[8], players and bugs are what platforms do not hold, and income is computed
        // from those players.
        selfSaveData.PersonCost = currentData[8] * 1.5f;
        selfSaveData.Reward = 0f;
        selfSaveData.Player = GetSelfPlayer();
        selfSaveData.Income = GetSelfIncome(selfSaveData.Player);
        selfSaveData.Bug = GetSelfBug();
        selfSaveData.Morale = 0f;
        selfSaveData.isSolveBug = false;
        selfSaveData.isReward = false;
        return selfSaveData;
    }
    /// <summary>
    /// 获取上周自研数据
    /// </summary>
    /// <returns></returns>
    public SelfSaveData GetLastSelfData()
    {
        // Returns the stored copy in LastSelfData. Nothing in this class assigns it, so callers
        // must fill it before reading.
        return LastSelfData;
    }
    /// <summary>
    /// 转换平台名称
    /// </summary>
    /// <param name="m_PlatName"></param>
    public string GetPlatName(string m_PlatName)
    {
        string name;
        // Turns a platform key into display text. The key self shows the company name, and unknown
        // keys are shown unchanged.
        switch (m_PlatName)
        {
            case "hardcore":
                name = "哈扣平台";
                break;
            case "tenge":
                name = "腾鹅平台";
                break;
            case "10s":
                name = "10s平台";
                break;
            case "2333":
                name = "2333平台";
                break;
            case "HY":
                name = "好游快爆";
                break;
            case "self":
                name = companyName;
                break;
            default:
                name = m_PlatName;
                break;
        }
        return name;
    }
    /// <summary>
    /// 获取之前的数据
    /// </summary>
    /// <param name="m_PlatName"></param>
    /// <returns></returns>
    public float GetLastPlatData(string m_PlatName, string m_Path)
    {
        // Reads one field of a platform's previous snapshot by name. An unknown field gives -1,
        // and an unknown platform gives 0 because Find returns a default struct.
        PlatDataSt platData = LastPlatList.Find((a) =>
        {
            if (a.PlatName == m_PlatName)
            {
                return true;
            }
            return false;
        });
        switch (m_Path)
        {
            case "Bills":
                return platData.Bills;
            case "Income":
                return platData.Income;
            case "Player":
                return platData.Player;
            case "Bug":
                return platData.Bug;

            default:
                return -1;
        }
    }
    public float GetLastSelfData(string m_Path)
    {
        // Reads one stored field of LastSelfData by name; any other name gives -1.
        switch (m_Path)
        {
            case "PersonCost":
                return LastSelfData.PersonCost;
            case "Player":
                return LastSelfData.Player;
            case "Income":
                return LastSelfData.Income;
            case "Reward":
                return LastSelfData.Reward;
            case "Bug":
                return LastSelfData.Bug;
            default:
                return -1;
        }
    }

    /// <summary>
    /// 修改游戏平台数据
    /// </summary>
    /// <param name="m_PlatName"></param>

    public void SetPlatLevel(string m_PlatName, int m_Level)
    {
        // Rewrites every entry with this name, because the struct must be copied out, changed and
        // stored back into the list.
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == m_PlatName)
            {
                PlatDataSt tempPlat = CurrPlatList[i];
                tempPlat.Level = m_Level;
                CurrPlatList[i] = tempPlat;
            }
        }
    }

    /// <summary>
    /// Takes an int even though Morale is a float, so fractional morale cannot be set through this
    /// method.
    /// </summary>
    public void SetPlatMorale(string m_PlatName, int m_Morale)
    {
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == m_PlatName)
            {
                PlatDataSt tempPlat = CurrPlatList[i];
                tempPlat.Morale = m_Morale;
                CurrPlatList[i] = tempPlat;
            }
        }
    }

    public void SetPlatDivision(string m_PlatName, int m_Division)
    {
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == m_PlatName)
            {
                PlatDataSt tempPlat = CurrPlatList[i];
                tempPlat.Division = m_Division;
                CurrPlatList[i] = tempPlat;
            }
        }
    }

    //修改平台数据，并把变化计入总数值
    public void ChangePlatData(string m_PlatName, PlatDataSt m_CurrData, PlatDataSt m_SaveData)
    {
        // The previous snapshot takes the new data directly. The totals below are then changed by
        // the difference from m_SaveData, not from the snapshot.
        for (int i = 0; i < LastPlatList.Count; i++)
        {
            if (LastPlatList[i].PlatName == m_PlatName)
            {
                LastPlatList[i] = m_CurrData;
            }
        }
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == m_PlatName)
            {
                // Only the change in players and bug since m_SaveData is added to the totals.
                // Income and morale are added in full. The entry takes the new data afterwards,
                // so the change is not added to it twice.
                changeOneData(m_PlatName, m_CurrData.Player - m_SaveData.Player, 0, false);
                changeOneData(m_PlatName, m_CurrData.Bug - m_SaveData.Bug, 2, false);
                changeOneData(m_PlatName, m_CurrData.Income, 1, false);
                changeOneData(m_PlatName, m_CurrData.Morale, 3, false);
                CurrPlatList[i] = m_CurrData;
            }
        }
    }

    //自研数据 = 总数据 - 发行平台数据
    public float GetSelfBug()
    {
        // The own channel's bugs are the total minus every platform's share, floored at 0.
        float bug = currentData[2];//自研的Bug = 总Bug
        foreach (PlatDataSt item in CurrPlatList)//分别计算发行平台，减去发行平台Bug
        {
            bug -= item.Bug;
        }
        bug = bug > 0 ? bug : 0;
        return bug;
    }
    public float GetSelfPlayer()
    {
        // The own channel's players are the total DAU minus every platform's players, floored at
        // 0.
        float player = currentData[0];//自研的人数 = 总人数
        foreach (PlatDataSt item in CurrPlatList)//分别计算发行平台，减去发行平台人数
        {
            player -= item.Player;
        }
        player = player > 0 ? player : 0;
        return player;
    }
    public float GetSelfIncome(float m_Player)
    {
        // The balance value is turned into a factor held between 80 and 120. At balance 0 it is
        // 100 and income keeps 1 - 0.4 = 0.6. At balance -30 it is 120 and income keeps 0.52.
        float repute = 100 - currentData[4];
        repute = repute > 120 ? 120 : repute;
        repute = repute < 80 ? 80 : repute;
        // Example: 10000 players, ARPU 0.15, balance 0 and a reportUnit of 1 give 10000 * 0.15 * 3
        // * 0.6 * 0.6 = 540.
        return m_Player * ARPUStand * GameManage.instance.reportUnit * 3 * 0.6f * (1 - (0.4f * ((repute) / 100)));
    }

    //游戏平台增改 平台 Bug +-
    public float AddBug(string m_PlatName, float m_Bug)
    {
        // Splits a bug change and returns the amount that the caller adds to the total. The key
        // self returns it unchanged, ave spreads it over live platforms, and any other key goes to
        // that live platform only.
        float reportBug = 0;
        if (m_PlatName == "self")//自研直接加Bug
        {
            reportBug = m_Bug;
            return reportBug;
        }
        // With no live platform, the whole amount counts toward the total as if it were self.
        if (m_PlatName == "ave")//在线平台均分Bug
        {
            //获得平台数
            int plats = 0;
            foreach (PlatDataSt item in CurrPlatList)
            {
                if (item.isOnPlat)
                {
                    plats++;
                }
            }
            if (plats == 0)//如果没有发行平台，直接加Bug
            {
                reportBug = m_Bug;
                return reportBug;
            }
            float resultNum = 0;
            // Example: -30 bugs over three live platforms holding 5, 20 and 40 gives -10 each. The
            // first platform drops to 0 and reports -5, so the total returned is -5 - 10 - 10 =
            // -25.
            float aveData = m_Bug / plats;
            for (int i = 0; i < CurrPlatList.Count; i++)//分别计算发行平台，根据平均值增加或减少Bug
            {
                if (CurrPlatList[i].isOnPlat)
                {
                    //计算Bug
                    PlatDataSt plat = CurrPlatList[i];
                    //如果平均之后加值不为负数，计算平均后增加；如果小于0，根据Bug上限
                    if (plat.Bug + aveData > 0)
                    {
                        resultNum += aveData;
                        plat.Bug += aveData;
                    }
                    else
                    {
                        resultNum = resultNum - plat.Bug;
                        plat.Bug = 0;
                    }
                    CurrPlatList[i] = plat;
                }
            }
            reportBug = resultNum;
            return reportBug;
        }
        // Any other name applies the whole amount to that live platform and returns right away.
        for (int i = 0; i < CurrPlatList.Count; i++)//增加运营平台 Bug 数值
        {
            // A loss larger than the platform holds empties it and reports only what it had. An
            // unknown or offline name changes nothing and returns 0.
            if (CurrPlatList[i].isOnPlat && CurrPlatList[i].PlatName == m_PlatName)
            {
                PlatDataSt plat = CurrPlatList[i];
                if (plat.Bug + m_Bug > 0)
                {
                    reportBug = m_Bug;
                    plat.Bug += m_Bug;
                }
                else
                {
                    reportBug = -plat.Bug;
                    plat.Bug = 0;
                }
                CurrPlatList[i] = plat;
                return reportBug;
            }
        }
        return reportBug;
    }

    //游戏平台增改 平台 Player +-
    public float AddPlayer(string m_PlatName, float m_Player)
    {
        // Same rules as AddBug, applied to player counts. The return value is what changeAllData
        // adds to currentData[0].
        float reportPlayer = 0;
        if (m_PlatName == "self")//自研直接加Play
        {
            reportPlayer = m_Player;
            return reportPlayer;
        }
        if (m_PlatName == "ave")//在线平台均分Play
        {
            //获得平台数
            int plats = 0;
            foreach (PlatDataSt item in CurrPlatList)
            {
                if (item.isOnPlat)
                {
                    plats++;
                }
            }
            if (plats == 0)//如果没有发行平台，直接加Play
            {
                reportPlayer = m_Player;
                return reportPlayer;
            }
            float resultNum = 0;
            float aveData = m_Player / plats;
            for (int i = 0; i < CurrPlatList.Count; i++)//分别计算发行平台，根据平均值增加或减少Play
            {
                if (CurrPlatList[i].isOnPlat)
                {
                    //计算Play
                    PlatDataSt plat = CurrPlatList[i];
                    //如果平均之后加值不为负数，计算平均后增加；如果小于0，根据Play上限
                    if (plat.Player + aveData > 0)
                    {
                        resultNum += aveData;
                        plat.Player += aveData;
                    }
                    else
                    {
                        resultNum = resultNum - plat.Player;
                        plat.Player = 0;
                    }
                    CurrPlatList[i] = plat;
                }
            }
            reportPlayer = resultNum;
            return reportPlayer;
        }
        // As with AddBug, only the named live platform changes.
        for (int i = 0; i < CurrPlatList.Count; i++)//增加运营平台 Play 数值
        {
            if (CurrPlatList[i].isOnPlat && CurrPlatList[i].PlatName == m_PlatName)
            {
                PlatDataSt plat = CurrPlatList[i];
                if (plat.Player + m_Player > 0)
                {
                    reportPlayer = m_Player;
                    plat.Player += m_Player;
                }
                else
                {
                    reportPlayer = -plat.Player;
                    plat.Player = 0;
                }
                CurrPlatList[i] = plat;
                return reportPlayer;
            }
        }
        return reportPlayer;
    }

    /// <summary>
    /// 玩家设置强调方
    /// </summary>

    public void clearList()
    {
        // Despite the name, only resets the emphasised role to Ave.
        currEmphasis = Emphasis.Ave;
    }
    public void clearPlatList()
    {
        // Keeps every platform entry but takes it offline and zeroes its figures. Division goes
        // back to 0.5 and Morale is left unchanged. The snapshot list is rebuilt as a matching
        // copy.
        LastPlatList.Clear();
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            PlatDataSt platTemp = CurrPlatList[i];
            platTemp.isOnPlat = false;
            platTemp.Level = 0;
            platTemp.Bills = 0;
            platTemp.Income = 0;
            platTemp.Player = 0;
            platTemp.Bug = 0;
            platTemp.Division = 0.5f;
            platTemp.isSolveBug = false;
            platTemp.isAdvert = false;
            CurrPlatList[i] = platTemp;
            LastPlatList.Add(platTemp);
        }
    }

    /// <summary>
    /// 初始设置数值
    /// </summary>
    public void initModel()
    {
        // Only reloads the event bank. Company and project values are set by initCompanyData and
        // initProjectData.
        initquestionBank();
    }

    public void ClearGameData()
    {
        // Resets for a whole new game. CompanyAssets is set here, but currentData[1] is not, so
        // the next changeAllData copies currentData[1] back over it.
        gameStage = Stage.Idle;
        employList.Clear();
        //游戏结束记录
        isGameTigger.Clear();
        //项目结束记录
        isProjectTigger.Clear();
        CompanyAssets = 3000000;
    }

    public void ClearProjectData()
    {
        gameStage = Stage.Idle;//员工重置为空闲

        // Ends a project. Its event records move to LastProjectTigger, pending events of type
        // Question are dropped, and players, balance, heat and schedule reset.
        LastProjectTigger = new List<tiggerType>(isProjectTigger);//储存项目结算记录到公司
        isProjectTigger.Clear();

        instance.ClearPendingQuestionsList(EventType.Question);

        currentData[0] = 0;
        currentData[4] = 0;
        currentData[5] = 1;
        currentData[7] = 0;
        // Starts from total bugs and subtracts each platform's share in the loop, leaving only the
        // own channel's bugs to carry over.
        float remainingBug = currentData[2];
        LastPlatList.Clear();
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            PlatDataSt platTemp = CurrPlatList[i];
            platTemp.isOnPlat = false;
            platTemp.Level = 0;
            platTemp.Bills = 0;
            platTemp.Income = 0;
            platTemp.Player = 0;
            remainingBug -= platTemp.Bug;
            platTemp.Bug = 0;
            platTemp.Division = 0.5f;
            platTemp.isSolveBug = false;
            platTemp.isAdvert = false;
            CurrPlatList[i] = platTemp;
            LastPlatList.Add(platTemp);
        }
        // Carried bugs are reduced by the boss capability at index 2 and floored at 0. For
        // example, 30 carried with capability 10 leaves 20.
        currentData[2] = (remainingBug - BossModel.instance.GetCapaNum()[2]) > 0 ? (remainingBug - BossModel.instance.GetCapaNum()[2]) : 0;
        SelfBug = currentData[2];
        // Adds the boss capability at index 3 to morale. Going through changeOneData re-applies
        // the clamps and refreshes the top bar.
        changeOneData("Self", BossModel.instance.GetCapaNum()[3], (int)projectData.Morale, false);
    }


    public void ClearPendingQuestionsList(EventType m_EventType)
    {
        // Removes every pending event of the given type, whatever its position in the list.
        PendingQuestionsList.RemoveAll((a) =>
        {
            if (a.eventType == m_EventType)
            {
                return true;
            }
            return false;
        });
    }

    public void initCompanyData()
    {
        //初始公司数值
        float[] bossCapa = BossModel.instance.GetCapaNum();
        // Sets cost to 30000 and finance to the boss capability at index 1. Bugs start at 35 minus
        // capability index 2, floored at 0, and morale at 50 plus capability index 3.
        instance.PersonCost = 30000;
        instance.CompanyCost = 60000;

        currentData[8] = 30000;

        currentData[1] = bossCapa[1];
        currentData[2] = (35 - bossCapa[2]) >= 0 ? (35 - bossCapa[2]) : 0;
        currentData[3] = 50 + bossCapa[3];
    }

    //初始游戏数值
    public void initProjectData()
    {
        // Resets per-project values, then sets the type multipliers. It must run after gameType
        // and gameScale are chosen, since the switch and later changes read them.
        for (int i = 0; i < dauEveryWeek.Length; i++)
        {
            dauEveryWeek[i] = 0;
        }
        headhunter = false;

        float[] bossCapa = this.GetComponent<BossModel>().GetCapaNum();

        // Heat starts at 1 plus boss capability index 0. New bugs of 20 minus capability index 2,
        // floored at 0, are added to those carried over.
        currentData[5] = 1 + bossCapa[0];
        currentData[2] += (20 - bossCapa[2]) >= 0 ? (20 - bossCapa[2]) : 0;
        currentData[7] = 0;

        GameProfit = 0;
        LongProfit = 0;
        GameWeek = 1;
        // Types with an empty case use the field defaults; the listed types set their own.
        SchedulePara = 1;
        DAUPara = 1;
        IncomePara = 1;
        DNUStand = 1500;
        ARPUStand = 0.15f;
        // Example: an RPG project makes DAU gains 0.06 times as large but income gains 7.2 times
        // as large, and progress 0.64 times as fast.
        switch (gameType)
        {
            case GameType.common:

                break;
            case GameType.Brains:

                break;
            case GameType.MOBA:
                SchedulePara = 0.8f;
                DAUPara = 0.45f;
                IncomePara = 1.2f;
                DNUStand = 675;
                ARPUStand = 0.1296f;
                break;
            case GameType.Card:

                break;
            case GameType.RPG:
                SchedulePara = 0.64f;
                DAUPara = 0.06f;
                IncomePara = 7.2f;
                DNUStand = 64.8f;
                ARPUStand = 1.8f;
                break;
            case GameType.Action:

                break;
            case GameType.SIM:
                SchedulePara = 0.8f;
                DAUPara = 0.24f;
                IncomePara = 2.04f;
                DNUStand = 259.2f;
                ARPUStand = 0.1836f;
                break;
            case GameType.SLG:

                break;
            case GameType.Chess:

                break;
            case GameType.Rest:
                SchedulePara = 1.2f;
                DAUPara = 0.69f;
                IncomePara = 0.84f;
                DNUStand = 702;
                ARPUStand = 0.0756f;
                break;
            case GameType.Inde:
                SchedulePara = 1.6f;
                DAUPara = 0.48f;
                IncomePara = 0.96f;
                DNUStand = 540;
                ARPUStand = 0.0756f;
                break;
            default:
                SchedulePara = 0.8f;
                DAUPara = 0.3f;
                IncomePara = 1.2f;
                DNUStand = 324;
                ARPUStand = 0.108f;
                break;
        }
        //报告
        lastBug = currentData[2];
        // Baselines for the first getReportData call, which compares against these last* fields.
        lastDAU = 0;
        lastIncome = currentData[1];
        lastRank = countRank(currentData[5]);
        //上限
        DauReportMax = 100000;
        // Resets the four report ceilings to their starting values for each new project.
        incomeReportMax = 2250000;
        assessReportMax = 10;
        bugReportMax = 50;

        //结算数据
        currentData[0] = 0;
        // Settlement trackers that changeAllData raises as the project runs.
        dauMax = 0;
        dauSum = 0;
        rankMax = 0;
        incomeSum = 0;
        CapaSum = 0;

    }

    //修改全部数值
    public void changeAllData(string m_PlatName, float[] m_result, bool forPara, float m_Week = 0)
    {
        // Works on a copy, so the caller's array, often an event's leftResult or rightResult, is
        // never changed by the adjustments below.
        float[] result = new float[dataCount];
        for (int i = 0; i < dataCount; i++)
        {
            result[i] = m_result[i];
        }
        float oldDAU = currentData[0];
        float oldIncome = currentData[1];
        float oldRank = currRank;
        float oldMorale = currentData[3];
        float oldBug = currentData[2];
        float oldSchedule = currentData[7];
        // Players only move while the game is live (Opera). In any other stage a DAU delta is
        // dropped.
        if (gameStage != Stage.Opera)
        {
            result[0] = 0;
        }
        // During development each elapsed week adds one schedule point. This happens before
        // scaling, so it is scaled with the rest.
        if (gameStage == Stage.Develop)
        {
            result[7] += 1 * m_Week;
        }
        // Heat decays with weeks while in development or live, at the rate from GetRankDecByWeek.
        if (gameStage == Stage.Develop || gameStage == Stage.Opera)
        {
            result[5] += GetRankDecByWeek() * m_Week;
        }
        if (forPara)
        {
            GetComponent<BossModel>().GetCapaNum();
            // Capability becomes a percentage bonus, capped at 20. For example 150 gives 10, and
            // 600 gives 40, which is cut to 20.
            float capaPara = currentData[6] / 15;
            capaPara = capaPara > 20 ? 20 : capaPara;
            // Balance of 40 gives 1.2 for balanceUp and 0.8 for balanceDown; balance -40 swaps
            // them.
            float balanceUp = 1 + currentData[4] / 2 / 100;
            float balanceDown = 1 - currentData[4] / 2 / 100;
            // Example: schedule 5 for a MOBA game (0.8) gives 4. Capability bonus 10 raises it to
            // 4.4, and scale lv2 (1.1) gives 4.84.
            result[7] = countCapaPara(result[7] * SchedulePara, capaPara, true) * GameScaleData[(int)gameScale].ParaScd;
            if (result[0] > 0)
            {
                // A DAU gain uses ParaG and balanceUp, and a loss uses ParaB and balanceDown.
                // Higher balance both grows gains and softens losses.
                result[0] = countCapaPara(result[0] * DAUPara, capaPara, true) * GameScaleData[(int)gameScale].ParaG * balanceUp;
            }
            else
            {
                result[0] = countCapaPara(result[0] * DAUPara, capaPara, true) * GameScaleData[(int)gameScale].ParaB * balanceDown;
            }
            if (result[1] > 0)
            {
                // For income the balance factors are reversed: higher balance shrinks income gains
                // and enlarges income losses.
                result[1] = countCapaPara(result[1] * IncomePara, capaPara, true) * GameScaleData[(int)gameScale].ParaG * balanceDown;
            }
            else
            {
                result[1] = countCapaPara(result[1] * IncomePara, capaPara, true) * GameScaleData[(int)gameScale].ParaB * balanceUp;
            }
            // Bugs use the opposite capability direction. Higher capability shrinks new bugs and
            // enlarges bug removal.
            result[2] = countCapaPara(result[2], capaPara, false);
            if (result[5] > 0)
            {
                // Positive heat is scaled by ParaB and negative heat by ParaG.
                result[5] = countCapaPara(result[5], capaPara, true) * GameScaleData[(int)gameScale].ParaB;
            }
            else
            {
                result[5] = countCapaPara(result[5], capaPara, true) * GameScaleData[(int)gameScale].ParaG;
            }
        }
        // Every value except DAU and bugs is added directly. Those two go through AddPlayer and
        // AddBug, so platform shares stay in step with the totals.
        for (int i = 0; i < result.Length; i++)
        {
            //DAU和Bug按平台单独计算
            if (i != 2 && i != 0)
            {
                currentData[i] += result[i];
            }
        }
        // Bugs are applied before players. Both return only the part actually absorbed, so a loss
        // larger than a platform holds is trimmed.
        currentData[2] += AddBug(m_PlatName, result[2]);
        currentData[0] += AddPlayer(m_PlatName, result[0]);
        // Clamps: DAU >= 0, finance >= -1000000, bugs >= 0, morale 0..100, balance -100..100, heat
        // >= 1, capability >= 0, schedule 0..100 and cost >= 0.
        currentData[0] = currentData[0] < 0 ? 0 : currentData[0];
        currentData[1] = currentData[1] > -1000000 ? currentData[1] : -1000000;
        currentData[2] = currentData[2] < 0 ? 0 : currentData[2];
        currentData[3] = currentData[3] > 100 ? 100 : currentData[3];
        currentData[3] = currentData[3] < 0 ? 0 : currentData[3];
        currentData[4] = currentData[4] > 100 ? 100 : currentData[4];
        currentData[4] = currentData[4] < -100 ? -100 : currentData[4];
        currentData[5] = currentData[5] < 1 ? 1 : currentData[5];
        currentData[6] = currentData[6] < 0 ? 0 : currentData[6];
        currentData[7] = currentData[7] < 0 ? 0 : currentData[7];
        currentData[7] = currentData[7] > 100 ? 100 : currentData[7];
        currentData[8] = currentData[8] < 0 ? 0 : currentData[8];
        // Rank and company assets are recomputed from the clamped values. currentData[1] is the
        // single source for CompanyAssets.
        currRank = countRank(currentData[5]);
        CompanyAssets = currentData[1];
        CompanyRank = GameManage.instance.CountCompanyRank(companyName, CompanyAssets);
        // Employees share the morale change as it was after scaling, through ChangeEmployMorale's
        // one-fifth rule.
        ChangeEmployMorale(result[3]);
        if (gameStage != Stage.Idle)
        {
            // Profit is measured from GameStartAsses, the assets noted when the project began. In
            // the Idle stage it stays as it was.
            GameProfit = CompanyAssets - GameStartAsses;
        }
        if (currentData[0] > dauMax)
        {
            dauMax = currentData[0];
        }
        // 留存：上周玩家留下的比例；DNU：本周新增的玩家。人数变化时更新
        if (currentData[0] != oldDAU)
        {
            // Example: 1000 players falling to 800 gives retention 0.8 and 0 new players. Rising
            // to 1200 gives retention 1 and 200 new players.
            remainNum = oldDAU > 0 ? (currentData[0] < oldDAU ? currentData[0] : oldDAU) / oldDAU : 0;
            DUNNum = currentData[0] > oldDAU ? currentData[0] - oldDAU : 0;
        }
        // ARPU：每个活跃玩家的收入。有收入时更新
        if (result[1] > 0 && currentData[0] > 0)
        {
            // Only positive income with a nonzero DAU updates ARPU, which avoids dividing by zero
            // players.
            ARPUNum = result[1] / currentData[0];
        }
        if (currentData[5] > rankMax)
        {
            rankMax = currentData[5];
        }
        if (CompanyAssetsMax < CompanyAssets)
        {
            CompanyRankMax = CompanyRank;
            CompanyAssetsMax = CompanyAssets;
        }
        // Only gains are summed, each counted four times. Losses leave the totals unchanged.
        dauSum += result[0] > 0 ? result[0] * 4 : 0;
        incomeSum += result[1] > 0 ? result[1] * 4 : 0;
        CapaSum = currentData[6];
        // Passes the before and after values of the six top-bar numbers so the UI can show the
        // change.
        uiManager.showTopData(oldDAU, oldIncome, oldRank, oldMorale, oldBug, oldSchedule, currentData[0], currentData[1], currRank, currentData[3], currentData[2], currentData[7]);
        // Finance at the -1000000 floor ends the game. The check on an open message keeps repeated
        // changes from stacking dialogs.
        if (currentData[1] <= -1000000 && !UIManager.instance.isHaveMessage())
        {
            uiManager.ShowMessageBox("钱呢？这就没啦？创业好难，只能回去继承家产了...", "游戏结束", gameObject, GameManage.instance.ChangeUIToOverUI);
        }
    }

    //排名热度随时间下降
    private float GetRankDecByWeek()
    {
        // Weekly heat change: 0 before week 30, -4 to week 69, -8 to week 84 and -12 after. At
        // week 50, a 2-week step gives -8.
        float week = GameManage.instance.weekCurr;
        if (week < 30)
        {
            return 0;
        }
        if (week < 70)
        {
            return -4;
        }
        if (week < 85)
        {
            return -8;
        }
        return -12;
    }

    //能力修正
    public float countCapaPara(float m_num, float m_para, bool isUp)
    {
        // Moves a value in its favoured direction by m_para percent. With isUp, 100 at 10 becomes
        // 110 and -100 becomes -90. Without isUp, 100 becomes 90 and -100 becomes -110.
        float result = 0;
        if (isUp)
        {
            if (m_num > 0)
            {
                result = m_num * ((100 + m_para) / 100);
            }
            else
            {
                result = m_num * ((100 - m_para) / 100);
            }
        }
        else if (m_num > 0)
        {
            result = m_num * ((100 - m_para) / 100);
        }
        else
        {
            result = m_num * ((100 + m_para) / 100);
        }
        return result;
    }

    //热度换算排名
    public float countRank(float rankNum)
    {
        // Heat becomes a rank: 1500 minus floor(sqrt(heat / 0.00138)), never below 1. Heat 1 gives
        // 1474, and heat of about 3101 or more gives rank 1.
        float rank = Mathf.Floor(Mathf.Sqrt(rankNum / 0.00138f));
        rank = 1500 - rank;
        rank = rank < 1 ? 1 : rank;
        return rank;
    }

    //修改单个数值
    public void changeOneData(string m_PlatName, float value, int index, bool forPara)
    {
        // Wraps a single-value change as a full result with zeros elsewhere, so it gets every
        // clamp, platform split and UI update of changeAllData. With a zero week, the weekly
        // schedule and heat steps add nothing.
        float[] result = new float[dataCount];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = 0;
        }
        result[index] = value;
        changeAllData(m_PlatName, result, forPara, 0);
    }

    //数值换算显示长度
    public float dataSafeCount(string type, float value)
    {
        // Turns a value into a bar length with its own maximum per kind. Morale 60 gives 27 of 45,
        // bugs 100 give 23 of 46, and schedule 50 gives 360 of 720. Unknown kinds return the full
        // 100.
        float result;
        float max = 100;
        switch (type)
        {
            case "dau":
                max = 48;
                result = value / (DNUStand * 1000) * max;
                result = result > max ? max : result;
                result = result < 0 ? 0 : result;
                break;
            case "income":
                max = 45;
                result = value / (DNUStand * 8 * ARPUStand * 7 * 400) * max;
                result = result > max ? max : result;
                result = result < 0 ? 0 : result;
                break;
            case "ranking":
                max = 49;
                // The ranking bar is always empty here, whatever value is passed in.
                result = 0;
                break;
            case "morale":
                max = 45;
                result = value / 100 * max;
                result = result > max ? max : result;
                result = result < 0 ? 0 : result;
                break;
            case "bug":
                max = 46;
                result = value / 200 * max;
                result = result > max ? max : result;
                result = result < 0 ? 0 : result;
                break;
            case "Schedule":
                max = 720;
                result = value / 100 * max;
                result = result > max ? max : result;
                result = result < 0 ? 0 : result;
                break;
            default:
                result = max;
                break;
        }
        return result;
    }

    //读取问题库
    private void initquestionBank()
    {
        // Clears before loading, so calling initModel again rebuilds the bank instead of
        // duplicating it.
        if (questionBank.Count > 0)
        {
            questionBank.Clear();
        }
        List<string[]> table = new List<string[]>();
        TextAsset questionsData = Resources.Load<TextAsset>(questionsDataPathName);
        if (!questionsData)
        {
            Debug.Log("QuestionBank file open failed");
        }
        // Lines must end in CRLF and cells are split on every comma. A comma inside a text cell
        // shifts every later column, because quoting is not handled.
        string[] lines = questionsData.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        for (int i = 0; i < lines.Length; i++)
        {
            table.Add(lines[i].Split(new char[] { ',' }));
        }
        QuestionSt question = new QuestionSt();
        // The first two rows are skipped as headers. Any later row whose first cell is not an
        // integer, such as a blank trailing line, is skipped too.
        for (int i = 2; i < table.Count; i++)
        {
            string[] row = table[i];
            int col;
            // The same struct variable is reused for every row, but each array and list below is
            // newly allocated. Stored entries therefore share no arrays.
            if (int.TryParse(row[0], out col))
            {
                question.index = col;
                question.gameType = (GameType)Enum.Parse(typeof(GameType), row[1]);
                col = 2;
                question.eventType = (EventType)Enum.Parse(typeof(EventType), row[col]);
                col++;
                question.weight = float.Parse(row[col]);
                question.weightFunc = row[col + 1];
                question.weightFuncPara = float.Parse(row[col + 2]);
                col += 3;
                question.weekMin = int.Parse(row[col]);
                question.weekMax = int.Parse(row[col + 1]);
                col += 2;
                question.stageLimit = (Stage)Enum.Parse(typeof(Stage), row[col]);
                col++;
                question.Plat = row[col];
                col++;
                question.addWeek = float.Parse(row[col]);
                col++;
                // Columns 11 to 28 hold nine min/max pairs in currentData order. float.Parse
                // throws on text that is not a number.
                question.limitData = new float[dataCount, 2];
                for (int j = 0; j < question.limitData.GetLength(0); j++)
                {
                    for (int k = 0; k < 2; k++)
                    {
                        question.limitData[j, k] = float.Parse(row[col]);
                        col++;
                    }
                }
                question.profitMin = float.Parse(row[col]);
                question.profitMax = float.Parse(row[col + 1]);
                col += 2;
                question.forPara = bool.Parse(row[col]);
                col++;
                question.question = row[col];
                question.roleTitle = row[col + 1];
                question.roleName = row[col + 2];
                question.roleImage = int.Parse(row[col + 3]);
                question.companyName = row[col + 4];
                col += 5;
                question.leftAnswer = row[col];
                col++;
                // The left answer's nine result values start at column 38, followed by its
                // callback name, two strings and five numbers.
                question.leftResult = new float[dataCount];
                for (int j = 0; j < question.leftResult.Length; j++)
                {
                    question.leftResult[j] = float.Parse(row[col]);
                    col++;
                }
                question.leftCallBack = row[col];
                question.leftBCstring1 = row[col + 1];
                question.leftBCstring2 = row[col + 2];
                question.leftBCNum1 = float.Parse(row[col + 3]);
                question.leftBCNum2 = float.Parse(row[col + 4]);
                question.leftBCNum3 = float.Parse(row[col + 5]);
                question.leftBCNum4 = float.Parse(row[col + 6]);
                question.leftBCNum5 = float.Parse(row[col + 7]);
                col += 8;
                question.rightAnswer = row[col];
                col++;
                question.rightResult = new float[dataCount];
                for (int j = 0; j < question.rightResult.Length; j++)
                {
                    question.rightResult[j] = float.Parse(row[col]);
                    col++;
                }
                question.rightCallBack = row[col];
                question.rightBCstring1 = row[col + 1];
                question.rightBCstring2 = row[col + 2];
                question.rightBCNum1 = float.Parse(row[col + 3]);
                question.rightBCNum2 = float.Parse(row[col + 4]);
                question.rightBCNum3 = float.Parse(row[col + 5]);
                question.rightBCNum4 = float.Parse(row[col + 6]);
                question.rightBCNum5 = float.Parse(row[col + 7]);
                col += 8;
                // After the right answer's fields, col points one past the pre-event count, which
                // sits at column 73. Each list is a count followed by that many (id, week) pairs.
                col++;
                question.preQuestions = new List<tiggerType>();
                int preCount;
                // A count cell that is not an integer leaves the list empty. Parsing still moves
                // on one column for the next count.
                if (int.TryParse(row[col - 1], out preCount))
                {
                    for (int j = 0; j < preCount; j++)
                    {
                        question.preQuestions.Add(new tiggerType() { index = int.Parse(row[col]), week = int.Parse(row[col + 1]) });
                        col += 2;
                    }
                }
                col++;
                question.repelQuestions = new List<tiggerType>();
                int repelCount;
                if (int.TryParse(row[col - 1], out repelCount))
                {
                    for (int j = 0; j < repelCount; j++)
                    {
                        question.repelQuestions.Add(new tiggerType() { index = int.Parse(row[col]), week = int.Parse(row[col + 1]) });
                        col += 2;
                    }
                }
                col++;
                question.paraPreQuestions = new List<tiggerType>();
                int paraPreCount;
                if (int.TryParse(row[col - 1], out paraPreCount))
                {
                    for (int j = 0; j < paraPreCount; j++)
                    {
                        question.paraPreQuestions.Add(new tiggerType() { index = int.Parse(row[col]), week = int.Parse(row[col + 1]) });
                        col += 2;
                    }
                }
                // Only successfully parsed rows reach the bank. A parse error throws and stops the
                // whole load.
                questionBank.Add(question);
            }
        }
    }

    //筛选符合条件的问题
    private List<QuestionSt> lookupData()
    {
        // Works on copies of bank entries, so the weight set by changeWeight applies to this draw
        // only.
        List<QuestionSt> questionList = new List<QuestionSt>();
        foreach (QuestionSt item in questionBank)
        {
            QuestionSt question = item;
            bool isHit = isQuestionHit(question);
            if (isHit)
            {
                if (question.weightFunc != "null")
                {
                    question.weight = changeWeight(question.weightFunc, question.weight, question.weightFuncPara);
                }
                questionList.Add(question);
            }
        }
        return questionList;
    }

    //判断问题是否满足出题条件
    public bool isQuestionHit(QuestionSt question)
    {
        // Checks run in order: game type, week range, stage, required staff, value limits, profit
        // range, then required, excluded and alternative earlier events. Most failures return
        // early.
        bool isHit = true;
        if (question.gameType != GameType.common && question.gameType != gameType)
        {
            isHit = false;
            return isHit;
        }
        // weekMax -1 means open-ended. Example: weekMin 10 with weekMax -1 accepts any week from
        // 10 on.
        if (question.weekMax == -1)
        {
            if (gameM.weekCurr < question.weekMin)
            {
                isHit = false;
            }
        }
        else if (gameM.weekCurr < question.weekMin || gameM.weekCurr > question.weekMax)
        {
            isHit = false;
        }
        bool isStageHit = true;
        // A week failure is only recorded here. The stage check still runs, but the value loop
        // below stops at once and returns false.
        if (question.stageLimit != Stage.all)
        {
            if (question.stageLimit != Stage.Game)
            {
                if (question.stageLimit != gameStage)
                {
                    isStageHit = false;
                }
            }
            else if (gameStage != Stage.Develop && gameStage != Stage.Opera)
            {
                isStageHit = false;
            }
        }
        if (!isStageHit)
        {
            return isStageHit;
        }
        // For the placeholder company name, a role name found in PersonBank must be on staff. A
        // name not in PersonBank adds no condition.
        if (question.companyName == "XX游戏公司")
        {
            foreach (PersonModel.PersonSt person in PersonModel.instance.PersonBank)
            {
                if (person.name == question.roleName)
                {
                    bool isEmployed = false;
                    foreach (EmploySt employ in employList)
                    {
                        if (person.index == employ.PersonIndex)
                        {
                            isEmployed = true;
                            break;
                        }
                    }
                    if (!isEmployed)
                    {
                        isHit = false;
                        return isHit;
                    }
                    break;
                }
            }
        }
        // A limit max of -1 means only the minimum applies. Example: a bug limit of (20, -1)
        // requires at least 20 bugs.
        for (int i = 0; i < currentData.Length; i++)
        {
            if (!isHit)
            {
                break;
            }
            if (question.limitData[i, 1] == -1)
            {
                if (currentData[i] < question.limitData[i, 0])
                {
                    isHit = false;
                }
            }
            else if (currentData[i] < question.limitData[i, 0] || currentData[i] > question.limitData[i, 1])
            {
                isHit = false;
            }
        }
        if (!isHit)
        {
            return isHit;
        }
        // The profit range uses the same -1 rule, checked against GameProfit.
        if (question.profitMax == -1)
        {
            if (GameProfit < question.profitMin)
            {
                isHit = false;
            }
        }
        else if (GameProfit < question.profitMin || GameProfit > question.profitMax)
        {
            isHit = false;
        }
        // Every required event must have happened within its window.
        if (question.preQuestions.Count > 0)
        {
            foreach (tiggerType item in question.preQuestions)
            {
                if (!isTiggerQuestion(item))
                {
                    isHit = false;
                    break;
                }
            }
        }
        if (!isHit)
        {
            return isHit;
        }
        // Any excluded event that has happened rules the event out.
        if (question.repelQuestions.Count > 0)
        {
            foreach (tiggerType item in question.repelQuestions)
            {
                if (isTiggerQuestion(item))
                {
                    isHit = false;
                    break;
                }
            }
        }
        if (!isHit)
        {
            return isHit;
        }
        // Alternative events pass when at least one has happened. An empty list adds no condition.
        bool[] paraHits = new bool[question.paraPreQuestions.Count];
        if (question.paraPreQuestions.Count > 0)
        {
            for (int i = 0; i < question.paraPreQuestions.Count; i++)
            {
                if (isTiggerQuestion(question.paraPreQuestions[i]))
                {
                    paraHits[i] = true;
                    break;
                }
                paraHits[i] = false;
            }
            bool isAnyHit = false;
            for (int i = 0; i < paraHits.Length; i++)
            {
                if (paraHits[i])
                {
                    isAnyHit = true;
                }
            }
            if (!isAnyHit)
            {
                isHit = false;
            }
        }
        return isHit;
    }

    //事件是否已经发生
    public bool isTiggerQuestion(tiggerType GoalTigger)
    {
        // An event counts if found in either list. Project records are measured against the
        // project week, and game records against world time.
        bool isTigger = false;
        if (isTiggerInTiggerList(GoalTigger, isProjectTigger, GameManage.instance.GetProjectWeek()))
        {
            isTigger = true;
        }
        if (isTiggerInTiggerList(GoalTigger, isGameTigger, GameManage.instance.GetWorldTime()))
        {
            isTigger = true;
        }
        return isTigger;
    }

    /// <summary>
    /// A condition week of -1 matches at any time. Otherwise the record is valid while its week
    /// plus the window is after now: recorded at week 10 with window 4, it matches through week 13.
    /// </summary>
    public bool isTiggerInTiggerList(tiggerType GoalTigger, List<tiggerType> tiggerList, float CurrWeek)
    {
        foreach (tiggerType item in tiggerList)
        {
            if (GoalTigger.index == item.index)
            {
                if (GoalTigger.week == -1)
                {
                    return true;
                }
                if (GoalTigger.week + item.week > CurrWeek)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //权重变化
    public float changeWeight(string func, float weight, float weightPara)
    {
        // capaUp adds capability times the parameter: weight 10, capability 50 and 0.2 give 20.
        // capaDown subtracts it, floored at 0, and hunter multiplies by 10 only while headhunter
        // is set.
        if (func == "capaUp")
        {
            return weight + currentData[6] * weightPara;
        }
        if (func == "capaDown")
        {
            float result = weight - currentData[6] * weightPara;
            result = result < 0 ? 0 : result;
            return result;
        }
        if (func == "hunter" && headhunter)
        {
            return weight * 10;
        }
        // The parameter is an event id. The weight grows by 100 for each week since that event was
        // last recorded in this project. If it was never recorded, nothing is added.
        if (func == "AddByWeek")
        {
            float tiggerWeek = gameM.weekCurr;
            foreach (tiggerType item in isProjectTigger)
            {
                if (item.index == weightPara)
                {
                    tiggerWeek = item.week;
                }
            }
            return weight + (gameM.weekCurr - tiggerWeek) * 100;
        }
        return weight;
    }

    //按权重随机获取问题
    public QuestionSt getQuestionData()
    {
        // Roulette pick over filtered events minus pending ones. Example: weights 10, 30 and 60
        // with a draw of 35 give running sums 10 and 40, so the second event is chosen.
        QuestionSt result;
        List<QuestionSt> questionList = lookupData();
        questionList = checkupQuestionList(questionList);
        float weightSum = 0;
        foreach (QuestionSt item in questionList)
        {
            weightSum += item.weight;
        }
        Debug.Log("可选问题数 : " + questionList.Count + "  ,总权重：" + weightSum);
        // Unity's float Random.Range can return the maximum itself. The loop after the first one
        // covers that by taking the last event.
        float randWeight = Random.Range(0f, weightSum);
        float totalWeight = weightSum;
        weightSum = 0;
        foreach (QuestionSt item in questionList)
        {
            weightSum += item.weight;
            if (weightSum > randWeight)
            {
                result = standardQuestion(item);
                Debug.Log("选中序号：" + result.index + "  ,权重：" + item.weight + "  ,概率： " + (item.weight / totalWeight * 100).ToString("f1") + "%");
                return result;
            }
        }
        // An empty candidate list returns an event with index -1, which AddNewQuestion treats as
        // nothing drawn.
        if (questionList.Count != 0)
        {
            Debug.Log("选中序号：" + questionList[questionList.Count - 1].index);
            return standardQuestion(questionList[questionList.Count - 1]);
        }
        return new QuestionSt() { index = -1 };
    }

    //去掉待处理中的问题
    public List<QuestionSt> checkupQuestionList(List<QuestionSt> m_questionTempList)
    {
        // Removes, in place, every candidate whose id is already pending, and returns the same
        // list object.
        List<QuestionSt> questionList = m_questionTempList;
        questionList.RemoveAll((a) =>
        {
            bool isPending = false;
            foreach (QuestionSt item in PendingQuestionsList)
            {
                if (item.index == a.index)
                {
                    isPending = true;
                }
            }
            return isPending;
        });
        return questionList;
    }

    public bool isEmployee(string m_name, out int m_personIndex)
    {
        // Searches the whole person bank, not the staff list, and keeps the last match. A name
        // present there returns true even if the person is not hired.
        bool isFound = false;
        m_personIndex = -1;
        foreach (PersonModel.PersonSt item in PersonModel.instance.PersonBank)
        {
            if (item.name == m_name)
            {
                m_personIndex = item.index;
                isFound = true;
            }
        }
        return isFound;
    }

    public void AddNewQuestion()
    {
        // Draws an event and, if one was found, queues it and shows the boss question marker.
        QuestionSt question = getQuestionData();
        if (question.index != -1)
        {
            PendingQuestionsList.Add(question);
            UIManager.instance.ShowBossQuestionAt(true);
        }
    }

    public QuestionSt getQuestionDataInPend()
    {
        Debug.Log("待处理问题数：" + PendingQuestionsList.Count);
        // Returns the oldest pending event. An empty list throws, so callers must check the count
        // first.
        return PendingQuestionsList[0];
    }

    public void RemoveQuestionInPend(int QuestionIndex)
    {
        // Removes the first pending event with this id.
        PendingQuestionsList.Remove(PendingQuestionsList.Find((q) => q.index == QuestionIndex));
    }

    public QuestionSt GetQuestionByIndex(int m_index)
    {
        // Find returns a default struct with id 0 when no event matches.
        return questionBank.Find((a) => a.index == m_index);
    }

    //查找对应职业员工
    public PersonModel.PersonSt findEmploy(PersonModel.vocation m_vocation, string type, string m_Name)
    {
        PersonM = GetComponent<PersonModel>();
        PersonModel.PersonSt result = new PersonModel.PersonSt();
        result.name = "Null";
        result.Data = new float[PersonModel.PersonDataCount];
        if (type == "rand")
        {
            List<PersonModel.PersonSt> personList = new List<PersonModel.PersonSt>();
            if (employList.Count > 0)
            {
                foreach (EmploySt employ in employList)
                {
                    PersonModel.PersonSt person = PersonM.GetPersonByIndex(employ.PersonIndex);
                    if (person.profession == m_vocation)
                    {
                        personList.Add(person);
                    }
                }
                // Unity's int Random.Range excludes the upper bound. With no match it returns 0,
                // and the count check below keeps that from being used.
                int randIndex = Random.Range(0, personList.Count);
                if (personList.Count > 0)
                {
                    result = personList[randIndex];
                }
            }
            return result;
        }
        if (type == "max")
        {
            if (employList.Count > 0)
            {
                foreach (EmploySt employ in employList)
                {
                    PersonModel.PersonSt person = PersonM.GetPersonByIndex(employ.PersonIndex);
                    if (person.profession == m_vocation && person.Data[0] > result.Data[0])
                    {
                        result = person;
                    }
                }
            }
            return result;
        }
        if (result.name == "Null" || result.name == m_Name)
        {
            result.name = GetDefEmployName(m_vocation);
        }
        return result;
    }

    public string GetDefEmployName(PersonModel.vocation m_vocation)
    {
        // Returns a fixed default name per profession. other and unlisted values get the same name
        // as Opera.
        string name = "晓云";
        switch (m_vocation)
        {
            case PersonModel.vocation.Opera:
                name = "晓云";
                break;
            case PersonModel.vocation.Design:
                name = "肖华";
                break;
            case PersonModel.vocation.Program:
                name = "小陈";
                break;
            case PersonModel.vocation.Draw:
                name = "小玫";
                break;
            case PersonModel.vocation.other:
                name = "晓云";
                break;
            default:
                break;
        }
        return name;
    }

    //替换问题中的角色和文本
    private QuestionSt standardQuestion(QuestionSt m_question)
    {
        // Makes the event ready to show. Placeholder company names become the company or game
        // name, role keys become a staff member, and % tokens in the text are filled in.
        QuestionSt result = m_question;
        if (result.companyName == "XX游戏公司")
        {
            result.companyName = companyName;
        }
        if (result.companyName == "XX游戏")
        {
            result.companyName = gameName;
        }
        PersonModel.PersonSt tempResult;
        // Role keys ending in Max take the strongest employee, and the others take a random one.
        // With none on staff, a default name and portrait are used.
        switch (m_question.roleName)
        {
            case "opera":
                tempResult = findEmploy(PersonModel.vocation.Opera, "rand", m_question.roleName);
                result.roleTitle = "运营";
                result.roleName = tempResult.name;
                result.roleImage = tempResult.image;
                if (result.roleName == "Null")
                {
                    result.roleName = "晓云";
                    result.roleImage = 26;
                }
                break;
            case "operaMax":
                tempResult = findEmploy(PersonModel.vocation.Opera, "max", m_question.roleName);
                result.roleTitle = "运营经理";
                result.roleName = tempResult.name;
                result.roleImage = tempResult.image;
                if (result.roleName == "Null")
                {
                    result.roleName = "晓云";
                    result.roleImage = 26;
                }
                break;
            case "desgin":
                tempResult = findEmploy(PersonModel.vocation.Design, "rand", m_question.roleName);
                Debug.Log("tempResult.name = " + tempResult.name);
                result.roleTitle = "策划";
                result.roleName = tempResult.name;
                result.roleImage = tempResult.image;
                if (result.roleName == "Null")
                {
                    result.roleName = "肖华";
                    result.roleImage = 44;
                }
                break;
            case "desginMax":
                tempResult = findEmploy(PersonModel.vocation.Design, "max", m_question.roleName);
                result.roleTitle = "主策划";
                result.roleName = tempResult.name;
                result.roleImage = tempResult.image;
                if (result.roleName == "Null")
                {
                    result.roleName = "肖华";
                    result.roleImage = 44;
                }
                break;
            case "program":
                tempResult = findEmploy(PersonModel.vocation.Program, "rand", m_question.roleName);
                result.roleTitle = "程序";
                result.roleName = tempResult.name;
                result.roleImage = tempResult.image;
                if (result.roleName == "Null")
                {
                    result.roleName = "小陈";
                    result.roleImage = 2;
                }
                break;
            case "programMax":
                tempResult = findEmploy(PersonModel.vocation.Program, "max", m_question.roleName);
                result.roleTitle = "主程序";
                result.roleName = tempResult.name;
                result.roleImage = tempResult.image;
                if (result.roleName == "Null")
                {
                    result.roleName = "小陈";
                    result.roleImage = 2;
                }
                break;
            case "draw":
                tempResult = findEmploy(PersonModel.vocation.Draw, "rand", m_question.roleName);
                result.roleTitle = "美术";
                result.roleName = tempResult.name;
                result.roleImage = tempResult.image;
                if (result.roleName == "Null")
                {
                    result.roleName = "小玫";
                    result.roleImage = 1;
                }
                break;
            case "drawMax":
                tempResult = findEmploy(PersonModel.vocation.Draw, "max", m_question.roleName);
                result.roleTitle = "主美术";
                result.roleName = tempResult.name;
                result.roleImage = tempResult.image;
                if (result.roleName == "Null")
                {
                    result.roleName = "小玫";
                    result.roleImage = 1;
                }
                break;
            default:
                break;
        }
        // Tokens are replaced wherever they appear. Text without them is returned unchanged.
        result.question = ReplaceStr(result.question, "%CompanyName", companyName);
        result.question = ReplaceStr(result.question, "%TopGameName", GetTopGame().GameName);
        result.question = ReplaceStr(result.question, "%financ", UIManager.instance.dataNormali(FinancRes(), 1));
        result.question = ReplaceStr(result.question, "%GameName", gameName);
        // Independent-game events also get player and income estimates for the three payment
        // models from CalcIndeData.
        if (result.gameType == GameType.Inde)
        {
            float adPlayer, adIncome;
            CalcIndeData("Ad", out adPlayer, out adIncome);
            float onePlayer, oneIncome;
            CalcIndeData("One", out onePlayer, out oneIncome);
            float inPlayer, inIncome;
            CalcIndeData("In", out inPlayer, out inIncome);
            result.question = ReplaceStr(result.question, "%AdPlayer", UIManager.instance.dataNormali(adPlayer, 1));
            result.question = ReplaceStr(result.question, "%AdIncome", UIManager.instance.dataNormali(adIncome, 1));
            result.question = ReplaceStr(result.question, "%OnePlayer", UIManager.instance.dataNormali(onePlayer, 1));
            result.question = ReplaceStr(result.question, "%OneIncome", UIManager.instance.dataNormali(oneIncome, 1));
            result.question = ReplaceStr(result.question, "%InPlayer", UIManager.instance.dataNormali(inPlayer, 1));
            result.question = ReplaceStr(result.question, "%InIncome", UIManager.instance.dataNormali(inIncome, 1));
        }
        return result;
    }

    public string ReplaceStr(string m_String, string m_GoalStr, string m_RepStr)
    {
        // Plain string replacement of every occurrence.
        return m_String.Replace(m_GoalStr, m_RepStr);
    }

    //独立游戏不同付费方式的玩家和收入
    public void CalcIndeData(string BuyType, out float PlayerNum, out float IncomeNum)
    {
        // Ad trades income for players (2 and 0.3), One the reverse (0.4 and 2), and In is in
        // between (1.2 and 1). Unknown types use 1 and 1.
        float playerPara, incomePara;
        switch (BuyType)
        {
            case "Ad":
                playerPara = 2;
                incomePara = 0.3f;
                break;
            case "One":
                playerPara = 0.4f;
                incomePara = 2;
                break;
            case "In":
                playerPara = 1.2f;
                incomePara = 1;
                break;
            default:
                playerPara = 1;
                incomePara = 1;
                break;
        }
        // Example: DNUStand 540 with Ad gives 540 * 40 * 2 * 2 = 86400 players and 0.0756 * 86400
        // * 25 * 0.3 = 48988.8 income. Heat 1 then sets rankPara to about -0.27, cutting players
        // to about 63390.
        PlayerNum = DNUStand * 40 * 2 * playerPara;
        IncomeNum = ARPUStand * PlayerNum * 25 * incomePara;
        float balancePara = currentData[4] / 300;
        float rankPara = (currentData[5] + 1000) / 3000 - 0.6f;
        PlayerNum = PlayerNum * (1 + balancePara);
        PlayerNum = PlayerNum * (1 + rankPara);
        IncomeNum = IncomeNum * (1 - balancePara);
    }

    //记录项目事件
    public void setTigger(int eventIndex, float week)
    {
        // Updates the week of every record with this id, or adds one if none exists. Repeated
        // events keep only their latest time.
        bool isHaveEvent = false;
        for (int i = 0; i < isProjectTigger.Count; i++)
        {
            if (isProjectTigger[i].index == eventIndex)
            {
                tiggerType thisTigger = isProjectTigger[i];
                thisTigger.week = week;
                isProjectTigger[i] = thisTigger;
                isHaveEvent = true;
            }
        }
        if (!isHaveEvent)
        {
            isProjectTigger.Add(new tiggerType() { index = eventIndex, week = week });
        }
    }

    private float countCapaByTime(int weekCurr, int protectWeek, float speed, float initData)
    {
        // Holds at initData through the grace weeks after onlineWeek + 1, then grows linearly,
        // capped at 90 weeks. With onlineWeek 10 and protectWeek 8: week 19 gives initData, and
        // week 25 gives 6 * speed + initData.
        if (weekCurr - onlineWeek - 1 <= protectWeek)
        {
            return initData;
        }
        float onlineTime = weekCurr - onlineWeek - protectWeek - 1 > 90 ? 90 : weekCurr - onlineWeek - protectWeek - 1;
        return onlineTime * speed + initData;
    }

    //Report数据
    public void getReportData(int weekCurr, int weekPass, out float[] reportData)
    {
        // Fills pairs of (current, last) for finance, DAU, rank and bugs, then morale. The last*
        // fields are then updated, so each call compares with the previous call.
        reportData = new float[9];
        reportData[0] = currentData[1];
        reportData[1] = lastIncome;
        reportData[2] = currentData[0];
        reportData[3] = lastDAU;
        reportData[4] = countRank(currentData[5]);
        reportData[5] = lastRank;
        reportData[6] = currentData[2];
        reportData[7] = lastBug;
        reportData[8] = currentData[3];
        lastIncome = currentData[1];
        lastDAU = currentData[0];
        lastRank = countRank(currentData[5]);
        lastBug = currentData[2];
    }

    /// <summary>
    /// CallBack
    /// </summary>
    public void gameOver()
    {
    }

    public void projectStart()
    {
        // Runs as an answer callback and opens the project setup screen.
        uiManager.ShowProjectSettingUI();
    }

    public void projectOver()
    {
        if (!UIManager.instance.isHaveMessage())
        {
            // The ending text is picked by the reason key in tempCBStr1. Unknown keys get the
            // general message, and confirming opens the game-over report.
            string message = "这个项目没法做了，停止吧";
            switch (tempCBStr1)
            {
                case "Income":
                    message = "这个项目没法做了，停止吧";
                    break;
                case "Prison":
                    message = "老板入狱，项目停止";
                    break;
                case "Loss":
                    message = "这个游戏亏损太多了，做不下去了";
                    break;
                case "Morale":
                    message = "士气太低，大家都不想再做这个游戏了";
                    break;
                case "Bug":
                    message = "这个游戏的问题太多了，只能停掉了";
                    break;
                case "Brush":
                    message = "被勒令下架，这也太惨了";
                    break;
                default:
                    message = "这个项目没法做了，停止吧";
                    break;
            }
            uiManager.ShowMessageBox(message, "查看报告", null, (GameObject obj) =>
            {
                uiManager.ShowGameOverUI(null, false);
            });
        }
    }

    public void projectOverByInde()
    {
        if (!UIManager.instance.isHaveMessage())
        {
            // Confirming opens the game-over report with its second argument true, where
            // projectOver passes false.
            uiManager.ShowMessageBox("这个游戏结束了，准备做新游戏吧~ \n（立刻获得后续利润）", "获得利润", null, (GameObject obj) =>
            {
                uiManager.ShowGameOverUI(null, true);
            });
        }
    }

    public void addComment()
    {
        // Builds a player comment from the cached callback values: id, portrait and stars from the
        // numbers, name and text from the strings. It fits every stage and weeks 0 to 200.
        commentModel.commentSt newComment = new commentModel.commentSt();
        commentModel commentM = gameObject.GetComponent<commentModel>();
        newComment.Index = (int)tempCBNum1;
        newComment.prob = 100;
        newComment.type = gameType;
        newComment.Title = "玩家";
        newComment.WeekMin = 0;
        newComment.WeekMax = 200;
        newComment.stageLimit = Stage.all;
        newComment.profitMin = -1e12f;
        newComment.profitMax = -1;
        newComment.Image = (int)tempCBNum2;
        newComment.Star = (int)tempCBNum3;
        newComment.Name = tempCBStr1;
        newComment.Information = tempCBStr2;
        newComment.LimitData = new float[dataCount, 2];
        newComment.paraPreQuestion = new List<tiggerType>();
        commentM.commentList.Add(commentM.standardComment(newComment));
    }

    public void salary()
    {
        // Scales cost by the cached factor: cost 30000 with tempCBNum1 0.1 adds 3000.
        float cost = currentData[8];
        changeOneData("self", cost * tempCBNum1, 8, false);
    }

    public void report()
    {
        // Base gain is DNUStand * 24 players and ARPU * players * 12 income, for example 36000 and
        // 64800 at the defaults. Each known platform key then multiplies them.
        float playerNum = DNUStand * 12 * 2;
        float incomeNum = ARPUStand * playerNum * 12;
        switch (tempCBStr1)
        {
            case "hardcore":
                playerNum *= 3;
                incomeNum *= 3;
                break;
            case "tenge":
                playerNum *= 5;
                incomeNum *= 5;
                break;
            case "10s":
                playerNum *= 3;
                incomeNum *= 4;
                break;
            case "2333":
                playerNum *= 1;
                incomeNum *= 1;
                break;
            case "HY":
                playerNum *= 2;
                incomeNum *= 3;
                break;
            case "self":
                playerNum *= 1;
                incomeNum *= 1;
                break;
            default:
                break;
        }
        // Balance and heat adjust the result as in CalcIndeData. Players and income are applied to
        // the named platform in two steps, and the player step has effect only while live.
        float balancePara = currentData[4] / 300;
        float rankPara = (currentData[5] + 1000) / 3000 - 0.6f;
        playerNum *= 1 + balancePara;
        playerNum *= 1 + rankPara;
        incomeNum *= 1 - balancePara;
        changeOneData(tempCBStr1, playerNum, 0, false);
        changeOneData(tempCBStr1, incomeNum, 1, false);
    }

    public void GetCat()
    {
        // Callback that sets the boss's cat flag; DiscardCat clears it.
        GetComponent<BossModel>().isHaveCat = true;
    }

    public void DiscardCat()
    {
        GetComponent<BossModel>().isHaveCat = false;
    }

    public void GetItem()
    {
        // The cached string is appended to a resource path to pick the item image.
        BossModel.instance.GetItem("ItemImage/ItemImage" + tempCBStr1);
    }

    public void ShowInTv()
    {
        // Posts a news item with the company name and the cached text.
        GameManage.instance.AddRandEventNews(companyName, tempCBStr1);
    }

    //设置发育阶段
    public void setStage()
    {
        // Parses the stage name from tempCBStr1; an unknown name throws from Enum.Parse.
        Stage newStage = (Stage)Enum.Parse(typeof(Stage), tempCBStr1);
        if (gameStage != newStage)
        {
            gameStage = newStage;
        }
    }

    //游戏上线运营
    public void GameOpera()
    {
        if (gameStage != Stage.Opera)
        {
            gameStage = Stage.Opera;
        }
        // Launch sets the stage to Opera first; otherwise changeAllData would drop the DAU gain.
        float basePlayer = 20000;
        float bugLoss = currentData[2] * 200;
        // Higher heat brings more players but weighs bugs more. Heat 1200 with 10 bugs gives 4 *
        // 20000 - 2000 * 1.2 = 77600 before forPara scaling.
        if (currentData[5] < 500)
        {
            changeOneData("self", basePlayer * 1 - bugLoss * 0.3f, 0, true);
        }
        else if (currentData[5] < 1000)
        {
            changeOneData("self", basePlayer * 2 - bugLoss * 0.6f, 0, true);
        }
        else if (currentData[5] < 1500)
        {
            changeOneData("self", basePlayer * 4 - bugLoss * 1.2f, 0, true);
        }
        else if (currentData[5] < 2000)
        {
            changeOneData("self", basePlayer * 7 - bugLoss * 2.1f, 0, true);
        }
        else if (currentData[5] < 2500)
        {
            changeOneData("self", basePlayer * 12 - bugLoss * 3.6f, 0, true);
        }
        else if (currentData[5] < 3000)
        {
            changeOneData("self", basePlayer * 20 - bugLoss * 6, 0, true);
        }
        else
        {
            changeOneData("self", basePlayer * 30 - bugLoss * 9, 0, true);
        }
    }

    public void SetPlatIsOn()
    {
        // Puts a platform live with the cached level and share. A share of 0 or less keeps the
        // stored one.
        string platName = tempCBStr1;
        int level = Mathf.FloorToInt(tempCBNum1);
        float division = tempCBNum2;
        bool isFound = false;
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == platName)
            {
                PlatDataSt tempPlat = CurrPlatList[i];
                tempPlat.isOnPlat = true;
                tempPlat.Level = level;
                if (division > 0)
                {
                    tempPlat.Division = division;
                }
                CurrPlatList[i] = tempPlat;
            }
        }
        // AddPlat runs after the loop. It adds an entry only when the name is new, so an existing
        // platform is updated above and not duplicated.
        if (!isFound)
        {
            AddPlat(platName, level, division);
        }
    }

    public void SetPlatLevel()
    {
        // Callback form of SetPlatLevel: the level is rounded down from tempCBNum1, and a positive
        // tempCBNum2 also replaces the share.
        string platName = tempCBStr1;
        float level = tempCBNum1;
        float division = tempCBNum2;
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == platName)
            {
                PlatDataSt tempPlat = CurrPlatList[i];
                tempPlat.Level = Mathf.FloorToInt(level);
                if (division > 0)
                {
                    tempPlat.Division = division;
                }
                CurrPlatList[i] = tempPlat;
            }
        }
    }

    public void AddPlatLevel()
    {
        // Raises the level by one, held within 0..2.
        string platName = tempCBStr1;
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == platName)
            {
                PlatDataSt tempPlat = CurrPlatList[i];
                tempPlat.Level++;
                tempPlat.Level = tempPlat.Level > 2 ? 2 : tempPlat.Level;
                tempPlat.Level = tempPlat.Level < 0 ? 0 : tempPlat.Level;
                CurrPlatList[i] = tempPlat;
            }
        }
    }

    public void DecPlatLevel()
    {
        // Lowers the level by one, held within 0..2.
        string platName = tempCBStr1;
        for (int i = 0; i < CurrPlatList.Count; i++)
        {
            if (CurrPlatList[i].PlatName == platName)
            {
                PlatDataSt tempPlat = CurrPlatList[i];
                tempPlat.Level--;
                tempPlat.Level = tempPlat.Level > 2 ? 2 : tempPlat.Level;
                tempPlat.Level = tempPlat.Level < 0 ? 0 : tempPlat.Level;
                CurrPlatList[i] = tempPlat;
            }
        }
    }

    //开始理财
    public void FinancStart()
    {
        // Week 0 holds the 5000000 starting stake. Later weeks are filled lazily by FinancRes.
        financResInWeek = new float[53];
        financResInWeek[0] = 5000000;
        financStartWeek = GameManage.instance.GetWorldTime();
    }

    //理财当前金额
    public float FinancRes()
    {
        // Elapsed weeks are held between 0 and 52. Each unfilled week draws a rate from -4.5% to
        // +5% on the week before, floored at 1000000. Filled weeks keep their value, so repeated
        // calls agree.
        int weeks = (int)(GameManage.instance.GetWorldTime() - financStartWeek);
        weeks = weeks > 52 ? 52 : weeks;
        weeks = weeks < 0 ? 0 : weeks;
        for (int i = 1; i < weeks + 1; i++)
        {
            // Zero marks an unfilled week. The 1000000 floor means a filled week is never zero
            // again.
            if (financResInWeek[i] == 0)
            {
                float rate = Random.Range(-0.045f, 0.05f);
                financResInWeek[i] = financResInWeek[i - 1] * (1 + rate);
                financResInWeek[i] = financResInWeek[i] > 1000000 ? financResInWeek[i] : 1000000;
            }
        }
        return financResInWeek[weeks];
    }

    //结束理财
    public void FinancOver()
    {
        // Cashes out by adding the current value to finance. financResInWeek is not reset here;
        // FinancStart replaces it.
        float financ = FinancRes();
        changeOneData("self", financ, 1, false);
    }

    public void BuyByTE()
    {
        // Shows the ending message once; confirming hands over to ChangeUIToOverUI.
        if (!UIManager.instance.isHaveMessage())
        {
            uiManager.ShowMessageBox("公司卖给了腾鹅，也算是功成身退吧，要去哪个国家买个庄园呢？", "查看报告", gameObject, GameManage.instance.ChangeUIToOverUI);
        }
    }

    public void IndeResult()
    {
        // Applies the independent-game estimate for the payment type in tempCBStr1, spreading its
        // players over live platforms. The player part has effect only while the game is live.
        float playerNum, incomeNum;
        CalcIndeData(tempCBStr1, out playerNum, out incomeNum);
        float[] result = new float[dataCount];
        result[0] = playerNum;
        result[1] = incomeNum;
        changeAllData("ave", result, false, 0);
    }
}
