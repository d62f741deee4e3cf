/*
 * Shows three tactic choices drawn by tacticModel and applies the one the player clicks.
 * initTacticUI fills each button's title and text from lookupThreeTactic and unlocks input by
 * resetting _ChoiceRes, and the first click after that locks it. A tactic button undoes the
 * current tactic's callback, applies the chosen tactic and starts the exit animation after 0.2
 * seconds. The keep button leaves the tactic unchanged and exits at once. Both close the report
 * panel and save through outAnim.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class tacticUIControl : MonoBehaviour
{


    // Start is called before the first frame update
    List<tacticModel.tacticSt> tacticResult;
    private tacticModel tacticM;
    private GameManage gameM;
    private UIManager uiM;
    /// <summary>
    /// -1 while waiting for a choice; 1 to 3 for a tactic button, 4 for keep.
    /// </summary>
    private int _ChoiceRes;
    void Start()
    {
        tacticM = GameObject.Find("questionModel").GetComponent<tacticModel>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void initTacticUI()
    {
        // Fetched again here, so this does not depend on Start having run.
        tacticM = GameObject.Find("questionModel").GetComponent<tacticModel>();
        tacticResult = new List<tacticModel.tacticSt>();
      
        tacticResult = tacticM.lookupThreeTactic();
		for (int i = 1; i <= 3; i++)
        {
            // Buttons named Button1 to Button3 map to tacticResult[0] to [2].
            transform.Find("tacticback/Button" + i + "/title").GetComponent<Text>().text =
                tacticResult[i - 1].Title ;
            transform.Find("tacticback/Button" + i+ "/Text").GetComponent<Text>().text =
                tacticResult[i - 1].Information;
        }
        _ChoiceRes = -1;
        GetComponent<Animation>().Play("tacticEnterAnim");
    }
        
    public void OnButton1()
    {
        // Ignores further clicks after a choice until initTacticUI resets _ChoiceRes.
        if (_ChoiceRes > 0)
        {
            return;
        }
        _ChoiceRes = 1;
        Debug.Log("OnButton " + _ChoiceRes);

		uiM.PlayOnButtonAudio();
		// The previous tactic's reverse callback runs first, then changeTacticResult applies this
		// tactic and makes it current.
		tacticM.rechangeTacticResult();
		tacticM.changeTacticResult(tacticResult[0]);
		transform.Find("tacticback/Button1").GetComponent<Animation>().Play("tacticSelectedAnim");
		// The delay lets the selected-button animation play before the panel exits.
		Invoke("outAnim", .2f);
        GameObject.Find("reportPanel").GetComponent<ReportUIControl>().outAnimOnInvoke();
    }
    public void OnButton2()
    {
        if (_ChoiceRes > 0)
        {
            return;
        }
        _ChoiceRes = 2;
        Debug.Log("OnButton " + _ChoiceRes);
		uiM.PlayOnButtonAudio();
		tacticM.rechangeTacticResult();
		tacticM.changeTacticResult(tacticResult[1]);
		transform.Find("tacticback/Button2").GetComponent<Animation>().Play("tacticSelectedAnim");
		Invoke("outAnim", .2f);
        GameObject.Find("reportPanel").GetComponent<ReportUIControl>().outAnimOnInvoke();
    }
    public void OnButton3()
    {
        if (_ChoiceRes > 0)
        {
            return;
        }
        _ChoiceRes = 3;
        Debug.Log("OnButton " + _ChoiceRes);
		uiM.PlayOnButtonAudio();
		tacticM.rechangeTacticResult();
		tacticM.changeTacticResult(tacticResult [2]);
		transform.Find("tacticback/Button3").GetComponent<Animation>().Play("tacticSelectedAnim");
		Invoke("outAnim", .2f);
        GameObject.Find("reportPanel").GetComponent<ReportUIControl>().outAnimOnInvoke();
    }
    public void OnKeepButton()
    {
        if (_ChoiceRes > 0)
        {
            return;
        }
		_ChoiceRes = 4;
        Debug.Log("OnButton " + _ChoiceRes);
		uiM.PlayOnButtonAudio();
		outAnim();
        GameObject.Find("reportPanel").GetComponent<ReportUIControl>().outAnimOnInvoke();
    }
    public void outAnim(){
        GetComponent<Animation>().Play("tacticOutAnim");
        // Saves after every choice, including keep.
        SaveDataModel.SaveData();
    }


    private void Destorythis()
    {

        Destroy(this.gameObject);
    }
}
