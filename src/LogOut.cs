/*
 * Mirrors every Unity log message into outLog.txt under persistentDataPath. Start recreates an
 * empty file and registers HandleLog, which only queues the message text. Update then appends each
 * queued line with the time it is written.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Collections.Generic;

public class LogOut : MonoBehaviour
{
    string outpath;
    private static List<string> mLines = new List<string>();
    private static List<string> mWriteTxt = new List<string>();

    // Start is called before the first frame update
    void Start()
    {

        outpath = Application.persistentDataPath + "/outLog.txt";
        // Deleting and recreating the file means each session starts with an empty log.
        if (File.Exists(outpath))     //指定文件是否存在。
        {
            File.Delete(outpath);        //删除该文件
        }
        var fs = File.CreateText(outpath);
        fs.Dispose();

        Application.RegisterLogCallback(HandleLog);
        Debug.Log(DateTime.Now.ToString() + "    LogStart");
    }

    // Update is called once per frame
    void Update()
    {
        if (mWriteTxt.Count > 0)
        {
            // Works on a copy of the queue, so items can be removed from mWriteTxt during the
            // loop. The file is opened in append mode once per line.
            string[] temp = mWriteTxt.ToArray();
            foreach (string t in temp)
            {
                using (StreamWriter sw = new StreamWriter(outpath, true, Encoding.UTF8))
                {
                    sw.WriteLine(DateTime.Now.ToString() + "    " + t);
                }

                mWriteTxt.Remove(t);
            }
        }
    }

    /// <summary>
    /// Only the message text is queued; the stack trace and log type are dropped.
    /// </summary>
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        mWriteTxt.Add(logString);
    }
}
