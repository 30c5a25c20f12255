/*
 * Fills the end-of-project screen and then animates a weekly player histogram. initUI must run
 * first: it looks up the shared models, writes the project's name, type, date range, rank, player
 * total, profit and week count, and works out a long-term profit. It then shows or hides
 * new-record badges against the boss's stored bests, records the result on BossModel and in the
 * game history, and picks a tip. After that, Update grows one bar per tick from barIndex onward
 * and stops the histogram sound when the bars are done. OnRestartButton passes LongProfit to
 * GameManage, switches to the grow state and destroys this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class GameOverUIControl : MonoBehaviour
{
    private GameManage gameM;

    private QuestionModel questionM;

    private UIManager uiM;


    private BossModel BossM;

    /// <summary>
    /// Project profit copied in initUI; initTips reads it to choose the profit-related tips.
    /// </summary>
    private float Profit;

    /// <summary>
    /// Long-term profit set by initUI, or 0 when it is not shown; OnRestartButton passes it to
    /// GameManage.ProjectOver.
    /// </summary>
    private float LongProfit;

    /// <summary>
    /// Next histogram bar to grow. initUI sets it to the first week with players, and initTips runs
    /// before any bar grows, so the barIndex &gt; 60 test there means the first played week came
    /// after week 60.
    /// </summary>
    private int barIndex;

    /// <summary>
    /// Seconds since initUI reset the clock; the gap to lastTime paces the bars.
    /// </summary>
    private float gameTime;

    private float lastTime;

    /// <summary>
    /// DAU value that maps to a full-height bar, never below 1,000,000.
    /// </summary>
    private float chartMax;


    // Use this for initialization
    void Start()
    {

        // initUI repeats these lookups itself, so it does not depend on Start having run.
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();



    }

    // Update is called once per frame
    void Update()
    {
        // Keeps counting every frame; initUI resets it to zero so pacing starts from the screen's
        // entry.
        gameTime += Time.deltaTime;
        // Adds one bar about every 0.1 s, only up to the share of 104 weeks actually played: with
        // weekCurr at half of gameDura, bars stop at barIndex 52.
        if (gameTime - lastTime > 0.1f && barIndex < Mathf.FloorToInt(gameM.weekCurr / QuestionModel.gameDura * 104) && barIndex < 104)
        {
            // Bar height is scaled against chartMax, so a week equal to chartMax reaches 250 units; the
            // width is fixed at 2.
            transform.Find(string.Format("blackPanel/histogramPanel/histograms/dauPanel ({0})/dau", barIndex)).GetComponent<RectTransform>().sizeDelta =
                new Vector2(2, questionM.dauEveryWeek[barIndex] / chartMax * 250);
            // Moving lastTime only when a bar grows gives at most one bar per frame and about 0.1
            // s between bars.
            barIndex++;
            lastTime = gameTime;
        }
        // Once the bars are done, Stop is called on every following frame, not only once.
        if (barIndex >= 104 || barIndex >= Mathf.FloorToInt(gameM.weekCurr / QuestionModel.gameDura * 104))
        {
            transform.Find("blackPanel/histogramPanel").GetComponent<AudioSource>().Stop();
        }
    }

    /// <summary>
    /// m_NeedLongP forces the long-term profit to be computed and shown even when the last week of
    /// the array had no players.
    /// </summary>
    public void initUI(bool m_NeedLongP)
    {
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();

        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();


        // Puts GameManage into the game-over state; OnRestartButton removes it again.
        gameM.AddGameState(GameManage.GameState.Gameover);
        transform.Find("blackPanel/gameOver").GetComponent<Text>().text = "《" + questionM.gameName + "》";

        transform.Find("blackPanel/gameOver/GameType").GetComponent<Text>().text = questionM.GetGameTypeText(questionM.gameType);

        // f0 prints the start and current year and month with no decimals.
        string time =gameM.yearStart.ToString("f0") + "年" + gameM.monthStart.ToString("f0") + "月 - " + gameM.yearCurr.ToString("f0") + "年" + gameM.monthCurr.ToString("f0") + "月";
        transform.Find("blackPanel/gameOver/time").GetComponent<Text>().text = time;

        // Rank is kept for AddGameHis; countRank is called again for the label, the badge test and
        // the record.
        float Rank = questionM.countRank(questionM.rankMax);
        transform.Find("blackPanel/gameOver/Rank/num").GetComponent<Text>().text = questionM.countRank(questionM.rankMax).ToString("f0");

        transform.Find("blackPanel/gameOver/DAUSum/num").GetComponent<Text>().text = uiM.dataNormali(questionM.dauSum, 1);


        Profit = questionM.GameProfit;
        transform.Find("blackPanel/gameOver/Profit/num").GetComponent<Text>().text = uiM.dataNormali(questionM.GameProfit, 1);


        // Week count comes from the QuestionModel singleton rather than the questionM found above.
        transform.Find("blackPanel/gameOver/week/num").GetComponent<Text>().text = QuestionModel.instance.GameWeek.ToString("f0") + "周";


        //计算长期盈利
        float maxPeople = 0;
        int lastPlayedWeek = 0;
        // Scans backwards for the last week with players; if none had any, maxPeople stays 0 and
        // lastPlayedWeek 0.
        for (int i = questionM.dauEveryWeek.Length - 1; i >= 0; i--)
        {
            if (questionM.dauEveryWeek[i] > 0)
            {
                maxPeople = questionM.dauEveryWeek[i];
                lastPlayedWeek = i;
                break;
            }
        }

        // Long profit counts only if the last array entry had players or the caller asks for it.
        // LongProfit = maxPeople * ARPUStand * 48; for example, 10,000 players at ARPUStand 2
        // gives 960,000.
        if (lastPlayedWeek >= questionM.dauEveryWeek.Length - 1 || m_NeedLongP)
        {
            LongProfit = maxPeople * QuestionModel.instance.ARPUStand * 12 * 4;
            transform.Find("blackPanel/gameOver/LongProfit/num").GetComponent<Text>().text = uiM.dataNormali(LongProfit, 1);

        }
        else
        {

            LongProfit = 0;
            transform.Find("blackPanel/gameOver/LongProfit/num").GetComponent<Text>().text = string.Empty;
            // Collapsing the row to zero size hides it without deactivating it.
            transform.Find("blackPanel/gameOver/LongProfit").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        }
        // Writes the value back to QuestionModel so other code can read this project's long-term
        // profit.
        QuestionModel.instance.LongProfit = LongProfit;

        // A smaller countRank result counts as a better rank, so the badge shows when it is
        // strictly below the stored best rank.
        if (questionM.countRank(questionM.rankMax) < BossM.HisMaxRank)
        {
            // A shown badge is sized 60×48, and a hidden one is collapsed to zero; the same
            // pattern repeats for the four badges below.
            transform.Find("blackPanel/gameOver/Rank/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(60, 48);
        }
        else
        {
            transform.Find("blackPanel/gameOver/Rank/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        }

        // The remaining badges need a strictly greater value, so equalling a stored best shows no
        // badge.
        if (questionM.dauSum > BossM.HisMaxDauSum)
        {
            transform.Find("blackPanel/gameOver/DAUSum/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(60, 48);
        }
        else
        {
            transform.Find("blackPanel/gameOver/DAUSum/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);

        }

        if (gameM.weekCurr > BossM.HisMaxWeek)
        {
            transform.Find("blackPanel/gameOver/week/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(60, 48);
        }
        else
        {
            transform.Find("blackPanel/gameOver/week/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);

        }

        if (questionM.GameProfit > BossM.HisMaxProfit)
        {
            transform.Find("blackPanel/gameOver/Profit/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(60, 48);
        }
        else
        {
            transform.Find("blackPanel/gameOver/Profit/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);

        }

        // LongProfit is 0 when the row is hidden, so this badge can appear only when a positive
        // long profit beats the stored best.
        if (LongProfit > BossM.HisMaxLongProfit)
        {
            transform.Find("blackPanel/gameOver/LongProfit/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(60, 48);
        }
        else
        {
            transform.Find("blackPanel/gameOver/LongProfit/NewRecord").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        }



        //add New Record to boss

        GameObject.Find("questionModel").GetComponent<BossModel>().RecordAtProjectOver(questionM.dauMax, questionM.dauSum,
         questionM.countRank(questionM.rankMax), Mathf.FloorToInt(gameM.weekCurr), questionM.GameProfit + LongProfit, LongProfit,
          questionM.CompanyRankMax, questionM.CompanyAssetsMax);

        // Every one of the 104 bars starts at zero height, and Update regrows them one at a time.
        for (int i = 0; i < 104; i++)
        {
            this.transform.Find(string.Format("blackPanel/histogramPanel/histograms/dauPanel ({0})/dau", i)).GetComponent<RectTransform>().sizeDelta =
                new Vector2(0, 0);

        }


        // The history entry gets the rank from the start of initUI and a total profit that
        // includes LongProfit.
        QuestionModel.instance.AddGameHis(questionM.gameName, questionM.gameType, gameM.yearStart, gameM.monthStart, gameM.yearCurr, gameM.monthCurr,
        questionM.dauSum, Rank, questionM.GameProfit + LongProfit);



        // For example, a dauMax of 600,000 gives chartMax 1,000,000, so a 600,000 week draws 150
        // units; a dauMax of 2,000,000 becomes chartMax itself.
        chartMax = questionM.dauMax  > 100 * 10000 ? questionM.dauMax  : 100 * 10000;

        // Update starts from the first week with players; if every week is zero, barIndex equals the
        // array length and no bar grows.
        barIndex = questionM.dauEveryWeek.Length;
        for (int i = 0; i < questionM.dauEveryWeek.Length; i++)
        {
            if (questionM.dauEveryWeek[i] != 0)
            {
                barIndex = i;
                break;
            }
        }

        // Must come after barIndex is set, because initTips reads it.
        string tip = initTips();

        transform.Find("blackPanel/gameOver/tips/Text").GetComponent<Text>().text = tip;

        // With both clocks at zero, the first bar appears about 0.1 s after initUI.
        gameTime = 0;
        lastTime = 0;

        GetComponent<Animation>().Play("gameoverEnterAnim");
        Debug.Log("-------------GameOver--------------");

        Debug.Log(string.Format("解锁事件：{0}", questionM.getTiggerCount().ToString("f0")));
        Debug.Log(string.Format("最高人数：{0}, 持续时间：{1}", uiM.dataNormali(questionM.dauMax, 1), gameM.weekCurr.ToString("f0") + "周"));
        Debug.Log(string.Format("tip：{0}", tip));

        // The histogram sound plays only when sound is on; Update stops it when the bars finish.
        if (SoundContrl.instance.GetSoundState())
        {
            transform.Find("blackPanel/histogramPanel").GetComponent<AudioSource>().Play();
        }

        // Starts loading the GrowGold reward video when it is not ready; growUIcontrol.enterAnim
        // checks the same readiness to decide whether to show its ad button.
        if (!AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.GrowGold)))
        {
            AdsManager.instance.loadRewardVideo(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.GrowGold), (string l_code) =>
            {
                Debug.Log("Do Load.callback " + l_code);
            });
        }
    }



    /// <summary>
    /// Builds a list of candidate indices from the end state and picks one at random. Indices 8 to
    /// 12 are always added, so the list is never empty.
    /// </summary>
    private string initTips()
    {
        string[] tips = new string[]{
            "团队的能力越高，就容易解决问题。",
            "团队的能力不足时，很容易产生不可预知的问题",
            "士气高昂时，大家可以发挥出更高的战斗力。",
            "士气低落时，可能会出现很多的问题。",
            "过多的问题，会导致玩家对游戏产生反感，进而怒删游戏。",
            "如果没有人来玩你的游戏，可以尝试上一些游戏平台。",
            "来玩的玩家玩了一下就走了，那怎么能算一个好游戏呢",
            "不赚钱的游戏，是没有办法做长久的。",
            "做游戏总是会遇到很多的问题，好的游戏总是万里挑一",
            "据说观看了广告的人，有概率走上人生巅峰",
            "多和员工们聊聊天，说不定会有意想不到的发现",
            "你喜欢那个妹子？光靠钱砸好感肯定是不行的",
            "工作累了，去公园散散步，聊聊天，可能会有惊喜哦",
            "代金卷可以开出各种装饰，给自己和办公室变个形象吧",
            "游戏的排名越高，就越容易吸引玩家来玩",
            "加大开发投入，也要量力而行",
            "更大的开发投入，意味着更高的风险，和更高的回报",
            "想要获得更多的回报，可尝试尝试开发其他类型的游戏",
            "不注意控制成本，可是很容易玩脱的",
            "虽然在短时间内没有收回成本，但是后续收益还是略有盈余",
            "过长的开发周期，有可能会浪费宝贵的运营时间",
            "这个游戏虽然不太出名，但是已经很棒了。",
            "这个游戏被很多玩家认可，真的是一个口碑佳作~",
            "这个游戏火爆全国，入选了殿堂巨作！必将载入史册。"
        };

        int id;
        List<int> tipsId = new List<int>();
        // A project that ran the full gameDura weeks gets exactly one of the last three ratings,
        // based on current DAU: below 700,000, below 1,500,000, or higher.
        if (gameM.weekCurr >= QuestionModel.gameDura)
        {
            if (QuestionModel.currentData[(int)QuestionModel.statusType.DAU] < 70 * 10000)
            {
                tipsId.Add(tips.Length - 3);
            }
            else if (QuestionModel.currentData[(int)QuestionModel.statusType.DAU] < 150 * 10000)
            {
                tipsId.Add(tips.Length - 2);
            }
            else
            {
                tipsId.Add(tips.Length - 1);
            }
        }
        else
        {

            // Projects that ended early get hints about the weak stats; several can add entries at
            // once.
            if (QuestionModel.currentData[(int)QuestionModel.statusType.MoraleViolence] < 100)
            {
                tipsId.Add(0);
                tipsId.Add(1);
            }

            if (QuestionModel.currentData[(int)QuestionModel.statusType.MoraleSkill] < 20)
            {
                tipsId.Add(2);
                tipsId.Add(3);
            }

            if (QuestionModel.currentData[(int)QuestionModel.statusType.Loophole] > 100)
            {
                tipsId.Add(4);
            }

            if (QuestionModel.currentData[(int)QuestionModel.statusType.DAU] < 5 * 10000)
            {
                tipsId.Add(5);
                tipsId.Add(6);
            }

            if (QuestionModel.currentData[(int)QuestionModel.statusType.Active] > 25)
            {
                tipsId.Add(7);
            }
        }

        // Entries from tips.Length - 4 downward are counted from the end, so inserting a tip in the
        // middle shifts which condition maps to which text.
        if (barIndex > 60)
        {
            tipsId.Add(tips.Length - 4);
        }

        // Shows a loss during play that turns positive once long-term profit is added.
        if (Profit < 0 && Profit + LongProfit > 0)
        {
            tipsId.Add(tips.Length - 5);
        }

        if (Profit < -2000 * 10000)
        {
            tipsId.Add(tips.Length - 6);
        }
        if (Profit + LongProfit > 2000 * 10000 && QuestionModel.instance.gameType != QuestionModel.GameType.RPG && QuestionModel.instance.gameType != QuestionModel.GameType.MOBA)
        {
            tipsId.Add(tips.Length - 7);
        }

        // gameScale is compared through its integer value, so scales below 2 count here and scales
        // above 2 count in the loss check below.
        if (Profit + LongProfit > 1000 * 10000 && (int)QuestionModel.instance.gameScale < 2)
        {
            tipsId.Add(tips.Length - 8);
        }

        if (Profit < -500 * 10000 && (int)QuestionModel.instance.gameScale > 2)
        {
            tipsId.Add(tips.Length - 9);
        }

        if (QuestionModel.currentData[(int)QuestionModel.statusType.Fans] < 1500)
        {
            tipsId.Add(tips.Length - 10);
        }

        if (BossModel.instance.GoldCoin > 150)
        {
            tipsId.Add(tips.Length - 11);
        }

        tipsId.Add(8);
        tipsId.Add(9);
        tipsId.Add(10);
        tipsId.Add(11);
        tipsId.Add(12);

        // Random.Range with int arguments excludes the upper bound, so each list entry is equally
        // likely; conditions that add two entries double their weight.
        id = tipsId[Random.Range(0, tipsId.Count)];

        // Any out-of-range index falls back to the first always-added tip.
        if (id < 0 || id >= tips.Length)
        {
            id = 8;
        }

        return tips[id];
    }

    /// <summary>
    /// Order: leave the game-over state, pass LongProfit to ProjectOver, set isProjectOver, switch
    /// to the grow state, then destroy this panel.
    /// </summary>
    public void OnRestartButton()
    {
        uiM.PlayOnButtonAudio();
        GameManage.instance.RemoveGameState(GameManage.GameState.Gameover);

        GameManage.instance.ProjectOver(LongProfit);
        GameManage.instance.isProjectOver = true;

        GameObject.Find("gameManage").GetComponent<GameManage>().ChangeToGrowState();
        GameObject.Destroy(this.gameObject);
    }
}
