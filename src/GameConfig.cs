/*
 * Exposes build flags through a static instance set in Awake. Awake applies the phone preset
 * (NeedSensiTxt on, NeedSteamID off) and sets HaoYou, so readers need Awake to have run.
 */
using UnityEngine;

public class GameConfig: MonoBehaviour
{
    public static GameConfig instance;
    public bool NeedSensiTxt;
    public bool NeedSteamID;
    public bool HaoYou;
    private void Awake()
    {
        instance = this;
        SetInPhone();
        HaoYou = true;
    }
    private void SetInPhone()
    {
        NeedSensiTxt = true;
        NeedSteamID = false;
    }
    private void SetInSteam()
    {
        NeedSensiTxt = false;
        NeedSteamID = true;
    }
    private void SetInInside()
    {
        NeedSensiTxt = false;
        NeedSteamID = false;
    }
}
