/*
 * Drives the project setup panel. enterAnim registers the LvOne state and restores the saved name
 * and scale into the input field and slider. outAnim writes the chosen name, type and scale back
 * to QuestionModel and reports a start event. Destorythis then resets project data, sets the
 * develop stage and switches to the boss UI. outAnim relies on QuestionM cached by initName, so
 * enterAnim has to run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProjectSettingUIControl : MonoBehaviour
{
    /// <summary>
    /// Cached by initName and used by outAnim. It is null until initName runs.
    /// </summary>
    QuestionModel QuestionM;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region 进入动画
    /// <summary>
    /// 进入动画
    /// </summary>
    public void enterAnim()
    {
        GameManage.instance.AddGameState(GameManage.GameState.LvOne);
        GetComponent<Animation>().Play("commonUIEnterAnim");
        initName();
        int _temp = (int)QuestionModel.instance.gameScale;
        // Negative scale values clamp to 0 so the GameScaleData index stays valid.
        _temp = _temp > 0 ? _temp : 0;
        transform.Find("Gen/GameScale/Slider").GetComponent<Slider>().value = _temp;
        transform.Find("Gen/GameScale/Text").GetComponent<Text>().text = QuestionModel.instance.GameScaleData[_temp].Name;
    }
    public void initName()
    {
        QuestionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        if (!string.IsNullOrEmpty(QuestionM.gameName))
        {
            GameObject.Find("Canvas/Gen/ProjectSettingPanel/Gen/GameName/InputField").GetComponent<InputField>().text = QuestionM.gameName;
        }
    }
    public void OnSliderChange()
    {
        // The slider value is floored to an index, e.g. 2.0 gives entry 2. The slider range has to
        // stay within GameScaleData's indices.
        int _temp = Mathf.FloorToInt(transform.Find("Gen/GameScale/Slider").GetComponent<Slider>().value);
        transform.Find("Gen/GameScale/Text").GetComponent<Text>().text = QuestionModel.instance.GameScaleData[_temp].Name;
    }
    public void outAnim()
    {
        GameObject.Find("uiManager").GetComponent<UIManager>().PlayOnButtonAudio();
        //获取UI面板上组件
        string _tempProjectName = GameObject.Find("Canvas/Gen/ProjectSettingPanel/Gen/GameName/InputField/Text").GetComponent<Text>().text;
        QuestionM.SetGameName(_tempProjectName);
        // Stays common when no toggle in the group is on.
        QuestionModel.GameType _tempGameType = QuestionModel.GameType.common;

        foreach (Toggle _tempT in GameObject.Find("Canvas/Gen/ProjectSettingPanel/Gen/GameType/Panel").GetComponent<ToggleGroup>().ActiveToggles())
        {
            if (_tempT.isOn)
            {
                QuestionM.SetGameType(_tempT.name);
                // Toggle object names have to equal a GameType member name, or Enum.Parse throws.
                _tempGameType = (QuestionModel.GameType)System.Enum.Parse(typeof(QuestionModel.GameType), _tempT.name);
            }
        }

        // Stored as the enum cast of the floored slider index, matching the label OnSliderChange
        // showed.
        QuestionModel.instance.gameScale = (QuestionModel.GameScale)Mathf.FloorToInt(transform.Find("Gen/GameScale/Slider").GetComponent<Slider>().value);
        YMEvent.instance.SetYMEventValue(YMEvent.YMEventID.Project_Start, _tempGameType.ToString(), (int)QuestionModel.instance.gameScale);
        GetComponent<Animation>().Play("commonUIOutAnim");
    }

    public void Destorythis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.LvOne);
        UIManager.instance.PlayOnButtonAudio();
        // Project data is re-initialised before the stage is set to Develop and the boss UI is
        // shown.
        GameObject.Find("gameManage").GetComponent<GameManage>().initProjectData();
        QuestionModel.gameStage = QuestionModel.Stage.Develop;
        GameManage.instance.isProjectOver = false;
        GameObject.Find("gameManage").GetComponent<GameManage>().ChangeUIToBoss();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 改变字符检测
    /// </summary>
    public void ChangeSensiTxt()
    {
        if (GameConfig.instance.NeedSensiTxt)
        {
            string _tempProjectName = GameObject.Find("Canvas/Gen/ProjectSettingPanel/Gen/GameName/InputField/Text").GetComponent<Text>().text;

            // When the config flag is on, the typed name is replaced with whatever CheckSensiTxt
            // returns.
            GameObject.Find("Canvas/Gen/ProjectSettingPanel/Gen/GameName/InputField").GetComponent<InputField>().text = BaseFunc.instance.CheckSensiTxt(_tempProjectName);

        }
    }
    #endregion
}
