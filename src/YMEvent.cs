/*
 * Forwards analytics events to the object returned by
 * AdsManager.instance.GetPlayerActivityInstance(), sending each event as strings: either with a
 * label or with a named integer parameter. The static instance is set in Awake.
 */
using UnityEngine;

public class YMEvent : MonoBehaviour {

    public static YMEvent instance;

    public enum YMEventID
    {
        ApkCheck_Fail   = 0,
        Over_Income     = 1,
        KeyCheck_Succ   = 2,
        AD_Click        = 3,
        AD_Show         = 4,
        OpenBox         = 5,
        Special_Get     = 6,
        Project_Start   = 7,
    }

    void Awake()
    {
        instance = this;
    }

    public void SetYMEvent(YMEventID m_EventID, string m_Label)
    {
        // The enum member's name is sent, not its number, so renaming a member changes the text
        // that is sent.
        AdsManager.instance.GetPlayerActivityInstance().Call("SetYMEvent",m_EventID.ToString(),m_Label);
    }

    public void SetYMEventValue(YMEventID m_EventID, string m_ParaName,int m_Para)
    {
        AdsManager.instance.GetPlayerActivityInstance().Call("SetYMEventWithPara", m_EventID.ToString(), m_ParaName, m_Para.ToString());
    }
}
