/*
 * Subclasses NetworkManager with no added or overridden members.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MP_NetworkManager : NetworkManager
{

}
