/*
 * Animates the opening panel. initUI plays the entry animation and, when SoundContrl reports sound
 * on, the attached audio, which AnimFinished stops. OutAnim records the beignUI help entry, plays
 * the button sound and then the exit animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class beginUIControl : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void initUI()
    {
        GetComponent<Animation>().Play("BeginUIEnterAnim");
        if (SoundContrl.instance.GetSoundState())
            GetComponent<AudioSource>().Play();
    }

    public void AnimFinished()
    {
        GetComponent<AudioSource>().Stop();
    }

    public void OutAnim()
    {
        UIManager.instance.SetHelpRecord(UIManager.HelpRecordEnum.beignUI);
        UIManager.instance.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
    }

    public void DestroyThis()
    {
        Destroy(gameObject);
    }
}
