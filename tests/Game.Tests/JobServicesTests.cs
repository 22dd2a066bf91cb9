using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Ionic.Zip;
using UnityEngine;
using Xunit;

// Club names, shop, ads, analytics, rate-app and share links, notifications.
// Played through the host where the job runs in the scene; in-process only where no scene is needed.
public class JobServicesTests
{
    // A new career with the first club of the English fifth tier (ENG5_23, cash 28,000).
    const string NewCareer = HostRun.NewCareer;

    const string ChooseLeague = "frames 200\nclick GUI_OnClick.OnClick_ChooseCountry 1\nframes 5\n"
        + "click GUI_OnClick.OnClick_ChooseLeague 5\nframes 5\nscreen\n";

    public JobServicesTests()
    {
        // Debug_Log.Out (the savers log) reads Debug_Log.log; the in-process parts play no sound.
        if (Debug_Log.log == null)
        {
            GameObject go = new GameObject("JobServicesTests_Debug_Log");
            go.SetActive(false);
            Debug_Log.log = go.AddComponent<Debug_Log>();
        }
        Soccer.saveSettings.setting_SoundFX = false;
    }

    static string Text(string output, string path) =>
        HostRun.Screen(output).LastOrDefault(l => l.StartsWith("Placeholders/" + path + ": "))?.Substring(path.Length + 15);

    static string Keep(string dataPath, string file) => Path.Combine(dataPath, "Keep", file);

    static string SettingsXml(string dataPath)
    {
        using (ZipFile zip = ZipFile.Read(Keep(dataPath, "SAVE_SETTINGS.sav")))
        using (var s = new MemoryStream())
        {
            zip["SAVE_SETTINGS.xml"].ExtractWithPassword(s, Game_GlobalVar.saveSettingsFile_password);
            return System.Text.Encoding.UTF8.GetString(s.ToArray());
        }
    }

    static List<int> AdRevenue(string output) =>
        Regex.Matches(output, @"Cash: Ad Revenue = ([\d,]+),").Select(m => int.Parse(m.Groups[1].Value.Replace(",", ""))).ToList();

