using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts here: its own PlayerPrefs file (optionally preset), a fresh engine, Home loaded.
/// </summary>
public static class test_host
{
    /// <summary>
    /// Lines logged (Debug.Log / print / errors) since the last start.
    /// </summary>
    public static readonly List<string> log = new List<string>();
    static bool hooked;

    /// <summary>
    /// prefs: key/value pairs written before the game starts (int, float or string values).
    /// </summary>
    public static void start(params (string key, object value)[] prefs)
    {
        if (!hooked)
        {
            Application.logMessageReceived += (text, stack, type) => log.Add(text);
            hooked = true;
        }
        // the previous test's objects go (and save) before the new PlayerPrefs file is used
        EngineHost.Reset();
        if (File.Exists(PlayerPrefs.path) && PlayerPrefs.path.StartsWith(Path.GetTempPath())) File.Delete(PlayerPrefs.path);
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "test_" + Guid.NewGuid().ToString("N") + ".prefs");
        foreach (var (key, value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, value.ToString());
        }
        UnityEngine.Random.InitState(1);
        log.Clear();
        player_host.start();
    }

    /// <summary>
    /// Runs player commands (one per argument); fails on an error line.
    /// </summary>
    public static void run(params string[] commands)
    {
        foreach (string c in commands)
        {
            string r = player_host.run(c);
            Assert.False(r.StartsWith("error"), c + ": " + r);
        }
    }

    public static string look() => player_host.look();

    /// <summary>
    /// The topmost active object named (or path-suffixed) name; null when none.
    /// </summary>
    public static GameObject find(string name) => player_host.find(name);

    public static bool shown(string name) => find(name) != null;

    /// <summary>
    /// Text of the named active object; fails when it has none.
    /// </summary>
    public static string text(string name)
    {
        GameObject g = find(name);
        Assert.True(g != null, "no active object " + name);
        Text t = g.GetComponent<Text>();
        Assert.True(t != null, name + " has no Text");
        return t.text;
    }
}
