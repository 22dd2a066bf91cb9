using System.IO;
using System.Linq;
using Xunit;

public class StartTests
{
    // From the host's start, with a fresh data path, the game reaches the choose-team screen with no exception in the log.
    [Fact]
    public void FreshStartReachesChooseTeamScreen()
    {
        string dataPath = HostRun.NewDataPath();
        string output = HostRun.Run(dataPath, "frames 200\nscreen\n");
        Directory.Delete(dataPath, true);

        string title = File.ReadLines(Path.Combine(Scene.DataDir, "strings.txt")).First(l => l.StartsWith("S_ChooseCountry\t")).Split('\t')[1];
        Assert.Empty(HostRun.Exceptions(output));
        Assert.Contains(HostRun.Screen(output), l => l.EndsWith("Screen_ChooseTeam_Title: " + title));
    }
}
