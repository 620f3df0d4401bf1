using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level tab: the player's level, progress toward the next one (experience = USD spent * 24000)
/// and the gold bonus for levels reached and not yet claimed.
/// </summary>
public class level_GUI : popup_core
{
    public Text level_txt;
    public Image progress_img;
    public Text progress_txt;
    public Text remain_txt;
    public Text bonus_txt;
    public GameObject claim_btn;

    public static void load()
    {
        GameObject go = resources_controller_v1.load_prefab_CLONE("popup/level_GUI", helper.GUI.transform);
        level_GUI gui = go.GetComponent<level_GUI>();
        gui.refresh();
        gui.show();
    }

    public void refresh()
    {
        level_usd current = money_controller.level_CURRENT;
        level_usd next = money_controller.level_next;
        level_txt.text = "LEVEL " + current.level;
        float percent = Mathf.Clamp01(money_controller.current_level_percent);
        progress_img.fillAmount = percent;
        float need_exp = next.usd_request * money_controller.RATE_USD_EXPERIENCE;
        progress_txt.text = helper.format_short_money(percent * need_exp) + " / " + helper.format_short_money(need_exp) + " EXP";
        remain_txt.text = helper.format_short_money(money_controller.current_level_remain_usd * money_controller.RATE_USD_EXPERIENCE)
            + " EXP to LEVEL " + next.level;

        int bonus = money_controller.amount_bonus_level_up;
        bonus_txt.text = bonus > 0 ? "LEVEL UP BONUS: +" + bonus + " GOLD" : "NO BONUS YET";
        claim_btn.SetActive(bonus > 0);
    }

    /// <summary>
    /// Pays the unclaimed level-up gold and marks the current level as claimed.
    /// </summary>
    public void claim()
    {
        int bonus = money_controller.amount_bonus_level_up;
        if (bonus <= 0) return;
        money_controller.last_level_bonus = money_controller.level_CURRENT.level;
        money_controller.balance_HARD += bonus;
        receive_GUI_popup.load("LEVEL UP BONUS", bonus, 0, 0, -1, 0, bonus * money_controller.PRICE_USD_1_HARD_CURRENCY, null, true);
        analytics_v3.log("level", "bonus", bonus.ToString());
        refresh();
    }
}
