/*
 * Plays the post-project growth screen. enterAnim loads the boss's ability values, experience and
 * level thresholds from BossModel. SetGoldCoin and SetGoal then set coin and experience targets
 * and raise isMoveing. While isMoveing is true, Update calls MoveExp and MoveGoldCoin every 0.05
 * s: experience steps toward its goal and levels up past each threshold, and coins count up by
 * 0.5. MoveExp clears isMoveing once no ability and no coin count is still moving, and AddGoldCoin
 * restarts the coin count after an ad reward.
 */
using UnityEngine;
using UnityEngine.UI;
public class growUIcontrol : MonoBehaviour
{
    /// <summary>
    /// GoldCoinCurr is the displayed count, which climbs toward GoldCoinGoal.
    /// </summary>
    private float GoldCoinGoal;

    private float GoldCoinCurr;

    /// <summary>
    /// Per-ability arrays indexed by the BossModel.BossCapa order, which ShowNum and ShowExp also
    /// use in their panel paths.
    /// </summary>
    private float[] BossCapa = new float[BossModel.BossCapaCount];

    private float[] BossExp = new float[BossModel.BossCapaCount];

    private float[] BossLevel = new float[BossModel.BossCapaCount];

    private float[] BossNextLevelExp = new float[BossModel.BossCapaCount];

    /// <summary>
    /// Experience at the start of the current level; with BossNextLevelExp it sets the two ends of
    /// each bar.
    /// </summary>
    private float[] BossLevelExp = new float[BossModel.BossCapaCount];

    /// <summary>
    /// Experience each ability should reach after this project, from BossModel.CountExpInc.
    /// </summary>
    private float[] GoalExp = new float[BossModel.BossCapaCount];

    private QuestionModel questionM;

    private BossModel BossM;

    private UIManager uiM;

    /// <summary>
    /// Per-ability flags; GetMoveResult combines them with isMovesGold to derive isMoveing.
    /// </summary>
    private bool[] isMoves = new bool[BossModel.BossCapaCount];

    private bool isMoveing;

    private bool isMovesGold;

    private float moveTime;


    void Start()
    {
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Accumulates even when idle, so the first step can come on the very next frame after
        // isMoveing turns on.
        moveTime += Time.deltaTime;
        // MoveExp and MoveGoldCoin only run while isMoveing is true, which SetGoldCoin, SetGoal or
        // AddGoldCoin sets.
        if (moveTime > 0.05f && isMoveing)
        {
            MoveExp();
            MoveGoldCoin();
            moveTime = 0;
        }
    }

    /// <summary>
    /// Fills the arrays with fixed four-entry sample values and a goal from fixed inputs, instead
    /// of the boss's current data.
    /// </summary>
    public void TestInit()
    {
        BossCapa = new float[4] { 10, 2500000, 15, 25 };
        BossExp = new float[4] { 10, 50, 30, 60 };
        BossLevel = new float[4] { 0, 0, 0, 0 };
        BossLevelExp = new float[4] { 0, 0, 0, 0 };
        BossNextLevelExp = new float[4] { 100, 100, 100, 100 };
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        GoalExp = BossM.CountExpInc(100000f, 100000f, 200f, 80f);
    }

