/*
 * Holds per-part limits and a bank of predefined role appearances, reached through the static
 * instance that Awake sets. InitModel loads the bank from the Config/RoleImagesBank text resource.
 * GetNature then returns the bank entry with a given number, a random entry for -1, or a freshly
 * randomised look when the number is not found. Each appearance has seven part entries in
 * RoleImage order, each made of an image index and an offset.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleModel : MonoBehaviour
{
    public static RoleModel instance;

    public static int ImageNum = 7;//总图片类型数量
    /// <summary>
    /// Highest image index per part. Random picks use ImagesMax[i] + 1 as the exclusive bound so
    /// the maximum itself can be chosen.
    /// </summary>
    public static int[] ImagesMax = new int[] { 43, 40, 12, 11, 6, 11, 51 };//每种类型的最大数

    [System.Serializable]//把ImageGroup类显示在Inspector视图面板上
    public struct ImageGroup
    {
        public int index;//自定义的形象编号
        public ImageNature[] Images;//该序号对应的形象数组
    }

    [System.Serializable]
    public struct ImageNature
    {
        public int Index;//预设形象索引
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

    public List<ImageGroup> RoleImagesBank = new List<ImageGroup> { };
    private string RoleImagesBankPathName = "Config/RoleImagesBank";

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 模型元素初始化
    /// </summary>
    public void InitModel()
    {
        InitRoleImagesBank();
    }

    /// <summary>
    /// 读取形象配置文件并将数据存入RoleImagesBank
    /// </summary>
    public void InitRoleImagesBank()
    {
        bool DebugLog = false;

        if (RoleImagesBank.Count > 0)
        {
            RoleImagesBank.Clear();
        }

        List<string[]> ImagesBankFile = new List<string[]>();
        #region 读取形象库文件
        TextAsset ImagesBankData = Resources.Load<TextAsset>(RoleImagesBankPathName);
        if (null == ImagesBankData)
        {
            Debug.Log("ImagesBank file open failed");
        }
        // Only CRLF breaks lines, so a file with bare LF line endings is read as a single row.
        string[] lines = ImagesBankData.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        for (int i = 0; i < lines.Length; i++)
        {
            ImagesBankFile.Add(lines[i].Split(','));
        }
        #endregion

        #region 表格数据逻辑处理
        ImageGroup tempNature = new ImageGroup();
        // The first two rows are skipped, as are rows whose first field is not an integer. A kept
        // row needs 22 fields: the number, then an index, X and Y for each part at columns j*3+1
        // to j*3+3, so Glasses (j = 2) reads columns 7, 8 and 9.
        for (int i = 2; i < ImagesBankFile.Count; i++)
        {
            if (int.TryParse(ImagesBankFile[i][0], out tempNature.index))
            {
                if (DebugLog)
                {
                    Debug.Log("ImagesBank  Index = " + tempNature.index);
                }
                // A new array per row is needed because the struct is copied into the list along
                // with its array reference. Reusing one array would make every entry share the
                // last row's values.
                tempNature.Images = new ImageNature[ImageNum];
                for (int j = 0; j < ImageNum; j++)
                {
                    tempNature.Images[j].Index = int.Parse(ImagesBankFile[i][j * 3 + 1]);
                    // Offsets go through int.Parse, so the file must hold whole numbers in those
                    // columns.
                    tempNature.Images[j].OffsetX = int.Parse(ImagesBankFile[i][j * 3 + 2]);
                    tempNature.Images[j].OffsetY = int.Parse(ImagesBankFile[i][j * 3 + 3]);
                }

                RoleImagesBank.Add(tempNature);
            }
        } 
        #endregion

    }

    /// <summary>
    /// 通过指定理想的形象编号读取形象数据
    /// </summary>
    /// <param name="m_index">理想形象编号</param>
    /// <returns></returns>
    public ImageGroup GetNature(int m_index)
    {
        if (m_index == -1)
        {
            return GetRandomRoleImage();
        }
        foreach (var item in RoleImagesBank)
        {
            if (item.index == m_index)
            {
                return item;
            }
        }
        return GetRandomNature();
    }

    /// <summary>
    /// 返回随机编号的形象数据
    /// </summary>
    /// <returns></returns>
    public ImageGroup GetRandomRoleImage()
    {
        // Needs a non-empty bank: with no rows, Range(0, 0) returns 0 and the list indexer throws.
        int index = UnityEngine.Random.Range(0, RoleImagesBank.Count);
        return RoleImagesBank[index];
    }

    /// <summary>
    /// 返回随机的形象编号
    /// </summary>
    /// <returns></returns>
    public int GetRandomRoleIndex()
    {
        int index = UnityEngine.Random.Range(0, RoleImagesBank.Count);
        return RoleImagesBank[index].index;
    }

    /// <summary>
    /// 返回随机生成的形象数据
    /// </summary>
    /// <returns></returns>
    public ImageGroup GetRandomNature()
    {
        ImageGroup nature;
        // Always numbered 0, with zero offsets, unlike the bank entries.
        nature.index = 0;
        nature.Images = new ImageNature[ImageNum];
        for (int i = 0; i < ImageNum; i++)
        {
            nature.Images[i].Index = UnityEngine.Random.Range(0, ImagesMax[i] + 1);
            nature.Images[i].OffsetX = 0f;
            nature.Images[i].OffsetY = 0f;
        }
        return nature;
    }

}
