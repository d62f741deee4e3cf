/*
 * Loads a list of banned words from a Resources text file and masks them in strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseFunc : MonoBehaviour
{
    public static BaseFunc instance;
    List<string> SensiTxtBank = new List<string>();
    string SensiTxtBankPath = "Config/SensiTxtBank";

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Rebuilds the bank on each call. Lines are split on CRLF only and each line on '、'; empty
    /// pieces are dropped, and a line whose first piece is empty is skipped whole. If the asset is
    /// missing, the bank stays empty.
    /// </summary>
    public void InitSensiTxtBank()
    {
        bool bDebug = false;

        if (bDebug)
            Debug.Log("--InitSensiTxtBank  Start----------------------");

        if (SensiTxtBank.Count > 0) SensiTxtBank.Clear();

        List<string[]> ColumnArray = new List<string[]>();

        TextAsset sensiText = Resources.Load<TextAsset>(SensiTxtBankPath);
        if (!sensiText)
        {
            Debug.Log("SensiTxtBank file open failed");
            return;
        }
        string[] SensiArray = sensiText.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);

        //敏感词库List  分离出词组数组
        for (int i = 0; i < SensiArray.Length; i++)
        {
            ColumnArray.Add(SensiArray[i].Split(new char[] { '、' }));
        }
        //读取词库 每行的词组 
        for (int i = 0; i < ColumnArray.Count; i++)
        {
            if (ColumnArray[i][0].Length > 0)
            {
                for (int j = 0; j < ColumnArray[i].Length; j++)
                {
                    if (ColumnArray[i][j].Length > 0)
                    {
                        SensiTxtBank.Add(ColumnArray[i][j]);
                    }
                }
            }
        }
        if (bDebug)
            Debug.Log("SensiTxtBank Count = " + SensiTxtBank.Count);
    }

    /// <summary>
    /// Replaces each bank entry with a single '*' in bank order. For example, "xabyab" with entry
    /// "ab" becomes "x*y*"; with an empty bank the input comes back unchanged.
    /// </summary>
    public string CheckSensiTxt(string m_str)
    {
        string str = m_str;
        foreach (string _str in SensiTxtBank)
        {
            str = str.Replace(_str, "*");
        }
        return str;
    }
}
