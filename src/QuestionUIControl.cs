/*
 * Drives one question card from selection to disposal. showUI draws a pending question from
 * QuestionModel, removing each one that isQuestionHit rejects, records it with BossModel and
 * passes it to QuestionUIView for display. The pointer handlers track which button is under the
 * pointer and whether a press is held, and preview that answer's results through
 * UIManager.showAnswerResult. Releasing over a button applies that answer: the optional callback,
 * changeAllData, trigger and achievement bookkeeping, the week advance, a sound and an exit
 * animation. destroyCurrentQuestion removes the question from the pending list, saves, and either
 * shows the next pending question or returns to the boss state before destroying this object.
 */
using UnityEngine;

public class QuestionUIControl : MonoBehaviour {

	private QuestionUIView questionView;
	private QuestionModel questionModel;
	/// <summary>
	/// SetButtonState passes these member names to ToString() and uses them as Animator trigger
	/// names, so each name must match a trigger on both button animators.
	/// </summary>
	public enum ButtonState {
		Normal = 0,
		Highlighted = 1,
		Pressed = 2,
		Disabled = 3
	}
	
	public float limitDir = 200f;
	// 记录起始位置
	public Vector3 startPos = new Vector3 (0, 0, 0);
	// 滑动方向
	public Vector3 direction = new Vector3 (0, 0, 0);

	/// <summary>
	/// Set by showUI and read by every preview and answer method, so those must not run before
	/// showUI has picked a question.
	/// </summary>
	private QuestionModel.QuestionSt questionCurrent;
	private UIManager uiManager;
	private GameManage gameM;
	private BossModel BossM;
	/// <summary>
	/// False while the card waits for a choice; set to true once an answer has been applied.
	/// </summary>
	private bool isSeclected;
	/// <summary>
	/// 0 means no button is under the pointer, 1 the left button and 2 the right button; OnButtonUp
	/// dispatches on this value.
	/// </summary>
	private int CurrButtonNum;
	/// <summary>
	/// Stays true from a press until a release, so entering a button while the press is held shows
	/// Pressed rather than Highlighted.
	/// </summary>
	private bool isButtonDown;

