/*
 * Shows one employee's record card. EnterAnim registers the Report state and calls
 * InitEmployeeData. That method looks up the PersonSt in PersonModel by the employ's PersonIndex
 * and fills the ID, portrait, job title, name, cost and three stat bars. The stored employ and
 * person are reused by the buttons: OnChat opens a dialogue and closes the card, and OnRaise
 * passes the employ to RaiseEmploy, redraws and saves. OnDisCharge removes the employ, rebuilds
 * the employee grid and saves. Person index 18 is special: its search button is disabled and it
 * cannot be discharged.
 */
using UnityEngine;

public class EmployeeRecordUIControl : MonoBehaviour
{
    private GameManage.GameState lastGameState;
    private PersonModel.PersonSt Person;
    private QuestionModel.EmploySt m_Employ;
    private GameManage.GameState currState = GameManage.GameState.Report;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void EnterAnim(QuestionModel.EmploySt employ)
    {
        GameManage.instance.AddGameState(currState);
        InitEmployeeData(employ);
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void InitEmployeeData(QuestionModel.EmploySt m_employ)
    {
        PersonModel pm = GameObject.Find("questionModel").GetComponent<PersonModel>();
        m_Employ = m_employ;
        Person = pm.GetPersonByIndex(m_employ.PersonIndex);

        // The employ index is zero-padded to at least four digits, so 7 shows as # 0007 and 12345
        // stays 12345.
        GameObject.Find("Canvas/Gen/EmployeeRecord/back/ID").GetComponent<UnityEngine.UI.Text>().text = "# "+ m_employ.employIndex.ToString().PadLeft(4, '0');
        //样子初始化
        GameObject.Find("Canvas/Gen/EmployeeRecord/back/RolePanel/Role/role").GetComponent<RoleUIControl>().ShowImage(RoleModel.instance.GetNature(Person.image));
        // The four listed professions map to fixed titles; any other profession shows the person's
        // own roleTitle.
        switch (Person.profession)
        {
            case PersonModel.vocation.Opera:
                GameObject.Find("Canvas/Gen/EmployeeRecord/back/RoleTitle").GetComponent<UnityEngine.UI.Text>().text = "运营";
                break;
            case PersonModel.vocation.Design:
                GameObject.Find("Canvas/Gen/EmployeeRecord/back/RoleTitle").GetComponent<UnityEngine.UI.Text>().text = "策划";
                break;
            case PersonModel.vocation.Program:
                GameObject.Find("Canvas/Gen/EmployeeRecord/back/RoleTitle").GetComponent<UnityEngine.UI.Text>().text = "程序";
                break;
            case PersonModel.vocation.Draw:
                GameObject.Find("Canvas/Gen/EmployeeRecord/back/RoleTitle").GetComponent<UnityEngine.UI.Text>().text = "美术";
                break;
            default:
                GameObject.Find("Canvas/Gen/EmployeeRecord/back/RoleTitle").GetComponent<UnityEngine.UI.Text>().text = Person.roleTitle;
                break;
        }
        GameObject.Find("Canvas/Gen/EmployeeRecord/back/Name").GetComponent<UnityEngine.UI.Text>().text = Person.name;
        // Data[3] is shown as the cost only when it is positive; zero or a negative value leaves
        // the label blank.
        if (Person.Data[3] > 0)
        {
            GameObject.Find("Canvas/Gen/EmployeeRecord/back/Cost").GetComponent<UnityEngine.UI.Text>().text = Person.Data[3] + "元";
        }
        else
        {
            GameObject.Find("Canvas/Gen/EmployeeRecord/back/Cost").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        }

        // Each bar is 80 units wide at its maximum: the width is the value divided by the
        // PersonModel maximum, times 80. For example, capacity 50 out of 100 gives 40. The height
        // stays 7.4.
        GameObject.Find("Canvas/Gen/EmployeeRecord/back/Capa/BarPanel/BarMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Person.Data[0] / pm.CapaMax * 80, 7.4f);
        GameObject.Find("Canvas/Gen/EmployeeRecord/back/Morale/BarPanel/BarMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Person.Data[1] / pm.MoraleMax * 80, 7.4f);
        GameObject.Find("Canvas/Gen/EmployeeRecord/back/Favor/BarPanel/BarMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Person.Data[2] / pm.FavorMax * 80, 7.4f);

        if (m_employ.PersonIndex == 18)
        {//老板搜索不可点击
            GameObject.Find("Canvas/Gen/EmployeeRecord/back/Button3/Image").GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
    }

    //退出动画
    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }
    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(currState);
        Destroy(gameObject);
    }

    public void OnChat()
    {
        UIManager.instance.ShowPersonDialogue(Person);
        OutAnim();
    }

    public void OnRaise()
    {
        UIManager.instance.PlayOnButtonAudio();
        QuestionModel.instance.RaiseEmploy(m_Employ);
        // Re-reads the person through InitEmployeeData with the stored employ, so cost and bars
        // reflect the raise before the game is saved.
        InitEmployeeData(m_Employ);
        SaveDataModel.SaveData();
    }

    public void OnDisCharge()
    {
        if (m_Employ.PersonIndex != 18)
        {
            QuestionModel.instance.RemoveEmploy(m_Employ);
            // The employee grid is rebuilt from the model's employ list before the card closes, so
            // the discharged employee's seat disappears.
            GameObject.Find("Canvas/Gen/EmployeeUI").GetComponent<EmployeeUIControl>().RefEmployees();
            OutAnim();
            SaveDataModel.SaveData();
        }
    }
}
