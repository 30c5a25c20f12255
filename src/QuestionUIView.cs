/*
 * Renders the question card. enterAnim fills the role, company, question and both answer texts
 * from a QuestionSt, restores the question and buttons to full scale and plays the enter
 * animation, while HideAnsButton collapses them to zero scale. rotateQuestion tilts the role panel
 * and lengthens the answer label on the side of the tilt in proportion to an input clamped to
 * ±200. resetRotateQuestion moves such an input 20 units toward zero on each call. rotateQuestion
 * needs the references cached in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionUIView : MonoBehaviour {

	private RoleModel RoleM;

	private GameObject panel;
	private float resetRotateSpeed = 20f;
	private float dirCurre;
	private RectTransform answerPTrans;
	private GameObject answerL;
	private GameObject answerR;

	private QuestionModel.QuestionSt questionShown;

	// Use this for initialization
	void Start () {
		panel = transform.Find("rolePanel").gameObject;
		answerPTrans = transform.Find("rolePanel/answerPanel").GetComponent<RectTransform>();
		answerL = transform.Find("answerLeft").gameObject;
		answerR = transform.Find("answerRight").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void enterAnim (QuestionModel.QuestionSt questionCurrent) {
		questionShown = questionCurrent;
		// 设置角色显示
		transform.Find("rolePanel/roleName").GetComponent<Text>().text = questionShown.roleTitle +" "+ questionShown.roleName;
		transform.Find("rolePanel/companyName").GetComponent<Text>().text = questionShown.companyName;
		GetRoleImage(questionShown.roleImage);
		// 设置问题显示
		transform.Find("question").GetComponent<Text>().text = questionShown.question;
		// Scale is reset to one because HideAnsButton sets it to zero when the previous answer was
		// chosen.
		transform.Find("question").GetComponent<RectTransform>().localScale = Vector2.one;
		transform.Find("answerLeft").GetComponent<Text>().text = questionShown.leftAnswer;
		transform.Find("answerRight").GetComponent<Text>().text = questionShown.rightAnswer;
		// 设置答案显示
		transform.Find("ButtonLeft").GetComponent<RectTransform>().localScale = Vector2.one;
		transform.Find("ButtonLeft/Text").GetComponent<Text>().text = questionShown.leftAnswer;
		transform.Find("ButtonRight").GetComponent<RectTransform>().localScale = Vector2.one;
		transform.Find("ButtonRight/Text").GetComponent<Text>().text = questionShown.rightAnswer;

		GetComponent<Animation>().Play("questionEnterAnimR");
	}

	// 获取角色图片
	public void GetRoleImage (int index) {
		transform.Find("rolePanel/roleUI/mask/role").GetComponent<RoleUIControl>().ShowImageByIndex(index);
	}
	// 隐藏问题与答案选项
	public void HideAnsButton () {
		transform.Find("question").GetComponent<RectTransform>().localScale = Vector2.zero;
		transform.Find("ButtonLeft").GetComponent<RectTransform>().localScale = Vector2.zero;
		transform.Find("ButtonRight").GetComponent<RectTransform>().localScale = Vector2.zero;
	}

    // 更改角色和问题面板显示
    public void rotateQuestion (float dir) {
    	// 最大旋转角
    	float limitDir = 200f;
    	float dirCurr = 0f;
    	// 旋转结果
    	if (dir > limitDir) {
    		// Clamped to ±200, so an input of 350 acts as 200 and -260 acts as -200.
    		dirCurr = limitDir;
    	}else if (dir < -limitDir) {
    		dirCurr = -limitDir;
    	}else {
    		dirCurr = dir;
    	}
    	// 角色面板移动显示
    	panel.transform.rotation = Quaternion.Euler(0, 0, -dirCurr/12);
    	// 200*|d|/200 is just |d|, so y runs from 550 at d = 0 down to 350 at d = ±200; d = 100
    	// gives 450.
    	answerPTrans.anchoredPosition = new Vector2(0, 550-200*Mathf.Abs(dirCurr)/200);
		answerPTrans.rotation = Quaternion.Euler(0, 0, 0);
    	if (dirCurr < 0) {
    		// The label on the tilted side grows to 50*|d|/200+20 in height: 20 at rest and 70 at
    		// ±200. The other side stays at 15. At d = 0 the else branch runs, so right is 20 and
    		// left is 15.
    		answerL.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 50*Mathf.Abs(dirCurr)/200+20);
    		answerR.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 15);
    	}else {
			answerL.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 15);
    		answerR.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 50*Mathf.Abs(dirCurr)/200+20);
    	}
    }

	// 重置手机摇动角度
	public void resetRotateQuestion (float dir) {
		// Steps toward zero without passing it: -35 becomes -15, and 7 becomes 0. A negative value
		// ends at zero or below, so the second branch never also runs in the same call. The result
		// is only kept in dirCurre, and the next call's argument overwrites it. An input of 0
		// changes nothing.
		dirCurre = dir;
		if(dirCurre < 0) {
			dirCurre = dirCurre + resetRotateSpeed > 0 ? 0 : dirCurre+ resetRotateSpeed;
			rotateQuestion(dirCurre);
		}

		if (dirCurre > 0) {
			dirCurre = dirCurre - resetRotateSpeed < 0 ? 0 : dirCurre - resetRotateSpeed;
			rotateQuestion(dirCurre);
		}
	}
}
