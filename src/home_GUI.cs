/*
 * Drives the home screen. On Awake it sets the Level0 and Car0 flags and closes any open loading
 * popup. Start then wires the gift, VIP and starter buttons, asks game_controller to check the
 * gift timer, refreshes the screen and refills NO2 for VIP. Button handlers open popups, hide the
 * ads banner and log analytics. Purchase-success callbacks close popups and rebuild the buttons.
 * The daily bonus and NO2 purchases change money_controller balances, and refresh keeps the level
 * text, badges, garage and map info in step with them.
 */
using Complete;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class home_GUI : MonoBehaviour
{
    [Header("--- GIFT ---")]
    public GameObject gift_btn;
    [Header("--- VIP ---")]
    public GameObject vip_btn;
    public GameObject vip_badge_on_shop;
    public GameObject vip_btn_show;
    [Header("--- STARTER ---")]
    public GameObject starter_btn;
    [Header("NO2")]
    public GameObject NO2_container;
    public Text NO2_amount_txt;
    public Text NO2_price_txt;
    public GameObject NO2_gold_icon;
    [Header("Level")]
    public Text level_txt;

    public static home_GUI Instance { get; private set; }

    private void Awake()
    {
        // Unlike share_GUI, a later instance replaces the stored one instead of destroying itself.
        Instance = this;
        // Written on every load, so the first level and first car are always flagged as available.
        PlayerPrefs.SetInt("Level0", 1);
        PlayerPrefs.SetInt("Car0", 1);
        clear_play_home();
    }

    private static void clear_play_home()
    {
        if (loading_GUI_v1.Instance != null) loading_GUI_v1.Instance.close();
    }

    private void Start()
    {
        init_gift();
        game_controller.gift_check_server_time(this);
        init_vip_pack();
        init_starter_pack();
        refresh();
        game_controller.NO2_refill_for_VIP();
    }

    void Update()
    {

    }

    private void init_gift()
    {
        gift_btn.GetComponent<Button>().onClick.RemoveAllListeners();
        gift_btn.GetComponent<Button>().onClick.AddListener(() =>
        {
            show_popup_gift();
            gift_btn.SetActive(false);
        });

        // The gift button starts hidden; active_gift_btn shows it, and clicking it hides it again
        // after opening the popup.
        gift_btn.SetActive(false);
    }

    public void active_gift_btn()
    {
        gift_btn.SetActive(true);
        badge_sign_manager.refresh_sign(badge_sign.TYPE.GIFT);
    }

    private void show_popup_gift()
    {
        game_controller.instance().close_all_GUI();
        ui_helper.Instance.change_background(false);
        SoundManager.Instance.swipe_sound();
        tab_manager.Instance.clear_tab_active();
        daily_reward_v2.load();
        ui_helper.Instance.show_back_btn(ui_helper.PLACE.MAP);
        analytics_v3.log("gift", string.Empty, string.Empty);
    }

    /// <summary>
    /// The balance grows by the base amount, while the popup figures are multiplied by VIP_rate.
    /// For example, with usd_bonus 2, a price of 1 per hard unit and VIP_rate 2, hard balance gains
    /// 2 and the popup shows 4.
    /// </summary>
    public void daily_bonus_user(float usd_bonus, string day_str, bool is_hard_currency, int day, float VIP_rate)
    {
        daily_reward_v2.save_reward();
        daily_reward_v2.load();
        float hard = 0;
        int hard_bonus_index = -1;
        double soft = 0;
        int soft_bonus_index = -1;
        if (is_hard_currency)
        {
            money_controller.balance_HARD += usd_bonus / money_controller.PRICE_USD_1_HARD_CURRENCY;
            hard = (usd_bonus / money_controller.PRICE_USD_1_HARD_CURRENCY) * VIP_rate;
            // 0 only when the displayed hard amount is exactly 1, otherwise 1; the unused currency
            // keeps index -1.
            hard_bonus_index = hard.Equals(1) ? 0 : 1;
        }
        else
        {
            money_controller.balance_SOFT += usd_bonus * money_controller.RATE_usd_SOFT_currency_with_coin_gain();
            soft = usd_bonus * money_controller.RATE_usd_SOFT_currency_with_coin_gain() * VIP_rate;
            // Day 2 gets index 1, any other day gets 2.
            soft_bonus_index = day == 2 ? 1 : 2;
        }

        float VIP_percent = is_hard_currency ? VIP_controller.DAILY_BONUS_HARD_GAIN_PERCENT : VIP_controller.DAILY_BONUS_SOFT_GAIN_PERCENT;
        // Suffix appears only for VIP buyers, e.g. " (VIP x" followed by the percent for the
        // currency given.
        string VIP_str = VIP_controller.is_bought ? " (VIP x" + VIP_percent + ")" : string.Empty;
        string title_str = string_localized.today_s_gift() + ": " + day_str + VIP_str;
        // Experience shown is usd_bonus times RATE_USD_EXPERIENCE; save_exp below receives the USD
        // amount.
        receive_GUI_popup.load(title_str, hard, hard_bonus_index, soft, soft_bonus_index, usd_bonus * money_controller.RATE_USD_EXPERIENCE, usd_bonus, null, false);
        money_controller.save_exp(usd_bonus);

        refresh();
    }

    public void init_vip_pack()
    {
        // The button and the shop badge are opposites: the button while VIP is not bought, the
        // badge once it is.
        vip_btn.SetActive(!VIP_controller.is_bought);
        vip_badge_on_shop.SetActive(VIP_controller.is_bought);

        vip_btn.GetComponent<Button>().onClick.RemoveAllListeners();
        vip_btn.GetComponent<Button>().onClick.AddListener(() =>
        {
            vip_GUI.load();
            game_controller.Instance.hide_ads_banner();
            analytics_v3.log("VIP", "shop", "icon");

            if (!VIP_controller.is_fist_time_view) VIP_controller.is_fist_time_view = true;

            // The icon refreshes only the VIP badge, while the button below refreshes all badges.
            badge_sign_manager.refresh_sign(badge_sign.TYPE.VIP);
        });

        vip_btn_show.GetComponent<Button>().onClick.RemoveAllListeners();
        vip_btn_show.GetComponent<Button>().onClick.AddListener(() =>
        {
            vip_GUI.load();
            game_controller.Instance.hide_ads_banner();
            analytics_v3.log("VIP", "shop", "button");

            if (!VIP_controller.is_fist_time_view) VIP_controller.is_fist_time_view = true;

            badge_sign_manager.refresh_sign(badge_sign.TYPE.ALL);
        });
    }

    public void show_vip_btn(bool status)
    {
        // Once VIP is bought the button stays hidden whatever status is passed.
        if (VIP_controller.is_bought)
            vip_btn.SetActive(false);
        else
            vip_btn.SetActive(status);
    }

    public void show_badge_vip_on_shop(bool status)
    {
        // When VIP is not bought, the badge is left unchanged.
        if (VIP_controller.is_bought) vip_badge_on_shop.SetActive(status);
    }

    public void VIP_GUI_purchase_success()
    {
        if (vip_GUI.Instance != null) vip_GUI.Instance.close();
        // Reopens the daily reward when the VIP popup came from the gift flow.
        if (VIP_controller.is_open_from_gift) daily_reward_v2.load();
        // Rebuilds both VIP buttons so they follow the new is_bought value.
        init_vip_pack();
    }

    private void init_starter_pack()
    {
        // Hidden until show_starter_btn is called with true and the pack is not bought.
        starter_btn.SetActive(false);
        starter_btn.GetComponent<Button>().onClick.RemoveAllListeners();
        starter_btn.GetComponent<Button>().onClick.AddListener(() =>
        {
            starter_GUI.load();
            game_controller.Instance.hide_ads_banner();

            if (!starter_controller.is_fist_time_view) starter_controller.is_fist_time_view = true;
            badge_sign_manager.refresh_sign(badge_sign.TYPE.ALL);
        });
    }

    public void show_starter_btn(bool status)
    {
        if (starter_controller.is_bought)
            starter_btn.SetActive(false);
        else
            starter_btn.SetActive(status);
    }

    public void starter_GUI_purchase_success()
    {
        if (starter_GUI.Instance != null) starter_GUI.Instance.close();
        game_controller.Instance.close_all_GUI();
        // Opens the vehicle panel and reloads its item info before the share popup is shown.
        HomeManager.Instance.OpenVehiclePanel();
        HomeManager.Instance.vehiclePanel.GetComponent<garage_selector_GUI>().LoadItemInfor();
        social_share_GUI.load(false, false);
        starter_btn.SetActive(false);
        refresh();
    }

    public void buy_NO2()
    {
        // Logged before the MAX check, so attempts made at the cap are recorded with "MAX".
        analytics_v3.log("garage", "buy_NO2", game_controller.NO2_is_MAX ? "MAX" : string.Empty);
        if (game_controller.NO2_is_MAX) return;

        double NO2_price_SOFT = NO2_get_price_SOFT();
        // A balance exactly equal to the price is enough.
        if (money_controller.balance_SOFT >= NO2_price_SOFT)
        {
            money_controller.balance_SOFT -= NO2_price_SOFT;
            game_controller.NO2_amount++;
            // Animates the soft text down by the price; the balance itself was already reduced
            // above.
            shop_GUI.Instance.set_money_text(0, -NO2_price_SOFT);
            show_NO2(true);
            badge_sign_manager.refresh_sign(badge_sign.TYPE.NO2);
        }
        else
        {
            // Not enough soft currency sends the player to the IAP screen for NO2.
            HomeManager.Instance.OpenIAP("NO2", ui_helper.PLACE.GARAGE);
        }
    }

    private double NO2_get_price_SOFT()
    {
        // Price is the product of three factors; e.g. 0.1 × 1000 × 1.5 gives 150.
        return money_controller.NO2_PRICE * money_controller.RATE_USD_SOFT_CURRENCY * game_controller.NO2_RATE_INCREASE_PRICE;
    }

    public void show_NO2(bool status)
    {
        NO2_container.SetActive(status);
        NO2_amount_txt.text = "x" + game_controller.NO2_amount;
        // At the cap the price reads "MAX" and the gold icon below is hidden.
        NO2_price_txt.text = game_controller.NO2_is_MAX ? "MAX" : helper.format_short_money(NO2_get_price_SOFT(), 1);
        NO2_gold_icon.SetActive(!game_controller.NO2_is_MAX);
    }

    public void refresh()
    {
        level_txt.text = "LEVEL " + money_controller.level_CURRENT.level;
        badge_sign_manager.refresh_sign(badge_sign.TYPE.ALL);
        // Both panels are checked for null because they may not exist in the current scene.
        if (garage_selector_GUI.Instance != null) garage_selector_GUI.Instance.LoadItemInfor();
        if (map_data.Instance != null) map_data.Instance.LoadItemInfor();
    }

    public void share_test()
    {
    }
}
