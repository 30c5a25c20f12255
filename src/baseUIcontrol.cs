/*
 * Base for help panels: initUI records the help entry as shown, pushes LvOne and plays the enter
 * animation, and DestroyThis pops LvOne and removes the panel.
 */
using UnityEngine;

/// <summary>
/// 帮助面板：打开时记录为已显示，之后不再弹出
/// </summary>
public class baseUIcontrol : MonoBehaviour
{
    private UIManager.HelpRecordEnum HelpRecord;

    public void initUI(UIManager.HelpRecordEnum m_HelpRecord)
    {
        HelpRecord = m_HelpRecord;
        // Recorded when the panel opens, not when it closes.
        UIManager.instance.SetHelpRecord(HelpRecord);
        GameManage.instance.AddGameState(GameManage.GameState.LvOne);
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }

    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.LvOne);
        Destroy(gameObject);
    }
}
