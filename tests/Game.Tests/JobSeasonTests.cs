using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Ionic.Zip;
using Xunit;

public class JobSeasonTests : IClassFixture<JobSeasonTests.FirstMatchPlayed>
{
    // One career (USA tier 5, 8 clubs, 14 weeks) plays its first match to full time once; each test
    // goes on from a copy of that save.
    public class FirstMatchPlayed : IDisposable
    {
        public readonly string DataPath = HostRun.NewDataPath();
        public readonly string Output;

        public FirstMatchPlayed()
        {
            Output = HostRun.Run(DataPath,
                "frames 200\nclick GUI_OnClick.OnClick_ChooseCountry 6\nframes 5\nclick GUI_OnClick.OnClick_ChooseLeague 5\nframes 5\n" +
                "click GUI_OnClick.OnClick_ChooseTeam 1\nframes 60\nclick GUI_OnClick.OnClick_Match\nframes 10\nclick GUI_OnClick.OnClick_PlayMatch\nframes 90\n" +
                string.Concat(Enumerable.Repeat("click GUI_OnClick.OnClick_Continue_Tutorial\nframes 30\n", 3)) +
                "frames 5500\nmark ratings\nscreen\n" +
                "click GUI_OnClick.OnClick_Continue\nframes 60\nmark results\nscreen\n" +
                "click GUI_OnClick.OnClick_Continue\nframes 60\n" +
                "click GUI_OnClick.OnClick_Table\nframes 5\nmark table\nscreen\nquit\n");
        }

        public void Dispose() => Directory.Delete(DataPath, true);
    }

    readonly FirstMatchPlayed played;

    public JobSeasonTests(FirstMatchPlayed played) => this.played = played;

    const string Load = "frames 200\n";
    const string EndAndStartSeason = "click GUI_OnClick.OnClick_Match\nframes 30\n" +
        "click GUI_OnClick.OnClick_EndSeason\nframes 120\nclick GUI_OnClick.OnClick_StartSeason\nframes 30\nscreen\nquit\n";

    static readonly string[] SeasonSteps = { "MatchOver", "ShowRatings", "ShowResults", "ShowAds", "EndSeasonInit", "EndSeason", "StartSeasonInit",
        "StartSeason", "screen_Results", "screen_Squad_Ratings", "screen_Table", "screen_Match_EndSeason", "screen_Match_StartSeason", "UnlocksCheck", "PromotionRelegation" };

    static string Text(string key) => HostRun.English(key);

