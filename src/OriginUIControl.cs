using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 第一界面：新游戏、继续游戏、设置
/// </summary>
public class OriginUIControl : MonoBehaviour
{
    public void enterAnim()
    {
        UIManager.instance.HideScenceButton();
        transform.Find("back/Version").GetComponent<Text>().text = "v" + GameManage.instance.GetStringVersion();
        // A zero scale hides Continue unless a game is in progress.
        transform.Find("back/Continue").GetComponent<RectTransform>().localScale = HaveRun() ? Vector2.one : Vector2.zero;
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    //存档中有进行中的游戏
    private bool HaveRun()
    {
        return !SaveDataModel.isFirstGame && !GameManage.instance.isGameOver;
    }

    public void OnNewGame()
    {
        UIManager.instance.PlayOnButtonAudio();
        if (HaveRun())
        {
            // Confirmation is asked only when a running game would be overwritten; cancelling does
            // nothing.
            UIManager.instance.ShowChoiceBoxUI("开始新游戏会覆盖现在的进度，确定吗？", "确定", "取消", gameObject, NewGame, obj => { });
        }
        else
        {
            NewGame(gameObject);
        }
    }

    //第一局时清空历史记录
    private void NewGame(GameObject obj)
    {
        GameManage gameM = GameManage.instance;
        // History is cleared only on the first game; later new games keep it.
        if (SaveDataModel.isFirstGame)
        {
            gameM.initHisData();
        }
        gameM.initGameData();
        gameM.ChangeToCompanyNameSetting();
        Destroy(gameObject);
    }

    public void OnContinue()
    {
        UIManager.instance.PlayOnButtonAudio();
        GameManage.instance.ChangeUIToBoss();
        Destroy(gameObject);
    }
}
