using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 老板数据：历史成绩、能力成长、金币、成就、收集记录和装饰摆放，跨项目保留
/// </summary>
public class BossModel : MonoBehaviour
{
    public static BossModel instance;

    //老板能力，顺序即GetCapaNum的下标
    public enum BossCapa
    {
        Fame,       //名气：项目开始时的热度
        Fund,       //资金：新公司的初始资金
        Skill,      //技术：减少项目Bug
        Lead,       //领导：提高士气
    }
    /// <summary>
    /// This must equal the number of BossCapa values and the length of CapaBase and CapaStep.
    /// </summary>
    public static int BossCapaCount = 4;
    //每种能力的基础值和每级增加值
    private float[] CapaBase = new float[] { 0, 3000000, 0, 0 };
    private float[] CapaStep = new float[] { 50, 500000, 2, 3 };
    public float[] CapaExp = new float[BossCapaCount];
    public float[] CapaLevel = new float[BossCapaCount];
    public float GoldCoin;

    //历届公司记录
    [System.Serializable]
    public struct HisDataSt
    {
        public string companyName;
        public string rank;
    }
    public List<HisDataSt> HistoryList = new List<HisDataSt>();
    //历史最佳，排名越小越好
    public float HisMaxRank = 1500;
    public float HisMaxProfit;
    public float HisMaxDauSum;
    public float HisMaxWeek;
    public float HisMaxLongProfit;
    public float HisMaxCompanyRank;
    public float HisMaxCompanyAss;

    //特殊成就：index为事件答案编号（事件序号*2+选项-1）
    [System.Serializable]
    public struct SpecialSt
    {
        public int index;
        public string text;
        public float reward;
    }
    /// <summary>
    /// This must equal the length of SpecialBank; it also sizes SpecialGetList.
    /// </summary>
    public static int SpecialCount = 6;
    public SpecialSt[] SpecialBank = new SpecialSt[] {
        new SpecialSt() { index = 37, text = "游戏成功上线", reward = 10 },
        new SpecialSt() { index = 42, text = "游戏登上了腾鹅平台", reward = 10 },
        new SpecialSt() { index = 6, text = "开始理财", reward = 10 },
        new SpecialSt() { index = 66, text = "公司来了一只猫", reward = 10 },
        new SpecialSt() { index = 20226, text = "和苏新月成为了好朋友", reward = 30 },
        new SpecialSt() { index = 21067, text = "收养了小桔子", reward = 30 },
    };
    public bool[] SpecialGetList = new bool[SpecialCount];

    //事件收集
    public List<int> EventIndexList = new List<int>();
    //角色收集
    public List<string> RoleNameList = new List<string>();

    //装饰品：老板室 item0~item5，员工室书架 item6~item36
    public static int ItemPlaceCount = 37;
    /// <summary>
    /// Only the first six slots belong to the boss room; the rest go on the employee shelf.
    /// </summary>
    public int ItemPlaceInBossRoomCount = 6;
    public int[] ItemImageList = new int[ItemPlaceCount];
    public List<string> ColList = new List<string>();
    public bool isHaveCat;

    public RoleModel.ImageGroup BossImage;

    void Awake()
    {
        instance = this;
    }

    public void InitBossModel()
    {
        InitBossCapa();
        InitItemImageList();
        InitColListOnFirstGame();
    }

    #region 能力成长
    public void InitBossCapa()
    {
        // Resets all experience and levels to zero.
        CapaExp = new float[BossCapaCount];
        CapaLevel = new float[BossCapaCount];
    }

    public float[] GetCapaNum()
    {
        return LevelToCapa(CapaLevel);
    }

    public float[] GetCapaExp()
    {
        // A copy is returned so callers cannot change the stored values.
        return (float[])CapaExp.Clone();
    }

    public float[] GetCapaLevel()
    {
        return (float[])CapaLevel.Clone();
    }

    public float[] LevelToCapa(float[] m_Level)
    {
        float[] capa = new float[BossCapaCount];
        for (int i = 0; i < BossCapaCount; i++)
        {
            capa[i] = CapaBase[i] + CapaStep[i] * m_Level[i];
        }
        return capa;
    }

    //到达当前等级所需经验：等级的平方*100
    public float[] LevelNeedExp(float[] m_Level)
    {
        float[] exp = new float[BossCapaCount];
        for (int i = 0; i < BossCapaCount; i++)
        {
            // For example, level 3 needs 900 and level 4 needs 1600.
            exp[i] = 100 * m_Level[i] * m_Level[i];
        }
        return exp;
    }

    public float[] NextLevelNeedExp(float[] m_Level)
    {
        float[] exp = new float[BossCapaCount];
        for (int i = 0; i < BossCapaCount; i++)
        {
            exp[i] = 100 * (m_Level[i] + 1) * (m_Level[i] + 1);
        }
        return exp;
    }

