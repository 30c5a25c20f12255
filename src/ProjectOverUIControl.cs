/*
 * Fills and animates the end-of-project report panel from the current game date and
 * QuestionModel's results. EnterAnim pushes the Report state before filling the texts and playing
 * the entry animation. DestroyThis pops that state again, so each EnterAnim needs a matching
 * DestroyThis. The weekly DAU array drives one histogram bar per week.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProjectOverUIControl : MonoBehaviour {
    private GameManage.GameState currGameState = GameManage.GameState.Report;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void EnterAnim()
    {
        GameManage.instance.AddGameState(currGameState);
        InitData();
        GetComponent<Animation>().Play("UIEnterAnim");
    }
    public void InitData()
    {
        transform.Find("back/Info/time").GetComponent<Text>().text = string.Format("{0}年{1}月 - {2}年{3}月", GameManage.instance.yearStart.ToString(), GameManage.instance.monthStart.ToString(), GameManage.instance.yearCurr, GameManage.instance.monthCurr);
        transform.Find("back/Info/ProjectName").GetComponent<Text>().text = "《" + QuestionModel.instance.gameName + "》";
        transform.Find("back/Info/Rank/num").GetComponent<Text>().text = QuestionModel.instance.countRank(QuestionModel.instance.rankMax).ToString("f0");
        transform.Find("back/Info/DAUSum/num").GetComponent<Text>().text = UIManager.instance.dataNormali(QuestionModel.instance.dauSum, 1);
        transform.Find("back/Info/profit/num").GetComponent<Text>().text = UIManager.instance.dataNormali(QuestionModel.instance.GameProfit, 1);
        // The long-profit row is written only once the game has run its full length; before that,
        // the text keeps whatever it already showed.
        if (QuestionModel.instance.GameWeek >= QuestionModel.gameDura)
        {
            // Estimated as the last week's DAU times 20: a final DAU of 50,000 gives 1,000,000. An
            // empty array would throw here.
            float longProfit = QuestionModel.instance.dauEveryWeek[QuestionModel.instance.dauEveryWeek.Length - 1] * 20;
            transform.Find("back/Info/Longprofit/num").GetComponent<Text>().text = UIManager.instance.dataNormali(longProfit, 1);
        }

        transform.Find("back/Info/week/num").GetComponent<Text>().text = QuestionModel.instance.GameWeek.ToString("f0") + "周";
        // The scale never drops below one million. With dauMax at 400,000, a week of 500,000 gives
        // a bar of 500,000 / 1,000,000 × 250 = 125; with dauMax at 4,000,000, a week of 2,000,000
        // gives the same 125.
        float dauMax = QuestionModel.instance.dauMax > 1000000 ? QuestionModel.instance.dauMax : 1000000;
        for (int i = 0; i < QuestionModel.instance.dauEveryWeek.Length; i++)
        {
            // A "dauPanel (i)" child must exist for every week index, or Find returns null and
            // this line throws. An x of 0 leaves the bar's width to its anchors.
            transform.Find(string.Format("back/histogramPanel/histograms/dauPanel ({0})/dau", i)).GetComponent<RectTransform>().sizeDelta = new Vector2(0, (QuestionModel.instance.dauEveryWeek[i] / dauMax * 250));
        }
    }
    public void OutAnim()
    {
        GetComponent<Animation>().Play("UIOutAnim");
    }
    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(currGameState);
        Destroy(this.gameObject);
        
    }
}
