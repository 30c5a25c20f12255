/*
 * Checks the ad offers in both states. With no video ready, the new-game reward, the boss-room ads
 * panel, employee dialogue events and the grow screen's coin reward are absent or refused. Once
 * AdsManager.SetVideoReady marks a video id ready, the same paths grant coins, record analytics
 * calls and unlock a special event. Each test gets a freshly built scene from the Play
 * constructor, so no ad state carries from one test to the next.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>
/// Every ad offer answers "not ready" through the stand-in; a test's own call makes a
/// video ready to reach the reward branches.
/// </summary>
public class AdsTests : Play
{
    [Fact]
    public void EveryAdOfferSaysNotReady()
    {
        ToOrigin();
        Press("OriginPanel/back/NewGame");
        Assert.DoesNotContain("CompanyNameSettingPanel/back/txt2/Reward", Screen());
        // The assertion expects GameScene.Press to throw ArgumentException for a path that is not
        // on screen, so the reward button is missing, not merely inert.
        Assert.Throws<ArgumentException>(() => GameScene.Press("CompanyNameSettingPanel/back/txt2/Reward"));
        Press("beginUI/back/Close");
        Press("CompanyNameSettingPanel/back/OK");
        CloseHelp();
        Press("BossUI/Ads");
        Assert.Equal("视频还没有准备好，请稍后再来", Text("AdsUIPanel/back/Text"));
        // The bracketed entry for the watch button is absent from the screen dump; the panel shows
        // only the not-ready text.
        Assert.DoesNotContain("[AdsUIPanel/back/Button]", Screen());
        Press("AdsUIPanel/back/Close");

        PersonModel.PersonSt designer = PersonModel.instance.GetPersonByName("肖华");
        // With no employee video ready, neither the designer nor a random person gets a dialogue
        // special event.
        Assert.Empty(SpecialEventModel.instance.LookupSpecialEvent(SpecialEventModel.e_EventTypeE.Dialogue, designer));
        Assert.Empty(SpecialEventModel.instance.LookupSpecialEvent(SpecialEventModel.e_EventTypeE.Dialogue, PersonModel.instance.GetRandPerson()));

        UIManager.instance.ShowGrowUI();
        // One second of frames lets the grow screen open before its buttons are looked up.
        GameScene.Run(1f);
        Assert.DoesNotContain("GrowUIPanel/Gen/GoldCoin/Reward", Screen());
        Assert.Throws<ArgumentException>(() => GameScene.Press("GrowUIPanel/Gen/GoldCoin/Reward"));
    }

    [Fact]
    public void AReadyVideoOffersItsRewardAndRecordsTheAnalytics()
    {
        NewCompany("测试公司");
        AdsManager ads = AdsManager.instance;
        // Only the GrowGold video is made ready, and the boss-room ads button grants from it.
        ads.SetVideoReady(ads.getVideoCodeId(AdsManager.VideoSceneName.GrowGold));
        Press("BossUI/Ads");
        Press("AdsUIPanel/back/Button");
        // A new company has no coins yet, so 10 is exactly one grant.
        Assert.Equal(10, BossModel.instance.GoldCoin);
        Assert.Equal("获得金币", Text("TempAnim/Text"));
        // Right after the grant, the duration check for GrowGold reports false.
        Assert.False(ads.isTimeOverforAdsDure(AdsManager.VideoSceneName.GrowGold));
        // Analytics calls are recorded as pipe-joined strings: method, event name, label.
        Assert.Contains("SetYMEvent|AD_Show|BossAds", ads.GetPlayerActivityInstance().CallList);
        Assert.Contains("SetYMEvent|AD_Click|BossAds", ads.GetPlayerActivityInstance().CallList);

        // The grow screen's reward button grants once for each video.
        ads.SetVideoReady(ads.getVideoCodeId(AdsManager.VideoSceneName.GrowGold));
        UIManager.instance.ShowGrowUI();
        GameScene.Run(1f);
        // Pressing twice leaves 20 coins: 10 from the boss-room grant plus 10 here, so the second
        // press pays nothing.
        Press("GrowUIPanel/Gen/GoldCoin/Reward");
        Press("GrowUIPanel/Gen/GoldCoin/Reward");
        Assert.Equal(20, BossModel.instance.GoldCoin);

        // A ready employee video offers the designer's special event.
        ads.SetVideoReady(ads.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog));
        PersonModel.PersonSt designer = PersonModel.instance.GetPersonByName("肖华");
        // Only 50002 is offered, so the designer's other dialogue events still wait on their own
        // conditions.
        Assert.Equal(new[] { 50002 }, SpecialEventModel.instance.LookupSpecialEvent(SpecialEventModel.e_EventTypeE.Dialogue, designer).Select(a => a.Index));
    }
}
