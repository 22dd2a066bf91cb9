/*
 * Carries a client's tap and swipe input to the server as networked commands. On a non-server
 * peer, while the game is not paused, Update sends CmdTap when a tap is flagged, and otherwise
 * sends CmdSwipe with the first and last swipe touch points. The server then runs Soccer.OnTap or
 * Soccer.OnSwipe with true as the first argument. Each Call method serialises the command id,
 * netId and arguments, and the matching Invoke method, registered under that id by the static
 * constructor, reads the arguments back in the same order.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class MP_Player : NetworkBehaviour
{

    private static int kCmdCmdTap;
    private static int kCmdCmdSwipe;

    static MP_Player()
    {
        kCmdCmdTap = 1799450886;
        RegisterCommandDelegate(typeof(MP_Player), kCmdCmdTap, new CmdDelegate(InvokeCmdCmdTap));
        kCmdCmdSwipe = -1599790115;
        RegisterCommandDelegate(typeof(MP_Player), kCmdCmdSwipe, new CmdDelegate(InvokeCmdCmdSwipe));
        NetworkCRC.RegisterBehaviour("MP_Player", 0);
    }

    void Start()
    {
        // Every MP_Player that starts overwrites Soccer.player_MP, so it refers to the most
        // recently started one.
        Soccer.player_MP = this;
    }

    // Update is called once per frame
    void Update()
    {

        if (Game_GlobalVar.gamePaused == false && !Soccer.isServer)
        {

            // Tap gesture triggers.
            if (Game_GlobalVar.gestureTap == true)
            {
                CallCmdTap();
            }
            else if (Game_GlobalVar.gestureSwipe == true)
            {
                if (Game_Controls.gestureSwipe.touches != null && Game_Controls.gestureSwipe.touches.Count > 0)
                {
                    // Tap is checked first, so in a frame with both flags only the tap is sent; a
                    // swipe also needs a non-empty touch list.
                    CallCmdSwipe(Game_Controls.gestureSwipe.touches[0], Game_Controls.gestureSwipe.touches[Game_Controls.gestureSwipe.touches.Count - 1]);
                }
            }


        }
    }

    [Command]
    void CmdTap()
    {
        Soccer.OnTap(true);

    }


    [Command]
    void CmdSwipe(Vector3 touchStart, Vector3 touchEnd)
    {
        Soccer.OnSwipe(true, touchStart, touchEnd);
    }

    protected static void InvokeCmdCmdTap(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdTap called on client.");
            return;
        }
        ((MP_Player)obj).CmdTap();
    }

    protected static void InvokeCmdCmdSwipe(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSwipe called on client.");
            return;
        }
        ((MP_Player)obj).CmdSwipe(reader.ReadVector3(), reader.ReadVector3());
    }

    public void CallCmdTap()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdTap called on server.");
            return;
        }
        // On a peer that is both client and server, the command runs directly without a network
        // message.
        if (isServer)
        {
            CmdTap();
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write(MsgType.Command);
        writer.WritePackedUInt32((uint)kCmdCmdTap);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(writer, 0, "CmdTap");
    }

    public void CallCmdSwipe(Vector3 touchStart, Vector3 touchEnd)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSwipe called on server.");
            return;
        }
        if (isServer)
        {
            CmdSwipe(touchStart, touchEnd);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write(MsgType.Command);
        writer.WritePackedUInt32((uint)kCmdCmdSwipe);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(touchStart);
        writer.Write(touchEnd);
        SendCommandInternal(writer, 0, "CmdSwipe");
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        // There are no SyncVars, so nothing is written and false is returned.
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
