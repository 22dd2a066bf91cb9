using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Xunit;

/// <summary>
/// Start-up, choosing a club, and save, load, backup, restore, restart, pause and quit,
/// played through the host as a player would.
/// </summary>
public class JobStartSaveTests
{
    const string Loading = "frames 200\n";
    const string NewCareer = Loading + "screen\nclick GUI_OnClick.OnClick_ChooseCountry 1\nframes 5\nclick GUI_OnClick.OnClick_ChooseLeague 5\nframes 5\nscreen\nclick GUI_OnClick.OnClick_ChooseTeam 1\nframes 60\n";
    const string Start = Loading + "screen\nquit\n";

    static string Text(string key) => HostRun.English(key);

    static List<string> Titles(string output) =>
        HostRun.Screen(output).Where(l => l.Contains("Screen_ChooseTeam_Title: ")).Select(l => l.Substring(l.IndexOf(": ") + 2)).ToList();

    // The name on team button n of the last choose-team screen printed (the buttons come before the title).
    static string TeamButton(string output, int n) =>
        HostRun.Screen(output).Last(l => l.Contains("Screen_ChooseTeam_Team/Button_" + n.ToString("00") + "/Text: ")).Split(": ")[1];

    static string HomeTeam(string output) =>
        HostRun.Screen(output).LastOrDefault(l => l.Contains("Score_TeamHome_text: "))?.Split(": ")[1];

    static string Entry(string archive, string entry)
    {
        using (ZipFile zip = ZipFile.Read(archive))
        using (var data = new MemoryStream())
        {
            zip[entry].Extract(data);
            return System.Text.Encoding.UTF8.GetString(data.ToArray());
        }
    }

    // Rewrites the archive with the named entries' contents replaced by text that is no XML.
    static void BreakEntries(string archive, params string[] entries)
    {
        using (ZipFile zip = ZipFile.Read(archive))
        {
            foreach (string e in entries) zip.UpdateEntry(e, "garbage<<<");
            zip.Save();
        }
    }

    // A fresh start loads strings, names, the 35 leagues, settings and achievements and offers a new career;
    // the second start with the same data path loads the saved career instead of offering a new one.
    [Fact]
    public void StartUp_FreshStartOffersNewCareer_SecondStartLoadsIt()
    {
        string dataPath = HostRun.NewDataPath();
        string first = HostRun.Run(dataPath, NewCareer + "screen\nquit\n");
        string second = HostRun.Run(dataPath, Start);
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(first));
        Assert.Contains("number of leagues loaded = 35", first);
        Assert.Equal(Text("S_ChooseCountry"), Titles(first)[0]);
        Assert.Equal(TeamButton(first, 1), HomeTeam(first));