    // The exceptions whose stack passes through one of this area's steps (the match itself is another's).
    static List<string> SeasonExceptions(string output)
    {
        var found = new List<string>();
        string[] lines = output.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (!lines[i].Contains("Exception:") || lines[i].StartsWith("screen| ")) continue;
            for (int j = i + 1; j < lines.Length && lines[j].StartsWith("   at "); j++)
                if (SeasonSteps.Any(s => lines[j].Contains("." + s + "("))) { found.Add(lines[i] + lines[j]); break; }
        }
        return found;
    }

    // The screen lines printed by the screen command after "mark NAME" (an unknown command the host
    // echoes, so it marks the place in the output).
    static List<string> ScreenAt(string output, string mark)
    {
        var lines = new List<string>();
        bool on = false;
        foreach (string l in output.Split('\n'))
        {
            if (l.StartsWith("? unknown command: mark " + mark)) on = true;
            else if (l.StartsWith("screen| ")) { if (on) lines.Add(l.Substring(8).TrimEnd()); }
            else if (on && lines.Count > 0) break;
        }
        return lines;
    }

    static string Copy(string from)
    {
        string to = HostRun.NewDataPath();
        foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string t = Path.Combine(to, Path.GetRelativePath(from, f));
            Directory.CreateDirectory(Path.GetDirectoryName(t));
            File.Copy(f, t);
        }
        return to;
    }

    static string Entry(string dataPath, string entry)
    {
        using (ZipFile zip = ZipFile.Read(Path.Combine(dataPath, "SAVE_GAME.sav")))
        using (var data = new MemoryStream())
        {
            zip[entry].Extract(data);
            return System.Text.Encoding.UTF8.GetString(data.ToArray());
        }
    }

    static void Edit(string dataPath, string entry, Func<string, string> change)
    {
        string text = change(Entry(dataPath, entry));
        using (ZipFile zip = ZipFile.Read(Path.Combine(dataPath, "SAVE_GAME.sav")))
        {
            zip.UpdateEntry(entry, text);
            zip.Save();
        }
    }

    static string Value(string xml, string tag) => Regex.Match(xml, "<" + tag + ">([^<]*)</" + tag + ">").Groups[1].Value;

    // The amount of the logged cash change with this reason ("Game_GlobalFunc.Cash: reason = -1,234, cash = ...").
    static int Money(string output, string reason) =>
        int.Parse(Regex.Match(output, "Game_GlobalFunc.Cash: " + reason + " = (-?[\\d,]+),").Groups[1].Value.Replace(",", ""));

    static int Int(string xml, string tag) => int.Parse(Value(xml, tag));

    // The saved league's clubs as (id, element text).
    static List<(string id, string xml)> Teams(string leagueXml) =>
        Regex.Matches(leagueXml, "<Team>.*?</Team>", RegexOptions.Singleline).Select(m => (Value(m.Value, "team"), m.Value)).ToList();

    // The player's club gets these points, so the end-of-season table puts it first or last.
    static string SetPlayerPoints(string leagueXml, string playerTeam, int points) =>
        Regex.Replace(leagueXml, "(<team>" + playerTeam + "</team>.*?<points>)-?\\d+(</points>)", "${1}" + points + "${2}", RegexOptions.Singleline);

    // A copy of the first-match save at the last week played: the season is over.
    string SeasonOver(int playerPoints)
    {
        string dataPath = Copy(played.DataPath);
        string team = Value(Entry(dataPath, "SAVE_DATA.xml"), "playerTeam");
        Edit(dataPath, "SAVE_DATA.xml", x => Regex.Replace(x, "<weekNum>\\d+</weekNum>", "<weekNum>15</weekNum>"));
        Edit(dataPath, "LEAGUE.xml", x => SetPlayerPoints(x, team, playerPoints));
        return dataPath;
    }

    // After full time the ratings, the week's results (the other fixtures simulated), the table and
    // the ad step follow one another and the game is back at practice, a week on. The ad shows and finishes,
    // which ends the ad step.
    [Fact]
    public void MatchOver_RatingsResultsTableThenBackToPractice()
    {
        string output = played.Output;
        string data = Entry(played.DataPath, "SAVE_DATA.xml");
        string team = Team(played.DataPath);

        Assert.Empty(SeasonExceptions(output));
        Assert.Contains(ScreenAt(output, "ratings"), l => l == "Placeholders/Screen_Squad_Ratings_Title: " + team);
        Assert.Equal(11, ScreenAt(output, "ratings").Count(l => Regex.IsMatch(l, "Screen_Squad_Ratings/Row_(0\\d|1[01])/Text_05: ([1-9]|10)$")));
        List<string> results = ScreenAt(output, "results");
        Assert.Contains(results, l => l == "Placeholders/Screen_Fixtures_Title: " + Text("S_Fixtures_Week") + ": 1");
        Assert.Equal(4, results.Count(l => Regex.IsMatch(l, "Screen_Fixtures/Row_0\\d/Text_04: -")));
        Assert.Contains(results, l => Regex.IsMatch(l, "Screen_Fixtures/Row_0\\d/Text_0[26]: " + Regex.Escape(team) + "$"));
        Assert.Equal(8, ScreenAt(output, "table").Count(l => Regex.IsMatch(l, "Screen_Table/Row_0\\d/Text_03: 1$")));
        Assert.Contains("reason = After Match", output);
        Assert.Contains("Soccer.ShowAds: Unity ad is showing = True", output);
        Assert.DoesNotContain("stuck on Ads white screen", output);
        Assert.Equal(2, Int(data, "weekNum"));
    }

    static string Team(string dataPath)
    {
        string id = Value(Entry(dataPath, "SAVE_DATA.xml"), "playerTeam");
        return Value(Teams(Entry(dataPath, "LEAGUE.xml")).First(t => t.id == id).xml, "name");
    }

    // Rule: the week's money adds up. The profit is income + match bonus + ad bonus + fees in - costs - fees
    // out, the first week's cash is the season's starting cash plus that profit, and the weekly match bonus
    // is the bonus the game paid after the ad step.
    [Fact]
    public void MatchOver_WeeklyMoneyAddsUp()
    {
        string data = Entry(played.DataPath, "SAVE_DATA.xml");
        int profit = Int(data, "weekly_Income") + Int(data, "weekly_MatchBonus") + Int(data, "weekly_AdBonus") + Int(data, "weekly_FeesIn")
            - Int(data, "weekly_Costs") - Int(data, "weekly_FeesOut");
        System.Text.RegularExpressions.Match bonus = Regex.Match(played.Output, "Soccer.ShowAds: cash = [\\d,]+, bonus = ([\\d,]+)");

        Assert.True(Int(data, "weekly_Costs") > 0);
        Assert.Equal(profit, Int(data, "weekly_Profit"));
        Assert.Equal(Int(data, "cash_startSeason") + profit, Int(data, "cash"));
        Assert.Equal(int.Parse(bonus.Groups[1].Value.Replace(",", "")), Int(data, "weekly_MatchBonus"));
    }

    // The last week over, the match button shows the season's end (prize money); ending it records the
    // season in the history, and the new season starts at week 1 of the next year with new fixtures and TV money.
    [Fact]
    public void SeasonEnd_HistoryNewFixturesThenNewSeason()
    {
        string dataPath = SeasonOver(-1);
        string team = Value(Entry(dataPath, "SAVE_DATA.xml"), "playerTeam");
        int cashBefore = Int(Entry(dataPath, "SAVE_DATA.xml"), "cash");
        string output = HostRun.Run(dataPath, Load + EndAndStartSeason);
        string data = Entry(dataPath, "SAVE_DATA.xml");
        string history = Entry(dataPath, "HISTORY.xml");
        string fixtures = Entry(dataPath, "FIXTURES.xml");
        Directory.Delete(dataPath, true);
        int prize = Money(output, "End of Season Prize Money"), costs = -Money(output, "End of Season Costs"), tv = Money(output, "Start of Season TV Money");
        List<string> screen = HostRun.Screen(output);

        Assert.Empty(SeasonExceptions(output));
        Assert.Equal(1, Int(data, "weekNum"));
        Assert.Equal(2, Int(data, "seasonNum"));
        Assert.Equal(2018, Int(data, "seasonYear"));
        Assert.Equal(5, Int(data, "league"));
        Assert.Equal("2017", Value(history, "year"));
        Assert.Equal(8, Int(history, "position"));
        Assert.Contains(screen, l => l.EndsWith(": " + Text("S_Message_EndSeason") + ": 2017"));
        Assert.Contains(screen, l => l.EndsWith(": " + Text("S_Message_StartSeason") + ": 2018"));
        // The prize money for 8th is paid and the wages of the weeks left in the year at once; the season
        // ends with that cash, and the new one adds its TV money.
        Assert.True(prize > 0 && costs > 0 && tv > 0);
        Assert.Equal(cashBefore + prize - costs, Int(history, "cash_end"));
        Assert.Equal(cashBefore + prize - costs + tv, Int(data, "cash"));
        Assert.Contains("<teamHome>" + team + "</teamHome>", fixtures);
        Assert.Equal(14 * 4, Regex.Matches(fixtures, "<Fixture>").Count);
        Assert.Equal("false", Value(data, "restart_SeasonInit"));
        Assert.Contains("reason = Quit", output);
    }

    // Rule: promotion moves the top three of the final table up a tier and three clubs of the tier above
    // down; the player's club, first, plays the new season in the tier above, and that tier is unlocked in
    // the settings: after a restart a new career may start there.
    [Fact]
    public void SeasonEnd_TopThreeGoUp_TierAboveUnlockedAndSaved()
    {
        string dataPath = SeasonOver(99);
        string team = Value(Entry(dataPath, "SAVE_DATA.xml"), "playerTeam");
        List<string> tier5 = Teams(Entry(dataPath, "LEAGUE.xml")).Select(t => t.id).ToList();
        string output = HostRun.Run(dataPath, Load + EndAndStartSeason);
        string data = Entry(dataPath, "SAVE_DATA.xml");
        var moves = Regex.Matches(Entry(dataPath, "SAVE_CHANGES.xml"), "<Save_Changes>.*?</Save_Changes>", RegexOptions.Singleline)
            .Select(m => (team: Value(m.Value, "team"), league: Int(m.Value, "league"))).ToList();
        List<string> tier4 = Teams(Entry(dataPath, "LEAGUE.xml")).Select(t => t.id).ToList();
        string restart = HostRun.Run(dataPath, Load + "click GUI_OnClick.OnClick_Restart_Yes\nframes 30\nclick GUI_OnClick.OnClick_ChooseCountry 6\nframes 5\n" +
            "click GUI_OnClick.OnClick_ChooseLeague 4\nframes 5\nmark teams\nscreen\nquit\n");
        Directory.Delete(dataPath, true);
        string tier4Club = File.ReadLines(Path.Combine(Scene.DataDir, "clubData_2017.csv")).First(l => l.StartsWith("USA,4,")).Split(',')[3];

        Assert.Empty(SeasonExceptions(output));
        Assert.Equal(4, Int(data, "league"));
        Assert.Equal(3, moves.Count(m => m.league == 4 && tier5.Contains(m.team)));
        Assert.Contains((team, 4), moves);
        Assert.Equal(3, moves.Count(m => m.league == 5 && m.team.StartsWith("USA4_")));
        Assert.Equal(6, moves.Count);
        Assert.Equal(14, tier4.Count);
        Assert.All(moves, m => Assert.Equal(m.league == 4, tier4.Contains(m.team)));
        Assert.Contains(ScreenAt(restart, "teams"), l => l.EndsWith("/Text: " + tier4Club));
    }

    // Rule: at the start of a season every member past his retiring age leaves the squad, also when he
    // follows another retiring member in the squad list.
    [Fact]
    public void SeasonStart_EveryMemberPastRetiringAgeRetires()
    {
        string dataPath = SeasonOver(-1);
        List<string> starters = Regex.Matches(Entry(dataPath, "POSITIONS.xml"), "<memberID>(\\d+)</memberID>").Select(m => m.Groups[1].Value).ToList();
        List<string> reserves = Regex.Matches(Entry(dataPath, "SQUAD.xml"), "<ID>(\\d+)</ID>").Select(m => m.Groups[1].Value).Except(starters).ToList();
        Edit(dataPath, "SQUAD.xml", x => Regex.Replace(x, "(<ID>(\\d+)</ID>.*?<dob>)[^<]*(</dob>)",
            m => reserves.Contains(m.Groups[2].Value) ? m.Groups[1].Value + "1950-01-01T00:00:00" + m.Groups[3].Value : m.Value, RegexOptions.Singleline));
        string output = HostRun.Run(dataPath, Load + EndAndStartSeason);
        List<string> squad = Regex.Matches(Entry(dataPath, "SQUAD.xml"), "<ID>(\\d+)</ID>").Select(m => m.Groups[1].Value).ToList();
        Directory.Delete(dataPath, true);

        Assert.Empty(SeasonExceptions(output));
        Assert.True(reserves.Count >= 2);
        Assert.NotEmpty(squad);
        Assert.Empty(squad.Intersect(reserves));
    }
}
