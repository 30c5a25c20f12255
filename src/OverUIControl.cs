using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏结束总览：公司结果、利润最高的游戏和历史最佳，记入历史后回到第一界面
/// </summary>
public class OverUIControl : MonoBehaviour
{
    public void EnterAnim()
    {
        GameManage gameM = GameManage.instance;
        QuestionModel questionM = QuestionModel.instance;
        BossModel BossM = BossModel.instance;
        UIManager uiM = UIManager.instance;
        gameM.AddGameState(GameManage.GameState.OverUI);
        // Setting isGameOver hides Continue on the first screen.
        gameM.isGameOver = true;
        // CountCompanyRank is zero-based, hence +1.
        int comRank = gameM.CountCompanyRank(questionM.companyName, questionM.CompanyAssets) + 1;
        // A history entry is added each time this runs.
        BossM.AddHistory(questionM.companyName, comRank);

        transform.Find("back/CompanyName").GetComponent<Text>().text = questionM.companyName;
        transform.Find("back/Time").GetComponent<Text>().text = gameM.GameYearStart + "年 - " + gameM.yearCurr + "年";
        transform.Find("back/Assets").GetComponent<Text>().text = uiM.dataNormali(questionM.CompanyAssets, 1);
        transform.Find("back/Rank").GetComponent<Text>().text = comRank.ToString();
        List<QuestionModel.GameHisSt> topGames = questionM.GetTopThreeGame();
        // Only as many slots as topGames holds are filled; any other Game texts are left
        // unchanged.
        for (int i = 0; i < topGames.Count; i++)
        {
            // Rank -1 marks an empty slot.
            transform.Find("back/Game" + (i + 1)).GetComponent<Text>().text = topGames[i].Rank == -1 ? "-" : "《" + topGames[i].GameName + "》 " + uiM.dataNormali(topGames[i].Profit, 1);
        }
        // The rank has no decimals, and it reads 1500 until a smaller rank is recorded.
        transform.Find("back/Record").GetComponent<Text>().text = string.Format("最佳排名：{0}  最高利润：{1}", BossM.HisMaxRank.ToString("f0"), uiM.dataNormali(BossM.HisMaxProfit, 1));
        // The save comes after the history entry and the game-over flag, so both are kept.
        SaveDataModel.SaveData();
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void OnBack()
    {
        UIManager.instance.PlayOnButtonAudio();
        GameManage.instance.ChangeToOriginState();
        Destroy(gameObject);
    }
}
