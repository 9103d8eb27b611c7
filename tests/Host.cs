using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Runs the example as a user does: typed commands in, the printed screen out.</summary>
public class Host : IDisposable
{
    public readonly string Data = Directory.CreateTempSubdirectory("granny").FullName;

    /// <summary>Frames and clicks that open level 1 from a fresh map and start it.</summary>
    public static readonly string[] StartLevel1 =
    {
        "frames 1", "click Canvas/Menu", "click Canvas/Menu", "frames 1",
        "click Canvas/ScrollSnapRect/Content/Area1/House1", "frames 2", "click Canvas/Panel_LevelExplanation/Start", "frames 1",
    };

    public string Play(params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", $"Example.dll --data {Data} --seed 1")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using var process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    /// <summary>The last line that show printed for the object at path, or null.</summary>
    public static string Line(string output, string path) =>
        output.Split('\n').LastOrDefault(l => l.StartsWith(path + " ") || l == path);

    /// <summary>The last position that show printed for the object at path.</summary>
    public static (float x, float y) At(string output, string path)
    {
        var m = Regex.Match(Line(output, path) ?? "", @"at \((-?[\d.]+), (-?[\d.]+)\)");
        Assert.True(m.Success, path + " is not shown");
        return (float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value));
    }

    /// <summary>Writes a save file whose levels 1 to count are finished with the given stars in 2.5 s.</summary>
    public void Save(int count, int stars, float total, bool firstUnlocked = false)
    {
        var levels = string.Join(",", Enumerable.Range(1, count).Select(id => $"{{\"levelId\":{id},\"finished\":true,\"stars\":{stars},\"bestTime\":2.5,\"firstTime\":false}}"));
        File.WriteAllText(Path.Combine(Data, "saveFile.dat"),
            $"{{\"firstTime\":false,\"totalStars\":{total},\"firstUnlocked\":{(firstUnlocked ? "true" : "false")},\"secondUnlocked\":false,\"muteSound\":false,\"levels\":[{levels}]}}");
    }

    /// <summary>Level 1 started, then the given commands.</summary>
    public string PlayLevel1(params string[] commands) => Play(StartLevel1.Concat(commands).ToArray());

    /// <summary>The text of each show, in order.</summary>
    public static string[] Shows(string output) => output.Split("time scale");

    public void Dispose() => Directory.Delete(Data, true);
}
