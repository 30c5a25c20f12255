/*
 * Report panel. enterAnim pushes the Report overlay state, fills the remain, ARPU, DNU and DAUMax
 * fields from QuestionModel and plays the enter animation; Destorythis removes that state and
 * destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class gamedataUIControl : MonoBehaviour
{
    GameManage gameM;
    QuestionModel QuestionM;

    UIManager UIM;

    GameManage.GameState lastGameState;

    void Start()
    {
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();

    }


    void Update()
    {

    }

    public void enterAnim()
    {
        // Looked up here, so the fields are set even if enterAnim runs before Start.
        QuestionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        UIM = GameObject.Find("uiManager").GetComponent<UIManager>();
        lastGameState = GameManage.gameState;
        GameManage.instance.AddGameState(GameManage.GameState.Report);

        // remainNum is a fraction shown as a percent with one decimal: 0.253 shows 25.3%.
        transform.Find("Panel/remain/num").GetComponent<Text>().text = (QuestionM.remainNum * 100f).ToString("f1") + "%";
        transform.Find("Panel/ARPU/num").GetComponent<Text>().text = QuestionM.ARPUNum.ToString("f2");
        transform.Find("Panel/DNU/num").GetComponent<Text>().text = UIM.dataNormali(QuestionM.DUNNum, 1);
        Debug.Log("QuestionM.DUNNum :" + QuestionM.DUNNum);
        transform.Find("Panel/DAUMax/num").GetComponent<Text>().text = UIM.dataNormali(QuestionM.dauMax, 1);

        GetComponent<Animation>().Play("gamedataEnterAnim");

    }

    public void outAnim()
    {

        gameObject.GetComponent<Animation>().Play("gamedataOutAnim");
    }



    void Destorythis()
    {
        // Removing Report lets SetGameState fall back to the screen underneath.
        GameManage.instance.RemoveGameState(GameManage.GameState.Report);
        Destroy(gameObject);
    }
}
