/*
 * Fills and shows the company ranking table. EnterAnim registers the Report game state, calls
 * InitData and plays the enter animation; DestroyThis removes the same state and destroys the
 * panel. InitData asks GameManage for the player's rank from the company name and currentData[1],
 * stores it as CompanyRank and keeps CompanyRankMax as the lowest value seen. It then writes names
 * and formatted assets from CompanyAssestsList into eleven fixed rows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CompanyRankUIControl : MonoBehaviour
{
    private GameManage.GameState currGameState = GameManage.GameState.Report;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //进入动画
    public void EnterAnim()
    {
        GameManage.instance.AddGameState(currGameState);
        InitData();
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    //公司排名初始化
    public void InitData()
    {
        int CurrRankCount = GameManage.instance.CountCompanyRank(QuestionModel.instance.companyName, QuestionModel.currentData[1]);
        QuestionModel.instance.CompanyRank = CurrRankCount;
        // CompanyRankMax only ever decreases here. A stored 8 and a new rank of 5 leave 5; a new
        // rank of 9 leaves 8.
        if (QuestionModel.instance.CompanyRank < QuestionModel.instance.CompanyRankMax)
        {
            QuestionModel.instance.CompanyRankMax = QuestionModel.instance.CompanyRank;
        }

        // With a count of 11 or more the player falls outside the listed rows. Rows 1–10 show the
        // first ten list entries, and row 11 is overwritten with the player's own name, assets and
        // the count plus one; a count of 14 shows rank 15.
        if (CurrRankCount >= 11)
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel" + (i + 1).ToString() + "/CompanyName")
                    .GetComponent<Text>().text = GameManage.instance.CompanyAssestsList[i].CompanyName;

                GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel" + (i + 1).ToString() + "/CompanyAssests")
                    .GetComponent<Text>().text = UIManager.instance.dataNormali(GameManage.instance.CompanyAssestsList[i].Assests, 1);
            }
            GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel11/CompanyName").GetComponent<Text>().text = QuestionModel.instance.companyName;
            GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel11/CompanyAssests").GetComponent<Text>().text = UIManager.instance.dataNormali(QuestionModel.currentData[1], 1);
            GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel11/RankNum").GetComponent<Text>().text = (CurrRankCount + 1).ToString();

        }
        else
        {
            // Otherwise all eleven rows come from CompanyAssestsList, which must hold at least
            // eleven entries here, and row 11 is labelled 11.
            for (int i = 0; i < 11; i++)
            {
                GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel" + (i + 1).ToString() + "/CompanyName")
                    .GetComponent<Text>().text = GameManage.instance.CompanyAssestsList[i].CompanyName;

                GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel" + (i + 1).ToString() + "/CompanyAssests")
                    .GetComponent<Text>().text = UIManager.instance.dataNormali(GameManage.instance.CompanyAssestsList[i].Assests, 1);
            }
            GameObject.Find("Canvas/Gen/CompanyRankPanel/back/RankPanel/mask/RankPanel/CompayPanel11/RankNum").GetComponent<Text>().text = "11";
        }
    }

    //退出动画
    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }
    //清除自身
    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(currGameState);
        Destroy(gameObject);
    }
}
