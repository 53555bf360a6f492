/*
 * Shared base for the play tests. Each test starts a scene with Start and advances it with step
 * strings passed to Program.Step. Results are read back through name lookups and the save file.
 * Save writes a GameData.txt file before a scene starts, and Dispose quits the loop after each
 * test.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    /// <summary>
    /// The three step strings of a launch to the right, reused by many tests.
    /// </summary>
    protected static readonly string[] LaunchRight = { "30 Fire1 RightArrow", "30 Fire1", "1" };
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        // Each test instance gets its own new, empty temporary directory as XDG_CONFIG_HOME.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory().FullName);
        // Console output is captured so tests can search the log for messages and exceptions.
        Console.SetOut(log);
        Scenes.Register();
    }

    protected static string SavePath => Path.Combine(Application.persistentDataPath, "GameData.txt");
    /// <summary>
    /// These properties look the object up again on every access, so after a scene reload they
    /// return the new objects.
    /// </summary>
    protected static Launcher Player => Object.FindObjectOfType<Launcher>();
    protected static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();
    protected static GameStatus Status => Object.FindObjectOfType<GameStatus>();

    protected static void Start(string scene, params string[] lines)
    {
        Loop.Begin(scene);
        Run(lines);
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Step(line);
        }
    }

    protected static T Find<T>(string name)
    {
        return Loop.Find(name).GetComponent<T>();
    }

    protected static string Shown(string name)
    {
        // Matches only a line whose text starts with the name followed by " (", so "Carrier 0"
        // does not match "Carrier 0 Body". First throws if no line matches.
        return Loop.Show().Split('\n').First(l => l.TrimStart().StartsWith(name + " ("));
    }

    protected static void Save(float x, float y, params int[] done)
    {
        // Invariant culture keeps the decimal point, so 0.95 is written as 0.95 and not 0,95.
        string Number(float f) => f.ToString(CultureInfo.InvariantCulture);
        // Each of the six flags is true only if its index is in done; for example, done {0, 2}
        // gives true,false,true,false,false,false. Duplicates and indices outside 0 to 5 have no
        // effect.
        string carriers = string.Join(",", Enumerable.Range(0, 6).Select(i => done.Contains(i) ? "true" : "false"));
        // jumps 3, falls 1, timePlayed 50 and rotation 0 are fixed values that other tests check
        // against.
        File.WriteAllText(SavePath, $"{{\"jumps\":3,\"falls\":1,\"timePlayed\":50,\"playerPosition\":[{Number(x)},{Number(y)},0],\"playerRotation\":0,\"cInts\":[{carriers}]}}");
    }

    public void Dispose()
    {
        Loop.Quit();
    }
}
