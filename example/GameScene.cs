// The host's part, which the engine's editor and scene file would do: builds the scene objects
// that the game's scripts find, gives UIManager its prefabs (each with the control component,
// tag, children, button wiring and animation clip events that the scripts rely on), runs frames,
// and offers the commands a player uses: press a button, type into a field, flip a toggle, move a
// slider, call a method, and print what the open screens show.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The change event that the scene wires to an input field, toggle or slider.
/// </summary>
public class ValueWire : MonoBehaviour
{
    /// <summary>
    /// Type, Toggle and Slide invoke this after setting a value, and Wire adds listeners to it; it
    /// starts as an empty event so listeners can be added at once.
    /// </summary>
    public UnityEvent OnChange = new UnityEvent();
}

/// <summary>
/// Builds the scene objects and prefabs from code and then stands in for the player; every lookup
/// goes through Node and Find paths, so a path changed here has to match the scripts that search
/// for it.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Game time per frame for Run; with 0.1, Run(2) steps about twenty frames, and a zero or
    /// negative length steps none.
    /// </summary>
    public static float FrameTime = 0.1f;
    /// <summary>
    /// Image layers that Role puts under every role node, one Image child each, in this order.
    /// </summary>
    static string[] RoleLayers = { "Hat", "Hair", "Glasses", "Mustache", "Earings", "Necklace", "Clothes", "body", "face" };

    #region 场景搭建
    /// <summary>
    /// Builds the whole scene; the first frames then run initGameSetting.Start and the loading step.
    /// </summary>
    public static void Build(string m_KeyCheckLink)
    {
        // Canvas is created first because every UI node below, and Show's search root Canvas/Gen,
        // hangs from it.
        GameObject canvas = EngineHost.CreateObject("Canvas", null);
        GameObject gen = Node(canvas, "Gen");
        BuildTopPanel(gen);
        Txt(gen, "footPanel/time");
        Txt(gen, "footPanel/week");
        // The Animator is needed on every direct child of ScenceButton: Hidden reads its "State"
        // integer for those nodes, and it would fail on a child without one.
        Btn(gen, "ScenceButton/Button1", "园区", () => GameManage.instance.ChangeUIToPark()).gameObject.AddComponent<Animator>();
        Btn(gen, "ScenceButton/Button2", "员工", () => GameManage.instance.ChangeUIToEmployee()).gameObject.AddComponent<Animator>();
        Btn(gen, "ScenceButton/Button3", "老板室", () => GameManage.instance.ChangeUIToBoss()).gameObject.AddComponent<Animator>();
        // NewQuestion sits one level below Button3, so Hidden's ScenceButton test never applies to
        // it and it needs no Animator.
        Node(gen, "ScenceButton/Button3/NewQuestion");

        GameObject config = EngineHost.CreateObject("gameConfig", null, false);
        config.AddComponent<GameConfig>();
        EngineHost.CreateObject("postManager", null, false).AddComponent<PostManager>();
        EngineHost.CreateObject("ymEvent", null, false).AddComponent<YMEvent>();
        EngineHost.CreateObject("adsManager", null, false).AddComponent<AdsManager>();
        EngineHost.CreateObject("baseFunc", null, false).AddComponent<BaseFunc>();
        EngineHost.CreateObject("specialEventModel", null, false).AddComponent<SpecialEventModel>();
        EngineHost.CreateObject("worldEventsModel", null, false).AddComponent<WorldEventsModel>();
        BuildSound();
        // One object holds all six model components, so scripts that find questionModel reach any
        // of them through GetComponent.
        GameObject questionModel = EngineHost.CreateObject("questionModel", null, false);
        questionModel.AddComponent<QuestionModel>();
        questionModel.AddComponent<tacticModel>();
        questionModel.AddComponent<commentModel>();
        questionModel.AddComponent<RoleModel>();
        questionModel.AddComponent<BossModel>();
        questionModel.AddComponent<PersonModel>();
        EngineHost.CreateObject("gameManage", null, false).AddComponent<GameManage>();
        UIManager uiM = EngineHost.CreateObject("uiManager", null, false).AddComponent<UIManager>();
        // KeyCheckLink is set before the prefabs are built and before initGameSetting exists, so
        // it is in place by the first frame.
        uiM.KeyCheckLink = m_KeyCheckLink;
        BuildPrefabs(uiM);
        // initGameSetting is added last, after every manager and prefab exists, so the objects it
        // finds on its first frames are all in place.
        canvas.AddComponent<initGameSetting>();
    }

    /// <summary>
    /// The role image editor's own scene: a work card with the image layers, and for each layer
    /// its number, offsets and step buttons.
    /// </summary>
    public static void BuildRoleTool()
    {
        // The tool is the Canvas root itself, so its Inc, Dec and RandomImage are wired straight
        // into the editor layout.
        RoleImageToolControl tool = EngineHost.CreateObject("Canvas", null).AddComponent<RoleImageToolControl>();
        RoleEditor(tool.gameObject, tool.Inc, tool.Dec, tool.RandomImage);
    }

    /// <summary>
    /// The same editor run by the game's RoleImageControl (button sounds, RoleModel.ImagesMax), beside the
    /// uiManager, soundContrl and gameManage objects that it looks up. Their Start needs the game's scene,
    /// so they stay disabled; Awake still sets their instance.
    /// </summary>
    public static void BuildRoleImage()
    {
        BuildSound();
        EngineHost.CreateObject("gameManage", null, false).AddComponent<GameManage>().enabled = false;
        EngineHost.CreateObject("uiManager", null, false).AddComponent<UIManager>().enabled = false;
        RoleImageControl role = EngineHost.CreateObject("Canvas", null).AddComponent<RoleImageControl>();
        RoleEditor(role.gameObject, role.Inc, role.Dec, role.RandomImage);
    }

    /// <summary>
    /// Shared by both editors: each control node lives at the canvas root under the layer's name,
    /// and Inc and Dec receive that node so the handler can read its Index and offset fields.
    /// </summary>
    static void RoleEditor(GameObject m_Canvas, Action<GameObject> m_Inc, Action<GameObject> m_Dec, UnityAction m_Random)
    {
        // Layer names come from RoleImageToolControl.RoleImage for both editors, so adding an enum
        // member adds one picture layer and one control row.
        foreach (string layer in Enum.GetNames(typeof(RoleImageToolControl.RoleImage)))
        {
            Img(m_Canvas, "BackGround/WorkCard/HeadPanel/RoleImage/" + layer);
            GameObject control = Node(m_Canvas, layer);
            Txt(control, "Index", "0");
            Field(control, "Offset/OffsetX").text = "0";
            Field(control, "Offset/OffsetY").text = "0";
            // control is declared inside the loop body, so each pair of buttons passes its own
            // layer's node rather than the last one built.
            Btn(control, "Inc", "+", () => m_Inc(control));
            Btn(control, "Dec", "-", () => m_Dec(control));
        }
        Btn(m_Canvas, "Random", "随机", m_Random);
    }

    static void BuildTopPanel(GameObject gen)
    {
        GameObject top = Node(gen, "topPanel");
        foreach (string type in new[] { "dau", "income", "ranking", "morale", "bug", "Schedule" })
        {
            // Each stat gets a "<type>Panel" node, for example "incomePanel" with "incomeAffect",
            // "incomeTxt" and "income/mask_u" under it.
            GameObject panel = Node(top, type + "Panel");
            Node(panel, type + "Affect");
            // Only the dau text starts as "0"; the others start empty and so stay out of Show
            // until a script fills them.
            Txt(panel, type + "Txt", type == "dau" ? "0" : "").gameObject.AddComponent<Animation>();
            Node(panel, type + "/mask_u");
            Node(panel, type + "/mask_m");
            Txt(panel, "Help/Text");
            // HideUI is called as soon as the component is added, so the help starts hidden until
            // the panel is pressed.
            TopHelpControl help = panel.AddComponent<TopHelpControl>();
            help.HideUI();
            // The empty path makes Node return the panel itself, so the whole panel is the button
            // that opens its help.
            Btn(panel, "", null, () => UIManager.instance.ShowTopHelp(help.gameObject));
        }
        // Node reuses the SchedulePanel made in the loop, so this only adds a Text child to it.
        Txt(top, "SchedulePanel/Text");
        Btn(top, "Setting", "设置", () => UIManager.instance.ShowSettingUI());
    }

    static void BuildSound()
    {
        GameObject sound = EngineHost.CreateObject("soundContrl", null, false);
        SoundContrl soundC = sound.AddComponent<SoundContrl>();
        soundC.SoundSource = EngineHost.CreateObject("Sound", sound.transform, false).AddComponent<AudioSource>();
        soundC.MusicSource = EngineHost.CreateObject("Music", sound.transform, false).AddComponent<AudioSource>();
        // One clip per SoundEnum value; clip i is named after the member whose value is i, so
        // scripts can look clips up by enum.
        soundC.SoundList = new AudioClip[Enum.GetValues(typeof(SoundContrl.SoundEnum)).Length];
        for (int i = 0; i < soundC.SoundList.Length; i++)
        {
            soundC.SoundList[i] = new AudioClip() { name = ((SoundContrl.SoundEnum)i).ToString() };
        }
    }

    /// <summary>
    /// Each block builds a prefab and stores it in a UIManager field; the clip strings follow
    /// Prefab's "clip:method:seconds" form, and child paths must match what the control scripts
    /// look up.
    /// </summary>
    static void BuildPrefabs(UIManager uiM)
    {
        // 老板室
        GameObject p = Prefab("BossUI", "BossUI", "bossEnterAnim", "bossOutAnim:DestroyThis");
        p.AddComponent<BossUIControl>();
        Role(p, "Boss/role");
        // Boss room items item0 to item5; Img and Btn use the same path, so each node carries both
        // the picture and the button that opens its setting screen.
        for (int i = 0; i < 6; i++)
        {
            Image item = Img(p, "Item/item" + i);
            // item is declared inside the loop, so each listener passes its own item object.
            Btn(p, "Item/item" + i, null, () => UIManager.instance.ShowItemImageSettingUI(item.gameObject));
        }
        Node(p, "Cat");
        Txt(p, "Info/CompanyName");
        Btn(p, "Record", "战绩", () => UIManager.instance.ShowRecordUI());
        Btn(p, "Box", "收集箱", () => UIManager.instance.ShowBoxUIAll());
        Btn(p, "Rank", "公司排名", () => UIManager.instance.ShowCompanyRankUI());
        Btn(p, "GameData", "游戏数据", () => UIManager.instance.ShowGameDataUI());
        Btn(p, "CompanyData", "公司数据", () => UIManager.instance.ShowCompanyDataUI());
        Btn(p, "ProjectInfo", "项目信息", () => UIManager.instance.ShowProjectInfoUI());
        Btn(p, "Ads", "广告", () => UIManager.instance.ShowBossAdsUI());
        uiM.bossUIPre = p;

        // 员工
        p = Prefab("EmployeeUI", "EmployeeUI");
        EmployeeUIControl employee = p.AddComponent<EmployeeUIControl>();
        Node(p, "Mask/EmployeeUIPanel/EmployeePanel");
        // Shelf items run from item6 to item36, thirty-one nodes, numbered on from the six in the
        // boss room.
        for (int i = 6; i <= 36; i++)
        {
            Image item = Img(p, "Mask/EmployeeUIPanel/Bookshelf/Item/item" + i);
            Btn(p, "Mask/EmployeeUIPanel/Bookshelf/Item/item" + i, null, () => employee.ShowItemImageSettingUI(item.gameObject));
        }
        GameObject seat = Prefab("Steat", null);
        seat.AddComponent<Button>();
        Role(seat, "Role/role");
        // The same seat prefab serves both for normal seats and for the add-seat slot.
        employee.SteatPre = seat;
        employee.AddSteatPre = seat;
        Btn(p, "Mask/EmployeeUIPanel/AddSteat", "加座位", () => employee.OnAddSteat());
        uiM.EmployeeUIPre = p;

        // 园区
        p = Prefab("ParkUI", "ParkUI");
        ParkUIControl park = p.AddComponent<ParkUIControl>();
        Node(p, "Persons");
        // Person is a separate prefab, not a child of ParkUI; ParkUIControl gets it through
        // PersonPre.
        GameObject person = Prefab("Person", null);
        person.AddComponent<Button>();
        Role(person, "role");
        park.PersonPre = person;
        uiM.ParkUIPre = p;

        // 问题
        p = Prefab("QuestionUI", "QuestionUI", "questionEnterAnimR", "questionLeftOutAnim:destroyCurrentQuestion", "questionRightOutAnim:destroyCurrentQuestion");
        QuestionUIControl question = p.AddComponent<QuestionUIControl>();
        p.AddComponent<QuestionUIView>();
        Txt(p, "rolePanel/roleName");
        Txt(p, "rolePanel/companyName");
        Node(p, "rolePanel/answerPanel");
        Role(p, "rolePanel/roleUI/mask/role");
        Txt(p, "question");
        Txt(p, "answerLeft");
        Txt(p, "answerRight");
        Txt(p, "ButtonLeft/Text");
        Txt(p, "ButtonRight/Text");
        // One press stands for holding and releasing: the button calls the down handler and then
        // the up handler in a single click.
        Btn(p, "ButtonLeft/Button", null, () => { question.OnLeftButtonDown(); question.OnLeftButtonUp(); }).gameObject.AddComponent<Animator>();
        Btn(p, "ButtonRight/Button", null, () => { question.OnRightButtonDown(); question.OnRightButtonUp(); }).gameObject.AddComponent<Animator>();
        uiM.questionUIPre = p;

        p = Prefab("questions", "questions");
        // A labelled button with no listener here; pressing it does only what the prefab's own
        // scripts attach.
        Btn(p, "questions", "问题", null);
        uiM.questionsPre = p;

        // 报告
        p = Prefab("newReportPanel", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        newRoportUIControl newReport = p.AddComponent<newRoportUIControl>();
        Txt(p, "back/time");
        Txt(p, "back/Text", "新的报告出来了");
        Btn(p, "back/Button", "查看报告", () => newReport.OutAnim());
        uiM.newReportUIPre = p;

        p = Prefab("reportPanel", null, "reportEnterAnim", "reportOutAnim:Destorythis");
        ReportUIControl report = p.AddComponent<ReportUIControl>();
        Txt(p, "timeRoundTxt");
        // For each of four stats: a data text plus five bar nodes, for example
        // "income/histogram/incArrow".
        foreach (string type in new[] { "income", "dau", "ranking", "bug" })
        {
            Txt(p, type + "/data");
            foreach (string bar in new[] { "curr", "dec", "decArrow", "inc", "incArrow" })
            {
                Node(p, type + "/histogram/" + bar);
            }
        }
        UI<Scrollbar>(p, "commentPanel/Scrollbar");
        Node(p, "commentPanel/mask/comPanel");
        Txt(p, "Button/Text");
        Btn(p, "Button/Button", null, null);
        Txt(p, "Help/Text", "收入、玩家、排名和问题与上期相比的变化");
        // Prefab only puts an Animation on the root, so the Help child gets its own component and
        // clip here.
        UI<Animation>(p, "Help").AddClip(new AnimationClip() { name = "ReportHelpAnim" }, "ReportHelpAnim");
        Btn(p, "HelpButton", "?", () => report.OnHelpButton(report.gameObject));
        // The info card and the tactic panel are separate prefabs stored on ReportUIControl, not
        // children of the report.
        GameObject informa = Prefab("informaBack", null);
        Txt(informa, "roleName");
        Role(informa, "roleUI/mask/role");
        for (int i = 1; i <= 5; i++)
        {
            Node(informa, "start/start" + i);
        }
        Txt(informa, "information");
        report.informaUIPre = informa;
        GameObject tacticPanel = Prefab("tacticPanel", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        tacticUIControl tactic = tacticPanel.AddComponent<tacticUIControl>();
        Node(tacticPanel, "back/mask/Panel");
        GameObject tacticItem = Prefab("Tactic", null);
        tacticItem.AddComponent<Button>();
        Txt(tacticItem, "Name");
        Txt(tacticItem, "Info");
        tactic.TacticPre = tacticItem;
        report.tacticUIPre = tacticPanel;
        uiM.reportUIPre = p;

        p = Prefab("PlatReportPanel", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        PlatReportUIControl platReport = p.AddComponent<PlatReportUIControl>();
        Txt(p, "back/timeRoundTxt");
        Node(p, "back/RankPanel/mask/PlatPanel");
        Btn(p, "back/OK", "确认结算", () => platReport.OutAnim());
        // The third argument picks the layout: 1 gives the ad button and one morale row for
        // platforms, 2 gives the bonus button and two morale rows for the company.
        platReport.PlatDataPre = PlatPanel("PlatName", new[] { "Bills", "Income", "Player", "Bug" }, 1);
        platReport.SelfDataPre = PlatPanel("CompanyName", new[] { "PersonCost", "Income", "Reward", "Bug" }, 2);
        uiM.PlatReportUIPre = p;

        // 项目结束
        p = Prefab("gameOverUI", null, "gameoverEnterAnim");
        GameOverUIControl gameOver = p.AddComponent<GameOverUIControl>();
        Txt(p, "blackPanel/gameOver");
        Txt(p, "blackPanel/gameOver/GameType");
        Txt(p, "blackPanel/gameOver/time");
        foreach (string item in new[] { "Rank", "DAUSum", "Profit", "week", "LongProfit" })
        {
            Txt(p, "blackPanel/gameOver/" + item + "/num");
            Txt(p, "blackPanel/gameOver/" + item + "/NewRecord", "新纪录");
        }
        Txt(p, "blackPanel/gameOver/tips/Text");
        UI<AudioSource>(p, "blackPanel/histogramPanel");
        // Same 104-bar layout as the project info screen, built by Histograms.
        Histograms(p, "blackPanel/histogramPanel/histograms");
        Btn(p, "blackPanel/Restart", "继续", () => gameOver.OnRestartButton());
        uiM.gameoverUIPre = p;

        p = Prefab("gamedata", null, "gamedataEnterAnim", "gamedataOutAnim:Destorythis");
        gamedataUIControl gamedata = p.AddComponent<gamedataUIControl>();
        foreach (string item in new[] { "remain", "ARPU", "DNU", "DAUMax" })
        {
            Txt(p, "Panel/" + item + "/num");
        }
        Btn(p, "Close", "关闭", () => gamedata.outAnim());
        uiM.gamedataUIPre = p;

        p = Prefab("companydat", null, "companydataEnterAnim", "companydataOutAnim:Destorythis");
        companydataUIControl companydata = p.AddComponent<companydataUIControl>();
        Txt(p, "Panel/cost/num");
        Txt(p, "Panel/morale/num");
        Btn(p, "Close", "关闭", () => companydata.outAnim());
        uiM.companydataUIPre = p;

        // 帮助
        uiM.helpUIPre = HelpPanel("helpPanel", "按住左右按钮选择回答，每个回答都会影响公司的数值。").gameObject;
        uiM.BossRoomHelpPre = HelpPanel("BossRoomHelpPanel", "这里是老板室，点击问题标记处理问题，点击日历度过一周。").gameObject;
        uiM.CalendarHelpPre = HelpPanel("CalendarHelpPanel", "没有问题要处理时，点击日历让时间前进。").gameObject;
        p = Prefab("beginUI", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        beginUIControl begin = p.AddComponent<beginUIControl>();
        Txt(p, "back/Text", "十五年之约：从一间小公司开始，做出最好的游戏吧！");
        Btn(p, "back/Close", "开始", () => begin.OutAnim());
        uiM.beginUIPre = p;

        // 设置
        p = Prefab("SettingPanel", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        SettingUIControl setting = p.AddComponent<SettingUIControl>();
        // Toggles have no change event of their own here; Wire puts a ValueWire on the toggle so
        // Toggle() triggers the handler.
        Wire(UI<Toggle>(p, "back/Music"), () => setting.OnMusicChange());
        Txt(p, "back/Music/Label", "音乐");
        Wire(UI<Toggle>(p, "back/Sound"), () => setting.OnSoundChange());
        Txt(p, "back/Sound/Label", "音效");
        Btn(p, "back/Restart", "重新开始项目", () => setting.OnRestart());
        Btn(p, "back/Origin", "回到标题", () => setting.OnBackToOrigin());
        Btn(p, "back/Close", "关闭", () => setting.OutAnim());
        uiM.SettingUIPre = p;

        p = Prefab("OriginPanel", null, "UIEnterAnim");
        OriginUIControl origin = p.AddComponent<OriginUIControl>();
        Txt(p, "back/Title", "游戏公司物语");
        Txt(p, "back/Version");
        Btn(p, "back/NewGame", "新游戏", () => origin.OnNewGame());
        Btn(p, "back/Continue", "继续游戏", () => origin.OnContinue());
        Btn(p, "back/Setting", "设置", () => UIManager.instance.ShowSettingUI());
        uiM.OriginUIPre = p;

        // 项目设定
        p = Prefab("ProjectSettingPanel", null, "commonUIEnterAnim", "commonUIOutAnim:Destorythis");
        ProjectSettingUIControl projectSetting = p.AddComponent<ProjectSettingUIControl>();
        Wire(UI<Slider>(p, "Gen/GameScale/Slider"), () => projectSetting.OnSliderChange());
        Txt(p, "Gen/GameScale/Text");
        Wire(Field(p, "Gen/GameName/InputField"), () => projectSetting.ChangeSensiTxt());
        ToggleGroup group = UI<ToggleGroup>(p, "Gen/GameType/Panel");
        // One toggle per GameType, named by its enum name and joined to one group; only common
        // starts on, so the group begins with exactly one choice.
        foreach (QuestionModel.GameType type in Enum.GetValues(typeof(QuestionModel.GameType)))
        {
            Toggle toggle = UI<Toggle>(p, "Gen/GameType/Panel/" + type);
            toggle.group = group;
            toggle.isOn = type == QuestionModel.GameType.common;
        }
        Btn(p, "Gen/OK", "开始开发", () => projectSetting.outAnim());
        uiM.ProjectSettingUIPre = p;

        // 成长
        p = Prefab("GrowUIPanel", null, "commonUIEnterAnim", "commonUIOutAnim:Destorythis");
        growUIcontrol grow = p.AddComponent<growUIcontrol>();
        Role(p, "Gen/role");
        // Three nodes per BossCapa member, such as "Gen/<name>/Num", so the screen follows that
        // enum.
        foreach (string capa in Enum.GetNames(typeof(BossModel.BossCapa)))
        {
            Node(p, "Gen/" + capa + "/BarPanel/mask");
            Txt(p, "Gen/" + capa + "/Num");
            Txt(p, "Gen/" + capa + "/LevelUp", "升级");
        }
        Txt(p, "Gen/GoldCoin/Num");
        Img(p, "Gen/GoldCoin/Reward/Image");
        // The video callback ignores its code argument and always adds gold through the grow
        // screen.
        Btn(p, "Gen/GoldCoin/Reward", "看视频领金币", () => AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.GrowGold), code => grow.AddGoldCoin()));
        UI<AudioSource>(p, "Gen/Panel");
        Btn(p, "Gen/OK", "继续", () => grow.outAnim());
        uiM.GrowUIPre = p;

        // 战绩
        p = Prefab("RecordPanel", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        RecordUIControl record = p.AddComponent<RecordUIControl>();
        string title = "back/Panel/mask/Panel/RecordTitle/";
        Txt(p, title + "RecordBar1/num");
        Node(p, title + "RecordBar1/BarPanel/mask");
        Txt(p, title + "RecordBar2/num");
        Node(p, title + "RecordBar2/BarPanel/mask");
        // RecordNum1 to RecordNum5, five number texts under the record title.
        for (int i = 1; i <= 5; i++)
        {
            Txt(p, title + "RecordNum" + i + "/num");
        }
        Node(p, "back/Panel/mask/Panel/SpecialTitle");
        Btn(p, "back/Close", "关闭", () => record.OutAnim());
        GameObject special = Prefab("Special", null);
        Txt(special, "Text");
        Txt(special, "Sign", "√");
        Node(special, "UnSign");
        Txt(special, "Get", "已获得");
        record.SpecialPre = special;
        uiM.RecordUIPre = p;

        p = Prefab("RecordGetPanel", null, "RecordGetEnterAnim", "RecordGetOutAnim:DestroyThis");
        p.AddComponent<RecordGetUIControl>();
        Txt(p, "mask/Gen/Text");
        Txt(p, "mask/Gen/num");
        uiM.RecordGetUIPre = p;

        // 收集箱与装饰
        p = Prefab("BoxPanel", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        BoxUIcontrol box = p.AddComponent<BoxUIcontrol>();
        Txt(p, "back/num");
        Node(p, "back/mask/Panel");
        Btn(p, "back/OpenBox", "开箱（10金币）", () => box.OpenBox());
        Btn(p, "back/Close", "关闭", () => box.OutAnim());
        GameObject boxItem = Prefab("Item", null);
        boxItem.AddComponent<Button>();
        Img(boxItem, "Image");
        box.ItemPre = boxItem;
        uiM.BoxUIPre = p;

        p = Prefab("ItemImageSettingPanel", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        ItemImageControl itemImage = p.AddComponent<ItemImageControl>();
        Txt(p, "back/num");
        for (int i = 0; i < ItemImageControl.ItemBankCount; i++)
        {
            // The button is made without a call because the listener needs the button object,
            // which exists only after Btn returns.
            Button itemButton = Btn(p, "back/mask/Panel/Item" + i, null, null);
            itemButton.onClick.AddListener(() => itemImage.ChangeItem(itemButton.gameObject));
            Img(p, "back/mask/Panel/Item" + i + "/ItemImage");
            Txt(p, "back/mask/Panel/Item" + i + "/Used", "使用中");
        }
        Btn(p, "back/Discharge", "撤下", () => itemImage.discharge());
        Btn(p, "back/Box", "开箱", () => itemImage.ShowBoxUIItem());
        Btn(p, "back/Close", "关闭", () => itemImage.OutAnim());
        uiM.ItemImageSettingUIPre = p;

        // 员工档案与对话
        p = Prefab("EmployeeRecord", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        EmployeeRecordUIControl employeeRecord = p.AddComponent<EmployeeRecordUIControl>();
        foreach (string item in new[] { "ID", "RoleTitle", "Name", "Cost" })
        {
            Txt(p, "back/" + item);
        }
        Role(p, "back/RolePanel/Role/role");
        foreach (string item in new[] { "Capa", "Morale", "Favor" })
        {
            Node(p, "back/" + item + "/BarPanel/BarMask");
        }
        Btn(p, "back/Button1/Image", "聊天", () => employeeRecord.OnChat());
        Btn(p, "back/Button2/Image", "加薪", () => employeeRecord.OnRaise());
        Btn(p, "back/Button3/Image", "解雇", () => employeeRecord.OnDisCharge());
        Btn(p, "back/Close", "关闭", () => employeeRecord.OutAnim());
        uiM.EmployeeRecordUIPre = p;

        p = Prefab("PersonDialog", "PersonDialog", "UIEnterAnim", "UIOutAnim:DestroyThis");
        PersonDialogueControl dialog = p.AddComponent<PersonDialogueControl>();
        Txt(p, "back/RoleName");
        Txt(p, "back/RoleTitle");
        foreach (string item in new[] { "Capa", "Morale", "Favor" })
        {
            Node(p, "back/" + item + "/BarPanel/BarMask");
        }
        Node(p, "back/DialoguePanel/mask/DialoguePanel");
        UI<Scrollbar>(p, "back/DialoguePanel/Scrollbar");
        for (int i = 1; i <= 2; i++)
        {
            // ans copies i because a for loop variable is shared by all lambdas; without the copy
            // both answers would pass 3, the value i has when the loop ends.
            int ans = i;
            Txt(p, "back/Answer/Answer" + i + "/Text");
            Img(p, "back/Answer/Answer" + i + "/Reward/Image");
            Btn(p, "back/Answer/Answer" + i, null, () => dialog.OnAns(ans));
        }
        Btn(p, "back/Close", "离开", () => dialog.OutAnim());
        dialog.PersonDialogPre = DialogBubble("Dialogue");
        dialog.BossDialogPre = DialogBubble("DialogueBoss");
        // NoNewDialog gets a tag and a "……" text, unlike the two bubble prefabs.
        dialog.NoNewDialogPre = Prefab("NoNewDialog", "NoNewDialog");
        Txt(dialog.NoNewDialogPre, "Text", "……");
        uiM.PersonDialoguePre = p;

        // 排名、项目信息
        p = Prefab("CompanyRankPanel", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        CompanyRankUIControl companyRank = p.AddComponent<CompanyRankUIControl>();
        // Eleven rows, CompayPanel1 to CompayPanel11, each with its rank number already written.
        for (int i = 1; i <= 11; i++)
        {
            string row = "back/RankPanel/mask/RankPanel/CompayPanel" + i + "/";
            Txt(p, row + "RankNum", i.ToString());
            Txt(p, row + "CompanyName");
            Txt(p, row + "CompanyAssests");
        }
        Btn(p, "back/Close", "关闭", () => companyRank.OutAnim());
        uiM.CompanyRankUIPre = p;

        p = Prefab("projectInfoUI", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        projectUIControl projectInfo = p.AddComponent<projectUIControl>();
        foreach (string item in new[] { "time", "ProjectName", "Rank/num", "DAUSum/num", "profit/num", "week/num" })
        {
            Txt(p, "back/Info/" + item);
        }
        Histograms(p, "back/histogramPanel/histograms");
        Btn(p, "back/Close", "关闭", () => projectInfo.OutAnim());
        uiM.ProjectInfoUIPre = p;

        // 公司命名
        p = Prefab("CompanyNameSettingPanel", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        CompanyNameUIContorl companyName = p.AddComponent<CompanyNameUIContorl>();
        Txt(p, "back/time");
        Wire(Field(p, "back/CompanyName/InputField"), () => companyName.ChangeSensiTxt());
        Txt(p, "back/txt2/txt");
        Img(p, "back/txt2/Reward/Image");
        Btn(p, "back/txt2/Reward", "看视频增加资金", () => AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.CompanyName), code => companyName.AddCompanyAss()));
        Btn(p, "back/OK", "开业", () => companyName.OutAnim());
        uiM.CompanyNameUIPre = p;

        // 提示框
        p = Prefab("ChoiceBox", "MessageBox", "UIEnterAnim", "UIOutAnim:DestroyThis");
        p.AddComponent<ChoiceBoxUIControl>();
        Txt(p, "back/Text");
        Btn(p, "back/Button1", null, null);
        Txt(p, "back/Button1/Text");
        Btn(p, "back/Button2", null, null);
        Txt(p, "back/Button2/Text");
        uiM.ChoiceBoxUIPre = p;

        p = Prefab("MessageBox", "MessageBox", "UIEnterAnim", "UIOutAnim:DestroyThis");
        p.AddComponent<MessageBoxControl>();
        Txt(p, "back/Text");
        Btn(p, "back/Button1", null, null);
        Txt(p, "back/Button1/Text");
        uiM.MessageBoxPre = p;

        p = Prefab("TempAnim", null, "TempAnim");
        p.AddComponent<TempAnimControl>();
        Txt(p, "Text");
        uiM.TempAnimPre = p;

        // 游戏结束总览
        p = Prefab("OverUI", null, "UIEnterAnim");
        OverUIControl over = p.AddComponent<OverUIControl>();
        foreach (string item in new[] { "CompanyName", "Time", "Assets", "Rank", "Game1", "Game2", "Game3", "Record" })
        {
            Txt(p, "back/" + item);
        }
        Btn(p, "back/Back", "回到标题", () => over.OnBack());
        uiM.OverUIPre = p;

        // 日历
        p = Prefab("CalendarAnim", null, "CalendarAnim:DestroyThis:2");
        p.AddComponent<CalendarUIControl>();
        Txt(p, "Date/Old");
        Txt(p, "Date/New");
        Txt(p, "News");
        uiM.CalendarAnimPre = p;

        p = Prefab("CalendarButton", "CalendarButton");
        // An empty path puts the button on the prefab root itself.
        Btn(p, "", "日历", null);
        uiM.CalendarButtonPre = p;

        // 广告、激活码
        p = Prefab("AdsUIPanel", null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        AdsUIContrl ads = p.AddComponent<AdsUIContrl>();
        Txt(p, "back/Text");
        Btn(p, "back/Button", "看视频", () => ads.OnShowVideo());
        Btn(p, "back/Close", "关闭", () => ads.OutAnim());
        uiM.BossAdsUIPre = p;

        p = Prefab("HYKeyPanel", null, "UIEnterAnim");
        KeyUIControl key = p.AddComponent<KeyUIControl>();
        Txt(p, "back/Info");
        Field(p, "back/InputField");
        Btn(p, "back/Send", "激活", () => key.OnSendKey());
        uiM.KeyCheckUIPre = p;
    }

    /// <summary>
    /// Every help panel shares this layout: an enter clip, an exit clip whose end calls
    /// DestroyThis, the text and one close button.
    /// </summary>
    static baseUIcontrol HelpPanel(string m_Name, string m_Text)
    {
        GameObject p = Prefab(m_Name, null, "UIEnterAnim", "UIOutAnim:DestroyThis");
        baseUIcontrol help = p.AddComponent<baseUIcontrol>();
        Txt(p, "back/Text", m_Text);
        Btn(p, "back/Close", "知道了", () => help.OutAnim());
        return help;
    }

    /// <summary>
    /// Each row name gets Num, Up and Down texts, for example "Income/Num"; the Image added to each
    /// button node shares that node with the Button.
    /// </summary>
    static GameObject PlatPanel(string m_NameText, string[] m_Rows, int m_MoraleCount)
    {
        GameObject p = Prefab("PlatPanel", null);
        Txt(p, m_NameText);
        foreach (string row in m_Rows)
        {
            Txt(p, row + "/Num");
            Txt(p, row + "/Up", "↑");
            Txt(p, row + "/Down", "↓");
        }
        Btn(p, "Button1/Image", "修复Bug", null).gameObject.AddComponent<Image>();
        Btn(p, "Button2/Image", m_MoraleCount == 1 ? "投放广告" : "发奖金", null).gameObject.AddComponent<Image>();
        // m_MoraleCount sets how many Morale rows exist: Morale1 alone, or Morale1 and Morale2.
        for (int i = 1; i <= m_MoraleCount; i++)
        {
            Txt(p, "Morale" + i, "士气");
            Node(p, "Morale" + i + "/Up");
            Node(p, "Morale" + i + "/Down");
        }
        return p;
    }

    static GameObject DialogBubble(string m_Name)
    {
        GameObject p = Prefab(m_Name, null);
        Txt(p, "Text");
        Node(p, "Panel");
        Role(p, "Role/role");
        return p;
    }

    /// <summary>
    /// Makes 104 bars named "dauPanel (0)" to "dauPanel (103)", each with a "dau" child, for
    /// example "&lt;path&gt;/dauPanel (5)/dau".
    /// </summary>
    static void Histograms(GameObject m_Prefab, string m_Path)
    {
        for (int i = 0; i < 104; i++)
        {
            Node(m_Prefab, string.Format("{0}/dauPanel ({1})/dau", m_Path, i));
        }
    }

    /// <summary>
    /// The role node gets its nine layer Images before the Animator and RoleUIControl are added.
    /// </summary>
    static void Role(GameObject m_Parent, string m_Path)
    {
        GameObject role = Node(m_Parent, m_Path);
        foreach (string layer in RoleLayers)
        {
            Img(role, layer);
        }
        role.AddComponent<Animator>();
        role.AddComponent<RoleUIControl>();
    }

    /// <summary>
    /// A prefab with its tag, an Animation and its clips: "clip" or "clip:method" for a clip whose
    /// end event calls the method, "clip:method:seconds" for a clip longer than 0.3 s.
    /// </summary>
    static GameObject Prefab(string m_Name, string m_Tag, params string[] m_Clips)
    {
        // The 100×100 size keeps the root out of Hidden, which treats a sizeDelta of zero by zero
        // as hidden.
        GameObject p = EngineHost.CreatePrefab(m_Name);
        p.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        if (m_Tag != null)
        {
            p.tag = m_Tag;
        }
        Animation anim = p.AddComponent<Animation>();
        foreach (string item in m_Clips)
        {
            string[] parts = item.Split(':');
            // Example: "CalendarAnim:DestroyThis:2" gives clip CalendarAnim, 2 s long, with an
            // event calling DestroyThis at 2 s; "UIEnterAnim" gives a 0.3 s clip with no event.
            AnimationClip clip = new AnimationClip() { name = parts[0], length = parts.Length > 2 ? float.Parse(parts[2]) : 0.3f };
            if (parts.Length > 1)
            {
                clip.AddEvent(new AnimationEvent() { functionName = parts[1], time = clip.length });
            }
            anim.AddClip(clip, parts[0]);
        }
        return p;
    }

    /// <summary>
    /// Walks the path one name at a time, reusing a child that already exists and creating it
    /// otherwise, so calls with shared prefixes grow one tree; empty segments are dropped, so ""
    /// returns m_Parent itself.
    /// </summary>
    static GameObject Node(GameObject m_Parent, string m_Path)
    {
        GameObject node = m_Parent;
        foreach (string name in m_Path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
        {
            // Transform.Find returns the first child with the name, so Node never makes a second
            // sibling of the same name.
            Transform child = node.transform.Find(name);
            if (child != null)
            {
                node = child.gameObject;
            }
            else
            {
                node = EngineHost.CreateObject(name, node.transform);
                // New nodes get a nonzero size for the same reason as prefabs: Show and Press
                // treat zero-sized nodes as hidden.
                node.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
            }
        }
        return node;
    }

    static T UI<T>(GameObject m_Parent, string m_Path) where T : Component
    {
        GameObject node = Node(m_Parent, m_Path);
        // Get or add: calling twice on one path gives the same component, which lets a Btn and an
        // Img share a node.
        return node.GetComponent<T>() ?? node.AddComponent<T>();
    }

    static Text Txt(GameObject m_Parent, string m_Path, string m_Text = "")
    {
        Text text = UI<Text>(m_Parent, m_Path);
        // The text is always overwritten, so calling Txt again on a node resets it to m_Text,
        // which is empty by default.
        text.text = m_Text;
        return text;
    }

    static Image Img(GameObject m_Parent, string m_Path)
    {
        return UI<Image>(m_Parent, m_Path);
    }

    static InputField Field(GameObject m_Parent, string m_Path)
    {
        InputField input = UI<InputField>(m_Parent, m_Path);
        // The shown text lives in a "Text" child that becomes the field's textComponent.
        input.textComponent = Txt(m_Parent, m_Path + "/Text");
        return input;
    }

    /// <summary>
    /// A label goes into a "Label" child, not onto the button node; a null label adds no child and
    /// a null call adds no listener, and each call with a call adds one more listener.
    /// </summary>
    static Button Btn(GameObject m_Parent, string m_Path, string m_Label, UnityAction m_Call)
    {
        Button button = UI<Button>(m_Parent, m_Path);
        if (m_Label != null)
        {
            Txt(button.gameObject, "Label", m_Label);
        }
        if (m_Call != null)
        {
            button.onClick.AddListener(m_Call);
        }
        return button;
    }

    static void Wire(Component m_Control, UnityAction m_Call)
    {
        // The empty path puts ValueWire on the control's own object; repeated Wire calls on one
        // control share that component and add listeners to it.
        UI<ValueWire>(m_Control.gameObject, "").OnChange.AddListener(m_Call);
    }
    #endregion

    #region 玩家操作
    /// <summary>
    /// Runs frames for the given game time, a few milliseconds of real time each, so that web
    /// requests on this machine can answer in between.
    /// </summary>
    public static void Run(float m_Seconds)
    {
        for (float t = 0; t < m_Seconds; t += FrameTime)
        {
            EngineHost.Frame(FrameTime);
            // The short sleep after each frame gives local web requests real time to answer
            // between frames.
            System.Threading.Thread.Sleep(5);
        }
    }

    /// <summary>
    /// A path under Canvas/Gen or Canvas, or a whole path from a scene root. "名字#n" is the n-th of the
    /// same-named siblings, as Show prints them (e.g. .../EmployeePanel/Steat#2/Role).
    /// </summary>
    public static GameObject Find(string m_Path)
    {
        string[] parts = m_Path.Split('#');
        // Tried in order: under Canvas/Gen, under Canvas, then as a whole path; the first hit
        // wins, so a name under Gen hides the same name under Canvas.
        GameObject obj = GameObject.Find("Canvas/Gen/" + parts[0]) ?? GameObject.Find("Canvas/" + parts[0]) ?? GameObject.Find(parts[0]);
        for (int i = 1; i < parts.Length && obj != null; i++)
        {
            // Each "#" part is "n" or "n/rest"; the number picks the n-th same-named sibling of
            // the current object and the rest is looked up below it. Example: "…/Steat#2/Role"
            // finds the first Steat, moves to the second Steat, then to its Role child.
            string[] rest = parts[i].Split(new[] { '/' }, 2);
            obj = Sibling(obj.transform, int.Parse(rest[0]));
            if (obj != null && rest.Length > 1)
            {
                Transform child = obj.transform.Find(rest[1]);
                obj = child == null ? null : child.gameObject;
            }
        }
        if (obj == null)
        {
            throw new ArgumentException("没有找到：" + m_Path);
        }
        return obj;
    }

    /// <summary>
    /// Counts siblings with the same name in order, starting at 1; the node needs a parent. With
    /// n=2 the first match lowers it to 1 and the second to 0 and is returned; n of 0 or beyond the
    /// count gives null.
    /// </summary>
    static GameObject Sibling(Transform m_Node, int m_Nth)
    {
        for (int i = 0; i < m_Node.parent.childCount; i++)
        {
            if (m_Node.parent.GetChild(i).name == m_Node.name && --m_Nth == 0)
            {
                return m_Node.parent.GetChild(i).gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Presses a button that a player can see: not one that Show leaves out, nor one under such an object.
    /// </summary>
    public static void Press(string m_Path)
    {
        Button button = Find(m_Path).GetComponent<Button>();
        bool hidden = false;
        // Walks from the button up to, but not including, the scene root, since Hidden reads each
        // node's parent name and the root has none; any hidden ancestor makes the button hidden.
        for (Transform t = button == null ? null : button.transform; t != null && t.parent != null; t = t.parent)
        {
            hidden |= Hidden(t);
        }
        if (button == null || !button.interactable || hidden)
        {
            throw new ArgumentException("不能点击：" + m_Path);
        }
        // Only the onClick listeners run; no pointer events are raised.
        button.onClick.Invoke();
    }

    public static void Type(string m_Path, string m_Text)
    {
        GameObject obj = Find(m_Path);
        // The value is set directly, then Changed runs the ValueWire listeners, if any, the way a
        // player's edit would.
        obj.GetComponent<InputField>().text = m_Text;
        Changed(obj);
    }

    public static void Toggle(string m_Path, bool m_On)
    {
        GameObject obj = Find(m_Path);
        obj.GetComponent<Toggle>().isOn = m_On;
        Changed(obj);
    }

    public static void Slide(string m_Path, float m_Value)
    {
        GameObject obj = Find(m_Path);
        obj.GetComponent<Slider>().value = m_Value;
        Changed(obj);
    }

    /// <summary>
    /// Objects without a ValueWire just keep the new value and run no handler.
    /// </summary>
    static void Changed(GameObject m_Obj)
    {
        ValueWire wire = m_Obj.GetComponent<ValueWire>();
        if (wire != null)
        {
            wire.OnChange.Invoke();
        }
    }

    /// <summary>
    /// Calls a public method of one of the object's components, as a scene button would.
    /// </summary>
    public static object Call(string m_Path, string m_Method, params string[] m_Args)
    {
        // Components are tried in order; the first with a public instance method of that name and
        // that number of parameters is called.
        foreach (MonoBehaviour item in Find(m_Path).GetComponents<MonoBehaviour>())
        {
            MethodInfo method = item.GetType().GetMethod(m_Method, BindingFlags.Public | BindingFlags.Instance);
            if (method != null && method.GetParameters().Length == m_Args.Length)
            {
                object[] args = new object[m_Args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    Type type = method.GetParameters()[i].ParameterType;
                    // Enum parameters are parsed by member name, others go through
                    // Convert.ChangeType; for example "1" for an int parameter becomes 1.
                    args[i] = type.IsEnum ? Enum.Parse(type, m_Args[i]) : Convert.ChangeType(m_Args[i], type);
                }
                // Returns the method's own result, null for a void method.
                return method.Invoke(item, args);
            }
        }
        throw new ArgumentException("没有这个方法：" + m_Method);
    }

    /// <summary>
    /// What the open screens show: each visible text and picture, and each button in [brackets], by path under
    /// Canvas/Gen (or Canvas in the role image editor), the n-th of same-named siblings as "名字#n". Hidden objects
    /// are left out.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        // The game's root is Canvas/Gen; the role editors have no Gen, so Canvas is used and paths
        // start below it.
        GameObject gen = GameObject.Find("Canvas/Gen") ?? GameObject.Find("Canvas");
        for (int i = 0; i < gen.transform.childCount; i++)
        {
            ShowNode(gen.transform.GetChild(i), "", sb);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Inactive, scaled or sized to zero, or a scene button that UIManager.HideScenceButton hides (Animator
    /// "State" 0, also its state before the first ShowScenceButton).
    /// </summary>
    static bool Hidden(Transform m_Node)
    {
        RectTransform rect = m_Node.GetComponent<RectTransform>();
        // A ScenceButton child with Animator "State" 0 counts as hidden even when active.
        return !m_Node.gameObject.activeSelf || m_Node.localScale.x == 0 || m_Node.localScale.y == 0 || (rect != null && rect.sizeDelta.x == 0 && rect.sizeDelta.y == 0)
            || (m_Node.parent.name == "ScenceButton" && m_Node.GetComponent<Animator>().GetInteger("State") == 0);
    }

    static void ShowNode(Transform m_Node, string m_Parent, StringBuilder sb)
    {
        // A hidden node is skipped with its whole subtree, so nothing under a hidden panel is
        // printed.
        if (Hidden(m_Node))
        {
            return;
        }
        // nth is this node's place among same-named siblings and count their total. Example: three
        // children named Steat, second one: count 3, nth 2, path "Steat#2"; a single Steat gets no
        // suffix.
        int nth = 0;
        int count = 0;
        for (int i = 0; i < m_Node.parent.childCount; i++)
        {
            count += m_Node.parent.GetChild(i).name == m_Node.name ? 1 : 0;
            nth = m_Node.parent.GetChild(i) == m_Node ? count : nth;
        }
        string path = m_Parent + m_Node.name + (count > 1 ? "#" + nth : "");
        Button button = m_Node.GetComponent<Button>();
        // Only interactable buttons are printed; the caption appears on its own line from the
        // Label child.
        if (button != null && button.interactable)
        {
            sb.AppendLine("[" + path + "]");
        }
        Text text = m_Node.GetComponent<Text>();
        if (text != null && !string.IsNullOrEmpty(text.text))
        {
            sb.AppendLine("  " + path + ": " + text.text);
        }
        Image image = m_Node.GetComponent<Image>();
        // An Image appears only with a sprite set and not named "Empty", so unset layers add
        // nothing.
        if (image != null && image.sprite != null && image.sprite.name != "Empty")
        {
            sb.AppendLine("  " + path + ": 〔" + image.sprite.name + "〕");
        }
        Toggle toggle = m_Node.GetComponent<Toggle>();
        if (toggle != null)
        {
            sb.AppendLine("  " + path + ": " + (toggle.isOn ? "开" : "关"));
        }
        Slider slider = m_Node.GetComponent<Slider>();
        if (slider != null)
        {
            sb.AppendLine("  " + path + ": " + slider.value);
        }
        // Children get this node's printed path as prefix, so every line can be passed back to
        // Find.
        for (int i = 0; i < m_Node.childCount; i++)
        {
            ShowNode(m_Node.GetChild(i), path + "/", sb);
        }
    }
    #endregion
}
