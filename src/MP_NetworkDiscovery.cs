/*
 * Connects a client to the first broadcasting host heard; the static flag makes it ignore later
 * broadcasts.
 */
using UnityEngine.Networking;

public class MP_NetworkDiscovery : NetworkDiscovery
{

    public override void OnReceivedBroadcast(string fromAddress, string data)
    {
        if (!MP_Manager.clientReceivedBroadcast)
        {
            MP_Manager.clientReceivedBroadcast = true;
            NetworkManager.singleton.networkAddress = fromAddress;
            NetworkManager.singleton.StartClient();
        }
    }
}
