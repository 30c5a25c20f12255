/*
 * Shows the company data report. enterAnim caches the model and UI managers, registers the Report
 * state, fills the cost and morale labels and plays the enter animation; Destorythis removes that
 * state and destroys the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class companydataUIControl : MonoBehaviour
{
    private GameManage gameM;
    private QuestionModel QuestionM;
    private UIManager UIM;
    private GameManage.GameState lastGameState;

    void Start()
    {
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
    }

    void Update()
    {

    }

    //进入动画
    public void enterAnim()
    {
        QuestionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        UIM = GameObject.Find("uiManager").GetComponent<UIManager>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        GameManage.instance.AddGameState(GameManage.GameState.Report);

        // Cost is currentData[8] times reportUnit divided by 4, e.g. 2000 × 3 / 4 = 1500 before
        // formatting.
        transform.Find("Panel/cost/num").GetComponent<Text>().text = UIM.dataNormali(QuestionModel.currentData[8] * gameM.reportUnit / 4f, 1);
        // Morale is printed with no decimals, so 72.6 shows as 73%.
        transform.Find("Panel/morale/num").GetComponent<Text>().text = QuestionModel.currentData[3].ToString("f0") + "%";
        GetComponent<Animation>().Play("companydataEnterAnim");
    }
    //退出
    public void outAnim()
    {
        gameObject.GetComponent<Animation>().Play("companydataOutAnim");
    }
    private void Destorythis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.Report);
        Destroy(gameObject);
    }
}
