using System;
using System.IO;
using System.Reflection;
using Common;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the console start does, on a PlayerPrefs file of the test's own, and reads what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    /// <summary>
    /// A new run of the program; kept, when given, is the PlayerPrefs file's text, else the last run's stays.
    /// </summary>
    protected void Start(string kept = null)
    {
        if (kept != null)
        {
            File.WriteAllText(prefs, kept.Replace(' ', '\n'));
        }
        Host.Reset();
        foreach (Type t in new[] { typeof(GameData), typeof(CommonService), typeof(SettingService), typeof(EventNotifier<CommonEvent>) })
        {
            typeof(Service<>).MakeGenericType(t).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        typeof(PlayGamesPlatform).GetProperty("Instance").SetValue(null, null);
        output.GetStringBuilder().Clear();
        Console.SetOut(output);
        Program.Start(prefs);
    }

    protected string Output()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static void Run(params string[] lines)
    {
        Array.ForEach(lines, Program.Run);
    }

    protected static string Text(string path)
    {
        return Program.Pick(path).GetComponent<Text>().text;
    }

    protected static float Fill(string path)
    {
        return Program.Pick(path).GetComponent<Image>().fillAmount;
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
        TestStore.Prices = null;
        TestStore.Paid = false;
        Advertisement.TestReady = true;
    }
}
