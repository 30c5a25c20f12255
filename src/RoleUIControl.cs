/*
 * Shows a role on this object's children. There is one Image child per RoleModel.RoleImage part,
 * named after the part, plus body and face children that ShowEmpty also clears. ShowImageByIndex
 * gets the look through RoleModel.GetNature, so -1 or an unknown number gives a random look, and
 * then resets the animator to Def. ShowRoleStateAnim passes the state to the Animator's RoleState
 * integer, from Def at 0 up to Sleep at 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleUIControl : MonoBehaviour
{
    public enum RoleState     //角色状态变换参数
    {
        Def,
        Work,
        Happy,
        Question,
        Sleep,
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 显示指定形象编号的形象
    /// </summary>
    /// <param name="index">形象编号</param>
    public void ShowImageByIndex(int index)
    {
        ShowImage(GameObject.Find("questionModel").GetComponent<RoleModel>().GetNature(index));

        ShowRoleStateAnim(RoleState.Def);
    }

    /// <summary>
    /// 显示指定的形象数据
    /// </summary>
    /// <param name="m_ImageGroup">形象数据</param>
    public void ShowImage(RoleModel.ImageGroup m_ImageGroup)
    {
        // Loaded once and reused for every part whose index is 0 or less.
        Sprite Empty = Resources.Load("RoleImage/Empty", typeof(Sprite)) as Sprite;
        for (int i = 0; i < m_ImageGroup.Images.Length; ++i)
        {
            string currImageStr = ((RoleModel.RoleImage)i).ToString();

            Transform objimg = this.transform.Find(currImageStr);
            if (m_ImageGroup.Images[i].Index > 0)
            {
                objimg.GetComponent<Image>().sprite = Resources.Load("RoleImage/" + currImageStr + " (" + m_ImageGroup.Images[i].Index.ToString() + ")", typeof(Sprite)) as Sprite;
            }
            else
            {
                objimg.GetComponent<Image>().sprite = Empty;
            }
            objimg.localPosition = new Vector3(m_ImageGroup.Images[i].OffsetX, m_ImageGroup.Images[i].OffsetY, 0f);
        }
    }

    /// <summary>
    /// 切换图片为Empty
    /// </summary>
    public void ShowEmpty()
    {
        Sprite Empty = Resources.Load("RoleImage/Empty", typeof(Sprite)) as Sprite;
        // Loops over ImageNum rather than a group's array length, covering all seven parts.
        for (int i = 0; i < RoleModel.ImageNum; ++i)
        {
            string currImageStr = ((RoleModel.RoleImage)i).ToString();

            Transform objimg = this.transform.Find(currImageStr);
            objimg.GetComponent<Image>().sprite = Empty;
            objimg.localPosition = new Vector3(0f, 0f, 0f);
        }

        Transform objBody = this.transform.Find("body");
        objBody.GetComponent<Image>().sprite = Empty;
        Transform objFace = this.transform.Find("face");
        objFace.GetComponent<Image>().sprite = Empty;
    }

    /// <summary>
    /// 角色状态变换
    /// </summary>
    /// <param name="m_roleState">状态参数</param>
    public void ShowRoleStateAnim(RoleState m_roleState)
    {
        GetComponent<Animator>().SetInteger("RoleState", (int)m_roleState);
    }

}
