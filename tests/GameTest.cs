using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Launches the scene that example/ builds, with a fresh saved-data file of its own, and reads what
/// the player would see.
/// </summary>
public class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "tennis-" + Guid.NewGuid().ToString("N") + ".prefs");

    /// <summary>Launches the edition, lets the screens settle, runs the commands; returns what
    /// was printed from the launch on.</summary>
    protected string Launch(eEXTERNAL_Build_Type edition, params string[] commands)
    {
        return Launch(edition, 1, commands);
    }

    /// <summary>The same with the random seed the AI draws from.</summary>
    protected string Launch(eEXTERNAL_Build_Type edition, int seed, params string[] commands)
    {
        Engine.PlayerPrefsPath = prefs;   // (re)reads the saved data, as a launch does
        Engine.Output = output;
        Scene.Build(edition, seed);
        foreach (string f in new[] { "faultCountPlayer", "faultCountAI" })   // static: a new process starts them at 0
            typeof(trainingBallScript).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        Host.WaitSettled(5f);
        return Do(commands);
    }

    protected string Do(params string[] commands)
    {
        foreach (string c in commands)
            Host.Run(c);
        return output.ToString();
    }

    public void Dispose()
    {
        File.Delete(prefs);
        NativePlatform.PayPurchases = false;
    }

    protected static string Screen(string text, string name)
    {
        int at = text.LastIndexOf("screen: " + name + "\n", StringComparison.Ordinal);
        Assert.True(at >= 0, "no screen " + name + " in:\n" + text);
        int end = text.IndexOf("\n", text.IndexOf("\n", at) + 1);
        while (end >= 0 && end + 1 < text.Length && text[end + 1] == ' ')
            end = text.IndexOf("\n", end + 1);
        return end < 0 ? text.Substring(at) : text.Substring(at, end - at + 1);
    }

    protected static int Count(string text, string s)
    {
        int n = 0;
        for (int i = text.IndexOf(s); i >= 0; i = text.IndexOf(s, i + s.Length))
            n++;
        return n;
    }
}
