// Runs the example as a player starts it: its own process (the scripts keep static state), a
// fresh PlayerPrefs file for each test, kept between the starts of one test.
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
    private readonly string prefs = Path.Combine(Path.GetTempPath(), "gunsim-" + Guid.NewGuid() + ".txt");

    protected string Run(int scene, params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
        start.ArgumentList.Add(scene.ToString());
        start.Environment["GUNSIM_PREFS"] = prefs;
        using Process game = Process.Start(start);
        foreach (string command in commands)
            game.StandardInput.WriteLine(command);
        // Closing input marks the end of the commands.
        game.StandardInput.Close();
        // All output is read before WaitForExit, since waiting first can stall once the output
        // pipe buffer fills.
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        // Any output line containing "exception" fails every test.
        Assert.DoesNotContain("exception", output);
        return output;
    }

    protected static int Count(string output, string line)
    {
        // Matches whole lines only, so "x 5" does not count "x 50".
        return Regex.Matches(output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
    }

    // Asserts that the lines come in this order, others between them.
    protected static void InOrder(string output, params string[] lines)
    {
        int at = 0;
        foreach (string line in lines)
        {
            Match match = new Regex("^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Match(output, at);
            Assert.True(match.Success, "'" + line + "' missing in order in:\n" + output);
            // The next line is searched for after this match, so a line listed twice must appear
            // twice.
            at = match.Index + match.Length;
        }
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }
}
