using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 激活码界面：把激活码发给检验服务器，只有服务器确认后才进入游戏
/// </summary>
public class KeyUIControl : MonoBehaviour
{
    private string Key;

    public void EnterAnim()
    {
        GameManage.instance.AddGameState(GameManage.GameState.LvOne);
        ShowInfo("请输入激活码");
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void OnSendKey()
    {
        UIManager.instance.PlayOnButtonAudio();
        // The key is read from the InputField's displayed Text child.
        Key = transform.Find("back/InputField/Text").GetComponent<Text>().text;
        if (string.IsNullOrEmpty(Key))
        {
            ShowInfo("激活码不能为空");
            return;
        }
        ShowInfo("正在检验激活码...");
        // The reply comes later through CheckKeyRes; no state changes here.
        PostManager.instance.SendKeyWebnew(UIManager.instance.KeyCheckLink, Key);
    }

    //服务器的回复：101为激活成功，其他都是失败
    public void CheckKeyRes(string m_Code)
    {
        // Only the exact string "101" activates. LvOne is removed before switching to the first
        // screen.
        if (m_Code == "101")
        {
            GameManage.instance.isActivation = true;
            YMEvent.instance.SetYMEvent(YMEvent.YMEventID.KeyCheck_Succ, Key);
            GameManage.instance.RemoveGameState(GameManage.GameState.LvOne);
            GameManage.instance.ChangeToOriginState();
            Destroy(gameObject);
        }
        else
        {
            // On failure the panel stays open and shows the returned code.
            ShowInfo("激活码无效（" + m_Code + "），请重新输入");
        }
    }

    private void ShowInfo(string m_Text)
    {
        transform.Find("back/Info").GetComponent<Text>().text = m_Text;
    }
}
