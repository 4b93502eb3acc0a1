/*
 * Runs the example's scene for one test. The constructor points the game at a data folder through
 * an environment variable, captures console output, seeds Unity's random generator with 7 and then
 * loads the scene. Commands go one by one to Program.Run. Console, variable and seed are
 * process-wide, hence the assembly's switch that stops tests running in parallel; the static
 * helpers read whichever scene loaded last.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's scene over a data folder of its own, driven with the example's commands.</summary>
public sealed class Game
{
    public readonly string Data;
    readonly StringWriter output = new StringWriter();

    public Game(string data = null)
    {
        // Null gives a new empty temporary folder; After passes an earlier game's folder so that
        // what it saved is read back.
        Data = data ?? Directory.CreateTempSubdirectory("game-test-").FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Data);
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
        Scene.Load();
    }

    /// <summary>A scene started over what an earlier one saved.</summary>
    public static Game After(Action save)
    {
        var first = new Game();
        save();
        return new Game(first.Data);
    }

    public string Output { get { return output.ToString(); } }

    public Game Do(params string[] commands)
    {
        foreach (var c in commands)
            Program.Run(c);
        return this;
    }

    /// <summary>What the commands printed.</summary>
    public string Did(params string[] commands)
    {
        // The buffer keeps everything since the constructor, so its length before the commands
        // marks where their text starts.
        int start = output.ToString().Length;
        Do(commands);
        return output.ToString().Substring(start);
    }

    public Game Repeat(int times, params string[] commands)
    {
        for (int i = 0; i < times; i++)
            Do(commands);
        return this;
    }

    /// <summary>From a game in play with no score, a crash and the game-over panel.</summary>
    public Game Crash() { return Do("touch Obstacle", "wait 1.3"); }

    public static T Get<T>(string path) { return Scene.Objects[path].GetComponent<T>(); }
    public static string Text(string path) { return Get<Text>(path).text; }
    public static bool Shown(string path) { return Scene.Objects[path].activeInHierarchy; }
    public static PlayerController Player { get { return PlayerController.Instance; } }
    public static Vector3 CameraAt { get { return Camera.main.transform.position; } }

    public static GameObject[] Named(string name)
    {
        // Instantiated copies carry a (Clone) suffix, so both spellings count.
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name || g.name == name + "(Clone)").ToArray();
    }

    /// <summary>
    /// Counts non-overlapping occurrences: for text "abab" and part "ab", (4 - 0) / 2 gives 2.
    /// </summary>
    public static int Count(string text, string part) { return (text.Length - text.Replace(part, "").Length) / part.Length; }
}
