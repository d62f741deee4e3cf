/*
 * Plays TopHelpEnterAnim, then uses Invoke to play TopHelpOutAnim three seconds later; isShowing
 * blocks another show until the out animation starts.
 */
using UnityEngine;


public class TopHelpControl:MonoBehaviour
{

	bool isShowing = false;
	// Use this for  initialization
	void  Start ()
    {
	}
	

    //外部强制显示
    public void ShowUI()
    {
        if (!isShowing)
        {
          
            this.GetComponent<Animation>().Play("TopHelpEnterAnim");
            WaitForOut(3f);
        }
    }

    public void WaitForOut(float time)
    {
        if (!isShowing)
        {
            // Invoke calls TopHelpOut by its string name, so renaming that method would stop the
            // panel from hiding without any compile error.
            this.Invoke("TopHelpOut", time);
            isShowing = true;
        }
    }

    public void TopHelpOut()
    {
        this.GetComponent<Animation>().Play("TopHelpOutAnim");
        isShowing = false;
    }
}
