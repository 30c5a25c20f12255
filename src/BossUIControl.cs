using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 老板室：老板形象、摆放的装饰、猫和公司名称
/// </summary>
public class BossUIControl : MonoBehaviour
{
    public void showUI()
    {
        BossModel BossM = BossModel.instance;
        transform.Find("Boss/role").GetComponent<RoleUIControl>().ShowImage(BossM.GetBossImage());
        // A missing or wrong-sized list is rebuilt empty before it is indexed.
        if (!BossM.CheckItemList())
            BossM.InitItemImageList();
        // Only the boss-room slots are drawn here.
        for (int i = 0; i < BossM.ItemPlaceInBossRoomCount; i++)
        {
            ShowOneItemImage(i, BossM.ItemImageList[i]);
        }
        transform.Find("Cat").GetComponent<RectTransform>().localScale = BossM.isHaveCat ? Vector2.one : Vector2.zero;
        transform.Find("Info/CompanyName").GetComponent<Text>().text = QuestionModel.instance.companyName;
        GetComponent<Animation>().Play("bossEnterAnim");
    }

    //装饰品摆放：一件装饰只放在一个位置
    public void PlaceOneItem(int Placeindex, int ItemIndex)
    {
        // Any slot already holding this item is emptied first, so moving an item leaves its old
        // slot empty.
        for (int i = 0; i < BossModel.ItemPlaceCount; i++)
        {
            if (BossModel.instance.ItemImageList[i] == ItemIndex)
            {
                dischargeItem(i);
            }
        }
        BossModel.instance.ItemImageList[Placeindex] = ItemIndex;
        ShowOneItemImage(Placeindex, ItemIndex);
    }

    public void dischargeItem(int PlaceIndex)
    {
        BossModel.instance.ItemImageList[PlaceIndex] = -1;
        // Slots past the boss room have no image in this panel, so only their data is cleared.
        if (PlaceIndex < BossModel.instance.ItemPlaceInBossRoomCount)
            ShowOneItemImage(PlaceIndex, -1);
    }

    public void ShowOneItemImage(int Placeindex, int ItemIndex)
    {
        Sprite sprite;
        if (ItemIndex >= 0)
            sprite = Resources.Load<Sprite>("ItemImage/ItemImage" + ItemIndex.ToString());
        else
            sprite = Resources.Load<Sprite>("ItemImage/Empty");
        // Slot children are named item0, item1 and so on.
        transform.Find("Item/item" + Placeindex).GetComponent<Image>().sprite = sprite;
    }

    //bossOutAnim结束时调用
    public void DestroyThis()
    {
        Destroy(gameObject);
    }
}
