/*
 * Builds signed form posts to a remote key-check service and reads a JSON code from the reply.
 * Each form carries an action, a timestamp, the game id and a token, which is the MD5 hex of a
 * secret, the timestamp and a third value joined in a fixed pattern. CreatePostDataCheck feeds the
 * blocking PostWeb, which returns the code directly. SendKeyWebnew instead hands a
 * CreatePostDataKey form to the Post coroutine, which delivers the code to a key panel.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class PostManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awoken component, so other scripts can reach the poster
    /// through it.
    /// </summary>
    public static PostManager instance;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
           
    }

    /// <summary>
    /// The two secrets only go into the token hash and are never sent as form fields. The game id
    /// is both hashed in the check request and sent as the gid field.
    /// </summary>
    string _secretKey = "YOUR_SECRET_KEY";
    public string _secretCheck = "YOUR_SECRET_CHECK";
    public string _GameId = "YOUR_GAME_ID";
    /// <summary>
    /// Reply shape for JsonUtility, which fills these public fields by matching JSON names. Only
    /// code is read afterwards.
    /// </summary>
    public class ResData
    {
        public string code;
        public string msg;
    }

    //旧文件发送方法
    public string SendKeyWeb(string m_Url, string m_Key)
    {
        // Always returns an empty string without sending anything. SendKeyWebnew is the method
        // that actually posts a key.
        return "";
    }
    //Check文件发送方法
    public string SendCheckKeyWeb(string m_Url)
    {
        // Blocks the calling thread until PostWeb has the reply.
        string _data = CreatePostDataCheck();
        return PostWeb(m_Url, _data);
    }
    public string CreatePostDataCheck()
    {
        //计算时间戳
        DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Whole seconds since the epoch converted to local time. The same value goes into both the
        // ts field and the hashed string, so the receiver can rebuild the token.
        long TimeStamp = (long)(DateTime.Now - start).TotalSeconds;
        WWWForm form = new WWWForm();
        form.AddField("ac", "checkopen", Encoding.UTF8);
        form.AddField("ts", TimeStamp.ToString(), Encoding.UTF8);
        form.AddField("gid", _GameId, Encoding.UTF8);
        MD5 md5 = new MD5CryptoServiceProvider();
        // The hashed pattern is # check secret * timestamp | game id $. For example, timestamp 100
        // puts "*100|" between the two other values.
        string destString = string.Format("#{0}*{1}|{2}$", _secretCheck, TimeStamp, _GameId);
        byte[] result = md5.ComputeHash(Encoding.UTF8.GetBytes(destString));
        string destString1 = string.Empty;
        for (int i = 0; i < result.Length; ++i)
        {
            // Each byte becomes lowercase hex padded to two digits, e.g. 10 gives "a" and then
            // "0a". The 16-byte MD5 therefore yields a 32-character token.
            destString1 += Convert.ToString(result[i], 16).PadLeft(2, '0');
        }
        form.AddField("token", destString1, Encoding.UTF8);
        // Returns the url-encoded body as text, which PostWeb turns back into UTF-8 bytes.
        return Encoding.UTF8.GetString(form.data);
    }
    public WWWForm CreatePostDataKey(string m_Key)
    {
        Debug.Log("CheckKey Start To Post");

        //计算时间戳
        DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long TimeStamp = (long)(DateTime.Now - start).TotalSeconds;
        //创建表单
        WWWForm form = new WWWForm();
        form.AddField("ac", "checkkey", Encoding.UTF8);
        form.AddField("ts", TimeStamp.ToString(), Encoding.UTF8);
        form.AddField("key", m_Key, Encoding.UTF8);
        form.AddField("gid", _GameId, Encoding.UTF8);

        //计算MD5
        MD5 md5 = new MD5CryptoServiceProvider();
        // Unlike the check token, this hash uses the key secret and the player's key in place of
        // the check secret and the game id.
        string destString = string.Format("#{0}*{1}|{2}$", _secretKey, TimeStamp, m_Key);

        byte[] result = md5.ComputeHash(Encoding.UTF8.GetBytes(destString));
        string destString1 = string.Empty;
        for (int i = 0; i < result.Length; ++i)
        {
            destString1 += Convert.ToString(result[i], 16).PadLeft(2, '0');
        }
        print("CheckKey destString = " + destString1);
        //添加至表单
        form.AddField("token", destString1, Encoding.UTF8);
        // The form is returned unsent; SendKeyWebnew posts it asynchronously.
        return form;
    }
    public string PostWeb(string m_Url, string m_Data)
    {
        //转为字节流
        byte[] data = Encoding.UTF8.GetBytes(m_Data);
        // Both GetRequestStream and GetResponse block. A network failure or error status surfaces
        // as an exception from HttpWebRequest rather than as a returned code.
        HttpWebRequest _Request = (HttpWebRequest)WebRequest.Create(new Uri(m_Url));
        //请求方法设置为POST
        _Request.Method = "POST";
        //指定Content-type
        _Request.ContentType = "application/x-www-form-urlencoded;charset=UTF8";
        //指定Content-length
        _Request.ContentLength = data.Length;

        Debug.Log("CheckKey Write Stream");

        //写Body
        using (System.IO.Stream reqStream = _Request.GetRequestStream())
        {
            reqStream.Write(data, 0, data.Length);
        }

        Debug.Log("CheckKey Get Stream");
        using (WebResponse wr = _Request.GetResponse())
        {
            System.IO.Stream respStream = wr.GetResponseStream();
            System.IO.StreamReader sr = new System.IO.StreamReader(respStream, System.Text.Encoding.GetEncoding("UTF-8"));
            string reqString = sr.ReadToEnd();
            sr.Close();
            respStream.Close();
            // The msg field is parsed but only code is returned.
            ResData _resData = JsonUtility.FromJson<ResData>(reqString);
            Debug.Log("_resData.code = " + _resData.code);

            return _resData.code;
        }
    }
    #region 协程
    IEnumerator Get()
    {
        UnityWebRequest webRequest = UnityWebRequest.Get("http://www.baidu.com");

        yield return webRequest.SendWebRequest();

        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
        }
        else
        {
            Debug.Log(webRequest.downloadHandler.text);
        }
    }
    public IEnumerator Post(string m_url, WWWForm m_form)
    {
        UnityWebRequest webRequest = UnityWebRequest.Post(m_url, m_form);
        Debug.Log("等待返回值");
        yield return webRequest.SendWebRequest();

        // On a network or HTTP failure the error is only logged, and no code reaches the panel.
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
        }
        else
        {
            Debug.Log("输出返回值");
            Debug.Log(webRequest.downloadHandler.text);
            // The code goes only to a KeyUIControl on the panel at this scene path. If that panel
            // is absent, the reply is just logged.
            GameObject _tempGO = GameObject.Find("Canvas/Gen/HYKeyPanel");
            if (_tempGO != null)
            {
                ResData _resData = JsonUtility.FromJson<ResData>(webRequest.downloadHandler.text);
                Debug.Log("_resData.code = " + _resData.code);
                _tempGO.GetComponent<KeyUIControl>().CheckKeyRes(_resData.code);
            }
        }
    }
    #endregion
    public void SendKeyWebnew(string m_Url, string m_Key)
    {
        WWWForm _tempForm = CreatePostDataKey(m_Key);
        // StartCoroutine needs this component to be active. The method returns before the reply
        // arrives.
        StartCoroutine(Post(m_Url, _tempForm));
    }
}
