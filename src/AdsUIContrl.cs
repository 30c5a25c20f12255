using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 老板室广告：视频准备好时可以看视频领金币
/// </summary>
public class AdsUIContrl : MonoBehaviour
{
    private string VideoId;

    /// <summary>
    /// Entering adds the LvOne state and DestroyThis removes it, so the two must stay paired.
    /// </summary>
    public void EnterAnim()
    {
        GameManage.instance.AddGameState(GameManage.GameState.LvOne);
        VideoId = AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.GrowGold);
        bool isReady = AdsManager.instance.isVideoReady(VideoId);
        transform.Find("back/Text").GetComponent<Text>().text = isReady ? "看一段视频，领取金币" : "视频还没有准备好，请稍后再来";
        // A zero scale hides the button, so OnShowVideo is reachable only when the video was ready
        // at entry.
        transform.Find("back/Button").GetComponent<RectTransform>().localScale = isReady ? Vector2.one : Vector2.zero;
        if (isReady)
        {
            YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, "BossAds");
        }
        else
        {
            // A load is requested, but the panel keeps the wait text and does not refresh when
            // loading finishes.
            AdsManager.instance.loadRewardVideo(VideoId, (string l_code) =>
            {
                Debug.Log("Do Load.callback " + l_code);
            });
        }
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void OnShowVideo()
    {
        YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Click, "BossAds");
        // The reward is given only inside the callback, while OutAnim runs straight away without
        // waiting for it.
        AdsManager.instance.showRewardVideo(VideoId, code =>
        {
            AdsManager.instance.setAdsShowTime(AdsManager.VideoSceneName.GrowGold);
            AdsManager.instance.GiveReward("Gold");
            UIManager.instance.ShowTempAnim("获得金币");
        });
        OutAnim();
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