    /// <summary>
    /// SetGoldCoin runs before SetGoal because SetGoal saves the data.
    /// </summary>
    public void enterAnim()
    {
        moveTime = 0;
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        RoleModel.ImageGroup BossImage = BossM.BossImage;
        GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/role").GetComponent<RoleUIControl>().ShowImage(BossImage);
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        GameManage gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        BossCapa = BossM.GetCapaNum();
        BossExp = BossM.GetCapaExp();
        BossLevel = BossM.GetCapaLevel();
        BossLevelExp = BossM.LevelNeedExp(BossLevel);
        BossNextLevelExp = BossM.NextLevelNeedExp(BossLevel);

        ShowNum();
        ShowExp();
        for (int i = 0; i < BossModel.BossCapaCount; i++)
        {
            // Hides every level-up marker before the animation starts.
            ShowLevelUp(i, false);
        }
        SetGoldCoin();
        SetGoal();
        GetComponent<Animation>().Play("commonUIEnterAnim");

        if (SoundContrl.instance.GetSoundState())
        {
            transform.Find("Gen/Panel").GetComponent<AudioSource>().Play();
        }

        // The ad button appears only when the GrowGold video is ready.
        if (AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.GrowGold)))
        {
            ShowAdsButton();
        }
        else
        {
            HideAdsButton();
        }
    }

    public void outAnim()
    {
        uiM.PlayOnButtonAudio();
        GetComponent<Animation>().Play("commonUIOutAnim");
    }
    /// <summary>
    /// Returns the UI to the boss view, then destroys this panel.
    /// </summary>
    public void Destorythis()
    {
        GameObject.Find("gameManage").GetComponent<GameManage>().ChangeUIToBoss();
        GameObject.Destroy(this.gameObject);
    }
    public void SetGoal()
    {
        GoalExp = BossM.CountExpInc(questionM.dauSum, questionM.incomeSum, questionM.CapaSum, GameObject.Find("gameManage").GetComponent<GameManage>().weekCurr);

        Debug.Log("----------------------------Grow UI-------------------------------");
        Debug.Log("Dau: " + questionM.dauSum + "   ,   exp:  " + (GoalExp[0] - BossExp[0]).ToString() + "   ,  GoalExp:  " + GoalExp[0] + "  ，  Level:  " + BossLevel[0] + "   ,  Num: " + BossCapa[0]);
        Debug.Log("Income: " + questionM.incomeSum + "   ,   exp:  " + (GoalExp[1] - BossExp[1]).ToString() + "   ,  GoalExp:  " + GoalExp[1] + "  ，  Level:  " + BossLevel[1] + "   ,  Num: " + BossCapa[1]);
        Debug.Log("CapaSum: " + questionM.CapaSum + "   ,   exp:  " + (GoalExp[2] - BossExp[2]).ToString() + "   ,  GoalExp:  " + GoalExp[2] + "  ，  Level:  " + BossLevel[2] + "   ,  Num: " + BossCapa[2]);
        Debug.Log("Week: " + GameObject.Find("gameManage").GetComponent<GameManage>().weekCurr + "   ,   exp:  " + (GoalExp[3] - BossExp[3]).ToString() + "   ,  GoalExp:  " + GoalExp[3] + "  ，  Level:  " + BossLevel[3] + "   ,  Num: " + BossCapa[3]);
        // Saves right after the goal is computed, before the animation plays; SetGoldCoin has
        // already added the project's coins, so the save holds them.
        SaveDataModel.SaveData();

        for (int i = 0; i < BossModel.BossCapaCount; i++)
        {
            // Only abilities that gain experience animate; if none gain, the coin count still runs
            // until the coin step clears isMovesGold.
            if (GoalExp[i] > BossExp[i])
            {
                isMoves[i] = true;
                isMoveing = true;
            }
        }
    }

    public void MoveExp()
    {
        for (int i = 0; i < BossModel.BossCapaCount; i++)
        {
            // Steps one twentieth of the current level's span; for example, thresholds of 100 and
            // 200 give 5 per tick, so a full level takes 20 ticks, about one second.
            float speed = (BossNextLevelExp[i] - BossLevelExp[i]) / 20;
            GameObject mask = GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/" + ((BossModel.BossCapa)i).ToString() + "/BarPanel/mask");
            // A remainder smaller than one step snaps to the goal. Finished abilities have a
            // remainder of 0, so they re-enter this branch and recompute isMoveing on every tick.
            if (GoalExp[i] - BossExp[i] < speed)
            {
                BossExp[i] = GoalExp[i];
                isMoves[i] = false;
                isMoveing = GetMoveResult();
                if (!isMoveing)
                {
                    transform.Find("Gen/Panel").GetComponent<AudioSource>().Stop();
                }
            }
            else
            {
                BossExp[i] = BossExp[i] + speed;
            }

            // At most one level is gained per ability per tick. The capa values and both threshold
            // arrays are then recomputed for all abilities from the new levels.
            if (BossExp[i] >= BossNextLevelExp[i])
            {
                BossLevel[i]++;
                ShowLevelUp(i, true);
                BossCapa = BossM.LevelToCapa(BossLevel);
                BossLevelExp = BossM.LevelNeedExp(BossLevel);
                BossNextLevelExp = BossM.NextLevelNeedExp(BossLevel);
            }

        }
        ShowExp();
        ShowNum();
    }

    public void SetGoldCoin()
    {
        GoldCoinCurr = BossM.GoldCoin;
        ShowGoldCoin();
        GoldCoinGoal = BossM.CountGoldCoin(GameObject.Find("gameManage").GetComponent<GameManage>().weekCurr);
        isMovesGold = true;
        isMoveing = true;
    }

    public void MoveGoldCoin()
    {

        // Counts up 0.5 per tick, about 10 coins per second; a gain of 100 coins takes 200 ticks.
        // The last step can overshoot the goal by under 0.5, which the floored display hides.
        if (GoldCoinCurr < GoldCoinGoal)
        {
            GoldCoinCurr = GoldCoinCurr + 0.5f;
            ShowGoldCoin();
        }
        else
        {
            isMovesGold = false;
        }
    }

    public void ShowGoldCoin()
    {
        GameObject goldCoin = GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/GoldCoin/Num");
        goldCoin.GetComponent<Text>().text = Mathf.FloorToInt(GoldCoinCurr).ToString();
    }

    /// <summary>
    /// True while any ability or the coin count is still moving.
    /// </summary>
    public bool GetMoveResult()
    {
        bool result = false;
        for (int i = 0; i < BossModel.BossCapaCount; i++)
        {
            if (isMoves[i])
            {
                result = true;
                break;
            }
        }
        if (isMovesGold)
        {
            result = true;
        }
        return result;
    }

    public void ShowExp()
    {
        for (int i = 0; i < BossModel.BossCapaCount; i++)
        {
            GameObject mask = GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/" + ((BossModel.BossCapa)i).ToString() + "/BarPanel/mask");
            // For example, 150 experience between thresholds of 100 and 200 gives a width of 33.35
            // out of 66.7.
            float barWidth = (BossExp[i] - BossLevelExp[i]) / (BossNextLevelExp[i] - BossLevelExp[i]) * 66.7f;
            mask.GetComponent<RectTransform>().sizeDelta = new Vector2(barWidth, 8.6f);
        }

    }

    public void ShowLevelUp(int index, bool state)
    {
        GameObject capaPanel = GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/" + ((BossModel.BossCapa)index).ToString());
        if (state)
        {
            // The level-up marker is 7×7 when shown and collapsed to zero when hidden.
            capaPanel.transform.Find("LevelUp").GetComponent<RectTransform>().sizeDelta = new Vector2(7, 7);
        }
        else
        {
            capaPanel.transform.Find("LevelUp").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        }
    }

    public void ShowNum()
    {
        for (int i = 0; i < BossModel.BossCapaCount; i++)
        {
            GameObject num = GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/" + ((BossModel.BossCapa)i).ToString() + "/Num");
            UIManager uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
            num.GetComponent<Text>().text = uiM.dataNormali(BossCapa[i], 1);
        }
    }



    public void HideAdsButton()
    {
        // A zero scale hides the reward button while leaving it active.
        GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/GoldCoin/Reward").GetComponent<RectTransform>().localScale = Vector2.zero;
    }

    public void ShowAdsButton()
    {
        GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/GoldCoin/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getVideoRewardImage("GrowGold");
        
        GameObject.Find("Canvas/Gen/GrowUIPanel/Gen/GoldCoin/Reward").GetComponent<RectTransform>().localScale = Vector2.one;

        // Logs an ad-shown event with the GrowGold name each time the button is shown.
        YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, "GrowGold");
    }

    public void AddGoldCoin()
    {
        AdsManager.instance.GiveReward("Gold");

        // The new goal is read from BossModel after GiveReward, and the count resumes from the
        // value already on screen.
        GoldCoinGoal = BossModel.instance.GoldCoin;
        ShowGoldCoin();
        isMovesGold = true;
        isMoveing = true;
    }
}
