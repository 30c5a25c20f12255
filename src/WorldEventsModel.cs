/*
 * Loads a table of world events from a CSV text asset into WorldEventsBank, then picks one event
 * for a person by filtering that bank against the current game state and drawing by weight.
 * initWorldEventsModel must run before any lookup, since every query reads WorldEventsBank.
 * LookUpWorldEvents and LookUpLoopWorldEvents apply nearly the same chain of filters, reading
 * GameManage.instance and QuestionModel state at call time. GetWorldEvent merges normal matches
 * with converted special events, falls back to loop events when that pool is empty, and fills the
 * dialog placeholders through standardEvent. GetEventByIndex resolves an index either through
 * SpecialEventModel or from the bank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WorldEventsModel : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so it is null until this component has awakened; if several instances exist,
    /// the last one to wake replaces the earlier ones.
    /// </summary>
    public static WorldEventsModel instance;

    /// <summary>
    /// Resources path, without extension, of the CSV text asset that initWorldEventsModel reads.
    /// </summary>
    private string WorldEventsDataPathName = "Config/WorldEventsBank";

    /// <summary>
    /// Filled only by initWorldEventsModel, which clears it first; rows are appended in file order,
    /// and GetEventByIndex returns the first entry whose index matches.
    /// </summary>
    public List<WorldEventsSt> WorldEventsBank = new List<WorldEventsSt>();

    /// <summary>
    /// One CSV row. As a struct it is copied when added to a list or returned, but the arrays and
    /// lists inside are references shared between copies. For the min/max pairs checked through
    /// isDataInRange or the profit checks, a max of -1 means no upper bound.
    /// </summary>
    public struct WorldEventsSt
    {
        public int index;                       //idx

        public int PersonIndex;

        public float Weight;                    //权重

        public String Plat;

        public int WorldTimeMin;                //事件触发的最小世界时间（月）

        /// <summary>
        /// A value of exactly -2 marks a loop event for LookUpLoopWorldEvents; LookUpWorldEvents
        /// passes it to isDataInRange as an ordinary upper bound.
        /// </summary>
        public int WorldTimeMax;                //事件触发的最大世界时间（月）

        public int ProjectWeekMin;              //事件触发的最小项目周

        public int ProjectWeekMax;              //事件触发的最大项目周

        public QuestionModel.Stage LimitgameStage;  //事件触发的游戏阶段

        public GameManage.GameState LimitScence;  //事件触发的界面

        public float profitMin;                 //事件触发最小利润

        public float profitMax;                 //事件触发最大利润

        public bool forPara;                    //用于自我对话

        public List<QuestionModel.tiggerType> preQuestions;    //事件触发需带有的节点

        public List<QuestionModel.tiggerType> repelQuestions;  //事件触发需排斥的节点

        public List<QuestionModel.tiggerType> paraPreQuestions;    //事件触发需带有节点的或条件

        /// <summary>
        /// Sized [PersonModel.PersonDataCount, 2] by the loader; column 0 holds the minimum and
        /// column 1 the maximum, index-aligned with Person.Data.
        /// </summary>
        public float[,] LimitPersonData;            //事件触发的必要条件

        /// <summary>
        /// Same layout sized by QuestionModel.dataCount and compared against
        /// QuestionModel.currentData.
        /// </summary>
        public float[,] LimitProjectData;           //事件触发的必要条件

        public float CompanyAssestMin;          //事件触发的公司总资产最小值

        public float CompanyAssestMax;          //事件触发的公司总资产最大值

        public string Dialog;                   //事件文本

        public float AddWeek;                     //时期跨度

        public String Ans1;                     //选择1..标记该选项对应的文本。如果为null则无本选项；

        /// <summary>
        /// One delta per person value, length PersonModel.PersonDataCount, read one cell per entry.
        /// </summary>
        public float[] ResPersonDataAns1;           //选项1对开发人员的影响；格式{A,B,C}其中A为加的值，可为负

        public float[] ResProjectDataAns1;          //选项1对项目的影响；格式{A,B,C}其中A为加的值，可为负

        public String CallBackAns1;             //选项1执行后游戏逻辑走向

        public String CallBack1Para;                  //选项1执行后游戏逻辑走向的参数，逻辑参数共同构成功能实现逻辑

        public String Ans2;                     //选择2..标记该选项对应的文本。如果为null则无本选项；

        public float[] ResPersonDataAns2;           //选项2对开发人员的影响；格式{A,B,C}其中A为加的值，可为负

        public float[] ResProjectDataAns2;          //选项2对游戏的影响；格式{A,B,C}其中A为加的值，可为负

        public String CallBackAns2;             //选项2执行后游戏逻辑走向

        public String CallBack2Para;                  //选项2执行后游戏逻辑走向的参数，逻辑参数共同构成功能实现逻辑

    }

    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Rebuilds WorldEventsBank from the CSV. The bank is cleared before the asset is loaded, so a
    /// missing asset leaves it empty. A cell that int.Parse, float.Parse, bool.Parse or Enum.Parse
    /// rejects, or a row with too few cells, throws and stops loading, keeping only the rows added
    /// before it.
    /// </summary>
    public void initWorldEventsModel()
    {
        bool createNewBank = false;
        if (WorldEventsBank.Count > 0)
        {
            WorldEventsBank.Clear();
        }

        List<string[]> CsvList = new List<string[]>();
            TextAsset csvAsset = Resources.Load<TextAsset>(WorldEventsDataPathName);
            if (csvAsset == null)
            {
                Debug.Log("QuestionBank file open failed");
                return;
            }
            // Lines are split only on CRLF and cells only on commas, with no quoting, so a comma
            // inside Dialog or an answer text shifts every later column and makes the numeric
            // parses fail or read the wrong cells.
            string[] csvLines = csvAsset.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            for (int i = 0; i < csvLines.Length; i++)
            {
                CsvList.Add(csvLines[i].Split(','));
            }

        /*  创建所有题目信息  */
        WorldEventsSt m_WorldEvents;
        // The first two lines are skipped outright; any later line whose first cell is not an
        // integer, such as a trailing empty line, is ignored by the TryParse below.
        for (int i = 2; i < CsvList.Count; i++)
        {
            int num;
            if (int.TryParse(CsvList[i][0], out num))     //跳过第一行说明
            {
                // num is reused as the running column cursor once the index has been taken; each
                // field advances it by the cells it consumes, so the order of reads here must
                // match the column order of the table exactly.
                m_WorldEvents.index = num;
                num = 1;          //bigInfo
                m_WorldEvents.PersonIndex = int.Parse(CsvList[i][num]);
                num += 1;
                m_WorldEvents.Weight = float.Parse(CsvList[i][num]);
                num += 1;
                m_WorldEvents.Plat = CsvList[i][num];      //手机目标平台，如Android,pc6,xbox
                num += 1;
                m_WorldEvents.AddWeek = float.Parse(CsvList[i][num]);
                num += 1;
                m_WorldEvents.WorldTimeMin = int.Parse(CsvList[i][num]);
                m_WorldEvents.WorldTimeMax = int.Parse(CsvList[i][num + 1]);
                num += 2;
                m_WorldEvents.ProjectWeekMin = int.Parse(CsvList[i][num]);
                m_WorldEvents.ProjectWeekMax = int.Parse(CsvList[i][num + 1]);
                num += 2;
                m_WorldEvents.LimitgameStage = (QuestionModel.Stage)Enum.Parse(typeof(QuestionModel.Stage), CsvList[i][num]);
                num += 1;
                m_WorldEvents.LimitScence = (GameManage.GameState)Enum.Parse(typeof(GameManage.GameState), CsvList[i][num]);
                num += 1;
                //personData
                m_WorldEvents.LimitPersonData = new float[PersonModel.PersonDataCount, 2];     //第一位存最小，第二位存最大
                // Person limits begin at column 11, after index, person, weight, platform,
                // AddWeek, two world-time cells, two project-week cells, stage and scene, and take
                // two cells per value; if PersonDataCount were 4 they would fill columns 11 to 18.
                for (int j = 0; j < PersonModel.PersonDataCount; j++)
                {
                    m_WorldEvents.LimitPersonData[j, 0] = float.Parse(CsvList[i][num]);
                    m_WorldEvents.LimitPersonData[j, 1] = float.Parse(CsvList[i][num + 1]);
                    num += 2;
                }
                //projectdata
                m_WorldEvents.LimitProjectData = new float[QuestionModel.dataCount, 2];       //第一位存最小，第二位存最大
                // Project limits follow immediately, again two cells per value.
                for (int j = 0; j < QuestionModel.dataCount; j++)
                {
                    m_WorldEvents.LimitProjectData[j, 0] = float.Parse(CsvList[i][num]);
                    m_WorldEvents.LimitProjectData[j, 1] = float.Parse(CsvList[i][num + 1]);
                    num += 2;
                }
                // Assets and then profit are each a min/max pair of two adjacent cells.
                m_WorldEvents.CompanyAssestMin = float.Parse(CsvList[i][num]);            //公司现金和理财总计
                m_WorldEvents.CompanyAssestMax = float.Parse(CsvList[i][num + 1]);
                num += 2;
                m_WorldEvents.profitMin = float.Parse(CsvList[i][num]);            //公司当月金额
                m_WorldEvents.profitMax = float.Parse(CsvList[i][num + 1]);
                num += 2;
                m_WorldEvents.forPara = bool.Parse(CsvList[i][num]);               //是否用于自我对话
                num += 1;
                m_WorldEvents.Dialog = CsvList[i][num];
                num += 1;
                //选择内容
                m_WorldEvents.Ans1 = CsvList[i][num];
                num += 1;
                // Each answer block is the answer text, PersonDataCount person deltas, dataCount
                // project deltas, the callback name and its parameter, so an answer spans 3 +
                // PersonDataCount + dataCount cells.
                m_WorldEvents.ResPersonDataAns1 = new float[PersonModel.PersonDataCount];
                for (int j = 0; j < PersonModel.PersonDataCount; j++)
                {
                    m_WorldEvents.ResPersonDataAns1[j] = float.Parse(CsvList[i][num]);
                    num++;
                }
                m_WorldEvents.ResProjectDataAns1 = new float[QuestionModel.dataCount];
                for (int j = 0; j < QuestionModel.dataCount; j++)
                {
                    m_WorldEvents.ResProjectDataAns1[j] = float.Parse(CsvList[i][num]);
                    num++;
                }
                m_WorldEvents.CallBackAns1 = CsvList[i][num];
                num++;
                m_WorldEvents.CallBack1Para = CsvList[i][num];
                num++;
                m_WorldEvents.Ans2 = CsvList[i][num];
                num += 1;
                m_WorldEvents.ResPersonDataAns2 = new float[PersonModel.PersonDataCount];
                for (int j = 0; j < PersonModel.PersonDataCount; j++)
                {
                    m_WorldEvents.ResPersonDataAns2[j] = float.Parse(CsvList[i][num]);
                    num++;
                }
                m_WorldEvents.ResProjectDataAns2 = new float[QuestionModel.dataCount];
                for (int j = 0; j < QuestionModel.dataCount; j++)
                {
                    m_WorldEvents.ResProjectDataAns2[j] = float.Parse(CsvList[i][num]);
                    num++;
                }
                m_WorldEvents.CallBackAns2 = CsvList[i][num];
                num++;
                m_WorldEvents.CallBack2Para = CsvList[i][num];
                num++;
                // Each of the three trigger lists is a count cell followed by that many (index,
                // week) pairs; a count of 2 consumes five cells: 2, i1, w1, i2, w2. A count of 0
                // consumes only its own cell and yields an empty list, not null.
                int preNum = int.Parse(CsvList[i][num]);
                num++;
                m_WorldEvents.preQuestions = new List<QuestionModel.tiggerType>();
                for (int j = 0; j < preNum; j++)
                {
                    QuestionModel.tiggerType trigger;
                    trigger = new QuestionModel.tiggerType();
                    trigger.index = int.Parse(CsvList[i][num]);
                    trigger.week = int.Parse(CsvList[i][num + 1]);
                    m_WorldEvents.preQuestions.Add(trigger);
                    num += 2;
                }
                preNum = int.Parse(CsvList[i][num]);
                num++;
                m_WorldEvents.repelQuestions = new List<QuestionModel.tiggerType>();
                for (int j = 0; j < preNum; j++)
                {
                    QuestionModel.tiggerType trigger;
                    trigger = new QuestionModel.tiggerType();
                    trigger.index = int.Parse(CsvList[i][num]);
                    trigger.week = int.Parse(CsvList[i][num + 1]);
                    m_WorldEvents.repelQuestions.Add(trigger);
                    num += 2;
                }
                preNum = int.Parse(CsvList[i][num]);
                num++;
                m_WorldEvents.paraPreQuestions = new List<QuestionModel.tiggerType>();
                for (int j = 0; j < preNum; j++)
                {
                    QuestionModel.tiggerType trigger;
                    trigger = new QuestionModel.tiggerType();
                    trigger.index = int.Parse(CsvList[i][num]);
                    trigger.week = int.Parse(CsvList[i][num + 1]);
                    m_WorldEvents.paraPreQuestions.Add(trigger);
                    num += 2;
                }
                if (createNewBank) Debug.Log("WorldEventBank index : " + m_WorldEvents.index);
                // The struct is copied into the list; its arrays and lists were freshly allocated
                // for this row, so reusing m_WorldEvents for the next row does not alter entries
                // already added.
                WorldEventsBank.Add(m_WorldEvents);
            }
        }
    }

    /// <summary>
    /// Returns every bank event whose conditions all hold for Person and the current game state, in
    /// bank order. The first failing check skips the event; meetRequest only carries failures out
    /// of the inner loops.
    /// </summary>
    public List<WorldEventsSt> LookUpWorldEvents(PersonModel.PersonSt Person)
    {
        List<WorldEventsModel.WorldEventsSt> matches = new List<WorldEventsModel.WorldEventsSt>();
        bool meetRequest = true;
        foreach (WorldEventsModel.WorldEventsSt Event in WorldEventsBank)
        {
            meetRequest = true;
            //person
            if (Person.index != 0&& Person.index != Event.PersonIndex)
            {
                meetRequest = false;
                continue;
            }
            //World week
            if(!isDataInRange(GameManage.instance.GetWorldTime(),Event.WorldTimeMin, Event.WorldTimeMax))
            {
                meetRequest = false;
                continue;
            }
            //Project week
            if (!isDataInRange(GameManage.instance.GetProjectWeek(), Event.ProjectWeekMin, Event.ProjectWeekMax))
            {
                meetRequest = false;
                continue;
            }
            //gameStage
            if (Event.LimitgameStage != QuestionModel.Stage.all && QuestionModel.gameStage != Event.LimitgameStage)
            {
                meetRequest = false;
                continue;
            }
            //scence
            GameManage.GameState currentState = GameManage.instance.GetCurrMainGameState();
            // A scene value of all in the table means the event has no scene restriction.
            if (Event.LimitScence != GameManage.GameState.all && Event.LimitScence != currentState)
            {
                meetRequest = false;
                continue;
            }
            //gongsizongzichan
            if(!isDataInRange(QuestionModel.instance.CompanyAssets,Event.CompanyAssestMin, Event.CompanyAssestMax)){
                meetRequest = false;
                continue;
            }
            //personData
            for (int i = 0; i < PersonModel.PersonDataCount; i++)
            {
                // Each person value is compared with its own min/max row; Data[i] of 30 passes
                // against [20, -1] and fails against [20, 25].
                if (!isDataInRange(Person.Data[i], Event.LimitPersonData[i,0], Event.LimitPersonData[i, 1]))
                {
                    meetRequest = false;
                    break;
                }
            }
            if (!meetRequest) continue;
            //projectData
            for (int i = 0; i < QuestionModel.dataCount ; i++)
            {
                if (!isDataInRange(QuestionModel.currentData[i], Event.LimitProjectData[i, 0], Event.LimitProjectData[i, 1]))
                {
                    meetRequest = false;
                    break;
                }
            }
            if (!meetRequest) continue;
            //gonsiyuelirun
            if(Event.profitMax == -1)
            {
                // With profitMax of -1 only the lower bound applies, the same rule isDataInRange
                // uses; both bounds are inclusive.
                if (QuestionModel.instance.GameProfit < Event.profitMin)
                {
                    meetRequest = false;
                }
            }
            else if(QuestionModel.instance.GameProfit < Event.profitMin || QuestionModel.instance.GameProfit > Event.profitMax)    
            {
                meetRequest = false;
            }
            if (!meetRequest) continue;

            //pre
            if (Event.preQuestions.Count > 0)
            {

                for (int i = 0; i < Event.preQuestions.Count; i++)
                {
                    // Every prerequisite trigger must have fired; one missing trigger rejects the
                    // event.
                    if (!QuestionModel.instance.isTiggerQuestion(Event.preQuestions[i]))
                    {
                        meetRequest = false;
                        break;
                    }
                }
            }
            if (!meetRequest) continue;

            //repel
            if (Event.repelQuestions.Count > 0 )
            {
                for (int i = 0; i < Event.repelQuestions.Count; i++)
                {
                    // Any repelled trigger that has fired rejects the event.
                    if (QuestionModel.instance.isTiggerQuestion(Event.repelQuestions[i]))
                    {
                        meetRequest = false;
                        break;
                    }
                }
            }
            if (!meetRequest) continue;
            //para
            bool[] isTrigger = new bool[Event.paraPreQuestions.Count];
            // paraPreQuestions is an OR condition: the loop stops at the first fired trigger, so
            // at most one entry becomes true, and one is enough. An empty list imposes no
            // condition.
            if (Event.paraPreQuestions.Count > 0)
            {
                for (int i = 0; i < Event.paraPreQuestions.Count; i++)
                {
                    if (QuestionModel.instance.isTiggerQuestion(Event.paraPreQuestions[i]))
                    {
                        isTrigger[i] = true;
                        break;
                    }
                    isTrigger[i] = false;
                }
                bool hasTrigger = false;
                for (int i = 0; i < isTrigger.Length; i++)
                {
                    if (isTrigger[i] == true)
                    {
                        hasTrigger = true;
                    }
                }
                if (!hasTrigger)
                {
                    meetRequest = false;
                }
            }
            if(meetRequest)
                matches.Add(Event);
        }
        return matches;
    }

    /// <summary>
    /// Applies the same filters as LookUpWorldEvents with three differences: only events with index
    /// 0 or below qualify, world time is not range-checked and WorldTimeMax must instead be exactly
    /// -2, and the scene is compared against the static GameManage.gameState rather than
    /// GetCurrMainGameState().
    /// </summary>
    public List<WorldEventsModel.WorldEventsSt> LookUpLoopWorldEvents(PersonModel.PersonSt Person)
    {
        List<WorldEventsModel.WorldEventsSt> matches = new List<WorldEventsModel.WorldEventsSt>();
        bool meetRequest = true;
        foreach (WorldEventsModel.WorldEventsSt Event in WorldEventsBank)
        {
            meetRequest = true;
            //Index
            if (Event.index > 0)
            {
                meetRequest = false;
                continue;
            }
            //person
            if (Person.index != 0 && Person.index != Event.PersonIndex)
            {
                meetRequest = false;
                continue;
            }
            //World week
            if (Event.WorldTimeMax != -2)
            {
                meetRequest = false;
                continue;
            }
            //Project week
            if (!isDataInRange(GameManage.instance.GetProjectWeek(), Event.ProjectWeekMin, Event.ProjectWeekMax))
            {
                meetRequest = false;
                continue;
            }
            //gameStage
            if (Event.LimitgameStage != QuestionModel.Stage.all && QuestionModel.gameStage != Event.LimitgameStage)
            {
                meetRequest = false;
                continue;
            }
            //scence
            if (Event.LimitScence != GameManage.GameState.all && Event.LimitScence != GameManage.gameState)
            {
                meetRequest = false;
                continue;
            }
            //gongsizongzichan
            if (!isDataInRange(QuestionModel.instance.CompanyAssets, Event.CompanyAssestMin, Event.CompanyAssestMax))
            {
                meetRequest = false;
                continue;
            }
            //personData
            for (int i = 0; i < PersonModel.PersonDataCount; i++)
            {
                if (!isDataInRange(Person.Data[i], Event.LimitPersonData[i, 0], Event.LimitPersonData[i, 1]))
                {
                    meetRequest = false;
                    break;
                }
            }
            if (!meetRequest) continue;
            //projectData
            for (int i = 0; i < QuestionModel.dataCount; i++)
            {
                if (!isDataInRange(QuestionModel.currentData[i], Event.LimitProjectData[i, 0], Event.LimitProjectData[i, 1]))
                {
                    meetRequest = false;
                    break;
                }
            }
            if (!meetRequest) continue;
            //gonsiyuelirun
            if (Event.profitMax == -1)
            {
                if (QuestionModel.instance.GameProfit < Event.profitMin)
                {
                    meetRequest = false;
                }
            }
            else if (QuestionModel.instance.GameProfit < Event.profitMin || QuestionModel.instance.GameProfit > Event.profitMax)
            {
                meetRequest = false;
            }
            if (!meetRequest) continue;

            //pre
            if (Event.preQuestions.Count > 0)
            {

                for (int i = 0; i < Event.preQuestions.Count; i++)
                {
                    if (!QuestionModel.instance.isTiggerQuestion(Event.preQuestions[i]))
                    {
                        meetRequest = false;
                        break;
                    }
                }
            }
            if (!meetRequest) continue;

            //repel
            if (Event.repelQuestions.Count > 0)
            {
                for (int i = 0; i < Event.repelQuestions.Count; i++)
                {
                    if (QuestionModel.instance.isTiggerQuestion(Event.repelQuestions[i]))
                    {
                        meetRequest = false;
                        break;
                    }
                }
            }
            if (!meetRequest) continue;
            //para
            bool[] isTrigger = new bool[Event.paraPreQuestions.Count];
            if (Event.paraPreQuestions.Count > 0)
            {
                for (int i = 0; i < Event.paraPreQuestions.Count; i++)
                {
                    if (QuestionModel.instance.isTiggerQuestion(Event.paraPreQuestions[i]))
                    {
                        isTrigger[i] = true;
                        break;
                    }
                    isTrigger[i] = false;
                }
                bool hasTrigger = false;
                for (int i = 0; i < isTrigger.Length; i++)
                {
                    if (isTrigger[i] == true)
                    {
                        hasTrigger = true;
                    }
                }
                if (!hasTrigger)
                {
                    meetRequest = false;
                }
            }

            if (meetRequest)
                matches.Add(Event);
        }
        return matches;
    }

    /// <summary>
    /// Inclusive range test in which a Max of -1 means no upper bound, so -1 cannot act as a real
    /// upper limit: Data 7 with Min 5 returns true for Max -1 and false for Max 6.
    /// </summary>
    public bool isDataInRange(float Data, float Min, float Max)
    {
        if(Max == -1)
        {
            if(Data >= Min)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        if(Data >= Min && Data <= Max)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Builds the candidate pool, draws one event by weight and returns a copy with its dialog
    /// placeholders filled. Special dialogue events join only the normal matches; loop events are
    /// used only when that combined pool is empty, and then replace it.
    /// </summary>
    public WorldEventsSt GetWorldEvent(PersonModel.PersonSt Person)
    {
        WorldEventsSt targetWorldEvent = new WorldEventsSt();
        //random from in bank
        List<WorldEventsSt> targetBank = LookUpWorldEvents(Person);
        //从带有SpectialEvent的从新加入事件池中
        List<SpecialEventModel.SpecialEventSt> tempList = SpecialEventModel.instance.LookupSpecialEvent(
                                            SpecialEventModel.e_EventTypeE.Dialogue,Person);
        foreach (SpecialEventModel.SpecialEventSt se in tempList)
        {
            // Special events are converted into WorldEventsSt with this person's index, so they
            // take part in the weighted draw like bank events.
            targetBank.Add(SpecialEventModel.instance.SEToWorldEvent(se, Person.index));
        }
        if (targetBank.Count == 0)
        {
            targetBank = LookUpLoopWorldEvents(Person);
        }

        // weightMax first holds the total weight, then is reset and reused as the running
        // cumulative sum for the draw.
        float weightMax = 0;
        foreach (WorldEventsSt Event in targetBank)
        {
            weightMax += Event.Weight;
        }


        var rand = UnityEngine.Random.Range(0f, weightMax);
        weightMax = 0;


        // Roulette selection: with weights 2, 3 and 5 the total is 10; a draw of 4.2 passes the
        // first event (cumulative 2) and picks the second (cumulative 5, which is at least 4.2).
        // If every weight is 0 the draw is 0 and the first event is chosen.
        foreach (WorldEventsSt Event in targetBank)
        {
            weightMax += Event.Weight;
            if (weightMax >= rand)
            {
                targetWorldEvent = standardEvent(Event, Person.name);
                return targetWorldEvent;
            }
        }

        //保险
        targetWorldEvent = standardEvent(GetEventByIndex(-1), Person.name);
        // Reached, for example, when the pool is empty, since the draw loop then adds nothing; the
        // event stored under index -1 is used instead.
        return targetWorldEvent;
    }

    /// <summary>
    /// Returns a copy of m_Event with only Dialog rewritten, so the bank entry keeps its
    /// placeholders while its arrays and lists stay shared with the copy. Replacements are plain,
    /// case-sensitive substring matches run in this order, and m_Name is passed to findEmploy for
    /// the three employee placeholders.
    /// </summary>
    public WorldEventsSt standardEvent(WorldEventsSt m_Event,string m_Name)
    {
        WorldEventsSt result = m_Event;
        result.Dialog = ReplaceStr(result.Dialog, "%CompanyName", QuestionModel.instance.companyName);
        result.Dialog = ReplaceStr(result.Dialog, "%GameName", "《" + QuestionModel.instance.gameName + "》");
        // findEmploy is called for each employee placeholder whether or not the dialog contains
        // it, and the name of its result is read each time.
        result.Dialog = ReplaceStr(result.Dialog, "%ProjectMax", QuestionModel.instance.findEmploy(PersonModel.vocation.Program, "max", m_Name).name);
        result.Dialog = ReplaceStr(result.Dialog, "%OperaRand", QuestionModel.instance.findEmploy(PersonModel.vocation.Opera, "rand", m_Name).name);
        result.Dialog = ReplaceStr(result.Dialog, "%DesignRand", QuestionModel.instance.findEmploy(PersonModel.vocation.Design, "rand", m_Name).name);
        // %financ becomes QuestionModel.FinancRes() formatted by UIManager.dataNormali with the
        // argument 1.
        result.Dialog = ReplaceStr(result.Dialog, "%financ", UIManager.instance.dataNormali(QuestionModel.instance.FinancRes(), 1));//回合结算资金查看
        
        return result;            
    }

    /// <summary>
    /// Uses string.Replace, which replaces every occurrence and throws when m_String is null or
    /// m_GoalStr is null or empty.
    /// </summary>
    public string ReplaceStr(string m_String, string m_GoalStr, string m_RepStr)
    {
        return m_String.Replace(m_GoalStr, m_RepStr);
    }

    /// <summary>
    /// Indices above 50000 are resolved through SpecialEventModel and converted with person index
    /// 0; the rest are looked up in the bank. When nothing matches, List.Find returns a default
    /// WorldEventsSt, with index 0 and null text, arrays and lists.
    /// </summary>
    public WorldEventsSt GetEventByIndex(int EventIndex)
    {
        if(EventIndex > 50000)
        {
            return SpecialEventModel.instance.SEToWorldEvent(SpecialEventModel.instance.GetSEByIndex(EventIndex),0);
        }
        WorldEventsSt targetEvent = WorldEventsBank.Find(delegate (WorldEventsModel.WorldEventsSt Event)
       {
            if (Event.index == EventIndex) return true; else return false;
        });
        return targetEvent;
    }

}
