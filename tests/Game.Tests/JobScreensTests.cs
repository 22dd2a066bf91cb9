using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Ionic.Zip;
using Xunit;

/// <summary>
/// The screens of a career (fixtures, results, table, squad, ratings and substitutions, player, tactics, club,
/// history, achievements, credits, back) and transfers (list, sort, buy, sell, weekly refresh),
/// played through the host as a player would.
/// </summary>
public class JobScreensTests
{
    const string NewCareer = HostRun.NewCareer;
    const string Load = "frames 200\n";
    // The three pages of the transfer screen's first-visit tutorial.
    const string TransfersTutorial = "frames 20\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 20\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 20\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 20\n";

    static string Str(string key) => HostRun.English(key);

    // The text of the placeholder at path (under the root "Placeholders") on the screens printed, the last one printed.
    static string At(string output, string path) =>
        HostRun.Screen(output).LastOrDefault(l => l.StartsWith("Placeholders/" + path + ": "))?.Substring(path.Length + 15);

    // One column of the shown rows of a list screen, in row order, as each screen command printed them (row numbers
    // rise within one print).
    static List<List<string>> RowPrints(string output, string screen, string column)
    {
        var prints = new List<List<string>>();
        int last = int.MaxValue;
        foreach (string line in HostRun.Screen(output))
        {
            var m = Regex.Match(line, "^Placeholders/" + screen + "/Row_(\\d\\d)/" + column + ": (.*)$");
            if (!m.Success) continue;
            int row = int.Parse(m.Groups[1].Value);
            if (row <= last) prints.Add(new List<string>());
            prints[prints.Count - 1].Add(m.Groups[2].Value);
            last = row;
        }
        return prints;
    }

    // The column as the last screen command printed it.
    static List<string> Rows(string output, string screen, string column) =>
        RowPrints(output, screen, column).LastOrDefault() ?? new List<string>();

    // A money text as the screens write it ("11", "413.6K", "2.41M").
    static double Money(string text)
    {
        text = text.TrimStart('$');
        double scale = text.EndsWith("K") ? 1e3 : text.EndsWith("M") ? 1e6 : 1;
        return double.Parse(text.TrimEnd('K', 'M'), CultureInfo.InvariantCulture) * scale;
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

    static List<string> Values(string xml, string element) =>
        Regex.Matches(xml, "<" + element + ">([^<]*)</" + element + ">").Select(m => m.Groups[1].Value).ToList();

    // After a new career every screen opens with its own texts: fixtures and results by week, tactics with a
    // formation choice (saved), club finances counting up to the cash, history, achievements, credits, and the
    // league table with one row per club.
    [Fact]
    public void Screens_EachScreenOfANewCareerShowsItsTexts()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, NewCareer +
            "click GUI_OnClick.OnClick_Results\nframes 5\nclick GUI_OnClick.OnClick_Fixtures\nframes 5\nclick GUI_OnClick.OnClick_Squad\nframes 5\n" +
            "click GUI_OnClick.OnClick_Tactics\nframes 5\nclick GUI_OnClick.OnClick_Formation_Choose\nframes 2\nclick GUI_OnClick.OnClick_Formation 10\nframes 5\n" +
            "click GUI_OnClick.OnClick_Club\nframes 90\nclick GUI_OnClick.OnClick_History\nframes 5\nclick GUI_OnClick.OnClick_Achievements\nframes 5\n" +
            "click GUI_OnClick.OnClick_Credits\nframes 5\nclick GUI_OnClick.OnClick_Table\nframes 5\nscreen\nquit\n");
        string saveData = Entry(dataPath, "SAVE_DATA.xml");
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        Assert.Equal(Str("S_Fixtures_Week") + ": 1", At(output, "Screen_Fixtures_Title"));
        Assert.Equal("FIVE_THREE_TWO", Values(saveData, "formation").Single());
        Assert.Equal(At(output, "Cash_text"), At(output, "Screen_Club_Total_Value"));
        Assert.EndsWith(" 0 / 31", At(output, "Screen_Achievement_Text_Completed"));
        Assert.False(string.IsNullOrEmpty(At(output, "Screen_Credits_Text")));

