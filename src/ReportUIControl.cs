/*
 * Fills in and animates an end-of-round report panel. enterAnim first registers the Report game
 * state and writes the elapsed time and four metrics. It then draws a bar chart for each metric
 * from its previous and current value, builds the comment list, wires the bottom button and plays
 * the entry animation. Each initHistogram call returns a chart scale that is stored back on
 * QuestionModel, so the scale carries over to the next report. enterAnim must run first because it
 * assigns uiManager, which outAnim, createTacticUI and OnHelpButton use.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReportUIControl : MonoBehaviour
{
    GameManage gameM;
    UIManager uiManager;
    commentModel commentM;
    public GameObject informaUIPre;
    GameObject informaUI;
    public GameObject tacticUIPre;
    GameObject tacticUI;
    GameManage.GameState lastGameState;
    QuestionModel questionM;

    //柱状图长度
    float histogramLength = 300f;
    //战略信件概率
    float tacticProba = 50f;

    // Use this for initialization
    void Start()
    {
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        commentM = GameObject.Find("questionModel").GetComponent<commentModel>();
    }
    // Update is called once per frame
    void Update()
    {
    }
    //状态确认  结算进入动画
    public void enterAnim(float[] reportData, string timePass)
    {
        // reportData holds one pair per metric: the current value at the even slot and the
        // previous one at the next odd slot (income 0/1, dau 2/3, ranking 4/5, bug 6/7). The odd
        // slot is passed to initHistogram as the start value and the even slot as the end value.
        uiManager = GameObject.Find("uiManager").GetComponent<UIManager>();
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        // Paired with RemoveGameState in Destorythis, which ends the Report state when the panel
        // is destroyed.
        GameManage.instance.AddGameState(GameManage.GameState.Report);

        //时间制定
        base.transform.Find("timeRoundTxt").GetComponent<Text>().text = timePass;

        //当前用户收入
        base.transform.Find("income/data").GetComponent<Text>().text = uiManager.dataNormali(reportData[0], 1);
        //出现历史数据最大值
        questionM.incomeReportMax = initHistogram("income", reportData[1], reportData[0], questionM.incomeReportMax);
        //当前用户活跃人数
        base.transform.Find("dau/data").GetComponent<Text>().text = uiManager.dataNormali(reportData[2], 1);
        questionM.DauReportMax = initHistogram("dau", reportData[3], reportData[2], questionM.DauReportMax);
        //当前用户好评度
        base.transform.Find("ranking/data").GetComponent<Text>().text = (reportData[4]).ToString("f1");
        questionM.assessReportMax = initHistogram("ranking", reportData[5], reportData[4], questionM.assessReportMax);
        //当前用户bug数量
        base.transform.Find("bug/data").GetComponent<Text>().text = uiManager.dataNormali(reportData[6], 1);
        questionM.bugReportMax = initHistogram("bug", reportData[7], reportData[6], questionM.bugReportMax);
        //用户评论
        initCommentList();
        base.transform.Find("commentPanel/Scrollbar").GetComponent<Scrollbar>().value = 1f;
        //战略信件
        int tacticRoll = Random.Range(0, 100);
        GameObject buttonPanel = base.transform.Find("Button").gameObject;
        // Random.Range(0, 100) returns an int from 0 to 99, so values 0 through 50 choose the
        // tactic button: 51 chances in 100 with tacticProba at 50.
        if (tacticRoll <= tacticProba)
        {
            buttonPanel.transform.Find("Text").GetComponent<Text>().text = "战略调整";
            // AddListener adds to whatever the button already holds; only outAnimOnInvoke clears
            // the button's listeners.
            buttonPanel.transform.Find("Button").GetComponent<Button>().onClick.AddListener(createTacticUI);
        }
        else
        {
            buttonPanel.transform.Find("Text").GetComponent<Text>().text = "回复“1”";
            buttonPanel.transform.Find("Button").GetComponent<Button>().onClick.AddListener(outAnim);
        }
        //入场动画
        GetComponent<Animation>().Play("reportEnterAnim");
    }
    /// <summary>
    /// Sets the width and x position of the curr, dec, inc, decArrow and incArrow children under
    /// type/histogram, and returns the scale to reuse next time. A zero scale falls back to
    /// startNum, then to endNum, then to 1. Example: max 0, start 100, end 150 gives max 100, which
    /// then grows to 150; curr = 100/150*300 = 200, inc = 50/150*300 = 100, the arrow width is 15
    /// and the arrow sits at 200+100-9 = 291.
    /// </summary>
    private float initHistogram(string type, float startNum, float endNum, float max)
    {
        if (max == 0f)
        {
            max = startNum;
        }
        if (max == 0f)
        {
            max = endNum;
        }
        if (max == 0f)
        {
            max = 1f;
        }
        float maxValue = (startNum <= endNum) ? endNum : startNum;
        // Shrink example: max 1000 with values 300 and 400; since 400 < 500, max becomes 700.
        // Repeated small values pull the scale down step by step, while the bug scale can only
        // stay or grow.
        if (maxValue < max / 2f && type != "bug")
        {
            max *= 0.7f;
        }
        if (maxValue > max)
        {
            max = maxValue;
        }
        float currData;
        float decData;
        float decPosition;
        float decArrowData;
        float decArrowPosition;
        float incData;
        float incPosition;
        float incArrowData;
        float incArrowPosition;
        if (startNum <= endNum)
        {
            currData = startNum / max * histogramLength;
            currData = ((currData < 0f) ? 0f : currData);
            decData = 0f;
            decPosition = currData;
            decArrowData = 0f;
            decArrowPosition = currData;
            incData = (endNum - startNum) / max * histogramLength;
            // From a negative old value, only the positive part of the new value is drawn, because
            // curr is clamped to 0.
            if (startNum < 0f)
            {
                incData = ((endNum < 0f) ? 0f : (endNum / max * histogramLength));
            }
            incPosition = currData;
            // Arrows appear only for bars wider than 12 pixels and are then 15 wide. The inc arrow
            // sits 9 pixels before the bar's end.
            if (incData > 12f)
            {
                incArrowData = 15f;
            }
            else
            {
                incArrowData = 0f;
            }
            incArrowPosition = currData + incData - 9f;
        }
        else
        {
            // Decline: curr is the new value and dec is the lost part, drawn after it. A negative
            // start draws no dec bar. A positive start that falls below zero draws the whole start
            // value, because curr is clamped to 0. Example with max 150, start 150, end 100: curr
            // 200, dec 100, arrow at 209.
            currData = endNum / max * histogramLength;
            currData = ((currData < 0f) ? 0f : currData);
            decData = (startNum - endNum) / max * histogramLength;
            if (startNum < 0f)
            {
                decData = 0f;
            }
            if (startNum > 0f && endNum < 0f)
            {
                decData = startNum / max * histogramLength;
            }
            decPosition = currData;
            if (decData > 12f)
            {
                decArrowData = 15f;
            }
            else
            {
                decArrowData = 0f;
            }
            decArrowPosition = currData + 9f;
            incData = 0f;
            incPosition = currData;
            incArrowData = 0f;
            incArrowPosition = currData;
        }
        base.transform.Find(type + "/histogram/curr").GetComponent<RectTransform>().sizeDelta = new Vector2(currData, 25f);
        base.transform.Find(type + "/histogram/dec").GetComponent<RectTransform>().sizeDelta = new Vector2(decData, 25f);
        base.transform.Find(type + "/histogram/dec").GetComponent<RectTransform>().localPosition = new Vector3(decPosition, 0f, 0f);
        base.transform.Find(type + "/histogram/decArrow").GetComponent<RectTransform>().sizeDelta = new Vector2(decArrowData, 15f);
        base.transform.Find(type + "/histogram/decArrow").GetComponent<RectTransform>().localPosition = new Vector3(decArrowPosition, 0f, 0f);
        base.transform.Find(type + "/histogram/inc").GetComponent<RectTransform>().sizeDelta = new Vector2(incData, 25f);
        base.transform.Find(type + "/histogram/inc").GetComponent<RectTransform>().localPosition = new Vector3(incPosition, 0f, 0f);
        base.transform.Find(type + "/histogram/incArrow").GetComponent<RectTransform>().sizeDelta = new Vector2(incArrowData, 15f);
        base.transform.Find(type + "/histogram/incArrow").GetComponent<RectTransform>().localPosition = new Vector3(incArrowPosition, 0f, 0f);
        return max;
    }
    //评论列表生成
    private void initCommentList()
    {
        // insertSysComment runs before the loop, so whatever it adds is drawn along with the
        // queued comments.
        commentM = GameObject.Find("questionModel").GetComponent<commentModel>();
        commentM.insertSysComment();
        foreach (commentModel.commentSt item in commentM.commentList)
        {
            informaUI = Object.Instantiate(informaUIPre, Vector2.zero, Quaternion.identity);
            informaUI.transform.SetParent(GameObject.Find("Canvas/Gen/reportPanel/commentPanel/mask/comPanel").transform, false);
            informaUI.name = "informaBack";
            // Each new row moves to the top of the container, so the last comment in the list is
            // shown first.
            informaUI.transform.SetAsFirstSibling();
            informaUI.transform.Find("roleName").GetComponent<Text>().text = item.Title + " " + item.Name;
            GameObject.Find("questionModel").GetComponent<BossModel>().AddRoleName(item.Name);
            informaUI.transform.Find("roleUI/mask/role").GetComponent<RoleUIControl>().ShowImage(GameObject.Find("questionModel").GetComponent<RoleModel>().GetNature(item.Image));
            // Hides stars Star+1 through 5: Star 3 turns off start4 and start5, and a Star of 5 or
            // more hides none.
            for (int j = item.Star; j < 5; j++)
            {
                informaUI.transform.Find("start/start" + (j + 1)).gameObject.SetActive(value: false);
            }
            informaUI.transform.Find("information").GetComponent<Text>().text = item.Information;
        }
        // Emptied so that the next report shows only comments queued after this one.
        commentM.commentList.Clear();
    }
    //生成战略更改
    private void createTacticUI()
    {
        uiManager.PlayOnButtonAudio();
        tacticUI = Object.Instantiate(tacticUIPre, Vector2.zero, Quaternion.identity);
        tacticUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        tacticUI.name = "tacticPanel";
        tacticUI.transform.SetAsLastSibling();
        tacticUI.GetComponent<tacticUIControl>().initTacticUI();
        UIManager.instance.PlayUIEnterAudio();
    }
    //监听按钮退场
    public void outAnimOnInvoke()
    {
        // Replaces every listener enterAnim added, including createTacticUI, with outAnim. It also
        // plays outAnim on its own after 0.5 s, and a click during that delay plays it sooner.
        GameObject button = base.transform.Find("Button/Button").gameObject;
        button.GetComponent<Button>().onClick.RemoveAllListeners();
        button.GetComponent<Button>().onClick.AddListener(outAnim);
        Invoke("outAnim", 0.5f);
    }
    //退场动画
    public void outAnim()
    {
        uiManager.PlayOnButtonAudio();
        GetComponent<Animation>().Play("reportOutAnim");
    }
    //销毁当前页面
    private void Destorythis()
    {
        // Undoes the AddGameState from enterAnim before the object is destroyed.
        GameManage.instance.RemoveGameState(GameManage.GameState.Report);
        Object.Destroy(base.gameObject);
    }
    //帮助按钮
    public void OnHelpButton(GameObject obj)
    {
        uiManager.PlayOnButtonAudio();
        obj.transform.Find("Help").GetComponent<Animation>().Play("ReportHelpAnim");
    }
}
