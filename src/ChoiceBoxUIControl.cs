/*
 * Shows a two-choice dialog. EnterAnim pushes the LvTwo state, writes the prompt and button texts,
 * and wires each button to pass obj to its callback and then close through OutAnim. DestroyThis
 * pops LvTwo and removes the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ChoiceBoxUIControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void EnterAnim(string m_Text, string m_Choice1Txt,string m_Choice2Txt, GameObject obj, UnityAction<GameObject> callback1, UnityAction<GameObject> callback2)
    {
        GameManage.instance.AddGameState(GameManage.GameState.LvTwo);
        transform.Find("back/Text").GetComponent<Text>().text = m_Text;
        transform.Find("back/Button1/Text").GetComponent<Text>().text = m_Choice1Txt;
        // Listeners are only ever added here, so calling EnterAnim twice on one object attaches
        // every action twice.
        if (callback1 != null)
        {
            // UnityEvent listeners run in the order they were added, so the callback receives obj
            // before the exit animation starts. A null callback only closes the dialog.
            transform.Find("back/Button1/Image").GetComponent<Button>().onClick.AddListener(() => { callback1(obj); });
            transform.Find("back/Button1/Image").GetComponent<Button>().onClick.AddListener(OutAnim);
        }
        else
        {
            transform.Find("back/Button1/Image").GetComponent<Button>().onClick.AddListener(OutAnim);
        }

        transform.Find("back/Button2/Text").GetComponent<Text>().text = m_Choice2Txt;
        if (callback2 != null)
        {
            transform.Find("back/Button2/Image").GetComponent<Button>().onClick.AddListener(() => { callback2(obj); });
            transform.Find("back/Button2/Image").GetComponent<Button>().onClick.AddListener(OutAnim);
        }
        else
        {
            transform.Find("back/Button2/Image").GetComponent<Button>().onClick.AddListener(OutAnim);
        }


        this.GetComponent<Animation>().Play("UIEnterAnim");
    }
    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        this.GetComponent<Animation>().Play("UIOutAnim");
    }
    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.LvTwo);
        Destroy(gameObject);
    }
}
