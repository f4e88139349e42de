using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start program does, on a prefs file of the test's own, in a state as
/// fresh as a new process, and plays it through the program's own commands.
/// </summary>
public sealed class GameRun : IDisposable
{
    static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    public readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".txt");

    static GameRun()
    {
        foreach (Type t in typeof(Gui).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = f.GetValue(null);
        }
    }

    public GameRun(string culture = "en-US", int seed = 1, Action<GameRun> before = null)
    {
        Console.SetOut(output);
        before?.Invoke(this);
        Start(culture, seed);
    }

    /// <summary>A new start of the program on the same prefs file.</summary>
    public void Start(string culture = "en-US", int seed = 1)
    {
        foreach (var f in firstValues) f.Key.SetValue(null, f.Value);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        UnityEngine.Random.InitState(seed);
        Program.Start(prefs);
    }

    public string Output => output.ToString();

    public void Do(params string[] lines)
    {
        foreach (string line in lines) Program.Command(line);
    }

    public string Show()
    {
        int from = output.GetStringBuilder().Length;
        Do("show");
        return Output.Substring(from);
    }

    public static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();
    public static Transform Ball => GameObject.FindGameObjectWithTag("Ball").transform;
    public static GameObject[] Tiles => GameObject.FindGameObjectsWithTag("Road");

    /// <summary>Rolls the ball with the axes to a point, or stops on it; false when it is not reached.</summary>
    public bool RollTo(float x, float z, bool stop = false, float seconds = 4f)
    {
        Rigidbody body = Ball.GetComponent<Rigidbody>();
        for (int i = 0; i < seconds * 60; i++)
        {
            Vector3 p = Ball.position;
            if (Math.Abs(p.x - x) < 0.15f && Math.Abs(p.z - z) < 0.15f && (!stop || body.velocity.magnitude < 0.1f)) { Do("axis 0 0"); return true; }
            Do(FormattableString.Invariant($"axis {3 * (x - p.x) - body.velocity.x} {3 * (z - p.z) - body.velocity.z}"), "wait 0.016");
        }
        Do("axis 0 0");
        return false;
    }

    /// <summary>
    /// Rolls along the road to a tile (the end tile by default), through every tile where it turns;
    /// side shifts the path off the tiles' centres.
    /// </summary>
    public void RollAlongRoad(int to = -1, float side = 0f)
    {
        GameObject[] tiles = Tiles;
        if (to < 0) to = tiles.Length - 1;
        for (int i = 1; i <= to; i++)
        {
            Vector3 t = tiles[i].transform.position;
            if (i == to || (tiles[i + 1].transform.position - tiles[i - 1].transform.position).magnitude < 1.9f)
                Assert.True(RollTo(t.x + side, t.z + side, i == to || side != 0), "tile " + t);
        }
    }

    /// <summary>Touches to play and rolls along the road to the finish.</summary>
    public void FinishLevel()
    {
        Do("wait 1", "tap TouchPlayStart.loadPlayGame", "wait 1");
        RollAlongRoad();
        Do("wait 2");
    }

    /// <summary>Index of the tile a crystal lies on.</summary>
    public static int TileOf(GameObject crystal) =>
        Array.FindIndex(Tiles, t => Math.Abs(t.transform.position.x - crystal.transform.position.x) < 0.5f && Math.Abs(t.transform.position.z - crystal.transform.position.z) < 0.5f);

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
