/*
 * Builds an inactive Soccer that holds the shipped text assets, sets them before calling the
 * string, name and league loaders, and then checks the static tables those loaders fill. One fact
 * checks every league's size and every club's ratings. Another scans the game's source for string
 * keys and looks each up in English, and the last generates each player-name key and looks it up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The shipped data files (data/) loaded through the game's own loaders, as the scene hands them to Soccer.
// The game keeps its state in statics, so these tests share one collection with the other career tests.
[Collection("Game statics")]
public class DataTests
{
    /// <summary>
    /// The parent of Scene.DataDir, so both data/ (read by Asset) and src/ (scanned for keys) are
    /// reached from it.
    /// </summary>
    static readonly string root = Path.GetDirectoryName(Scene.DataDir);

    /// <summary>
    /// Reads the whole file; a missing file makes File.ReadAllText throw, which fails the
    /// constructor and so every fact.
    /// </summary>
    static TextAsset Asset(string name)
    {
        return new TextAsset(File.ReadAllText(Path.Combine(root, "data", name)));
    }

    public DataTests()
    {
        // Debug_Log.Out reads Debug_Log.log; the Soccer object stays inactive so its Awake does not run.
        if (Debug_Log.log == null)
        {
            new GameObject("DataTests_Debug_Log").AddComponent<Debug_Log>();
        }
        GameObject go = new GameObject("DataTests_Soccer");
        // Deactivated before AddComponent; adding the component first would let its Awake run.
        go.SetActive(false);
        Soccer.soccer = go.AddComponent<Soccer>();
        Soccer.soccer.strings = Asset("strings.txt");
        Soccer.soccer.playerNames = Asset("playerNames.csv");
        Soccer.soccer.clubData_2017 = Asset("clubData_2017.csv");
        Soccer.soccer.buildDateFile = Asset("buildDate.txt");
        Soccer.soccer.creditsFile = Asset("credits.txt");

        // The string and name tables load once; the leagues are read again each time.
        Strings.LoadAllStrings();
        Strings_Name.LoadPlayerNames();
        League.LoadAllLeagues();
    }

    [Fact]
    public void ClubDataGivesAllLeaguesWithExpectedTeamCounts()
    {
        // Team counts for tiers 1 to 5, indexed by tier - 1; the seven rows sum to 116 + 108 + 92
        // + 96 + 90 + 60 + 68 = 630.
        var expected = new Dictionary<s_Country, int[]>
        {
            { s_Country.ENGLAND, new[] { 20, 24, 24, 24, 24 } },
            { s_Country.SPAIN, new[] { 20, 22, 22, 22, 22 } },
            { s_Country.GERMANY, new[] { 18, 18, 20, 18, 18 } },
            { s_Country.ITALY, new[] { 20, 22, 18, 18, 18 } },
            { s_Country.FRANCE, new[] { 20, 20, 18, 16, 16 } },
            { s_Country.USA, new[] { 12, 10, 16, 14, 8 } },
            { s_Country.CHINA, new[] { 16, 16, 12, 12, 12 } },
        };

        // 35 is seven countries times five tiers, so the table above covers every loaded league.
        Assert.Equal(35, Soccer.allLeagues.Count);
        foreach (var country in expected)
        {
            for (int tier = 1; tier <= 5; tier++)
            {
                League league = League.getLeague(country.Key, tier);
                Assert.NotNull(league);
                Assert.Equal(country.Value[tier - 1], league.numTeams);
                // Both the league's stated numTeams and the clubs actually in its list must match.
                Assert.Equal(country.Value[tier - 1], league.teams.Count);
            }
        }

        List<Team> teams = Soccer.allLeagues.SelectMany(l => l.teams).ToList();
        // 630 distinct ids over leagues that hold 630 clubs in all means no club id appears twice.
        Assert.Equal(630, teams.Select(t => t.team).Distinct().Count());
        Assert.All(teams, t =>
        {
            Assert.InRange(t.quality, 1, 30);
            // Compares enum order, so any formation declared after CUSTOM_01 fails.
            Assert.True(t.formation <= Football.Formation.CUSTOM_01);
            Assert.True(t.formation_AI_Atk <= Football.Formation.CUSTOM_01);
            Assert.True(t.formation_AI_Def <= Football.Formation.CUSTOM_01);
        });
    }

    [Fact]
    public void EveryStringKeyInSrcResolvesInEnglish()
    {
        // Every "S_..." literal in src (name keys and the never-read _H help keys aside), plus the generated tips.
        List<string> keys = Directory.GetFiles(Path.Combine(root, "src"), "*.cs")
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), "\"(S_[A-Za-z0-9_]*[A-Za-z0-9])\"").Select(m => m.Groups[1].Value))
            .Where(k => !k.StartsWith("S_Name") && !k.EndsWith("_H"))
            .Concat(Enumerable.Range(1, 28).Select(i => "S_Tip_" + (1000000 + i)))
            .Distinct().ToList();

        // A floor on the count, so a scan that finds nothing cannot pass the check below with no
        // keys.
        Assert.True(keys.Count >= 350);
        Assert.All(keys, k => Assert.NotEqual(string.Empty, Strings.getString(k)));

        Assert.Equal("Please wait...", Strings.getString("S_GUI_Wait"));
        Assert.Equal("English Premier Division", League.getLeagueName(s_Country.ENGLAND, 1));
        Assert.Equal("Chinese Division Three", League.getLeagueName(s_Country.CHINA, 5));
        Assert.Equal("This is practice.\nTry out the controls here before your next match.", Strings.getString("S_Tutorial_Practice"));
    }

    [Fact]
    public void EveryPlayerNameKeyResolves()
    {
        // Per nationality, the first-name and surname counts; keys run from 1000001, so ESP gives
        // S_NameFirst_ESP_1000001 to _1000070 and S_NameSurname_ESP_1000001 to _1000150.
        var counts = new Dictionary<string, int[]>
        {
            { "ESP", new[] { 70, 150 } }, { "GER", new[] { 80, 240 } }, { "ITA", new[] { 100, 200 } },
            { "FRA", new[] { 110, 150 } }, { "USA", new[] { 80, 100 } }, { "CHN", new[] { 150, 200 } },
            { "ENG", new[] { 85, 260 } },
        };
        var keys = new List<string> { "S_NameFirst_NULL" };
        foreach (var nat in counts)
        {
            keys.AddRange(Enumerable.Range(1, nat.Value[0]).Select(n => "S_NameFirst_" + nat.Key + "_" + (1000000 + n)));
            keys.AddRange(Enumerable.Range(1, nat.Value[1]).Select(n => "S_NameSurname_" + nat.Key + "_" + (1000000 + n)));
        }

        // Name keys go through Strings_Name, not Strings.
        Assert.All(keys, k => Assert.NotEqual(string.Empty, Strings_Name.getString(k)));
        Assert.Equal("James", Strings_Name.getString("S_NameFirst_ENG_1000001"));
    }
}
