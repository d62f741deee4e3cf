/*
 * Drives one question card. showUI takes the next pending question from QuestionModel, drops any
 * that fail isQuestionHit, registers the survivor with BossModel and hands it to QuestionUIView
 * for display. Pointer events on the left and right buttons preview an answer's results through
 * UIManager, and a release over a button commits that answer through ActionLeftAns or
 * ActionRightAns. Those methods apply the answer's effects, record triggers, advance the week and
 * play the exit animation. destroyCurrentQuestion then removes the question from the pending list,
 * saves, and shows the next question or returns to the boss screen before destroying this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionUIControl : MonoBehaviour {
	public enum ButtonState
	{
		Normal,
		Highlighted,
		Pressed,
		Disabled,
	}

	public float				limitDir = 200f;
	
	private QuestionUIView 		questionView;
	private QuestionModel		questionModel;
	public Vector3 				startPos;
	public Vector3				direction;
	
	private QuestionModel.QuestionSt questionCurrent;
	private UIManager uiManager;
	private GameManage gameM;
	private BossModel BossM;

	private bool isSeclected = false;
	
	/// <summary>
	/// Which button the pointer is over or pressing: 0 none, 1 left, 2 right. OnButtonUp uses it to
	/// decide which answer a release commits.
	/// </summary>
	private int CurrButtonNum = 0;
	/// <summary>
	/// Set by a press and cleared by a release, so dragging onto a button while held shows Pressed
	/// rather than Highlighted.
	/// </summary>
	private bool isButtonDown = false;


	
	// Use this for initialization
	void Start () {	
		// These lookups go by object name, so objects named exactly like this must exist in the
		// scene before Start runs.
		questionView = GetComponent<QuestionUIView>();
		questionModel = GameObject.Find("questionModel").GetComponent<QuestionModel>();
		uiManager = GameObject.Find("uiManager").GetComponent<UIManager>();
		gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
		BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
	}
	
	// Update is called once per frame
	void Update () {

	}


	// 显示Question界面
	public void showUI() 
	{
		// Resolved again here rather than relying on the reference cached in Start.
		BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
		// With nothing pending, the message box appears only if an object tagged BossUI exists,
		// and the card closes either way.
		if (QuestionModel.instance.PendingQuestionsList.Count > 0)
		{
			questionCurrent = GameObject.Find("questionModel").GetComponent<QuestionModel>().getQuestionDataInPend();
		}
		else
		{
			Debug.Log("RemoveQuestionInPend = 0");
			if (GameObject.FindGameObjectWithTag("BossUI"))
			{
				UIManager.instance.ShowMessageBox("这些问题员工自己解决了...", "确认", UIManager.instance.gameObject, obj =>
				{
					return;
				});
			}
			destroyCurrentQuestion();
			return;
		}

		bool questionPass = QuestionModel.instance.isQuestionHit(questionCurrent);

		// Each question that fails isQuestionHit is removed from the pending list before the next
		// one is fetched. The loop ends either at a passing question or when the list is empty.
		while (!questionPass)
		{
			QuestionModel.instance.RemoveQuestionInPend(questionCurrent.index);
			if (QuestionModel.instance.PendingQuestionsList.Count > 0)
			{
				questionCurrent = QuestionModel.instance.getQuestionDataInPend();
				questionPass = QuestionModel.instance.isQuestionHit(questionCurrent);

			}
			else
			{
				Debug.Log("RemoveQuestionInPend = 0");
				if (GameObject.FindGameObjectWithTag("BossUI"))
				{
					UIManager.instance.ShowMessageBox("这些问题员工自己解决了...", "确认", UIManager.instance.gameObject, obj =>
						{
                            // Unlike the empty case above, confirming this box also adds the Boss
                            // game state.
                            GameManage.instance.AddGameState(GameManage.GameState.Boss);
						});
				}
				questionPass = true;
				destroyCurrentQuestion();
				return;
			}
		}

		// Registration with BossModel happens only after a passing question has been found.
		BossM.AddEvent(questionCurrent.index);
		BossM.AddRoleName(questionCurrent.roleName);
		isSeclected = false;
		
		// The standardized question replaces questionCurrent, so the view and both answer actions
		// use this copy.
		questionCurrent = QuestionModel.instance.standardQuestion(questionCurrent);
		GetComponent<QuestionUIView>().enterAnim(questionCurrent);
    }


	// 销毁
	public void destroyCurrentQuestion()
	{
        // Removal comes before playNextQuestion so that its count check sees only the questions
        // that remain.
        QuestionModel.instance.RemoveQuestionInPend(questionCurrent.index);

        // 保存事件状态
        SaveDataModel.SaveData();

        playNextQuestion();
		Destroy(gameObject);
	}


	void playNextQuestion()
	{
        if (QuestionModel.instance.PendingQuestionsList.Count > 0){
			uiManager.ShowNextQuestion();
		}
		else
		{
			// When no questions remain, the Question state is dropped and the UI goes back to the
			// boss screen.
			GameManage.instance.RemoveGameState(GameManage.GameState.Question);

            //处理完QA要回到boss界面，
            GameManage.instance.ChangeUIToBoss();
            UIManager.instance.RefresQuestions();
            UIManager.instance.ShowBossQuestionAt(false);
		}		
	}

	/// <summary>
	/// A number below 1 is ignored, 1 targets the left button, and any larger number targets the
	/// right. The trigger name is the enum name, so the Animator needs triggers named Normal,
	/// Highlighted, Pressed and Disabled.
	/// </summary>
	public void SetButtonState (int m_ButtonNum,ButtonState m_ButtonState) {
		if (m_ButtonNum < 1) {
			return;
		}
		if (m_ButtonNum == 1)
		{
			transform.Find("ButtonLeft/Button").GetComponent<Animator>().SetTrigger(m_ButtonState.ToString());
		}
		else
		{
			transform.Find("ButtonRight/Button").GetComponent<Animator>().SetTrigger(m_ButtonState.ToString());
		}
	}




	/// <summary>
	/// Pressing only previews the left answer; nothing is committed until release.
	/// </summary>
	public void OnLeftButtonDown() {
		CurrButtonNum = 1;
		isButtonDown = true;

		SetButtonState(CurrButtonNum,ButtonState.Pressed);

		ShowLeftAns();
	}


	public void OnLeftButtonUp() {

		CurrButtonNum = 0;
		isButtonDown = false;
		SetButtonState(1,ButtonState.Normal);

		// Firing an employee needs confirmation. If the player declines, nothing happens and both
		// buttons stay available.
		if (questionCurrent.leftCallBack == "RemoveEmploy") {
			
			UIManager.instance.ShowChoiceBoxUI(
				"你确定要开除"+questionCurrent.leftBCstring1+"吗？",
				"确定",
				"不要", 
				new GameObject(), 
				delegate(GameObject obj)
				{
					// The buttons are hidden only inside the confirm callback, so a cancelled
					// dialog leaves the card usable.
					questionView.HideAnsButton();
					ActionLeftAns();
				}, null);

			return;
		}
		questionView.HideAnsButton();
		ActionLeftAns();
	}

	/// <summary>
	/// Hovering previews the left answer; the visual state depends on whether a press is still held
	/// from elsewhere.
	/// </summary>
	public void OnLeftButtonEnter() {
		
		CurrButtonNum = 1;
		if (isButtonDown)
		{
			SetButtonState(CurrButtonNum,ButtonState.Pressed);
		}
		else
		{
			SetButtonState(CurrButtonNum,ButtonState.Highlighted);
		}

		ShowLeftAns();

		
	}


	public void OnLeftButtonExit() {
		
		CurrButtonNum = 0;
		SetButtonState(1,ButtonState.Normal);

		// This is the same reset call that ClearShowAns makes, with 1500 in the third slot.
		uiManager.showAnswerResult(0, 0, 1500, 0, 0);
		ClearShowAns();
	}




	public void OnRightButtonDown() {
		
		CurrButtonNum = 2;
		isButtonDown = true;

		SetButtonState(CurrButtonNum,ButtonState.Pressed);

		ShowRightAns();
	}

	public void OnRightButtonUp() {
		
		CurrButtonNum = 0;
		isButtonDown = false;

		SetButtonState(2,ButtonState.Normal);
		
		if (questionCurrent.rightCallBack == "RemoveEmploy") {
			
			UIManager.instance.ShowChoiceBoxUI(
				"你确定要开除"+questionCurrent.rightBCstring1+"吗？",
				"确定",
				"不要", 
				new GameObject(), 
				delegate(GameObject obj)
				{
					questionView.HideAnsButton();
					ActionRightAns();
				}, null);

			return;
		}
		
		questionView.HideAnsButton();
		ActionRightAns();
	}

	public void OnRightButtonEnter() {
		
		CurrButtonNum = 2;
		if (isButtonDown)
		{
			SetButtonState(CurrButtonNum,ButtonState.Pressed);
		}
		else
		{
			SetButtonState(CurrButtonNum,ButtonState.Highlighted);
		}

		ShowRightAns();

		
	}


	public void OnRightButtonExit() {

		CurrButtonNum = 0;
		SetButtonState(2,ButtonState.Normal);

		ClearShowAns();
	}



	/// <summary>
	/// Sends a release to whichever button the pointer is currently over. A release outside both
	/// buttons (case 0) only clears the press and commits nothing.
	/// </summary>
	public void OnButtonUp() {
		switch (CurrButtonNum)
		{
			case 0:
				isButtonDown = false;
				break;

			case 1:
				OnLeftButtonUp();
				break;

			case 2:
				OnRightButtonUp();
				break;
		}
	}







	/// <summary>
	/// Passes leftResult entries in the order 0, 1, 5, 3, 2; entry 4 is not shown. The array
	/// therefore needs at least six entries.
	/// </summary>
	public void ShowLeftAns() 
	{
		uiManager.showAnswerResult(
			questionCurrent.leftResult[0],
            questionCurrent.leftResult[1],
            questionCurrent.leftResult[5],
            questionCurrent.leftResult[3],
            questionCurrent.leftResult[2]);
	}

	public void ShowRightAns() 
	{
		uiManager.showAnswerResult(
			questionCurrent.rightResult[0],
			questionCurrent.rightResult[1],
			questionCurrent.rightResult[5],
			questionCurrent.rightResult[3],
            questionCurrent.rightResult[2]);
	}

	public void ClearShowAns() 
	{
		uiManager.showAnswerResult(0, 0, 1500, 0, 0);
	}



	public void ActionLeftAns() 
	{
		// The literal string "Null" means the answer has no callback.
		if (questionCurrent.leftCallBack != "Null") 
		{
			questionModel.callback(
				questionCurrent.leftCallBack, 
				questionCurrent.leftResult,
				questionCurrent.leftBCstring1,
				questionCurrent.leftBCstring2,
				questionCurrent.leftBCNum1,
				questionCurrent.leftBCNum2,
				questionCurrent.leftBCNum3,
				questionCurrent.leftBCNum4,
				questionCurrent.leftBCNum5);
		}

		questionModel.changeAllData(
			questionCurrent.Plat, 
			questionCurrent.leftResult,
			questionCurrent.forPara,
			questionCurrent.addWeek);

		// The preview is reset with all zeros here, unlike ClearShowAns, which passes 1500 in the
		// third slot.
		uiManager.showAnswerResult(0, 0, 0, 0, 0);

        if(questionCurrent.eventType == QuestionModel.EventType.Question)
        {
            // The left answer of question index 5 records code 10. gameM.weekCurr is read before
            // weekAdd is called below.
            questionModel.setTigger(questionCurrent.index * 2, gameM.weekCurr);
        }
        else if (questionCurrent.eventType == QuestionModel.EventType.WorldEvent)
        {
            // World events record the choice as 1 for left and 2 for right, against the event's
            // own index.
            questionModel.AddEventToGameTigger(questionCurrent.index, 1);
        }
        

		BossM.AddSpecial(questionCurrent.index * 2);
		gameM.weekAdd(questionCurrent.addWeek);

		SoundContrl.instance.PlaySound(SoundContrl.SoundEnum.QuestionOut);

		GetComponent<Animation> ().Play ("questionLeftOutAnim");

		isSeclected = true;
	}

	public void ActionRightAns() 
	{
		if (questionCurrent.rightCallBack != "Null") 
		{
			questionModel.callback(
				questionCurrent.rightCallBack, 
				questionCurrent.rightResult,
				questionCurrent.rightBCstring1,
				questionCurrent.rightBCstring2,
				questionCurrent.rightBCNum1,
				questionCurrent.rightBCNum2,
				questionCurrent.rightBCNum3,
				questionCurrent.rightBCNum4,
				questionCurrent.rightBCNum5);
		}
		
		//游戏上线
		if ((questionCurrent.index*2+1) == 37)
		{
			QuestionModel.gameStage = QuestionModel.Stage.Opera;
			uiManager.ShowTempAnim("游戏上线");
		}

		questionModel.changeAllData(
			questionCurrent.Plat, 
			questionCurrent.rightResult,
			questionCurrent.forPara,
			questionCurrent.addWeek);

		uiManager.showAnswerResult(0, 0, 0, 0, 0);

        if (questionCurrent.eventType == QuestionModel.EventType.Question)
        {
            // The right answer's code is the left code plus one, e.g. 11 for index 5.
            questionModel.setTigger(questionCurrent.index * 2 + 1, gameM.weekCurr);
        }
        else if (questionCurrent.eventType == QuestionModel.EventType.WorldEvent)
        {
            questionModel.AddEventToGameTigger(questionCurrent.index, 2);
        }

		BossM.AddSpecial(questionCurrent.index * 2 + 1);
		gameM.weekAdd(questionCurrent.addWeek);

		SoundContrl.instance.PlaySound(SoundContrl.SoundEnum.QuestionOut);

		GetComponent<Animation> ().Play ("questionRightOutAnim");

		isSeclected = true;
	}

}
