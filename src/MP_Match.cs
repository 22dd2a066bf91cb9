/*
 * Holds the shared multiplayer match state (game state, two name strings, two ready flags, scores,
 * pause, possession and control indices, match time and two display toggles) and replicates it
 * from server to clients through UnityEngine.Networking SyncVars. Each frame, Update on the server
 * copies Soccer.State and the current match's scores and time into these fields through the
 * Network* setters, and each setter marks a per-field dirty bit. OnSerialize then writes either
 * every field or only the dirty ones after the bit mask, and OnDeserialize reads them back in the
 * same order. Update also publishes the instance as Soccer.match_MP whenever that reference is
 * null.
 */
using System.Runtime.InteropServices;
using static Football;
using UnityEngine;
using UnityEngine.Networking;

public class MP_Match : NetworkBehaviour
{

    /// <summary>
    /// Set from netId in Start so that Update, which runs after Start, can look this object up
    /// through NetworkServer or ClientScene.
    /// </summary>
    public NetworkInstanceId id;

    /// <summary>
    /// Every [SyncVar] field here is changed through its Network* property, which passes SetSyncVar
    /// a distinct power-of-two bit, from 1 for Game_State up to 8192 for show_MPObject. OnSerialize
    /// and OnDeserialize test the same bits, so a new field needs the next free bit, 16384, and
    /// matching code in all three places.
    /// </summary>
    [SyncVar] public Game_State Game_State;
    [SyncVar] public string Name_Server;
    [SyncVar] public string Name_Client = string.Empty;
    [SyncVar] public bool IsReady_Server;
    [SyncVar] public bool IsReady_Client;
    /// <summary>
    /// The server keeps Score_Server equal to matchCurrent.score_teamPlayer and Score_Client equal
    /// to score_teamOpponent in Update.
    /// </summary>
    [SyncVar] public int Score_Server;
    [SyncVar] public int Score_Client;
    [SyncVar] public bool paused;
    
    /// <summary>
    /// interpolate_players starts true on every instance, and a client keeps that value until the
    /// server's first update overwrites it.
    /// </summary>
    [SyncVar] public bool interpolate_players = true;

    /// <summary>
    /// These indices travel as packed unsigned integers: a negative value such as -1 is cast to
    /// 4294967295 when written and cast back to -1 when read, so negatives survive the round trip.
    /// </summary>
    [SyncVar] public int index_player_possession_client;
    [SyncVar] public int index_player_possession_clientOpposition;
    [SyncVar] public int index_player_controlled_client;
    [SyncVar] public int match_time;
    [SyncVar] public bool show_MPObject;
    
    /// <summary>
    /// Team_Client and Tactic_Client are not SyncVars and OnSerialize does not write them, so this
    /// component does not transmit them.
    /// </summary>
    public Team Team_Client;
    public Tactic Tactic_Client;

    void Start()
    {
        id = netId;
    }

    void Update()
    {

        // Update Game_State.
        if (Soccer.isServer && Game_State != Soccer.State)
        {
            // Only the server pushes its game state, and only when it differs, so dirty bit 1 is
            // set just on a real change.
            this.NetworkGame_State = Soccer.State;
        }

        // Assign Match_MP.
        if (Soccer.match_MP == null)
        {
            // Soccer.match_MP is filled on whichever peer sees it null: the server searches its
            // spawned objects and a client searches its own scene, both by the netId stored in
            // Start.
            if (Soccer.isServer)
            {
                Soccer.match_MP = NetworkServer.FindLocalObject(id).GetComponent<MP_Match>();
            }
            else
            {
                Soccer.match_MP = ClientScene.FindLocalObject(id).GetComponent<MP_Match>();
            }

            Soccer.match_MP.enabled = true;
        }

        if (Soccer.isServer)
        {
            // The server copies score and clock from Soccer.matchCurrent into the shared instance,
            // writing only the fields whose value changed; for example, a goal raising
            // score_teamPlayer from 1 to 2 sets only dirty bit 32 that frame.
            if (Soccer.matchCurrent.score_teamPlayer != Soccer.match_MP.Score_Server)
            {
                Soccer.match_MP.NetworkScore_Server = Soccer.matchCurrent.score_teamPlayer;
            }
            if (Soccer.matchCurrent.score_teamOpponent != Soccer.match_MP.Score_Client)
            {
                Soccer.match_MP.NetworkScore_Client = Soccer.matchCurrent.score_teamOpponent;
            }

            if (Soccer.matchCurrent.match_time != Soccer.match_MP.match_time)
            {
                Soccer.match_MP.Networkmatch_time = Soccer.matchCurrent.match_time;
            }
        }
    }

