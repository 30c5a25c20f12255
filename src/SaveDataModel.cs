/*
 * Persists the whole game state as one GameMakerData record. SaveData copies fields from
 * GameManage, QuestionModel (instance and statics), PersonModel, BossModel and UIManager into a
 * new record and writes it through Record.SaveData to GetSavePath. LoadData takes a record and
 * assigns the same fields back. The two methods mirror each other field by field, so any new saved
 * state needs a field in GameMakerData and a line in both methods. The static isFirstGame decides
 * whether LoadData restores anything beyond the audio settings.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 存档：整局游戏写入游戏数据目录中的一个文件，开局时读回各个Model
/// </summary>
public class SaveDataModel
{
    /// <summary>
    /// File name only; GetSavePath joins it onto Application.persistentDataPath.
    /// </summary>
    public static string SaveFileName = "GameMakerData.json";
    //没有存档时为第一局
    public static bool isFirstGame = true;

    //待处理问题只存编号和替换后的文字，读档时从问题库取回
    [System.Serializable]
    public struct PendingSt
    {
        /// <summary>
        /// Index is the key handed to GetQuestionByIndex on load; the text fields are written over
        /// that bank entry to rebuild this particular occurrence.
        /// </summary>
        public int index;
        public string roleTitle;
        public string roleName;
        public int roleImage;
        public string companyName;
        public string question;
    }

    /// <summary>
    /// Plain serializable container whose public fields match the model fields one to one;
    /// NewDefault is its only logic.
    /// </summary>
    [System.Serializable]
    public class GameMakerData
    {
        public float SaveDataVersion;
        /// <summary>
        /// SaveData always writes false here; only NewDefault sets true, for a record built when no
        /// save file exists.
        /// </summary>
        public bool isFirstGame;
        //GameManage
        public int yearCurr;
        public int monthCurr;
        public float weekForMonth;
        public float weekCurr;
        public float weekForReport;
        public int yearStart;
        public int monthStart;
        public float WorldTime;
        public bool isProjectOver;
        public bool isGameOver;
        public bool isPlayMusic;
        public bool isPlaySound;
        public bool isActivation;
        public List<GameManage.CompanyAssests> CompanyAssestsList;
        public List<string> NewsTextList;
        //QuestionModel
        public QuestionModel.Stage gameStage;
        public float[] currentData;
        public QuestionModel.GameType gameType;
        public string gameName;
        public string companyName;
        public float PersonCost;
        public float CompanyCost;
        public float SelfBug;
        public QuestionModel.GameScale gameScale;
        public float GameStartAsses;
        public float GameProfit;
        public float LongProfit;
        public float GameWeek;
        public float dauMax;
        public float rankMax;
        public float currRank;
        public bool headhunter;
        public float dauSum;
        public float incomeSum;
        public float CapaSum;
        public float lastIncome;
        public float lastDAU;
        public float lastRank;
        public float lastBug;
        public float DNUStand;
        public float ARPUStand;
        public float SchedulePara;
        public float DAUPara;
        public float IncomePara;
        public float DauReportMax;
        public float incomeReportMax;
        public float assessReportMax;
        public float bugReportMax;
        public QuestionModel.Emphasis currEmphasis;
        public float CompanyAssets;
        public float CompanyAssetsMax;
        public float CompanyRank;
        public float CompanyRankMax;
        public int EmployIndex;
        public float financStartWeek;
        public float[] financResInWeek;
        public float[] dauEveryWeek;
        public float[] CompanyAssHis;
        public List<QuestionModel.tiggerType> isProjectTigger;
        public List<QuestionModel.tiggerType> LastProjectTigger;
        public List<QuestionModel.tiggerType> isGameTigger;
        public List<QuestionModel.EmploySt> employList;
        public List<PendingSt> PendingQuestionsList;
        public List<QuestionModel.PlatDataSt> CurrPlatList;
        public List<QuestionModel.PlatDataSt> LastPlatList;
        public QuestionModel.SelfSaveData LastSelfData;
        public List<QuestionModel.GameHisSt> GameHisList;
        //PersonModel
        public List<PersonModel.PersonSt> PersonBank;
        //BossModel
        public float[] CapaExp;
        public float[] CapaLevel;
        public float GoldCoin;
        public List<BossModel.HisDataSt> HistoryList;
        public float HisMaxRank;
        public float HisMaxProfit;
        public float HisMaxDauSum;
        public float HisMaxWeek;
        public float HisMaxLongProfit;
        public float HisMaxCompanyRank;
        public float HisMaxCompanyAss;
        public bool[] SpecialGetList;
        public List<int> EventIndexList;
        public List<string> RoleNameList;
        public List<string> ColList;
        public int[] ItemImageList;
        public bool isHaveCat;
        /// <summary>
        /// Filled from bm.GetBossImage() on save but restored straight into bm.BossImage.
        /// </summary>
        public RoleModel.ImageGroup BossImage;
        //UIManager
        public UIManager.HelpRecordSt[] HelpRecordList;

        //新安装：没有存档，音乐音效打开
        public GameMakerData NewDefault()
        {
            isFirstGame = true;
            isPlayMusic = true;
            isPlaySound = true;
            // Returns the same object so a default can be built in one expression, e.g. new
            // GameMakerData().NewDefault(); all other fields keep their type defaults.
            return this;
        }
    }

    public static string GetSavePath()
    {
        // Path.Combine puts the platform's directory separator between folder and file name.
        return Path.Combine(Application.persistentDataPath, SaveFileName);
    }

    public static void SaveData()
    {
        // The singletons must already exist; each is read once here rather than once per field.
        GameManage gm = GameManage.instance;
        QuestionModel qm = QuestionModel.instance;
        BossModel bm = BossModel.instance;
        // A fresh record on every save, so nothing from an earlier save carries over.
        GameMakerData data = new GameMakerData();
        data.SaveDataVersion = gm.SaveDataVersion;
        // Any file written here counts as a real game, so the next LoadData restores everything.
        data.isFirstGame = false;
        data.yearCurr = gm.yearCurr;
        data.monthCurr = gm.monthCurr;
        data.weekForMonth = gm.weekForMonth;
        data.weekCurr = gm.weekCurr;
        data.weekForReport = gm.weekForReport;
        data.yearStart = gm.yearStart;
        data.monthStart = gm.monthStart;
        data.WorldTime = gm.WorldTime;
        data.isProjectOver = gm.isProjectOver;
        data.isGameOver = gm.isGameOver;
        data.isPlayMusic = gm.isPlayMusic;
        data.isPlaySound = gm.isPlaySound;
        data.isActivation = gm.isActivation;
        // Lists and arrays are assigned by reference, so until Record.SaveData runs the record
        // shares them with the live models.
        data.CompanyAssestsList = gm.CompanyAssestsList;
        data.NewsTextList = gm.NewsTextList;
        // gameStage and currentData are static on QuestionModel, unlike the instance fields that
        // follow.
        data.gameStage = QuestionModel.gameStage;
        data.currentData = QuestionModel.currentData;
        data.gameType = qm.gameType;
        data.gameName = qm.gameName;
        data.companyName = qm.companyName;
        data.PersonCost = qm.PersonCost;
        data.CompanyCost = qm.CompanyCost;
        data.SelfBug = qm.SelfBug;
        data.gameScale = qm.gameScale;
        data.GameStartAsses = qm.GameStartAsses;
        data.GameProfit = qm.GameProfit;
        data.LongProfit = qm.LongProfit;
        data.GameWeek = qm.GameWeek;
        data.dauMax = qm.dauMax;
        data.rankMax = qm.rankMax;
        data.currRank = qm.currRank;
        data.headhunter = qm.headhunter;
        data.dauSum = qm.dauSum;
        data.incomeSum = qm.incomeSum;
        data.CapaSum = qm.CapaSum;
        data.lastIncome = qm.lastIncome;
        data.lastDAU = qm.lastDAU;
        data.lastRank = qm.lastRank;
        data.lastBug = qm.lastBug;
        data.DNUStand = qm.DNUStand;
        data.ARPUStand = qm.ARPUStand;
        data.SchedulePara = qm.SchedulePara;
        data.DAUPara = qm.DAUPara;
        data.IncomePara = qm.IncomePara;
        data.DauReportMax = qm.DauReportMax;
        data.incomeReportMax = qm.incomeReportMax;
        data.assessReportMax = qm.assessReportMax;
        data.bugReportMax = qm.bugReportMax;
        data.currEmphasis = qm.currEmphasis;
        data.CompanyAssets = qm.CompanyAssets;
        data.CompanyAssetsMax = qm.CompanyAssetsMax;
        data.CompanyRank = qm.CompanyRank;
        data.CompanyRankMax = qm.CompanyRankMax;
        data.EmployIndex = qm.EmployIndex;
        data.financStartWeek = qm.financStartWeek;
        data.financResInWeek = qm.financResInWeek;
        data.dauEveryWeek = qm.dauEveryWeek;
        data.CompanyAssHis = qm.CompanyAssHis;
        data.isProjectTigger = qm.isProjectTigger;
        data.LastProjectTigger = qm.LastProjectTigger;
        data.isGameTigger = qm.isGameTigger;
        data.employList = qm.employList;
        // Each pending question is reduced to a PendingSt holding its index and its per-occurrence
        // texts, which is all LoadData needs to rebuild it.
        data.PendingQuestionsList = new List<PendingSt>();
        foreach (QuestionModel.QuestionSt item in qm.PendingQuestionsList)
        {
            data.PendingQuestionsList.Add(new PendingSt() { index = item.index, roleTitle = item.roleTitle, roleName = item.roleName, roleImage = item.roleImage, companyName = item.companyName, question = item.question });
        }
        data.CurrPlatList = qm.CurrPlatList;
        data.LastPlatList = qm.LastPlatList;
        data.LastSelfData = qm.LastSelfData;
        data.GameHisList = qm.GameHisList;
        data.PersonBank = PersonModel.instance.PersonBank;
        data.CapaExp = bm.CapaExp;
        data.CapaLevel = bm.CapaLevel;
        data.GoldCoin = bm.GoldCoin;
        data.HistoryList = bm.HistoryList;
        data.HisMaxRank = bm.HisMaxRank;
        data.HisMaxProfit = bm.HisMaxProfit;
        data.HisMaxDauSum = bm.HisMaxDauSum;
        data.HisMaxWeek = bm.HisMaxWeek;
        data.HisMaxLongProfit = bm.HisMaxLongProfit;
        data.HisMaxCompanyRank = bm.HisMaxCompanyRank;
        data.HisMaxCompanyAss = bm.HisMaxCompanyAss;
        data.SpecialGetList = bm.SpecialGetList;
        data.EventIndexList = bm.EventIndexList;
        data.RoleNameList = bm.RoleNameList;
        data.ColList = bm.ColList;
        data.ItemImageList = bm.ItemImageList;
        data.isHaveCat = bm.isHaveCat;
        data.BossImage = bm.GetBossImage();
        data.HelpRecordList = UIManager.instance.HelpRecordList;
        // Writes the finished record to the save path; the static flag below is cleared only once
        // this call returns.
        Record.SaveData(GetSavePath(), data);
        // Keeps the in-memory flag in step with the file just written.
        isFirstGame = false;
    }

    /// <summary>
    /// 读档：把存档放回各个Model；第一局只取音乐音效设置
    /// </summary>
    public static void LoadData(GameMakerData m_Data)
    {
        // Expects either a record read from the save file or one built by NewDefault.
        GameManage gm = GameManage.instance;
        QuestionModel qm = QuestionModel.instance;
        BossModel bm = BossModel.instance;
        // The static flag follows the record, so a NewDefault record keeps the game in first-game
        // mode.
        isFirstGame = m_Data.isFirstGame;
        gm.isPlayMusic = m_Data.isPlayMusic;
        gm.isPlaySound = m_Data.isPlaySound;
        // Starts or stops the music source now; the sound flag needs no action because PlaySound
        // checks it on every call.
        SoundContrl.instance.SetMusic(gm.isPlayMusic);
        // Beyond these flags a NewDefault record holds only type defaults, so returning here
        // leaves every model with its own starting values.
        if (isFirstGame)
        {
            return;
        }
        // From here the assignments mirror SaveData group by group; lists and arrays replace the
        // models' objects instead of being copied into them.
        gm.yearCurr = m_Data.yearCurr;
        gm.monthCurr = m_Data.monthCurr;
        gm.weekForMonth = m_Data.weekForMonth;
        gm.weekCurr = m_Data.weekCurr;
        gm.weekForReport = m_Data.weekForReport;
        gm.yearStart = m_Data.yearStart;
        gm.monthStart = m_Data.monthStart;
        gm.WorldTime = m_Data.WorldTime;
        gm.isProjectOver = m_Data.isProjectOver;
        gm.isGameOver = m_Data.isGameOver;
        gm.isActivation = m_Data.isActivation;
        gm.CompanyAssestsList = m_Data.CompanyAssestsList;
        gm.NewsTextList = m_Data.NewsTextList;
        QuestionModel.gameStage = m_Data.gameStage;
        QuestionModel.currentData = m_Data.currentData;
        qm.gameType = m_Data.gameType;
        qm.gameName = m_Data.gameName;
        qm.companyName = m_Data.companyName;
        qm.PersonCost = m_Data.PersonCost;
        qm.CompanyCost = m_Data.CompanyCost;
        qm.SelfBug = m_Data.SelfBug;
        qm.gameScale = m_Data.gameScale;
        qm.GameStartAsses = m_Data.GameStartAsses;
        qm.GameProfit = m_Data.GameProfit;
        qm.LongProfit = m_Data.LongProfit;
        qm.GameWeek = m_Data.GameWeek;
        qm.dauMax = m_Data.dauMax;
        qm.rankMax = m_Data.rankMax;
        qm.currRank = m_Data.currRank;
        qm.headhunter = m_Data.headhunter;
        qm.dauSum = m_Data.dauSum;
        qm.incomeSum = m_Data.incomeSum;
        qm.CapaSum = m_Data.CapaSum;
        qm.lastIncome = m_Data.lastIncome;
        qm.lastDAU = m_Data.lastDAU;
        qm.lastRank = m_Data.lastRank;
        qm.lastBug = m_Data.lastBug;
        qm.DNUStand = m_Data.DNUStand;
        qm.ARPUStand = m_Data.ARPUStand;
        qm.SchedulePara = m_Data.SchedulePara;
        qm.DAUPara = m_Data.DAUPara;
        qm.IncomePara = m_Data.IncomePara;
        qm.DauReportMax = m_Data.DauReportMax;
        qm.incomeReportMax = m_Data.incomeReportMax;
        qm.assessReportMax = m_Data.assessReportMax;
        qm.bugReportMax = m_Data.bugReportMax;
        qm.currEmphasis = m_Data.currEmphasis;
        qm.CompanyAssets = m_Data.CompanyAssets;
        qm.CompanyAssetsMax = m_Data.CompanyAssetsMax;
        qm.CompanyRank = m_Data.CompanyRank;
        qm.CompanyRankMax = m_Data.CompanyRankMax;
        qm.EmployIndex = m_Data.EmployIndex;
        qm.financStartWeek = m_Data.financStartWeek;
        qm.financResInWeek = m_Data.financResInWeek;
        qm.dauEveryWeek = m_Data.dauEveryWeek;
        qm.CompanyAssHis = m_Data.CompanyAssHis;
        qm.isProjectTigger = m_Data.isProjectTigger;
        qm.LastProjectTigger = m_Data.LastProjectTigger;
        qm.isGameTigger = m_Data.isGameTigger;
        qm.employList = m_Data.employList;
        // Cleared first so that loading into a running game leaves no old pending questions beside
        // the restored ones.
        qm.PendingQuestionsList.Clear();
        foreach (PendingSt item in m_Data.PendingQuestionsList)
        {
            // Each pending question is rebuilt from the current bank entry and then gets the saved
            // texts written over it.
            QuestionModel.QuestionSt question = qm.GetQuestionByIndex(item.index);
            // Drops any saved entry whose index the lookup does not return, e.g. if
            // GetQuestionByIndex(57) yields an entry whose index is not 57, that pending question
            // is skipped.
            if (question.index == item.index)
            {
                question.roleTitle = item.roleTitle;
                question.roleName = item.roleName;
                question.roleImage = item.roleImage;
                question.companyName = item.companyName;
                question.question = item.question;
                qm.PendingQuestionsList.Add(question);
            }
        }
        qm.CurrPlatList = m_Data.CurrPlatList;
        qm.LastPlatList = m_Data.LastPlatList;
        qm.LastSelfData = m_Data.LastSelfData;
        qm.GameHisList = m_Data.GameHisList;
        PersonModel.instance.PersonBank = m_Data.PersonBank;
        bm.CapaExp = m_Data.CapaExp;
        bm.CapaLevel = m_Data.CapaLevel;
        bm.GoldCoin = m_Data.GoldCoin;
        bm.HistoryList = m_Data.HistoryList;
        bm.HisMaxRank = m_Data.HisMaxRank;
        bm.HisMaxProfit = m_Data.HisMaxProfit;
        bm.HisMaxDauSum = m_Data.HisMaxDauSum;
        bm.HisMaxWeek = m_Data.HisMaxWeek;
        bm.HisMaxLongProfit = m_Data.HisMaxLongProfit;
        bm.HisMaxCompanyRank = m_Data.HisMaxCompanyRank;
        bm.HisMaxCompanyAss = m_Data.HisMaxCompanyAss;
        bm.SpecialGetList = m_Data.SpecialGetList;
        bm.EventIndexList = m_Data.EventIndexList;
        bm.RoleNameList = m_Data.RoleNameList;
        bm.ColList = m_Data.ColList;
        bm.ItemImageList = m_Data.ItemImageList;
        bm.isHaveCat = m_Data.isHaveCat;
        bm.BossImage = m_Data.BossImage;
        // Help records come back too, so their shown state carries over.
        UIManager.instance.HelpRecordList = m_Data.HelpRecordList;
    }
}
