/*
 * Builds and drives the weekly channel report screen. On entry it copies stored channel and
 * company figures from QuestionModel, projects each active channel's new players, bills, income
 * and bugs, and spawns one panel per channel plus one for the company. Each panel's two buttons
 * toggle a cached change set on or off, updating the shown numbers, arrows, morale icons and
 * button sprites, and write the edited struct back into PlatDataList or SelfData. OutAnim commits
 * the edited figures to QuestionModel before the exit animation, and DestroyThis removes the
 * report game state and calls UIManager.showReport with the date values kept on entry. EnterAnim
 * must run first, since it builds all the data the buttons read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a back/timeRoundTxt child, an Animation component with UIEnterAnim and UIOutAnim clips,
/// and a scene object at the panel container path used by the two Inst methods.
/// </summary>
public class PlatReportUIControl : MonoBehaviour
{
    /// <summary>
    /// Cloned once per active channel; it must have PlatName, Bills, Income, Player and Bug rows
    /// (each with Num, Up and Down), Button1/Image, Button2/Image and Morale1 children, since all
    /// are looked up by name.
    /// </summary>
    public GameObject PlatDataPre;
    /// <summary>
    /// Cloned once for the company; besides the CompanyName, PersonCost, Income, Reward and Bug
    /// rows it needs both Morale1 and Morale2, because company morale is split by sign across the
    /// two.
    /// </summary>
    public GameObject SelfDataPre;

    /// <summary>
    /// Added to GameManage's states in EnterAnim and removed in DestroyThis, so the two calls must
    /// stay paired.
    /// </summary>
    GameManage.GameState currGameState = GameManage.GameState.Report;
    private string _TimePass;
    /// <summary>
    /// Kept from EnterAnim so DestroyThis can pass them on to UIManager.showReport.
    /// </summary>
    private int yearCurr;
    private int monthCurr;
    private int weekCurr;
    private int weekPass;

    /// <summary>
    /// One entry per channel with isOnPlat set, rebuilt by InitData. Entries are structs, so a
    /// handler copies one out, edits it and must store it back by index, or the edit is lost.
    /// </summary>
    public List<m_PlatData> PlatDataList = new List<m_PlatData>();
    /// <summary>
    /// Edited in place by OnSelfSolve and through a copy in OnReward, then committed by
    /// balancePlatReport.
    /// </summary>
    public m_SelfData SelfData;

    /// <summary>
    /// Per-button deltas computed on a button's first click and reused on every later toggle, so
    /// switching off subtracts exactly what switching on added. The company handlers reuse field
    /// names: Income holds the person-cost change and Player holds the reward.
    /// </summary>
    public struct ChangeData
    {
        public float Bills;
        public float Income;
        public float Player;
        public float Bug;
        public float Morale;
    }

    public struct PlatStanddata
    {
        public string PlatName;
        /// <summary>
        /// Three multipliers indexed by a channel's Level, so Level must be 0, 1 or 2.
        /// </summary>
        public float[] ratio;
    }

    /// <summary>
    /// Last feeds the up/down arrows, Save holds the stored figures before projection and is passed
    /// back on commit, and Curr is what the panel shows and the buttons edit.
    /// </summary>
    public struct m_PlatData
    {
        public QuestionModel.PlatDataSt LastPlatData;
        public QuestionModel.PlatDataSt SavePlatData;
        public QuestionModel.PlatDataSt CurrPlatData;
        public ChangeData Button1ChangeData;
        public ChangeData Button2ChangeData;
    }

    public struct m_SelfData
    {
        public QuestionModel.SelfSaveData LastSelfData;
        public QuestionModel.SelfSaveData SaveSelfData;
        public QuestionModel.SelfSaveData CurrSelfData;
        public ChangeData Button1ChangeData;
        public ChangeData Button2ChangeData;
    }
    private void Start()
    {

    }
    // Update is called once per frame
    private void Update()
    {
    }
    /// <summary>
    /// Order matters: the Report state is registered and InitData builds every panel before the
    /// enter animation plays; m_weekCurr is floored to an int.
    /// </summary>
    public void EnterAnim(string timePass, int m_yearCurr, int m_monthCurr, float m_weekCurr, int m_weekPass)
    {
        GameManage.instance.AddGameState(currGameState);

        InitData();
        transform.Find("back/timeRoundTxt").GetComponent<Text>().text = timePass;

        _TimePass = timePass;
        yearCurr = m_yearCurr;
        monthCurr = m_monthCurr;
        weekCurr = Mathf.FloorToInt(m_weekCurr);
        weekPass = m_weekPass;

        GetComponent<Animation>().Play("UIEnterAnim");
    }

    /// <summary>
    /// 初始化测试数据
    /// </summary>
    public void InitTestData()
    {
        #region PlatData
        // Fills QuestionModel with fixed channel and company figures so the screen can be tried
        // without saved data. It appends, so a second call duplicates the channels, and it must
        // run before InitData to be seen.
        QuestionModel.PlatDataSt PlatDataSt;

        //设置每个hardcore上渠道数据
        PlatDataSt = new QuestionModel.PlatDataSt();
        PlatDataSt.PlatName = "hardcore";
        PlatDataSt.isOnPlat = true;
        PlatDataSt.Level = 0;

        //设置为当前分游戏合作渠道数据
        PlatDataSt.Bills = 20000000;
        PlatDataSt.Income = 10000000;
        PlatDataSt.Player = 200000;
        PlatDataSt.Bug = 3;
        PlatDataSt.Morale = 20;
        PlatDataSt.Division = 0.5f;
        PlatDataSt.isSolveBug = false;
        PlatDataSt.isAdvert = false;
        QuestionModel.instance.CurrPlatList.Add(PlatDataSt);


        // Only the fields set below change before the second Add; the name, isOnPlat and other
        // fields keep the values used for the current entry.
        PlatDataSt.Level = 0;
        PlatDataSt.Bills = 10000000;
        PlatDataSt.Income = 1500000;
        PlatDataSt.Player = 0;
        PlatDataSt.Bug = 5;
        PlatDataSt.Morale = 15;
        PlatDataSt.Division = 0.5f;
        PlatDataSt.isSolveBug = false;
        PlatDataSt.isAdvert = false;
        //设置为上周合作渠道数据
        QuestionModel.instance.LastPlatList.Add(PlatDataSt);

        //设置每个tenge上渠道数据
        PlatDataSt = new QuestionModel.PlatDataSt();
        PlatDataSt.isOnPlat = true;
        PlatDataSt.Bills = 20000000;
        PlatDataSt.Income = 10000000;
        PlatDataSt.isSolveBug = false;
        PlatDataSt.isAdvert = false;

        //设置为当前分游戏合作渠道数据
        PlatDataSt.PlatName = "tenge";
        PlatDataSt.Level = 2;
        PlatDataSt.Player = 7000;
        PlatDataSt.Morale = 5;
        PlatDataSt.Division = 0.7f;
        PlatDataSt.Bug = 5;
        QuestionModel.instance.CurrPlatList.Add(PlatDataSt);

        // Level and Division are not reset, so the last-week tenge entry keeps Level 2 and
        // Division 0.7 from above.
        PlatDataSt.isOnPlat = true;
        PlatDataSt.PlatName = "tenge";

        PlatDataSt.Bills = 20000;
        PlatDataSt.Income = 10000;
        PlatDataSt.Player = 0;
        PlatDataSt.Bug = 10;
        PlatDataSt.Morale = -10;
        PlatDataSt.isSolveBug = false;
        PlatDataSt.isAdvert = false;
        //设置为上周合作渠道数据
        QuestionModel.instance.LastPlatList.Add(PlatDataSt);
        #endregion

        #region self Data
        QuestionModel.SelfSaveData SelfSaveData;
        SelfSaveData = new QuestionModel.SelfSaveData();

        SelfSaveData.PersonCost = 50000;
        SelfSaveData.Player = 7000;
        SelfSaveData.Income = 20000;
        SelfSaveData.Reward = 0;
        SelfSaveData.Bug = 10;
        SelfSaveData.Morale = 80;
        SelfSaveData.isSolveBug = false;
        SelfSaveData.isReward = false;
        QuestionModel.instance.LastSelfData = SelfSaveData;

        #endregion

        // Index 8 is the value InitSelfData reads as PersonCost.
        QuestionModel.currentData[8] = 60000;
        QuestionModel.currentData[2] = 34;
        QuestionModel.currentData[3] = 80;

    }
    /// <summary>
    /// 获得渠道标准数据
    /// </summary>
    public PlatStanddata GetPlatStandData(string m_PlatName)
    {
        // An unknown name falls to default and leaves both fields null, so InitPlatData would fail
        // when indexing ratio; only these six names are handled.
        PlatStanddata data = new PlatStanddata();
        switch (m_PlatName)
        {
            case "hardcore": data.PlatName = m_PlatName; data.ratio = new float[] { 0.8f, 2.4f, 6f }; break;
            case "tenge": data.PlatName = m_PlatName; data.ratio = new float[] { 0.8f, 6.4f, 17f }; break;
            case "10s": data.PlatName = m_PlatName; data.ratio = new float[] { 1.2f, 2.1f, 4f }; break;
            case "2333": data.PlatName = m_PlatName; data.ratio = new float[] { 0.4f, 1f, 2f }; break;
            case "HY": data.PlatName = m_PlatName; data.ratio = new float[] { 1f, 1.7f, 4f }; break;
            case "self": data.PlatName = m_PlatName; data.ratio = new float[] { 1f, 1.5f, 2.5f }; break;
            default: break;
        }
        return data;
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()
    {
        // Panels from an earlier call are not removed, so calling InitData again spawns a second
        // set.
        PlatDataList = new List<m_PlatData>();

        foreach (QuestionModel.PlatDataSt item in QuestionModel.instance.CurrPlatList)
        {
            // Channels with isOnPlat false get neither an entry nor a panel, so balancePlatReport
            // skips them too.
            if (item.isOnPlat)
            {
                m_PlatData _m_PlatData = new m_PlatData();
                _m_PlatData.LastPlatData = QuestionModel.instance.GetLastPlatData(item.PlatName);            //上周数据
                _m_PlatData.SavePlatData = QuestionModel.instance.GetCurrPlatData(item.PlatName);            //上周的当前数据
                // The projection starts from Save, not Last, so the arrows compare the projected
                // figures with last week's.
                _m_PlatData.CurrPlatData = InitPlatData(_m_PlatData.SavePlatData);                           //进入页面时的当前数据
                _m_PlatData.Button1ChangeData = new ChangeData();
                _m_PlatData.Button2ChangeData = new ChangeData();

                PlatDataList.Add(_m_PlatData);
                InstPlatPlane(_m_PlatData);
            }

        }
        //self
        SelfData = new m_SelfData(); ;
        SelfData.LastSelfData = QuestionModel.instance.GetLastSelfData();
        SelfData.SaveSelfData = QuestionModel.instance.GetCurrSelfData();
        // The company gets no projection: its current figures start equal to the stored ones.
        SelfData.CurrSelfData = SelfData.SaveSelfData;
        SelfData.Button1ChangeData = new ChangeData();
        SelfData.Button2ChangeData = new ChangeData();
        InstSelfPlane(SelfData);



    }
    /// <summary>
    /// 计算渠道的当前数据
    /// </summary>
    public QuestionModel.PlatDataSt InitPlatData(QuestionModel.PlatDataSt m_PlatData)
    {
        // Starts from a copy of the input, so name, Level, Division and isOnPlat carry over; only
        // the fields assigned below change.
        QuestionModel.PlatDataSt data = m_PlatData;
        PlatStanddata standData = GetPlatStandData(data.PlatName);
        // Intensity is currentData[6] / 15 capped at 30, so for a non-negative input the
        // multiplier runs from 1 to 1.3; e.g. 300 gives 20 and a 1.2 factor.
        float MarketingIntensity = QuestionModel.currentData[6] / 15;
        MarketingIntensity = (MarketingIntensity > 30 ? 30 : MarketingIntensity);

        // Both factors come from currentData[4]: half of it, taken as a percentage, is added for
        // players and subtracted for ARPU, so raising it trades revenue per player for new
        // players.
        float reputationUserFactor = 1 + QuestionModel.currentData[4] / 2 / 100;
        float reputationArpuFactor = 1 - QuestionModel.currentData[4] / 2 / 100;

        // The standard new-user rate scaled by the channel's Level ratio, marketing, the ParaG of
        // the GameScaleData entry picked by gameScale, and the reputation factor.
        float currDNUStand = QuestionModel.instance.DNUStand * standData.ratio[m_PlatData.Level] * ((100 + MarketingIntensity) / 100)
            * QuestionModel.instance.GameScaleData[(int)QuestionModel.instance.gameScale].ParaG * reputationUserFactor;
        float currARPUStand = QuestionModel.instance.ARPUStand * ((100 + MarketingIntensity) / 100) * reputationArpuFactor;

        float dnu = currDNUStand * GameManage.instance.reportUnit * 3;
        // The stability coefficient is 100 minus currentData[4], clamped to 80..120, and 40% of
        // players scaled by it churn; e.g. currentData[4] = 30 gives 70, clamped to 80, so 10000
        // players lose 3200.
        float ClienteleStableCoefficient =100- QuestionModel.currentData[4];
        ClienteleStableCoefficient= (ClienteleStableCoefficient > 120 ? 120 : ClienteleStableCoefficient);
        ClienteleStableCoefficient = (ClienteleStableCoefficient < 80 ? 80 : ClienteleStableCoefficient);
        float churn = m_PlatData.Player * 0.4f *(ClienteleStableCoefficient/100);


        // Player first, then Bills from the new Player over the same reportUnit * 3 span, then
        // Income as the Division share of Bills; each line uses the one before.
        data.Player = m_PlatData.Player + dnu - churn;
        // Morale and both button flags start cleared so the panel opens with both buttons off.
        data.Morale = 0;
        data.Bills = data.Player * currARPUStand * GameManage.instance.reportUnit * 3;
        data.Income = data.Bills * m_PlatData.Division;
        data.Bug = m_PlatData.Bug + 8;
        data.isSolveBug = false;
        data.isAdvert = false;
        return data;
    }
    /// <summary>
    /// 实例化渠道饼
    /// </summary>
    public void InstPlatPlane(m_PlatData m_PlatData)
    {
        // worldPositionStays is false so the clone keeps its local layout in the container, which
        // is found by absolute path on each call.
        GameObject Panel = Instantiate(PlatDataPre, Vector2.zero, Quaternion.identity);
        Panel.transform.SetParent(GameObject.Find("Canvas/Gen/PlatReportPanel/back/RankPanel/mask/PlatPanel").transform, false);
        Panel.name = "PlatPanel";
        // Last sibling keeps panels in PlatDataList order, with the company panel added after
        // them.
        Panel.transform.SetAsLastSibling();
        //设置数据
        SetPlatData(Panel, m_PlatData);
        SetButtonState(Panel, 1, m_PlatData.CurrPlatData.isSolveBug);//按钮样式更换
        // The listener captures a copy of this entry, but the handlers use only its channel name
        // to look up the live entry in PlatDataList.
        AddButtonLis(Panel, 1, OnPlatSolve, m_PlatData);//添加按钮监听(属性随实例化改变，这里写了)
        SetButtonState(Panel, 2, m_PlatData.CurrPlatData.isAdvert);//按钮样式更换
        AddButtonLis(Panel, 2, OnAdvert, m_PlatData);//添加按钮监听(属性随实例化改变，这里写了)
        SetMorale(Panel, 1, 0);//没有士气值的时候，隐藏士气图标
    }
    //根据传进来的饼数据设置数值
    public void SetPlatData(GameObject obj, m_PlatData m_PlatData)
    {
        obj.transform.Find("PlatName").GetComponent<Text>().text = QuestionModel.instance.GetPlatName(m_PlatData.CurrPlatData.PlatName);
        SetOneData(obj, "Bills", m_PlatData.CurrPlatData.Bills, m_PlatData.LastPlatData.Bills);
        SetOneData(obj, "Income", m_PlatData.CurrPlatData.Income, m_PlatData.LastPlatData.Income);
        SetOneData(obj, "Player", m_PlatData.CurrPlatData.Player, m_PlatData.LastPlatData.Player);
        SetOneData(obj, "Bug", m_PlatData.CurrPlatData.Bug, m_PlatData.LastPlatData.Bug);
    }
    //修改每个饼某条变化的数值
    public void SetOneData(GameObject obj, string m_ChildPath, float m_Data, float m_LastData)
    {
        // Ties count as a rise, so an unchanged value shows Up; Down is shown with a y scale of
        // -1, which flips it.
        obj.transform.Find(m_ChildPath + "/Num").GetComponent<Text>().text = UIManager.instance.dataNormali(m_Data, 1);
        if (m_Data >= m_LastData)
        {
            obj.transform.Find(m_ChildPath + "/Up").GetComponent<RectTransform>().localScale = new Vector2(1, 1);
            obj.transform.Find(m_ChildPath + "/Down").GetComponent<RectTransform>().localScale = new Vector2(0, 0);
        }
        else
        {
            obj.transform.Find(m_ChildPath + "/Up").GetComponent<RectTransform>().localScale = new Vector2(0, 0);
            obj.transform.Find(m_ChildPath + "/Down").GetComponent<RectTransform>().localScale = new Vector2(1, -1);
        }
    }
    public void SetButtonState(GameObject obj, int m_ButtonNum, bool m_ButtonState)
    {//修改指定按钮的样式
        Sprite spr;
        // Loads the sprite through Resources on every call: the pressed sprite when the flag is
        // true, the normal one otherwise.
        if (m_ButtonState == true)
        {
            spr = Resources.Load("NewUI/Button_Down", typeof(Sprite)) as Sprite;
        }
        else
        {
            spr = Resources.Load("NewUI/Button", typeof(Sprite)) as Sprite;
        }
        obj.transform.Find("Button" + m_ButtonNum + "/Image").GetComponent<Image>().sprite = spr;
    }
    //添加按钮监听
    public void AddButtonLis(GameObject obj, int m_ButtonNum, UnityEngine.Events.UnityAction<GameObject, m_PlatData> m_callback, m_PlatData m_PlatData)
    {
        // Each call adds another listener, so calling it twice for one button would run the
        // handler twice per click.
        obj.transform.Find("Button" + m_ButtonNum + "/Image").GetComponent<Button>().onClick.AddListener((() =>
        {
            UIManager.instance.PlayOnButtonAudio();
            m_callback(obj, m_PlatData);
        }));
    }

    /// <summary>
    /// 计算自身的当前数据
    /// </summary>
    public QuestionModel.SelfSaveData InitSelfData()
    {
        QuestionModel.SelfSaveData data = new QuestionModel.SelfSaveData();

        // Builds fresh company figures from currentData[8] and QuestionModel's getters, with
        // Morale and Reward at zero.
        data.PersonCost = QuestionModel.currentData[8];
        data.Player = QuestionModel.instance.GetSelfPlayer();
        data.Income = QuestionModel.instance.GetSelfIncome(data.Player);
        data.Bug = QuestionModel.instance.GetSelfBug();
        data.Morale = 0;
        data.Reward = 0;
        return data;
    }
    /// <summary>
    /// 实例化自身饼
    /// </summary>
    public void InstSelfPlane(m_SelfData m_SelfData)
    {
        GameObject Panel = Instantiate(SelfDataPre, Vector2.zero, Quaternion.identity);
        Panel.transform.SetParent(GameObject.Find("Canvas/Gen/PlatReportPanel/back/RankPanel/mask/PlatPanel").transform, false);
        Panel.name = "SelfPanel";
        Panel.transform.SetAsLastSibling();
        // The company handlers ignore their plat argument and work on SelfData, so a default entry
        // is passed only to fit AddButtonLis.
        m_PlatData emptyPlatData = new m_PlatData();
        //设置数据
        SetSelfData(Panel, m_SelfData);
        SetButtonState(Panel, 1, m_SelfData.CurrSelfData.isSolveBug);//按钮样式更换
        AddButtonLis(Panel, 1, OnSelfSolve, emptyPlatData);//添加按钮监听(属性随实例化改变，这里写了)
        SetButtonState(Panel, 2, m_SelfData.CurrSelfData.isReward);//按钮样式更换
        AddButtonLis(Panel, 2, OnReward, emptyPlatData);//添加按钮监听(属性随实例化改变，这里写了)
        SetMorale(Panel, 1, 0);//没有士气值的时候，隐藏士气图标
        // Both icons start hidden, since company morale uses icon 1 when positive and icon 2 when
        // negative.
        SetMorale(Panel, 2, 0);//没有士气值的时候，隐藏士气图标
    }
    //根据传进来的饼数据设置数值
    public void SetSelfData(GameObject obj, m_SelfData m_SelfData)
    {
        obj.transform.Find("CompanyName").GetComponent<Text>().text = QuestionModel.instance.companyName;
        SetOneData(obj, "PersonCost", m_SelfData.CurrSelfData.PersonCost, m_SelfData.LastSelfData.PersonCost);
        SetOneData(obj, "Income", m_SelfData.CurrSelfData.Income, m_SelfData.LastSelfData.Income);
        SetOneData(obj, "Reward", m_SelfData.CurrSelfData.Reward, m_SelfData.LastSelfData.Reward);
        SetOneData(obj, "Bug", m_SelfData.CurrSelfData.Bug, m_SelfData.LastSelfData.Bug);
    }
    /// <summary>
    /// A positive value shows the icon with Up, a negative one shows it with the flipped Down, and
    /// zero hides the whole MoraleN object.
    /// </summary>
    public void SetMorale(GameObject obj, int m_MoraleNum, float m_Morale)
    {
        //获得士气值
        if (m_Morale > 0)
        {
            obj.transform.Find("Morale" + m_MoraleNum).GetComponent<RectTransform>().localScale = new Vector2(1, 1);
            obj.transform.Find("Morale" + m_MoraleNum + "/Up").GetComponent<RectTransform>().localScale = new Vector2(1, 1);
            obj.transform.Find("Morale" + m_MoraleNum + "/Down").GetComponent<RectTransform>().localScale = new Vector2(0, 0);
        }//失去士气值
        else if (m_Morale < 0)
        {
            obj.transform.Find("Morale" + m_MoraleNum).GetComponent<RectTransform>().localScale = new Vector2(1, 1);
            obj.transform.Find("Morale" + m_MoraleNum + "/Up").GetComponent<RectTransform>().localScale = new Vector2(0, 0);
            obj.transform.Find("Morale" + m_MoraleNum + "/Down").GetComponent<RectTransform>().localScale = new Vector2(1, -1);
        }//没有士气值
        else
        {
            obj.transform.Find("Morale" + m_MoraleNum).GetComponent<RectTransform>().localScale = new Vector2(0, 0);
        }
    }
    /// <summary>
    /// 计算渠道解决bug按钮影响的数据
    /// </summary>
    public void OnPlatSolve(GameObject obj, m_PlatData m_PlatData)
    {
        //查找
        m_PlatData _m_PlatData = PlatDataList.Find(a => a.CurrPlatData.PlatName == m_PlatData.CurrPlatData.PlatName);

        //首次实例Button1ChangeData中值为0
        if (_m_PlatData.Button1ChangeData.Bug == 0)
        {
            // Bug change is minus the bug count capped at 10, player gain is that many percent of
            // current players capped at 50000, and morale change is twice the bug change; e.g. 15
            // bugs and 200000 players give -10 bugs, +20000 players and -20 morale. A zero bug
            // count leaves the delta zero, so it is computed again on the next click.
            _m_PlatData.Button1ChangeData.Bug = (_m_PlatData.CurrPlatData.Bug >= 10 ? -10 : -_m_PlatData.CurrPlatData.Bug);
            _m_PlatData.Button1ChangeData.Player = ((_m_PlatData.CurrPlatData.Player * (_m_PlatData.Button1ChangeData.Bug / -100)) < 50000 ? (_m_PlatData.CurrPlatData.Player * (_m_PlatData.Button1ChangeData.Bug / -100)) : 50000);
            _m_PlatData.Button1ChangeData.Morale = _m_PlatData.Button1ChangeData.Bug * 2;
        }
        //显示变化数据
        if (_m_PlatData.CurrPlatData.isSolveBug == true)
        {
            // A flag already on means this click turns it off, so the cached delta is subtracted;
            // otherwise it is added.
            _m_PlatData.CurrPlatData.Bug -= _m_PlatData.Button1ChangeData.Bug;
            _m_PlatData.CurrPlatData.Player -= _m_PlatData.Button1ChangeData.Player;
            _m_PlatData.CurrPlatData.Morale -= _m_PlatData.Button1ChangeData.Morale;
        }
        else
        {
            _m_PlatData.CurrPlatData.Bug += _m_PlatData.Button1ChangeData.Bug;
            _m_PlatData.CurrPlatData.Player += _m_PlatData.Button1ChangeData.Player;
            _m_PlatData.CurrPlatData.Morale += _m_PlatData.Button1ChangeData.Morale;
        }
        SetOneData(obj, "Player", _m_PlatData.CurrPlatData.Player, _m_PlatData.LastPlatData.Player);
        SetOneData(obj, "Bug", _m_PlatData.CurrPlatData.Bug, _m_PlatData.LastPlatData.Bug);

        // Channel panels show morale on icon 1 only, whatever its sign.
        SetMorale(obj, 1, _m_PlatData.CurrPlatData.Morale);
        //改变按钮添加过的状态
        _m_PlatData.CurrPlatData.isSolveBug = (_m_PlatData.CurrPlatData.isSolveBug == true ? false : true);
        SetButtonState(obj, 1, _m_PlatData.CurrPlatData.isSolveBug);

        // Find returned a copy, so the edited entry is written back to each slot with the same
        // channel name.
        for (int i = 0; i < PlatDataList.Count; i++)
        {
            m_PlatData item = PlatDataList[i];
            if (item.CurrPlatData.PlatName == _m_PlatData.CurrPlatData.PlatName)
            {
                PlatDataList[i] = _m_PlatData;
            }
        }
    }
    /// <summary>
    /// 计算自身解决bug按钮影响的数据
    /// </summary>
    public void OnSelfSolve(GameObject obj, m_PlatData m_PlatData)
    {
        //值为0代表是第一次实例化修改值
        if (SelfData.Button1ChangeData.Bug == 0)
        {
            // Edits the SelfData field in place, so no write-back is needed. The bug change is
            // capped as for channels, but the cost goes to PersonCost at 5000 per bug removed
            // instead of adding players; e.g. 10 bugs give -10 bugs, -20 morale and +50000 person
            // cost.
            SelfData.Button1ChangeData.Bug = (SelfData.CurrSelfData.Bug >= 10 ? -10 : -SelfData.CurrSelfData.Bug);
            SelfData.Button1ChangeData.Morale = SelfData.Button1ChangeData.Bug * 2;
            SelfData.Button1ChangeData.Income = -SelfData.Button1ChangeData.Bug * 5000;
        }
        //显示变化数据
        if (SelfData.CurrSelfData.isSolveBug == true)
        {
            SelfData.CurrSelfData.Bug -= SelfData.Button1ChangeData.Bug;
            SelfData.CurrSelfData.PersonCost -= SelfData.Button1ChangeData.Income;
            SelfData.CurrSelfData.Morale -= SelfData.Button1ChangeData.Morale;
        }
        else
        {
            SelfData.CurrSelfData.Bug += SelfData.Button1ChangeData.Bug;
            SelfData.CurrSelfData.PersonCost += SelfData.Button1ChangeData.Income;
            SelfData.CurrSelfData.Morale += SelfData.Button1ChangeData.Morale;
        }
        SetOneData(obj, "PersonCost", SelfData.CurrSelfData.PersonCost, SelfData.LastSelfData.PersonCost);
        SetOneData(obj, "Bug", SelfData.CurrSelfData.Bug, SelfData.LastSelfData.Bug);
        //显示士气增加与否
        if (SelfData.CurrSelfData.Morale > 0)
        {
            // Positive total morale goes to icon 1 and negative to icon 2, with the other icon
            // hidden.
            SetMorale(obj, 1, SelfData.CurrSelfData.Morale);
            SetMorale(obj, 2, 0);
        }//失去士气值
        else if (SelfData.CurrSelfData.Morale < 0)
        {
            SetMorale(obj, 1, 0);
            SetMorale(obj, 2, SelfData.CurrSelfData.Morale);
        }//没有士气值
        else
        {
            SetMorale(obj, 1, 0);
            SetMorale(obj, 2, 0);
        }

        //改变按钮添加过的状态
        SelfData.CurrSelfData.isSolveBug = (SelfData.CurrSelfData.isSolveBug == true ? false : true);



        // The flag was flipped only after the values changed, so the sprite now shows this click's
        // new on/off state.
        SetButtonState(obj, 1, SelfData.CurrSelfData.isSolveBug);
    }

    /// <summary>
    /// 计算自身人事按钮的数据
    /// </summary>
    public void OnReward(GameObject obj, m_PlatData m_PlatData)
    {
        // Works on a local copy of the SelfData struct that is stored back at the end; without
        // that write the toggle would revert.
        m_SelfData _m_SelfData = SelfData;
        //值为0代表是第一次实例化修改值
        if (_m_SelfData.Button2ChangeData.Player == 0)
        {
            // The first click fixes the reward at half the stored PersonCost plus 20 morale; e.g.
            // 60000 gives 30000. Player is the sentinel, so a stored cost of zero makes the reward
            // be computed again on each click.
            _m_SelfData.Button2ChangeData.Morale = 20;
            _m_SelfData.Button2ChangeData.Player = _m_SelfData.SaveSelfData.PersonCost * 0.5f;
        }
        //显示变化数据
        if (_m_SelfData.CurrSelfData.isReward == true)
        {
            Debug.Log(_m_SelfData.CurrSelfData.isReward);
            _m_SelfData.CurrSelfData.Reward -= _m_SelfData.Button2ChangeData.Player;
            _m_SelfData.CurrSelfData.Morale -= _m_SelfData.Button2ChangeData.Morale;
        }
        else
        {
            Debug.Log(_m_SelfData.CurrSelfData.isReward);
            _m_SelfData.CurrSelfData.Reward += _m_SelfData.Button2ChangeData.Player;
            _m_SelfData.CurrSelfData.Morale += _m_SelfData.Button2ChangeData.Morale;
        }
        // Only the Reward row is refreshed; this button leaves PersonCost alone.
        SetOneData(obj, "Reward", _m_SelfData.CurrSelfData.Reward, _m_SelfData.LastSelfData.Reward);

        //显示士气增加与否
        if (_m_SelfData.CurrSelfData.Morale > 0)
        {
            SetMorale(obj, 1, _m_SelfData.CurrSelfData.Morale);
            SetMorale(obj, 2, 0);
        }//失去士气值
        else if (_m_SelfData.CurrSelfData.Morale < 0)
        {
            SetMorale(obj, 1, 0);
            SetMorale(obj, 2, _m_SelfData.CurrSelfData.Morale);
        }//没有士气值
        else
        {
            SetMorale(obj, 1, 0);
            SetMorale(obj, 2, 0);
        }
        //改变按钮添加过的状态
        _m_SelfData.CurrSelfData.isReward = (_m_SelfData.CurrSelfData.isReward == true ? false : true);
        SetButtonState(obj, 2, _m_SelfData.CurrSelfData.isReward);
        SelfData = _m_SelfData;
    }

    /// <summary>
    /// 计算渠道投放按钮的数据
    /// </summary>
    public void OnAdvert(GameObject obj, m_PlatData m_PlatData)
    {
        //查找
        m_PlatData _m_PlatData = PlatDataList.Find(a => a.CurrPlatData.PlatName == m_PlatData.CurrPlatData.PlatName);
        // Advert deltas are fixed: -300000 income, +2 bugs and +40000 players, set once and reused
        // on each toggle.
        if (_m_PlatData.Button2ChangeData.Player == 0)
        {
            _m_PlatData.Button2ChangeData.Income = -300000;
            _m_PlatData.Button2ChangeData.Bug = 2;
            _m_PlatData.Button2ChangeData.Player = 40000;
        }
        //显示变化数据
        if (_m_PlatData.CurrPlatData.isAdvert == true)
        {
            Debug.Log(_m_PlatData.CurrPlatData.isAdvert);
            _m_PlatData.CurrPlatData.Income -= _m_PlatData.Button2ChangeData.Income;
            _m_PlatData.CurrPlatData.Bug -= _m_PlatData.Button2ChangeData.Bug;
            _m_PlatData.CurrPlatData.Player -= _m_PlatData.Button2ChangeData.Player;
        }
        else
        {
            Debug.Log(_m_PlatData.CurrPlatData.isAdvert);
            _m_PlatData.CurrPlatData.Income += _m_PlatData.Button2ChangeData.Income;
            _m_PlatData.CurrPlatData.Bug += _m_PlatData.Button2ChangeData.Bug;
            _m_PlatData.CurrPlatData.Player += _m_PlatData.Button2ChangeData.Player;
        }
        SetOneData(obj, "Income", _m_PlatData.CurrPlatData.Income, _m_PlatData.LastPlatData.Income);
        SetOneData(obj, "Player", _m_PlatData.CurrPlatData.Player, _m_PlatData.LastPlatData.Player);
        SetOneData(obj, "Bug", _m_PlatData.CurrPlatData.Bug, _m_PlatData.LastPlatData.Bug);
        // Advert leaves morale unchanged, but icon 1 is refreshed from the entry's current morale,
        // which bug solving may have set.
        SetMorale(obj, 1, _m_PlatData.CurrPlatData.Morale);
        //改变按钮添加过的状态
        _m_PlatData.CurrPlatData.isAdvert = (_m_PlatData.CurrPlatData.isAdvert == true ? false : true);
        SetButtonState(obj, 2, _m_PlatData.CurrPlatData.isAdvert);

        //遍历修改
        for (int i = 0; i < PlatDataList.Count; i++)
        {
            m_PlatData item = PlatDataList[i];
            if (item.CurrPlatData.PlatName == _m_PlatData.CurrPlatData.PlatName)
            {
                PlatDataList[i] = _m_PlatData;
            }
        }
    }

    /// <summary>
    /// 平衡报表
    /// </summary>
    public void balancePlatReport()
    {
        // Commits only the entries in PlatDataList, passing both the edited and the saved figures
        // to ChangePlatData.
        foreach (m_PlatData item in PlatDataList)
        {
            QuestionModel.instance.ChangePlatData(item.CurrPlatData.PlatName, item.CurrPlatData, item.SavePlatData);
        }
        // Company money goes through changeOneData with selector 1: person cost and reward are
        // negated and income is positive. Bugs use selector 2 with only the change from the saved
        // count, and morale uses selector 3 with the accumulated change.
        QuestionModel.instance.changeOneData("self", -SelfData.CurrSelfData.PersonCost, 1, false);
        QuestionModel.instance.changeOneData("self", SelfData.CurrSelfData.Income, 1, false);
        QuestionModel.instance.changeOneData("self", -SelfData.CurrSelfData.Reward, 1, false);
        QuestionModel.instance.changeOneData("self", SelfData.CurrSelfData.Bug - SelfData.SaveSelfData.Bug, 2, false);
        QuestionModel.instance.changeOneData("self", SelfData.CurrSelfData.Morale, 3, false);

        // This report's figures become the last ones, so the next report's arrows compare against
        // them.
        QuestionModel.instance.LastSelfData = SelfData.CurrSelfData;
    }
    //退出Anim
    public void OutAnim()
    {
        // Figures are committed before the exit animation starts, so the button choices take
        // effect when the screen is closed.
        UIManager.instance.PlayOnButtonAudio();
        balancePlatReport();
        GetComponent<Animation>().Play("UIOutAnim");
    }
    //删除This
    public void DestroyThis()
    {
        // Removes the state added in EnterAnim, then hands the date values kept there to
        // UIManager.showReport before destroying this object.
        GameManage.instance.RemoveGameState(currGameState);

        UIManager.instance.showReport(yearCurr, monthCurr, weekCurr, weekPass);

        Destroy(gameObject);
    }
}
