/*
 * Base behaviour for popups. show makes the popup visible, replays the panel's entry effect,
 * optionally shows the ad banner, brings the popup to the front, and logs a cleaned-up name to
 * analytics. close and close_out_side hide it again, hide the banner when both flags allow, and
 * log which way the popup was dismissed.
 */
using UnityEngine;

public class popup_core : MonoBehaviour
{
    [Header(" --- POPUP CORE ---")]
    public GameObject panel;
    public bool is_ads;
    public bool is_hide_ads_when_done = true;

    [Space(10)]
    public string POPUP_EXTEND____________ = "------";

    public popup_core()
    {
    }

	void OnEnable () {

    }	

    void OnDisable()
    {
    }

    public void show(bool is_sound = true)
    {
        gameObject.SetActive(true);
        if (panel != null)
        {
            panel.SetActive(true);

            // A new effect component is added on each show, so the entry effect plays every time
            // the popup opens.
            effect_popup_show effect = panel.AddComponent<effect_popup_show>();
            effect.is_sound_popup = is_sound;
        }
        
        if (is_ads)
        {
            game_controller.Instance.show_ads_banner(false);
        }

        // Moving the popup to the last sibling draws it above the other children of the same
        // parent in Unity's UI.
        transform.SetSiblingIndex(transform.parent.childCount - 1);
        
        // Analytics name strips the engine's "(Clone)" suffix and a "[n]" or "(...)" prefix, such
        // as one added by the resource use counter.
        string popup_name = this.gameObject.name.Replace(" ", "_").Replace("(Clone)", string.Empty);
        // For example, "[3]popup_shop(Clone)" becomes "popup_shop". Only the piece directly after
        // the first bracket is kept.
        if(popup_name.Contains("]"))
        {
            popup_name = popup_name.Split(']')[1];
        }
        if (popup_name.Contains(")"))
        {
            popup_name = popup_name.Split(')')[1];
        }

        analytics_v3.log("popup", "show", popup_name);
    }

    public void close()
    {
        // An already inactive popup returns early, so the banner and analytics are not touched
        // twice.
        if (!gameObject.activeSelf)
        {
            helper.LOG_EDITOR("hide detect " + this.name + " " + this.gameObject.activeSelf);
            return;
        }
        
        gameObject.SetActive(false);
        
        if (is_ads && is_hide_ads_when_done)
        {
            game_controller.Instance.hide_ads_banner();
        }
        analytics_v3.log("popup", "close", string.Empty);
    }
    /// <summary>
    /// Unlike close, this has no inactive check and logs every call.
    /// </summary>
    public void close_out_side()
    {
        gameObject.SetActive(false);
        if (is_ads && is_hide_ads_when_done)
        {
            game_controller.Instance.hide_ads_banner();
        }
        analytics_v3.log("popup", "close_out_side", string.Empty);
    }
}
