/*
 * Shows a short message with the TempAnim animation and destroys itself two seconds later,
 * whatever the animation's length.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 临时提示：显示文字后自行消失
/// </summary>
public class TempAnimControl : MonoBehaviour
{
    public void EnterAnim(string m_Text)
    {
        transform.Find("Text").GetComponent<Text>().text = m_Text;
        GetComponent<Animation>().Play("TempAnim");
        Invoke("DestroyThis", 2f);
    }

    public void DestroyThis()
    {
        Destroy(gameObject);
    }
}
