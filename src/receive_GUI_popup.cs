using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows what the player received (gold, coins, experience). The amounts are already in the
/// balances; the header counts them in as gold, coins and exp fly from this popup to it, at once
/// or when the player collects.
/// </summary>
public class receive_GUI_popup : popup_core
{
    public Text title_txt;
    public GameObject gold_row, coin_row, exp_row;
    public Text gold_txt, coin_txt, exp_txt;
    /// <summary>
    /// Icon variants (bigger piles for bigger amounts), picked by hard_index / soft_index.
    /// </summary>
    public GameObject[] gold_icons, coin_icons;
    public GameObject exp_icon;

    private float hard, exp, usd_hard, usd_soft, usd;
    private double soft;
    private bool is_pending;

    /// <summary>
    /// hard_index / soft_index pick the icon; a row shows when its amount is above 0. split, when
    /// given, tells the USD behind gold and behind coins (else usd for both). is_fly_at_once: the
    /// earnings fly to the header when the popup shows, otherwise when it is collected.
    /// </summary>
    public static void load(string title, float hard, int hard_index, double soft, int soft_index, float exp, float usd,
        usd_split split = null, bool is_fly_at_once = false)
    {
        GameObject go = resources_controller_v1.load_prefab_CLONE("popup/receive_GUI", helper.GUI.transform);
        receive_GUI_popup gui = go.GetComponent<receive_GUI_popup>();
        // A popup still open with earnings not flown yet hands them over first.
        if (gui.is_pending) gui.fly();

        gui.title_txt.text = title;
        gui.hard = hard;
        gui.soft = soft;
        gui.exp = exp;
        gui.usd = usd;
        gui.usd_hard = split != null ? split.usd_for_hard : usd;
        gui.usd_soft = split != null ? split.usd_for_soft : usd;

        set_row(gui.gold_row, gui.gold_txt, gui.gold_icons, hard_index, gui.hard);
        set_row(gui.coin_row, gui.coin_txt, gui.coin_icons, soft_index, gui.soft);
        gui.exp_row.SetActive(exp > 0);
        gui.exp_txt.text = "+" + helper.format_short_money(exp) + " EXP";

        gui.is_pending = true;
        gui.show();
        if (is_fly_at_once) gui.fly();
    }

    private static void set_row(GameObject row, Text txt, GameObject[] icons, int index, double amount)
    {
        row.SetActive(amount > 0);
        txt.text = "+" + helper.format_short_money(amount);
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].SetActive(i == Mathf.Clamp(index, 0, icons.Length - 1));
        }
    }

    private GameObject icon_shown(GameObject[] icons)
    {
        foreach (GameObject icon in icons)
        {
            if (icon.activeSelf) return icon;
        }
        return icons[0];
    }

    /// <summary>
    /// Sends each received amount flying from its icon to the header's icon.
    /// </summary>
    private void fly()
    {
        is_pending = false;
        shop_GUI header = shop_GUI.Instance;
        if (header == null) return;
        if (hard > 0)
            effect_earning.spawn_GUI(effect_earning.TYPE.GOLD, icon_shown(gold_icons), header.icon_gold, hard, usd_hard);
        if (soft > 0)
            effect_earning.spawn_GUI(effect_earning.TYPE.COIN, icon_shown(coin_icons), header.icon_coin, soft, usd_soft);
        if (exp > 0)
            effect_earning.spawn_GUI(effect_earning.TYPE.EXP, exp_icon, header.icon_exp, exp, usd);
    }

    /// <summary>
    /// However the popup goes away (collect, or every GUI closed), the earnings still fly.
    /// </summary>
    void OnDisable()
    {
        if (is_pending) fly();
    }
}
