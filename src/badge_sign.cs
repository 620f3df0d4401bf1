using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A small badge shown on its object while the condition of its type holds (an upgrade the coins
/// cover, a gift to take, a level ready to unlock, no nitro yet, VIP not seen yet).
/// </summary>
public class badge_sign : MonoBehaviour
{
    public enum TYPE
    {
        ALL,
        GARAGE_UPGRADE,
        GIFT,
        MAP_ITEM,
        NO2,
        VIP
    }

    public TYPE type;
    /// <summary>
    /// The badge image; created as a child "badge" when not set.
    /// </summary>
    public GameObject sign;

    void Start()
    {
        refresh();
    }

    /// <summary>
    /// UpgradeCar and map_data destroy just this component, so the badge image goes with it.
    /// </summary>
    void OnDestroy()
    {
        if (sign != null) Destroy(sign);
    }

    public void refresh()
    {
        if (sign == null)
        {
            sign = new GameObject("badge");
            sign.transform.SetParent(transform, false);
            sign.AddComponent<Image>().color = Color.red;
        }
        sign.SetActive(is_condition(type));
    }

    /// <summary>
    /// ALL holds when any of the other conditions holds.
    /// </summary>
    public static bool is_condition(TYPE t)
    {
        switch (t)
        {
            case TYPE.GARAGE_UPGRADE:
                return home_GUI.Instance != null && UpgradeCar.is_available_for_upgrade;
            case TYPE.GIFT:
                return daily_reward_v2.is_available();
            case TYPE.MAP_ITEM:
                return home_GUI.Instance != null && map_data.is_available_for_unlock;
            case TYPE.NO2:
                return !game_controller.NO2_is_MAX && game_controller.NO2_amount == 0;
            case TYPE.VIP:
                return !VIP_controller.is_bought && !VIP_controller.is_fist_time_view;
            default:
                return is_condition(TYPE.GARAGE_UPGRADE) || is_condition(TYPE.GIFT) || is_condition(TYPE.MAP_ITEM)
                    || is_condition(TYPE.NO2) || is_condition(TYPE.VIP);
        }
    }
}

/// <summary>
/// Refreshes the live badges of one type (or all of them).
/// </summary>
public static class badge_sign_manager
{
    public static void refresh_sign(badge_sign.TYPE type = badge_sign.TYPE.ALL)
    {
        foreach (badge_sign bs in Object.FindObjectsOfType<badge_sign>())
        {
            if (type == badge_sign.TYPE.ALL || bs.type == type)
            {
                bs.refresh();
            }
        }
    }
}
