using System.Linq;
using Xunit;

/// <summary>
/// Random company events and news, rankings, and world and special events.
/// </summary>
public class EventTests : Play
{
    [Fact]
    public void ReportTimeMovesRivalAssetsAndEventsMakeNews()
    {
        NewProject();
        GameManage gameM = GameManage.instance;
        // Rivals level with each other: one that drops falls past the next ones in the list.
        for (int i = 0; i < gameM.CompanyAssestsList.Count; i++)
        {
            GameManage.CompanyAssests company = gameM.CompanyAssestsList[i];
            company.Assests = company.CompanyName == "测试公司" ? company.Assests : 1e7f;
            gameM.CompanyAssestsList[i] = company;
        }
        var before = gameM.CompanyAssestsList.ToDictionary(a => a.CompanyName, a => a.Assests);
        gameM.weekForReport = gameM.reportUnit;
        gameM.weekAdd(1);
        Assert.True(Open("newReportPanel"));
        Assert.Equal(before["测试公司"], gameM.CompanyAssestsList.Find(a => a.CompanyName == "测试公司").Assests);
        // Each rival moves once: by a drift of -1.2% to +1.5%, or by an event that makes news.
        foreach (GameManage.CompanyAssests rival in gameM.CompanyAssestsList.Where(a => a.CompanyName != "测试公司"))
        {
            float move = rival.Assests / before[rival.CompanyName] - 1;
            Assert.True(move != 0 && (move >= -0.0121f && move <= 0.0151f || gameM.NewsTextList.Exists(a => a.StartsWith(rival.CompanyName))), rival.CompanyName + " " + move);
        }
        for (int i = 1; i < gameM.CompanyAssestsList.Count; i++)
        {
            Assert.True(gameM.CompanyAssestsList[i - 1].Assests >= gameM.CompanyAssestsList[i].Assests);
        }

        for (int i = 0; i < 100 && gameM.NewsTextList.Count == 0; i++)
        {
            gameM.RandChangeCompanyAss();
        }
        string news = gameM.GetRandEventNews();
        Assert.DoesNotContain("CompanyName", news);
        Assert.Contains(gameM.CompanyAssestsList, a => news.StartsWith(a.CompanyName));
    }

    [Fact]
    public void HistoryCompanyTakesItsRecordedPlace()
    {
        NewCompany("测试公司");
        GameManage.instance.AddHisCompanyAss("老东家", 5, true);
        Assert.Equal(4, GameManage.instance.CompanyAssestsList.FindIndex(a => a.CompanyName == "老东家"));
        Assert.Equal(4, GameManage.instance.CountCompanyRank("老东家", GameManage.instance.CompanyAssestsList[4].Assests));

        // A later new game puts the companies of earlier runs back at their ranks.
        BossModel.instance.AddHistory("上一家", 3);
        GameManage.instance.RefCompanyList();
        Assert.Equal(2, GameManage.instance.CompanyAssestsList.FindIndex(a => a.CompanyName == "上一家"));
    }

    [Fact]
    public void WorldEventsFollowThePersonAndTheirLimits()
    {
        NewCompany("测试公司");
        PersonModel.PersonSt su = PersonModel.instance.GetPersonByIndex(1);
        int[] events = WorldEventsModel.instance.LookUpWorldEvents(su).Select(a => a.index).OrderBy(a => a).ToArray();
        // 10113 needs favor 60 and a year of world time; 10102 hires once; 10001 is her milk tea.
        Assert.Equal(new[] { 10001, 10101, 10102 }, events);
        su.Data[2] = 70;
        GameManage.instance.yearCurr += 1;
        Assert.Contains(10113, WorldEventsModel.instance.LookUpWorldEvents(su).Select(a => a.index));
        QuestionModel.instance.AddEventToGameTigger(10102, 1);
        Assert.DoesNotContain(10102, WorldEventsModel.instance.LookUpWorldEvents(su).Select(a => a.index));

        // Nothing fits a passer-by here, so the fallback "nothing happens" event comes.
        Assert.Equal(-1, WorldEventsModel.instance.GetWorldEvent(PersonModel.instance.GetRandPerson()).index);
    }
}
