/*
 * Drives the company naming screen. EnterAnim pushes the CompanyName state, shows the current
 * year, the stored name and the assets, and shows the reward button only when the CompanyName
 * video is ready. OutAnim saves the typed name, rebuilds the ranking and clears isGameOver before
 * the exit animation. DestroyThis then pops the state, switches the UI to the boss view and shows
 * a toast. ChangeSensiTxt filters the typed name when the config enables it.
 */
using UnityEngine;
using UnityEngine.UI;


public class CompanyNameUIContorl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    //进入动画
    public void EnterAnim()
    {

        GameManage.instance.AddGameState(GameManage.GameState.CompanyName);

        transform.Find("back/time").GetComponent<Text>().text = GameManage.instance.yearCurr + "年1月";
        GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/CompanyName/InputField").GetComponent<InputField>().text = QuestionModel.instance.companyName;
        // Assets are shown in units of ten thousand, floored: 1,234,567 shows as 123.
        transform.Find("back/txt2/txt").GetComponent<Text>().text = Mathf.FloorToInt(QuestionModel.instance.CompanyAssets / 10000.0f).ToString() + "万";
        this.GetComponent<Animation>().Play("UIEnterAnim");

        if (AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.CompanyName)))
        {
            ShowAdsButton();
        }
        else
        {
            HideAdsButton();

        }
    }

    //出去动画
    public void OutAnim()
    {
        GameObject.Find("uiManager").GetComponent<UIManager>().PlayOnButtonAudio();

        // Reads the InputField's displayed Text child, not InputField.text.
        string m_name = GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/CompanyName/InputField/Text").GetComponent<Text>().text;
        QuestionModel.instance.SetCompanyName(m_name);
        // The new game ranked the company before it had a name: rebuild the ranking without
        // that entry.
        GameManage.instance.RefCompanyList();
        GameManage.instance.isGameOver = false;
        this.GetComponent<Animation>().Play("UIOutAnim");
    }

    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.CompanyName);
        GameObject.Find("gameManage").GetComponent<GameManage>().ChangeUIToBoss();
        UIManager.instance.ShowTempAnim("开业大吉");

        Destroy(gameObject);
    }

    public void ChangeSensiTxt()
    {
        if (GameConfig.instance.NeedSensiTxt)
        {
            string m_str = GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/CompanyName/InputField/Text").GetComponent<Text>().text;
            // Writes the filtered string back through InputField.text, so the field and its
            // display agree.
            GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/CompanyName/InputField").GetComponent<InputField>().text = BaseFunc.instance.CheckSensiTxt(m_str);
        }
    }

    private void ShowAdsButton()
    {
        GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/txt2/Reward/Image").GetComponent<Image>().sprite=AdsManager.instance.getVideoRewardImage("CompanyName");
        GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/txt2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
        YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, "CompanyName");

    }
    public void HideAdsButton()
    {
        GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/txt2/Reward").GetComponent<RectTransform>().localScale = Vector2.zero;
    }

    public void AddCompanyAss()
    {
        // Passes half of the current assets to changeOneData for "self", then redraws the label
        // with the same ten-thousand formatting.
        QuestionModel.instance.changeOneData("self", QuestionModel.instance.CompanyAssets * 0.5f, 1, false);
        transform.Find("back/txt2/txt").GetComponent<Text>().text = Mathf.FloorToInt(QuestionModel.instance.CompanyAssets / 10000.0f).ToString() + "万";
    }
}
