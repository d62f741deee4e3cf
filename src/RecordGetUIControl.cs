/*
 * Shows a popup with a special's text and reward, plays its enter animation and, three seconds
 * later, its out animation; DestroyThis removes the popup object.
 */
using UnityEngine;

public class RecordGetUIControl : MonoBehaviour
{
    // Start is called before the first frame update

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void enterAnim(BossModel.SpecialSt m_Special)
    {
        transform.Find("mask/Gen/Text").GetComponent<UnityEngine.UI.Text>().text = m_Special.text;
        // The reward is rounded to a whole number after a plus, e.g. 12.6 shows as +13.
        transform.Find("mask/Gen/num").GetComponent<UnityEngine.UI.Text>().text = " +" + m_Special.reward.ToString("f0");

        GetComponent<Animation>().Play("RecordGetEnterAnim");

        Invoke("OutAnim", 3.0f);
    }
    public void OutAnim()
    {
        GetComponent<Animation>().Play("RecordGetOutAnim");
    }
    public void DestroyThis()
    {
        Destroy(gameObject);
    }
}