        List<string> clubs = Rows(output, "Screen_Table", "Text_02");
        Assert.False(string.IsNullOrEmpty(At(output, "Screen_Table_Title")));
        Assert.Equal(Enumerable.Range(1, 24).Select(i => i.ToString()), Rows(output, "Screen_Table", "Text_01"));
        Assert.Equal(24, clubs.Distinct().Count());
        Assert.Contains(At(output, "Screen_Squad_Title"), clubs);
    }

    // The list sorted by value (dearest first), the cheapest listing with an exact price is opened and bought: the fee leaves
    // the saved cash, he joins the saved squad, leaves the list, and the screen goes back to the shorter list.
    [Fact]
    public void Transfers_BuyingFromTheListPaysTheFeeAndSignsThePlayer()
    {
        string dataPath = HostRun.NewDataPath();
        string list = HostRun.Run(dataPath, NewCareer + "click GUI_OnClick.OnClick_Transfers\n" + TransfersTutorial +
            "click GUI_OnClick.OnClick_Transfers_Sort 4\nframes 5\nscreen\nquit\n");
        int cashBefore = int.Parse(Values(Entry(dataPath, "SAVE_DATA.xml"), "cash").Single());
        int squadBefore = Regex.Matches(Entry(dataPath, "SQUAD.xml"), "<Member>").Count;

        List<string> names = Rows(list, "Screen_Transfers", "Text_02");
        List<string> prices = Rows(list, "Screen_Transfers", "Text_05");
        Assert.Equal(prices.Select(Money).OrderByDescending(v => v), prices.Select(Money));
        int row = prices.FindLastIndex(p => int.TryParse(p, out int v) && v > 0) + 1;
        Assert.True(row > 0);
        int fee = int.Parse(prices[row - 1]);

        string bought = HostRun.Run(dataPath, Load + "click GUI_OnClick.OnClick_Transfers\nframes 5\nclick GUI_OnClick.OnClick_Transfers_Sort 4\nframes 5\n" +
            "click Row_Transfers_Script#" + row + ".OnClick_Button\nframes 5\nclick GUI_OnClick.OnClick_Bar_Player_Transfer\nframes 5\nscreen\nquit\n");
        string saveData = Entry(dataPath, "SAVE_DATA.xml");
        int squadAfter = Regex.Matches(Entry(dataPath, "SQUAD.xml"), "<Member>").Count;
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(list));
        Assert.Empty(HostRun.Exceptions(bought));
        Assert.Equal(names[row - 1], At(bought, "Screen_Player_Name_Text"));
        Assert.Equal(cashBefore - fee, int.Parse(Values(saveData, "cash").Single()));
        Assert.Equal(squadBefore + 1, squadAfter);
        List<string> after = Rows(bought, "Screen_Transfers", "Text_02");
        Assert.Equal(names.Count - 1, after.Count);
        Assert.DoesNotContain(names[row - 1], after);
    }

    // Ratings during a match: swapping a starter with a sub sends the sub on, takes the starter off the list and
    // uses one of the three substitutions.
    [Fact]
    public void Ratings_SubstitutionInAMatchUsesASub()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, NewCareer + "click GUI_OnClick.OnClick_Match\nframes 10\nclick GUI_OnClick.OnClick_PlayMatch\nframes 60\n" +
            "click GUI_OnClick.OnClick_Continue_Tutorial\nframes 60\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 60\n" +
            "click GUI_OnClick.OnClick_Ratings\nframes 5\nscreen\n" +
            "click Row_Squad_Ratings_Script#2.OnClick_Swap\nframes 2\nclick Row_Squad_Ratings_Script#12.OnClick_Swap\nframes 5\nscreen\nquit\n");
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        List<List<string>> prints = RowPrints(output, "Screen_Squad_Ratings", "Text_02");
        Assert.Equal(2, prints.Count);
        Assert.Equal(prints[0][11], prints[1][1]);
        Assert.DoesNotContain(prints[0][1], prints[1]);
        Assert.Equal(Str("S_SubsRemaining") + ": 2", At(output, "Screen_Squad_SubsRemaining"));
    }

    // Two swap taps on the squad screen exchange the two members' places in the line-up, and the line-up is saved.
    [Fact]
    public void Squad_SwapExchangesTwoPlacesAndIsSaved()
    {
        string dataPath = HostRun.NewDataPath();
        HostRun.Run(dataPath, NewCareer + "quit\n");
        List<string> before = Values(Entry(dataPath, "POSITIONS.xml"), "memberID");
        string output = HostRun.Run(dataPath, Load + "click GUI_OnClick.OnClick_Squad\nframes 5\n" +
            "click Row_Squad_Script#10.OnClick_Swap\nframes 2\nclick Row_Squad_Script#11.OnClick_Swap\nframes 10\nscreen\nquit\n");
        List<string> after = Values(Entry(dataPath, "POSITIONS.xml"), "memberID");
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        List<string> expected = before.ToList();
        expected[9] = before[10];
        expected[10] = before[9];
        Assert.Equal(expected, after);
    }

    // A squad row opens the player screen with that member (his own club's bar offers a sale); Escape goes back to the squad.
    [Fact]
    public void Squad_RowOpensPlayerScreen_EscapeGoesBack()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, NewCareer + "click GUI_OnClick.OnClick_Squad\n" +
            "frames 20\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 20\nclick GUI_OnClick.OnClick_Continue_Tutorial\nframes 20\n" +
            "click Row_Squad_Script#3.OnClick_Button\nframes 5\nkey Escape\nframes 5\nscreen\nquit\n");
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(output));
        Assert.Equal(Str("S_Transfers_SellPlayer"), At(output, "Bar_Player_Transfer/Text"));
        Assert.Equal(At(output, "Screen_Squad/Row_03/Text_02"), At(output, "Screen_Player_Name_Text"));
    }

    // Selling a first-team member pays his value and leaves an empty place in the line-up, also after a restart.
    [Fact]
    public void Transfers_SellingAFirstTeamMemberPaysHimAndLeavesAnEmptyPlace()
    {
        string dataPath = HostRun.NewDataPath();
        string first = HostRun.Run(dataPath, NewCareer + "click GUI_OnClick.OnClick_Squad\nframes 5\nscreen\n" +
            "click Row_Squad_Script#1.OnClick_Button\nframes 5\nclick GUI_OnClick.OnClick_Bar_Player_Transfer\nframes 10\nquit\n");
        string second = HostRun.Run(dataPath, Load + "click GUI_OnClick.OnClick_Squad\nframes 5\nscreen\nquit\n");
        string saveData = Entry(dataPath, "SAVE_DATA.xml");
        Directory.Delete(dataPath, true);

        Assert.Empty(HostRun.Exceptions(first));
        Assert.Empty(HostRun.Exceptions(second));
        string sold = Rows(first, "Screen_Squad", "Text_02")[0];
        Assert.True(int.TryParse(Rows(first, "Screen_Squad", "Text_04")[0], out int value));
        Assert.Equal(int.Parse(Values(saveData, "cash_startSeason").Single()) + value, int.Parse(Values(saveData, "cash").Single()));
        Assert.DoesNotContain(sold, Rows(second, "Screen_Squad", "Text_02"));
        Assert.DoesNotContain("1", Rows(second, "Screen_Squad", "Text_01"));
        Assert.Equal(Rows(first, "Screen_Squad", "Formation/Text"), Rows(second, "Screen_Squad", "Formation/Text"));
        Assert.Equal(Rows(first, "Screen_Squad", "Text_02").Count, Rows(second, "Screen_Squad", "Text_02").Count);
    }

    // Buying is refused when the squad is full, even with the money: nothing is paid and he stays listed.
    [Fact]
    public void Transfers_BuyingWithAFullSquadIsRefused()
    {
        new TransfersTests();
        while (Soccer.teamPlayer.squad.Count < 25)
        {
            Soccer.teamPlayer.squad.Add(Team.CreatePlayer());
        }
        Member m = Soccer.transferList[0];
        Soccer.saveData.cash = m.value + 1000;

        Assert.False(Transfers.buyPlayer(m));

        Assert.Equal(m.value + 1000, Soccer.saveData.cash);
        Assert.Equal(25, Soccer.teamPlayer.squad.Count);
        Assert.Contains(m, Soccer.transferList);
    }

    // The weekly refresh (after each league match): every listing loses a week, those with none left go, the list
    // is filled back up with players listed this week, and it is saved.
    [Fact]
    public void Transfers_WeeklyRefreshDropsExpiredListingsAndRefills()
    {
        new TransfersTests();
        Soccer.saveData.weekNum = 5;
        List<Member> expiring = Soccer.transferList.Take(3).ToList();
        List<Member> staying = Soccer.transferList.Skip(3).ToList();
        expiring.ForEach(m => m.transfer_weeksLeft = 1);
        staying.ForEach(m => m.transfer_weeksLeft = 3);

        Transfers.WeeklyTransferList();

        Assert.Equal(Game.game.gameSettings.TransferList_Size, Soccer.transferList.Count);
        Assert.All(expiring, m => Assert.DoesNotContain(m, Soccer.transferList));
        Assert.All(staying, m => Assert.Equal(2, m.transfer_weeksLeft));
        Assert.Equal(3, Soccer.transferList.Count(m => m.transfer_weekAdded == 5));
        Assert.Equal(Soccer.transferList.Select(m => m.ID), Transfers.Load(Transfers.path).Select(m => m.ID));
    }
}