	// Use this for initialization
	void Start () {
		questionView = GetComponent<QuestionUIView>();
		// BossModel is read from the same "questionModel" object as QuestionModel, so both
		// components must sit on that object.
		questionModel = GameObject.Find("questionModel").GetComponent<QuestionModel>();
		uiManager = GameObject.Find("uiManager").GetComponent<UIManager>();
		gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
		BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void showUI () {
		// 随机获取一个问题
		BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
		// With an empty queue the message box appears only when a BossUI-tagged object exists, and
		// the card is disposed of without showing anything.
		if(QuestionModel.instance.PendingQuestionsList.Count > 0){
			questionCurrent = GameObject.Find("questionModel").GetComponent<QuestionModel>().getQuestionDataInPend();
		}else{
			Debug.Log("RemoveQuestionInPend = 0");
			if(GameObject.FindGameObjectWithTag("BossUI")){
				UIManager.instance.ShowMessageBox("这些问题员工自己解决了...","确认",UIManager.instance.gameObject,delegate(GameObject obj) {
				});
			}
			destroyCurrentQuestion();
			return;
		}
		// Rejected questions are removed one by one until one passes or the queue empties. With
		// pending [A, B] and A rejected, A is removed and B drawn; if B is also rejected, the
		// queue is empty and the message path runs. Only on this path does confirming the message
		// add the Boss state.
		bool isHit = QuestionModel.instance.isQuestionHit(questionCurrent);
		while(!isHit){
			QuestionModel.instance.RemoveQuestionInPend(questionCurrent.index);
			if(QuestionModel.instance.PendingQuestionsList.Count > 0){
				questionCurrent = QuestionModel.instance.getQuestionDataInPend();
				isHit = QuestionModel.instance.isQuestionHit(questionCurrent);
			}else{
				Debug.Log("RemoveQuestionInPend = 0");
				if(GameObject.FindGameObjectWithTag("BossUI")){
					UIManager.instance.ShowMessageBox("这些问题员工自己解决了...","确认",UIManager.instance.gameObject,delegate(GameObject obj) {
						GameManage.instance.AddGameState(GameManage.GameState.Boss);
					});
				}
				isHit = true;
				destroyCurrentQuestion();
				return;

			}
		}

		// 记录事件
		BossM.AddEvent(questionCurrent.index);
		// 记录角色
		BossM.AddRoleName(questionCurrent.roleName);

		isSeclected = false;

		GetComponent<QuestionUIView>().enterAnim(questionCurrent);

	}

    //销毁当前UI问答界面
    public void destroyCurrentQuestion()
    {
        // The answered question must leave the queue before the save and before playNextQuestion
        // checks its count, or it would be shown again.
        QuestionModel.instance.RemoveQuestionInPend(questionCurrent.index);

        SaveDataModel.SaveData();

		playNextQuestion();
		
		// Destroy is deferred to the end of the frame, so the next card is requested while this
		// one still exists.
		Destroy(gameObject);
        
    }

    //尝试播放下一个
    private void playNextQuestion(){
        
        //检查等待中的队列
        if (QuestionModel.instance.PendingQuestionsList.Count > 0)
        {
            //播放下一个
            uiManager.ShowNextQuestion();
        }
        else
        {
			// Queue exhausted: leave the Question state and hand the screen back to the boss view.
			GameManage.instance.RemoveGameState(GameManage.GameState.Question);
			GameManage.instance.ChangeUIToBoss();
			UIManager.instance.RefresQuestions();
			UIManager.instance.ShowBossQuestionAt(false);
        }
    }


	/// <summary>
	/// Button 1 drives ButtonLeft and any number from 2 up drives ButtonRight; numbers below 1 are
	/// ignored. For example, (2, Pressed) fires the "Pressed" trigger on ButtonRight/Button.
	/// </summary>
	public void SetButtonState(int m_ButtonNum, ButtonState m_ButtonState){
		if(m_ButtonNum < 1)return;
		if(m_ButtonNum == 1){
			transform.Find("ButtonLeft/Button").GetComponent<Animator>().SetTrigger(m_ButtonState.ToString());
		}else{
			transform.Find("ButtonRight/Button").GetComponent<Animator>().SetTrigger(m_ButtonState.ToString());
		}
	}

	public void OnLeftButtonDown() {
		CurrButtonNum = 1;
		isButtonDown = true;
		SetButtonState(CurrButtonNum, ButtonState.Pressed);
		ShowLeftAns();
	}

	/// <summary>
	/// The question and both buttons are scaled to zero before the answer is applied, so the choice
	/// cannot be made a second time.
	/// </summary>
	public void OnLeftButtonUp() {
		CurrButtonNum = 0;
		isButtonDown = false;
		SetButtonState(1, ButtonState.Normal);
		questionView.HideAnsButton();	
		ActionLeftAns();
	}

	public void OnLeftButtonEnter() {
		CurrButtonNum = 1;
		if(isButtonDown){
			SetButtonState(CurrButtonNum, ButtonState.Pressed);
		}else{
			SetButtonState(CurrButtonNum, ButtonState.Highlighted);
		}
		ShowLeftAns();
	}

	/// <summary>
	/// isButtonDown is left untouched, so a held press that slides onto the other button is still
	/// treated as pressed there.
	/// </summary>
	public void OnLeftButtonExit() {
		CurrButtonNum = 0;
		SetButtonState(1, ButtonState.Normal);
		uiManager.showAnswerResult(0,0,1500,0,0);
		ClearShowAns();
	}

	public void OnRightButtonDown() {
		CurrButtonNum = 2;
		isButtonDown = true;
		SetButtonState(CurrButtonNum, ButtonState.Pressed);
		ShowRightAns();
	}

	public void OnRightButtonUp() {
		CurrButtonNum = 0;
		isButtonDown = false;
		SetButtonState(2, ButtonState.Normal);
		questionView.HideAnsButton();	
		ActionRightAns();
	}

	public void OnRightButtonEnter() {
		CurrButtonNum = 2;
		if(isButtonDown){
			SetButtonState(CurrButtonNum, ButtonState.Pressed);
		}else{
			SetButtonState(CurrButtonNum, ButtonState.Highlighted);
		}
		ShowRightAns();
	}
	public void OnRightButtonExit() {
		CurrButtonNum = 0;
		SetButtonState(2, ButtonState.Normal);
		ClearShowAns();
	}

	// 监听到按钮释放，当前所指的按钮方法
	public void OnButtonUp() {
		switch (CurrButtonNum){
			case 0: isButtonDown = false;
				break;
			case 1: OnLeftButtonUp();
				break;
			case 2: OnRightButtonUp();
				break;
			default:
				break;
		}
	}

	public void ShowLeftAns () {
		// Result entries are passed in the order 0, 1, 5, 3, 2 to match showAnswerResult's
		// parameters; entry 4 is not shown.
		uiManager.showAnswerResult(
			questionCurrent.leftResult[0],
			questionCurrent.leftResult[1],
			questionCurrent.leftResult[5],
			questionCurrent.leftResult[3],
			questionCurrent.leftResult[2]
		);	
	}
	public void ShowRightAns () {
		uiManager.showAnswerResult(
			questionCurrent.rightResult[0],
			questionCurrent.rightResult[1],
			questionCurrent.rightResult[5],
			questionCurrent.rightResult[3],
			questionCurrent.rightResult[2]
		);		
	}
	// 清除结果显示
	public void ClearShowAns () {
		// The resting display is all zeros except 1500 in the third slot, which is the slot filled
		// from result entry 5 during previews.
		uiManager.showAnswerResult(0f, 0f, 1500f, 0f, 0f);	
	}

	public void ActionLeftAns () {
		// The callback runs only when the name is not the literal text "Null".
		if(questionCurrent.leftCallBack != "Null"){questionModel.callback(
				questionCurrent.leftCallBack,
				questionCurrent.leftResult,
				questionCurrent.leftBCstring1,
				questionCurrent.leftBCstring2,
				questionCurrent.leftBCNum1,
				questionCurrent.leftBCNum2,
				questionCurrent.leftBCNum3,
				questionCurrent.leftBCNum4,
				questionCurrent.leftBCNum5
			);
		}
		questionModel.changeAllData(
			questionCurrent.Plat,
			questionCurrent.leftResult,
			questionCurrent.forPara,
			questionCurrent.addWeek
		);
        uiManager.showAnswerResult(0f,0f,0f,0f,0f);

		//处理事件触发
		if (questionCurrent.eventType == QuestionModel.EventType.Question) {
			// Each question has two trigger ids: index*2 for the left answer and index*2+1 for the
			// right. Question 18 gives 36 and 37.
			questionModel.setTigger(questionCurrent.index * 2, gameM.weekCurr);
		} else if (questionCurrent.eventType == QuestionModel.EventType.GameEvent) {
			questionModel.AddEventToGameTigger(questionCurrent.index, 1);
		}

		// 记录特殊成就
		BossM.AddSpecial(questionCurrent.index * 2);

        //增加偏移周数
        gameM.weekAdd(questionCurrent.addWeek);
		
		SoundContrl.instance.PlaySound(SoundContrl.SoundEnum.QuestionOut);

		GetComponent<Animation>().Play("questionLeftOutAnim");
		isSeclected = true;
	}
	
	public void ActionRightAns () {
		if(questionCurrent.rightCallBack != "Null"){questionModel.callback(
				questionCurrent.rightCallBack,
				questionCurrent.rightResult,
				questionCurrent.rightBCstring1,
				questionCurrent.rightBCstring2,
				questionCurrent.rightBCNum1,
				questionCurrent.rightBCNum2,
				questionCurrent.rightBCNum3,
				questionCurrent.rightBCNum4,
				questionCurrent.rightBCNum5
			);
		}

		// Only the right answer of question 18 passes this test (18*2+1 = 37). The stage switches
		// before changeAllData applies the answer.
		if (  questionCurrent.index * 2 + 1 == 37 ) {
			QuestionModel.gameStage = QuestionModel.Stage.Opera;  // 游戏上线，切换阶段
			uiManager.ShowTempAnim("游戏上线");
		}

		questionModel.changeAllData(
			questionCurrent.Plat,
			questionCurrent.rightResult,
			questionCurrent.forPara,
			questionCurrent.addWeek
		);
        uiManager.showAnswerResult(0f,0f,0f,0f,0f);

		// 处理事件触发
		if (questionCurrent.eventType == QuestionModel.EventType.Question) {
			questionModel.setTigger(questionCurrent.index * 2 + 1, gameM.weekCurr);
		} else if (questionCurrent.eventType == QuestionModel.EventType.GameEvent) {
			questionModel.AddEventToGameTigger(questionCurrent.index, 2);
		}

		// 记录特殊成就
		BossM.AddSpecial(questionCurrent.index * 2 + 1);

        //增加偏移周数
        gameM.weekAdd(questionCurrent.addWeek);
		
		SoundContrl.instance.PlaySound(SoundContrl.SoundEnum.QuestionOut);
		
		GetComponent<Animation>().Play("questionRightOutAnim");
		isSeclected = true;
	}

}
