/*
 * Static helpers that start or stop local discovery and the shared NetworkManager: a host
 * broadcasts and serves, a client only listens, and MP_NetworkDiscovery makes the actual client
 * connection when a broadcast arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class MP_NetworkManagerHUD : MonoBehaviour
{

    void Awake()
    {
    }

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    ///// <summary>
    ///// Starts the server
    ///// </summary>
    public static void StartHost()
    {
        // Guarded by running, so a second call while broadcasting neither reinitialises discovery
        // nor starts another server.
        if (!MP_Manager.mpManager.discovery.running)
        {
            MP_Manager.mpManager.discovery.Initialize();
            MP_Manager.mpManager.discovery.StartAsServer();

            Debug_Log.Out("MP_NetworkManagerHUD.StartHost: starting as host/server", 3);

            NetworkManager.singleton.StartServer();
        }
    }

    ///// <summary>
    ///// Starts as client
    ///// </summary>
    public static void StartClient()
    {
        // Guarded by isClient, so repeated calls do not reinitialise a discovery that is already
        // listening.
        if (!MP_Manager.mpManager.discovery.isClient)
        {
            MP_Manager.mpManager.discovery.Initialize();
            MP_Manager.mpManager.discovery.StartAsClient();

            Debug_Log.Out("MP_NetworkManagerHUD.StartClient: starting as client", 3);
        }
    }

    ///// <summary>
    ///// Stops broadcasting and hosting
    ///// </summary>
    public static void StopHost()
    {

        if (MP_Manager.mpManager.discovery.running)
        {
            MP_Manager.mpManager.discovery.StopBroadcast();
            Debug_Log.Out("MP_NetworkManagerHUD.StopHost: stop broadcasting", 3);
        }

        // These stop calls run even when discovery was not broadcasting.
        NetworkManager.singleton.StopClient();
        NetworkManager.singleton.StopHost();
        NetworkManager.singleton.StopMatchMaker();
        Debug_Log.Out("MP_NetworkManagerHUD.StopHost: stop host", 3);

    }

}
