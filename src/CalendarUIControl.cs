using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 日历：没有待处理问题时推进一周，显示日期变化和新闻
/// </summary>
public class CalendarUIControl : MonoBehaviour
{
    public void EnterAnim()
    {
        GameManage gameM = GameManage.instance;
        transform.Find("Date/Old").GetComponent<Text>().text = gameM.yearCurr + "年" + gameM.monthCurr + "月";
        // The week advances only when no questions are pending; otherwise the old and new dates
        // match.
        if (QuestionModel.instance.PendingQuestionsList.Count == 0)
        {
            gameM.weekAdd(1);
            SaveDataModel.SaveData();
        }
        transform.Find("Date/New").GetComponent<Text>().text = gameM.yearCurr + "年" + gameM.monthCurr + "月";
        // GetRandEventNews is called only when there is news to pick from.
        transform.Find("News").GetComponent<Text>().text = gameM.NewsTextList.Count > 0 ? gameM.GetRandEventNews() : string.Empty;
        GetComponent<Animation>().Play("CalendarAnim");
    }

    //日历动画结束时调用，老板室刷新问题
    public void DestroyThis()
    {
        UIManager.instance.RefresQuestions();
        Destroy(gameObject);
    }
}
