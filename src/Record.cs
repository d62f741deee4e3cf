/*
 * Saves any object as JsonUtility JSON text to a file and reads such a file back as
 * SaveDataModel.GameMakerData, falling back to NewDefault when the file is missing.
 */
using UnityEngine;
using System.IO;

/*存档类*/
public class Record
{
    public static void SaveData(string fname, object obj)
    {
        //数据的序列化
        string jsonStr = JsonUtility.ToJson(obj);
        //文件写入

        StreamWriter sw = File.CreateText(fname);
        sw.Write(jsonStr);
        sw.Close();

    }
    public static SaveDataModel.GameMakerData LoadData(string fname)
    {
        if (!File.Exists(fname))
        {
            Debug.LogError("文件不存在:" + fname);
            return new SaveDataModel.GameMakerData().NewDefault();
        }
        //文件读取
        StreamReader sr = File.OpenText(fname);
        string jsonStr = sr.ReadToEnd();
        sr.Close();
        //数据的反序列化
        return JsonUtility.FromJson<SaveDataModel.GameMakerData>(jsonStr);

    }

}
