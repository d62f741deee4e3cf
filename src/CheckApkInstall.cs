/*
 * Checks on Android whether any package named in a server-fetched list is installed. The status
 * starts as Failed. It becomes Success if any expected package is found, or Unallowed if none is
 * but an undesirable one is. Network errors and other exceptions map to their own statuses. Only
 * Failed and Unallowed show the download prompt and log the failure event. PackageModel is the
 * serialized shape of the server reply.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public partial class CheckApkInstall
{
    public void checkIsInstall()
    {
        // Stays Failed when the package manager or the server reply is null, and that leads to the
        // download prompt.
        Status status = Status.Failed;
        try
        {
            AndroidJavaObject pm = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getPackageManager", new object[0]);
            if (pm != null)
            {
                string url = "https://huodong3.3839.com";
                string method = "/qudao/kuaibao/";
                string appid = "YOUR_APP_ID";
                PackageModel packageModel = HttpGet(url, method, appid);
                if (packageModel != null)
                {
                    // 验证支持apk的包名
                    if (packageModel.expected != null && packageModel.expected.Length > 0)
                    {
                        for (int i = 0; i < packageModel.expected.Length; i++)
                        {
                            // getPackageInfo throws for a package that is not installed, so each
                            // lookup has its own try block and a miss just moves to the next name.
                            try
                            {
                                if (pm.Call<AndroidJavaObject>("getPackageInfo", packageModel.expected[i], 0) != null)
                                {
                                    status = Status.Success;
                                    break;
                                }
                            }
                            catch (Exception e1)
                            {
                                Debug.Log("ApkCheck e1 = " + e1);
                                continue;
                            }
                        }
                    }
                    // Undesirable packages are checked only when no expected package was found, so
                    // Success takes precedence over Unallowed.
                    string[] s = packageModel.undesirable;
                    // 验证不支持apk的包名
                    if (status != Status.Success && s != null)
                    {
                        for (int i = 0; i < s.Length; i++)
                        {
                            try
                            {
                                if (pm.Call<AndroidJavaObject>("getPackageInfo", s[i], 0) != null)
                                {
                                    status = Status.Unallowed;
                                    break;
                                }
                            }
                            catch (Exception e2)
                            {
                                Debug.Log("ApkCheck e2 = " + e2);
                                continue;
                            }
                        }
                    }
                }
            }

        }
        catch (WebException)
        {
            status = Status.WebError;
        }
        catch (Exception e)
        {
            Debug.Log("ApkCheck e3 = " + e);
            status = Status.OtherError;
        }
        Debug.Log("ApkCheck result = " + status.ToString());

        if (status == Status.Failed || status == Status.Unallowed)
        {
            ShowDownLoad();
            YMEvent.instance.SetYMEvent(YMEvent.YMEventID.ApkCheck_Fail, "ApkCheck_Fail");
        }




    }

    private bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
    }

    private void ShowDownLoad()
    {
        
        // The single action button opens the download page through Application.OpenURL.
        UIManager.instance.ShowMessageBox("本游戏仅授权好游快爆\n独家发布\n请前往好游快爆下载正版", "去下载", null, a =>
        {
            Debug.Log("CheckApk Open URL");
            Application.OpenURL("https://m.3839.com/a/YOUR_APP_ID.htm");
        });
        
    }

}
/// <summary>
/// Either array may be null or empty, and both cases are handled above.
/// </summary>
[Serializable]
public class PackageModel
{
    public string[] expected;
    public string[] undesirable;
}
