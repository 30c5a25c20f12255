/*
 * Holds build flags for other code. Awake publishes the static instance, applies the phone preset
 * (sensitive-word text on, Steam ID off) and sets HaoYou.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour
{
    public static GameConfig instance;

    public bool NeedSensiTxt;
    public bool NeedSteamID;
    public bool HaoYou;



    void Awake()
    {
        instance = this;
        SetInPhone();
        HaoYou = true;
    }

    void SetInPhone()
    {
        NeedSensiTxt = true;
        NeedSteamID = false;
    }

    void SetInSteam()
    {
        NeedSensiTxt = false;
        NeedSteamID = true;
    }

    void SetInInside()
    {
        NeedSensiTxt = false;
        NeedSteamID = false;
    }
}
