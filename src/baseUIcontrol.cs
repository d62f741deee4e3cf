/*
 * Drives a popup panel. Awake turns off Unity Analytics and performance reporting, and initUI
 * plays the entry animation and records the panel with UIManager. The other methods play the exit
 * animation, destroy the object or reset the game state.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class baseUIcontrol : MonoBehaviour {

    private UIManager.HelpRecordEnum currHelp;

	void Awake () {
        // These flags are global, and every instance sets them again in its own Awake.
        Analytics.enabled = false;
        Analytics.deviceStatsEnabled = false;
        Analytics.limitUserTracking = false;
        PerformanceReporting.enabled = false;
    }

    void Start () {
      
	}
	
	void Update () {
		
	}

    public void initUI(UIManager.HelpRecordEnum m_HelpEnum)
    {
        currHelp = m_HelpEnum;
        GetComponent<Animation>().Play("UIEnterAnim");
        UIManager.instance.SetHelpRecord(currHelp);
    }

    public void OutAnim()
    {
        GetComponent<Animation>().Play("UIOutAnim");
    }

    public void DestroyThis()
    {
        Destroy(gameObject);
    }

    public void showBeginUI()
    {
        GameManage.instance.ChangeToOriginState();
    }
}
