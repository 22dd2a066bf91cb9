/*
 * Checks rules that the game's saved data and enums keep. Fixtures and Achievement_Manager go
 * through Save then Load with every field intact, and a fixture read without scorers still gets an
 * empty list. Enum numbers must match what other code counts on, and a cloned Player must get its
 * own match state. The constructor points both types' main and backup paths into a per-instance
 * temp folder and turns compression off before any test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the game's enums and saved data types carry. Saves go to plain XML files in a temp
// folder; the game keeps its state in statics, so these share the collection of the career tests.
[Collection("Game statics")]
public class TypesTests
{
    /// <summary>
    /// A new folder per test instance, since xUnit builds one instance for each test.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "TypesTests_" + Guid.NewGuid().ToString("N"));

    public TypesTests()
    {
        // Debug_Log.Out reads Debug_Log.log.
        if (Debug_Log.log == null)
        {
            // Only one logger object is made, however many tests run in the collection.
            new GameObject("TypesTests_Debug_Log").AddComponent<Debug_Log>();
        }
        Directory.CreateDirectory(dir);
        // With both flags off, each Save and Load below reads and writes a plain XML file at the
        // given path.
        Game_GlobalVar.compressSave = false;
        Game_GlobalVar.compressSaveSingleFile = false;
        Fixtures.path = Path.Combine(dir, Fixtures.saveFile);
        Fixtures.path_backup = Path.Combine(dir, Fixtures.saveFile_backup);
        Achievement_Manager.path = Path.Combine(dir, Achievement_Manager.saveFile);
        Achievement_Manager.path_backup = Path.Combine(dir, Achievement_Manager.saveFile_backup);
    }

    [Fact]
    public void FixturesKeepTheirScorersThroughSaveAndLoad()
    {
        Fixtures fixtures = new Fixtures();
        fixtures.fixtureList = new List<Fixture>();
        Fixture played = new Fixture { weekNum = 3, teamHome = "HOME", teamAway = "AWAY", goalsScoredHome = 2, goalsScoredAway = 1 };
        played.scorers.Add(new Scorers { ID_scorer = 7, ID_assister = 9, time = 42 });
        // A scorer and assister of 0 must come back as 0, not be dropped.
        played.scorers.Add(new Scorers { ID_scorer = 0, ID_assister = 0, time = 80 });
        fixtures.fixtureList.Add(played);
        // No scorers are added here, and the list is not set in the initializer, so the empty list
        // the Fixture makes for itself must survive the round trip.
        fixtures.fixtureList.Add(new Fixture { weekNum = 4, teamHome = "AWAY", teamAway = "HOME" });

        fixtures.Save(Fixtures.path);
        Fixtures loaded = Fixtures.Load(Fixtures.path);

        Assert.False(Fixtures.usingBackup);
        Assert.Equal(2, loaded.fixtureList.Count);
        Fixture first = loaded.fixtureList[0];
        // Boxed into object arrays so the ints and strings are compared in one assert.
        Assert.Equal(new object[] { 3, "HOME", "AWAY", 2, 1 }, new object[] { first.weekNum, first.teamHome, first.teamAway, first.goalsScoredHome, first.goalsScoredAway });
        Assert.Equal(new[] { (7, 9, 42), (0, 0, 80) }, first.scorers.Select(s => (s.ID_scorer, s.ID_assister, s.time)));
        Assert.Empty(loaded.fixtureList[1].scorers);
    }

    [Fact]
    public void LoadedFixtureWithoutScorersStillHasAList()
    {
        // With no scorers element at all, Load must still leave scorers as an empty list, not
        // null.
        File.WriteAllText(Fixtures.path, "<Fixtures><fixtureList><Fixture><weekNum>1</weekNum><teamHome>A</teamHome><teamAway>B</teamAway></Fixture></fixtureList></Fixtures>");

        Fixture loaded = Assert.Single(Fixtures.Load(Fixtures.path).fixtureList);

        Assert.NotNull(loaded.scorers);
        Assert.Empty(loaded.scorers);
    }

    [Fact]
    public void AchievementsSurviveSaveAndLoad()
    {
        Soccer.achievements = new Achievement_Manager();
        Soccer.achievements.Won_Spain = true;
        Soccer.achievements.achievementList = new List<Achievement>
        {
            new Achievement { ID = AchievementID.HATTRICK, times_completed = 2, count_saved = 1 },
            new Achievement { ID = AchievementID.THE_NEW_MESSI, times_completed = 0, count_saved = 0 },
        };

        // Save is given only a path, so it writes the manager held in Soccer.achievements.
        Achievement_Manager.Save(Achievement_Manager.path);
        Achievement_Manager loaded = Achievement_Manager.Load(Achievement_Manager.path);

        // IDs are saved by name.
        Assert.Contains("<ID>HATTRICK</ID>", File.ReadAllText(Achievement_Manager.path));
        Assert.True(loaded.Won_Spain);
        // Won_England was never set and must load as false.
        Assert.False(loaded.Won_England);
        Assert.Equal(new[] { (AchievementID.HATTRICK, 2, 1), (AchievementID.THE_NEW_MESSI, 0, 0) },
            loaded.achievementList.Select(a => (a.ID, a.times_completed, a.count_saved)));
    }

    [Fact]
    public void EnumNumbersMatchWhatTheCodeCountsOn()
    {
        // Team.CreatePlayer draws a country in 1..Length-1 and casts it back.
        Assert.Equal(Enumerable.Range(0, 8), Enum.GetValues(typeof(s_Country)).Cast<int>().OrderBy(v => v));
        Assert.Equal(0, (int)s_Country.NONE);
        // The language is the strings column: ENGLISH is column 1, 21 languages.
        Assert.Equal(Enumerable.Range(1, 21), Enum.GetValues(typeof(g_Localization)).Cast<int>().OrderBy(v => v));
        Assert.Equal(1, (int)g_Localization.ENGLISH);
        // The saved colour slider value 0 is the first scheme.
        Soccer.saveSettings = new Save_Settings();
        Assert.Equal(g_ColorScheme.WHITE, GUI_Manager.getColorScheme());
        // The shop waits on any positive state.
        Assert.All(Enum.GetValues(typeof(s_IAP_State)).Cast<s_IAP_State>().Where(s => s != s_IAP_State.NONE), s => Assert.True((int)s > 0));
        Assert.True((int)s_IAP_State.NONE <= 0);
    }

    [Fact]
    public void EachInstantiatedPlayerHasItsOwnMatchState()
    {
        // Inactive, so no Player hooks itself to the match events.
        GameObject go = new GameObject("TypesTests_Player");
        go.SetActive(false);
        Player prefab = go.AddComponent<Player>();
        Player clone = (Player)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);

        // Only the clone is changed; the prefab still reading index 0 and GK shows that
        // Instantiate gave the clone its own match_Var rather than a shared one.
        clone.match_Var.index = 5;
        clone.match_Var.pitchPosition.lengthways = Football.Pitch_Length.NONE;

        Assert.Equal(0, prefab.match_Var.index);
        Assert.Equal(Football.Pitch_Length.GK, prefab.match_Var.pitchPosition.lengthways);
        Assert.Equal(Football.Pitch_Length.NONE, clone.match_Var.pitchPosition.lengthways);
    }
}
