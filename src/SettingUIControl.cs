using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置：音乐音效开关，重新开始项目，回到第一界面
/// </summary>
public class SettingUIControl : MonoBehaviour
{
    public void enterAnim()
    {
        GameManage.instance.AddGameState(GameManage.GameState.LvOne);
        transform.Find("back/Music").GetComponent<Toggle>().isOn = GameManage.instance.isPlayMusic;
        transform.Find("back/Sound").GetComponent<Toggle>().isOn = GameManage.instance.isPlaySound;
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
