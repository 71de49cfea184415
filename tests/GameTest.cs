using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FMODUnity;
using TMPro;
using UnityEngine;

/// <summary>
/// Each test starts the game as a person would: a fresh save folder, the title loaded by Host, and
/// input given as the start's commands. Log and sound lines are kept in Log.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        Directory.CreateDirectory(SaveDir);
        Engine.Output = Log.Add;
        Restart();
    }

    /// <summary>The next start of the game on the same saved data.</summary>
    protected void Restart()
    {
        Host.Boot(SaveDir);
        UnityEngine.Random.InitState(1);
    }

    /// <summary>Runs input commands, one a line, as the start reads them.</summary>
    protected void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Do(line);
    }

    /// <summary>From the title into the level.</summary>
    protected void StartLevel()
    {
        Run("click Startbu", "wait 1");
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<TMP_Text>().text;
    }

    protected static Color Colour(string name)
    {
        return Find(name).GetComponent<TMP_Text>().color;
    }

    /// <summary>The width of the UI object (bars and fills).</summary>
    protected static float Width(string name)
    {
        return ((RectTransform)Find(name).transform).sizeDelta.x;
    }

    /// <summary>Whether the started music event is paused.</summary>
    protected static bool MusicPaused(string path)
    {
        RuntimeManager.Instances.Single(i => i.Path == path).getPaused(out bool paused);
        return paused;
    }

    public void Dispose()
    {
        Engine.Output = Console.WriteLine;
        try { Directory.Delete(SaveDir, true); } catch (IOException) { }
    }
}
