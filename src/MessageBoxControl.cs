using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 提示框：打开期间为LvTwo状态，按下按钮关闭并执行回调
/// </summary>
public class MessageBoxControl : MonoBehaviour
{
    public void EnterAnim(string m_Text, string m_Choice1Txt, GameObject obj, UnityAction<GameObject> callback1)
    {
        GameManage.instance.AddGameState(GameManage.GameState.LvTwo);
        transform.Find("back/Text").GetComponent<Text>().text = m_Text;
        SetButton(1, m_Choice1Txt, obj, callback1);
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    protected void SetButton(int m_Num, string m_Txt, GameObject obj, UnityAction<GameObject> callback)
    {
        transform.Find("back/Button" + m_Num + "/Text").GetComponent<Text>().text = m_Txt;
        // AddListener adds a listener rather than replacing one, so setting the same button twice
        // stacks callbacks.
        transform.Find("back/Button" + m_Num).GetComponent<Button>().onClick.AddListener(() =>
        {
            UIManager.instance.PlayOnButtonAudio();
            // The callback runs while the out animation plays. LvTwo stays until DestroyThis.
            GetComponent<Animation>().Play("UIOutAnim");
            callback(obj);
        });
    }

    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.LvTwo);
        Destroy(gameObject);
    }
}
