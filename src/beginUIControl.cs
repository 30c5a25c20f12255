/// <summary>
/// 第一局的游戏介绍
/// </summary>
public class beginUIControl : baseUIcontrol
{
    public void initUI()
    {
        // Uses the beignUI record, so the intro is marked as shown when it opens.
        initUI(UIManager.HelpRecordEnum.beignUI);
    }
}
