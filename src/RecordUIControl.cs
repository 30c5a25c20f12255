/*
 * Builds the record screen. enterAnim looks up the models and GameManage, remembers the current
 * game state, adds the Record state and fills the progress bars and best values. It then creates
 * one row per special achievement and plays the enter animation. DestroyThis removes the Record
 * state again, using the gameM set by enterAnim, so enterAnim must run first. The widgets are
 * found by absolute paths under Canvas/Gen/RecordPanel, so the hierarchy must keep those names.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordUIControl : MonoBehaviour {

	public GameObject SpecialPre;

	private BossModel BossM;
	private UIManager uiM;
	private QuestionModel questionM;
	private GameManage gameM;
	private GameManage.GameState lastGameState;

	// Use this for initialization
	void Start () {
		BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void enterAnim () {

		BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
		uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
		questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
		lastGameState = GameManage.gameState;
		gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
		gameM.AddGameState(GameManage.GameState.Record);

		InitRecord();
		InitSpecial();

		GetComponent<Animation>().Play("UIEnterAnim");
	}

	public void InitRecord () {
		// 初始化记录
		GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordBar1/num").GetComponent<Text>().text = BossM.RoleNameList.Count + "/" + BossM.RoleCount;
		// The float cast avoids integer division. For example, 3 of 12 roles gives a bar width of
		// 0.25*81.5 = 20.375.
		GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordBar1/BarPanel/mask").GetComponent<RectTransform>().sizeDelta = new Vector2( ((float) BossM.RoleNameList.Count / BossM.RoleCount * 81.5f), 6);
		GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordBar2/num").GetComponent<Text>().text = BossM.EventIndexList.Count + "/" + BossM.EventCount;
		GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordBar2/BarPanel/mask").GetComponent<RectTransform>().sizeDelta = new Vector2( ((float) BossM.EventIndexList.Count / BossM.EventCount * 81.5f), 6);
		GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordNum1/num").GetComponent<Text>().text = BossM.HisMaxCompanyRank.ToString("f0");
		GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordNum2/num").GetComponent<Text>().text = BossM.HisMaxCompanyAss.ToString("f0");
		GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordNum3/num").GetComponent<Text>().text = BossM.HisMaxRank.ToString("f0");
		GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordNum4/num").GetComponent<Text>().text = uiM.dataNormali(BossM.HisMaxDauSum, 1);
		GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordNum5/num").GetComponent<Text>().text = uiM.dataNormali(BossM.HisMaxProfit, 1);
		
	}

	public void InitSpecial () {
		// 初始化特殊成就
		for ( int i = 0; i < BossModel.SpecialCount; i++ ) {
			GameObject spObj = GameObject.Instantiate(SpecialPre, Vector2.zero, Quaternion.identity);
			// Passing false keeps the prefab's local layout under SpecialTitle. SetAsLastSibling
			// keeps the rows in index order.
			spObj.transform.SetParent(GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel/SpecialTitle").transform, false);
			spObj.name = "Special";
			spObj.transform.SetAsLastSibling();
			// Indices beyond SpecialGetList's length count as not earned. Every branch reads
			// SpecialBank[i], so the bank needs at least SpecialCount entries.
			if ( BossM.SpecialGetList.Length > i ) {
				if ( BossM.SpecialGetList[i] ) {									
					// 特殊成就达到后入手
					spObj.transform.Find("Text").GetComponent<Text>().text = BossM.SpecialBank[i].text ;
					// An earned row shows the Sign and Get marks and hides UnSign by giving it
					// zero size; the other branches do the reverse.
					spObj.transform.Find("Sign").GetComponent<RectTransform>().sizeDelta = new Vector2(10.6f, 10.6f);
					spObj.transform.Find("UnSign").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
					spObj.transform.Find("Get").GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
				} else {
					// 特殊成就作为敬请期待
					spObj.transform.Find("Text").GetComponent<Text>().text = BossM.SpecialBank[i].text  ;
					spObj.transform.Find("Sign").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
					spObj.transform.Find("UnSign").GetComponent<RectTransform>().sizeDelta = new Vector2(10.6f, 10.6f);
					spObj.transform.Find("Get").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
				}
			} else {
				// 特殊成就作为敬请期待
				spObj.transform.Find("Text").GetComponent<Text>().text = BossM.SpecialBank[i].text ;
				spObj.transform.Find("Sign").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
				spObj.transform.Find("UnSign").GetComponent<RectTransform>().sizeDelta = new Vector2(10.6f, 10.6f);
				spObj.transform.Find("Get").GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
			}
		}
		// The content height grows by 50 per row: 10 specials give 454 + 500 + 20 = 974.
		GameObject.Find("Canvas/Gen/RecordPanel/back/Panel/mask/Panel").GetComponent<RectTransform>().sizeDelta = new Vector2(500, 454 + 50 * BossModel.SpecialCount + 20);
	}

	public void OutAnim () {
		uiM.PlayOnButtonAudio();
		GetComponent<Animation>().Play("UIOutAnim");
	}

	public void DestroyThis () {
		gameM.RemoveGameState(GameManage.GameState.Record);
		Destroy(gameObject);
	}
}
