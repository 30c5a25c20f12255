/*
 * Covers collectibles: a question card that wins a special and its coins, and the record screen
 * listing won specials and role names. It also covers placing, moving and taking down items in
 * boss-room and employee-room slots through ItemImageSettingPanel, and opening a coin-priced box
 * that adds an item to ColList. BossModel.ItemImageList is indexed by slot number and holds the
 * placed item number, or -1 for an empty slot. Count tallies how often a marker appears in the
 * screen dump.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Records and specials, the item box and placing items in the rooms.
/// </summary>
public class CollectionTests : Play
{
    [Fact]
    public void SpecialIsWonOnceWithItsCoinsAndShowsInTheRecords()
    {
        NewCompany("测试公司");
        // Putting question 33 at the head of the pending list makes the next marker open it, so
        // AnswerCard answers that card.
        QuestionModel.instance.PendingQuestionsList.Insert(0, QuestionModel.instance.GetQuestionByIndex(33));
        AnswerCard(true);
        Assert.True(BossModel.instance.isHaveCat);
        Assert.Equal("公司来了一只猫", Text("RecordGetPanel/mask/Gen/Text"));
        Assert.Equal(" +10", Text("RecordGetPanel/mask/Gen/num"));
        Assert.Equal(10, BossModel.instance.GoldCoin);
        // A further AddSpecial(66) pays nothing: the coins stay at 10.
        BossModel.instance.AddSpecial(66);
        Assert.Equal(10, BossModel.instance.GoldCoin);
        // After four seconds the popup has closed by itself.
        GameScene.Run(4f);
        Assert.False(Open("RecordGetPanel"));

        // ShowRecordUI is called by name on the uiManager object rather than through a button.
        GameScene.Call("uiManager", "ShowRecordUI");
        GameScene.Run(1f);
        string screen = Screen();
        Assert.Contains("  RecordPanel/back/Panel/mask/Panel/SpecialTitle/Special#4/Text: 公司来了一只猫", screen);
        Assert.Contains("  RecordPanel/back/Panel/mask/Panel/SpecialTitle/Special#4/Get: 已获得", screen);
        // Count splits the dump on the marker, so one occurrence gives two pieces and a count of
        // 1: only one special reads as won.
        Assert.Equal(1, Count(screen, "/Get: 已获得"));
        // The record bar shows owned roles over eight, for example "1/8" when RoleNameList holds
        // one name.
        Assert.Equal(BossModel.instance.RoleNameList.Count + "/8", Text("RecordPanel/back/Panel/mask/Panel/RecordTitle/RecordBar1/num"));
        Assert.Contains("苏新月", BossModel.instance.RoleNameList);
        Press("RecordPanel/back/Close");
        Assert.False(Open("RecordPanel"));
    }

    [Fact]
    public void ItemsArePlacedMovedAndTakenDownInTheRooms()
    {
        NewCompany("测试公司");
        Press("BossUI/Item/item2");
        Assert.Equal("0", Text("ItemImageSettingPanel/back/num"));
        // In a new company item 1 is owned and item 5 is not, so only the first button is enabled.
        Assert.True(GameScene.Find("ItemImageSettingPanel/back/mask/Panel/Item1").GetComponent<Button>().interactable);
        Assert.False(GameScene.Find("ItemImageSettingPanel/back/mask/Panel/Item5").GetComponent<Button>().interactable);
        Press("ItemImageSettingPanel/back/mask/Panel/Item1");
        // Slot 2 is the boss room's item2; the list stores item number 1 there.
        Assert.Equal(1, BossModel.instance.ItemImageList[2]);
        Assert.Equal("ItemImage1", GameScene.Find("BossUI/Item/item2").GetComponent<Image>().sprite.name);

        // The same item moved to the employee room leaves its place in the boss room.
        Press("ScenceButton/Button2");
        Press("EmployeeUI/Mask/EmployeeUIPanel/Bookshelf/Item/item8");
        Press("ItemImageSettingPanel/back/mask/Panel/Item1");
        // Placing an already placed item in another slot clears its old slot to -1.
        Assert.Equal(-1, BossModel.instance.ItemImageList[2]);
        Assert.Equal(1, BossModel.instance.ItemImageList[8]);
        Assert.Equal("ItemImage1", GameScene.Find("EmployeeUI/Mask/EmployeeUIPanel/Bookshelf/Item/item8").GetComponent<Image>().sprite.name);
        Press("EmployeeUI/Mask/EmployeeUIPanel/Bookshelf/Item/item8");
        // Discharge empties the slot, and the image falls back to the sprite named Empty.
        Press("ItemImageSettingPanel/back/Discharge");
        Assert.Equal(-1, BossModel.instance.ItemImageList[8]);
        Assert.Equal("Empty", GameScene.Find("EmployeeUI/Mask/EmployeeUIPanel/Bookshelf/Item/item8").GetComponent<Image>().sprite.name);

        // The shelf's last slot is a place like the others.
        Press("EmployeeUI/Mask/EmployeeUIPanel/Bookshelf/Item/item36");
        // Item 1 was taken down from slot 8, so it can go into slot 36.
        Press("ItemImageSettingPanel/back/mask/Panel/Item1");
        Assert.Equal(1, BossModel.instance.ItemImageList[36]);
        Assert.Equal("ItemImage1", GameScene.Find("EmployeeUI/Mask/EmployeeUIPanel/Bookshelf/Item/item36").GetComponent<Image>().sprite.name);
        // Choosing an item closes the setting panel.
        Assert.False(Open("ItemImageSettingPanel"));
    }

    [Fact]
    public void BoxOpensANewItemForCoinsAndRefusesWithoutThem()
    {
        NewCompany("测试公司");
        Press("BossUI/Item/item0");
        Press("ItemImageSettingPanel/back/Box");
        // With no coins the box refuses with a popup, and ColList keeps its two starting items.
        Press("BoxPanel/back/OpenBox");
        Assert.Equal("金币不够了", Text("TempAnim/Text"));
        Assert.Equal(2, BossModel.instance.ColList.Count);

        // 15 coins cover one box: 10 are taken, and the 5 left also show on the box panel.
        BossModel.instance.GoldCoin = 15;
        Press("BoxPanel/back/OpenBox");
        Assert.Equal(3, BossModel.instance.ColList.Count);
        Assert.Equal(5, BossModel.instance.GoldCoin);
        Assert.Equal("5", Text("BoxPanel/back/num"));
        string item = BossModel.instance.ColList[2];
        // ColList holds sprite paths; stripping the prefix leaves the item number used in button
        // names and in the analytics label.
        string number = item.Replace("ItemImage/ItemImage", "");
        Assert.True(GameScene.Find("ItemImageSettingPanel/back/mask/Panel/Item" + number).GetComponent<Button>().interactable);
        Assert.Contains("SetYMEvent|OpenBox|" + number, AdsManager.instance.GetPlayerActivityInstance().CallList);

        // Choosing the new item in the box places it where the item screen was opened.
        Press("BoxPanel/back/mask/Panel/Item" + number);
        // Slot 0 is the one whose item screen led to the box, opened from BossUI item0.
        Assert.Equal(int.Parse(number), BossModel.instance.ItemImageList[0]);
        Assert.False(Open("BoxPanel"));
    }

    static int Count(string m_Text, string m_Part)
    {
        // Splitting on a string yields one more piece than there are occurrences, so no occurrence
        // gives 0.
        return m_Text.Split(m_Part).Length - 1;
    }
}