        Assert.Empty(HostRun.Exceptions(second));
        Assert.DoesNotContain("starting new game", second);
        Assert.Empty(Titles(second));
        Assert.Equal(TeamButton(first, 1), HomeTeam(second));
    }

    // Country, league, team; Escape and the back button step back team -> league -> country; the club chosen
    // after that is the one the career starts with and saves.
    [Fact]
    public void ChooseClub_BackStepsAndTheChosenClubIsSaved()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, Loading +
            "click GUI_OnClick.OnClick_ChooseCountry 2\nframes 5\nclick GUI_OnClick.OnClick_ChooseLeague 5\nframes 5\nscreen\n" +
            "key Escape\nframes 2\nscreen\nclick GUI_OnClick.OnClick_ChooseTeamBack\nframes 2\nscreen\n" +
            "click GUI_OnClick.OnClick_ChooseCountry 1\nframes 5\nclick GUI_OnClick.OnClick_ChooseLeague 5\nframes 5\nscreen\n" +
            "click GUI_OnClick.OnClick_ChooseTeam 3\nframes 60\nscreen\nquit\n");
        string saveData = Entry(Path.Combine(dataPath, "SAVE_GAME.sav"), "SAVE_DATA.xml");
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        Assert.Equal(new[] { Text("S_ChooseTeam"), Text("S_ChooseLeague"), Text("S_ChooseCountry"), Text("S_ChooseTeam") }, Titles(output).Take(4));
        Assert.Equal(TeamButton(output, 3), HomeTeam(output));
        Assert.Contains("<country>ENGLAND</country>", saveData);
        Assert.Contains("<league>5</league>", saveData);
    }

    // A new player has only the lowest tier; a click on a locked tier (the top one, or the one just above the
    // unlocked tier) leaves the choice on the league screen and creates no career.
    [Fact]
    public void ChooseClub_LockedTierCannotBeChosen()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, Loading +
            "click GUI_OnClick.OnClick_ChooseCountry 1\nframes 5\nclick GUI_OnClick.OnClick_ChooseLeague 1\nframes 5\nscreen\n" +
            "click GUI_OnClick.OnClick_ChooseLeague 4\nframes 5\nscreen\nclick GUI_OnClick.OnClick_ChooseTeam 1\nframes 30\nquit\n");
        bool saved = File.Exists(Path.Combine(dataPath, "SAVE_GAME.sav"));
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        Assert.Equal(new[] { Text("S_ChooseLeague"), Text("S_ChooseLeague") }, Titles(output));
        Assert.False(saved);
    }

    // A career is saved as one archive holding every part; the next start backs the archive up as
    // SAVE_GAME.old and the settings archive as Keep/SAVE_SETTINGS.old.
    [Fact]
    public void Save_ArchiveHoldsEveryPart_NextStartBacksItUp()
    {
        string dataPath = HostRun.NewDataPath();
        HostRun.Run(dataPath, NewCareer + "quit\n");
        List<string> entries;
        using (ZipFile zip = ZipFile.Read(Path.Combine(dataPath, "SAVE_GAME.sav"))) entries = zip.EntryFileNames.ToList();
        bool settings = File.Exists(Path.Combine(dataPath, "Keep", "SAVE_SETTINGS.sav"));
        bool achievements = File.Exists(Path.Combine(dataPath, "Keep", "ACHIEVEMENTS.xml"));
        string output = HostRun.Run(dataPath, Start);
        bool backup = File.Exists(Path.Combine(dataPath, "SAVE_GAME.old"));
        bool settingsBackup = File.Exists(Path.Combine(dataPath, "Keep", "SAVE_SETTINGS.old"));
        Directory.Delete(dataPath, true);

        foreach (string part in new[] { "SAVE_DATA.xml", "SAVE_CHANGES.xml", "SQUAD.xml", "LEAGUE.xml", "FIXTURES.xml", "HISTORY.xml", "POSITIONS.xml", "TACTICS.xml", "TRANSFERS.xml" })
            Assert.Contains(part, entries);
        Assert.True(settings && achievements);
        Assert.Empty(HostRun.Exceptions(output));
        Assert.True(backup && settingsBackup);
    }

    // SAVE_GAME.sav overwritten with garbage falls back to SAVE_GAME.old on the next start and the career
    // goes on; with no backup yet the start offers a new career.
    [Fact]
    public void CorruptSaveArchive_FallsBackToBackup_OrNewCareerWithoutOne()
    {
        string dataPath = HostRun.NewDataPath();
        string first = HostRun.Run(dataPath, NewCareer + "quit\n");
        HostRun.Run(dataPath, Start);
        File.WriteAllBytes(Path.Combine(dataPath, "SAVE_GAME.sav"), Enumerable.Range(0, 4000).Select(i => (byte)(i * 7)).ToArray());
        string restored = HostRun.Run(dataPath, Start);
        Directory.Delete(dataPath, true);

        string noBackupPath = HostRun.NewDataPath();
        HostRun.Run(noBackupPath, NewCareer + "quit\n");
        File.WriteAllText(Path.Combine(noBackupPath, "SAVE_GAME.sav"), "garbage");
        string fresh = HostRun.Run(noBackupPath, Start);
        Directory.Delete(noBackupPath, true);

        Assert.Empty(HostRun.Exceptions(restored));
        Assert.Contains("replacing with backup", restored);
        Assert.Equal(TeamButton(first, 1), HomeTeam(restored));

        Assert.Empty(HostRun.Exceptions(fresh));
        Assert.Contains("no backup, starting new game", fresh);
        Assert.Equal(new[] { Text("S_ChooseCountry") }, Titles(fresh));
    }

    // An unreadable entry in a readable archive is read from its .old entry; the start goes on to practice
    // (in archive mode there are no plain files to copy back).
    [Fact]
    public void BrokenEntries_AreReadFromTheirOldEntries()
    {
        string dataPath = HostRun.NewDataPath();
        string first = HostRun.Run(dataPath, NewCareer + "quit\n");
        BreakEntries(Path.Combine(dataPath, "SAVE_GAME.sav"), "SAVE_DATA.xml", "POSITIONS.xml");
        string output = HostRun.Run(dataPath, Start);
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        foreach (string old in new[] { "SAVE_DATA.old", "POSITIONS.old" })
            Assert.Contains("restoring from backup = " + Path.Combine(dataPath, old), output);
        Assert.DoesNotContain("RESTARTING", output.Replace("Save_Data.Load: save data load error! - RESTARTING", ""));
        Assert.Equal(TeamButton(first, 1), HomeTeam(output));
        Assert.Contains(HostRun.Screen(output), l => l.EndsWith("Message_Match_Text: " + Text("S_Practice")));
    }

    // A part the career cannot do without (the squad) unreadable and with no .old entry yet: the start
    // restarts to a new career instead of going on with an empty squad.
    [Fact]
    public void BrokenSquadWithoutOldEntry_RestartsToNewCareer()
    {
        string dataPath = HostRun.NewDataPath();
        HostRun.Run(dataPath, NewCareer + "quit\n");
        BreakEntries(Path.Combine(dataPath, "SAVE_GAME.sav"), "SQUAD.xml");
        string output = HostRun.Run(dataPath, Start);
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        Assert.Contains("squad load error! - RESTARTING", output);
        Assert.Equal(new[] { Text("S_ChooseCountry") }, Titles(output));
    }

    // A completed achievement is kept: the next start loads Keep/ACHIEVEMENTS.xml, the achievements screen
    // counts it, and the quit save writes it back.
    [Fact]
    public void Achievements_CompletionSurvivesTheNextStart()
    {
        string dataPath = HostRun.NewDataPath();
        string file = Path.Combine(dataPath, "Keep", "ACHIEVEMENTS.xml");
        HostRun.Run(dataPath, NewCareer + "quit\n");
        File.WriteAllText(file, File.ReadAllText(file).Replace("<ID>HATTRICK</ID>\n      <times_completed>0<", "<ID>HATTRICK</ID>\n      <times_completed>1<"));
        string output = HostRun.Run(dataPath, Loading + "click GUI_OnClick.OnClick_Achievements\nframes 5\nscreen\nquit\n");
        string saved = File.ReadAllText(file);
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        Assert.EndsWith(" 1 / 31", HostRun.Screen(output).Last(l => l.Contains("Screen_Achievement_Text_Completed: ")));
        Assert.Contains("<ID>HATTRICK</ID>\n      <times_completed>1<", saved.Replace("\r", ""));
    }

    // The restart dialog's yes deletes the career and goes back to choose a country; Keep/ stays.
    [Fact]
    public void Restart_ClearsTheCareerAndKeepsSettings()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, NewCareer +
            "click GUI_OnClick.OnClick_Restart\nframes 5\nclick GUI_OnClick.OnClick_Restart_Yes\nframes 30\nscreen\nquit\n");
        bool career = File.Exists(Path.Combine(dataPath, "SAVE_GAME.sav"));
        bool settings = File.Exists(Path.Combine(dataPath, "Keep", "SAVE_SETTINGS.sav"));
        bool achievements = File.Exists(Path.Combine(dataPath, "Keep", "ACHIEVEMENTS.xml"));
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        Assert.Equal(Text("S_ChooseCountry"), Titles(output).Last());
        Assert.False(career);
        Assert.True(settings && achievements);
    }

    // An archive becomes unreadable during play; pausing (Soccer.OnApplicationPause) writes the save archive
    // again from the career in memory, quitting (Soccer.OnApplicationQuit) the settings archive, so the next start
    // loads both without falling back to a backup.
    [Fact]
    public void PauseAndQuit_WithUnreadableArchives_WriteThemAgain()
    {
        string dataPath = HostRun.NewDataPath();
        string archive = Path.Combine(dataPath, "SAVE_GAME.sav");
        string paused = RunWithBreak(dataPath, NewCareer + "screen\n", () => File.WriteAllText(archive, "garbage"), "pause\nframes 2\nquit\n");
        List<string> entries;
        using (ZipFile zip = ZipFile.Read(archive)) entries = zip.EntryFileNames.ToList();
        string quit = RunWithBreak(dataPath, Start.Replace("quit\n", ""), () => File.WriteAllText(Path.Combine(dataPath, "Keep", "SAVE_SETTINGS.sav"), "garbage"), "quit\n");
        string next = HostRun.Run(dataPath, Start);
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(paused));
        Assert.Contains("ReSaveAll: save archive unreadable", paused);
        Assert.Contains("SAVE_DATA.xml", entries);
        Assert.Contains("SQUAD.xml", entries);
        Assert.Empty(HostRun.Exceptions(quit));
        Assert.DoesNotContain("corrupt save game", quit);
        Assert.Equal(HomeTeam(paused), HomeTeam(quit));
        Assert.Contains("ReSaveAllSettings: settings archive unreadable", quit);
        Assert.Empty(HostRun.Exceptions(next));
        Assert.DoesNotContain("corrupt save", next);
        Assert.Contains("Save_Settings.Load", next);
    }

    // Back at the top level opens the quit dialog, and its Yes closes the game as on a device: the quit save
    // (Soccer.OnApplicationQuit) runs and the program ends, so the commands after it do not run.
    [Fact]
    public void QuitDialogYes_SavesAndEndsTheProgram()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, NewCareer + "key Escape\nframes 30\nclick GUI_OnClick.OnClick_Quit_Yes\nmark\nframes 5\n");
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        Assert.Contains("reason = Quit", output);
        Assert.DoesNotContain("unknown command: mark", output);
    }

    // As HostRun.Run, but the host runs the first commands, then 'between' runs while it waits, then the rest.
    static string RunWithBreak(string dataPath, string before, System.Action between, string after)
    {
        using (var host = new HostRun.Live(dataPath))
        {
            string output = host.Do(before);
            between();
            return output + host.Do(after);
        }
    }
}
