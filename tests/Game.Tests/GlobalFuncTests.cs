/*
 * Checks the Game_GlobalFunc helpers on their own: save archives with a backup entry, the
 * password-protected settings archive, CSV line splitting, currency text and its parsing, seeded
 * skewed random numbers, and cash changes. The constructor points the three static save paths into
 * a new temporary directory before any fact runs, so each fact writes its archives apart from the
 * others'.
 */
using System;
using System.IO;
using System.Text;
using Ionic.Zip;
using UnityEngine;
using Xunit;

// The game keeps its state in statics (paths, save data, the random stream), so test classes
// must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GlobalFuncTests
{
    /// <summary>
    /// xUnit makes a new instance for each fact, so each fact gets its own directory.
    /// </summary>
    readonly string dir;

    public GlobalFuncTests()
    {
        if (Debug_Log.log == null)
        {
            new GameObject("Debug_Log").AddComponent<Debug_Log>();
        }

        dir = Path.Combine(Path.GetTempPath(), "GlobalFuncTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Game_GlobalVar.saveFile_path = Path.Combine(dir, Game_GlobalVar.saveFileName);
        Game_GlobalVar.saveSettingsFile_path = Path.Combine(dir, Game_GlobalVar.saveSettingsFileName);
        Game_GlobalVar.saveSettingsFile_path_backup = Path.Combine(dir, Game_GlobalVar.saveSettingsFileName_backup);
    }

    static MemoryStream Xml(string text)
    {
        return new MemoryStream(Encoding.UTF8.GetBytes(text));
    }

    static string Text(MemoryStream stream)
    {
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    [Fact]
    public void SaveEntryRoundTripsWithItsBackup()
    {
        Game_GlobalFunc.Compress(Xml("<a>1</a>"), Game_GlobalVar.saveFile, "PART.xml", Path.Combine(dir, "PART.xml"));
        Assert.True(Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, "PART.xml"));
        // 8 is the length of "<a>1</a>" in UTF-8, the size of the data written.
        Assert.Equal(8, Game_GlobalFunc.zipFileSize(Game_GlobalVar.saveFile, "PART.xml"));
        Assert.False(Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, "PART.old"));

        // what each part's Save does: keep the old entry as X.old, then write the new one
        Game_GlobalFunc.Copy(Game_GlobalVar.saveFile, "PART.xml", "PART.old");
        Game_GlobalFunc.Compress(Xml("<a>2</a>"), Game_GlobalVar.saveFile, "PART.xml", Path.Combine(dir, "PART.xml"));

        // Load passes the main entry name for both; the load path picks the entry
        MemoryStream main = new MemoryStream();
        Game_GlobalFunc.Extract(main, Game_GlobalVar.saveFile, "PART.xml", Path.Combine(dir, "PART.xml"));
        Assert.Equal("<a>2</a>", Text(main));

        MemoryStream backup = new MemoryStream();
        Game_GlobalFunc.Extract(backup, Game_GlobalVar.saveFile, "PART.xml", Path.Combine(dir, "PART.old"));
        // The backup still holds the first contents after the second Compress, so Copy left a
        // separate entry rather than renaming.
        Assert.Equal("<a>1</a>", Text(backup));

        Assert.True(Game_GlobalFunc.ValidateZip(Game_GlobalVar.saveFile_path));
        // Overwriting the archive with plain text makes ValidateZip return false rather than
        // throw.
        File.WriteAllText(Game_GlobalVar.saveFile_path, "not an archive");
        Assert.False(Game_GlobalFunc.ValidateZip(Game_GlobalVar.saveFile_path));
    }

    [Fact]
    public void SettingsEntryNeedsItsPassword()
    {
        string password = Game_GlobalVar.saveSettingsFile_password;
        Game_GlobalFunc.CompressFileWithPassword(Xml("<s>on</s>"), Game_GlobalVar.saveSettingsFile, "SAVE_SETTINGS.xml", password);

        MemoryStream read = new MemoryStream();
        Game_GlobalFunc.ExtractFileWithPassword(read, Game_GlobalVar.saveSettingsFile, "SAVE_SETTINGS.xml", password);
        Assert.Equal("<s>on</s>", Text(read));
        Assert.True(Game_GlobalFunc.ValidateZipSettings(Game_GlobalVar.saveSettingsFile_path));

        // the entry is encrypted: no password or a wrong one does not read it
        using (ZipFile zip = ZipFile.Read(Game_GlobalVar.saveSettingsFile_path))
        {
            // Reading the entry with no password set throws in DotNetZip; ThrowsAny accepts any
            // exception type, derived ones included.
            Assert.ThrowsAny<Exception>(() => zip["SAVE_SETTINGS.xml"].Extract(new MemoryStream()));
        }
        Assert.ThrowsAny<Exception>(() => Game_GlobalFunc.ExtractFileWithPassword(new MemoryStream(), Game_GlobalVar.saveSettingsFile, "SAVE_SETTINGS.xml", "wrong"));
    }

    [Fact]
    public void ParseCsvGivesWholeLines()
    {
        TextAsset asset = new TextAsset("ENGLAND,1,Team A\r\nENGLAND,1,Team B\n\nSPAIN,1,Team C");
        // The CRLF and LF endings are both removed and the blank line is kept as an empty string:
        // four lines in, four out.
        Assert.Equal(new[] { "ENGLAND,1,Team A", "ENGLAND,1,Team B", "", "SPAIN,1,Team C" }, Game_GlobalFunc.parseCSV(asset));
    }

    [Fact]
    public void CurrencyTextForSmallAndLargeAmounts()
    {
        // Below 1000 the number stays as is; 12345 shows as 12.3K and 1250000 as 1.25M; true adds
        // the dollar sign, a second true gives full digits with commas, and a minus goes ahead of
        // the dollar.
        Assert.Equal("950", Game_GlobalFunc.convertToCurrency(950));
        Assert.Equal("12.3K", Game_GlobalFunc.convertToCurrency(12345));
        Assert.Equal("1.25M", Game_GlobalFunc.convertToCurrency(1250000, false, false));
        Assert.Equal("$150M", Game_GlobalFunc.convertToCurrency(150000000, true));
        Assert.Equal("$1,250,000", Game_GlobalFunc.convertToCurrency(1250000, true, true));
        Assert.Equal("-$5K", Game_GlobalFunc.convertToCurrency(-5000, true));
        // The full form of -5000 parses back to -5000 through getNumberFromText.
        Assert.Equal(-5000f, Game_GlobalFunc.getNumberFromText(Game_GlobalFunc.convertToCurrency(-5000, true, true)));
    }

    [Fact]
    public void RandomSkewStaysInBoundsAndLeansToTheSkew()
    {
        // A fixed seed makes the 2000 draws and their sum the same on each run.
        UnityEngine.Random.InitState(1);
        int sum = 0;
        for (int i = 0; i < 2000; i++)
        {
            int value = Game_GlobalFunc.RandomSkew(1, 10, 9);
            Assert.InRange(value, 1, 10);
            sum += value;
        }
        // A uniform draw from 1 to 10 averages 5.5; a mean above 6 shows the skew of 9 pulling
        // values upward.
        Assert.True(sum / 2000f > 6f);
        // With min and max both 5 the only possible result is 5, whatever the skew.
        Assert.Equal(5, Game_GlobalFunc.RandomSkew(5, 5, 0));

        UnityEngine.Random.InitState(7);
        int first = Game_GlobalFunc.RandomSkew(0, 1000, 700);
        UnityEngine.Random.InitState(7);
        // The same seed gives the same value.
        Assert.Equal(first, Game_GlobalFunc.RandomSkew(0, 1000, 700));
    }

    [Fact]
    public void CashChangesTheClubsMoney()
    {
        // A fresh Save_Data replaces the static one, so cash from other tests does not carry over.
        Soccer.saveData = new Save_Data();
        Soccer.saveData.cash = 1000;

        Game_GlobalFunc.Cash(-250, "Wages", false);
        Game_GlobalFunc.Cash(100, "Match Bonus");

        // 1000 - 250 + 100 = 850.
        Assert.Equal(850, Soccer.saveData.cash);
        Assert.Equal(850, Game_GlobalFunc.Cash_Get());
    }
}
