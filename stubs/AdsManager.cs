// Stand-in for the ad video and analytics service (not the real service). Like a store that
// answers unpaid: no video is ever ready and none is shown, unless a test's own call to
// SetVideoReady says so. Rewards go through the game's own models. The platform activity object
// records the analytics calls so that they can be read back.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    public enum VideoSceneName
    {
        CompanyName,
        EmployDailog,
        GrowGold,
        ParkDailog,
    }

    //同一场景两次广告之间的冷却（秒）
    public float AdsDure = 300f;
    private Dictionary<VideoSceneName, float> AdsShowTime = new Dictionary<VideoSceneName, float>();
    private List<string> ReadyVideoList = new List<string>();
    private PlayerActivity Activity = new PlayerActivity();

    /// <summary>
    /// The analytics side: each call is kept as "method|arg|arg".
    /// </summary>
    public class PlayerActivity
    {
        public List<string> CallList = new List<string>();

        public void Call(string m_Method, params object[] m_Args)
        {
            CallList.Add(m_Method + "|" + string.Join("|", m_Args));
        }
    }

    void Awake()
    {
        instance = this;
    }

    public string getVideoCodeId(VideoSceneName m_Scene)
    {
        return "Video_" + m_Scene.ToString();
    }

    public bool isVideoReady(string m_CodeId)
    {
        return ReadyVideoList.Contains(m_CodeId);
    }

    /// <summary>
    /// Only for tests: the service never loads a video on its own.
    /// </summary>
    public void SetVideoReady(string m_CodeId)
    {
        ReadyVideoList.Add(m_CodeId);
    }

    public void loadRewardVideo(string m_CodeId, UnityAction<string> m_Callback)
    {
        Debug.Log("Ads stand-in: no video to load for " + m_CodeId);
    }

    public void showRewardVideo(string m_CodeId, UnityAction<string> m_Callback)
    {
        if (ReadyVideoList.Remove(m_CodeId))
        {
            m_Callback(m_CodeId);
        }
    }

    public void setAdsShowTime(VideoSceneName m_Scene)
    {
        AdsShowTime[m_Scene] = Time.time;
    }

    public bool isTimeOverforAdsDure(VideoSceneName m_Scene)
    {
        return !AdsShowTime.ContainsKey(m_Scene) || Time.time - AdsShowTime[m_Scene] >= AdsDure;
    }

    public Sprite getVideoRewardImage(string m_Name)
    {
        return Resources.Load<Sprite>("NewUI/Button");
    }

    public Sprite getEDialogRewardImage(string m_Name)
    {
        return Resources.Load<Sprite>("NewUI/Button");
    }

    public void GiveReward(string m_Name)
    {
        switch (m_Name)
        {
            case "Gold":
                BossModel.instance.GoldCoin += 10;
                break;
            case "Player":
                QuestionModel.instance.changeOneData("self", 20000, (int)QuestionModel.projectData.DAU, false);
                break;
            case "Bug":
                QuestionModel.instance.changeOneData("self", -10, (int)QuestionModel.projectData.Bug, false);
                break;
            case "Rank":
                QuestionModel.instance.changeOneData("self", 200, (int)QuestionModel.projectData.ranking, false);
                break;
            case "Income":
                QuestionModel.instance.changeOneData("self", 500000, (int)QuestionModel.projectData.Income, false);
                break;
            case "Morale":
                QuestionModel.instance.changeOneData("self", 10, (int)QuestionModel.projectData.Morale, false);
                break;
        }
    }

    public PlayerActivity GetPlayerActivityInstance()
    {
        return Activity;
    }
}
