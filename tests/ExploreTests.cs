using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ExploreTests : Play
{
    ITestOutputHelper Out;
    public ExploreTests(ITestOutputHelper o) { Out = o; }
    [Fact]
    public void PlaysTwoProjects()
    {
        NewCompany("测试公司");
        try { PlayUntil(() => GameManage.instance.yearCurr >= 2022, 3000); }
        finally { System.IO.File.WriteAllLines("/tmp/trace.txt", Trace); }
    }
}
