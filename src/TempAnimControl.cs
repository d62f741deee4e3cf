/*
 * Writes the given string into the child object named Text and plays GameStartAnim; DestroyThis
 * removes the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TempAnimControl : MonoBehaviour {

	public void EnterAnim(string m_Text)
    {
        this.transform.Find("Text").GetComponent<Text>().text = m_Text;
        this.GetComponent<Animation>().Play("GameStartAnim");
    }

    void DestroyThis()
    {
        Destroy(this.gameObject);
    }
}
