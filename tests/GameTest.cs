using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh through the example's host, with an empty preference store and a fixed seed.</summary>
public abstract class GameTest
{
    /// <summary>
    /// Seed 1 by default, so random picks repeat from run to run.
    /// </summary>
    protected GameTest() : this(1) { }

    protected GameTest(int seed, Action setup = null)
    {
        // A fresh file per test under the temp folder keeps stored preferences from leaking
        // between tests, which run one at a time.
        string prefs = Path.Combine(Path.GetTempPath(), "pig-studio-tests", Guid.NewGuid() + ".txt");
        Host.Start(seed, prefs, 1920, 1080, setup);
    }

    /// <summary>Runs the player's commands, as typed into the example.</summary>
    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Do(line);
    }

    protected static bool Saw(string line) { return Engine.Logged.Contains(line); }

    protected static int IndexOf(string line) { return Engine.Logged.IndexOf(line); }

    /// <summary>No script threw while the game ran.</summary>
    protected static void AssertNoErrors()
    {
        Assert.Empty(Engine.Logged.Where(l => l.StartsWith("exception:") || l.StartsWith("error:")));
    }

    protected static GameObject Find(string path)
    {
        GameObject go = Engine.Find(path);
        Assert.True(go != null, "no object at " + path);
        return go;
    }
}
