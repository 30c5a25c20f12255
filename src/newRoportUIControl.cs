/*
 * Shows which year and month a new report covers, and passes that same period on to the platform
 * report when closed. initUI stores the period, adds the Report game state and plays the entry
 * animation. OutAnim only plays the exit animation. DestroyThis removes the state, opens the
 * platform report with the stored values and destroys the object, so it must run after initUI.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新报告提示：关闭后依次打开平台结算和年报，时间段相同
/// </summary>
public class newRoportUIControl : MonoBehaviour
{
    private int yearCurr;
    private int monthCurr;
    private int weekCurr;
    private int weekPass;

    public void initUI(int m_yearCurr, int m_monthCurr, float m_weekCurr, int m_weekPass)
    {
        GameManage.instance.AddGameState(GameManage.GameState.Report);
        yearCurr = m_yearCurr;
        monthCurr = m_monthCurr;
        // The week count is rounded down, so 2.7 becomes 2.
        weekCurr = Mathf.FloorToInt(m_weekCurr);
        weekPass = m_weekPass;
        transform.Find("back/time").GetComponent<Text>().text = yearCurr + "年" + monthCurr + "月";
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }

    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.Report);
        UIManager.instance.showPlatReport(yearCurr, monthCurr, weekCurr, weekPass);
        Destroy(gameObject);
    }
}
