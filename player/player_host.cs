using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs the game from typed commands: look, tap NAME, hold NAME SECONDS, drag NAME DX, wait SECONDS, quit.
/// </summary>
public static class player_host
{
    const float SETTLE = 0.1f;
    static bool registered;

    /// <summary>
    /// Registers the scenes once, clears the engine, loads Home and lets it settle.
    /// </summary>
    public static void start()
    {
        if (!registered)
        {
            scenes.register_all();
            registered = true;
        }
        EngineHost.Reset();
        EngineHost.LoadFirstScene("Home");
        EngineHost.Run(0.5f);
        settle_requests();
    }

    /// <summary>
    /// Lets frames pass in real time while web requests are on the wire (at most 5 s), as on a device.
    /// </summary>
    static void settle_requests()
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (UnityEngine.Networking.UnityWebRequest.in_flight > 0 && clock.ElapsedMilliseconds < 5000)
        {
            System.Threading.Thread.Sleep(5);
            EngineHost.Step();
        }
        EngineHost.Step();
    }

    /// <summary>
    /// Runs one command line; returns what it shows (look) or an error line, else "".
    /// </summary>
    public static string run(string command_line)
    {
        string[] p = command_line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return "";
        string cmd = p[0].ToLowerInvariant();
        try
        {
            switch (cmd)
            {
                case "look": return look();
                case "quit": return "";
                case "wait": EngineHost.Run(number(p, 1)); return "";
                case "tap":
                case "hold":
                case "drag":
                    if (p.Length < 2) return "error: " + cmd + " needs a NAME";
                    GameObject target = find(p[1]);
                    if (target == null) return "error: no active object '" + p[1] + "'";
                    if (cmd == "tap")
                    {
                        EngineHost.PointerDown(target);
                        EngineHost.PointerUp(target);
                        EngineHost.PointerClick(target);
                    }
                    else if (cmd == "hold")
                    {
                        EngineHost.PointerDown(target);
                        EngineHost.Run(number(p, 2));
                        EngineHost.PointerUp(target);
                    }
                    else
                    {
                        EngineHost.Drag(target, number(p, 2));
                    }
                    EngineHost.Run(SETTLE);
                    settle_requests();
                    return "";
                default: return "error: unknown command '" + p[0] + "' (look, tap NAME, hold NAME SECONDS, drag NAME DX, wait SECONDS, quit)";
            }
        }
        catch (FormatException)
        {
            return "error: '" + command_line.Trim() + "' needs a number";
        }
    }

    static float number(string[] p, int i)
    {
        if (p.Length <= i) throw new FormatException();
        return float.Parse(p[i], CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Active objects in draw order (parents before children, later drawn above), with their paths.
    /// </summary>
    static IEnumerable<KeyValuePair<string, GameObject>> active_objects()
    {
        foreach (GameObject root in EngineHost.Roots())
        {
            foreach (var x in walk(root, root.name)) yield return x;
        }
    }

    static IEnumerable<KeyValuePair<string, GameObject>> walk(GameObject g, string path)
    {
        // Inactive or shrunk to nothing (scale 0 hides an object as well): not drawn, not tappable.
        if (!g.activeSelf || g.transform.localScale.x == 0f || g.transform.localScale.y == 0f) yield break;
        yield return new KeyValuePair<string, GameObject>(path, g);
        foreach (Transform c in g.transform)
        {
            foreach (var x in walk(c.gameObject, path + "/" + c.name)) yield return x;
        }
    }

    /// <summary>
    /// A name without the "(Clone)" suffix and "[n]" use-count prefix the engine and resources add.
    /// </summary>
    static string plain(string path)
    {
        return string.Join("/", path.Split('/').Select(s => Regex.Replace(s.Replace("(Clone)", ""), @"^\[\d+\]", "")));
    }

    /// <summary>
    /// The topmost active object whose path is NAME or ends with "/NAME" (also matched without clone marks).
    /// </summary>
    public static GameObject find(string name)
    {
        GameObject found = null;
        foreach (var x in active_objects())
        {
            foreach (string path in new[] { x.Key, plain(x.Key) })
            {
                if (path == name || path.EndsWith("/" + name)) found = x.Value;
            }
        }
        return found;
    }

    /// <summary>
    /// Whether an enabled component takes the event (an EventTrigger only with an entry for it).
    /// </summary>
    static bool handles<T>(GameObject g, EventTriggerType id)
    {
        return g.GetComponents<T>().Any(h => ((Behaviour)(object)h).isActiveAndEnabled
            && (!(h is EventTrigger et) || et.triggers.Any(e => e.eventID == id)));
    }

    /// <summary>
    /// One line per active object with a Text or something to tap, hold or drag: path "text" [button].
    /// </summary>
    public static string look()
    {
        var sb = new StringBuilder();
        foreach (var x in active_objects())
        {
            GameObject g = x.Value;
            Text t = g.GetComponent<Text>();
            Button b = g.GetComponent<Button>();
            string line = x.Key;
            bool show = false;
            if (t != null && t.enabled)
            {
                line += " \"" + t.text.Replace("\n", "\\n") + "\"";
                show = true;
            }
            if (b != null && b.isActiveAndEnabled && b.interactable)
            {
                line += " [button]";
                show = true;
            }
            else if (handles<IPointerDownHandler>(g, EventTriggerType.PointerDown))
            {
                line += " [hold]";
                show = true;
            }
            if (handles<IDragHandler>(g, EventTriggerType.Drag))
            {
                line += " [drag]";
                show = true;
            }
            if (show) sb.AppendLine(line);
        }
        return sb.ToString().TrimEnd('\n', '\r');
    }
}
