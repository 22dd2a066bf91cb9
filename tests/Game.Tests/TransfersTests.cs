/*
 * Builds just enough of a career in the game's statics for the transfer market and fills the list
 * with Transfers.CreateTransferList. The tests check the list's size and that it holds no member
 * of the player's club. They check that a buy one unit short is refused and changes nothing, and
 * that Save then Load keeps each member's ID, value and weeks left in order. xUnit makes a new
 * instance for each test, so the constructor rebuilds the statics and a new temp folder every
 * time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TransfersTests
{
    // A career as far as the transfer market needs it: the leagues from the club data, the
    // player's club, the save data and the game settings; saves go to plain files in a temp folder.
    public TransfersTests()
    {
        new GameObject("Debug_Log").AddComponent<Debug_Log>();
        GameObject go = new GameObject("Game");
        go.SetActive(false);
        Game.game = go.AddComponent<Game>();
        Game.game.gameSettings = go.AddComponent<Game_Settings>();
        Soccer.soccer = go.AddComponent<Soccer>();
        Soccer.soccer.clubData_2017 = new TextAsset(File.ReadAllText(Path.Combine(Scene.DataDir, "clubData_2017.csv")));

        Soccer.saveData = new Save_Data();
        Soccer.saveData.gameDate = new DateTime(2017, 8, 8);
        League.LoadAllLeagues();

        // The player's club is the first team of the first league; NewCareerHasTransferList
        // expects that club to be left out of the list.
        Soccer.teamPlayer = Soccer.allLeagues[0].teams[0];
        Soccer.saveData.playerTeam = Soccer.teamPlayer.team;
        Soccer.saveData.league = Soccer.allLeagues[0].league;

        string dir = Path.Combine(Path.GetTempPath(), "TransfersTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // With both flags off, Save and Load use the plain file at Transfers.path instead of an
        // archive.
        Game_GlobalVar.compressSave = false;
        Game_GlobalVar.compressSaveSingleFile = false;
        Transfers.path = Path.Combine(dir, Transfers.saveFile);
        Transfers.path_backup = Path.Combine(dir, Transfers.saveFile_backup);

        Transfers.CreateTransferList();
    }

    [Fact]
    public void NewCareerHasTransferList()
    {
        Assert.Equal(Game.game.gameSettings.TransferList_Size, Soccer.transferList.Count);
        Assert.All(Soccer.transferList, m => Assert.NotEqual(Soccer.teamPlayer.team, m.team));
    }

    [Fact]
    public void BuyingWithoutMoneyIsRefused()
    {
        Member m = Soccer.transferList[0];
        // Cash one below the price (value 500 gives cash 499) is the smallest shortfall, and it
        // must still be refused.
        Soccer.saveData.cash = m.value - 1;

        Assert.False(Transfers.buyPlayer(m));

        Assert.Equal(m.value - 1, Soccer.saveData.cash);
        Assert.Contains(m, Soccer.transferList);
        Assert.DoesNotContain(m, Soccer.teamPlayer.squad);
    }

    [Fact]
    public void ListSurvivesSaveAndLoad()
    {
        Transfers.Save(Transfers.path);
        var loaded = Transfers.Load(Transfers.path);

        // usingBackup false shows the load read the main file, not path_backup.
        Assert.False(Transfers.usingBackup);
        Assert.Equal(Soccer.transferList.Count, loaded.Count);
        for (int i = 0; i < loaded.Count; i++)
        {
            Assert.Equal(Soccer.transferList[i].ID, loaded[i].ID);
            Assert.Equal(Soccer.transferList[i].value, loaded[i].value);
            Assert.Equal(Soccer.transferList[i].transfer_weeksLeft, loaded[i].transfer_weeksLeft);
        }
    }
}
