/*
 * Runs a two-peer network match and an instant replay for it. A host calls MP_HostInit and then
 * MP_Host. On a call where a second connection exists, MP_Host spawns the match and registers host
 * handlers for the five client message types. A joining peer calls MP_JoinInit and then MP_Join,
 * which advances one handshake step per call: team data, then one player's stats and abilities,
 * then a ready flag. The matching On...FromClient handler on the host writes each message into
 * Soccer.teamClient, Soccer.teamOpponent or match_MP. ReplayStart copies recent timestamped ball
 * and player samples, ReplayUpdate plays them back, and ReplayEnd restores play.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// The static methods reach the scene instance through mpManager, so this component must have run
/// Awake before any of them are called.
/// </summary>
public class MP_Manager : MonoBehaviour
{
    /// <summary>
    /// Message ids for the five client-to-host messages. Each Send method and its RegisterHandler
    /// call in MP_MessageListen must use the same id, or the host never routes that message to its
    /// handler.
    /// </summary>
    private const short MsgType_ClientTest = 32;
    private const short MsgType_ClientTeamData = 33;
    private const short MsgType_ClientMemberData = 34;
    private const short MsgType_ClientMemberAbilitiesData = 35;
    private const short MsgType_ClientReady = 36;

    /// <summary>
    /// Set in Awake. Every static method that touches discovery or playerIndex goes through it.
    /// </summary>
    public static MP_Manager mpManager;
    /// <summary>
    /// This is the MP_NetworkManager on the same GameObject, fetched in Awake. Its client field
    /// carries every message the joining peer sends.
    /// </summary>
    public static MP_NetworkManager manager;
    public MP_NetworkDiscovery discovery;

    /// <summary>
    /// On the joining peer, this is the index of the next team player MP_Join will send, from 0 to
    /// 10, then 11 once all eleven are sent. MP_JoinInit resets it to 0, and so does the host when
    /// the match spawns.
    /// </summary>
    public int playerIndex;

    public static bool clientReceivedBroadcast = false;

    /// <summary>
    /// Holds the last match time written to Time_played_text, so MP_Join rewrites the label only
    /// when the value changes.
    /// </summary>
    public static int match_time_prev = 0; // To divide the number of update calls for the "Time played" GUI_Text

    private void Awake()
    {
        // GetComponent looks only on this GameObject. Every later use of manager, including every
        // Send, depends on the network manager being found there.
        MP_Manager.manager = GetComponent<MP_NetworkManager>();
        MP_Manager.mpManager = this;
    }

    /// <summary>
    /// Resets host state before a new hosting attempt. Clearing isServer re-arms the one-time spawn
    /// block in MP_Host. Dropping all connections and the ball leaves nothing from an earlier match
    /// before StartHost.
    /// </summary>
    public static void MP_HostInit()
    {
        Soccer.isServer = false;

        NetworkServer.DisconnectAll();
        Soccer.DespawnBall();

        // The possession and tackle markers are hidden while networked play is set up.
        Soccer.circle_Possession.rend.enabled = false;
        Soccer.circle_TacklerDashed.gameObject.SetActive(false);

        MP_Manager.manager.runInBackground = false;
        MP_NetworkManagerHUD.StartHost();
    }

    /// <summary>
    /// Each call keeps the waiting message on screen and starts the match once enough connections
    /// exist. It also posts the spawn notification whenever a match object exists.
    /// </summary>
    public static void MP_Host()
    {
        // The first call shows the Wi-Fi-only notice, which exits after 3 seconds. It sets the
        // value passed to the wait message's Move to 4.0 instead of 0.0. Once the shown flag is
        // set, later calls pass 0.0.
        if (!GUI_Manager.Message_MP_WifiOnly_shown)
        {
            GUI_Manager.Message_MP_WifiOnly_Move.Move(true, 0.0f, 0.5f);
            GUI_Manager.Message_MP_WifiOnly_Move.WaitThenExit(3.0f);
            GUI_Manager.Message_MP_WifiOnly_shown = true;

            GUI_Manager.Message_MP_Wait_time = 4.0f;
        }
        else
        {
            GUI_Manager.Message_MP_Wait_time = 0.0f;
        }
        // The wait message is moved in only while neither it nor the Wi-Fi notice is showing, so
        // later calls do not call Move again while it is up.
        if (!GUI_Manager.Message_MP_WifiOnly.isActiveAndEnabled &&
            !GUI_Manager.Message_MP_Wait.isActiveAndEnabled)
        {
            GUI_Manager.Message_MP_Wait_Move.Move(true, GUI_Manager.Message_MP_Wait_time, 0.5f);
        }

        // isServer acts as a once-only latch. After the first pass with two or more connections it
        // is true, and this block is skipped until MP_HostInit or MP_Quit clears it. Handlers are
        // registered here, so the host reads client messages only after the match has spawned.
        // Discovery stops broadcasting at the same point.
        if (NetworkServer.connections.Count >= 2 && !Soccer.isServer)
        {
            Soccer.isServer = true;
            MP_Spawner.SpawnMatch();
            MP_Manager.MP_MessageListen();
            MP_Manager.mpManager.discovery.StopBroadcast();
            MP_Manager.mpManager.playerIndex = 0;
        }

        // Posts MP_MATCH_SPAWN on every call while match_MP exists, not just once.
        if (Soccer.match_MP != null)
        {
            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.MP_MATCH_SPAWN);
        }
    }

    /// <summary>
    /// Resets the joining side. It drops the server role and the ball and removes a match left from
    /// an earlier session. playerIndex restarts at 0, so the player upload in MP_Join begins with
    /// the first player after StartClient.
    /// </summary>
    public static void MP_JoinInit()
    {
        Soccer.isServer = false;

        Soccer.DespawnBall();

        Soccer.circle_Possession.rend.enabled = false;
        Soccer.circle_TacklerDashed.gameObject.SetActive(false);

        if (Soccer.match_MP != null)
        {
            Soccer.DespawnMatchMP();
        }

        MP_Manager.clientReceivedBroadcast = false;
        MP_Manager.mpManager.playerIndex = 0;
        MP_NetworkManagerHUD.StartClient();
    }

    /// <summary>
    /// Each call advances the joining peer's handshake according to match_MP.Game_State. In
    /// MP_MATCH_SPAWN it sends team data; in MP_MATCH_GET_DATA it sends one player, and after the
    /// eleventh it sends ready. Every call then syncs possession and control and refreshes the
    /// score and time labels.
    /// </summary>
    public static void MP_Join()
    {
        // Shows the same one-time Wi-Fi notice as MP_Host, but here it gates the join message
        // instead of the wait message.
        if (!GUI_Manager.Message_MP_WifiOnly_shown)
        {
            GUI_Manager.Message_MP_WifiOnly_Move.Move(true, 0.0f, 0.5f);
            GUI_Manager.Message_MP_WifiOnly_Move.WaitThenExit(3.0f);
            GUI_Manager.Message_MP_WifiOnly_shown = true;

            GUI_Manager.Message_MP_Wait_time = 4.0f;
        }
        else
        {
            GUI_Manager.Message_MP_Wait_time = 0.0f;
        }

        if (!GUI_Manager.Message_MP_WifiOnly.isActiveAndEnabled &&
            !GUI_Manager.Message_MP_Join.isActiveAndEnabled)
        {
            GUI_Manager.Message_MP_Join_Move.Move(true, GUI_Manager.Message_MP_Wait_time, 0.5f);
        }

        // The check reads Name_Client, but the block writes NetworkName_Client. So team data is
        // resent, and both local teams are re-initialised, on each call while Name_Client is still
        // empty.
        if (Soccer.match_MP != null && Soccer.match_MP.Game_State == Football.Game_State.MP_MATCH_SPAWN)
        {
            if (Soccer.match_MP.Name_Client == string.Empty)
            {
                    Soccer.match_MP.NetworkName_Client = Soccer.teamPlayer.name;

                    // The tactic is looked up by the saved formation, and its 11 attack positions
                    // travel in the team message.
                    Tactic tactic;
                    if (Soccer.tactics.TryGetValue(Soccer.saveData.formation, out tactic)) { }
                    MP_Manager.MP_ClientTeamData_Send(Soccer.teamPlayer.name, Soccer.teamPlayer.quality, Soccer.saveData.formation, tactic);

                    Soccer.teamPlayer.initPlayers();
                    Soccer.teamOpponent.initPlayers();
                    Soccer.teamPlayer.assignMemberToPlayers(false);
            }
        }

        // Sends one player per call. Example: with playerIndex 10 it sends player 10's stats and
        // set abilities, increments to 11 and sends ready. Later calls fail the playerIndex <= 10
        // test, so ready goes out once per join.
        if (Soccer.match_MP != null && Soccer.match_MP.Game_State == Football.Game_State.MP_MATCH_GET_DATA && MP_Manager.mpManager.playerIndex <= 10)
        {
            // member_MatchOnly holds the match copy of the player's stats. The host writes the
            // received values into the same field on its opponent team.
            Member memberPlayer = Soccer.teamPlayer.match_Var.players[MP_Manager.mpManager.playerIndex].match_Var.member_MatchOnly;

            MP_ClientMemberData_Send(MP_Manager.mpManager.playerIndex,
                memberPlayer.goalkeeping,
                memberPlayer.tackling,
                memberPlayer.passing,
                memberPlayer.shooting,
                memberPlayer.strength,
                memberPlayer.dribbling,
                memberPlayer.skill,
                memberPlayer.speed,
                memberPlayer.potential);

            // Ability slots 1 to 5 are sent only when set and not NONE, so the host leaves any
            // unsent slot as it was. The slot number tells the host which special_0N field to
            // fill.
            if (memberPlayer.special_01 != null && memberPlayer.special_01.ability != Football.Special.NONE)
            {
                MP_Manager.MP_ClientMemberAbilitiesData_Send(MP_Manager.mpManager.playerIndex,
                    1,
                    memberPlayer.special_01.ability,
                memberPlayer.special_01.bonus,
                memberPlayer.special_01.goalkeeping_bonus,
                memberPlayer.special_01.tackling_bonus,
                memberPlayer.special_01.passing_bonus,
                memberPlayer.special_01.shooting_bonus,
                memberPlayer.special_01.strength_bonus,
                memberPlayer.special_01.dribbling_bonus,
                memberPlayer.special_01.skill_bonus,
                memberPlayer.special_01.speed_bonus);
            }

            if (memberPlayer.special_02 != null && memberPlayer.special_02.ability != Football.Special.NONE)
            {
                MP_Manager.MP_ClientMemberAbilitiesData_Send(MP_Manager.mpManager.playerIndex,
                    2,
                    memberPlayer.special_02.ability,
                memberPlayer.special_02.bonus,
                memberPlayer.special_02.goalkeeping_bonus,
                memberPlayer.special_02.tackling_bonus,
                memberPlayer.special_02.passing_bonus,
                memberPlayer.special_02.shooting_bonus,
                memberPlayer.special_02.strength_bonus,
                memberPlayer.special_02.dribbling_bonus,
                memberPlayer.special_02.skill_bonus,
                memberPlayer.special_02.speed_bonus);
            }

            if (memberPlayer.special_03 != null && memberPlayer.special_03.ability != Football.Special.NONE)
            {
                MP_Manager.MP_ClientMemberAbilitiesData_Send(MP_Manager.mpManager.playerIndex,
                    3,
                    memberPlayer.special_03.ability,
                memberPlayer.special_03.bonus,
                memberPlayer.special_03.goalkeeping_bonus,
                memberPlayer.special_03.tackling_bonus,
                memberPlayer.special_03.passing_bonus,
                memberPlayer.special_03.shooting_bonus,
                memberPlayer.special_03.strength_bonus,
                memberPlayer.special_03.dribbling_bonus,
                memberPlayer.special_03.skill_bonus,
                memberPlayer.special_03.speed_bonus);
            }

            if (memberPlayer.special_04 != null && memberPlayer.special_04.ability != Football.Special.NONE)
            {
                MP_Manager.MP_ClientMemberAbilitiesData_Send(MP_Manager.mpManager.playerIndex,
                    4,
                    memberPlayer.special_04.ability,
                memberPlayer.special_04.bonus,
                memberPlayer.special_04.goalkeeping_bonus,
                memberPlayer.special_04.tackling_bonus,
                memberPlayer.special_04.passing_bonus,
                memberPlayer.special_04.shooting_bonus,
                memberPlayer.special_04.strength_bonus,
                memberPlayer.special_04.dribbling_bonus,
                memberPlayer.special_04.skill_bonus,
                memberPlayer.special_04.speed_bonus);
            }

            if (memberPlayer.special_05 != null && memberPlayer.special_05.ability != Football.Special.NONE)
            {
                MP_Manager.MP_ClientMemberAbilitiesData_Send(MP_Manager.mpManager.playerIndex,
                    5,
                    memberPlayer.special_05.ability,
                memberPlayer.special_05.bonus,
                memberPlayer.special_05.goalkeeping_bonus,
                memberPlayer.special_05.tackling_bonus,
                memberPlayer.special_05.passing_bonus,
                memberPlayer.special_05.shooting_bonus,
                memberPlayer.special_05.strength_bonus,
                memberPlayer.special_05.dribbling_bonus,
                memberPlayer.special_05.skill_bonus,
                memberPlayer.special_05.speed_bonus);
            }

            MP_Manager.mpManager.playerIndex++;
            if (MP_Manager.mpManager.playerIndex > 10)
            {
                MP_Manager.MP_ClientReady_Send(true);
            }
        }

        // Applies the host-reported possession and control indices to the local match on every
        // call, whichever handshake step is running.
        MP_ControlledPlayer();

        // The server's name and score go in the home labels and the client's go in the away
        // labels.
        if (Soccer.match_MP != null)
        {
            GUI_Manager.Score_TeamHome_text.text = Soccer.match_MP.Name_Server;
            GUI_Manager.Score_TeamAway_text.text = Soccer.match_MP.Name_Client;

            GUI_Manager.Score_Home_text.text = Soccer.match_MP.Score_Server.ToString();
            GUI_Manager.Score_Away_text.text = Soccer.match_MP.Score_Client.ToString();

            // The time label is rewritten only when match_time changes, which avoids a ToString
            // allocation on calls where nothing changed.
            if (Soccer.match_MP.match_time != MP_Manager.match_time_prev)
            {
                MP_Manager.match_time_prev = Soccer.match_MP.match_time;
                GUI_Manager.Time_played_text.text = Soccer.match_MP.match_time.ToString();
            }
        }
        else
        {
            // With no match object, all score and time labels are blanked.
            GUI_Manager.Score_TeamHome_text.text = string.Empty;
            GUI_Manager.Score_TeamAway_text.text = string.Empty;

            GUI_Manager.Score_Home_text.text = string.Empty;
            GUI_Manager.Score_Away_text.text = string.Empty;

            GUI_Manager.Time_played_text.text = string.Empty;
        }
    }

    /// <summary>
    /// Leaves a network match. The host clears its local network objects, or a client destroys its
    /// client objects, and then networking is stopped. The ball, match and networked player are
    /// removed, and the practice team returns as opponent with a fresh ball.
    /// </summary>
    public static void MP_Quit()
    {
        if (Soccer.isServer)
        {
            NetworkServer.ClearLocalObjects();
        }
        else if (!Soccer.isServer)
        {
            ClientScene.DestroyAllClientObjects();
        }

        Soccer.isServer = false;
        MP_NetworkManagerHUD.StopHost();

        Soccer.DespawnBall();

        if (Soccer.match_MP != null)
        {
            Soccer.DespawnMatchMP();
        }

        if (Soccer.player_MP != null)
        {
            GameObject.Destroy(Soccer.player_MP.gameObject);
        }

        // teamPractice is restored before initPlayers, so both teams are rebuilt for offline play.
        Soccer.teamOpponent = Soccer.teamPractice;
        Soccer.teamPlayer.initPlayers();
        Soccer.teamOpponent.initPlayers();
        Soccer.SpawnBall();
    }

    /// <summary>
    /// Turns match_MP's indices into player references on matchCurrent, where a negative index
    /// means none. Opposition possession is checked first, so it wins if both possession indices
    /// are set. Example: clientOpposition -1 and client 3 put teamPlayer's player 3 in possession.
    /// A non-negative index must lie within the players array.
    /// </summary>
    public static void MP_ControlledPlayer()
    {
        if (Soccer.match_MP != null)
        {
            if (Soccer.match_MP.index_player_possession_clientOpposition >= 0)
            {
                Soccer.matchCurrent.playerInPossession = Soccer.teamOpponent.match_Var.players[Soccer.match_MP.index_player_possession_clientOpposition];
            }
            else if (Soccer.match_MP.index_player_possession_client >= 0)
            {
                Soccer.matchCurrent.playerInPossession = Soccer.teamPlayer.match_Var.players[Soccer.match_MP.index_player_possession_client];
            }
            else
            {
                Soccer.matchCurrent.playerInPossession = null;
            }

            if (Soccer.match_MP.index_player_controlled_client >= 0)
            {
                Soccer.matchCurrent.playerControl = Soccer.teamPlayer.match_Var.players[Soccer.match_MP.index_player_controlled_client];
            }
            else
            {
                Soccer.matchCurrent.playerControl = null;
            }
        }
    }

    /// <summary>
    /// Runs only on the host, from MP_Host's spawn block. Each handler runs there for the message
    /// id it is registered under.
    /// </summary>
    public static void MP_MessageListen()
    {
        NetworkServer.RegisterHandler(MsgType_ClientTest, MP_Manager.OnMessageFromClient);

        NetworkServer.RegisterHandler(MsgType_ClientTeamData, MP_Manager.OnTeamDataFromClient);
        NetworkServer.RegisterHandler(MsgType_ClientMemberData, MP_Manager.OnMemberDataFromClient);
        NetworkServer.RegisterHandler(MsgType_ClientMemberAbilitiesData, MP_Manager.OnMemberAbilitiesDataFromClient);

        NetworkServer.RegisterHandler(MsgType_ClientReady, MP_Manager.OnReadyFromClient);
    }

    /// <summary>
    /// Sends a test message. OnMessageFromClient on the host only logs its three fields.
    /// </summary>
    public static void MP_ClientMessage_Send(int myInt, string myString, bool myBool)
    {
        MP_Message_ClientTest clientMessage = new MP_Message_ClientTest();
        clientMessage.myInt = myInt;
        clientMessage.myString = myString;
        clientMessage.myBool = myBool;

        MP_Manager.manager.client.Send(MsgType_ClientTest, clientMessage);
    }

    public static void OnMessageFromClient(NetworkMessage netMsg)
    {
        // Every handler first checks netMsg and its reader, so a missing message is ignored rather
        // than read.
        if (netMsg != null && netMsg.reader != null)
        {
            MP_Message_ClientTest msg = netMsg.ReadMessage<MP_Message_ClientTest>();
            Debug_Log.Out("MP_Manager.OnMessageFromClient: MsgType = " + netMsg.msgType + ", int = " + msg.myInt + ", string = " + msg.myString + ", bool = " + msg.myBool);
        }
    }

    /// <summary>
    /// Sends the team's name, quality, formation and 11 attack positions. The position enums go as
    /// ints and OnTeamDataFromClient casts them back, so both peers must use the same enum values.
    /// tactic must be non-null, with at least 11 entries in each position array.
    /// </summary>
    public static void MP_ClientTeamData_Send(string name, int quality, Football.Formation formation, Tactic tactic)
    {
        MP_Message_ClientTeamData clientMessage = new MP_Message_ClientTeamData();
        clientMessage.name = name;
        clientMessage.quality = quality;
        clientMessage.formation = formation;

        for (int i = 0; i < 11; i++)
        {
            clientMessage.formation_length_attack[i] = (int)tactic.formation_length_attack[i];
            clientMessage.formation_across_attack[i] = (int)tactic.formation_across_attack[i];
        }

        MP_Manager.manager.client.Send(MsgType_ClientTeamData, clientMessage);
    }

    /// <summary>
    /// Copies the client's team into Soccer.teamClient and builds a fresh Tactic_Client. Team data
    /// that arrives before match_MP exists is dropped. The received formation also becomes both AI
    /// formations of the client team.
    /// </summary>
    public static void OnTeamDataFromClient(NetworkMessage netMsg)
    {
        if (netMsg != null && netMsg.reader != null)
        {
            MP_Message_ClientTeamData msg = netMsg.ReadMessage<MP_Message_ClientTeamData>();

            if (Soccer.match_MP != null)
            {
                Soccer.teamClient.name = msg.name;
                Soccer.teamClient.quality = msg.quality;
                Soccer.teamClient.formation = msg.formation;
                Soccer.teamClient.formation_AI_Atk = msg.formation;
                Soccer.teamClient.formation_AI_Def = msg.formation;

                Soccer.match_MP.Tactic_Client = new Tactic();
                Soccer.match_MP.Tactic_Client.formation = msg.formation;

                // Fresh 11-slot arrays, one slot per team player index 0 to 10, replace any arrays
                // from an earlier message.
                Soccer.match_MP.Tactic_Client.formation_length_attack = new Football.Pitch_Length[11];
                Soccer.match_MP.Tactic_Client.formation_across_attack = new Football.Pitch_Across[11];

                // Receive the tactic data from the network
                for (int i = 0; i < 11; i++)
                {
                    Soccer.match_MP.Tactic_Client.formation_length_attack[i] = (Football.Pitch_Length)msg.formation_length_attack[i];
                    Soccer.match_MP.Tactic_Client.formation_across_attack[i] = (Football.Pitch_Across)msg.formation_across_attack[i];
                }

                Soccer.match_MP.Team_Client = Soccer.teamClient;
                Soccer.match_MP.NetworkName_Client = Soccer.teamClient.name;

                Debug_Log.Out("MP_Manager.OnTeamDataFromClient: name = " + msg.name + ", quality = " + msg.quality + ", formation = " + msg.formation);
            }
        }
    }

    /// <summary>
    /// Packs one player's eight stats and potential with its team index. The host stores them at
    /// the same index in its opponent team.
    /// </summary>
    public static void MP_ClientMemberData_Send(int index,
        int GK,
        int TK,
        int PS,
        int SH,
        int STR,
        int DB,
        int SK,
        int SPD,
        float potential)
    {
        MP_Message_ClientMemberData clientMessage = new MP_Message_ClientMemberData();
        clientMessage.index = index;
        clientMessage.goalkeeping = GK;
        clientMessage.tackling = TK;
        clientMessage.passing = PS;
        clientMessage.shooting = SH;
        clientMessage.strength = STR;
        clientMessage.dribbling = DB;
        clientMessage.skill = SK;
        clientMessage.speed = SPD;
        clientMessage.potential = potential;

        MP_Manager.manager.client.Send(MsgType_ClientMemberData, clientMessage);
    }

    public static void OnMemberDataFromClient(NetworkMessage netMsg)
    {
        if (netMsg != null && netMsg.reader != null)
        {
            MP_Message_ClientMemberData msg = netMsg.ReadMessage<MP_Message_ClientMemberData>();
            // IsPlayerIndex is tested before the array is indexed, so an index outside 0 to
            // Count-1, or a null player, is ignored. A missing match Member is created so the
            // stats have somewhere to go.
            if (Soccer.teamOpponent != null && IsPlayerIndex(Soccer.teamOpponent.match_Var.players, msg.index) && Soccer.teamOpponent.match_Var.players[msg.index] != null)
            {
                if (Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly == null)
                {
                    Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly = new Member();
                }

                Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.goalkeeping = msg.goalkeeping;
                Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.tackling = msg.tackling;
                Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.passing = msg.passing;
                Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.shooting = msg.shooting;
                Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.strength = msg.strength;
                Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.dribbling = msg.dribbling;
                Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.skill = msg.skill;
                Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.speed = msg.speed;
                Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.potential = msg.potential;

                // Add member to the opponent's squad, so it can be changed with a substitution
                Soccer.teamOpponent.squad.Add(Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly);

                Debug_Log.Out("MP_Manager.OnMemberDataFromClient: index = " + msg.index + ", GK = " + msg.goalkeeping);
            }
        }
    }

    /// <summary>
    /// Sends one ability slot. num picks special_01 to special_05 on the host, the ability enum
    /// goes as an int, and every bonus is a float.
    /// </summary>
    public static void MP_ClientMemberAbilitiesData_Send(int index, int num, Football.Special ability, float bonus, float GK, float TK, float PS, float SH, float STR, float DB, float SK, float SPD)
    {
        MP_Message_ClientMemberAbilitiesData clientMessage = new MP_Message_ClientMemberAbilitiesData();
        clientMessage.index = index;
        clientMessage.abilityNum = num;
        clientMessage.ability = (int)ability;
        clientMessage.bonus = bonus;
        clientMessage.goalkeeping_bonus = GK;
        clientMessage.tackling_bonus = TK;
        clientMessage.passing_bonus = PS;
        clientMessage.shooting_bonus = SH;
        clientMessage.strength_bonus = STR;
        clientMessage.dribbling_bonus = DB;
        clientMessage.skill_bonus = SK;
        clientMessage.speed_bonus = SPD;

        Debug_Log.Out("MP_Manager.MP_ClientMemberAbilitiesData_Send: index = " + clientMessage.index + ",  abilityNum  = " + clientMessage.abilityNum
            + ", msg.ability = " + clientMessage.ability + ", msg.bonus = " + clientMessage.bonus + ", msg.speed_bonus = " + clientMessage.speed_bonus);

        MP_Manager.manager.client.Send(MsgType_ClientMemberAbilitiesData, clientMessage);
    }

    /// <summary>
    /// The ability is applied only if member data for the same index has already created
    /// member_MatchOnly. An abilityNum outside 1 to 5 is read but stored nowhere.
    /// </summary>
    public static void OnMemberAbilitiesDataFromClient(NetworkMessage netMsg)
    {
        if (netMsg != null && netMsg.reader != null)
        {
            MP_Message_ClientMemberAbilitiesData msg = new MP_Message_ClientMemberAbilitiesData();
            msg.index = -1; // When an exception happens, index is zero, which is valid!

            // If the read fails, msg stays the pre-filled object with index -1, and the test below
            // treats that as no message.
            try
            {
                msg = netMsg.ReadMessage<MP_Message_ClientMemberAbilitiesData>();
            }
            catch (System.IndexOutOfRangeException e)
            {
                Debug_Log.Out("MP_Manager.OnMemberAbilitiesDataFromClient: e = " + e.ToString());
                // This throws an "Index was outside the bounds of the array" exception which is handled by ignoring it
            }

            if (msg.index != -1 && Soccer.teamOpponent != null && IsPlayerIndex(Soccer.teamOpponent.match_Var.players, msg.index) && Soccer.teamOpponent.match_Var.players[msg.index] != null && Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly != null)
            {
                Abilities ability = new Abilities();
                ability.ability = (Football.Special)msg.ability;
                ability.bonus = msg.bonus;
                ability.goalkeeping_bonus = msg.goalkeeping_bonus;
                ability.tackling_bonus = msg.tackling_bonus;
                ability.passing_bonus = msg.passing_bonus;
                ability.shooting_bonus = msg.shooting_bonus;
                ability.strength_bonus = msg.strength_bonus;
                ability.dribbling_bonus = msg.dribbling_bonus;
                ability.skill_bonus = msg.skill_bonus;
                ability.speed_bonus = msg.speed_bonus;

                if (msg.abilityNum == 1) { Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.special_01 = ability; }
                else if (msg.abilityNum == 2) { Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.special_02 = ability; }
                else if (msg.abilityNum == 3) { Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.special_03 = ability; }
                else if (msg.abilityNum == 4) { Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.special_04 = ability; }
                else if (msg.abilityNum == 5) { Soccer.teamOpponent.match_Var.players[msg.index].match_Var.member_MatchOnly.special_05 = ability; }

                Debug_Log.Out("MP_Manager.OnMemberAbilitiesDataFromClient: index = " + msg.index + ", special = " + msg.ability);
            }
        }
    }

    /// <summary>
    /// True only for a non-null collection with 0 &lt;= index &lt; Count. With 11 players, index 10
    /// passes while 11 and -1 fail.
    /// </summary>
    private static bool IsPlayerIndex(System.Collections.ICollection players, int index)
    {
        return players != null && index >= 0 && index < players.Count;
    }

    /// <summary>
    /// MP_Join sends this after the last player. OnReadyFromClient stores the flag on match_MP.
    /// </summary>
    public static void MP_ClientReady_Send(bool ready)
    {
        MP_Message_ClientReady clientMessage = new MP_Message_ClientReady();
        clientMessage.isReady = ready;

        MP_Manager.manager.client.Send(MsgType_ClientReady, clientMessage);
    }

    public static void OnReadyFromClient(NetworkMessage netMsg)
    {
        if (netMsg != null && netMsg.reader != null)
        {
            MP_Message_ClientReady msg = netMsg.ReadMessage<MP_Message_ClientReady>();
            // A ready flag that arrives before match_MP exists is dropped.
            if (Soccer.match_MP != null)
            {
                Soccer.match_MP.NetworkIsReady_Client = msg.isReady;
            }
        }
    }

    /// <summary>
    /// Timestamped samples of the match: one list for the ball and one per player slot, 11 per
    /// team. ReplayStart copies the recent part into the _Copy fields, and ReplayUpdate consumes
    /// those from the front.
    /// </summary>
    public static List<Replay_Ball> Replay_Ball = new List<Replay_Ball>();
    public static Replay_Player[] Replay_TeamPlayer = new Replay_Player[11];
    public static Replay_Player[] Replay_TeamOpponent = new Replay_Player[11];

    public static List<Replay_Ball> Replay_Ball_Copy = new List<Replay_Ball>();
    public static Replay_Player[] Replay_TeamPlayer_Copy = new Replay_Player[11];
    public static Replay_Player[] Replay_TeamOpponent_Copy = new Replay_Player[11];
    /// <summary>
    /// Current playback time, in the same units as match_timer and the sample timestamps, which are
    /// compared with it directly.
    /// </summary>
    public static float replay_timer = 0.0f;
    public static float replay_time_delta = 0.0f;
    public static float replay_speed = 0.0f;

    /// <summary>
    /// Respectively: the camera setting before the replay, the camera chosen now, and the number of
    /// ball samples played since the last camera switch.
    /// </summary>
    public static int replay_camera_init;
    public static int replay_camera_random;
    public static int replay_camera_count;

    /// <summary>
    /// Empties the ball samples and gives each of the 22 player slots a new empty list. Setting
    /// data directly on slots of a freshly created array relies on Replay_Player being a value
    /// type.
    /// </summary>
    public static void ReplayClearAndInit()
    {
        if (MP_Manager.Replay_Ball.Count > 0)
        {
            MP_Manager.Replay_Ball.Clear();
        }

        MP_Manager.Replay_TeamPlayer = new Replay_Player[11];
        MP_Manager.Replay_TeamOpponent = new Replay_Player[11];

        for (int i = 0; i < MP_Manager.Replay_TeamPlayer.Length; i++)
        {
            MP_Manager.Replay_TeamPlayer[i].data = new List<Replay_Player_Data>();
        }

        for (int i = 0; i < MP_Manager.Replay_TeamOpponent.Length; i++)
        {
            MP_Manager.Replay_TeamOpponent[i].data = new List<Replay_Player_Data>();
        }
    }

    /// <summary>
    /// Starts a replay of the last gameTime seconds at the given speed, only from IN_PROGRESS or
    /// KICK_OFF_WAIT. Switching State to REPLAY_INIT makes further calls do nothing until State
    /// changes again.
    /// </summary>
    public static void ReplayStart(float gameTime = 2.0f, float speed = 0.5f)
    {
        if (Soccer.State == Football.Game_State.IN_PROGRESS || Soccer.State == Football.Game_State.KICK_OFF_WAIT)
        {
            Soccer.State = Football.Game_State.REPLAY_INIT;
            Game_GlobalVar.gameDebugPaused = 1;

            GUI_Manager.gui_Symbol_Replay.gameObject.SetActive(true);
            Soccer.circle_Possession.rend.enabled = false;
            Soccer.circle_TacklerDashed.gameObject.SetActive(false);

            MP_Manager.replay_speed = speed;
            // Example: match_timer 10.5 and gameTime 2 give replay_timer 8.5, so samples stamped
            // 8.5 or later are copied. A match_timer below gameTime clamps to 0, which copies
            // every sample.
            MP_Manager.replay_timer = Soccer.matchCurrent.match_timer - gameTime;
            if (MP_Manager.replay_timer < 0.0f)
            {
                MP_Manager.replay_timer = 0.0f;
            }

            if (MP_Manager.Replay_Ball_Copy.Count > 0)
            {
                MP_Manager.Replay_Ball_Copy.Clear();
            }

            // The copies keep the recorded order, which ReplayUpdate relies on when it always
            // takes the first entry.
            for (int i = 0; i < MP_Manager.Replay_Ball.Count; i++)
            {
                if (Replay_Ball[i].timestamp >= MP_Manager.replay_timer)
                {
                    MP_Manager.Replay_Ball_Copy.Add(MP_Manager.Replay_Ball[i]);
                }
            }

            for (int i = 0; i < MP_Manager.Replay_TeamPlayer.Length; i++)
            {
                // Copy lists are created on first use and emptied on later replays, so samples
                // from an earlier replay never remain.
                if (MP_Manager.Replay_TeamPlayer_Copy[i].data == null)
                {
                    MP_Manager.Replay_TeamPlayer_Copy[i].data = new List<Replay_Player_Data>();
                }
                else if (MP_Manager.Replay_TeamPlayer_Copy[i].data.Count > 0)
                {
                    MP_Manager.Replay_TeamPlayer_Copy[i].data.Clear();
                }

                for (int j = 0; j < MP_Manager.Replay_TeamPlayer[i].data.Count; j++)
                {
                    if (MP_Manager.Replay_TeamPlayer[i].data[j].timestamp >= MP_Manager.replay_timer)
                    {
                        MP_Manager.Replay_TeamPlayer_Copy[i].data.Add(MP_Manager.Replay_TeamPlayer[i].data[j]);
                    }
                }
            }

            for (int i = 0; i < MP_Manager.Replay_TeamOpponent.Length; i++)
            {
                if (MP_Manager.Replay_TeamOpponent_Copy[i].data == null)
                {
                    MP_Manager.Replay_TeamOpponent_Copy[i].data = new List<Replay_Player_Data>();
                }
                else if (MP_Manager.Replay_TeamOpponent_Copy[i].data.Count > 0)
                {
                    MP_Manager.Replay_TeamOpponent_Copy[i].data.Clear();
                }

                for (int j = 0; j < MP_Manager.Replay_TeamOpponent[i].data.Count; j++)
                {
                    if (MP_Manager.Replay_TeamOpponent[i].data[j].timestamp >= MP_Manager.replay_timer)
                    {
                        MP_Manager.Replay_TeamOpponent_Copy[i].data.Add(MP_Manager.Replay_TeamOpponent[i].data[j]);
                    }
                }
            }

            // Gravity is off so the ball stays where each sample places it, instead of falling
            // between samples.
            Soccer.ball.rigid_body.useGravity = false;

            MP_Manager.replay_camera_init = Soccer.saveSettings.setting_Camera;
            // Random.Range with int arguments excludes the maximum, so adding 1 makes the slider's
            // maxValue a possible pick. Example: maxValue 7 gives 0 to 7.
            MP_Manager.replay_camera_random = Random.Range(0, (int)(GUI_OnSlider.guiSlider_Setting_Camera.maxValue + 1.0f));
            GUI_OnSlider.gui_onSlider.OnSlider_Setting_Camera(MP_Manager.replay_camera_random);

            // The camera switch count restarts from this replay's first ball sample.
            MP_Manager.replay_camera_count = 0;
        }
    }

    /// <summary>
    /// Advances the replay on each call while gui_Screen_showingPlayers is true. Each stream moves
    /// at most one sample per call. The replay ends when the ball copy runs out, even if player
    /// samples remain.
    /// </summary>
    public static void ReplayUpdate()
    {
        // Every 60 ball samples, if at least 60 remain, the camera switches. With fewer than 120
        // left, the pick is limited to settings 0 to 5.
        if (MP_Manager.replay_camera_count == 60 && MP_Manager.Replay_Ball_Copy.Count >= 60)
        {
            if (MP_Manager.Replay_Ball_Copy.Count < 120)
            {
                MP_Manager.replay_camera_random = Random.Range(0, 6);
            }
            else
            {
                MP_Manager.replay_camera_random = Random.Range(0, (int)(GUI_OnSlider.guiSlider_Setting_Camera.maxValue + 1.0f));
            }
            GUI_OnSlider.gui_onSlider.OnSlider_Setting_Camera(MP_Manager.replay_camera_random);

            Soccer.Camera_Lerp = false; // Makes the camera change instantly as it is changed, instead of using Lerp

            MP_Manager.replay_camera_count = 0;
        }

        if (GUI_Manager.gui_Screen_showingPlayers)
        {
            // Scales frame time into match time. Example: speed 0.5, deltaTime 0.02, MatchLength
            // 10 and setting_MatchLength 1 give 0.5 × 0.02 × (90 / 600) × 1 = 0.0015 per call.
            MP_Manager.replay_time_delta = replay_speed * Time.deltaTime * (90.0f / (Game.game.gameSettings.MatchLength * 60.0f)) * Soccer.saveSettings.setting_MatchLength;
            MP_Manager.replay_timer += MP_Manager.replay_time_delta;

            if (MP_Manager.Replay_Ball_Copy.Count > 0)
            {
                // Only the front sample is checked, so each list must stay in ascending timestamp
                // order.
                if (MP_Manager.replay_timer >= MP_Manager.Replay_Ball_Copy[0].timestamp)
                {
                    Soccer.ball.transform.position = MP_Manager.Replay_Ball_Copy[0].pos;
                    Soccer.ball.transform.eulerAngles = MP_Manager.Replay_Ball_Copy[0].rot;
                    MP_Manager.Replay_Ball_Copy.RemoveAt(0);

                    MP_Manager.replay_camera_count++;
                }
            }

            if (MP_Manager.Replay_TeamPlayer_Copy.Length > 0)
            {
                for (int i = 0; i < MP_Manager.Replay_TeamPlayer_Copy.Length; i++)
                {
                    if (MP_Manager.Replay_TeamPlayer_Copy[i].data.Count > 0)
                    {
                        if (MP_Manager.replay_timer >= MP_Manager.Replay_TeamPlayer_Copy[i].data[0].timestamp)
                        {
                            // Copy slot i drives the player at index i of the team's players, so
                            // that array needs at least 11 entries.
                            Soccer.teamPlayer.match_Var.players[i].transform.position = MP_Manager.Replay_TeamPlayer_Copy[i].data[0].pos;
                            Soccer.teamPlayer.match_Var.players[i].playerRotation.transform.eulerAngles = MP_Manager.Replay_TeamPlayer_Copy[i].data[0].rot;
                            MP_Manager.Replay_TeamPlayer_Copy[i].data.RemoveAt(0);
                        }
                    }
                }
            }

            if (MP_Manager.Replay_TeamOpponent_Copy.Length > 0)
            {
                for (int i = 0; i < MP_Manager.Replay_TeamOpponent_Copy.Length; i++)
                {
                    if (MP_Manager.Replay_TeamOpponent_Copy[i].data.Count > 0)
                    {
                        if (MP_Manager.replay_timer >= MP_Manager.Replay_TeamOpponent_Copy[i].data[0].timestamp)
                        {
                            Soccer.teamOpponent.match_Var.players[i].transform.position = MP_Manager.Replay_TeamOpponent_Copy[i].data[0].pos;
                            Soccer.teamOpponent.match_Var.players[i].playerRotation.transform.eulerAngles = MP_Manager.Replay_TeamOpponent_Copy[i].data[0].rot;
                            MP_Manager.Replay_TeamOpponent_Copy[i].data.RemoveAt(0);
                        }
                    }
                }
            }

            // ReplayEnd runs on the call that consumes the last ball sample. If the ball copy
            // started empty, it runs on the first call while gui_Screen_showingPlayers is true.
            if (MP_Manager.Replay_Ball_Copy.Count <= 0)
            {
                MP_Manager.ReplayEnd();
            }
        }
    }

    /// <summary>
    /// Undoes ReplayStart's changes: restores the saved camera, turns gravity back on, and sets
    /// gameDebugPaused to 2 where ReplayStart set 1. It also hides the replay symbol and continue
    /// button and posts KICK_OFF.
    /// </summary>
    public static void ReplayEnd()
    {
        GUI_OnSlider.gui_onSlider.OnSlider_Setting_Camera(MP_Manager.replay_camera_init);

        Soccer.ball.rigid_body.useGravity = true;
        GUI_Manager.Button_Continue_Screen.SetActive(false);

        Game_GlobalVar.gameDebugPaused = 2;

        GUI_Manager.gui_Symbol_Replay.gameObject.SetActive(false);

        Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.KICK_OFF);
    }
}
