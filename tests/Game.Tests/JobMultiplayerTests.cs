using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine.Networking;
using Xunit;

// Multiplayer on host/'s scene: the two-player test hosts in this process and has a host/ program join over loopback; the
// other tests connect a client of their own and send the client's messages through the game's own senders. The game keeps
// its state in statics, so each session runs in a load context of its own (its own copy of the game, the stand-in and the
// host), which starts as fresh as HostRun's own process.
[Collection("Game statics")]
public class JobMultiplayerTests
{
    const string Career = HostRun.NewCareer;

    // Runs the named session of this class in a fresh load context.
    static void Fresh(string session) => HostRun.Fresh(typeof(JobMultiplayerTests), session);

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
        Scene.Port = FreePort();
        Scene.BroadcastPort = FreePort();
        Scene.Start(dataPath);
        Run(Career);
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // The career hosts a game, a second player connects, and the client's team arrives: the host
    // builds the match and waits for the client's members and ready.
    static void HostWithClientTeam(Tactic clientTactic = null)
    {
        Run("click GUI_OnClick.OnClick_MP_Host\nframes 2\n");
        Assert.Equal(Football.Game_State.MP_HOST, Soccer.State);
        MP_Manager.manager.client = new NetworkClient();
        MP_Manager.manager.client.Connect("localhost", Scene.Port);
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

    // Two players: this process hosts, a host/ program of its own joins. The joiner hears the host's broadcast and
    // connects; its club, members and ready reach the host, which shows the club and kicks off; the joiner's swipe kicks
    // the host's ball; the host's clock and score reach the joiner's scoreboard; MP Quit takes each side back to practice,
    // and a second friendly in the same session gets ready again.
    [Fact]
    public void HostAndJoin_PlayAFriendlyBetweenTwoPrograms() => Fresh(nameof(FriendlySession));

    static void FriendlySession()
    {
        string dataPath = HostRun.NewDataPath(), clientPath = HostRun.NewDataPath();
        try
        {
            string output = Capture(() =>
            {
                NewCareer(dataPath);
                using (var client = new HostRun.Live(clientPath, "--port", Scene.Port.ToString(), "--broadcast-port", Scene.BroadcastPort.ToString()))
                {
                    string said = "";
                    string Client(string commands) { string printed = client.Do(commands); said += printed; return printed; }
                    // The joiner joins, the host hosts, and the joiner's members and ready reach the host.
                    void JoinAndGetReady(string joinerFirst)
                    {
                        Client(joinerFirst + "click GUI_OnClick.OnClick_MP_Join\nframes 5");
                        Run("click GUI_OnClick.OnClick_MP_Host\nframes 40\n");
                        Assert.Equal(Football.Game_State.MP_HOST, Soccer.State);
                        Client("frames 5");
                        for (int i = 0; i < 6; i++)
                        {
                            Run("frames 10\n");
                            Client("frames 10");
                        }
                        Assert.True(Soccer.match_MP.IsReady_Server && Soccer.match_MP.IsReady_Client);
                    }
                    JoinAndGetReady(Career.Replace("ChooseTeam 1", "ChooseTeam 2"));
                    Assert.Equal(Football.Match_Type.FRIENDLY, Soccer.matchCurrent.type);
                    Assert.Equal(11, Soccer.teamOpponent.squad.Count);

                    // The first match's tutorial pages, then the host kicks off and plays on until the joiner's side has the ball.
                    Run("click GUI_OnSlider.OnSlider_Setting_MatchLength 10\n" + string.Concat(Enumerable.Repeat("frames 30\nclick GUI_OnClick.OnClick_Continue_Tutorial\n", 4)) +
                        "frames 30\nscreen\nswipe 540 500 560 1300 0.2\n");
                    for (int i = 0; i < 300 && Soccer.matchCurrent.playerInPossession?.team != Soccer.teamOpponent; i++) Run("frames 1\n");
                    Player holder = Soccer.matchCurrent.playerInPossession;
                    Assert.Same(Soccer.teamOpponent, holder.team);
                    // The holder waits for the joiner's swipe, which reaches the host as a command and kicks the ball away from him.
                    Client("swipe 540 1300 560 500 0.2");
                    Run("frames 1\n");
                    Assert.True(Soccer.ball.rigid_body.velocity.magnitude > 10f);
                    Assert.NotSame(holder, Soccer.matchCurrent.playerInPossession);

                    Run("frames 30\n");
                    List<string> scoreboard = HostRun.Screen(Client("frames 5\nscreen"));
                    Assert.Contains("Placeholders/Time_played_text: " + Soccer.matchCurrent.match_time, scoreboard);
                    Assert.Contains("Placeholders/Score_Home_text: " + Soccer.matchCurrent.score_teamPlayer, scoreboard);
                    Assert.Contains("Placeholders/Score_TeamHome_text: " + Soccer.teamPlayer.name, scoreboard);

                    List<string> quit = HostRun.Screen(Client("click GUI_OnClick.OnClick_MP_Quit\nframes 5\nscreen"));
                    Assert.Empty(HostRun.Exceptions(said));
                    Assert.Contains("Placeholders/Score_TeamAway_text: " + HostRun.English("S_Practice"), quit);
                    Run("frames 5\nclick GUI_OnClick.OnClick_MP_Quit\nframes 3\n");
                    Assert.Equal(Football.Game_State.PRACTICE, Soccer.State);

                    // A second friendly in the same session: the joiner's members and ready reach the host again.
                    JoinAndGetReady("");
                }
            });
            Assert.Empty(HostRun.Exceptions(output));
            Assert.Contains("Placeholders/Score_TeamAway_text: " + Soccer.teamClient.name, HostRun.Screen(output));
            Assert.Contains("MP_Manager.OnMemberDataFromClient: index = 10", output);
        }
        finally
        {
            Delete(dataPath);
            Delete(clientPath);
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
