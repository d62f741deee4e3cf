/*
 * Runs the activation-code dialog. OnActiva posts the typed code through PostManager and starts a
 * 15-second countdown on the button. CheckKeyRes shows the text for a numeric result code and ends
 * the countdown on failure codes above 100. On "100" it marks the game activated, saves, and
 * closes the dialog. JavaCallback passes a string from a Java callback to a C# delegate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implements the Java interface named in the base constructor so that Java code can call back into
/// C#.
/// </summary>
public class JavaCallback : AndroidJavaProxy
{
    System.Action<string> act;
    public JavaCallback(System.Action<string> act) : base("com.QuaroBex.GameMaker.delegate.CallbackWithCode")
    {
        this.act = act;
    }

    override public AndroidJavaObject Invoke(string methodName, object[] args)
    {
        // Only "callback" is handled: its first argument is passed to act as a string. Any other
        // method name falls through to the base proxy.
        if (methodName == "callback")
        {
            string code = (string)args[0];
            if (act != null) act(code);
            return null;
        }
        return base.Invoke(methodName, args);
    }
}


public class KeyUIControl : MonoBehaviour
{
    /// <summary>
    /// Seconds the button stays locked after a code is sent.
    /// </summary>
    private float c_WaitTime = 15;

    private bool _isChecking = false;
    
    private float _gameTimeSum=0;
    private float _gameTimeSec = 0;

    private Text ButtonText;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (_isChecking)
        {
            _gameTimeSec += Time.deltaTime;
            // Roughly once a second it adds the elapsed time to _gameTimeSum and refreshes the
            // button. After 15 s, CheckButtonState unlocks the button and clears _isChecking,
            // which stops the ticks.
            if (_gameTimeSec > 1 && _gameTimeSum < c_WaitTime)
            {
                _gameTimeSum += _gameTimeSec;
                _gameTimeSec = 0;
                CheckButtonState();
            }
        }
    }

    public void EnterAnim()
    {
        GameManage.instance.AddGameState(GameManage.GameState.LvTwo);
        ShowActivationRes("2");
        GetComponent<Animation>().Play("UIEnterAnim");
        // ButtonText is cached here, and CheckButtonState needs it, so EnterAnim must run before
        // OnActiva or CheckKeyRes.
        ButtonText = transform.Find("back/OKButton/Text").GetComponent<Text>();
        this._isChecking = false;
        // Starting with _gameTimeSum at the full wait means the button counts as unlocked.
        _gameTimeSum = c_WaitTime;
        _gameTimeSec = 0;
    }

    public void OnClickButton()
    {
        StartCoroutine(OnActiva());
    }
    public IEnumerator OnActiva()
    {
        // A click during a countdown is ignored.
        if (_isChecking) yield break;

        Debug.Log("PostMessage Start On Begin");

        ShowActivationRes("0");

        string _CodeText = transform.Find("back/InputField/Text").GetComponent<Text>().text;
        // An empty field shows the "please enter" message and sends nothing.
        if (_CodeText == "")
        {
            ShowActivationRes("2");
            yield break;
        }

        // Locks the button and restarts the countdown before the request is made, so repeated
        // clicks cannot send again.
        transform.Find("back/OKButton/Button").GetComponent<Button>().interactable = false;
        this._gameTimeSum = 0;
        this._gameTimeSec = 0;
        CheckButtonState();

        this._isChecking = true;
        string url = "http://activation.example/admincodes/codesapi.php";

        yield return StartCoroutine(PostManager.instance.Post(url, PostManager.instance.CreatePostDataKey(_CodeText)));
    }

    public void CheckKeyRes(string m_res)
    {
        Debug.Log("CheckKey Res = " + m_res);
        ShowActivationRes(m_res);
        // Codes above 100 are failures; they end the countdown at once so the player can retry. A
        // non-numeric result makes int.Parse throw.
        if(int.Parse(m_res) > 100)
        {
            _gameTimeSum = c_WaitTime;
            _gameTimeSec = 0;
            CheckButtonState();
            _isChecking = false;
        }

        // Success sets isActivation and saves it, shows a one-button message box, reports the
        // KeyCheck_Succ event and closes the dialog.
        if (m_res == "100")
        {
            GameManage.instance.isActivation = true;

            SaveDataModel.SaveData();
            UIManager.instance.ShowMessageBox("已激活成功\n卸载游戏后须重新激活",
                "进入游戏", null, (GameObject a)=> {
                });

            YMEvent.instance.SetYMEvent(YMEvent.YMEventID.KeyCheck_Succ, "KeyCheck_Succ");

            OutAnim();
        }
    }


    private void CheckButtonState()
    {
        if (_gameTimeSum >= c_WaitTime)
        {
            ButtonText.text = "激活";
            transform.Find("back/OKButton/Button").GetComponent<Button>().interactable = true;
            this._isChecking = false;
            return;
        }

        // Shows the whole seconds left: after the first tick of about 1.02 s, FloorToInt(13.98)
        // shows "13秒".
        ButtonText.text = Mathf.FloorToInt(c_WaitTime - _gameTimeSum) + "秒";
    }

    /// <summary>
    /// Maps a result code to its message; "1" clears the text, 103 and 104 share one message, and
    /// any unlisted code shows a generic error.
    /// </summary>
    private void ShowActivationRes(string m_Res)
    {
        string resText = "";
        switch (m_Res)
        {
            case "0":
                resText = "激活码校验中...";
                break;
            case "1":
                resText = "";
                break;
            case "2":
                resText = "请输入激活码！";
                break;
            case "100":
                resText = "成功激活！";
                break;
            case "101":
                resText = "请求超时！";
                break;
            case "103":
                resText = "激活码不存在！";
                break;
            case "104":
                resText = "激活码不存在！";
                break;
            case "106":
                resText = "激活码还未开始使用！";
                break;
            case "107":
                resText = "激活码已过期！";
                break;
            case "108":
                resText = "激活码已被使用！";
                break;
            case "112":
                resText = "激活码错误！请核对！";
                break;
            default:
                resText = "激活异常！";
                break;
        }

        transform.Find("back/ResText").GetComponent<Text>().text = resText;
    }

    //获取激活码
    public void OnGetKey()
    {
        Debug.Log("Goto Get Key");
        Application.OpenURL("https://articles.example/article/883111.html");
    }

    public void OutAnim()
    {
        GetComponent<Animation>().Play("UIOutAnim");
    }

    /// <summary>
    /// Removes the LvTwo state that EnterAnim added.
    /// </summary>
    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.LvTwo);
        Destroy(gameObject);
    }

}
