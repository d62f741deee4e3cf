using System.IO;
using System.Net;
using System.Text;
using UnityEngine;

public partial class CheckApkInstall
{
    /// <summary>
    /// Asks the channel server for the package lists of this app. A failed request throws
    /// WebException, which checkIsInstall turns into WebError.
    /// </summary>
    private PackageModel HttpGet(string url, string method, string appid)
    {
#pragma warning disable SYSLIB0014
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url + method + "?appid=" + appid);
#pragma warning restore SYSLIB0014
        request.ServerCertificateValidationCallback = CheckValidationResult;
        request.Method = "GET";
        request.Timeout = 10000;
        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
        using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
        {
            string json = reader.ReadToEnd();
            Debug.Log("ApkCheck response = " + json);
            return JsonUtility.FromJson<PackageModel>(json);
        }
    }
}
