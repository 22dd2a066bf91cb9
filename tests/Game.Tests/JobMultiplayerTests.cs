using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine.Networking;
using Xunit;

// Multiplayer on host/'s scene, in this process: the host button starts the server, the second
// player's connection comes from the stand-in's test hook, and the client's messages go out through
// the game's own senders on the local client to the handlers the host registered. The game keeps its
// state in statics, so each session runs in a load context of its own (its own copy of the game, the
// stand-in and the host), which starts as fresh as HostRun's own process.
[Collection("Game statics")]
public class JobMultiplayerTests
{
    const string Career = HostRun.NewCareer;

    class FreshContext : AssemblyLoadContext
    {
        static readonly string[] own = { "Game", "UnityEngine", "Host", "Game.Tests" };
        readonly string dir = Path.GetDirectoryName(typeof(JobMultiplayerTests).Assembly.Location);

        protected override Assembly Load(AssemblyName name) =>
            own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(dir, name.Name + ".dll")) : null;
    }

    // Runs the named session of this class in a fresh load context.
    static void Fresh(string session)
    {
        Type type = new FreshContext().LoadFromAssemblyName(typeof(JobMultiplayerTests).Assembly.GetName()).GetType(nameof(JobMultiplayerTests));
        try { type.GetMethod(session, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null); }
        catch (TargetInvocationException x) { ExceptionDispatchInfo.Capture(x.InnerException).Throw(); }
    }

    static void Run(string commands) => Scene.Run(new StringReader(commands));

    // Everything the game printed while the action ran: the frames and the handlers the test's sends reached.
    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static void NewCareer(string dataPath)
    {
        Scene.Start(dataPath);
        Run(Career);
    }

    // The career hosts a game, a second player connects, and the client's team arrives: the host
    // builds the match and waits for the client's members and ready.
    static void HostWithClientTeam(Tactic clientTactic = null)
    {
        Run("click GUI_OnClick.OnClick_MP_Host\nframes 2\n");
        Assert.Equal(Football.Game_State.MP_HOST, Soccer.State);
        NetworkServer.TestAddConnection();
        Run("frames 3\n");
        Assert.Equal(Football.Game_State.MP_MATCH_SPAWN, Soccer.State);
        MP_Manager.MP_ClientTeamData_Send("Client Town", 7, Soccer.saveData.formation, clientTactic ?? Soccer.tactics[Soccer.saveData.formation]);
        Run("frames 3\n");
        Assert.Equal(Football.Game_State.MP_MATCH_GET_DATA, Soccer.State);
    }

    static void Delete(string dataPath)
    {
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    // Host: the client's team, members, an ability and ready reach the host's handlers and the match
    // starts; quit returns to practice against the practice team, not the client's; join starts a
    // client that waits for a host; quit again.
    [Fact]
    public void HostReceivesClientTeamMembersAndReady_QuitAndJoin() => Fresh(nameof(HostSession));

    static void HostSession()
    {
        string dataPath = HostRun.NewDataPath();
        try
        {
            string output = Capture(() =>
            {
                NewCareer(dataPath);
                HostWithClientTeam();
                for (int i = 0; i < 11; i++)
                {
                    MP_Manager.MP_ClientMemberData_Send(i, 20 + i, 30, 30, 30, 30, 30, 30, 30, 50f);
                }
                MP_Manager.MP_ClientMemberAbilitiesData_Send(9, 1, Football.Special.HOTSHOT, 10f, 0f, 0f, 0f, 5f, 0f, 0f, 0f, 0f);
                MP_Manager.MP_ClientReady_Send(true);
                Run("frames 3\n");
                Assert.True(Soccer.match_MP.IsReady_Client);
                Assert.Equal(Football.Match_Type.FRIENDLY, Soccer.matchCurrent.type);
                Assert.Equal("Client Town", Soccer.matchCurrent.awayTeam.name);
                Assert.Equal(30, Soccer.teamOpponent.match_Var.players[10].match_Var.member_MatchOnly.goalkeeping);
                Assert.Equal(Football.Special.HOTSHOT, Soccer.teamOpponent.match_Var.players[9].match_Var.member_MatchOnly.special_01.ability);

                Run("click GUI_OnClick.OnClick_MP_Quit\nframes 3\n");
                Assert.Equal(Football.Game_State.PRACTICE, Soccer.State);
                Assert.True(Soccer.match_MP == null);
                Assert.Same(Soccer.teamPractice, Soccer.matchCurrent.awayTeam);

                Run("click GUI_OnClick.OnClick_MP_Join\nframes 10\n");
                Assert.Equal(Football.Game_State.MP_JOIN, Soccer.State);
                Run("click GUI_OnClick.OnClick_MP_Quit\nframes 3\n");
                Assert.Equal(Football.Game_State.PRACTICE, Soccer.State);
            });
            Assert.Empty(HostRun.Exceptions(output));
            Assert.Contains("MP_NetworkManagerHUD.StartHost: starting as host/server", output);
            Assert.Contains("MP_Manager.OnTeamDataFromClient: name = Client Town, quality = 7", output);
            Assert.Contains("MP_Manager.OnMemberDataFromClient: index = 0, GK = 20", output);
            Assert.Contains("MP_Manager.OnMemberAbilitiesDataFromClient: index = 9, special = " + (int)Football.Special.HOTSHOT, output);
            Assert.Contains("MP_NetworkManagerHUD.StartClient: starting as client", output);
        }
        finally
        {
            Delete(dataPath);
        }
    }

    // The client's attack positions go into a tactic of the client's own: the host's tactic for the
    // same formation keeps its positions.
    [Fact]
    public void ClientTacticIsItsOwnNotTheHosts() => Fresh(nameof(ClientTacticSession));

    static void ClientTacticSession()
    {
        string dataPath = HostRun.NewDataPath();
        try
        {
            var sent = new Tactic
            {
                formation_length_attack = Enumerable.Repeat(Football.Pitch_Length.F, 11).ToArray(),
                formation_across_attack = Enumerable.Repeat(Football.Pitch_Across.L, 11).ToArray(),
            };
            Football.Pitch_Length[] hostLength = null;
            Football.Pitch_Across[] hostAcross = null;
            Capture(() =>
            {
                NewCareer(dataPath);
                hostLength = Soccer.tactics[Soccer.saveData.formation].formation_length_attack.ToArray();
                hostAcross = Soccer.tactics[Soccer.saveData.formation].formation_across_attack.ToArray();
                HostWithClientTeam(sent);
            });

            Tactic host = Soccer.tactics[Soccer.saveData.formation];
            Assert.NotSame(host, Soccer.match_MP.Tactic_Client);
            Assert.Equal(hostLength, host.formation_length_attack);
            Assert.Equal(hostAcross, host.formation_across_attack);
            Assert.Equal(sent.formation_length_attack, Soccer.match_MP.Tactic_Client.formation_length_attack);
            Assert.Equal(sent.formation_across_attack, Soccer.match_MP.Tactic_Client.formation_across_attack);
        }
        finally
        {
            Delete(dataPath);
        }
    }

    // A client that is not ready arrives as not ready, and the host keeps waiting for its data.
    [Fact]
    public void NotReadyClientKeepsHostWaiting() => Fresh(nameof(NotReadySession));

    static void NotReadySession()
    {
        string dataPath = HostRun.NewDataPath();
        try
        {
            Capture(() =>
            {
                NewCareer(dataPath);
                HostWithClientTeam();
                MP_Manager.MP_ClientReady_Send(false);
                Run("frames 3\n");
            });

            Assert.False(Soccer.match_MP.IsReady_Client);
            Assert.Equal(Football.Game_State.MP_MATCH_GET_DATA, Soccer.State);
        }
        finally
        {
            Delete(dataPath);
        }
    }
}
