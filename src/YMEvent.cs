/*
 * Forwards events named by YMEventID, with either a label or a named integer value, to the object
 * returned by AdsManager.instance.GetPlayerActivityInstance(), calling its methods by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class YMEvent : MonoBehaviour
{

    public static YMEvent instance;

    public enum YMEventID
    {
        ApkCheck_Fail,          //Apk完整性检验失败(标签1：Apk完整性检验失败的包名)
        Over_Income,            //商店评分收益上限提高(标签1：描述内容的代号)
        KeyCheck_Succ,          //Key码首次使用(标签1：Key码)
        AD_Click,               //点击广告跳转商店(标签1:广告编号，即商店中广告图片的名称)
        AD_Show,                //商店界面中的广告显示(标签1:广告编号，即商店中广告图片的名称)
        OpenBox,                //开箱子Flag
        Special_Get,            //获得SE标签:获得退8/14/会计09(SE50005/SE50009/50012)
        Project_Start           //游戏首次开始(查看第一次启动点击游戏,绑定平台账号:50146)
    }

    private void Awake()
    {
        instance = this;
    }
    
    /// <summary>
    /// The enum member's name, not its number, is sent, so renaming a member changes the identifier
    /// the receiver sees.
    /// </summary>
    public void SetYMEvent(YMEventID m_EventID,string m_Label)
    {
        AdsManager.instance.GetPlayerActivityInstance().Call("SetYMEvent", m_EventID.ToString(), m_Label);
    }

    /// <summary>
    /// m_Para is sent as its decimal string.
    /// </summary>
    public void SetYMEventValue(YMEventID m_EventID,string m_ParaName, int m_Para)
    {
        AdsManager.instance.GetPlayerActivityInstance().Call("SetYMEventWithPara", m_EventID.ToString(), m_ParaName, m_Para.ToString());
    }
}