    /// <summary>
    /// Each Network* property reads the plain field and writes through SetSyncVar with that field's
    /// bit; assigning the field directly skips the dirty bit, so the change is not sent in the next
    /// delta.
    /// </summary>
    public Game_State NetworkGame_State
    {
        get
        {
            return Game_State;
        }
        [param:In]
        set
        {
            SetSyncVar(value, ref Game_State, 1u);
        }
    }

    public string NetworkName_Server
    {
        get
        {
            return Name_Server;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref Name_Server, 2u);
        }
    }

    public string NetworkName_Client
    {
        get
        {
            return Name_Client;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref Name_Client, 4u);
        }
    }

    public bool NetworkIsReady_Server
    {
        get
        {
            return IsReady_Server;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref IsReady_Server, 8u);
        }
    }

    public bool NetworkIsReady_Client
    {
        get
        {
            return IsReady_Client;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref IsReady_Client, 16u);
        }
    }

    public int NetworkScore_Server
    {
        get
        {
            return Score_Server;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref Score_Server, 32u);
        }
    }

    public int NetworkScore_Client
    {
        get
        {
            return Score_Client;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref Score_Client, 64u);
        }
    }

    public bool Networkpaused
    {
        get
        {
            return paused;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref paused, 128u);
        }
    }

    public int Networkindex_player_possession_client
    {
        get
        {
            return index_player_possession_client;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref index_player_possession_client, 256u);
        }
    }

    public int Networkindex_player_possession_clientOpposition
    {
        get
        {
            return index_player_possession_clientOpposition;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref index_player_possession_clientOpposition, 512u);
        }
    }

    public int Networkindex_player_controlled_client
    {
        get
        {
            return index_player_controlled_client;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref index_player_controlled_client, 1024u);
        }
    }

    public int Networkmatch_time
    {
        get
        {
            return match_time;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref match_time, 2048u);
        }
    }

    public bool Networkinterpolate_players
    {
        get
        {
            return interpolate_players;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref interpolate_players, 4096u);
        }
    }

    public bool Networkshow_MPObject
    {
        get
        {
            return show_MPObject;
        }
        [param: In]
        set
        {
            SetSyncVar(value, ref show_MPObject, 8192u);
        }
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        // A full update, used when forceAll is true, writes all fourteen fields in a fixed order
        // with no mask, and the initialState branch of OnDeserialize must read them in exactly
        // this order with the same encodings.
        if (forceAll)
        {
            // Scores, indices and match_time use packed uint encoding, booleans and strings use
            // the writer's plain overloads, and Game_State is sent as its int value.
            writer.Write((int)Game_State);
            writer.Write(Name_Server);
            writer.Write(Name_Client);
            writer.Write(IsReady_Server);
            writer.Write(IsReady_Client);
            writer.WritePackedUInt32((uint)Score_Server);
            writer.WritePackedUInt32((uint)Score_Client);
            writer.Write(paused);
            writer.WritePackedUInt32((uint)index_player_possession_client);
            writer.WritePackedUInt32((uint)index_player_possession_clientOpposition);
            writer.WritePackedUInt32((uint)index_player_controlled_client);
            writer.WritePackedUInt32((uint)match_time);
            writer.Write(interpolate_players);
            writer.Write(show_MPObject);
            return true;
        }
        // flag records whether the dirty mask has been written; the mask goes out once, before the
        // first dirty field, and the fields follow in bit order, so with Score_Server and
        // match_time dirty the stream is 2080 (32 + 2048), then Score_Server, then match_time.
        bool flag = false;
        if ((base.syncVarDirtyBits & 1u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.Write((int)Game_State);
        }
        if ((base.syncVarDirtyBits & 2u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.Write(Name_Server);
        }
        if ((base.syncVarDirtyBits & 4u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.Write(Name_Client);
        }
        if ((base.syncVarDirtyBits & 8u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.Write(IsReady_Server);
        }
        if ((base.syncVarDirtyBits & 16u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.Write(IsReady_Client);
        }
        if ((base.syncVarDirtyBits & 32u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)Score_Server);
        }
        if ((base.syncVarDirtyBits & 64u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)Score_Client);
        }
        if ((base.syncVarDirtyBits & 128u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.Write(paused);
        }
        if ((base.syncVarDirtyBits & 256u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)index_player_possession_client);
        }
        if ((base.syncVarDirtyBits & 512u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)index_player_possession_clientOpposition);
        }
        if ((base.syncVarDirtyBits & 1024u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)index_player_controlled_client);
        }
        if ((base.syncVarDirtyBits & 2048u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)match_time);
        }
        if ((base.syncVarDirtyBits & 4096u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.Write(interpolate_players);
        }
        if ((base.syncVarDirtyBits & 8192u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.Write(show_MPObject);
        }
        // With no dirty bits the zero mask is still written and false is returned.
        if (!flag)
        {
            writer.WritePackedUInt32(base.syncVarDirtyBits);
        }
        return flag;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        // initialState mirrors the forceAll branch of OnSerialize field for field.
        if (initialState)
        {
            // Game_State is read as an Int32 and cast to the enum, matching the int cast on write.
            Game_State = (Game_State)reader.ReadInt32();
            Name_Server = reader.ReadString();
            Name_Client = reader.ReadString();
            IsReady_Server = reader.ReadBoolean();
            IsReady_Client = reader.ReadBoolean();
            Score_Server = (int)reader.ReadPackedUInt32();
            Score_Client = (int)reader.ReadPackedUInt32();
            paused = reader.ReadBoolean();
            index_player_possession_client = (int)reader.ReadPackedUInt32();
            index_player_possession_clientOpposition = (int)reader.ReadPackedUInt32();
            index_player_controlled_client = (int)reader.ReadPackedUInt32();
            match_time = (int)reader.ReadPackedUInt32();
            interpolate_players = reader.ReadBoolean();
            show_MPObject = reader.ReadBoolean();
            return;
        }
        // A delta starts with the mask, and each set bit means one value follows, read in the same
        // ascending bit order it was written; a mask of 2080 reads Score_Server and then
        // match_time and leaves every other field untouched.
        int num = (int)reader.ReadPackedUInt32();
        if ((num & 1) != 0)
        {
            Game_State = (Game_State)reader.ReadInt32();
        }
        if ((num & 2) != 0)
        {
            Name_Server = reader.ReadString();
        }
        if ((num & 4) != 0)
        {
            Name_Client = reader.ReadString();
        }
        if ((num & 8) != 0)
        {
            IsReady_Server = reader.ReadBoolean();
        }
        if ((num & 16) != 0)
        {
            IsReady_Client = reader.ReadBoolean();
        }
        if ((num & 32) != 0)
        {
            Score_Server = (int)reader.ReadPackedUInt32();
        }
        if ((num & 64) != 0)
        {
            Score_Client = (int)reader.ReadPackedUInt32();
        }
        if ((num & 128) != 0)
        {
            paused = reader.ReadBoolean();
        }
        if ((num & 256) != 0)
        {
            index_player_possession_client = (int)reader.ReadPackedUInt32();
        }
        if ((num & 512) != 0)
        {
            index_player_possession_clientOpposition = (int)reader.ReadPackedUInt32();
        }
        if ((num & 1024) != 0)
        {
            index_player_controlled_client = (int)reader.ReadPackedUInt32();
        }
        if ((num & 2048) != 0)
        {
            match_time = (int)reader.ReadPackedUInt32();
        }
        if ((num & 4096) != 0)
        {
            interpolate_players = reader.ReadBoolean();
        }
        if ((num & 8192) != 0)
        {
            show_MPObject = reader.ReadBoolean();
        }
    }
}
