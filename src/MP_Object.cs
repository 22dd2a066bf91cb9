/*
 * Networked marker object for one team slot, created by MP_Spawner with a slot index and a side
 * number that replicate as SyncVars. On every peer, if the slot is still empty, Update places the
 * object into Soccer.teamOpponent's MPObjects at index when player_num is 0, or into
 * Soccer.teamPlayer's when it is 1, and caches its NetworkTransform. Each frame it also mirrors
 * Soccer.match_MP.show_MPObject onto the child mesh, so Soccer.match_MP must already be set.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.Networking;

public class MP_Object : NetworkBehaviour
{

    public NetworkTransform networkTransform;
    public MeshRenderer debugMesh;
    [SyncVar] public int index;
    [SyncVar] public int player_num;

    [SyncVar] public bool onPitch;

    // Use this for initialization
    void Start ()
    {
        // Update dereferences debugMesh every frame, so the prefab needs a MeshRenderer on itself
        // or on a child.
        debugMesh = GetComponentInChildren<MeshRenderer>();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
        // Call from client, add object to teamOpponent list.
        if (Soccer.teamOpponent.match_Var.MPObjects[index] == null && player_num == 0)
        {
            // MP_Spawner gives side 0 to Soccer.teamPlayer, so on a peer whose teamOpponent slot
            // is still empty, such as a client, that object fills the opponent list; the null
            // check makes registration happen once per slot.
            networkTransform = GetComponent<NetworkTransform>();
            Soccer.teamOpponent.match_Var.MPObjects[index] = this;
        }

        // Call from server, add object to teamPlayer list.
        if (Soccer.teamPlayer.match_Var.MPObjects[index] == null && player_num == 1)
        {
            // Side 1 objects fill teamPlayer, the reverse of the spawner's assignment.
            networkTransform = GetComponent<NetworkTransform>();
            Soccer.teamPlayer.match_Var.MPObjects[index] = this;
        }

        // Show/hide MPObject.
        if (Soccer.match_MP.show_MPObject != debugMesh.enabled)
        {
            debugMesh.enabled = Soccer.match_MP.show_MPObject;
        }

    }

    /// <summary>
    /// Bits 1, 2 and 4 select index, player_num and onPitch in the serialisation below.
    /// </summary>
    public int Networkindex
    {
        get
        {
            return index;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref index, 1u);
        }
    }

    public int Networkplayer_num
    {
        get
        {
            return player_num;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref player_num, 2u);
        }
    }

    public bool NetworkonPitch
    {
        get
        {
            return onPitch;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref onPitch, 4u);
        }
    }

    /// <summary>
    /// forceAll writes the three fields unmasked; otherwise the dirty mask comes before the dirty
    /// fields, so a change to onPitch alone gives mask 4 and then the boolean.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        if (forceAll)
        {
            writer.WritePackedUInt32((uint)index);
            writer.WritePackedUInt32((uint)player_num);
            writer.Write(onPitch);
            return true;
        }
        bool flag = false;
        if ((base.syncVarDirtyBits & 1u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)index);
        }
        if ((base.syncVarDirtyBits & 2u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)player_num);
        }
        if ((base.syncVarDirtyBits & 4u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.Write(onPitch);
        }
        if (!flag)
        {
            writer.WritePackedUInt32(base.syncVarDirtyBits);
        }
        return flag;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        if (initialState)
        {
            index = (int)reader.ReadPackedUInt32();
            player_num = (int)reader.ReadPackedUInt32();
            onPitch = reader.ReadBoolean();
            return;
        }
        int num = (int)reader.ReadPackedUInt32();
        if ((num & 1) != 0)
        {
            index = (int)reader.ReadPackedUInt32();
        }
        if ((num & 2) != 0)
        {
            player_num = (int)reader.ReadPackedUInt32();
        }
        if ((num & 4) != 0)
        {
            onPitch = reader.ReadBoolean();
        }
    }
}