    /// <summary>
    /// 项目结束时增加经验并升级，返回新的经验值
    /// </summary>
    public float[] CountExpInc(float m_DauSum, float m_IncomeSum, float m_CapaSum, float m_Week)
    {
        // Gains per ability: daily users / 20000, income / 200000, then capa sum and weeks as they
        // are. For example, a daily-user sum of 100000 gives 5 Fame experience.
        float[] inc = new float[] { m_DauSum / 20000, m_IncomeSum / 200000, m_CapaSum, m_Week };
        for (int i = 0; i < BossCapaCount; i++)
        {
            // Negative gains count as zero, so experience never falls.
            CapaExp[i] += inc[i] > 0 ? inc[i] : 0;
            // A while loop lets one gain raise several levels: 450 experience from level 0 passes
            // 100 and 400 and stops at level 2.
            while (CapaExp[i] >= NextLevelNeedExp(CapaLevel)[i])
            {
                CapaLevel[i]++;
            }
        }
        return GetCapaExp();
    }

    //每4周获得1枚金币，返回新的金币数
    public float CountGoldCoin(float m_Week)
    {
        // For example, 10 weeks give 2 coins, and fewer than 4 weeks give none.
        GoldCoin += Mathf.FloorToInt(m_Week / 4);
        return GoldCoin;
    }
    #endregion

    #region 历史记录
    public void RecordAtProjectOver(float m_DauMax, float m_DauSum, float m_Rank, int m_Week, float m_Profit, float m_LongProfit, float m_CompanyRank, float m_CompanyAss)
    {
        // A smaller rank is better, so this keeps the minimum; the other records keep the maximum.
        HisMaxRank = m_Rank < HisMaxRank ? m_Rank : HisMaxRank;
        HisMaxDauSum = m_DauSum > HisMaxDauSum ? m_DauSum : HisMaxDauSum;
        HisMaxWeek = m_Week > HisMaxWeek ? m_Week : HisMaxWeek;
        HisMaxProfit = m_Profit > HisMaxProfit ? m_Profit : HisMaxProfit;
        HisMaxLongProfit = m_LongProfit > HisMaxLongProfit ? m_LongProfit : HisMaxLongProfit;
        //公司排名从0开始计数，显示时加1
        if (HisMaxCompanyRank == 0 || m_CompanyRank + 1 < HisMaxCompanyRank)
        {
            HisMaxCompanyRank = m_CompanyRank + 1;
        }
        HisMaxCompanyAss = m_CompanyAss > HisMaxCompanyAss ? m_CompanyAss : HisMaxCompanyAss;
    }

    public void AddHistory(string m_CompanyName, int m_Rank)
    {
        HistoryList.Add(new HisDataSt() { companyName = m_CompanyName, rank = m_Rank.ToString() });
    }
    #endregion

    #region 成就与收集
    public void AddSpecial(int m_Index)
    {
        // SpecialGetList makes each entry pay out only once. The loop checks every entry, so two
        // entries with the same index would both pay.
        for (int i = 0; i < SpecialCount; i++)
        {
            if (SpecialBank[i].index == m_Index && !SpecialGetList[i])
            {
                SpecialGetList[i] = true;
                GoldCoin += SpecialBank[i].reward;
                UIManager.instance.ShowRecordGetUI(SpecialBank[i]);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.Special_Get, m_Index.ToString());
            }
        }
    }

    public int EventCount
    {
        get
        {
            // The count is all questions plus world events with a positive index, the same indexes
            // AddEvent accepts.
            int count = QuestionModel.instance.getQuestionCount();
            foreach (WorldEventsModel.WorldEventsSt item in WorldEventsModel.instance.WorldEventsBank)
            {
                if (item.index > 0)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public void AddEvent(int m_Index)
    {
        // Indexes of zero or below are never recorded, and duplicates are ignored.
        if (m_Index > 0 && !EventIndexList.Contains(m_Index))
        {
            EventIndexList.Add(m_Index);
        }
    }

    //只收集人物库中的角色
    public int RoleCount
    {
        get { return PersonModel.instance.PersonBank.Count; }
    }

    public void AddRoleName(string m_Name)
    {
        // A name is collected only if GetPersonByName gives it a non-null name, and only once.
        if (PersonModel.instance.GetPersonByName(m_Name).name != null && !RoleNameList.Contains(m_Name))
        {
            RoleNameList.Add(m_Name);
        }
    }
    #endregion

    #region 装饰品
    public void InitColListOnFirstGame()
    {
        // A first game starts with items 0 and 1 already collected.
        ColList.Clear();
        GetItem("ItemImage/ItemImage0");
        GetItem("ItemImage/ItemImage1");
    }

    public void GetItem(string m_Name)
    {
        if (!ColList.Contains(m_Name))
        {
            ColList.Add(m_Name);
        }
    }

    public bool isCol(string m_Name)
    {
        return ColList.Contains(m_Name);
    }

    //-1表示空位
    public void InitItemImageList()
    {
        ItemImageList = new int[ItemPlaceCount];
        for (int i = 0; i < ItemPlaceCount; i++)
        {
            ItemImageList[i] = -1;
        }
    }

    public bool CheckItemList()
    {
        // Callers rebuild the list when it is missing or has the wrong length.
        return ItemImageList != null && ItemImageList.Length == ItemPlaceCount;
    }
    #endregion

    #region 老板形象
    //老板形象取人物库中老板（18号）的形象
    public void InitBossImage()
    {
        // The boss image comes from person index 18.
        BossImage = RoleModel.instance.GetNature(PersonModel.instance.GetPersonByIndex(18).image);
    }

    public RoleModel.ImageGroup GetBossImage()
    {
        // The image is built on first use, while Images is still null.
        if (BossImage.Images == null)
        {
            InitBossImage();
        }
        return BossImage;
    }
    #endregion
}
