/*
 * Shows a notice panel. Confirming it sets SDKManager.IsShowUnderageUI, plays the button sound and
 * the exit animation, and DestroyThis then removes the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnderageUIControl : MonoBehaviour {

    void Start () {
		
	}
	
	void Update () {
		
	}

    public void EnterAnim()
    {
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void OutAnim()
    {
        GameObject.Find("uiManager").GetComponent<UIManager>().PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }

    public void OnOKButton()
    {
        SDKManager.IsShowUnderageUI = true;
        OutAnim();
    }

    public void DestroyThis()
    {
        Destroy(gameObject);
    }
}
