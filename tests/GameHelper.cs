// Test helper: starts a level through the player's registry with a save in a temporary folder,
// drives it with the console device and records what the player prints.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Player, AC and this class are shared static state, which is why test parallelization is off for
/// the assembly.
/// </summary>
static class Game
{
    public static readonly List<string> levels = new List<string>();
    /// <summary>
    /// A folder for each process, so separate test runs never share a save; it is deleted when the
    /// process exits.
    /// </summary>
    static readonly string saves = Path.Combine(Path.GetTempPath(), "rabbithouse-tests-" + Environment.ProcessId);

    static Game()
    {
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (Directory.Exists(saves)) Directory.Delete(saves, true); };
    }

    /// <summary>A new save (nothing on disk), then the level as the player starts it.</summary>
    public static void Start(string level, Action<data.Housedata> setup = null)
    {
        Application.persistentDataPath = Path.Combine(saves, "save");
        // Emptying the whole folder means every Start begins with no save on disk.
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
        Directory.CreateDirectory(saves);
        Debug.quiet = true;
        AudioSource.silent = true;
        Player.Reset();
        Debug.errors.Clear();
        // A fixed seed makes random drops and judgements repeat between runs.
        UnityEngine.Random.InitState(1);
        levels.Clear();
        Player.onLevelLoaded = levels.Add;
        Gamedata.Initialize();
        AC.savedata.Initialize();
        // Set before setup, so a test's setup can change the bean count.
        AC.House.coffeecount = 10;
        setup?.Invoke(AC.House);
        Program.Start(level);
        // One frame, so the level's first screen exists before the test reads it.
        Player.Frame();
    }

    public static string SaveFile { get { return Application.persistentDataPath + "\\savedata.dat"; } }

    public static void Do(params string[] commands)
    {
        foreach (var c in commands) ConsoleDevice.Execute(c);
    }

    public static string Screen { get { return ConsoleDevice.Screen(); } }

    public static void Wait(float seconds) { Player.Run(seconds); }

    public static bool Until(Func<bool> condition, float seconds) { return Player.RunUntil(condition, seconds); }

    public static bool Shows(string text) { return Screen.Contains(text); }
}
