using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small shared helpers used by nearly every script: the shared GUI root, child lookup,
/// money formatting, random numbers, colors and logging.
/// </summary>
public static class helper
{
    /// <summary>
    /// The persistent shared GUI root: popups, effects and the play-time shop hang under it.
    /// </summary>
    public static GameObject GUI
    {
        get { return share_GUI.Instance.gameObject; }
    }

    public static bool is_editor
    {
        get { return Application.isEditor; }
    }

    public static bool is_ios
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer; }
    }

    /// <summary>
    /// Prints only in the editor.
    /// </summary>
    public static void LOG_EDITOR(string s)
    {
        if (is_editor)
        {
            Debug.Log(s);
        }
    }

    /// <summary>
    /// Finds a descendant (inactive ones too) by name, breadth first; null when none.
    /// </summary>
    public static GameObject get_child(GameObject go, string name)
    {
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(go.transform);
        while (queue.Count > 0)
        {
            Transform t = queue.Dequeue();
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                if (c.name == name)
                {
                    return c.gameObject;
                }
                queue.Enqueue(c);
            }
        }
        return null;
    }

    private static readonly string[] SHORT_UNITS = { "", "K", "M", "B", "T" };

    /// <summary>
    /// Short money text: 950 -> "950", 1234 -> "1.2K", 3400000 -> "3.4M", 5e9 -> "5B"
    /// (trailing zeros dropped, at most digits decimals).
    /// </summary>
    public static string format_short_money(double value, int digits = 1)
    {
        string sign = value < 0 ? "-" : "";
        double v = System.Math.Abs(value);
        int unit = 0;
        while (unit < SHORT_UNITS.Length - 1 && System.Math.Round(v, digits) >= 1000)
        {
            v /= 1000;
            unit++;
        }
        v = System.Math.Round(v, digits);
        string format = digits > 0 ? "0." + new string('#', digits) : "0";
        return sign + v.ToString(format, System.Globalization.CultureInfo.InvariantCulture) + SHORT_UNITS[unit];
    }

    /// <summary>
    /// Random int from min to max, both included (random(1, 20) / 10f gives 0.1 -> 2).
    /// </summary>
    public static int random(int min, int max)
    {
        return Random.Range(min, max + 1);
    }

    private static int last_not_duplicate = int.MinValue;

    /// <summary>
    /// Like random(min, max) but never the value it returned last time (when the range allows).
    /// </summary>
    public static int random_not_duplicate(int min, int max)
    {
        int pick = random(min, max);
        while (max > min && pick == last_not_duplicate)
        {
            pick = random(min, max);
        }
        last_not_duplicate = pick;
        return pick;
    }

    /// <summary>
    /// "#RRGGBB" or "#RRGGBBAA"; a short alpha part ("#FFFFFFA") is read as a number (0x0A).
    /// </summary>
    public static Color color_from_hex(string hex)
    {
        hex = hex.TrimStart('#');
        byte r = System.Convert.ToByte(hex.Substring(0, 2), 16);
        byte g = System.Convert.ToByte(hex.Substring(2, 2), 16);
        byte b = System.Convert.ToByte(hex.Substring(4, 2), 16);
        byte a = hex.Length > 6 ? System.Convert.ToByte(hex.Substring(6), 16) : (byte)255;
        return new Color32(r, g, b, a);
    }

    public static Color clone_color(Color c)
    {
        return new Color(c.r, c.g, c.b, c.a);
    }

    /// <summary>
    /// Sets alpha 1 on the Image, Text and Shadows (Outline too) of go and all its children.
    /// </summary>
    public static void reset_full_alpha(GameObject go)
    {
        Image image = go.GetComponent<Image>();
        if (image != null)
        {
            image.color = full_alpha(image.color);
        }
        Text text = go.GetComponent<Text>();
        if (text != null)
        {
            text.color = full_alpha(text.color);
        }
        foreach (Shadow shadow in go.GetComponents<Shadow>())
        {
            shadow.effectColor = full_alpha(shadow.effectColor);
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            reset_full_alpha(go.transform.GetChild(i).gameObject);
        }
    }

    private static Color full_alpha(Color c)
    {
        c.a = 1;
        return c;
    }

    public static Vector3 set_vector3_x(Vector3 v, float x)
    {
        return new Vector3(x, v.y, v.z);
    }

    public static Vector3 set_vector3_y(Vector3 v, float y)
    {
        return new Vector3(v.x, y, v.z);
    }

    /// <summary>
    /// First letter upper case: "thank you" -> "Thank you".
    /// </summary>
    public static string Capitalize(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return s;
        }
        return char.ToUpper(s[0]) + s.Substring(1);
    }
}
