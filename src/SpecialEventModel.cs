/*
 * Loads a comma-separated table of special events from a Unity Resources text asset into an
 * in-memory list, filters that list by event kind, game stage and a per-row limit function, and
 * runs a per-answer callback. Limit and answer functions are found by name through reflection on
 * this class, so the LimitFunc and AnsFunc columns must name public static methods here, such as
 * the l_ and a_ methods below. Awake sets the singleton, and InitModel must run before
 * LookupSpecialEvent or GetSEByIndex can find anything. The l_ checks read QuestionModel trigger
 * records, AdsManager video state and current project data. a_ShowAds plays a reward video and
 * grants a reward inside a message box callback.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 特殊事件Model
/// </summary>
public class SpecialEventModel : MonoBehaviour
{
    public  SpecialEventModel() { }

    /// <summary>
    /// Kind of event a row belongs to. Column 1 of each data row must spell one of these names
    /// exactly, because the two-argument Enum.Parse is case-sensitive and throws on anything else.
    /// </summary>
    public enum e_EventTypeE
    {
        Question,
        Dialogue
    }

    /// <summary>
    /// Awake assigns this to whichever component awoke most recently. It stays null until some
    /// instance has awoken.
    /// </summary>
    public static SpecialEventModel instance;
    /// <summary>
    /// InitSpecialEventBank fills this in file order. It may hold duplicate Index values, and
    /// GetSEByIndex returns the first one.
    /// </summary>
    public List<SpecialEventSt> SpecialEventBank = new List<SpecialEventSt>();
    /// <summary>
    /// Resources path without an extension, so the asset must sit under a Resources folder at
    /// Config/SpecialEventBank.
    /// </summary>
    private string SpecialEventaPathName = "Config/SpecialEventBank";
    // Start is called before the first frame update
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Rebuilds the bank. Calling it again clears and reloads rather than appending.
    /// </summary>
    public void InitModel()
    {
        InitSpecialEventBank();
    }

    private void InitSpecialEventBank()
    {
        bool debugOpen;
        debugOpen = false;
        // Clearing first keeps a reload from doubling every event.
        if (SpecialEventBank.Count > 0)
        {
            SpecialEventBank.Clear();
        }
        List<string[]> rows = new List<string[]>();
        TextAsset bindAsset = Resources.Load<TextAsset>(SpecialEventaPathName);

        // A missing asset leaves the bank empty, so later lookups just return no events.
        if (!bindAsset)
        {
            Debug.Log("QuestionBank file open failed");
            return;
        }
        // Only CRLF separates lines. A file saved with bare LF endings yields a single line, the
        // whole file lands in rows[0], and the data loop below finds nothing.
        string[] lines = bindAsset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        for (int i = 0; i < lines.Length; i++)//存入到列表中
        {
            // Cells are split on every comma with no quoting, so question or answer text cannot
            // contain a comma without shifting all later columns.
            rows.Add(lines[i].Split(','));
        }

        // Rows 0 and 1 are treated as header rows and skipped.
        for (int i = 2; i < rows.Count; i++)
        {
            int column;
            // Rows whose first cell is not an integer are skipped without failing the load. This
            // includes the single empty cell left by a trailing CRLF.
            if (int.TryParse(rows[i][0], out column))//安全类型转换
            {
                SpecialEventSt specialEvent;
                specialEvent.Index = column;
                // From here, column walks 1 through 13 in a fixed order: type, question type,
                // weight, stage, limit function and parameter, question text, then text, function
                // and parameter for each of the two answers. For example, a row starting
                // 7,Dialogue, gives Index 7 and EventType Dialogue. A row with fewer than 14 cells
                // throws IndexOutOfRangeException and aborts the rest of the load.
                column = 1;

                specialEvent.EventType = (e_EventTypeE)System.Enum.Parse(typeof(e_EventTypeE), rows[i][column]);
                column++;
                specialEvent.QuestionType = (QuestionModel.EventType)System.Enum.Parse(typeof(QuestionModel.EventType), rows[i][column]);
                column++;

                // float.Parse uses the current culture, so the decimal separator in the weight is
                // read according to that culture. A non-number throws.
                specialEvent.Weight = float.Parse(rows[i][column]);

                column++;


                specialEvent.LimitStage = (QuestionModel.Stage)System.Enum.Parse(typeof(QuestionModel.Stage), rows[i][column]);
                column++;
                specialEvent.LimitFunc = rows[i][column];
                column++;
                specialEvent.LimitFuncPara = rows[i][column];
                column++;
                specialEvent.Question = rows[i][column];
                column++;
                specialEvent.Ans1 = rows[i][column];
                column++;
                specialEvent.Ans1Func = rows[i][column];
                column++;
                specialEvent.Ans1FuncPara = rows[i][column];
                column++;
                specialEvent.Ans2 = rows[i][column];
                column++;
                specialEvent.Ans2Func = rows[i][column];
                column++;
                specialEvent.Ans2FuncPara = rows[i][column];
                column++;
                
                if (debugOpen == true)
                {
                    Debug.Log("SpecialEventBank index = " + specialEvent.Index);
                }
                SpecialEventBank.Add(specialEvent);

            }
        }
    }
    /// <summary>
    /// Returns, in bank order, every loaded event of the requested kind that passes two tests: its
    /// stage limit matches QuestionModel.gameStage, and its named limit function returns true.
    /// m_Para goes to that function as its third argument, so callers must supply a boxed
    /// PersonModel.PersonSt for any l_ method shown here.
    /// </summary>
    public List<SpecialEventSt> LookupSpecialEvent(e_EventTypeE m_EventType, object m_Para)
    {
        List<SpecialEventSt> SESearch = new List<SpecialEventSt>();
        System.Type aType = typeof(SpecialEventModel);

        for (int i = 0; i < SpecialEventBank.Count; i++)
        {
            if (SpecialEventBank[i].EventType == m_EventType)
            {
                if (m_EventType == e_EventTypeE.Dialogue)
                {

                    // For Dialogue lookups, this cast throws InvalidCastException unless m_Para
                    // holds a PersonModel.PersonSt.
                    m_Para = (PersonModel.PersonSt)m_Para;
                }
                bool isLimit;
                isLimit = true;
                // Stage all leaves isLimit true, so the row goes straight to its limit function.
                if (SpecialEventBank[i].LimitStage == QuestionModel.Stage.all)
                {

                }
                else if (SpecialEventBank[i].LimitStage == QuestionModel.Stage.Game)
                {
                    // Stage Game is a wildcard covering both Develop and Opera. Stage all accepts
                    // every stage, and any other stage must equal the current one exactly.
                    if (QuestionModel.gameStage == QuestionModel.Stage.Develop || QuestionModel.gameStage == QuestionModel.Stage.Opera)
                    {

                    }
                    else
                    {
                        isLimit = false;
                    }
                }
                else if (SpecialEventBank[i].LimitStage != QuestionModel.gameStage)
                {
                    isLimit = false;
                }
                if (isLimit == false)
                {
                    continue;
                }
                // GetMethod finds a public method by exact, case-sensitive name. An empty or
                // misspelled LimitFunc logs a message and drops the row instead of throwing.
                System.Reflection.MethodInfo limitMethodInfo = aType.GetMethod(SpecialEventBank[i].LimitFunc);
                if (limitMethodInfo == null)
                {
                    Debug.Log("Func " + SpecialEventBank[i].LimitFunc + " Not Found");
                    continue;
                }
                // Invoke with a null target works only for static methods, and the arguments must
                // fit the l_ signature of string, SpecialEventSt and PersonSt. An exception inside
                // the limit function arrives wrapped in TargetInvocationException and ends the
                // whole lookup.
                if ((bool)limitMethodInfo.Invoke(null, new object[] { SpecialEventBank[i].LimitFuncPara, SpecialEventBank[i], m_Para }))
                {
                    SESearch.Add(SpecialEventBank[i]);
                }
            }
        }
        return SESearch;
    }

    /// <summary>
    /// Calls the public static method named m_AnsFunc with m_Ans and m_AnsFuncPara, so an answer
    /// function must take an int and a string, as a_Nothing and a_ShowAds do. An unknown name is
    /// logged and nothing else happens.
    /// </summary>
    public void ActionSpecialEvent(int m_Ans,string m_AnsFunc,string m_AnsFuncPara,SpecialEventSt _SETemp)
    {
        System.Type aType = typeof(SpecialEventModel);
        System.Reflection.MethodInfo ansMethodInfo = aType.GetMethod(m_AnsFunc);
        if (ansMethodInfo == null)
        {
            Debug.Log("Func " + m_AnsFunc + " Not Found");
            return;
        }
        ansMethodInfo.Invoke(null, new object[] { m_Ans,m_AnsFuncPara});
    }
    /// <summary>
    /// Linear search returning the first event with the given Index. When none matches, the result
    /// is a default struct with Index 0 and null strings; only the null fields tell it apart from a
    /// real row with Index 0.
    /// </summary>
    public SpecialEventSt GetSEByIndex(int m_Index)
    {
        SpecialEventSt SEReturn = new SpecialEventSt();
        foreach (SpecialEventSt _SE in SpecialEventBank)
        {
            if (_SE.Index == m_Index)
            {
                SEReturn = _SE;
                return SEReturn;
            }
        }
        return SEReturn;
    }

    /// <summary>
    /// Builds a world event carrying the special event's index, stage limit, weight, text and
    /// answer callbacks, tagged with the given person. The four result arrays are allocated at full
    /// length but left all zero, so choosing an answer changes no person or project data directly.
    /// Any effect comes from the callback named in CallBackAns1 or CallBackAns2.
    /// </summary>
    public WorldEventsModel.WorldEventsSt SEToWorldEvent(SpecialEventSt m_SE, int m_PersonIndex)
    {
        WorldEventsModel.WorldEventsSt _WE;
        _WE = new WorldEventsModel.WorldEventsSt();
        _WE.index = m_SE.Index;
        _WE.PersonIndex = m_PersonIndex;
        _WE.Plat = "ave";

        _WE.LimitgameStage = m_SE.LimitStage;

        // Every converted event gets scene limit all, so it is not restricted by game state.
        _WE.LimitScence = GameManage.GameState.all;
        _WE.Weight = m_SE.Weight;

        _WE.Dialog = m_SE.Question;

        _WE.Ans1 = m_SE.Ans1;
        _WE.ResPersonDataAns1 = new float[PersonModel.PersonDataCount];

        _WE.ResProjectDataAns1 = new float[QuestionModel.dataCount];


        _WE.CallBackAns1 = m_SE.Ans1Func;
        _WE.CallBack1Para = m_SE.Ans1FuncPara;

        _WE.Ans2 = m_SE.Ans2;

        _WE.ResPersonDataAns2 = new float[PersonModel.PersonDataCount];

        _WE.ResProjectDataAns2 = new float[QuestionModel.dataCount];
        _WE.CallBackAns2 = m_SE.Ans2Func;
        _WE.CallBack2Para = m_SE.Ans2FuncPara;

        return _WE;
    }

    public QuestionModel.QuestionSt SEToQuestion(SpecialEventSt m_SE)
    {
        QuestionModel.QuestionSt _QT;
        _QT = new QuestionModel.QuestionSt();
        return _QT;
    }

    public SpecialEventSt WorldEventToSE(WorldEventsModel.WorldEventsSt m_WE)
    {
        SpecialEventSt _SE;
        _SE = new SpecialEventSt();
        return _SE;
    }
    public SpecialEventSt QuestionToSE(QuestionModel.QuestionSt m_Q)
    {
        SpecialEventSt _SE;
        _SE = new SpecialEventSt();
        return _SE;
    }



    /// <summary>
    /// One parsed table row, with fields filled in the same order as file columns 0 through 13.
    /// </summary>
    public struct SpecialEventSt
    {
        public int Index;
        public e_EventTypeE EventType;
        public QuestionModel.EventType QuestionType;
        public float Weight;
        public QuestionModel.Stage LimitStage;
        /// <summary>
        /// Name of a public static l_ method used by LookupSpecialEvent. LimitFuncPara is passed to
        /// it as its first argument.
        /// </summary>
        public string LimitFunc;
        public string LimitFuncPara;
        public string Question;
        public string Ans1;
        /// <summary>
        /// Name of an answer method invoked through ActionSpecialEvent, with Ans1FuncPara as its
        /// string argument. Ans2Func works the same way.
        /// </summary>
        public string Ans1Func;
        public string Ans1FuncPara;
        public string Ans2;
        public string Ans2Func;
        public string Ans2FuncPara;
    }
    //---------------------------------------------------------------------------------------
    //LimitFunc
    public static bool l_PassbyAds(string m_Para,SpecialEventSt m_SE,PersonModel.PersonSt m_Person)
    {
        // Passes only for a person whose index is -1. Each check returns at its first failure, so
        // later calls are skipped. isTiggerQuestion must report false for both keys Index*2 and
        // Index*2+1 with week 20 (for Index 7, keys 14 and 15). The ParkDailog video must then be
        // ready, and that scene's ad duration check must pass.
        bool result=false;
        if (m_Person.index != -1)
        {
            return false;
        }
        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2, week = 20 });
        if (!result)
        {
            return result;
        }

        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2 + 1, week = 20 });
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.ParkDailog));
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.ParkDailog);
        return result;
    }
    public static bool l_DeAds(string m_Para, SpecialEventSt m_SE, PersonModel.PersonSt m_Person)
    {
        // Same chain as l_PassbyAds, but it requires the Design profession, uses week 50 for both
        // trigger keys, and checks the EmployDailog video and duration.
        bool result = false;
        if (m_Person.profession != PersonModel.vocation.Design)
        {
            return false;
        }
        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2, week = 50 });
        if (!result)
        {
            return result;
        }

        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2 + 1, week = 50 });
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog));
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.EmployDailog);
        return result;
    }
    public static bool l_PrAds(string m_Para, SpecialEventSt m_SE, PersonModel.PersonSt m_Person)
    {
        // Requires the Program profession and runs the same week-50 trigger keys and EmployDailog
        // checks as l_DeAds.
        bool result = false;
        if (m_Person.profession != PersonModel.vocation.Program)
        {
            return false;
        }
        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2, week = 50 });
        if (!result)
        {
            return result;
        }

        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2+1, week = 50 });
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog));
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.EmployDailog);
        if (!result)
        {
            return result;
        }
        // The Bug value matters only after every ad check passes. Below 30 rejects, so 29 fails
        // and exactly 30 passes.
        if (QuestionModel.currentData[(int)QuestionModel.projectData.Bug] < 30)
        {
            result = false;
        }
        return result;
    }
    public static bool l_DrAds(string m_Para, SpecialEventSt m_SE, PersonModel.PersonSt m_Person)
    {
        bool result = false;
        // Requires the Draw profession; otherwise the checks match l_DeAds.
        if (m_Person.profession != PersonModel.vocation.Draw)
        {
            return false;
        }
        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2, week = 50 });
        if (!result)
        {
            return result;
        }


        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2 + 1, week = 50 });
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog));
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.EmployDailog);
        return result;
    }
    public static bool l_OpAds(string m_Para, SpecialEventSt m_SE, PersonModel.PersonSt m_Person)
    {
        bool result = false;
        // Requires the Opera profession; otherwise the checks match l_DeAds.
        if (m_Person.profession != PersonModel.vocation.Opera)
        {
            return false;
        }
        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2, week = 50 });
        if (!result)
        {
            return result;
        }


        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2 + 1, week = 50 });
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog));
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.EmployDailog);
        return result;
    }
    public static bool l_HrAds(string m_Para, SpecialEventSt m_SE, PersonModel.PersonSt m_Person)
    {
        bool result = false;
        // Matches on roleTitle text rather than profession, then runs the week-50 EmployDailog
        // checks.
        if (m_Person.roleTitle != "人力")
        {
            return false;
        }
        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2, week = 50 });
        if (!result)
        {
            return result;
        }

        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_SE.Index * 2+1, week = 50 });
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog));
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.EmployDailog);
        if (!result)
        {
            return result;
        }
        // Morale above 80 rejects, so 80 passes and 81 fails. This runs only after all ad checks
        // succeed.
        if (QuestionModel.currentData[(int)QuestionModel.projectData.Morale] > 80)
        {
            result = false;
        }
        return result;
    }



    //---------------------------------------------------------------------------------------
    //AnsFunc
    public static void a_Nothing(int m_Ans, string m_Para)
    {

    }
    /// <summary>
    /// Takes the event index, week and scene as parameters and runs the same trigger-key and
    /// duration checks the l_ methods use. Unlike them, it does not ask whether a video is ready.
    /// For m_Eindex 3 it checks keys 6 and 7.
    /// </summary>
    public bool AdsLoadCheck(int m_Eindex,int m_week,AdsManager.VideoSceneName m_VSN)
    {
        bool result = true;
        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_Eindex * 2, week = m_week });
        if (!result)
        {
            return result;
        }

        result = !QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = m_Eindex * 2 + 1, week = m_week });
        if (!result)
        {
            return result;
        }
        result = AdsManager.instance.isTimeOverforAdsDure(m_VSN);
        if (!result)
        {
            return result;
        }
        return result;
    }
    public static void a_ShowAds(int m_Ans, string m_Para)
    {
        // The AD_Click event is recorded before the switch, so a parameter matching no case is
        // still recorded but shows no video.
        YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Click, m_Para);
       

        switch (m_Para)
        {
            case "ParkDailog":
                {
                    // Only this case derives the scene from the string itself, so it relies on
                    // ParkDailog being a VideoSceneName member. The EmployDailog cases all map to
                    // the single EmployDailog scene and differ only in message and reward key.
                    AdsManager.VideoSceneName _VSN = (AdsManager.VideoSceneName)System.Enum.Parse(typeof(AdsManager.VideoSceneName), m_Para);
                    // The show time and the reward are set only in the message box callback,
                    // nested inside the video callback. Both therefore happen after the video
                    // reports back and the box's action runs. The code passed to the video
                    // callback is not inspected.
                    AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VSN), code => {
                        UIManager.instance.ShowMessageBox("获得奖励：玩家额外增加！", "确定", null, a => {
                            AdsManager.instance.setAdsShowTime(_VSN);
                            AdsManager.instance.GiveReward("Player");
                        });
                    });

                    break;
                }
            case "EmployDailogDe":
                {
                    AdsManager.VideoSceneName _VSN = AdsManager.VideoSceneName.EmployDailog;
                    AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VSN), code => {
                        UIManager.instance.ShowMessageBox("获得奖励：玩家额外增加！", "确定", null, a => {
                            AdsManager.instance.setAdsShowTime(_VSN);
                            AdsManager.instance.GiveReward("Player");
                        });
                    });
                    break;
                }
            case "EmployDailogPr":
                {
                    AdsManager.VideoSceneName _VSN = AdsManager.VideoSceneName.EmployDailog;
                    AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VSN), code => {
                        UIManager.instance.ShowMessageBox("获得奖励：问题额外减少！", "确定", null, a => {
                            AdsManager.instance.setAdsShowTime(_VSN);
                            // Reward keys used across the cases are Player, Bug, Rank, Income and
                            // Morale, each passed to GiveReward as a plain string.
                            AdsManager.instance.GiveReward("Bug");
                        });
                    });
                    break;
                }
            case "EmployDailogDr":
                {
                    AdsManager.VideoSceneName _VSN = AdsManager.VideoSceneName.EmployDailog;
                    AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VSN), code => {
                        UIManager.instance.ShowMessageBox("获得奖励：排名额外上升！", "确定", null, a => {
                            AdsManager.instance.setAdsShowTime(_VSN);
                            AdsManager.instance.GiveReward("Rank");
                        });
                    });
                    break;
                }
            case "EmployDailogOp":
                {
                    AdsManager.VideoSceneName _VSN = AdsManager.VideoSceneName.EmployDailog;
                    AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VSN), code => {
                        UIManager.instance.ShowMessageBox("获得奖励：资金额外增加！", "确定", null, a => {
                            AdsManager.instance.setAdsShowTime(_VSN);
                            AdsManager.instance.GiveReward("Income");
                        });
                    });
                    break;
                }
            case "EmployDailogHr":
                {
                    AdsManager.VideoSceneName _VSN = AdsManager.VideoSceneName.EmployDailog;
                    AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VSN), code => {
                        UIManager.instance.ShowMessageBox("获得奖励：士气额外提高！", "确定", null, a => {
                            AdsManager.instance.setAdsShowTime(_VSN);
                            AdsManager.instance.GiveReward("Morale");
                        });
                    });

                    break;
                }
        }
    }

}