    // Edits club names with add_EditClubName, which saves the edit file (in-process: nothing in the scene
    // calls it, and it needs only its path).
    static void EditClubName(string file, params string[] teamAndName)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        Save_EditClubName.path = file;
        Save_EditClubName.path_backup = file + ".unused";
        Soccer.edit_ClubNameList = new List<Save_EditClubName>();
        for (int i = 0; i < teamAndName.Length; i += 2)
            Save_EditClubName.add_EditClubName(teamAndName[i], teamAndName[i + 1]);
    }

    // A club's name edited on the table screen (the whole typed line, spaces and all) shows there at
    // once and again after the next start; the export writes every club's name to the club-name file.
    [Fact]
    public void EditedClubNameShowsOnNextStart()
    {
        string dataPath = HostRun.NewDataPath();
        string table = "click GUI_OnClick.OnClick_Table\nframes 5\n";
        string first = HostRun.Run(dataPath, NewCareer + table + "screen\nclick Row_Table_Script#2.OnClick_EditClubName\n"
            + "click Row_Table_Script#2.OnEndEdit_ClubName Zebra Field\nframes 5\nscreen\n");
        string next = HostRun.Run(dataPath, "frames 200\n" + table + "screen\nclick GUI_OnClick.OnClick_ExportClubNames\n");
        string exported = File.ReadAllText(Keep(dataPath, Save_EditClubName.saveFile));
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(first + next));
        // The table is the 24 clubs of the league: after the edit one of them has the new name.
        List<string> Names(string run) => HostRun.Screen(run).Where(l => l.StartsWith("Placeholders/Screen_Table/Row_") && l.Contains("/Text_02: "))
            .Select(l => l.Substring(l.IndexOf(": ") + 2)).ToList();
        List<string> before = Names(first).Take(24).ToList(), after = Names(first).Skip(24).ToList();
        Assert.Single(before.Except(after));
        Assert.Equal(new[] { "Zebra Field" }, after.Except(before));
        Assert.Equal(after.OrderBy(n => n), Names(next).OrderBy(n => n));
        Assert.Contains("<nameEdit>Zebra Field</nameEdit>", exported);
        Assert.Contains("<team>ENG1_01</team>", exported);
    }

    // A second edit of the same club replaces the first (one entry, the last name), and
    // a corrupt edit file falls back to its backup, which is copied back over the main file.
    [Fact]
    public void ClubNameReeditReplacesAndCorruptFileFallsBackToBackup()
    {
        string dataPath = HostRun.NewDataPath();
        string file = Keep(dataPath, Save_EditClubName.saveFile);
        EditClubName(file, "ENG5_23", "First Name", "ENG5_23", "Second Name");
        Assert.Single(Soccer.edit_ClubNameList);
        Assert.Equal("Second Name", Save_EditClubName.Load(file).Single().nameEdit);

        File.Move(file, Keep(dataPath, Save_EditClubName.saveFile_backup));
        File.WriteAllText(file, "<ArrayOfSave_EditClubName><Save_EditCl");
        string output = HostRun.Run(dataPath, ChooseLeague);
        string restored = File.ReadAllText(file);
        Directory.Delete(dataPath, true);

        Assert.Contains("restoring from backup", output);
        Assert.Contains(HostRun.Screen(output), l => l.EndsWith(": Second Name"));
        Assert.Contains("<nameEdit>Second Name</nameEdit>", restored);
    }

    // The shop's prices come from the store; a purchase the store declines grants nothing and
    // shows the failure; a restore is refused on this platform. Typed commands reach no further than the
    // buttons: the store's static grants are no button's, and a wrong argument is answered and the run goes
    // on. Nothing is granted.
    [Fact]
    public void ShopDeclinedPurchaseAndRestoreGrantNothing()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, NewCareer + "click GUI_OnClick.OnClick_Shop\nframes 5\nscreen\n"
            + "click GUI_OnClick.OnClick_Shop_Buy 1\nframes 5\nscreen\n"
            + "click GUI_OnClick.OnClick_Shop_Buy 3\nframes 5\nscreen\n"
            + "click UnityIAP.updateCoins 10000000\nclick UnityIAP.unlockItem 0\nclick UnityIAP.ProcessPurchase x\nclick GUI_OnClick.OnClick_Shop_Buy 99999999999\n"
            + "click GUI_OnClick.OnClick_Shop_Restore\nframes 5\nscreen\nquit\n");
        string settings = SettingsXml(dataPath);
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        // The store is up: no price reads "Store unavailable" or "Unavailable".
        Assert.DoesNotContain(HostRun.Screen(output), l => l.Contains("Screen_Shop_Text_Price_"));
        Assert.Equal(2, Regex.Matches(output, "PurchaseFailureReason: PaymentDeclined").Count);
        Assert.Contains("? no UnityIAP.updateCoins(argument) in the scene", output);
        Assert.Contains("? no UnityIAP.ProcessPurchase(argument) in the scene", output);
        Assert.Contains("screen| Placeholders/Message_Warning_Text: Purchase failed\\n\\nPayment declined", output);
        Assert.Equal("Purchase failed\\n\\nRestoring purchases is not supported on this device", Text(output, "Message_Warning_Text"));
        Assert.Equal("$28K", Text(output, "Cash_text"));
        Assert.DoesNotContain("IAP cash purchase", output);
        Assert.Contains("<setting_Remove_Ads>false</setting_Remove_Ads>", settings);
    }

    // A rewarded ad finishes in the stand-in and pays the reward it shows; each finished ad
    // pays that one reward (not the week's running ad bonus), and the count reaches the analytics file.
    [Fact]
    public void RewardedAdPaysItsRewardOncePerFinishedAd()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, NewCareer + "click UnityAds.OnClick_ShowRewardedAd\nframes 5\n"
            + "click UnityAds.OnClick_ShowRewardedAd\nframes 5\nscreen\nquit\n");
        string analytics = File.ReadAllText(Keep(dataPath, Analytics.saveFile));
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        List<int> paid = AdRevenue(output);
        Assert.Equal(2, paid.Count);
        Assert.Equal(2000, paid[0]);
        Assert.Equal(paid[0], paid[1]);
        Assert.Equal("2K", Text(output, "Message_NoClear_Cash_TextCash"));
        Assert.Equal("$32K", Text(output, "Cash_text"));
        Assert.Contains("<ads_video_watched>2</ads_video_watched>", analytics);
    }

    // With ads removed the post-match ad is not asked for (no ads object is needed then).
    [Fact]
    public void PostMatchAdIsSkippedWhenAdsAreRemoved()
    {
        // Soccer.soccer's AdsUnity is unset outside the scene, so asking for the ad throws.
        Save_Settings settings = Soccer.saveSettings;
        bool removed = settings.setting_Remove_Ads;
        try
        {
            settings.setting_Remove_Ads = true;
            Game_GlobalFunc.Ad_ShowAd();
            settings.setting_Remove_Ads = false;
            Assert.ThrowsAny<Exception>(() => Game_GlobalFunc.Ad_ShowAd());
        }
        finally
        {
            settings.setting_Remove_Ads = removed;
        }
    }

    // An analytics event goes out through the stand-in and the project's own counters are
    // saved to Keep/ANALYTICS.xml.
    [Fact]
    public void AnalyticsEventIsSentAndCountersSaved()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, NewCareer + "click GUI_OnClick.OnClick_Match\nframes 10\n"
            + "click GUI_OnClick.OnClick_PlayMatch\nframes 5\nquit\n");
        string analytics = File.ReadAllText(Keep(dataPath, Analytics.saveFile));
        Directory.Delete(dataPath, true);

        Assert.Contains("Analytics: OnFirstMatchStarted", output);
        Assert.Contains("<matches_started>1</matches_started>", analytics);
        Assert.Contains("<numberAppStarted>1</numberAppStarted>", analytics);
    }

    // The saved counters go on over a restart (each start counts once, on top of the
    // loaded counters), and a corrupt counters file falls back to its backup.
    [Fact]
    public void AnalyticsCountersSurviveRestartAndCorruptFileFallsBackToBackup()
    {
        string dataPath = HostRun.NewDataPath();
        string file = Keep(dataPath, Analytics.saveFile);
        HostRun.Run(dataPath, NewCareer + "click UnityAds.OnClick_ShowRewardedAd\nframes 2\npause\nresume\nquit\n");
        HostRun.Run(dataPath, "frames 200\nquit\n");
        string restarted = File.ReadAllText(file);
        File.WriteAllText(file, "<?xml version=\"1.0\"?><Analytics><timePla");
        string output = HostRun.Run(dataPath, "frames 200\nquit\n");
        string restored = File.ReadAllText(file);
        Directory.Delete(dataPath, true);

        Assert.Contains("<numberAppStarted>2</numberAppStarted>", restarted);
        Assert.Contains("<ads_video_watched>1</ads_video_watched>", restarted);
        Assert.Contains("Analytics.Load: file corrupted, restoring from backup", output);
        Assert.Empty(HostRun.Exceptions(output));
        Assert.Contains("<numberAppStarted>2</numberAppStarted>", restored);
        Assert.Contains("<ads_video_watched>1</ads_video_watched>", restored);
    }

    // The season event reports the rewarded ads the season counted (Save_Data.ads_video),
    // not a counter nothing writes. In-process: the event needs no scene.
    [Fact]
    public void SeasonAdsEventReportsTheCountedAds()
    {
        var go = new GameObject("JobServicesTests_UNITY");
        go.SetActive(false);
        UnityAnalytics unity = go.AddComponent<UnityAnalytics>();
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Save_Data data = Soccer.saveData;
        League league = Soccer.currentLeague;
        Analytics analytics = Soccer.analytics;
        try
        {
            Soccer.saveData = new Save_Data { playerTeam = "ENG5_23", ads_video = 3 };
            Soccer.currentLeague = new League { league = 5 };
            Soccer.analytics = new Analytics { ads_video_watched = 7 };
            Console.SetOut(output);
            unity.OnSeasonComplete_Other();
        }
        finally
        {
            Console.SetOut(console);
            Soccer.saveData = data;
            Soccer.currentLeague = league;
            Soccer.analytics = analytics;
        }

        Assert.Contains("Analytics: OnSeasonComplete_Other {playerTeam=ENG5_23, league=5, ads_video=3, ads_video_started=0, ads_video_watched=7}", output.ToString());
    }

    // The rate button opens the store page; "never" is saved and kept over a restart. The share
    // links (in-process, no scene needed) open the share address with the text escaped.
    [Fact]
    public void RateAppOpensAndNeverIsSavedAndShareLinksOpen()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, NewCareer + "click Rate_App.Open\nclick GUI_OnClick.OnClick_RateApp_Never\nframes 2\nquit\n");
        string restart = HostRun.Run(dataPath, "frames 200\nquit\n");
        string settings = SettingsXml(dataPath);
        Directory.Delete(dataPath, true);

        Assert.Contains("Rate_App.Open: rate app = http://play.google.com/store/apps/details?id=", output);
        Assert.Empty(HostRun.Exceptions(restart));
        Assert.Contains("<rate_Never>true</rate_Never>", settings);

        Social_Manager.ShareToTwitter();
        Assert.StartsWith("http://twitter.com/intent/tweet?text=", Application.lastOpenedURL);
        Assert.Contains("%0A%0AGet%20the%20awesome%20game%20now%3A%20%0A", Application.lastOpenedURL);
        Assert.EndsWith("&lang=en", Application.lastOpenedURL);
        Social_Manager.ShareToFacebook();
        Assert.StartsWith("http://www.facebook.com/sharer.php?u=http%3A%2F%2F", Application.lastOpenedURL);
    }

    // The prompt is not asked again after "never", nor for the build "later" was chosen
    // in; a newer build asks again.
    [Fact]
    public void RatePromptHonoursNeverAndLater()
    {
        var go = new GameObject("JobServicesTests_RateApp");
        go.SetActive(false);
        GUIMove_Script move = go.AddComponent<GUIMove_Script>();
        GUIMove_Script saved = GUI_Manager.RateApp_DialogBox_Move;
        Save_Settings settings = Soccer.saveSettings;
        bool never = settings.rate_Never;
        int later = settings.rate_buildNumber;
        try
        {
            GUI_Manager.RateApp_DialogBox_Move = move;
            int build = Soccer.saveData.buildNumber;
            settings.rate_Never = true;
            Rate_App.AskForRating(false);
            Assert.False(move.isMoving);

            settings.rate_Never = false;
            settings.rate_buildNumber = build;
            Rate_App.AskForRating(false);
            Assert.False(move.isMoving);

            settings.rate_buildNumber = build - 1;
            Rate_App.AskForRating(false);
            Assert.True(move.isMoving);
            Assert.True(move.moveDirection);
        }
        finally
        {
            GUI_Manager.RateApp_DialogBox_Move = saved;
            settings.rate_Never = never;
            settings.rate_buildNumber = later;
        }
    }

    // The play button posts PRACTICE_OVER; the notifications move Soccer.State on to the
    // match set-up, which puts the fixture's opponent on the scoreboard in place of "Practice".
    [Fact]
    public void PlayMatchNotificationsDriveTheStateToTheMatch()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, NewCareer + "screen\nclick GUI_OnClick.OnClick_Match\nframes 10\n"
            + "click GUI_OnClick.OnClick_PlayMatch\nframes 5\nscreen\nquit\n");
        Directory.Delete(dataPath, true);

        List<string> screen = HostRun.Screen(output);
        Assert.Contains("Placeholders/Score_TeamAway_text: Practice", screen);
        string away = Text(output, "Score_TeamAway_text");
        Assert.NotNull(away);
        Assert.NotEqual("Practice", away);
        Assert.Contains(File.ReadLines(Path.Combine(Scene.DataDir, "clubData_2017.csv")), l => l.StartsWith("ENGLAND,5,") && l.Split(',')[3] == away);
    }
}
