/*
 * Provides four parameterless static events: a font change, a player gaining possession, a player
 * losing possession, and a ball kick. Listeners attach to the events directly, and each Broadcast_
 * method invokes every current handler synchronously on the caller's thread.
 */
using UnityEngine;
using UnityEngine.UI;
using Stores;
using I2.Loc;

public class Event_Manager : MonoBehaviour
{
    public delegate void DelegateFontChanged();
    public static event DelegateFontChanged FontChanged;

    public delegate void DelegatePlayerGetPossession();
    public static event DelegatePlayerGetPossession GetPossession;

    public delegate void DelegatePlayerClearPossession();
    public static event DelegatePlayerClearPossession ClearPossession;

    public delegate void DelegatePlayerBallKicked();
    public static event DelegatePlayerBallKicked BallKicked;

    public static void Broadcast_FontChanged()
    {
        // Invoking an event that has no handlers would throw, so the call is skipped then.
        if (FontChanged != null)
        {
            FontChanged();
        }
    }

    public static void Broadcast_PlayerGetPossession()
    {
        if (GetPossession != null)
        {
            GetPossession();
        }
    }

    public static void Broadcast_PlayerClearPossession()
    {
        if (ClearPossession != null)
        {
            ClearPossession();
        }
    }

    public static void Broadcast_PlayerBallKicked()
    {
        if (BallKicked != null)
        {
            BallKicked();
        }
    }
}
