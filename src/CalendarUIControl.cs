/*
 * Flips a calendar one day about every 0.03 seconds, adds a week to the game manager on every
 * seventh day, and starts the exit animation once the count passes 40. EnterAnim must run first to
 * set the label and the starting day.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarUIControl : MonoBehaviour
{
    float timeDura = 0.03f;
    float gameTime = 0;
    int dayIndex;
    Text dayTxt;
    GameManage.GameState currGameState = GameManage.GameState.LvTwo;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        gameTime += Time.deltaTime;
        if (gameTime >= timeDura)
        {

            if (dayIndex >= 1 && dayIndex <= 30)
            {
                dayTxt.text = dayIndex.ToString();
                if (dayIndex % 7 == 0) GameManage.instance.weekAdd(1);
            }
            dayIndex++;
            if(dayIndex > 40)
            {
                OutAnim();
            }
            gameTime = 0;

        }
    }

    public void EnterAnim()
    {
        GameManage.instance.AddGameState(currGameState);
        gameTime = 0;
        // Starting at -8 leaves nine blank ticks before day 1 shows. Days 7, 14, 21 and 28 each
        // add one week.
        dayIndex = -8;
        dayTxt = transform.Find("back/day").GetComponent<Text>();
        this.GetComponent<Animation>().Play("UIEnterAnim");
    }
    void OutAnim()
    {
        this.GetComponent<Animation>().Play("UIOutAnim");
    }

    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(currGameState);
        UIManager.instance.RefresQuestions();
        Destroy(this.gameObject);
    }
}
