using UnityEngine;

/// <summary>
/// Records game events (category, action, label). The analytics service itself is outside the
/// game; here each event is printed in the editor.
/// </summary>
public static class analytics_v3
{
    public static void log(string category, string action, string label)
    {
        helper.LOG_EDITOR("analytics: " + category + " | " + action + " | " + label);
    }
}
