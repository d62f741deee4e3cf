/*
 * Drives one car sprite leftward through the scene that ParkControl manages. About every 0.03
 * seconds the car first assumes it may speed up, then CheckObjBefore and CheckLight can revoke
 * that. MoveCar then accelerates or brakes by 2 within 0 to 12, shifts x by Speed, reports the new
 * state to ParkControl, and destroys the car past x = -430. InitPos must be called before the
 * first Update, because it finds ParkControl and copies the start state.
 */
using UnityEngine;

public class CarControl : MonoBehaviour
{
    int index;

    float gameTime;
    float WaitTime;
    float CurrWaitTime;
    float Speed;
    float SpeedMax = 12f;
    float SpeedChange = 2f;

    Vector2 CurrPos;

    bool IsSaveMove = false;

    ParkControl ParkC;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        gameTime += Time.deltaTime;
        if (gameTime > 0.03f)
        {
            IsSaveMove = true;
            CheckObjBefore();
            CheckLight();
            MoveCar(gameTime);
            gameTime = 0;
        }

    }

    public void InitPos(ParkControl.CarState m_Car)
    {
        ParkC = GameObject.Find("Canvas/Gen/ParkUI").GetComponent<ParkControl>();
        gameObject.GetComponent<RectTransform>().localPosition = m_Car.curPos;
        CurrPos = m_Car.curPos;
        index = m_Car.index;
        Speed = m_Car.speed;
        WaitTime = m_Car.waitTime;
    }

    public void SpeedUp()
    {
        Speed = Speed + SpeedChange > SpeedMax ? SpeedMax : Speed + SpeedChange;
    }

    public void SpeedDown()
    {
        Speed = Speed - SpeedChange >= 0 ? Speed - SpeedChange : 0;

    }

    public void CheckObjBefore()
    {
        ParkControl.CarState before = ParkC.GetObjBefore(CurrPos);
        // An index of -1 means no car is ahead. Cars move toward smaller x, so distance is
        // positive for a car in front.
        if (before.index != -1)
        {

            float distance = CurrPos.x - before.curPos.x;
            float changeSpeed = Speed - before.speed;

            // Brakes when a moving car ahead is within 200. It also brakes when this car is not
            // slower and is within 100 plus 7 per unit of speed difference: at 12 against 4 that
            // gap is 100 + 56 = 156.
            if (before.speed > 0)
            {
                if (distance < 200)
                {
                    IsSaveMove = false;
                }
            }
            if (changeSpeed >= 0)
            {
                if (distance < 100 + changeSpeed * 7)
                {
                    IsSaveMove = false;
                }
            }
        }
    }

    public void CheckLight()
    {
        if (ParkC.IsNeedCheckLight(CurrPos, Speed))
        {
            // A true light state means stop. The car brakes and waits at least the light's
            // remaining time plus 0.1 to 0.3 seconds of jitter.
            if (ParkC.GetLightState())
            {
                IsSaveMove = false;
                float m_wait = ParkC.GetLightTime() + UnityEngine.Random.Range(0.1f, 0.3f);
                // Keeps the larger of the stored wait and the new one. In this class WaitTime only
                // flows into the reported state.
                WaitTime = WaitTime > m_wait ? WaitTime : m_wait;
            }
            else
            {
                float Ltime = ParkC.GetLightTime();
                // With under 0.2 seconds left in the other state, the car brakes and waits through
                // a full LightTime plus that remainder.
                if (Ltime < 0.2f)
                {
                    IsSaveMove = false;
                    Ltime = ParkC.LightTime + Ltime + UnityEngine.Random.Range(0.1f, 0.3f);
                    WaitTime = WaitTime > Ltime ? WaitTime : Ltime;
                }
            }
        }
    }

    public void MoveCar(float m_time)
    {
        if (IsSaveMove)
        {
            SpeedUp();
        }
        else
        {
            SpeedDown();
        }



        // Speed is a per-tick step in local units, so movement does not scale with the actual tick
        // length.
        Vector2 newPos = new Vector2(CurrPos.x - Speed, CurrPos.y);
        CurrPos = newPos;
        GetComponent<RectTransform>().localPosition = CurrPos;

        ParkControl.CarState cur = new ParkControl.CarState();
        cur.curPos = CurrPos;
        cur.speed = Speed;
        cur.waitTime = WaitTime;
        cur.index = index;

        ParkC.UpdateCarState(cur);

        if (CurrPos.x < -430)
        {
            RemoveCar();
        }

    }
    public void RemoveCar()
    {
        Destroy(this.gameObject);
    }

}
