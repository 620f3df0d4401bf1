using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Share popup after a new level, a new car or a pack; sharing itself is done outside the game,
/// so the share button only records it and closes.
/// </summary>
public class social_share_GUI : popup_core
{
    public Text title_txt;

    public static void load(bool is_new_level, bool is_new_car = false)
    {
        GameObject go = resources_controller_v1.load_prefab_CLONE("popup/social_share_GUI", helper.GUI.transform);
        social_share_GUI gui = go.GetComponent<social_share_GUI>();
        if (is_new_level) gui.title_txt.text = "NEW LEVEL UNLOCKED!";
        else if (is_new_car) gui.title_txt.text = "NEW CAR UNLOCKED!";
        else gui.title_txt.text = string_localized.thank_you().ToUpper() + "!";
        gui.show();
    }

    public void share()
    {
        analytics_v3.log("share", title_txt.text, string.Empty);
        close();
    }
}
