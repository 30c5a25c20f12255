/*
 * Runs the settings panel. enterAnim syncs the toggles with GameManage and shows or hides the
 * restart and title buttons, and the toggle handlers pass changes to SoundContrl. Leaving plays
 * UIOutAnim before DestroyThis removes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置：音乐音效开关，重新开始项目，回到第一界面
/// </summary>
public class SettingUIControl : MonoBehaviour
{
    public void enterAnim()
    {
        // Pushes the LvOne state; DestroyThis pops it, so each panel shown must end in
        // DestroyThis.
        GameManage.instance.AddGameState(GameManage.GameState.LvOne);
        transform.Find("back/Music").GetComponent<Toggle>().isOn = GameManage.instance.isPlayMusic;
        transform.Find("back/Sound").GetComponent<Toggle>().isOn = GameManage.instance.isPlaySound;
        //重新开始项目和回到标题只在游戏进行中提供，重新开始项目还要有项目在做
        GameManage.GameState mainState = GameManage.instance.GetCurrMainGameState();
        bool isPlaying = mainState == GameManage.GameState.Boss || mainState == GameManage.GameState.Park || mainState == GameManage.GameState.Employee || mainState == GameManage.GameState.Question;
        // Scale zero hides a button while it stays in the hierarchy.
        transform.Find("back/Restart").GetComponent<RectTransform>().localScale = isPlaying && QuestionModel.gameStage != QuestionModel.Stage.Idle ? Vector2.one : Vector2.zero;
        transform.Find("back/Origin").GetComponent<RectTransform>().localScale = isPlaying ? Vector2.one : Vector2.zero;
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void OnMusicChange()
    {
        SoundContrl.instance.SetMusic(transform.Find("back/Music").GetComponent<Toggle>().isOn);
    }

    public void OnSoundChange()
    {
        SoundContrl.instance.SetSound(transform.Find("back/Sound").GetComponent<Toggle>().isOn);
    }

    public void OnRestart()
    {
        OutAnim();
        // The out animation starts first, and the restart runs in the same call without waiting
        // for it.
        GameManage.instance.restartGame();
    }

    public void OnBackToOrigin()
    {
        OutAnim();
        GameManage.instance.ChangeToOriginState();
    }

    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }

    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.LvOne);
        Destroy(gameObject);
    }
}
