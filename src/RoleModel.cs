using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class RoleModel : MonoBehaviour
{
    public static RoleModel instance;                        //单例对象
    public static int ImageNum = 7;                          //形象部件数量
    /// <summary>
    /// The highest collected index of each part, in RoleImage order. BossModel overwrites it from
    /// the collect table; until then every part has only its empty image.
    /// </summary>
    public static int[] ImagesMax = new int[ImageNum];
    private string RoleBankDataPath = "Config/RoleBank";

    /// <summary>
    /// Same names and order as RoleImageControl.RoleImage: button names and sprite paths use them.
    /// </summary>
    public enum RoleImage
    {
        Hat,
        Hair,
        Glasses,
        Mustache,
        Earings,
        Necklace,
        Clothes
    }
    [System.Serializable]
    public struct ImageNature
    {
        public int Index;                                    //部件序号，0为空
        public float OffsetX;
        public float OffsetY;
    }
    [System.Serializable]
    public struct ImageGroup
    {
        public int index;                                    //形象序号
        public ImageNature[] Images;                         //按RoleImage顺序的部件
    }
    public List<ImageGroup> RoleBank = new List<ImageGroup>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 初始化形象库：每行一个形象，序号后按部件顺序各有 Index, OffsetX, OffsetY
    /// </summary>
    public void InitModel()
    {
        RoleBank.Clear();
        TextAsset binAsset = Resources.Load<TextAsset>(RoleBankDataPath);
        if (!binAsset)
        {
            Debug.Log("RoleBank file open failed");
        }
        string[] textArray = binAsset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        // Rows 0 and 1 are headers; a row whose first cell is not an integer is skipped.
        for (int i = 2; i < textArray.Length; i++)
        {
            string[] row = textArray[i].Split(","[0]);
            int nTemp;
            if (int.TryParse(row[0], out nTemp))
            {
                ImageGroup temp = new ImageGroup();
                temp.index = nTemp;
                temp.Images = new ImageNature[ImageNum];
                for (int j = 0; j < ImageNum; j++)
                {
                    temp.Images[j].Index = int.Parse(row[1 + j * 3]);
                    temp.Images[j].OffsetX = float.Parse(row[2 + j * 3], CultureInfo.InvariantCulture);
                    temp.Images[j].OffsetY = float.Parse(row[3 + j * 3], CultureInfo.InvariantCulture);
                }
                RoleBank.Add(temp);
            }
        }
    }

    /// <summary>
    /// 获取对应序号的形象
    /// </summary>
    public ImageGroup GetNature(int image)
    {
        for (int i = 0; i < RoleBank.Count; i++)
        {
            if (RoleBank[i].index == image)
            {
                return RoleBank[i];
            }
        }
        Debug.Log("RoleBank has no image " + image);
        return RoleBank[0];
    }

    /// <summary>
    /// 随机形象序号
    /// </summary>
    public int GetRandomRoleIndex()
    {
        return RoleBank[Random.Range(0, RoleBank.Count)].index;
    }
}
