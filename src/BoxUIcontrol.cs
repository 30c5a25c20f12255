using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 收集箱：列出收集到的装饰，用金币开箱获得新装饰
/// </summary>
public class BoxUIcontrol : MonoBehaviour
{
    public enum ItemType
    {
        All,
        Item,
    }

    public GameObject ItemPre;
    public float BoxPrice = 10;
    private ItemType CurrItemType;

    public void enterAnim(ItemType m_ItemType)
    {
        GameManage.instance.AddGameState(GameManage.GameState.Box);
        CurrItemType = m_ItemType;
        ShowItems();
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void ShowItems()
    {
        transform.Find("back/num").GetComponent<Text>().text = BossModel.instance.GoldCoin.ToString();
        Transform panel = transform.Find("back/mask/Panel");
        // Destroy takes effect at frame end, so old entries still count in childCount while this
        // loop runs.
        for (int i = 0; i < panel.childCount; i++)
        {
            Destroy(panel.GetChild(i).gameObject);
        }
        foreach (string item in BossModel.instance.ColList)
        {
            // The Item filter keeps only ItemImage entries; All shows everything.
            if (CurrItemType == ItemType.Item && !item.StartsWith("ItemImage/"))
                continue;
            GameObject itemObj = Instantiate(ItemPre, Vector2.zero, Quaternion.identity);
            itemObj.transform.SetParent(panel, false);
            // The name is "Item" and the item number, as ItemImageControl.ChangeItem reads it.
            itemObj.name = "Item" + item.Replace("ItemImage/ItemImage", "");
            itemObj.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(item);
            // itemObj is declared inside the loop, so each button's listener gets its own object.
            itemObj.GetComponent<Button>().onClick.AddListener(() => OnChooseItem(itemObj));
        }
    }

    //从装饰摆放界面打开时，选中的装饰交给摆放界面
    public void OnChooseItem(GameObject obj)
    {
        GameObject itemSetting = GameObject.Find("Canvas/Gen/ItemImageSettingPanel");
        // When the placement panel is not open, choosing an item just closes the box.
        if (itemSetting)
        {
            itemSetting.GetComponent<ItemImageControl>().ChangeItem(obj);
        }
        OutAnim();
    }

    //开箱：花费金币随机获得一件未收集的装饰
    public void OpenBox()
    {
        UIManager.instance.PlayOnButtonAudio();
        if (BossModel.instance.GoldCoin < BoxPrice)
        {
            UIManager.instance.ShowTempAnim("金币不够了");
            return;
        }
        List<int> newItems = new List<int>();
        // Candidates are the item numbers below ItemBankCount that are not yet collected.
        for (int i = 0; i < ItemImageControl.ItemBankCount; i++)
        {
            if (!BossModel.instance.isCol("ItemImage/ItemImage" + i))
                newItems.Add(i);
        }
        // This check comes before coins are taken, so nothing is charged when everything is
        // collected.
        if (newItems.Count == 0)
        {
            UIManager.instance.ShowTempAnim("装饰已经全部收集了");
            return;
        }
        BossModel.instance.GoldCoin -= BoxPrice;
        // The integer upper bound is exclusive, so every candidate can be picked.
        int itemIndex = newItems[Random.Range(0, newItems.Count)];
        BossModel.instance.GetItem("ItemImage/ItemImage" + itemIndex);
        YMEvent.instance.SetYMEvent(YMEvent.YMEventID.OpenBox, itemIndex.ToString());
        UIManager.instance.ShowTempAnim("获得新装饰");
        ShowItems();
        GameObject itemSetting = GameObject.Find("Canvas/Gen/ItemImageSettingPanel");
        if (itemSetting)
        {
            itemSetting.GetComponent<ItemImageControl>().RefreshUI();
        }
        // Saving after the spend and the new item keeps both in the same save.
        SaveDataModel.SaveData();
    }

    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }

    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.Box);
        Destroy(gameObject);
    }
}
