using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

// Practice before a match and the match itself, played through the host as a player does: a new
// career (England, tier 5, first club), practice drills chosen with the practice buttons, the
// match started with Play Match, taps and swipes on the pitch.
public class JobMatchTests
{
    const string NewCareer = HostRun.NewCareer;

    // Football.Match_Type values of the practice type buttons.
    const int PracticeUnopposed = 5, PracticePenalties = 7;

    static string Practice(int type) =>
        $"click GUI_OnClick.OnClick_Practice_Choose\nclick GUI_OnClick.OnClick_PracticeType {type}\nclick GUI_OnClick.OnClick_Apply_Practice\nframes 30\n";

    // Up the screen is up the pitch, where the penalty drill's taker faces the goal.
    const string ShootAtGoal = "swipe 540 700 560 1500 0.2\nframes 20\n";

    static string S(string key) => HostRun.English(key);

    static string Run(string commands)
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, NewCareer + commands + "quit\n");
        Directory.Delete(dataPath, true);
        return output;
    }

    // The screen lines of each "mark" block (the host answers the unknown command "mark" with a line of its own).
    static List<string>[] Blocks(string output) =>
        output.Split("? unknown command: mark").Skip(1).Select(HostRun.Screen).ToArray();

    static string MatchMessage(List<string> screen) =>
        screen.Where(l => l.StartsWith("Placeholders/Message_Match_Text: ")).Select(l => l.Substring(l.IndexOf(": ") + 2)).Single();

    // Practice: a practice type chosen with the practice buttons starts its drill (the Practice message), and
    // Play Match ends practice: the match kicks off between the fixture's clubs.
    [Fact]
    public void PracticeThenPlayMatchKicksOff()
    {
        string output = Run(Practice(PracticeUnopposed) + "mark\nscreen\n" +
            "click GUI_OnClick.OnClick_Match\nframes 10\nclick GUI_OnClick.OnClick_PlayMatch\nframes 10\nmark\nscreen\n");
        var screens = Blocks(output);

        Assert.Empty(HostRun.Exceptions(output));
        Assert.Equal(new[] { S("S_Practice"), S("S_KickOff") }, screens.Select(MatchMessage));
        Assert.Contains("Placeholders/Time_played_text: 0", screens[1]);
        bool PracticeSide(List<string> screen) => screen.Any(l => l.StartsWith("Placeholders/Score_Team") && l.EndsWith("_text: " + S("S_Practice")));
        Assert.True(PracticeSide(screens[0]));
        Assert.False(PracticeSide(screens[1]));
    }

    // The match at its shortest length (the match length slider at the top of its 0-10 range: 90 minutes in
    // 3 minutes of play) runs from kick-off through half time to full time. The player takes the restarts
    // that wait for him (his keeper's goal kicks) with a swipe now and then.
    [Fact]
    public void MatchReachesFullTime()
    {
        var commands = new StringBuilder("click GUI_OnClick.OnClick_Match\nframes 10\nclick GUI_OnClick.OnClick_PlayMatch\n" +
            "click GUI_OnSlider.OnSlider_Setting_MatchLength 10\n");
        for (int i = 0; i < 50; i++) commands.Append("frames 150\nswipe 540 500 560 1300 0.2\nclick GUI_OnClick.OnClick_Continue_Tutorial\n");
        string output = Run(commands + "mark\nscreen\n");
        var screen = Blocks(output)[0];

        Assert.Empty(HostRun.Exceptions(output));
        Assert.Contains("Placeholders/Time_played_text: 90", screen);
        Assert.Contains("Placeholders/Message_Match_Text: " + S("S_FullTime"), screen);
    }

    // A swipe kicks the ball along the swipe. From the penalty spot, a swipe down the screen (away from the goal)
    // sends the ball out of the box and the drill puts it back on the spot, no goal; a swipe up the screen scores
    // (the GOAL! message and the Goal rating pop-up). The start hint, paused while the drill restarts, does not throw.
    [Fact]
    public void SwipeKicksTheBallInItsDirection()
    {
        string output = Run(Practice(PracticePenalties) + "swipe 540 1500 560 700 0.2\nframes 60\nmark\nscreen\n" + ShootAtGoal + "mark\nscreen\n");
        var screens = Blocks(output);

        Assert.Empty(HostRun.Exceptions(output));
        Assert.Equal(new[] { S("S_Practice"), S("S_Goal") }, screens.Select(MatchMessage));
        Assert.Contains(screens[1], l => l.EndsWith("Message_Score(Clone)/Text: " + S("S_Message_Goal")));
    }

    // A tap makes the ball holder sprint: in the unopposed drill no one sprints until the tap, which rolls the
    // holder's speed (a Speed or Lazy rating pop-up).
    [Fact]
    public void TapMakesTheBallHolderSprint()
    {
        string output = Run(Practice(PracticeUnopposed) + "frames 30\nmark\nscreen\ntap 540 960\nframes 3\nmark\nscreen\n");
        var screens = Blocks(output);
        bool Sprint(List<string> screen) => screen.Any(l => l.EndsWith("Message_Score(Clone)/Text: " + S("S_Message_Speed")) || l.EndsWith("Message_Score(Clone)/Text: " + S("S_Message_Lazy")));

        Assert.Empty(HostRun.Exceptions(output));
        Assert.False(Sprint(screens[0]));
        Assert.True(Sprint(screens[1]));
    }
    // The match's rules on a live match, just after kick-off: offside, the ON_FIRE morale of a pass combo, and an own goal.
    [Fact]
    public void MatchRules_OffsideOnFireAndOwnGoal() => HostRun.Fresh(typeof(JobMatchTests), nameof(MatchRulesSession));

    static void MatchRulesSession()
    {
        string dataPath = HostRun.NewDataPath();
        try
        {
            Scene.Start(dataPath);
            string output = Scene.Run(NewCareer + "click GUI_OnClick.OnClick_Match\nframes 10\nclick GUI_OnClick.OnClick_PlayMatch\n" +
                string.Concat(Enumerable.Repeat("frames 30\nclick GUI_OnClick.OnClick_Continue_Tutorial\n", 4)) + "frames 30\nswipe 540 500 560 1300 0.2\nframes 5\n");
            Assert.Equal(Football.Game_State.IN_PROGRESS, Soccer.State);
            Match match = Soccer.matchCurrent;
            Team player = Soccer.teamPlayer, opponent = Soccer.teamOpponent;

            // An opponent attacking down the pitch, ahead of the ball but not past the player's last defender, is onside;
            // past him, he is offside.
            player.match_Var.pitchHalf = Football.Pitch_Half.UP;
            opponent.match_Var.pitchHalf = Football.Pitch_Half.DOWN;
            Player holder = opponent.match_Var.players[9], runner = opponent.match_Var.players[10];
            match.teamInPossession = opponent;
            match.playerInPossession = holder;
            match.playersPrevPossession.Clear();
            holder.transform.position = Soccer.ball.transform.position = new Vector3(0f, 0f, -5f);
            player.match_Var.lastManPosition = -20f;
            opponent.match_Var.lastManPosition = 20f;
            runner.transform.position = new Vector3(5f, 0f, -10f);
            runner.checkOnside();
            Assert.False(runner.match_Var.isOffside);
            runner.transform.position = new Vector3(5f, 0f, -25f);
            runner.checkOnside();
            Assert.True(runner.match_Var.isOffside);

            // The opponent's pass combo sets the opponent on fire, not the player's ON_FIRE achievement; the player's own
            // combo then gives his team an ability of its own and completes it.
            AchievementData onFire = Achievement_Manager.achievementListData[Achievement_Manager.findAchievementDataIndex(AchievementID.ON_FIRE)];
            opponent.match_Var.passCombo = Abilities_Manager.Team_OnFire_PassCombo;
            Abilities_Manager.Check_Team_OnFire(opponent);
            Abilities opponentFire = opponent.match_Var.abilityMorale;
            Assert.Equal(Football.Special.ON_FIRE, opponentFire.ability);
            Assert.False(onFire.complete);
            player.match_Var.passCombo = Abilities_Manager.Team_OnFire_PassCombo;
            Abilities_Manager.Check_Team_OnFire(player);
            Assert.NotSame(opponentFire, player.match_Var.abilityMorale);
            Assert.Same(opponentFire, opponent.match_Var.abilityMorale);
            Assert.True(onFire.complete);

            // The ball, last touched by an opponent, crosses into the net that the player's team attacks: the goal is the
            // player's, and no one on either side is rated for scoring it.
            player.match_Var.pitchHalf = Football.Pitch_Half.DOWN;
            opponent.match_Var.pitchHalf = Football.Pitch_Half.UP;
            int score = match.score_teamPlayer;
            match.playerInPossession = null;
            match.playersPrevPossession.Insert(0, holder);
            Soccer.ball.resetBallPosAndRot(Soccer.goalUp_Net.bounds.center.x, Soccer.goalUp_Net.bounds.center.z);
            output += Scene.Run("frames 1\n");
            Assert.Equal(score + 1, match.score_teamPlayer);
            Assert.Equal(0, opponent.match_Var.goalTotal + player.match_Var.goalTotal);
            Assert.Empty(HostRun.Exceptions(output));
        }
        finally
        {
            Directory.Delete(dataPath, true);
        }
    }
}
