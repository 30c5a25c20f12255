/*
 * Works as the same part editor as RoleImageControl, but stands alone: it keeps its own ImagesMax
 * table and plays no audio. Inc and Dec update one index and its Text. ShowImage then rereads
 * every index and offset from the Canvas texts through GetValue before loading sprites, so those
 * texts decide what is drawn. Start resets all entries and calls RandomImage, which writes random
 * indices with ShowUI and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleImageToolControl : MonoBehaviour
{
    public struct ImageGroup
    {
        public int Index;//预设帽子索引
        public float OffsetX;//X坐标偏移量
        public float OffsetY;//Y坐标偏移量
    }

    public enum RoleImage     //自下而上
    {
        Hat,        //帽子索引
        Hair,       //头发
        Glasses,    //眼镜
        Mustache,   //胡子
        Earings,    //耳环
        Necklace,   //项链
        Clothes,    //衣服
    }

    private UIManager uim;

    public ImageGroup[] Images = new ImageGroup[7];
    /// <summary>
    /// Highest index per part, in RoleImage order. Inc and Dec wrap between 0 and these values, and
    /// RandomImage can return each of them.
    /// </summary>
    public int[] ImagesMax = new int[7] { 43, 39, 12, 11, 6, 11, 50 };

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < Images.Length; ++i)
        {
            Images[i] = new ImageGroup { Index = 0, OffsetX = 0f, OffsetY = 0f };
        }

        RandomImage();

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Inc(GameObject obj)
    {
        // Throws unless obj.name is exactly a RoleImage member name.
        RoleImage  currImage = (RoleImage)System.Enum.Parse(typeof(RoleImage), obj.name);

        Images[(int)currImage].Index = (Images[(int)currImage].Index + 1 > ImagesMax[(int)currImage]) ? 0 : (Images[(int)currImage].Index + 1);

        obj.transform.Find("Index").GetComponent<Text>().text = Images[(int)currImage].Index.ToString();
        ShowImage();
    }

    public void Dec(GameObject obj)
    {
        RoleImage currImage = (RoleImage)System.Enum.Parse(typeof(RoleImage), obj.name);

        // Going below 0 wraps to the part's maximum: Glasses at 0 goes to 12.
        Images[(int)currImage].Index = (Images[(int)currImage].Index - 1 >= 0) ? (Images[(int)currImage].Index - 1) : ImagesMax[(int)currImage];

        obj.transform.Find("Index").GetComponent<Text>().text = Images[(int)currImage].Index.ToString();
        ShowImage();
    }

    public void ShowImage()
    {
        GetValue();

        for (int i = 0; i < Images.Length; ++i)
        {
            string currImageStr = ((RoleImage)i).ToString();

            Transform objimg = GameObject.Find(string.Format("Canvas/BackGround/WorkCard/HeadPanel/RoleImage/{0}", currImageStr)).transform;
            // Index 0 uses the Empty sprite; any other index loads RoleImage/<part> (<index>).
            if (Images[i].Index > 0)
            {
                objimg.GetComponent<Image>().sprite = Resources.Load("RoleImage/" + currImageStr + " (" + Images[i].Index.ToString() + ")", typeof(Sprite)) as Sprite;
            }
            else
            {
                objimg.GetComponent<Image>().sprite = Resources.Load("RoleImage/Empty", typeof(Sprite)) as Sprite;
            }
            objimg.localPosition = new Vector3(Images[i].OffsetX, Images[i].OffsetY, 0f);
        }
    }

    public void GetValue()
    {
        for (int i = 0; i < Images.Length; ++i)
        {
            string currImageStr = ((RoleImage)i).ToString();
            // A non-numeric index makes int.Parse throw, whereas a failed float.TryParse leaves
            // the offset at 0.
            Images[i].Index = int.Parse(GameObject.Find(string.Format("Canvas/{0}/Index", currImageStr)).GetComponent<Text>().text);
            float.TryParse(GameObject.Find(string.Format("Canvas/{0}/Offset/OffsetX/Text", currImageStr)).GetComponent<Text>().text, out Images[i].OffsetX);
            float.TryParse(GameObject.Find(string.Format("Canvas/{0}/Offset/OffsetY/Text", currImageStr)).GetComponent<Text>().text, out Images[i].OffsetY);
        }
    }

    public void RandomImage()
    {
        for (int i = 0; i < Images.Length; i++)
        {
            // The upper bound is exclusive, hence the + 1 to reach the maximum index.
            Images[i].Index = Random.Range(0, ImagesMax[i] + 1);
        }
        ShowUI();
        ShowImage();
    }


    public void ShowUI()
    {
        for (int i = 0; i < Images.Length; ++i)
        {
            string currImageStr = ((RoleImage)i).ToString();

            GameObject.Find(string.Format("Canvas/{0}/Index", currImageStr)).GetComponent<Text>().text = Images[i].Index.ToString();
        }
    }
}
