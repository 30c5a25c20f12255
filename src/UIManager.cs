/*
 * Builds and layers the game's screens on the "Canvas/Gen" canvas, and keeps the top stat bar and
 * the bottom date bar up to date. Each Show or change method follows the same steps: instantiate a
 * prefab, parent it under the canvas while keeping its local layout, name it, order it among its
 * siblings, hand it to its control component and play a sound. The top bar animates changes over
 * several frames. showTopData stores the targets in rolldata, Update paces the steps by
 * rollInterval, and showTopDataRoll and showTopImageRoll redraw the text and bar masks. Help
 * panels appear only while their HelpRecordList entry is unset, and question markers and scene
 * buttons are switched through tag and path lookups.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

/// <summary>
/// Scene-wide singleton reached through instance. Other components can rely on instance only after
/// this object's Awake has run.
/// </summary>
public class UIManager : MonoBehaviour {

	/*
	 * static
	 */
	public static int HelpRecordCount = 4/*HelpRecordEnum*/;
	/// <summary>
	/// These values are used as indices into HelpRecordList, so their order must match that array
	/// and HelpRecordCount.
	/// </summary>
	public enum HelpRecordEnum {
		beignUI,
		BossRoom,
		Question,
		Calendar
	}
	/// <summary>
	/// Serializable so that the HelpRecordList array shows and saves in the Inspector. isShowed
	/// records whether that help panel counts as already seen.
	/// </summary>
	[Serializable]
	public struct HelpRecordSt {
		public HelpRecordEnum HelpRecord;
		public bool isShowed;
	}
	/*
	 * static
	 */


	//单例
	public static UIManager instance;
	public enum UIState {
		Boss,
		Question
	}

	//boss
	public GameObject bossUIPre;
	/// <summary>
	/// Each private field holds the latest object created from the public prefab above it. A second
	/// Show call overwrites the reference and does not destroy the earlier object. Only
	/// ProjectSettingUI is read by a method other than the one that sets it, when ShowOriginUI
	/// destroys it.
	/// </summary>
	GameObject bossUI;

	//Emloyee
	public GameObject EmployeeUIPre;
	GameObject EmployeeUI;

	//园区
	public GameObject ParkUIPre;
	GameObject ParkUI;

	//question
	public GameObject questionUIPre;
	GameObject questionUI;

	//questions
	public GameObject questionsPre;
	GameObject questions;

	//newReport
	public GameObject newReportUIPre;
	GameObject newReportUI;

	//report
	public GameObject reportUIPre;
	GameObject reportUI;

	//gameover
	public GameObject gameoverUIPre;
	GameObject gameoverUI;

	//gamedata
	public GameObject gamedataUIPre;
	GameObject gamedataUI;

	//companydata
	public GameObject companydataUIPre;
	GameObject companydataUI;

	//helpPanel
	public GameObject helpUIPre;
	GameObject helpUI;

	//begin
	public GameObject beginUIPre;
	GameObject beginUI;

	//setting
	public GameObject SettingUIPre;
	GameObject SettingUI;

	//开始新游戏
	public GameObject OriginUIPre;
	GameObject OriginUI;

	//项目设定
	public GameObject ProjectSettingUIPre;
	GameObject ProjectSettingUI;

	//引擎升级
	public GameObject GrowUIPre;
	GameObject GrowUI;

	//战绩
	public GameObject RecordUIPre;
	GameObject RecordUI;

	//战绩获得
	public GameObject RecordGetUIPre;
	GameObject RecordGetUI;

	//boxUI
	public GameObject BoxUIPre;
	GameObject BoxUI;

	//EmployeeRecordUI
	public GameObject EmployeeRecordUIPre;
	GameObject EmployeeRecordUI;

	//玩家对话
	public GameObject PersonDialoguePre;

	//员工评分
	public GameObject CompanyRankUIPre;

	//平台评估
	public GameObject PlatReportUIPre;

	//CompanyName Setting
	public GameObject CompanyNameUIPre;

	//提示框
	public GameObject ChoiceBoxUIPre;

	//seTempAnim
	public GameObject TempAnimPre;

	//ProjectInfoUI
	public GameObject ProjectInfoUIPre;

	//MessageBox
	public GameObject MessageBoxPre;

	//over
	public GameObject ProjectOverUIPre;

	//Over
	public GameObject OverUIPre;

	//ItemImageSetting
	public GameObject ItemImageSettingUIPre;

	//CalendarAnim
	public GameObject CalendarAnimPre;
	//CalendarButton
	public GameObject CalendarButtonPre;

	//CalendarHelp
	public GameObject CalendarHelpPre;

	//BossRoomHelp
	public GameObject BossRoomHelpPre;

	//BossAdsImage
	public GameObject BossAdsUIPre;

	//HYKeyCheck
	public GameObject KeyCheckUIPre;
	//Key码检验地址（可在设置中改为本机地址）
	public string KeyCheckLink = "http://huodong.4399.com/hykb/admincodes/codesapi.php";



	/// <summary>
	/// GetHelpRecord and SetHelpRecord index this array with (int)HelpRecordEnum. Entry i must
	/// therefore belong to enum value i, and the array needs at least four entries. The field is
	/// public and serialized, so values saved in the Inspector replace these defaults.
	/// </summary>
	public HelpRecordSt[] HelpRecordList = new HelpRecordSt[] {
		new HelpRecordSt (){ HelpRecord = HelpRecordEnum.beignUI, isShowed = false},
		new HelpRecordSt (){ HelpRecord = HelpRecordEnum.BossRoom, isShowed = false},
		new HelpRecordSt (){ HelpRecord = HelpRecordEnum.Question, isShowed = false},
		new HelpRecordSt (){ HelpRecord = HelpRecordEnum.Calendar, isShowed = false}
	};
		
	//top
	RectTransform dauRT;
	/// <summary>
	/// Effect markers next to the top-bar stats show how large the last answer's effect was. Start
	/// finds them by path and showAnswerResult sizes them.
	/// </summary>
	RectTransform incomeRT;
	RectTransform rankingRT;
	RectTransform moraleRT;
	RectTransform bugRT;

	//rollData

	float dauUnit = 20000;
	/// <summary>
	/// Per-stat thresholds for showAnswerResult, with dauUnit (20000) on the line above. A change
	/// up to one unit gets the small marker, up to two units the medium one, and anything beyond
	/// that the large one.
	/// </summary>
	float incomeUnit = 50000;
	float moraleUnit = 8;
	float bugUnit = 10;
	/// <summary>
	/// Base marker side in UI units. The three sizes are affectR (15), 1.5 × affectR (22.5) and 2 ×
	/// affectR (30).
	/// </summary>
	float affectR = 15;
	/// <summary>
	/// One row per top-bar stat, in the order dau, income, ranking, morale, bug, Schedule (see the
	/// switch in Update). Column 0 is the value currently shown, 1 the target, 2 the step per tick,
	/// 3 the steps taken and 4 the gameTime of the last step. Every cell starts at 0, so a stat's
	/// first roll counts up from zero.
	/// </summary>
	float[,] rolldata = new float[6, 5];
	/// <summary>
	/// A change is divided into this many steps. showTopDataRoll shows two of them, then snaps to
	/// the target.
	/// </summary>
	float rollTimes = 3;
	/// <summary>
	/// True while any row is rolling, which lets Update skip the loop. It is recomputed from
	/// rollStateArra whenever a row finishes.
	/// </summary>
	bool rollState = false;
	/// <summary>
	/// Per-row rolling flags, set by showTopData and cleared when a row finishes.
	/// </summary>
	bool[] rollStateArra = new bool[6]; //index 0 1 2 3 4 5
	float rollInterval = 0.2f;   //数值滚动时间间隔
	/// <summary>
	/// Sum of Time.deltaTime, so it follows Time.timeScale. It is the clock that rollInterval
	/// pacing is measured against.
	/// </summary>
	float gameTime;
	GameManage gameM;

	QuestionModel questionM;


	/// <summary>
	/// Set in Awake so the singleton exists before any Start runs, this class's own Start included.
	/// </summary>
	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// These paths must match the scene hierarchy exactly. If one is missing, Find returns null
		// and GetComponent throws, which aborts the rest of Start, including init.
		dauRT = GameObject.Find ("Canvas/Gen/topPanel/dauPanel/dauAffect").GetComponent<RectTransform> ();
		incomeRT = GameObject.Find ("Canvas/Gen/topPanel/incomePanel/incomeAffect").GetComponent<RectTransform> ();
		rankingRT = GameObject.Find ("Canvas/Gen/topPanel/rankingPanel/rankingAffect").GetComponent<RectTransform> ();
		moraleRT = GameObject.Find ("Canvas/Gen/topPanel/moralePanel/moraleAffect").GetComponent<RectTransform> ();
		bugRT = GameObject.Find ("Canvas/Gen/topPanel/bugPanel/bugAffect").GetComponent<RectTransform> ();
		// changeUIToBoss, showTopImageRoll and showReport use these two references, so those
		// methods work only after Start has run.
		questionM = GameObject.Find ("questionModel").GetComponent<QuestionModel> ();
		gameM = GameObject.Find ("gameManage").GetComponent<GameManage>();

		// Hides all four effect markers at startup.
		init ();
	}

	// Update is called once per frame
	void Update () {
		// The clock advances on every frame, whether or not anything is rolling.
		gameTime += Time.deltaTime;
		if (rollState) {  //判断是否处于数值滚动中
			for (int index = 0; index < 6; index++) {
				if (rollStateArra [index]) {
					// A row steps only when more than rollInterval (0.2 s) has passed since the
					// time in its column 4. While that column is still 0, the first step waits
					// until gameTime passes 0.2.
					if (Mathf.Abs (gameTime - rolldata [index, 4]) > rollInterval) {
						string type;
						// Maps the row index to the name that showTopDataRoll splices into panel
						// paths. For example, index 1 gives
						// "Canvas/Gen/topPanel/incomePanel/incomeTxt". The names must match the
						// hierarchy, including the capital S in "Schedule".
						switch (index) {
						case 0:
							type = "dau";
							break;
						case 1:
							type = "income";
							break;
						case 2:
							type = "ranking";
							break;
						case 3:
							type = "morale";
							break;
						case 4:
							type = "bug";
							break;
						case 5:
							type = "Schedule";
							break;
						default:
							type = "dau";
							break;
						}
						// Passes the row's shown value, target, step and step count.
						// showTopDataRoll writes its updates back into rolldata itself.
						showTopDataRoll (index, type, rolldata [index, 0], rolldata [index, 1], rolldata [index, 2], rolldata [index, 3]);
					}
				} 
			}
		}


	}



	/***************************************
	 * UIChange Function
	 * 界面切换系列函数
	 * *************************************/

	//切换到老板室
	public void changeUIToBoss () {
		// Builds the boss room. It must be parented and named "BossUI" before RefresQuestions
		// runs, because the calendar button is attached by the path "Canvas/Gen/BossUI".
		bossUI = (GameObject)Instantiate (bossUIPre, Vector2.zero, Quaternion.identity);
		bossUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		bossUI.name = "BossUI";
		showFootData (gameM.yearCurr, gameM.monthCurr, gameM.weekCurr);
		// Only the second group of six arguments sets roll targets. The first group only chooses
		// text colours through showTopDataColor, and the animation itself starts from whatever
		// rolldata column 0 already holds. The targets are currentData 0, 1, countRank of 5, 3, 2
		// and 7, in the order dau, income, ranking, morale, bug, schedule.
		showTopData (0, 0, questionM.countRank (1), 0, 0, 0, QuestionModel.currentData [0], QuestionModel.currentData [1], questionM.countRank (QuestionModel.currentData [5]), QuestionModel.currentData [3], QuestionModel.currentData [2], QuestionModel.currentData [7]);
		// Highlights scene button 3 and sets buttons 1 and 2 to normal.
		ShowScenceButton (3);
		// As the first sibling, the boss room draws beneath every other child of Canvas/Gen, so
		// the top and foot bars and later popups stay visible over it.
		bossUI.transform.SetAsFirstSibling ();
		bossUI.GetComponent<BossUIControl> ().showUI ();

		// Runs after the boss UI exists, so the markers or calendar button are created above it.
		RefresQuestions ();
		// Cleared before the autosave below runs.
		gameM.isProjectOver = false;
		//自动存档
		SaveDataModel.SaveData ();

		SoundContrl.instance.PlaySound (SoundContrl.SoundEnum.QuestionOut);
		// The first-visit help appears while the BossRoom entry is false. This method does not set
		// that entry itself.
		if(GetHelpRecord(HelpRecordEnum.BossRoom)==false){
			ShowBossRoomHelpUI ();
		}
	}

	/// <summary>
	/// Matches the boss room to the pending question list. With questions pending, it adds one
	/// clickable marker per question, removes calendar buttons and shows the badge. With none, it
	/// removes the markers, keeps a single calendar button and hides the badge.
	/// </summary>
	public void RefresQuestions (){
		
		if (QuestionModel.instance.PendingQuestionsList.Count > 0) {
			for (int i = 0; i < QuestionModel.instance.PendingQuestionsList.Count; i++) {
				// Each marker gets a random spot in a fixed box: x from -293 to -219 and y from
				// -437 to -44. SetParent with false keeps these as local coordinates.
				float X = UnityEngine.Random.Range (-293f, -219f);
				float Y = UnityEngine.Random.Range (-437f, -44f);
				questions = (GameObject)Instantiate (questionsPre, new Vector2 (X, Y), Quaternion.identity);
				questions.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
				questions.name = "questions";
				// The clickable Button is a child named "questions" inside the marker. Every
				// marker runs the same handler, which opens the next question rather than a
				// particular one.
				questions.transform.Find ("questions").GetComponent<Button> ().onClick.AddListener (
					() => {
						changeUIToQuestion ();
						instance.PlayOnButtonAudio ();
					}
				);
				questions.transform.SetAsLastSibling ();
			}

			//ClearCalendar
			if (GameObject.FindGameObjectWithTag ("CalendarButton")) {
				GameObject[] calendarButtons = GameObject.FindGameObjectsWithTag ("CalendarButton");
				for (int i = 0; i < calendarButtons.Length; i++) {
					GameObject.Destroy (calendarButtons [i]);
				}
			}

			// The badge on Button3 signals that questions are waiting.
			instance.ShowBossQuestionAt (true);
		} else {
			//Clear Old Questions
			GameObject[] oldQuestions = GameObject.FindGameObjectsWithTag ("questions");
			for (int i = 0; i < oldQuestions.Length; i++) {
				GameObject.Destroy (oldQuestions [i]);
			}

			//新建Calendar
			if (GameObject.FindGameObjectWithTag ("CalendarButton") == false) {
				GameObject calendarButton = (GameObject)Instantiate (CalendarButtonPre, Vector2.zero, Quaternion.identity);
				calendarButton.transform.SetParent (GameObject.Find ("Canvas/Gen/BossUI").transform, false);
				calendarButton.name = "CalendarButton";
				calendarButton.GetComponent<RectTransform> ().localPosition = new Vector2 (-273, -77);
				calendarButton.GetComponent<Button> ().onClick.AddListener (
					() => {
						ShowCalendarAnim ();
						instance.PlayOnButtonAudio ();
					}
				);
				calendarButton.transform.SetAsLastSibling ();
			}

			instance.ShowBossQuestionAt (false);
			// The calendar help appears the first time the room has no pending questions, as long
			// as its record is unset.
			if(GetHelpRecord(HelpRecordEnum.Calendar)==false){
				ShowCalendarHelpUI ();
			}

		}

	}

	//切换questionUI
	public void changeUIToQuestion () {
		// Question is added to the game state list before the question panel is built.
		gameM.AddGameState(GameManage.GameState.Question);
		// Marks the state, builds the panel, then offers the question help while its record is
		// unset.
		ShowNextQuestion ();

		if(GetHelpRecord(HelpRecordEnum.Question)==false){
			ShowHelpUI ();
		}
	}

	public void ShowCompanyNameUI(){
		// Company name entry panel, placed on top of the canvas.
		GameObject obj = (GameObject)Instantiate (CompanyNameUIPre, Vector2.zero, Quaternion.identity);
		obj.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		obj.name = "CompanyNameSettingPanel";

		obj.GetComponent<CompanyNameUIContorl> ().EnterAnim (); obj.transform.SetAsLastSibling ();

		PlayUIEnterAudio ();
	}

	/// <summary>
	/// Two-choice dialog. The texts, the context object and both callbacks go to
	/// ChoiceBoxUIControl.EnterAnim, which decides when each callback runs.
	/// </summary>
	public void ShowChoiceBoxUI(string m_Text,string m_Choice1Txt,string m_Choice2Txt,GameObject obj,UnityAction<GameObject> callback1,UnityAction<GameObject> callback2){
		GameObject obj_UI = (GameObject)Instantiate (ChoiceBoxUIPre, Vector2.zero, Quaternion.identity);
		obj_UI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		obj_UI.name = "ChoiceBox";

		obj_UI.GetComponent<ChoiceBoxUIControl> ().EnterAnim (m_Text, m_Choice1Txt, m_Choice2Txt, obj, callback1, callback2); 
		obj_UI.transform.SetAsLastSibling ();

		PlayUIEnterAudio ();
	}

	/// <summary>
	/// One-button version of ShowChoiceBoxUI. Its text, context object and single callback go to
	/// MessageBoxControl.EnterAnim.
	/// </summary>
	public void ShowMessageBox(string m_Text,string m_Choice1Txt,GameObject obj,UnityAction<GameObject> callback1)
	{
		GameObject obj_UI = (GameObject)Instantiate (MessageBoxPre, Vector2.zero, Quaternion.identity);
		obj_UI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		obj_UI.name = "MessageBox";

		obj_UI.GetComponent<MessageBoxControl> ().EnterAnim (m_Text, m_Choice1Txt,obj, callback1); 
		obj_UI.transform.SetAsLastSibling ();

		PlayUIEnterAudio ();
	}

	/// <summary>
	/// Scans every entry of GameStateList and returns true if any is exactly LvTwo. An empty list
	/// gives false.
	/// </summary>
	public bool isHaveMessage(){
		bool isHaveMessageBool = false;
		foreach (GameManage.GameState gameState in GameManage.instance.GameStateList) {
			if (gameState == GameManage.GameState.LvTwo) {
				isHaveMessageBool = true;
			}
		}
		return isHaveMessageBool;
	}

	/// <summary>
	/// Unlike isHaveMessage, this asks GameManage for each state's level and returns true if any
	/// level is 2 or higher.
	/// </summary>
	public bool isLvTwoUiShowing(){
		bool isShowingBool = false;
		foreach (GameManage.GameState gameState in GameManage.instance.GameStateList) {
			if (GameManage.instance.GetGameStateLv(gameState)>=2) {
				isShowingBool = true;
			}
		}
		return isShowingBool;
	}


	/// <summary>
	/// Short text animation on top. The text goes to TempAnimControl.EnterAnim.
	/// </summary>
	public void ShowTempAnim(string m_Text){
		GameObject obj_UI = (GameObject)Instantiate (TempAnimPre, Vector2.zero, Quaternion.identity);
		obj_UI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		obj_UI.name = "TempAnim";

		obj_UI.GetComponent<TempAnimControl> ().EnterAnim (m_Text);
		obj_UI.transform.SetAsLastSibling ();

		PlayUIEnterAudio (); 
	}

	/// <summary>
	/// Parented under BossUI by path, so the boss room must exist. The calendar button's click
	/// handler calls it.
	/// </summary>
	public void ShowCalendarAnim (){
		GameObject obj = (GameObject)Instantiate (CalendarAnimPre, Vector2.zero, Quaternion.identity);
		obj.transform.SetParent (GameObject.Find ("Canvas/Gen/BossUI").transform, false);
		obj.name = "CalendarAnim";

		obj.GetComponent<CalendarUIControl> ().EnterAnim ();

		obj.transform.SetAsLastSibling ();

		SoundContrl.instance.PlaySound (SoundContrl.SoundEnum.DataUp);
	}

	public void ShowBeginUI()
	{
		// Start screen. Its content is set up by beginUIControl.initUI.
		beginUI = (GameObject)Instantiate (beginUIPre, Vector2.zero, Quaternion.identity);
		beginUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		beginUI.name = "beginUI";

		beginUI.GetComponent<beginUIControl> ().initUI ();

		beginUI.transform.SetAsLastSibling ();

		PlayUIEnterAudio ();

	}

	/// <summary>
	/// Question help panel. HelpRecordEnum.Question is passed so the panel knows which record it
	/// belongs to.
	/// </summary>
	public void ShowHelpUI()
	{
		helpUI = (GameObject)Instantiate(helpUIPre, Vector2.zero, Quaternion.identity);
		helpUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
		helpUI.name = "helpPanel";

		helpUI.GetComponent<baseUIcontrol> ().initUI (HelpRecordEnum.Question);

		helpUI.transform.SetAsLastSibling ();

		PlayUIEnterAudio ();
	}

	/// <summary>
	/// Boss room help panel, tied to the BossRoom record in the same way.
	/// </summary>
	public void ShowBossRoomHelpUI(){
		GameObject obj_UI = (GameObject)Instantiate(BossRoomHelpPre, Vector2.zero, Quaternion.identity);
		obj_UI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
		obj_UI.name = "BossRoomHelpPanel";

		obj_UI.GetComponent<baseUIcontrol> ().initUI (HelpRecordEnum.BossRoom);

		obj_UI.transform.SetAsLastSibling ();

		PlayUIEnterAudio ();
	}

	/// <summary>
	/// Calendar help panel, tied to the Calendar record.
	/// </summary>
	public void ShowCalendarHelpUI(){
		GameObject obj_UI = (GameObject)Instantiate (CalendarHelpPre, Vector2.zero, Quaternion.identity);
		obj_UI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
		obj_UI.name = "CalendarHelpPanel";

		obj_UI.GetComponent<baseUIcontrol> ().initUI (HelpRecordEnum.Calendar);

		obj_UI.transform.SetAsLastSibling ();

		PlayUIEnterAudio ();
	}


	//调用questionModel的抽题方法
	public void ShowNextQuestion () {
		// The question panel is placed as the first sibling, beneath the boss room.
		questionUI = (GameObject)Instantiate(questionUIPre,Vector2.zero, Quaternion.identity);
		questionUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform,false);
		questionUI.name = "QuestionUI";

		questionUI.GetComponent<QuestionUIControl>().showUI();

		questionUI.transform.SetAsFirstSibling();

		// With questions pending, the boss room plays its exit animation and the markers are
		// destroyed. With none, RefresQuestions puts the calendar button back instead.
		if (QuestionModel.instance.PendingQuestionsList.Count > 0) {
			if (GameObject.FindGameObjectWithTag ("BossUI")) {
				GameObject.FindGameObjectWithTag ("BossUI").GetComponent<Animation> ().Play ("bossOutAnim");
			}
			//Clear Old Questions
			GameObject[] oldQuestions = GameObject.FindGameObjectsWithTag ("questions");
			if (oldQuestions.Length > 0) {
				for (int i = 0; i < oldQuestions.Length; i++) {
					GameObject.Destroy (oldQuestions [i]);
				}
			}
		} else {
			RefresQuestions ();
		}

		SoundContrl.instance.PlaySound (SoundContrl.SoundEnum.QuestionEnter);
	}

	//老板室顶部数值变化
	public void showTopData (float dauStart, float incomeStart, float rankStart, float moraleStart, float bugStart, float schStart,
		float dauEnd, float incomeEnd, float rankEnd, float moraleEnd, float bugEnd, float schEnd) {
		//initData
		GameObject.Find ("Canvas/Gen/topPanel").transform.SetAsLastSibling ();
		// The Schedule panel shows the completion percentage in Develop and an idle message in
		// Idle. In any other stage it is flattened to zero height through its y scale, which hides
		// it without deactivating it.
		if (QuestionModel.gameStage == QuestionModel.Stage.Develop) {
			RectTransform scheduleRT = GameObject.Find ("Canvas/Gen/topPanel/SchedulePanel/").GetComponent<RectTransform> ();
			GameObject.Find ("Canvas/Gen/topPanel/SchedulePanel/Text").GetComponent<Text> ().text = "游戏完成度";
			GameObject.Find ("Canvas/Gen/topPanel/SchedulePanel/ScheduleTxt").GetComponent<Text> ().text = QuestionModel.currentData [7].ToString ("f1") + "%";
			scheduleRT.localScale = new Vector3 (1, 1, 1);
		} else if (QuestionModel.gameStage == QuestionModel.Stage.Idle) {
			RectTransform scheduleRT = GameObject.Find ("Canvas/Gen/topPanel/SchedulePanel/").GetComponent<RectTransform> ();
			GameObject.Find ("Canvas/Gen/topPanel/SchedulePanel/Text").GetComponent<Text> ().text = "    当前没有游戏在研发";
			GameObject.Find ("Canvas/Gen/topPanel/SchedulePanel/ScheduleTxt").GetComponent<Text> ().text = string.Empty;
			scheduleRT.localScale = new Vector3 (1, 1, 1);
		} else {
			RectTransform scheduleRT = GameObject.Find ("Canvas/Gen/topPanel/SchedulePanel/").GetComponent<RectTransform> ();
			scheduleRT.localScale = new Vector3 (1, 0, 1);
		}
		// Every stat follows the same pattern. Only a target that differs from the stored one
		// restarts its row: the step becomes (target − shown value) / rollTimes and the step count
		// resets. For example, shown 0 and target 30000 give a step of 10000. Repeating the same
		// target leaves a running roll untouched.
		if (dauEnd != rolldata [0, 1]) {
			rolldata [0, 1] = dauEnd;
			rolldata [0, 2] = (rolldata [0, 1] - rolldata [0, 0]) / rollTimes;
			rolldata [0, 3] = 0;
			rollState = true;
			rollStateArra [0] = true;
		}
		showTopDataColor ("dau", dauStart, dauEnd);
		if (incomeEnd != rolldata [1, 1]) {
			rolldata [1, 1] = incomeEnd;
			rolldata [1, 2] = (rolldata [1, 1] - rolldata [1, 0]) / rollTimes;
			rolldata [1, 3] = 0;
			rollState = true;
			rollStateArra [1] = true;
		}
		showTopDataColor ("income", incomeStart, incomeEnd);
		// The ranking row gets no colour call, so its text colour is not changed here.
		if (rankEnd != rolldata [2, 1]) {
			rolldata [2, 1] = rankEnd;
			rolldata [2, 2] = (rolldata [2, 1] - rolldata [2, 0]) / rollTimes;
			rolldata [2, 3] = 0;
			rollState = true;
			rollStateArra [2] = true;
		}
		if (moraleEnd != rolldata [3, 1]) {
			rolldata [3, 1] = moraleEnd;
			rolldata [3, 2] = (rolldata [3, 1] - rolldata [3, 0]) / rollTimes;
			rolldata [3, 3] = 0;
			rollState = true;
			rollStateArra [3] = true;
		}
		showTopDataColor ("morale", moraleStart, moraleEnd);
		if (bugEnd != rolldata [4, 1]) {
			rolldata [4, 1] = bugEnd;
			rolldata [4, 2] = (rolldata [4, 1] - rolldata [4, 0]) / rollTimes;
			rolldata [4, 3] = 0;
			rollState = true;
			rollStateArra [4] = true;
		}
		showTopDataColor ("bug", bugStart, bugEnd);

		// The Schedule row also gets no colour call. Its text is redrawn only by the rolling
		// steps.
		if (schEnd != rolldata [5, 1]) {
			rolldata [5, 1] = schEnd;
			rolldata [5, 2] = (rolldata [5, 1] - rolldata [5, 0]) / rollTimes;
			rolldata [5, 3] = 0;
			rollState = true;
			rollStateArra [5] = true;
		}

	}

	/// <summary>
	/// Colours a stat's text by direction: white when unchanged, red when falling and green when
	/// rising. The colours are reversed for "bug". The path is built from type, so "bug" gives
	/// ".../bugPanel/bugTxt".
	/// </summary>
	void showTopDataColor(string type, float startNum, float endNum) {
		if (startNum == endNum) {
			GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text> ().color = new Color (255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
		} else if (startNum > endNum) {
			if (type != "bug") {
				GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text> ().color = new Color (244f / 255f, 100f / 255f, 100f / 255f, 255f / 255f);
			} else {
				GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text> ().color = new Color (54f / 255f, 248f / 255f, 56f / 255f, 255f / 255f);
			}
		} else if (startNum < endNum) {
			if (type != "bug") {
				GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text> ().color = new Color (54f / 255f, 248f / 255f, 56f / 255f, 255f / 255f);
			} else {
				GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text> ().color = new Color (244f / 255f, 100f / 255f, 100f / 255f, 255f / 255f);
			}
		}
	}

	//top data roll and image roll
	void showTopDataRoll(int index, string type, float numStart, float numEnd, float numUnit, float numCount) {
		// Runs one tick of a row. A row finishes when the remaining gap is under 1% of the target
		// or after two steps. Finishing snaps to the target, blinks the text, redraws the bar,
		// sets the count to 3, clears the row flag and recomputes rollState. Example: step 10000
		// toward 30000 shows 10000, then 20000, then 30000.
		if (numStart != numEnd) {
			// For a target of 0 or below, the 1% threshold can never be met, so such rows finish
			// through the two-step limit.
			if (Mathf.Abs (numStart - numEnd) < numEnd / 100 || numCount >= 2) {
				// Copying the target into column 0 makes the next roll of this row start from
				// here.
				rolldata [index, 0] = rolldata [index, 1];
				// Ranking shows a whole number and Schedule a whole number with a percent sign.
				// The other stats go through dataNormali with one decimal.
				if (type == "ranking") {
					GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text> ().text = rolldata [index, 0].ToString ("f0");
				} else if (type == "Schedule") {
					GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text> ().text = rolldata [index, 0].ToString ("f0") + "%";
				} else {
					GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text> ().text = dataNormali (rolldata [index, 0], 1);
				}
				GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Animation> ().Play ("twinkleAnim");
				//image1
				showTopImageRoll(index, type, rolldata[index, 0], rolldata[index, 1]);

				// The count of 3 and the cleared flag stop this row from stepping again until
				// showTopData sets a new target.
				rolldata [index, 3] = 3;
				rolldata [index, 4] = gameTime;
				rollStateArra [index] = false;

				// rollState stays true while any other row is still rolling.
				bool anyRolling = false;
				for (int i = 0; i < 6; i ++) {
					if (rollStateArra [i]) {
						anyRolling = true;
					}
				}
				rollState = anyRolling;
			} else {
				if (numCount < 2) {
					// Adds the precomputed step and stamps the time, so Update waits another
					// rollInterval before the next step.
					rolldata [index, 0] = rolldata [index, 0] + rolldata [index, 2];
					if (type == "ranking") {
						GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text> ().text = rolldata [index, 0].ToString ("f0");
					} else if (type == "Schedule") {
						GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text> ().text = rolldata [index, 0].ToString ("f0")+"%";
					} else {
						GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Text> ().text = dataNormali (rolldata [index, 0], 1);
					}
					GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "Txt").GetComponent<Animation> ().Play ("twinkleAnim");
					//image2
					showTopImageRoll(index, type, rolldata[index, 0], rolldata[index, 1]);

					rolldata [index, 3] ++;
					rolldata [index, 4] = gameTime;
				} 
			}
		}
	}

	//topImage数值滚动
	void showTopImageRoll(int index, string type, float numStart, float numEnd) {
		// QuestionModel.dataSafeCount turns both the old and the new value into bar sizes for this
		// stat name.
		float riskStart = questionM.dataSafeCount(type, numStart);
		float riskEnd = questionM.dataSafeCount(type, numEnd);

		RectTransform mask1_u = GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "/mask_u").GetComponent<RectTransform> ();
		RectTransform mask2_m = GameObject.Find ("Canvas/Gen/topPanel/" + type + "Panel/" + type + "/mask_m").GetComponent<RectTransform> ();
		// The larger size goes to mask_m, sent to the back, and the smaller to mask_u, brought to
		// the front. The gap between them stays visible. Schedule bars change width at a fixed
		// height of 20; the other stats change height at a fixed width of 100.
		if (riskStart >= riskEnd) {
			
			if (type == "Schedule") {
				mask2_m.sizeDelta = new Vector2 (riskStart, 20f);
				mask1_u.sizeDelta = new Vector2 (riskEnd, 20f);
			} else {
				mask2_m.sizeDelta = new Vector2 (100f, riskStart);
				mask1_u.sizeDelta = new Vector2 (100f, riskEnd);
			}
			mask2_m.SetAsFirstSibling ();
			mask1_u.SetAsLastSibling ();
				
		} else {
			
			if (type == "Schedule") {
				mask2_m.sizeDelta = new Vector2 (riskEnd, 20f);
				mask1_u.sizeDelta = new Vector2 (riskStart, 20f);
			} else {
				mask2_m.sizeDelta = new Vector2 (100f, riskEnd);
				mask1_u.sizeDelta = new Vector2 (100f,  riskStart);
			}
			mask2_m.SetAsFirstSibling ();
			mask1_u.SetAsLastSibling ();
		}
	}

	//显示答案效果(5个数据的变化量)
	public void showAnswerResult (float dau, float income, float ranking, float morale, float bug) {
		// Picks one of four marker sizes from the size of the change. Example: a dau change of
		// 30000 is above 20000 but within 40000, so each side is 1.5 × 15 = 22.5. Because && binds
		// tighter than ||, the first test reads as "zero, or a positive change during Develop",
		// and either case hides the marker.
		if (Mathf.Abs (dau) == 0 || QuestionModel.gameStage == QuestionModel.Stage.Develop && dau > 0) {
			dauRT.sizeDelta = new Vector2 (0, 0);
		} else if (Mathf.Abs (dau) <= dauUnit) {
			dauRT.sizeDelta = new Vector2 (affectR, affectR);
		} else if (Mathf.Abs (dau) <= (dauUnit * 2)) {
			dauRT.sizeDelta = new Vector2 (affectR * 1.5f, affectR * 1.5f);
		} else {
			dauRT.sizeDelta = new Vector2 (affectR * 2.0f, affectR * 2.0f);
		}

		if (Mathf.Abs (income) == 0) {
			incomeRT.sizeDelta = new Vector2 (0, 0);
		} else if (Mathf.Abs (income) <= incomeUnit) {
			incomeRT.sizeDelta = new Vector2 (affectR, affectR);
		} else if (Mathf.Abs (income) <= (incomeUnit * 2)) {
			incomeRT.sizeDelta = new Vector2 (affectR * 1.5f, affectR * 1.5f);
		} else {
			incomeRT.sizeDelta = new Vector2 (affectR * 2.0f, affectR * 2.0f);
		}

		// Morale uses the same ladder with unit 8: up to 8 is small, up to 16 medium, and above
		// that large. Bug below uses unit 10.
		if (Mathf.Abs (morale) == 0) {
			moraleRT.sizeDelta = new Vector2 (0, 0);
		} else if (Mathf.Abs (morale) <= moraleUnit) {
			moraleRT.sizeDelta = new Vector2 (affectR, affectR);
		} else if (Mathf.Abs (morale) <= (moraleUnit * 2)) {
			moraleRT.sizeDelta = new Vector2 (affectR * 1.5f, affectR * 1.5f);
		} else {
			moraleRT.sizeDelta = new Vector2 (affectR*2.0f, affectR*2.0f);
		}

		if (Mathf.Abs (bug) == 0) {
			bugRT.sizeDelta = new Vector2 (0, 0);
		} else if (Mathf.Abs (bug) <= bugUnit) {
			bugRT.sizeDelta = new Vector2 (affectR, affectR);
		} else if (Mathf.Abs (bug) <= (bugUnit * 2)) {
			bugRT.sizeDelta = new Vector2 (affectR * 1.5f, affectR * 1.5f);
		} else {
			bugRT.sizeDelta = new Vector2 (affectR*2.0f, affectR*2.0f);
		}
	}

	//data init
	void init () {
		// Zero changes give every marker a size of 0.
		showAnswerResult (0, 0, 0, 0, 0);
	}

	//底部数据变化（当前时间，当前进度）
	public void showFootData (int year, int month, float week) {
		// Brings the foot bar to the front. The week is floored, so 3.7 shows as 3, and Idle shows
		// a no-project text instead.
		GameObject.Find ("Canvas/Gen/footPanel").transform.SetAsLastSibling ();
		GameObject.Find ("Canvas/Gen/footPanel/time").GetComponent<Text> ().text = year + "年 " + month + "月";
		if (QuestionModel.gameStage == QuestionModel.Stage.Idle) {
			GameObject.Find ("Canvas/Gen/footPanel/week").GetComponent<Text> ().text = "无项目";
		} else {
			GameObject.Find ("Canvas/Gen/footPanel/week").GetComponent<Text> ().text = Mathf.FloorToInt (week) +" 周";
		}

	}

	public void showNewReport (int yearCurr, int monthCurr, float weekCurr, int weekPass) {
		//init
		newReportUI = (GameObject)Instantiate(newReportUIPre, Vector2.zero, Quaternion.identity);
		newReportUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
		newReportUI.name = "newReportPanel";

		newReportUI.transform.SetAsLastSibling ();

		newReportUI.GetComponent<newRoportUIControl> ().initUI (yearCurr, monthCurr, weekCurr, weekPass);

		PlayUIEnterAudio ();

	}

	//reportUI生成
	public void showReport (int yearCurr, int monthCurr, int weekCurr, int weekPass) {
		//init
		reportUI = (GameObject)Instantiate(reportUIPre, Vector2.zero, Quaternion.identity);
		reportUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
		reportUI.name = "reportPanel";

		reportUI.transform.SetAsLastSibling ();


		//处理时间字符串
		string time;
		// Converts the date to weeks, using 4 weeks per month and 12 months per year, subtracts
		// weekPass, and converts back. Integer division truncates before FloorToInt. Example: year
		// 2, month 3, week 2, weekPass 4 gives 96 + 8 + 1 − 4 = 101; 101 / 4 = 25; 25 / 12 = 2 for
		// the year, and 25 % 12 + 1 = 2 for the month. The result is "2年 2月 - 2年 3月".
		int yearStart = Mathf.FloorToInt((yearCurr * 12 * 4 + (monthCurr - 1) * 4 + (weekCurr - 1) - weekPass) / 4 / 12);
		int monthStart = (Mathf.FloorToInt((yearCurr * 12 * 4 + (monthCurr - 1) * 4 + (weekCurr - 1) - weekPass) / 4)) % 12 + 1;
		time = yearStart + "年 " + monthStart + "月" + " - " + yearCurr + "年 " + monthCurr + "月" ;

		//处理数据
		float[] dataArra = new float[9];
		// getReportData assigns the array through the out parameter, which replaces the one
		// created just above.
		questionM.getReportData(weekCurr, weekPass, out dataArra);

		//参数传递
		reportUI.GetComponent<ReportUIControl>().enterAnim(dataArra,time);

		//音效
		PlayUIEnterAudio ();
	}

	public void showPlatReport (int yearCurr, int monthCurr, int weekCurr, int weekPass) {
		//init
		GameObject PlatReportObj = (GameObject)Instantiate(PlatReportUIPre, Vector2.zero, Quaternion.identity);
		PlatReportObj.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
		PlatReportObj.name = "PlatReportPanel";

		PlatReportObj.transform.SetAsLastSibling ();


		//处理时间字符串
		string time;
		// Same start-date arithmetic as showReport. The raw date values also go to the panel
		// itself.
		int yearStart = Mathf.FloorToInt((yearCurr * 12 * 4 + (monthCurr - 1) * 4 + (weekCurr - 1) - weekPass) / 4 / 12);
		int monthStart = (Mathf.FloorToInt((yearCurr * 12 * 4 + (monthCurr - 1) * 4 + (weekCurr - 1) - weekPass) / 4)) % 12 + 1;
		time = yearStart + "年 " + monthStart + "月" + " - " + yearCurr + "年 " + monthCurr + "月" ;

		//参数传递
		PlatReportObj.GetComponent<PlatReportUIControl>().EnterAnim(time,yearCurr,monthCurr,weekCurr,weekPass);

		PlayUIEnterAudio ();
	}


	//数据规范化
	public string dataNormali (float data, int bit) {
		// With bit -1 the result is the whole number. Otherwise, values whose magnitude is at
		// least 1e9, 1e6 or 1000 are divided down and suffixed B, M or K, with bit decimals. For
		// example, 1234567 with bit 1 gives "1.2M" and -2500 gives "-2.5K". Smaller values lose
		// their decimals whatever bit is.
		if (bit == -1) {
			return data.ToString ("f0");
		} else {
			if (Mathf.Abs (data) >= 1e9) {
				float bData = data / 1000000000;
				return bData.ToString ("f" + bit) + "B";
			} else if (Mathf.Abs (data) >= 1e6) {
				float mData = data / 1000000;
				return mData.ToString ("f" + bit) + "M";
			} else if (Mathf.Abs (data) >= 1000) {
				float kData = data / 1000;
				return kData.ToString ("f" + bit) + "K";
			} else {
				return data.ToString ("f0");
			}
		}
	}

	//游戏失败函数
	public void ShowGameOverUI (GameObject obj, bool m_NeedLongP) {
		// The game-over panel goes on top, and m_NeedLongP is passed on to
		// GameOverUIControl.initUI.
		gameoverUI = (GameObject)Instantiate (gameoverUIPre, Vector2.zero, Quaternion.identity);
		gameoverUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		gameoverUI.name = "gameOverUI";
		gameoverUI.transform.SetAsLastSibling ();


		gameoverUI.GetComponent<GameOverUIControl> ().initUI (m_NeedLongP);

		PlayUIEnterAudio ();
	}

	//gamedata
	public void ShowGameDataUI () {
		gamedataUI = (GameObject)Instantiate (gamedataUIPre, Vector2.zero, Quaternion.identity);
		gamedataUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		gamedataUI.name = "gamedata";
		gamedataUI.transform.SetAsLastSibling ();

		gamedataUI.GetComponent<gamedataUIControl> ().enterAnim ();

		PlayUIEnterAudio ();
	}

	//companydata
	public void ShowCompanyDataUI () {
		companydataUI = (GameObject)Instantiate (companydataUIPre, Vector2.zero, Quaternion.identity);
		companydataUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		companydataUI.name = "companydat";
		companydataUI.transform.SetAsLastSibling ();

		companydataUI.GetComponent<companydataUIControl> ().enterAnim ();

		PlayUIEnterAudio ();
	}

	//setting
	public void ShowSettingUI () {
		SettingUI = (GameObject)Instantiate (SettingUIPre, Vector2.zero, Quaternion.identity);
		SettingUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		SettingUI.name = "SettingPanel";
		SettingUI.transform.SetAsLastSibling ();

		SettingUI.GetComponent<SettingUIControl> ().enterAnim ();

		PlayUIEnterAudio ();
	}

	//开始新游戏
	public void ShowOriginUI () {
		OriginUI = (GameObject)Instantiate (OriginUIPre, Vector2.zero, Quaternion.identity);
		OriginUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		OriginUI.name = "OriginPanel";
		OriginUI.transform.SetAsLastSibling ();

		// Clears the screen for a new game. The boss room plays its exit animation instead of
		// being destroyed here. Question markers, message boxes, the question panel, park,
		// employee screen, person dialog and the last project-settings panel are removed. The
		// single-tag lookups remove only the first object found with each tag.
		if(GameObject.FindGameObjectWithTag("BossUI")){
			GameObject.FindGameObjectWithTag("BossUI").GetComponent<Animation>().Play("bossOutAnim");
		}
		//Clear Old Questions
		GameObject[] oldQuestions = GameObject.FindGameObjectsWithTag ("questions");
		if (oldQuestions.Length > 0) {
			for (int i = 0; i < oldQuestions.Length; i++) {
				GameObject.Destroy (oldQuestions [i]);
			}
		}
		if (GameObject.FindGameObjectWithTag ("QuestionUI")) {
			GameObject.Destroy (GameObject.FindGameObjectWithTag ("QuestionUI"));
		}
		if (GameObject.FindGameObjectWithTag ("ParkUI")) {
			GameObject.Destroy (GameObject.FindGameObjectWithTag ("ParkUI"));
		}
		if (GameObject.FindGameObjectWithTag ("EmployeeUI")) {
			GameObject.Destroy (GameObject.FindGameObjectWithTag ("EmployeeUI"));
		}
		GameObject[] MsgBox_Arra = GameObject.FindGameObjectsWithTag ("MessageBox");
		if (MsgBox_Arra.Length > 0) {
			for (int i = 0; i < MsgBox_Arra.Length; i++) {
				GameObject.Destroy (MsgBox_Arra [i]);
			}
		}
		if (GameObject.FindGameObjectWithTag ("PersonDialog")) {
			GameObject.Destroy (GameObject.FindGameObjectWithTag ("PersonDialog"));
		}
		// Unity's bool conversion on objects makes this false both for a panel never created and
		// for one already destroyed.
		if (ProjectSettingUI) {
			GameObject.Destroy (ProjectSettingUI);
		}
		OriginUI.GetComponent<OriginUIControl>().enterAnim();
		PlayUIEnterAudio ();
	}

	//项目设定
	public void ShowProjectSettingUI () {
		ProjectSettingUI = (GameObject)Instantiate (ProjectSettingUIPre, Vector2.zero, Quaternion.identity);
		ProjectSettingUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		ProjectSettingUI.name = "ProjectSettingPanel";
		ProjectSettingUI.transform.SetAsLastSibling ();

		ProjectSettingUI.GetComponent<ProjectSettingUIControl> ().enterAnim ();

		PlayUIEnterAudio ();
	}

	//引擎升级
	public void ShowGrowUI () {
		GrowUI = (GameObject)Instantiate (GrowUIPre, Vector2.zero, Quaternion.identity);
		GrowUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		GrowUI.name = "GrowUIPanel";
		GrowUI.transform.SetAsLastSibling ();

		GrowUI.GetComponent<growUIcontrol> ().enterAnim ();

		PlayUIEnterAudio ();
	}

	//PlayOnButtonAudio
	public void PlayOnButtonAudio () {
		SoundContrl.instance.PlaySound (SoundContrl.SoundEnum.Button);
	}

	//PlayUIEnterAudio
	public void PlayUIEnterAudio () {
		SoundContrl.instance.PlaySound (SoundContrl.SoundEnum.UIEnter);
	}

	//ShowTopHelp
	public void ShowTopHelp (GameObject obj) {
		PlayOnButtonAudio ();
		obj.GetComponent<TopHelpControl> ().ShowUI ();
	}

	//战绩
	public void ShowRecordUI () {
		// Plays the button sound first and the UI-enter sound after the panel is built.
		PlayOnButtonAudio ();
		RecordUI = (GameObject)Instantiate (RecordUIPre, Vector2.zero, Quaternion.identity);
		RecordUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		RecordUI.name = "RecordPanel";
		RecordUI.transform.SetAsLastSibling ();

		RecordUI.GetComponent<RecordUIControl> ().enterAnim ();

		PlayUIEnterAudio ();
	}


	//战绩获得
	public void ShowRecordGetUI (BossModel.SpecialSt m_Special) {
		// Uses the UIOut sound, and the achievement data goes to RecordGetUIControl.enterAnim.
		SoundContrl.instance.PlaySound (SoundContrl.SoundEnum.UIOut);
		RecordGetUI = (GameObject)Instantiate (RecordGetUIPre, Vector2.zero, Quaternion.identity);
		RecordGetUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		RecordGetUI.name = "RecordGetPanel";
		RecordGetUI.transform.SetAsLastSibling ();

		RecordGetUI.GetComponent<RecordGetUIControl> ().enterAnim (m_Special);
	}

	//BoxUI
	public void ShowBoxUIAll () {
		// Opens the box panel with every item type.
		ShowBoxUI (BoxUIcontrol.ItemType.All);
	}
	public void ShowBoxUI (BoxUIcontrol.ItemType m_ItemT) {
		PlayOnButtonAudio ();
		BoxUI = (GameObject)Instantiate (BoxUIPre, Vector2.zero, Quaternion.identity);
		BoxUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		BoxUI.name = "BoxPanel";
		BoxUI.transform.SetAsLastSibling ();

		BoxUI.GetComponent<BoxUIcontrol> ().enterAnim (m_ItemT);
	}

	//ParkUI
	public void ShowParkUI () {
		ParkUI = (GameObject)Instantiate (ParkUIPre, Vector2.zero, Quaternion.identity);
		ParkUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		ParkUI.name = "ParkUI";
		// Like the boss room, park and employee screens go to the back. Each highlights its own
		// scene button: 1 for park, 2 for employees.
		ParkUI.transform.SetAsFirstSibling ();

		ShowScenceButton (1);

		SoundContrl.instance.PlaySound (SoundContrl.SoundEnum.QuestionOut);
	}

	//EmployeeUI
	public void ShowEmployeeUI () {
		EmployeeUI = (GameObject)Instantiate (EmployeeUIPre, Vector2.zero, Quaternion.identity);
		EmployeeUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		EmployeeUI.name = "EmployeeUI";
		EmployeeUI.transform.SetAsFirstSibling ();
		EmployeeUI.GetComponent<EmployeeUIControl> ().EnterAnim ();

		ShowScenceButton (2);
		SoundContrl.instance.PlaySound (SoundContrl.SoundEnum.QuestionOut);
	}

	/// <summary>
	/// ScenceButton
	/// 0--disappear
	/// 2--hilight
	/// 1--normal
	/// </summary>
	/// <param name="index">Index.</param>
	public void ShowScenceButton (int index) {
		// The buttons are named Button1 to Button3. The chosen one gets Animator state 2 and the
		// others 1. An index outside 1–3 leaves all three at 1, and HideScenceButton sets them all
		// to 0.
		for (int i = 1; i <= 3; i++) {
			int m_State;
			if (index == i) {
				m_State = 2;
			} else {
				m_State = 1;
			}
			GameObject.Find ("Canvas/Gen/ScenceButton/Button" + i).GetComponent<Animator> ().SetInteger ("State", m_State);
		}
	}
	/// <summary>
	/// Shows or hides the pending-question badge on Button3 by scaling it to one or to zero.
	/// </summary>
	public void ShowBossQuestionAt(bool state)
	{
		if (state) {
			GameObject.Find ("Canvas/Gen/ScenceButton/Button3/NewQuestion").GetComponent<RectTransform>().localScale=Vector2.one;
		} else {
			GameObject.Find ("Canvas/Gen/ScenceButton/Button3/NewQuestion").GetComponent<RectTransform>().localScale=Vector2.zero;
		}
	}

	public void HideScenceButton () {
		for (int i = 1; i <= 3; i++) {
			GameObject.Find ("Canvas/Gen/ScenceButton/Button" + i).GetComponent<Animator> ().SetInteger ("State", 0);
		}
	}

	//ItemImageSetting
	public void ShowItemImageSettingUI (GameObject obj) {
		instance.PlayOnButtonAudio ();
		// Receives the object being edited and passes it to ItemImageControl.enterAnim.
		GameObject m_obj = (GameObject)Instantiate (ItemImageSettingUIPre, Vector2.zero, Quaternion.identity);
		m_obj.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		m_obj.name = "ItemImageSettingPanel";
		m_obj.transform.SetAsLastSibling ();
		m_obj.GetComponent<ItemImageControl> ().enterAnim (obj);

		PlayUIEnterAudio ();
	}

	//ShowEmployeeRecordUI
	public void ShowEmployeeRecordUI (QuestionModel.EmploySt employ) {
		// The employee record is passed unchanged to EmployeeRecordUIControl.EnterAnim.
		EmployeeRecordUI = (GameObject)Instantiate (EmployeeRecordUIPre, Vector2.zero, Quaternion.identity);
		EmployeeRecordUI.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		EmployeeRecordUI.name = "EmployeeRecord";
		EmployeeRecordUI.transform.SetAsLastSibling ();
		EmployeeRecordUI.GetComponent<EmployeeRecordUIControl> ().EnterAnim (employ);

		PlayUIEnterAudio ();
	}

	//PersonDialogue
	public void ShowPersonDialogue (PersonModel.PersonSt Person) {
		GameObject obj = (GameObject)Instantiate (PersonDialoguePre, Vector2.zero, Quaternion.identity);
		obj.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		obj.name = "PersonDialog";
		obj.transform.SetAsLastSibling ();
		obj.GetComponent<PersonDialogueControl> ().EnterAnim (Person);

		PlayUIEnterAudio ();
	}

	//CompanyRank
	public void ShowCompanyRankUI () {
		GameObject obj = (GameObject)Instantiate (CompanyRankUIPre, Vector2.zero, Quaternion.identity);
		obj.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		obj.name = "CompanyRankPanel";
		obj.transform.SetAsLastSibling ();

		obj.GetComponent<CompanyRankUIControl> ().EnterAnim ();

		PlayUIEnterAudio ();
	}

	//ProjectInfoUI
	public void ShowProjectInfoUI () {
		GameObject obj = (GameObject)Instantiate (ProjectInfoUIPre, Vector2.zero, Quaternion.identity);
		obj.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		obj.name = "projectInfoUI";
		obj.transform.SetAsLastSibling ();
		obj.GetComponent<projectUIControl> ().EnterAnim ();

		PlayUIEnterAudio ();
	}

	//BossAdsImage
	public void ShowBossAdsUI () {
		GameObject obj = (GameObject)Instantiate (BossAdsUIPre, Vector2.zero, Quaternion.identity);
		obj.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		obj.name = "AdsUIPanel";
		obj.transform.SetAsLastSibling ();
		obj.GetComponent<AdsUIContrl> ().EnterAnim ();

		PlayUIEnterAudio ();
	}

	/// <summary>
	/// Sends a request to KeyCheckLink through PostManager and checks the returned string. A reply
	/// of "113" or "101" means no key panel is needed. "100" and any other reply leave the answer
	/// true.
	/// </summary>
	public bool CheckNeedKeyUI () {
		bool isNeed = true;
		string wwwLink = KeyCheckLink;
		string m_PostResult = PostManager.instance.SendCheckKeyWeb (wwwLink);
		if (m_PostResult == "113") {
			isNeed = false;
		}
		if (m_PostResult == "101") {
			isNeed = false;
		}
		if (m_PostResult == "100") {
			isNeed = true;
		}
		return isNeed;
	}

	public void ShowKeyCheckUI () {
		GameObject obj = (GameObject)Instantiate (KeyCheckUIPre, Vector2.zero, Quaternion.identity);
		obj.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		obj.name = "HYKeyPanel";
		obj.transform.SetAsLastSibling ();
		obj.GetComponent<KeyUIControl> ().EnterAnim ();

		PlayUIEnterAudio ();
	}

	//changeUIToOverUI
	public void changeUIToOverUI () {
		// End screen, placed on top and started by OverUIControl.EnterAnim.
		GameObject OverUIObj = (GameObject)Instantiate (OverUIPre, Vector2.zero, Quaternion.identity);
		OverUIObj.transform.SetParent (GameObject.Find ("Canvas/Gen").transform, false);
		OverUIObj.name = "OverUI";
		OverUIObj.transform.SetAsLastSibling ();
		OverUIObj.GetComponent<OverUIControl> ().EnterAnim ();

		PlayUIEnterAudio ();
	}

	//HelpRecordOperation
	public void SetHelpRecord(HelpRecordEnum m_HelpRecordEnum) {
		// The enum value is the array index. Marking an entry stops its help panel from opening
		// automatically.
		HelpRecordList [(int)m_HelpRecordEnum].isShowed = true;
	}

	public bool GetHelpRecord (HelpRecordEnum m_HelpRecordEnum){
		return HelpRecordList [(int)m_HelpRecordEnum].isShowed;
	}

	/// <summary>
	/// Resets every entry, so each help panel shows again at its next trigger.
	/// </summary>
	public void ClearHelpRecord () {
		for (int i = 0; i < HelpRecordList.Length; i++) {
			HelpRecordList [i].isShowed = false;
		}
	}
}
