/*
 * Renders a question card and its drag feedback. enterAnim fills the texts, portrait and button
 * labels from a QuestionSt and plays the entry animation. HideAnsButton shrinks the question and
 * both buttons to zero scale once an answer is picked. rotateQuestion maps a drag value, clamped
 * to ±200, onto panel tilt, answer-panel height and the heights of the two answer labels, and
 * resetRotateQuestion moves that value one step back toward zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionUIView : MonoBehaviour {

	private RoleModel RoleM;
	private GameObject panel;
	private float dirCurre;
	/// <summary>
	/// Amount by which each resetRotateQuestion call moves the drag value toward zero.
	/// </summary>
	private float resetRotateSpeed = 20f;
	private RectTransform answerPTrans;

	private GameObject answerL;
	private GameObject answerR;

	private QuestionModel.QuestionSt questionView;

	// Use this for initialization
	void Start () 
	{
		// Caches the objects rotateQuestion uses, so rotateQuestion must not run before Start.
		panel = transform.Find("rolePanel").gameObject;
		answerPTrans = transform.Find("rolePanel/answerPanel").GetComponent<RectTransform>();
		answerL = transform.Find("answerLeft").gameObject;
		answerR = transform.Find("answerRight").gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	// 刷新界面文本内容
	public void enterAnim(QuestionModel.QuestionSt questionCurrent)
	{
		questionView = questionCurrent;
		transform.Find ("rolePanel/roleName").GetComponent<Text> ().text = questionView.roleTitle+" "+questionView.roleName;
		transform.Find ("rolePanel/companyName").GetComponent<Text> ().text = questionView.companyName;
		GetRoleImage (questionView.roleImage);
		transform.Find("question").GetComponent<Text>().text = questionView.question;
        transform.Find("answerLeft").GetComponent<Text>().text = questionView.leftAnswer;
        transform.Find("answerRight").GetComponent<Text>().text = questionView.rightAnswer;

		// Restores the button to full scale, undoing the zero scale set by HideAnsButton on a
		// previous card.
		transform.Find ("ButtonLeft").GetComponent<RectTransform> ().localScale = Vector2.one;
		transform.Find ("ButtonLeft/Text").GetComponent<Text> ().text = questionView.leftAnswer;

		transform.Find ("ButtonRight").GetComponent<RectTransform> ().localScale = Vector2.one;
		transform.Find ("ButtonRight/Text").GetComponent<Text> ().text = questionView.rightAnswer;

		GetComponent<Animation>().Play("questionEnterAnimR");
    }
	// 显示头像
	public void GetRoleImage(int index)
	{
        transform.Find("rolePanel/roleUI/mask/role").GetComponent<RoleUIControl>().ShowImageByIndex(index);
    }
	// 选择某项时，隐藏左右按钮，不允许再次选择
	public void HideAnsButton()
	{
		transform.Find ("question").GetComponent<RectTransform> ().localScale = Vector2.zero;
		transform.Find ("ButtonLeft").GetComponent<RectTransform> ().localScale = Vector2.zero;
		transform.Find ("ButtonRight").GetComponent<RectTransform> ().localScale = Vector2.zero;
	}

	// 旋转整个对话框
	public void rotateQuestion(float dir)
	{
		float dirEver = 0f;
		// Clamps the drag to ±200; e.g. 350 is treated as 200.
		if (dir > 200f)
		{
			dirEver = 200f;
		}
		else if (dir < -200f)
		{
			dirEver = -200f;
		}
		else
		{
			dirEver = dir;
		}
		// The tilt is the drag divided by 12 with the sign flipped: 200 gives about -16.7 degrees
		// and -120 gives 10.
		panel.transform.rotation = Quaternion.Euler(0f, 0f, -dirEver / 12);
        // The panel's y position is 550 minus the absolute drag: 0 gives 550 and 200 gives 350.
        answerPTrans.anchoredPosition = new Vector2(0, 550 - 200*Mathf.Abs(dirEver)/200);
        // Setting the world rotation to zero keeps the answer panel level while its parent panel
        // tilts.
        answerPTrans.rotation = Quaternion.Euler(0f, 0f, 0f);

		// A negative drag grows the left label and a positive one grows the right. |d| = 100 gives
		// a height of 45 and 200 gives 70, while the other label stays at 15.
		if(dirEver < 0)
		{
			answerL.GetComponent<RectTransform> ().sizeDelta = new Vector2 (400f, 50 * Mathf.Abs (dirEver) / 200 + 20);
			answerR.GetComponent<RectTransform> ().sizeDelta = new Vector2 (400f, 15);

		}
		else
		{
			answerL.GetComponent<RectTransform> ().sizeDelta = new Vector2 (400f, 15);
			answerR.GetComponent<RectTransform> ().sizeDelta = new Vector2 (400f, 50 * Mathf.Abs (dirEver) / 200 + 20);
		}
    }

	//回正动作
	public void resetRotateQuestion(float dir)
	{
		dirCurre = dir;
		if (dirCurre < 0)
		{
			// Steps up by 20 without passing zero: -35 becomes -15 and -10 becomes 0. A value
			// already at zero triggers no redraw.
			dirCurre = dirCurre + resetRotateSpeed > 0 ? 0 : dirCurre + resetRotateSpeed;
			rotateQuestion(dirCurre);
		}
		if (dirCurre > 0)
		{
			dirCurre = dirCurre - resetRotateSpeed < 0 ? 0 : dirCurre - resetRotateSpeed;
			rotateQuestion(dirCurre);
		}
	}
}
