/*
 * Runs a park scene on a UI canvas. It filters a bank of scripted park characters by world time,
 * week, person data, question data, profit and triggered questions, draws some of them by weight,
 * adds random passersby, and walks every role along a path of points, pausing at each point for a
 * time chosen by that point's action. Update drives three timers: one toggles a traffic light, one
 * steps movement about every 0.03 seconds and then reorders drawing by height, and one rolls once
 * a second to spawn passersby or cars. Roles and cars are stored as structs in lists, so every
 * change is written back by index. Car state lives in CarStateList and is read or replaced through
 * the public car and light methods near the end.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ParkControl : MonoBehaviour
{
    /// <summary>
    /// PersonM and QuestionM are both fetched from the same "questionModel" object in Start.
    /// </summary>
    PersonModel PersonM;
    GameManage GameM;
    QuestionModel QuestionM;
    /// <summary>
    /// Candidates that passed every filter in GetParkInfoList; extractParkInfo removes each one it
    /// draws, so no candidate is drawn twice.
    /// </summary>
    public List<MovePath> ParkInfoLookUpList = new List<MovePath>();
    /// <summary>
    /// Roles currently in the scene. MovePath is a struct, so code that edits an element must
    /// assign the copy back to RoleMoveList[i] or the change is lost.
    /// </summary>
    public List<MovePath> RoleMoveList = new List<MovePath>();

    /// <summary>
    /// Caps how many candidates extractParkInfo draws, and is checked in Update before a passerby
    /// is spawned.
    /// </summary>
    int PersonCountMax = 8;
    public GameObject rolePre;
    /// <summary>
    /// Raised by AddPasserby and extractParkInfo, lowered only when a path ends with the Remove
    /// result in MoveToGoal.
    /// </summary>
    int PersonOnScence = 0;

    float InitV_Height = 200f;

    float G = 50f;

    /// <summary>
    /// Seconds since the last movement step. MoveToGoal reads it before Update resets it, so it
    /// also serves as the elapsed time added to each role's wait counter.
    /// </summary>
    public float gameTime;
    /// <summary>
    /// Seconds spent in the current light phase; LightTime minus this is the time left before the
    /// next toggle.
    /// </summary>
    public float currLightTime;
    public float LightTime = 10f;
    public bool LightState = true;

    public GameObject CarPre;

    public GameObject CatPre;
    public GameObject ComputerPre;

    /// <summary>
    /// Car snapshot kept by value; UpdateCarState finds the stored copy by index and replaces it.
    /// </summary>
    public struct CarState
    {
        public int index;
        public Vector2 curPos;
        public float speed;
        public float waitTime;
    };

    /// <summary>
    /// Next car index to hand out, so indices stay unique until clearData resets it.
    /// </summary>
    int CarIndexMax = 0;
    int CarCountMax = 3;
    /// <summary>
    /// Seconds between spawn rolls in Update; CurrCDtime counts toward it.
    /// </summary>
    float CDtime = 1;
    float CurrCDtime = 0;
    public List<CarState> CarStateList = new List<CarState>();
    // Use this for initialization
    void Start()
    {
        // Both lookups target the same scene object, so it must carry both PersonModel and
        // QuestionModel components.
        PersonM = GameObject.Find("questionModel").GetComponent<PersonModel>();
        GameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        QuestionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();

        // Order matters: counters are reset, candidates are filtered, drawn and joined by one
        // passerby, and only then does ShowRoleAll create objects for every list entry that has
        // none yet.
        clearData();
        GetParkInfoList();
        extractParkInfo();
        AddPasserby();
        ShowRoleAll();
        ShowLightState(LightState);

        int l_enum = 50001; //对话后激励视频解锁
        // A reward video for the park dialogue is loaded only when SpecialEventModel.AdsLoadCheck
        // accepts this id and the value 20; the callback only logs the returned code.
        if (SpecialEventModel.instance.AdsLoadCheck(l_enum, 20, AdsManager.VideoSceneName.ParkDailog))
            AdsManager.instance.loadRewardVideo(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.ParkDailog), (string l_code) =>
            {
                Debug.Log("Do Load.callback " + l_code);
            }); //加载广告
    }

    // Update is called once per frame
    void Update()
    {
        // All three timers advance by the frame time but are checked and reset independently
        // below.
        gameTime += Time.deltaTime;
        currLightTime += Time.deltaTime;
        CurrCDtime += Time.deltaTime;

        if (currLightTime > LightTime)
        {
            // The light flips each time LightTime passes; the counter restarts at 0, so any
            // overshoot from the last frame is dropped.
            LightState = !LightState;
            ShowLightState(LightState);
            currLightTime = 0;
        }

        // Movement runs in fixed-size steps, not once per frame: role speeds are distances per
        // step. At 60 frames per second (about 0.0167 s each), gameTime reaches 0.033 after two
        // frames, so a step happens every second frame.
        if (gameTime > 0.03f)
        {
            MoveToGoal();
            SetSibling();
            gameTime = 0;
        }

        if (CurrCDtime > CDtime)
        {
            CurrCDtime = 0;
            // The int overload excludes 100, so roll is 0 to 99. Because both tests use the same
            // roll, any roll below 20 also meets the passerby test: a car spawns only on a roll
            // that also tries to add a passerby.
            int roll = UnityEngine.Random.Range(0, 100);
            if (roll < 80 && PersonOnScence < PersonCountMax)
            {
                AddPasserby();
                ShowRoleAll();
            }
            if (roll < 20 && CarStateList.Count < CarCountMax)
            {
                AddCar();
            }
        }
    }
    /// <summary>
    /// Resets the counters and the car list only; RoleMoveList is left as is, and GetParkInfoList
    /// clears its own list.
    /// </summary>
    public void clearData()
    {
        PersonOnScence = 0;
        CarIndexMax = 0;
        CarStateList.Clear();
    }
    /// <summary>
    /// Each bank entry must pass every test in turn: world time, week, every person data value,
    /// every current question data value, profit, all preQuestions triggered, no repelQuestions
    /// triggered, and at least one paraPreQuestions entry triggered when that list is not empty. An
    /// entry that passes becomes a MovePath at its path's first point.
    /// </summary>
    public void GetParkInfoList()
    {
        ParkInfoLookUpList.Clear();
        for (int i = 0; i < PersonM.RoleParkBank.Count; i++)
        {
            bool isAdd = true;
            // isInRange treats a maximum of -1 as having no upper bound, so the same convention
            // applies to every range checked here.
            if (!isInRange(GameM.GetWorldTime(), PersonM.RoleParkBank[i].timeMin, PersonM.RoleParkBank[i].timeMax))
            {
                isAdd = false;
            }
            if (isAdd)
            {
                if (!isInRange(GameM.weekCurr, PersonM.RoleParkBank[i].weekMin, PersonM.RoleParkBank[i].weekMax))
                {
                    isAdd = false;
                }
                if (isAdd)
                {
                    PersonModel.PersonSt per = PersonM.GetPersonByIndex(PersonM.RoleParkBank[i].roleIndex);

                    for (int j = 0; j < PersonModel.PersonDataCount; j++)
                    {
                        // The loop keeps running after a failure, but isAdd is never set back to
                        // true, so one out-of-range value rejects the entry.
                        if (!isInRange(per.Data[j], PersonM.RoleParkBank[i].PersonData[j, 0], PersonM.RoleParkBank[i].PersonData[j, 1]))
                        {
                            isAdd = false;
                        }
                    }
                    if (isAdd)
                    {
                        for (int j = 0; j < QuestionModel.dataCount; j++)
                        {
                            if (!isInRange(QuestionModel.currentData[j], PersonM.RoleParkBank[i].limitData[j, 0], PersonM.RoleParkBank[i].limitData[j, 1]))
                            {
                                isAdd = false;
                            }
                        }
                        if (isAdd)
                        {
                            // A profitMax of -1 means only the minimum applies, the same
                            // convention isInRange uses.
                            if (PersonM.RoleParkBank[i].profitMax == -1)
                            {
                                if (QuestionModel.instance.GameProfit < PersonM.RoleParkBank[i].profitMin)
                                {
                                    isAdd = false;
                                }
                            }
                            else
                            {
                                if (QuestionModel.instance.GameProfit < PersonM.RoleParkBank[i].profitMin ||
                                    QuestionModel.instance.GameProfit > PersonM.RoleParkBank[i].profitMax)
                                {
                                    isAdd = false;
                                }
                            }
                            // These checks run even when the profit test failed; they can only
                            // clear isAdd, never restore it.
                            if (PersonM.RoleParkBank[i].preQuestions.Count > 0)
                            {
                                foreach (QuestionModel.tiggerType type in PersonM.RoleParkBank[i].preQuestions)
                                {
                                    if (!QuestionModel.instance.isTiggerQuestion(type))
                                    {
                                        isAdd = false;
                                        break;
                                    }
                                }
                            }
                            if (isAdd)
                            {
                                if (PersonM.RoleParkBank[i].repelQuestions.Count > 0)
                                {
                                    foreach (QuestionModel.tiggerType type in PersonM.RoleParkBank[i].repelQuestions)
                                    {
                                        if (QuestionModel.instance.isTiggerQuestion(type))
                                        {
                                            isAdd = false;
                                            break;
                                        }
                                    }
                                }
                                if (isAdd)
                                {
                                    bool[] isTigger = new bool[PersonM.RoleParkBank[i].paraPreQuestions.Count];

                                    if (PersonM.RoleParkBank[i].paraPreQuestions.Count > 0)
                                    {
                                        for (int k = 0; k < PersonM.RoleParkBank[i].paraPreQuestions.Count; k++)
                                        {
                                            // The loop stops at the first triggered question, so
                                            // later slots keep their default false. Example: with
                                            // [A, B, C] and only B triggered, isTigger ends as
                                            // [false, true, false] and the entry passes.
                                            if (QuestionModel.instance.isTiggerQuestion(PersonM.RoleParkBank[i].paraPreQuestions[k]))
                                            {
                                                isTigger[k] = true;
                                                break;
                                            }
                                            else
                                            {
                                                isTigger[k] = false;
                                            }
                                        }

                                        // bTigger is true if any slot is true, so this is an
                                        // any-of test over paraPreQuestions.
                                        bool bTigger = false;
                                        for (int K = 0; K < isTigger.Length; K++)
                                        {
                                            if (isTigger[K])
                                            {
                                                bTigger = true;
                                            }

                                        }
                                        if (!bTigger)
                                        {
                                            isAdd = false;
                                        }
                                    }
                                    if (isAdd)
                                    {
                                        // waitTime and AnimState keep their defaults of 0, so a
                                        // drawn character starts walking on the first step after a
                                        // zero wait.
                                        MovePath temp = new MovePath();

                                        temp.weight = PersonM.RoleParkBank[i].weight;
                                        temp.role = per;
                                        temp.movePath = PersonM.GetMoveInfoByIndex(PersonM.RoleParkBank[i].movePathIndex);
                                        temp.speed = PersonM.RoleParkBank[i].speed;
                                        temp.Func = PersonM.RoleParkBank[i].Func;

                                        //0为起始位置
                                        temp.posIndex = 0;
                                        // The path needs at least one position. With only one,
                                        // goalPos stays at its default and isMove is false, so the
                                        // role stands still.
                                        temp.currPos = temp.movePath.postionlist[temp.posIndex];

                                        if (temp.movePath.postionlist.Count > 1)
                                        {
                                            temp.goalPos = temp.movePath.postionlist[temp.posIndex + 1];
                                            temp.isMove = true;
                                        }
                                        else
                                        {
                                            temp.isMove = false;
                                        }

                                        ParkInfoLookUpList.Add(temp);

                                    }
                                }

                            }

                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Both bounds are inclusive, and a Max of exactly -1 removes the upper bound. Example: Data 5
    /// and Min 3 give true with Max -1, and false with Max 4.
    /// </summary>
    public bool isInRange(float Data, float Min, float Max)
    {
        if (Max == -1)
        {
            if (Data >= Min)
            {
                return true;
            }
        }
        else
        {
            if (Data >= Min && Data <= Max)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds a random person on a random path and adds it straight to RoleMoveList, so its weight
    /// is never used in a draw. ShowRoleAll must run afterwards to give it a scene object.
    /// </summary>
    public void AddPasserby()
    {
        MovePath temp = new MovePath();

        temp.weight = 10;
        temp.speed = UnityEngine.Random.Range(3f, 5f);
        temp.role = PersonM.GetRandPerson();
        // The string "Null" tells ShowRoleAll not to invoke any method for this role.
        temp.Func = "Null";

        temp.movePath = PersonM.GetRandMoveInfo();

        //0为起始位置
        temp.posIndex = 0;
        // The path's ActionList must have an entry at index 0; that action sets how long the
        // passerby waits before leaving the first point.
        temp.waitTime = WaitAction(temp.movePath.ActionList[0], temp.speed);
        temp.currTime = 0;
        temp.currPos = temp.movePath.postionlist[temp.posIndex];
        if (temp.movePath.postionlist.Count > 1)
        {
            temp.goalPos = temp.movePath.postionlist[temp.posIndex + 1];
            temp.AnimState = 1;
            temp.isMove = true;
        }
        else
        {
            temp.AnimState = 0;
            temp.isMove = false;

        }

        PersonOnScence++;

        RoleMoveList.Add(temp);
    }
    /// <summary>
    /// Draws min(PersonCountMax, candidate count) entries without replacement. Each draw sums the
    /// remaining weights, picks a random value below that sum, then walks the list from the end and
    /// takes the first entry at which the running sum exceeds it.
    /// </summary>
    public void extractParkInfo()
    {
        int ExtractCount = PersonCountMax > ParkInfoLookUpList.Count ? ParkInfoLookUpList.Count : PersonCountMax;
        for (int count = 0; count < ExtractCount; count++)
        {
            float currWeight = 0;
            foreach (MovePath mov in ParkInfoLookUpList)
            {
                currWeight += mov.weight;
            }
            float rand = UnityEngine.Random.Range(0, currWeight);
            currWeight = 0;
            // Example: weights [2, 3, 5] give a total of 10. Walking from the end, the running
            // sums are 5, 8, 10, so a roll of 6.1 picks index 1. If all weights are 0, nothing
            // exceeds the roll and that draw adds no one.
            for (int i = ParkInfoLookUpList.Count - 1; i >= 0; i--)
            {
                currWeight += ParkInfoLookUpList[i].weight;
                if (currWeight > rand)
                {
                    PersonOnScence++;
                    RoleMoveList.Add(ParkInfoLookUpList[i]);
                    ParkInfoLookUpList.Remove(ParkInfoLookUpList[i]);
                    break;
                }
            }

        }
    }
    /// <summary>
    /// Creates a UI object only for entries whose roleObj is still null, so calling it again after
    /// adding roles only builds the new ones.
    /// </summary>
    public void ShowRoleAll()
    {
        for (int i = 0; i < RoleMoveList.Count; i++)
        {
            if (RoleMoveList[i].roleObj == null)
            {
                GameObject move = Instantiate(rolePre, Vector2.zero, Quaternion.identity);
                move.transform.SetParent(GameObject.Find("Canvas/Gen/ParkUI/Image/Role").transform, false);
                move.name = "roleGen";
                move.transform.SetAsLastSibling();
                GameObject roleObj = move.transform.Find("role").gameObject;
                roleObj.GetComponent<RoleUIControl>().ShowImageByIndex(RoleMoveList[i].role.image);
                roleObj.GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
                move.GetComponent<RectTransform>().localPosition = RoleMoveList[i].movePath.postionlist[0];
                // The click handler captures this local copy, so the dialogue always shows the
                // role this object was built for, even after the list is re-sorted.
                MovePath roleMoveTemp = RoleMoveList[i];
                roleObj.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    UIManager.instance.PlayOnButtonAudio();
                    UIManager.instance.ShowPersonDialogue(roleMoveTemp.role);
                });


                roleMoveTemp.roleObj = move;
                if (roleMoveTemp.Func != "Null")
                {
                    // Func is called by name on this component; Cat and Computer below are methods
                    // it can name.
                    Invoke(roleMoveTemp.Func, 0);
                }

                // Writes the copy with its new roleObj back into the list; without it, the entry
                // would stay null and get another object on the next call.
                RoleMoveList[i] = roleMoveTemp;
            }


        }
    }
    public void ShowNewRole(MovePath index)
    {

    }

    /// <summary>
    /// Advances every role by one step. The list is walked backwards so that removals do not skip
    /// entries, and each role first waits out waitTime, then moves up to speed units toward
    /// goalPos, and on arrival either advances to the next point or applies the path's end result.
    /// </summary>
    public void MoveToGoal()
    {
        for (int i = RoleMoveList.Count - 1; i >= 0; i--)
        {
            // Entries whose scene object has been destroyed compare equal to null and are dropped
            // here without changing PersonOnScence.
            if (RoleMoveList[i].roleObj == null)
            {
                RoleMoveList.Remove(RoleMoveList[i]);

                continue;
            }
            MovePath mp = RoleMoveList[i];
            if (mp.currTime < mp.waitTime)
            {
                // Adds the time since the last step, not the frame time, because Update calls this
                // before resetting gameTime.
                mp.currTime += gameTime;
                mp.AnimState = 0;
                SetAnim(mp.roleObj.transform.Find("role").gameObject, mp.AnimState);
                RoleMoveList[i] = mp;

                continue;
            }
            // Roles with isMove false finish their wait and then stay where they are.
            if (RoleMoveList[i].isMove)
            {
                if (mp.currTime >= mp.waitTime)
                {
                    mp.currTime = 0;
                    mp.waitTime = 0;
                    mp.AnimState = 1;
                    SetAnim(mp.roleObj.transform.Find("role").gameObject, mp.AnimState);
                }
                Vector2 nextPos = new Vector2();
                // The crowding check runs only when the goal is more than one step but less than
                // three steps away. Example: with speed 4, distances between 4 and 12 qualify.
                if ((mp.goalPos - mp.currPos).magnitude > mp.speed)
                {
                    if ((mp.goalPos - mp.currPos).magnitude < 3 * mp.speed)
                    {
                        // If another role aims at exactly the same point, this goal is shifted 8
                        // to 15 units on each axis, each side chosen with equal chance, because
                        // the int roll of -10 to 9 is non-negative half the time.
                        if (isGoalPosHasPerson(i, mp.goalPos))
                        {
                            float xoffset;
                            if (UnityEngine.Random.Range(-10, 10) >= 0)
                            {
                                xoffset = UnityEngine.Random.Range(8f, 15f);
                            }
                            else
                            {
                                xoffset = UnityEngine.Random.Range(-15f, -8f);
                            }
                            float yoffset;
                            if (UnityEngine.Random.Range(-10, 10) >= 0)
                            {
                                yoffset = UnityEngine.Random.Range(8f, 15f);
                            }
                            else
                            {
                                yoffset = UnityEngine.Random.Range(-15f, -8f);
                            }
                            mp.goalPos = new Vector2(mp.goalPos.x + xoffset, mp.goalPos.y + yoffset);
                        }
                    }

                }
                // Takes a full step of length speed along the direction to the goal, or snaps onto
                // the goal once it is within one step.
                if ((mp.goalPos - mp.currPos).magnitude > mp.speed)
                {
                    nextPos = mp.currPos + (mp.goalPos - mp.currPos).normalized * mp.speed;
                    mp.currPos = nextPos;
                    mp.roleObj.GetComponent<RectTransform>().localPosition = new Vector2(mp.currPos.x, mp.currPos.y + mp.offsetHight);
                    RoleMoveList[i] = mp;
                    continue;
                }
                else
                {
                    nextPos = mp.goalPos;
                    mp.currPos = nextPos;
                    mp.roleObj.GetComponent<RectTransform>().localPosition = mp.currPos;
                    RoleMoveList[i] = mp;

                    // posIndex is the last point reached and the goal is posIndex + 1. Example:
                    // with 4 points, arrivals at points 1 and 2 advance posIndex to 1 and 2, and
                    // arrival at point 3 fails 2 < 2 and falls through to the path result.
                    if (mp.posIndex < mp.movePath.postionlist.Count - 2)
                    {
                        mp.posIndex++;
                        mp.goalPos = mp.movePath.postionlist[mp.posIndex + 1];
                        mp.AnimState = 0;
                        // The wait at a point comes from the action stored for that point's index.
                        mp.waitTime = WaitAction(mp.movePath.ActionList[mp.posIndex], mp.speed, mp.roleObj);
                        mp.currTime = 0;

                        RoleMoveList[i] = mp;
                        continue;
                    }
                    else
                    {
                        switch (mp.movePath.Result)
                        {
                            case PersonModel.moveResult.circle:
                                {
                                    mp.goalPos = mp.movePath.postionlist[0];
                                    // Setting posIndex to -1 means that on reaching point 0 the
                                    // test -1 < count - 2 passes, so posIndex becomes 0, the goal
                                    // becomes point 1, and the loop repeats.
                                    mp.posIndex = -1;
                                    RoleMoveList[i] = mp;
                                    break;
                                }
                            case PersonModel.moveResult.Remove:
                                {
                                    Destroy(mp.roleObj);
                                    RoleMoveList.Remove(RoleMoveList[i]);
                                    PersonOnScence--;

                                    break;
                                }
                            case PersonModel.moveResult.Stop:
                                {
                                    mp.isMove = false;
                                    mp.AnimState = 0;
                                    RoleMoveList[i] = mp;
                                    break;
                                }
                            default:
                                {
                                    mp.isMove = false;
                                    mp.AnimState = 0;
                                    RoleMoveList[i] = mp;
                                    break;
                                }
                        }
                    }


                }
            }


        }

    }
    /// <summary>
    /// State 0 shows standing and state 1 walking; any other value leaves the Animator unchanged.
    /// obj must carry an Animator.
    /// </summary>
    public void SetAnim(GameObject obj, int AnimState)
    {

        switch (AnimState)
        {
            case 0:
                obj.GetComponent<Animator>().SetBool("isWalk", false);
                obj.GetComponent<Animator>().SetBool("isStand", true);
                break;
            case 1:
                obj.GetComponent<Animator>().SetBool("isWalk", true);
                obj.GetComponent<Animator>().SetBool("isStand", false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the seconds a role pauses at a point for the given action. Most actions use a random
    /// range; WaitLight, Cat and unknown actions return 0.
    /// </summary>
    public float WaitAction(PersonModel.PersonAction m_Action, float Speed, GameObject obj = null)
    {
        switch (m_Action)
        {
            case PersonModel.PersonAction.Wait:
                {
                    return UnityEngine.Random.Range(0.5f, 2f);
                }
            case PersonModel.PersonAction.Walk:
                {
                    return UnityEngine.Random.Range(0.2f, 0.5f);
                }
            case PersonModel.PersonAction.WaitLight:
                {

                    return 0;
                }
            case PersonModel.PersonAction.SitDown:
                {
                    return UnityEngine.Random.Range(15f, 30f);
                }
            case PersonModel.PersonAction.CrossRoad:
                {
                    // A true light is the phase in which crossing goes ahead. If the time left in
                    // this phase exceeds 230 / (33.3 * Speed), the wait is a short 0.1 s. Example:
                    // Speed 4 gives about 1.73 s.
                    if (LightState)
                    {
                        if (LightTime - currLightTime > (230 * 1 / (33.3 * Speed)))
                        {
                            return 0.1f;
                        }
                        else
                        {
                            // Waits out the rest of this phase and the whole next one, plus
                            // jitter. Example: with LightTime 10 and currLightTime 9, 1 s is left,
                            // which is below 1.73, so the wait is 11 s plus 0.1 to 0.5 s.
                            return 2 * LightTime - currLightTime + UnityEngine.Random.Range(0.1f, 0.5f);
                        }
                    }
                    else
                    {
                        // During the other phase, the role waits until the light turns back, plus
                        // jitter.
                        return LightTime - currLightTime + UnityEngine.Random.Range(0.1f, 0.5f);
                    }
                }
            case PersonModel.PersonAction.Stand:
                {
                    return UnityEngine.Random.Range(5f, 10f);
                }
            case PersonModel.PersonAction.Cat:
                {

                    return 0f;
                }
            default:
                {
                    return 0;
                }
        }
    }
    /// <summary>
    /// Sorts roles by height, highest y first, then sets sibling indices to match. Later siblings
    /// draw on top, so roles lower on screen cover those above them. It runs right after MoveToGoal
    /// has dropped entries with destroyed objects.
    /// </summary>
    public void SetSibling()
    {
        //根据当前位置重新排序
        RoleMoveList.Sort(delegate (MovePath p1, MovePath p2)
        {
            if (p1.currPos.y < p2.currPos.y)
            {
                return 1;
            }
            else
            {
                return -1;
            }

        });
        for (int i = 0; i < RoleMoveList.Count; i++)
        {
            RoleMoveList[i].roleObj.transform.SetSiblingIndex(i);
        }
    }

    /// <summary>
    /// Uses exact vector equality, so only roles aiming at the very same point count; the entry at
    /// index is skipped so a role never matches itself.
    /// </summary>
    public bool isGoalPosHasPerson(int index, Vector2 goalPos)
    {
        for (int i = 0; i < RoleMoveList.Count; i++)
        {
            if (i != index)
            {
                MovePath mp = RoleMoveList[i];
                if (mp.goalPos.Equals(goalPos))
                {
                    return true;
                }
            }
        }
        return false;

    }

    /// <summary>
    /// Each car starts at x 560 with speed 10 and a fresh index. CarControl.InitPos receives a copy
    /// of the struct, and the list keeps its own copy.
    /// </summary>
    public void AddCar()
    {
        CarState car = new CarState();
        car.curPos = new Vector2(560, UnityEngine.Random.Range(172f, 117f));
        car.speed = 10f;
        car.index = CarIndexMax;
        car.waitTime = 0;
        CarIndexMax++;
        GameObject move = Instantiate(CarPre, Vector2.zero, Quaternion.identity);
        move.transform.SetParent(GameObject.Find("Canvas/Gen/ParkUI/Image/Car").transform, false);
        move.name = "CarGen";
        move.transform.SetAsLastSibling();
        move.GetComponent<CarControl>().InitPos(car);

        CarStateList.Add(car);
    }
    public bool GetLightState()
    {
        return LightState;
    }

    /// <summary>
    /// Seconds left before the light toggles.
    /// </summary>
    public float GetLightTime()
    {
        return (LightTime - currLightTime);
    }

    /// <summary>
    /// Finds the nearest car with a strictly smaller x than m_pos, within 5000 units. An index of
    /// -1 means none was found. Example: for x 100 with cars at 40 and -200, the car at 40 is
    /// returned (gap 60).
    /// </summary>
    public CarState GetObjBefore(Vector2 m_pos)
    {
        CarState m_state = new CarState();
        m_state.index = -1;

        float min = 5000;
        foreach (CarState det in CarStateList)
        {
            if (det.curPos.x < m_pos.x && (m_pos.x - det.curPos.x) < min)
            {
                m_state = det;
                min = m_pos.x - det.curPos.x;
            }
        }

        return m_state;
    }

    /// <summary>
    /// True when x lies between -35 and seven times the speed, both ends excluded. Example: speed
    /// 10 gives -35 &lt; x &lt; 70.
    /// </summary>
    public bool IsNeedCheckLight(Vector2 m_pos, float m_speed)
    {
        if (m_pos.x < m_speed * 7 && m_pos.x > -35)
        {
            return true;
        }
        return false;
    }

    public void ShowLightState(bool m_LightState)
    {
        GameObject.Find("Canvas/Gen/ParkUI/Image/ItemU/Light").GetComponent<Animator>().SetBool("LightState", m_LightState);
    }

    /// <summary>
    /// Replaces the stored copy that has the same index and drops it once x falls below -430, which
    /// frees a slot for AddCar. An unknown index changes nothing.
    /// </summary>
    public void UpdateCarState(CarState m_Car)
    {
        for (int i = 0; i < CarStateList.Count; i++)
        {
            if (CarStateList[i].index == m_Car.index)
            {

                CarStateList[i] = m_Car;
                if (m_Car.curPos.x < -430)
                {
                    CarStateList.Remove(CarStateList[i]);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Reached by name through a role's Func in ShowRoleAll. It places a cat at a fixed spot and
    /// picks animation Index 1 to 5, since the int range excludes 6.
    /// </summary>
    public void Cat()
    {
        GameObject move = Instantiate(CatPre, Vector2.zero, Quaternion.identity);
        move.transform.SetParent(GameObject.Find("Canvas/Gen/ParkUI/Image").transform, false);
        move.name = "Cat";
        move.transform.SetAsLastSibling();
        move.GetComponent<RectTransform>().localPosition = new Vector2(246.3f, -353.2f);
        move.GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
        move.GetComponent<Animator>().SetInteger("Index", UnityEngine.Random.Range(1, 6));
    }

    /// <summary>
    /// Reached by name through a role's Func, like Cat; it places the object at a fixed spot and
    /// scale.
    /// </summary>
    public void Computer()
    {
        GameObject move = Instantiate(ComputerPre, Vector2.zero, Quaternion.identity);
        move.transform.SetParent(GameObject.Find("Canvas/Gen/ParkUI/Image").transform, false);
        move.name = "Computer";
        move.transform.SetAsLastSibling();
        move.GetComponent<RectTransform>().localPosition = new Vector2(-190f, 418);
        move.GetComponent<RectTransform>().localScale = new Vector2(0.8f, 0.8f);
    }
    /// <summary>
    /// Per-role movement state, copied by value. posIndex is the last point reached and goalPos the
    /// point being walked to; waitTime and currTime are the pause length and time paused so far,
    /// and AnimState is 0 for standing or 1 for walking.
    /// </summary>
    public struct MovePath
    {
        /// <summary>
        /// Read only by the weighted draw in extractParkInfo.
        /// </summary>
        public float weight;
        public GameObject roleObj;
        public PersonModel.PersonSt role;
        public string Func;
        public bool isMove;
        public PersonModel.moveInfo movePath;
        public float speed;
        public int posIndex;
        public Vector2 currPos;
        public Vector2 goalPos;
        public float waitTime;
        public float currTime;
        public int AnimState;
        public float v_Height;
        /// <summary>
        /// Added to the displayed y only while a step is taken; on arrival the object is placed at
        /// currPos itself.
        /// </summary>
        public float offsetHight;
    }


}
