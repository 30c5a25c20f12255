/*
 * Shows help text for the top bar panel it sits on, chosen by the GameObject's name, and hides it
 * again after three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 顶部数值说明：显示所在数值面板的帮助文字，几秒后隐藏
/// </summary>
public class TopHelpControl : MonoBehaviour
{
    public void ShowUI()
    {
        string helpText;
        // The GameObject name selects the text, so renaming a panel changes what it shows; any
        // unlisted name gets the completion text.
        switch (gameObject.name)
        {
            case "dauPanel":
                helpText = "活跃玩家：每天来玩游戏的人数";
                break;
            case "incomePanel":
                helpText = "公司资金：低于-100万公司就倒闭了";
                break;
            case "rankingPanel":
                helpText = "游戏排名：热度越高排名越靠前";
                break;
            case "moralePanel":
                helpText = "团队士气：士气低落时容易出问题";
                break;
            case "bugPanel":
                helpText = "游戏问题：问题太多玩家会流失";
                break;
            default:
                helpText = "游戏完成度：到100%就可以上线了";
                break;
        }
        transform.Find("Help/Text").GetComponent<Text>().text = helpText;
        // Shown and hidden by scale rather than by deactivating the object.
        transform.Find("Help").GetComponent<RectTransform>().localScale = Vector2.one;
        Invoke("HideUI", 3f);
    }

    public void HideUI()
    {
        transform.Find("Help").GetComponent<RectTransform>().localScale = Vector2.zero;
    }
}
