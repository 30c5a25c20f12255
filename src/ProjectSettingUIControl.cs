/*
 * Drives the project setup panel, where the player names the game and picks its type and scale.
 * enterAnim pushes the LvOne state and caches QuestionM through initName, which outAnim needs
 * later. outAnim writes the name, type and scale into QuestionModel and reports the start event.
 * Destorythis then resets the project data and switches the UI to the boss room under the Boss
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProjectSettingUIControl : MonoBehaviour {

    private QuestionModel QuestionM;
    // Use this for initialization
    void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		
	}

    public void enterAnim()
    {
        GameManage.instance.AddGameState(GameManage.GameState.LvOne);
        GetComponent<Animation>().Play("commonUIEnterAnim");
        initName();
        // A negative scale is clamped to 0, so GameScaleData[0] is used. There is no upper clamp,
        // so the value must stay within GameScaleData.
        int _gameScale = (int)QuestionModel.instance.gameScale;
        _gameScale = _gameScale > 0 ? _gameScale : 0;
        transform.Find("Gen/GameScale/Slider").GetComponent<Slider>().value = _gameScale;
        transform.Find("Gen/GameScale/Text").GetComponent<Text>().text = QuestionModel.instance.GameScaleData[_gameScale].Name;
    }

    public void initName()
    {
        QuestionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        if (!string.IsNullOrEmpty(QuestionM.gameName))
        {
            GameObject.Find("Canvas/Gen/ProjectSettingPanel/Gen/GameName/InputField").GetComponent<InputField>().text = QuestionM.gameName;
        }
    }

    public void OnSliderChange()
    {

        // The slider's value is floored, so 2.7 selects entry 2, matching the scale outAnim
        // stores.
        int _gameScale = Mathf.FloorToInt(transform.Find("Gen/GameScale/Slider").GetComponent<Slider>().value);
        transform.Find("Gen/GameScale/Text").GetComponent<Text>().text = QuestionModel.instance.GameScaleData[_gameScale].Name;
    
}

    public void outAnim()
    {
        GameObject.Find("uiManager").GetComponent<UIManager>().PlayOnButtonAudio();
        string _name = GameObject.Find("Canvas/Gen/ProjectSettingPanel/Gen/GameName/InputField").GetComponent<InputField>().text;
        QuestionM.SetGameName(_name);
        QuestionModel.GameType gameType = QuestionModel.GameType.common;
        ToggleGroup _gameTypeGroup = GameObject.Find("Canvas/Gen/ProjectSettingPanel/Gen/GameType/Panel").GetComponent<ToggleGroup>(); ;
        IEnumerable<Toggle> _activeToggles = _gameTypeGroup.ActiveToggles();

        // If no toggle is active, the type stays common. If more than one is on, the last one
        // wins. Each toggle's name must match a GameType member exactly, or Enum.Parse throws.
        foreach (Toggle toggle in _activeToggles)
        {
            if (toggle.isOn)
            {
                QuestionM.SetGameType(toggle.name);
                gameType = (QuestionModel.GameType)System.Enum.Parse(typeof(QuestionModel.GameType), toggle.name);
            }
        }

        // The scale is stored before the event is sent, so the event reports the value chosen
        // here.
        QuestionModel.instance.gameScale = (QuestionModel.GameScale)(Mathf.FloorToInt(transform.Find("Gen/GameScale/Slider").GetComponent<Slider>().value));
        YMEvent.instance.SetYMEventValue(YMEvent.YMEventID.Project_Start, gameType.ToString(), (int)QuestionModel.instance.gameScale);
        GetComponent<Animation>().Play("commonUIOutAnim");
    }

    public void Destorythis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.LvOne);
        UIManager.instance.PlayOnButtonAudio();
        // The project data is reset before the stage and the project-over flag are set, so these
        // two values survive the reset.
        GameObject.Find("gameManage").GetComponent<GameManage>().initProjectData();
        QuestionModel.gameStage = QuestionModel.Stage.Develop;
        GameManage.instance.isProjectOver = false;
        // A card that takes no week has already brought the boss room back, so it is built anew.
        GameManage.instance.RecoverCurrUI("");
        UIManager.instance.changeUIToBoss();
        GameManage.instance.AddGameState(GameManage.GameState.Boss);
        Destroy(this.gameObject);
    }

    public void ChangeSensiTxt()
    {
        // When the config flag is set, the typed name is replaced by BaseFunc's filtered version;
        // otherwise the text is left as typed.
        if (GameConfig.instance.NeedSensiTxt)
        {
            string _name = GameObject.Find("Canvas/Gen/ProjectSettingPanel/Gen/GameName/InputField").GetComponent<InputField>().text;
            GameObject.Find("Canvas/Gen/ProjectSettingPanel/Gen/GameName/InputField").GetComponent<InputField>().text = BaseFunc.instance.CheckSensiTxt(_name);
        }
    }

}
