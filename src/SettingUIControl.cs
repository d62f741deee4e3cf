/*
 * Runs the settings panel. enterAnim registers the Report game state, shows the version text,
 * plays the enter animation and sets the sound button's animator to the current sound state.
 * OnSoundButton flips the sound flag, mirrors the change on the button and saves. OnQuitButton
 * saves, drops the Report state and returns GameManage to its origin state. gameM is looked up
 * only in enterAnim, so enterAnim must run before Destorythis or OnQuitButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingUIControl : MonoBehaviour {
    private GameManage gameM;
    private GameManage.GameState lastGameState;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void enterAnim()
    {
        lastGameState = GameManage.gameState;
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        gameM.AddGameState(GameManage.GameState.Report);
        transform.Find("Gen/Version").GetComponent<Text>().text = "版本：  V"+GameManage.instance.GetStringVersion();
        GetComponent<Animation>().Play("commonUIEnterAnim");
        //判断声音状态
        bool m_State = SoundContrl.instance.GetSoundState();
        GameObject.Find("Canvas/Gen/SettingPanel/Gen/SoundButton").GetComponent<Animator>().SetBool("isPlaySound", m_State);
    }
    public void outAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetComponent<Animation>().Play("commonUIOutAnim");
    }
    public void Destorythis()
    {
        gameM.RemoveGameState(GameManage.GameState.Report);
        Destroy(this.gameObject);
    }
    public void OnQuitButton()
    {
        outAnim();
        SaveDataModel.SaveData();
        gameM.RemoveGameState(GameManage.GameState.Report);
        GameObject.Find("gameManage").GetComponent<GameManage>().ChangeToOriginState();
    }

    public void OnSoundButton()
    {
        bool m_State= SoundContrl.instance.GetSoundState();
        SoundContrl.instance.SetSoundState(!m_State);
        GameObject.Find("Canvas/Gen/SettingPanel/Gen/SoundButton").GetComponent<Animator>().SetBool("isPlaySound", !m_State);
        SaveDataModel.SaveData();
    }
    
}
