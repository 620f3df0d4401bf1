using UnityEngine;

/// <summary>
/// How-to-play popup opened from the settings.
/// </summary>
public class help_GUI : popup_core
{
    public static void load()
    {
        GameObject go = resources_controller_v1.load_prefab_CLONE("popup/help_GUI", helper.GUI.transform);
        go.GetComponent<help_GUI>().show();
    }
}
