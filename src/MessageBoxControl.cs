/*
 * Shows a one-button message box while the LvTwo state is active. EnterAnim sets the text and
 * button label and wires the button; DestroyThis removes the state and the object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MessageBoxControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    public void EnterAnim(string m_Text,string m_Choice1Txt,GameObject obj,UnityAction<GameObject> callback1)
    {
        GameManage.instance.AddGameState(GameManage.GameState.LvTwo);
        transform.Find("back/Text").GetComponent<Text>().text = m_Text;
        transform.Find("back/Button1/Text").GetComponent<Text>().text = m_Choice1Txt;
       
        // Listeners run in the order they were added, so callback1(obj) runs before OutAnim.
        // Calling EnterAnim again on the same box adds more listeners.
        if (callback1 != null)
        {
            transform.Find("back/Button1/Image").GetComponent<Button>().onClick.AddListener(()=> {
                callback1(obj);
            });
            transform.Find("back/Button1/Image").GetComponent<Button>().onClick.AddListener(OutAnim);
        }
        else
        {
            transform.Find("back/Button1/Image").GetComponent<Button>().onClick.AddListener(OutAnim);
        }

        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");       
        
    }
    
    public void DestroyThis()
    {
        // Ends the LvTwo state started in EnterAnim.
        GameManage.instance.RemoveGameState(GameManage.GameState.LvTwo);
        Destroy(gameObject);
    }
}
