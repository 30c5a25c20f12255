/*
 * Shows a short popup for an earned special. enterAnim writes its text and its reward with no
 * decimals, plays the enter animation and schedules OutAnim three seconds later. DestroyThis
 * removes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordGetUIControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void enterAnim (BossModel.SpecialSt m_Special) {
		transform.Find("mask/Gen/Text").GetComponent<Text>().text = m_Special.text;
		transform.Find("mask/Gen/num").GetComponent<Text>().text = " +" + m_Special.reward.ToString("f0");
		GetComponent<Animation>().Play("RecordGetEnterAnim");
		Invoke("OutAnim",3f);
	}

	public void OutAnim () {
		GetComponent<Animation>().Play("RecordGetOutAnim");
	}

	public void DestroyThis () {
		Destroy(gameObject);
	}
}
