/*
 * Plays sound effects and background music; the on/off flags live on GameManage, so SaveDataModel
 * saves them with the rest of the game state.
 */
using UnityEngine;

/// <summary>
/// 音乐音效：开关保存在GameManage.isPlayMusic / isPlaySound
/// </summary>
public class SoundContrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the most recently awakened instance wins.
    /// </summary>
    public static SoundContrl instance;

    public enum SoundEnum
    {
        QuestionOut,
        QuestionEnter,
        DataUp,
        Button,
        UIEnter,
        UIOut,
    }

    public AudioClip[] SoundList;       //按SoundEnum顺序
    public AudioSource SoundSource;
    public AudioSource MusicSource;

    void Awake()
    {
        instance = this;
    }

    public void PlaySound(SoundEnum m_Sound)
    {
        if (GameManage.instance.isPlaySound)
        {
            // The enum value is used as the array index, e.g. Button plays SoundList[3].
            SoundSource.PlayOneShot(SoundList[(int)m_Sound]);
        }
    }

    public bool GetSoundState()
    {
        return GameManage.instance.isPlaySound;
    }

    public void SetSound(bool m_State)
    {
        // Only the flag changes; a clip that is already playing finishes.
        GameManage.instance.isPlaySound = m_State;
    }

    public void SetMusic(bool m_State)
    {
        GameManage.instance.isPlayMusic = m_State;
        if (m_State)
        {
            MusicSource.Play();
        }
        else
        {
            MusicSource.Stop();
        }
    }
}
