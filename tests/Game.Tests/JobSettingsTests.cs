using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Ionic.Zip;
using UnityEngine;
using Xunit;

/// <summary>
/// The settings screen and its archive (Keep/SAVE_SETTINGS.sav), the tutorials, cameras, day/night and audio.
/// </summary>
public class JobSettingsTests
{
    const string NewCareer = HostRun.NewCareer;

    static string Archive(string dataPath, string name = "SAVE_SETTINGS.sav") => Path.Combine(dataPath, "Keep", name);

    // The settings entry of an archive, opened with the game's settings password.
    static XElement Settings(string path)
    {
        using (ZipFile zip = ZipFile.Read(path))
        using (var xml = new MemoryStream())
        {
            zip[Save_Settings.saveFile].ExtractWithPassword(xml, Game_GlobalVar.saveSettingsFile_password);
            xml.Position = 0;
            return XElement.Load(xml);
        }
    }

    static string Setting(string path, string name) => Settings(path).Element(name).Value;

    // A settings archive with one entry, as Save_Settings writes it, under the password given.
    static void WriteSettings(string path, string password, int camera)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var zip = new ZipFile())
        {
            zip.Password = password;
            zip.AddEntry(Save_Settings.saveFile, "<Save_Settings><setting_Camera>" + camera + "</setting_Camera></Save_Settings>", Encoding.UTF8);
            zip.Save(path);
        }
    }

    static string SliderValue(List<string> screen, string slider) =>
        screen.Single(l => l.Contains("/" + slider + "/Text_Value: ")).Split(": ")[1];

    // Every settings slider and toggle, saved to the password archive and read back on the next start. A slider
    // moves with its handler, so the Set buttons that read their slider (language, resolution, depth of field) take its value.
    [Fact]
    public void SlidersAndTogglesAreSavedAndReadBackOnTheNextStart()
    {
        string dataPath = HostRun.NewDataPath();
        string first = HostRun.Run(dataPath, "frames 200\nclick GUI_OnClick.OnClick_Settings_Options\nframes 5\n"
            + "click GUI_OnSlider.OnSlider_Setting_DrawQuality 4\nclick GUI_OnSlider.OnSlider_Setting_Camera 3\n"
            + "click GUI_OnSlider.OnSlider_Setting_ColorScheme 2\nclick GUI_OnSlider.OnSlider_Setting_Language 3\nclick GUI_OnSlider.OnSlider_Set_Language\n"
            + "click GUI_OnSlider.OnSlider_Setting_FlickSensitivity 7\nclick GUI_OnSlider.OnSlider_Setting_BallCurl 4\n"
            + "click GUI_OnSlider.OnSlider_Setting_MatchLength 9\nclick GUI_OnSlider.OnSlider_Setting_SpeedModifier 8\n"
            + "click GUI_OnSlider.OnSlider_Setting_PassLength 6\nclick GUI_OnSlider.OnSlider_Setting_AI_ShootingAccuracy 5\n"
            + "click GUI_OnSlider.OnSlider_Setting_AI_PracticeQuality 40\nclick GUI_OnSlider.OnSlider_Setting_Stadium 0\n"
            + "click GUI_OnSlider.OnSlider_Setting_Screen_Resolution 3\nclick GUI_OnSlider.OnSlider_Set_Screen_Resolution\n"
            + "click GUI_OnSlider.OnSlider_Setting_FontPrimary 2\nclick GUI_OnSlider.OnSlider_Setting_FontSecondary 3\n"
            + "click GUI_OnSlider.OnSlider_Setting_DepthOfField 1\nclick GUI_OnSlider.OnSlider_Set_DepthOfField\nclick GUI_OnSlider.OnSlider_Setting_SwipeType 1\n"
            + "click GUI_OnClick.OnClick_Music\nclick GUI_OnClick.OnClick_SoundFX\nclick GUI_OnClick.OnClick_AltPlayerColors\n"
            + "click GUI_OnSlider.OnSlider_Save\nframes 5\nquit\n");
        string afterFirst = Setting(Archive(dataPath), "setting_Music");
        string second = HostRun.Run(dataPath, "frames 200\nclick GUI_OnClick.OnClick_Settings_Options\nframes 5\nscreen\nclick GUI_OnClick.OnClick_Music\nquit\n");
        XElement saved = Settings(Archive(dataPath));
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(first));
        Assert.Empty(HostRun.Exceptions(second));
        Assert.Equal("false", afterFirst);
        List<string> screen = HostRun.Screen(second);
        var expected = new Dictionary<string, string> { ["GUISlider_DrawQuality"] = "4", ["GUISlider_Camera"] = "3", ["GUISlider_ColorScheme"] = "2",
            ["GUISlider_FlickSensitivity"] = "0.7", ["GUISlider_BallCurl"] = "0.4", ["GUISlider_MatchLength"] = "0.9", ["GUISlider_SpeedModifier"] = "0.8",
            ["GUISlider_PassLength"] = "0.6", ["GUISlider_AI_ShootingAccuracy"] = "0.5", ["GUISlider_AI_PracticeQuality"] = "40", ["GUISlider_Stadium"] = "0" };
        foreach (var slider in expected) Assert.Equal(slider.Value, SliderValue(screen, slider.Key));
        Assert.Equal("German", SliderValue(screen, "GUISlider_Language"));
        Assert.Equal("GERMAN", saved.Element("setting_Language").Value);
        // The toggles were read back: music, off since the first run, is on again after one press; sound effects stay off.
        Assert.Equal("true", saved.Element("setting_Music").Value);
        Assert.Equal("false", saved.Element("setting_SoundFX").Value);
        Assert.Equal("true", saved.Element("setting_AltPlayerColors").Value);
    }

    // A new career runs the tutorials: the first swipe in practice, then the tactics, squad and transfers screens,
    // each page closed with the tutorial's Continue button; every finished tutorial is saved in the settings archive.
    [Fact]
    public void NewCareerRunsTheTutorialsThroughTheContinueButtons()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, NewCareer + "frames 90\nswipe 540 500 560 1300 0.2\nframes 10\n"
            + "click GUI_OnClick.OnClick_Tactics\nframes 30\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 40\nscreen\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 40\n"
            + "click GUI_OnClick.OnClick_Squad\nframes 30\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 40\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 40\n"
            + "click GUI_OnClick.OnClick_Transfers\nframes 30\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 40\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 40\n"
            + "click GUI_OnClick.OnClick_Continue_Tutorial\nframes 40\nquit\n");
        XElement saved = Settings(Archive(dataPath));
        Directory.Delete(dataPath, true);

        string tactics = HostRun.English("S_Tutorial_Tactics_Tactics").Replace("<#NEWLINE>", "\\n");
        Assert.Empty(HostRun.Exceptions(output));
        Assert.Contains(HostRun.Screen(output), l => l.EndsWith("Screen_Tutorial_Text: " + tactics));
        foreach (string done in new[] { "tutorial_start", "tutorial_tactics", "tutorial_squad", "tutorial_transfers" })
            Assert.Equal("true", saved.Element(done).Value);
        Assert.Equal("false", saved.Element("reset_tutorial").Value);
    }

    // During a match (day/night in its match mode) the camera slider goes through all 13 cameras and back,
    // and the music and sound toggles switch the audio, without a fault. The first match's controls tutorial
    // (three pages, each closed with Continue) is saved as done.
    [Fact]
    public void EveryCameraAndTheAudioTogglesRunDuringAMatch()
    {
        string dataPath = HostRun.NewDataPath();
        string cameras = string.Concat(Enumerable.Range(1, 12).Append(0).Select(c => "click GUI_OnSlider.OnSlider_Setting_Camera " + c + "\nframes 5\n"));
        string output = HostRun.Run(dataPath, NewCareer + "click GUI_OnClick.OnClick_Match\nframes 30\nclick GUI_OnClick.OnClick_PlayMatch\nframes 60\n"
            + "click GUI_OnClick.OnClick_Continue_Tutorial\nframes 30\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 30\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 60\n"
            + cameras + "click GUI_OnClick.OnClick_Music\nframes 5\nclick GUI_OnClick.OnClick_SoundFX\nframes 5\nclick GUI_OnClick.OnClick_Music\nframes 5\nscreen\nquit\n");
        XElement saved = Settings(Archive(dataPath));
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        Assert.Contains(HostRun.Screen(output), l => l.Contains("Time_played_text: "));
        Assert.Equal("true", saved.Element("setting_Music").Value);
        Assert.Equal("false", saved.Element("setting_SoundFX").Value);
        Assert.Equal("true", saved.Element("tutorial_controls").Value);
    }

    // The README's example session, run as written up to its first kick, meets a page of the first match's controls
    // tutorial at each of its Continue presses: the three pages in turn, none pressed early or left over.
    [Fact]
    public void ReadmeSessionPressesContinueOnEachTutorialPage()
    {
        IEnumerable<string> session = File.ReadLines(Path.Combine(Scene.DataDir, "..", "README.md")).Select(l => l.Trim())
            .SkipWhile(l => !l.StartsWith("frames 200")).TakeWhile(l => !l.StartsWith("swipe"));
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, string.Concat(session.Select(l => (l.Contains("OnClick_Continue_Tutorial") ? "mark\nscreen\n" : "") + l + "\n")) + "quit\n");
        Directory.Delete(dataPath, true);

        string Page(string key) => HostRun.English(key).Replace("<#NEWLINE>", "\\n");
        List<string> pages = output.Split("? unknown command: mark").Skip(1)
            .Select(b => HostRun.Screen(b).SingleOrDefault(l => l.StartsWith("Placeholders/Screen_Tutorial_Text: "))?.Split(": ", 2)[1]).ToList();
        Assert.Empty(HostRun.Exceptions(output));
        Assert.Equal(3, pages.Count);
        Assert.StartsWith(Page("S_Tutorial_MatchControls_01"), pages[0]);
        Assert.Equal(new[] { Page("S_Tutorial_MatchControls_03"), Page("S_Tutorial_MatchControls_04") }, pages.Skip(1));
    }

    // Camera.main is the match camera chosen with the camera slider (a follow camera, the corner camera, then the low
    // follow camera again), so what the game takes from the main camera, such as its shake, is that camera's.
    [Fact]
    public void ChosenCameraIsTheMainCamera() => HostRun.Fresh(typeof(JobSettingsTests), nameof(CameraSession));

    static void CameraSession()
    {
        string dataPath = HostRun.NewDataPath();
        try
        {
            Scene.Start(dataPath);
            string output = Scene.Run(NewCareer);
            foreach ((int mode, Camera camera) in new[] { (3, Soccer.Camera_Follow_Overhead), (10, Soccer.Camera_Corner), (0, Soccer.Object_Soccer_Camera) })
            {
                output += Scene.Run("click GUI_OnSlider.OnSlider_Setting_Camera " + mode + "\nframes 2\n");
                Assert.Same(camera, Camera.main);
                Assert.Same(camera.GetComponent<Camera_Shake>(), Soccer.cameraShake);
            }
            Assert.Empty(HostRun.Exceptions(output));
        }
        finally
        {
            Directory.Delete(dataPath, true);
        }
    }

    // The music fades in to its volume (0.1) and plays at it; its track (a blank minute, begun as scene 1 loads at 5 s)
    // fades out before it ends, and then the next track starts and fades in again.
    [Fact]
    public void MusicPlaysAtVolumeAndMovesOnToTheNextTrack() => HostRun.Fresh(typeof(JobSettingsTests), nameof(MusicSession));

    static void MusicSession()
    {
        string dataPath = HostRun.NewDataPath();
        try
        {
            Scene.Start(dataPath);
            float VolumeAfter(int frames)
            {
                Scene.Run("frames " + frames + "\n");
                return Soccer.soccer.audioManager.music.volume;
            }
            Assert.Equal(0.1f, VolumeAfter(900), 2);
            Assert.InRange(VolumeAfter(1020), 0.01f, 0.09f);
            Assert.Equal(0.1f, VolumeAfter(180), 2);
        }
        finally
        {
            Directory.Delete(dataPath, true);
        }
    }

    // A settings archive that the game's password does not open is not read: the start falls back to the backup
    // archive SAVE_SETTINGS.old when there is one, otherwise to default settings, and writes a readable archive again.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SettingsUnderAnotherPasswordFallBackToTheBackupOrDefaults(bool backup)
    {
        string dataPath = HostRun.NewDataPath();
        WriteSettings(Archive(dataPath), "another password", 7);
        if (backup) WriteSettings(Archive(dataPath, "SAVE_SETTINGS.old"), Game_GlobalVar.saveSettingsFile_password, 5);
        string output = HostRun.Run(dataPath, "frames 200\nclick GUI_OnClick.OnClick_Settings_Options\nframes 5\nscreen\nquit\n");
        string camera = Setting(Archive(dataPath), "setting_Camera");
        Directory.Delete(dataPath, true);

        string expected = backup ? "5" : "0";
        Assert.Empty(HostRun.Exceptions(output));
        Assert.Equal(expected, SliderValue(HostRun.Screen(output), "GUISlider_Camera"));
        Assert.Equal(expected, camera);
    }
}
