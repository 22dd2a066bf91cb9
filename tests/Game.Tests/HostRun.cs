using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

/// <summary>
/// Runs the host program in a process of its own, as a player starts the game: a fresh engine and
/// fresh game statics each time, the typed commands on standard input, and what it printed back.
/// </summary>
public static class HostRun
{
    /// <summary>A new career: the loading screen, then England, its fifth tier, the first club.</summary>
    public const string NewCareer = "frames 200\nclick GUI_OnClick.OnClick_ChooseCountry 1\nframes 5\n"
        + "click GUI_OnClick.OnClick_ChooseLeague 5\nframes 5\nclick GUI_OnClick.OnClick_ChooseTeam 1\nframes 60\n";

    /// <summary>The English text of a strings key, as data/strings.txt holds it.</summary>
    public static string English(string key) =>
        File.ReadLines(Path.Combine(Scene.DataDir, "strings.txt")).First(l => l.StartsWith(key + "\t")).Split('\t')[1];

    public static string NewDataPath() => Path.Combine(Path.GetTempPath(), "football-test-" + Path.GetRandomFileName());

    static Process Start(string dataPath, string[] args)
    {
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        start.ArgumentList.Add(typeof(Scene).Assembly.Location);
        start.ArgumentList.Add("--data-path");
        start.ArgumentList.Add(dataPath);
        foreach (string a in args) start.ArgumentList.Add(a);
        return Process.Start(start);
    }

    public static string Run(string dataPath, string commands)
    {
        using (Process p = Start(dataPath, new string[0]))
        {
            var error = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(commands);
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output + error.Result;
        }
    }

    /// <summary>A host program that runs commands as they are given, so that a test can move two programs along in turn.</summary>
    public sealed class Live : IDisposable
    {
        readonly Process p;

        public Live(string dataPath, params string[] args) { p = Start(dataPath, args); }

        /// <summary>Runs the commands and returns what they printed (the host echoes an unknown command once those before it have run).</summary>
        public string Do(string commands)
        {
            p.StandardInput.Write(commands + "\nsync-point\n");
            p.StandardInput.Flush();
            var output = new System.Text.StringBuilder();
            string line;
            while ((line = p.StandardOutput.ReadLine()) != null && !line.Contains("sync-point")) output.AppendLine(line);
            return output.ToString();
        }

        public void Dispose()
        {
            p.StandardInput.Close();
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            p.Dispose();
        }
    }

    class FreshContext : AssemblyLoadContext
    {
        static readonly string[] own = { "Game", "UnityEngine", "Host", "Game.Tests" };
        readonly string dir = Path.GetDirectoryName(typeof(HostRun).Assembly.Location);

        protected override Assembly Load(AssemblyName name) =>
            own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(dir, name.Name + ".dll")) : null;
    }

    /// <summary>
    /// Runs a static session method of the test class in this process, for what the host does not print: in a load
    /// context of its own (its own copy of the game, the stand-in and the host), as fresh as HostRun's own process.
    /// </summary>
    public static void Fresh(Type testClass, string session)
    {
        Type type = new FreshContext().LoadFromAssemblyName(testClass.Assembly.GetName()).GetType(testClass.FullName);
        try { type.GetMethod(session, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null); }
        catch (TargetInvocationException x) { ExceptionDispatchInfo.Capture(x.InnerException).Throw(); }
    }

    /// <summary>The texts that the screen command printed, as "path: text".</summary>
    public static List<string> Screen(string output) =>
        output.Split('\n').Where(l => l.StartsWith("screen| ")).Select(l => l.Substring(8).TrimEnd()).ToList();

    /// <summary>The exceptions the run logged (the host prints each one with its type name).</summary>
    public static List<string> Exceptions(string output) =>
        output.Split('\n').Where(l => l.Contains("Exception:") && !l.StartsWith("screen| ")).ToList();
}
