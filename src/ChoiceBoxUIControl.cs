using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 选择框：两个按钮的提示框
/// </summary>
public class ChoiceBoxUIControl : MessageBoxControl
{
    public void EnterAnim(string m_Text, string m_Choice1Txt, string m_Choice2Txt, GameObject obj, UnityAction<GameObject> callback1, UnityAction<GameObject> callback2)
    {
        // The base call sets the text, the first button and the LvTwo state. Either button closes
        // the box.
        EnterAnim(m_Text, m_Choice1Txt, obj, callback1);
        SetButton(2, m_Choice2Txt, obj, callback2);
    }
}
