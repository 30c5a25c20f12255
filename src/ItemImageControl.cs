/*
 * Drives the panel that picks an item image for a room slot. enterAnim reads the slot number from
 * the clicked object's name, shows the gold coin count and calls InitItemImage. InitItemImage
 * marks items already placed and greys out items that BossModel does not report as collected.
 * ChangeItem and discharge send the slot to BossUIControl when its index is below
 * ItemPlaceInBossRoomCount and to EmployeeUIControl otherwise, then play the exit animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemImageControl : MonoBehaviour
{
    /// <summary>
    /// ItemUsedList is sized from this value when the object is created, and InitItemImage walks
    /// this many Item entries.
    /// </summary>
    public static int ItemBankCount = 33;
    public GameObject ItemSettingPre;

    private GameObject ItemSetting;

    private UIManager uiM;



    private BossModel BossM;
    private int SelectPlaceIndex;

    private int SelectItemIndex;

    /// <summary>
    /// InitItemImage only sets entries to true; it does not clear them between calls.
    /// </summary>
    private bool[] ItemUsedList = new bool[ItemBankCount];

    // Use this for initialization
    void Start()
    {
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void enterAnim(GameObject obj)
    {
        // The name minus its first four characters must parse as an int; int.Parse throws
        // otherwise. For example, Item12 gives 12.
        SelectPlaceIndex = int.Parse(obj.name.Remove(0, 4));
        GameObject.Find("Canvas/Gen/ItemImageSettingPanel/back/num").GetComponent<Text>().text = GameObject.Find("questionModel").GetComponent<BossModel>().GoldCoin.ToString();
        InitItemImage();
        GetComponent<Animation>().Play("UIEnterAnim");
    }


    public void InitItemImage()
    {
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        int[] ItemImageList = BossM.ItemImageList;

        // Negative entries mean an empty slot and are skipped; a value of ItemBankCount or more
        // would fall outside ItemUsedList.
        for (int i = 0; i < ItemImageList.Length; i++)
        {
            if (ItemImageList[i] >= 0)
            {
                ItemUsedList[ItemImageList[i]] = true;
                BossM.GetItem("ItemImage/ItemImage" + ItemImageList[i]);
            }
        }
        for (int i = 0; i < ItemBankCount; i++)
        {
            if (!BossM.isCol("ItemImage/ItemImage" + i.ToString()))
            {
                // Uncollected items get a faint black tint (alpha about 0.13) and a disabled
                // button; collected ones get white and an enabled button.
                transform.Find("back/mask/Panel/Item" + i.ToString() + "/ItemImage").GetComponent<Image>().color = new Color(0, 0, 0, 0.13333334f);
                transform.Find("back/mask/Panel/Item" + i.ToString()).GetComponent<Button>().interactable = false;
            }
            else
            {
                transform.Find("back/mask/Panel/Item" + i.ToString() + "/ItemImage").GetComponent<Image>().color = Color.white;
                transform.Find("back/mask/Panel/Item" + i.ToString()).GetComponent<Button>().interactable = true;
            }
            GameObject Used = transform.Find("back/mask/Panel/Item" + i.ToString() + "/Used").gameObject;
            if (ItemUsedList[i])
            {
                // The Used marker is 30×30 when the item is placed and collapsed to zero
                // otherwise.
                Used.GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
            }
            else
            {
                Used.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
            }
        }
    }

    public void ChangeItem(GameObject obj)
    {

        SelectItemIndex = int.Parse(obj.name.Remove(0, 4));

        // BossM is assigned in InitItemImage, so enterAnim or RefreshUI must have run before
        // ChangeItem or discharge.
        if (SelectPlaceIndex < BossM.ItemPlaceInBossRoomCount)
        {
            GameObject.Find("Canvas/Gen/BossUI").GetComponent<BossUIControl>().PlaceOneItem(SelectPlaceIndex, SelectItemIndex);
        }
        else
        {
            GameObject.Find("Canvas/Gen/EmployeeUI").GetComponent<EmployeeUIControl>().PlaceOneItem(SelectPlaceIndex, SelectItemIndex);
        }

        OutAnim();
    }

    public void discharge()
    {
        if (SelectPlaceIndex < BossM.ItemPlaceInBossRoomCount)
        {
            GameObject.Find("Canvas/Gen/BossUI").GetComponent<BossUIControl>().dischargeItem(SelectPlaceIndex);
        }
        else
        {
            GameObject.Find("Canvas/Gen/EmployeeUI").GetComponent<EmployeeUIControl>().dischargeItem(SelectPlaceIndex);
        }
        OutAnim();
    }

    public void OutAnim()
    {
        uiM.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }
    public void DestroyThis()
    {
        GameObject.Destroy(GameObject.Find("Canvas/Gen/ItemImageSettingPanel"));
    }


    public void ShowBoxUIItem()
    {
        uiM.ShowBoxUI(BoxUIcontrol.ItemType.Item);
    }

    /// <summary>
    /// Same refresh as enterAnim, without reading a new slot or playing the entry animation.
    /// </summary>
    public void RefreshUI()
    {
        GameObject.Find("Canvas/Gen/ItemImageSettingPanel/back/num").GetComponent<Text>().text = GameObject.Find("questionModel").GetComponent<BossModel>().GoldCoin.ToString();
        InitItemImage();
    }
}
