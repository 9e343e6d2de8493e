using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the host as a user would: a fresh scene with the statics the game keeps reset, then
/// commands, returning what the console showed.
/// </summary>
public static class Game
{
    public static void Start(string scene = "SideControl", eEXTERNAL_Build_Type build = eEXTERNAL_Build_Type.Free, int coins = 0)
    {
        BBGameManager._siGameState = 0;
        // The last test's scene goes first: its OnDestroy saves (WaitForBonus) must not outlive DeleteAll.
        EngineLoop.RegisterScene("Empty", -1, () => { });
        EngineLoop.LoadScene("Empty");
        PlayerPrefs.DeleteAll();
        if (coins > 0) PlayerPrefs.SetInt("Coins", coins);
        UnityEngine.Random.InitState(1);
        Time.timeScale = 1f;
        EngineLoop.QuitRequested = false;
        ExternalInterfaceHandler.Instance.BuildType = build;
        ExternalInterfaceHandler.TestAnswer = "false";
        Program.Start(scene);
    }

    public static string Run(params string[] lines)
    {
        TextWriter before = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { foreach (string line in lines) Program.Run(line); }
        finally { Console.SetOut(before); }
        return output.ToString();
    }

    /// <summary>From the main menu into an Arcade or Time Attack round, tutorial dismissed.</summary>
    public static void StartRound(string mode = "Arcade")
    {
        Run("wait 1", "tap " + mode, "wait 1", "tap Next", "wait 1", "tap Tap To Play", "wait 3", "drag 400 300 505 405", "wait 1");
    }

    public const string Score = "drag 500 300 616 416";
    public const string Miss = "drag 500 300 540 340";

    /// <summary>n missed throws, each given the time for its GoalMiss popup and the next ball; then show.</summary>
    public static string Misses(int n)
    {
        for (int i = 0; i < n; i++) Run(Miss, "wait 4");
        return Run("show");
    }

    /// <summary>A public call that no script of the game makes, then commands; what the console showed.</summary>
    public static string Call(Action call, params string[] lines)
    {
        TextWriter before = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { call(); }
        finally { Console.SetOut(before); }
        return output.ToString() + Run(lines);
    }
}
