/*
 * Builds one button per tactic in the bank under back/mask/Panel, and applies the tactic whose
 * button is clicked. A click applies the tactic, shows its name, closes the report panel and plays
 * this panel's exit animation. initUI adds the LvOne game state, and DestroyThis removes it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战略调整：列出战略库，选中一项后生效，年报随之关闭
/// </summary>
public class tacticUIControl : MonoBehaviour
{
    public GameObject TacticPre;

    public void initTacticUI()
    {
        GameManage.instance.AddGameState(GameManage.GameState.LvOne);
        // An active object named questionModel must exist; otherwise this lookup returns null and
        // the next line throws.
        tacticModel tacticM = GameObject.Find("questionModel").GetComponent<tacticModel>();
        foreach (tacticModel.tacticSt tactic in tacticM.tacticBank)
        {
            GameObject tacticObj = Instantiate(TacticPre, Vector2.zero, Quaternion.identity);
            tacticObj.transform.SetParent(transform.Find("back/mask/Panel"), false);
            tacticObj.name = "Tactic" + tactic.index;
            tacticObj.transform.Find("Name").GetComponent<Text>().text = tactic.name;
            tacticObj.transform.Find("Info").GetComponent<Text>().text = tactic.info;
            // Each foreach iteration has its own tactic variable, so every button applies its own
            // tactic.
            tacticObj.GetComponent<Button>().onClick.AddListener(() => OnChooseTactic(tacticM, tactic));
        }
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    private void OnChooseTactic(tacticModel tacticM, tacticModel.tacticSt m_Tactic)
    {
        UIManager.instance.PlayOnButtonAudio();
        tacticM.UseTactic(m_Tactic);
        UIManager.instance.ShowTempAnim(m_Tactic.name);
        // The report panel is closed through its own control so that it leaves with this one.
        GameObject.Find("Canvas/Gen/reportPanel").GetComponent<ReportUIControl>().outAnimOnInvoke();
        GetComponent<Animation>().Play("UIOutAnim");
    }

    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.LvOne);
        Destroy(gameObject);
    }
}
