/*
 * Edits a role's look as seven layered part images through on-screen controls. The Text fields
 * under Canvas/<part> hold the working values. Inc and Dec change one index and write it back,
 * then ShowImage calls GetValue to reread every index and offset from those texts before it loads
 * each part's sprite and offset. RandomImage picks all the indices, writes them out with ShowUI
 * and redraws. Start must find uim before calling RandomImage, because RandomImage plays button
 * audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleImageControl : MonoBehaviour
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

    /// <summary>
    /// One entry per RoleImage member, in enum order. The loops cast each array index to RoleImage
    /// to build the object names and resource paths.
    /// </summary>
    public ImageGroup[] Images = new ImageGroup[RoleModel.ImageNum];


    // Use this for initialization
    void Start()
    {
        uim = GameObject.Find("uiManager").GetComponent<UIManager>();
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
        uim.PlayOnButtonAudio();

        // obj.name must be exactly a RoleImage member name, or Enum.Parse throws.
        RoleImage  currImage = (RoleImage)System.Enum.Parse(typeof(RoleImage), obj.name);

        // Wraps around: with Hat's limit of 43, index 43 goes to 0, and in Dec, 0 goes to 43.
        Images[(int)currImage].Index = (Images[(int)currImage].Index + 1 > RoleModel.ImagesMax[(int)currImage]) ? 0 : (Images[(int)currImage].Index + 1);

        obj.transform.Find("Index").GetComponent<Text>().text = Images[(int)currImage].Index.ToString();
        ShowImage();
    }

    public void Dec(GameObject obj)
    {
        uim.PlayOnButtonAudio();

        RoleImage currImage = (RoleImage)System.Enum.Parse(typeof(RoleImage), obj.name);

        Images[(int)currImage].Index = (Images[(int)currImage].Index - 1 >= 0) ? (Images[(int)currImage].Index - 1) : RoleModel.ImagesMax[(int)currImage];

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
            // Index 0 shows the Empty sprite; index 5 on Hat loads RoleImage/Hat (5).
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
            string findStr;

            findStr = string.Format("Canvas/{0}/Index", currImageStr);
            // int.Parse throws on non-numeric text, while a failed float.TryParse sets the offset
            // to 0.
            Images[i].Index = int.Parse(GameObject.Find(findStr).GetComponent<Text>().text);

            findStr = string.Format("Canvas/{0}/Offset/OffsetX/Text", currImageStr);
            float.TryParse(GameObject.Find(findStr).GetComponent<Text>().text, out Images[i].OffsetX);

            findStr = string.Format("Canvas/{0}/Offset/OffsetY/Text", currImageStr);
            float.TryParse(GameObject.Find(findStr).GetComponent<Text>().text, out Images[i].OffsetY);
        }
    }

    public void RandomImage()
    {
        uim.PlayOnButtonAudio();

        for (int i = 0; i < Images.Length; i++)
        {
            // Random.Range with ints excludes the upper bound, hence the + 1 to reach the table
            // maximum.
            Images[i].Index = Random.Range(0, RoleModel.ImagesMax[i] + 1);
        }
        ShowUI();
        ShowImage();
    }


    public void ShowUI()
    {
        for (int i = 0; i < Images.Length; ++i)
        {
            string currImageStr = ((RoleImage)i).ToString();
            string findStr = string.Format("Canvas/{0}/Index", currImageStr);

            GameObject.Find(findStr).GetComponent<Text>().text = Images[i].Index.ToString();
        }
    }
}
