using PlatformSignIn;
using UnityEngine;

/// <summary>
/// A plain lazy singleton for classes that are not MonoBehaviours.
/// </summary>
public class ISingleton<T> where T : new()
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}

/// <summary>
/// The game's wrapper over the platform sign-in.
/// </summary>
public class SDKManager : ISingleton<SDKManager>
{
    public static bool Unlogin = true;                       //未登录
    public static bool IsShowUnderageUI;                     //已确认未成年提示

    public void FirstLogin()
    {
        Login();
    }

    public void Login()
    {
        SignInService.Login(OnLogin);
    }

    void OnLogin(bool m_Success, string m_Account)
    {
        Unlogin = !m_Success;
        Debug.Log("SDK Login " + (m_Success ? "success " + m_Account : "failed"));
    }
}
