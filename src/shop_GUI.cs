/*
 * Shows the soft, hard and experience balances and the shop tabs. A scene instance runs in shop
 * mode: it reads balances from money_controller and wires the tab buttons. init_playing instead
 * adds a playing-mode copy to the share_GUI object whose counters start at zero, and router_GUI
 * rebinds the current instance to other text fields. set_money_text animates balance changes in
 * ten steps. init_or_update_shop fills the real-money tab from IAP products and the exchange tab
 * from exchange packs; in playing mode it does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class shop_GUI : MonoBehaviour
{
    /// <summary>
    /// Playing mode shows amounts gained in the run with 2 decimals; shop mode shows balances with
    /// 1.
    /// </summary>
    public bool is_playing;

    public GameObject icon_gold;
    public GameObject icon_coin;
    public GameObject icon_exp;

    public Text gold_txt;
    public Text coin_txt;
    public Text exp_txt;
    public Text message_txt;
    /// <summary>
    /// Displayed values, kept apart from money_controller so they can be animated toward a new
    /// total.
    /// </summary>
    private double coins, golds, exp;

    [Header("TAB")]
    public List<tab_item> list_tabs;

    [Header("data tab 1")]
    public shop_item tab_1_item_1;
    public shop_item tab_1_item_2;
    public shop_item tab_1_item_3;
    public shop_item tab_1_item_4;

    [Header("data tab 2")]
    public shop_item tab_2_item_1;
    public shop_item tab_2_item_2;
    public shop_item tab_2_item_3;
    public shop_item tab_2_item_4;
    public shop_item tab_2_item_5;
    public shop_item tab_2_item_6;

    public Text test_txt;

    public static shop_GUI Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        effect_earning_controller.init_or_refresh();
    }

    void Start()
    {
        // Tabs are wired only in shop mode; playing mode binds no tab list.
        init_value(is_playing);
        if (!is_playing) init_tab();
    }

    void Update()
    {

    }

    public static void init_playing(GameObject icon_coin, Text coin_txt,
        GameObject icon_exp, Text exp_txt)
    {
        // AddComponent runs Awake on an active object, so this copy becomes Instance.
        shop_GUI sg = share_GUI.Instance.gameObject.AddComponent<shop_GUI>();
        sg.coins = 0;
        sg.exp = 0;
        sg.golds = 0;

        sg.is_playing = true;

        sg.coin_txt = coin_txt;
        sg.icon_coin = icon_coin;
        sg.icon_exp = icon_exp;
        sg.exp_txt = exp_txt;

        sg.refresh_money();
    }

    public static void router_GUI(GameObject icon_coin, Text coin_txt,
        GameObject icon_exp, Text exp_txt)
    {
        shop_GUI sg = shop_GUI.Instance;

        // Only the bound fields change; the counter values stay as they were.
        sg.coin_txt = coin_txt;
        sg.icon_coin = icon_coin;
        sg.icon_exp = icon_exp;
        sg.exp_txt = exp_txt;

        sg.refresh_money();
    }

    private void init_value(bool is_playing)
    {
        // Hard currency is read in both modes, but soft and experience start at zero while
        // playing.
        golds = money_controller.balance_HARD;
        if (!is_playing)
        {
            coins = money_controller.balance_SOFT;
            exp = money_controller.EXP;
        }
        else
        {
            coins = 0;
            exp = 0;
        }

        refresh_money();
    }

    private void refresh_money()
    {
        // Each field is checked for null because playing mode binds no gold text.
        if (coin_txt != null)
        {
            int round = is_playing ? 2 : 1;
            coin_txt.text = helper.format_short_money(coins, round);
        }
        if (gold_txt != null)
        {
            // Hard currency is shown as a whole number.
            gold_txt.text = golds.ToString("F0");
        }
        if (exp_txt != null)
        {
            int round = is_playing ? 2 : 1;
            exp_txt.text = helper.format_short_money(exp, round);
        }
    }

    /// <summary>
    /// Ten steps of 0.05 s make one animation last about half a second.
    /// </summary>
    float time_beat = 0.05f;

    IEnumerator set_money_with_effect(double golds_add, double coins_add, double exp_add = 0)
    {
        // The delta is added in tenths, e.g. -150 coins becomes -15 per step; calls that overlap
        // run side by side and each adds its own delta.
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(time_beat);
            golds += golds_add / 10;
            coins += coins_add / 10;
            exp += exp_add / 10;
            refresh_money();
        }
    }

    public void set_money_text(double golds_add = 0, double coins_add = 0, double exp_add = 0)
    {
        // Changes only the displayed values; the caller must update money_controller itself.
        StartCoroutine(set_money_with_effect(golds_add, coins_add, exp_add));
    }

    /// <summary>
    /// Tab 1 is the real-money tab. If IAP is not ready, opening it hides every tab and shows the
    /// message, which any tab opened later hides. Starter, VIP and badge show only on tab 0.
    /// </summary>
    public void show_tab(int index)
    {
        // The message is hidden first and shown again only for tab 1 while IAP is not ready.
        message_txt.gameObject.SetActive(false);
        for (int i = 0; i < list_tabs.Count; i++)
        {
            list_tabs[i].tab.SetActive(i == index);
            if (i == index)
            {
                // AddComponent adds a new effect on every call; nothing here removes earlier ones.
                list_tabs[i].tab.AddComponent<effect_popup_show>();
            }

            // The selected tab's button is hidden; every other button gets a zoom that starts
            // after 0.5 s.
            list_tabs[i].tab_btn.gameObject.SetActive(!(i == index));
            if (i != index)
            {
                show_zoom_after_seconds zoom = list_tabs[i].tab_btn.gameObject.AddComponent<show_zoom_after_seconds>();
                zoom.seconds_wait = 0.5f;
            }
            if (!IAP_v1.is_ready && index == 1) show_unavailable_message();
        }

        // Starter, VIP and badge are shown only while tab 0 is open.
        home_GUI.Instance.show_starter_btn(index == 0);
        home_GUI.Instance.show_vip_btn(index == 0);
        home_GUI.Instance.show_badge_vip_on_shop(index == 0);
    }

    private void init_tab()
    {
        for (int i = 0; i < list_tabs.Count; i++)
        {
            Button temp_btn = list_tabs[i].tab_btn;
            temp_btn.onClick.RemoveAllListeners();
            // A copy per pass is needed; capturing i would give every listener the final loop
            // value.
            int temp_index = i;
            temp_btn.onClick.AddListener(() =>
            {
                show_tab(temp_index);
            });
        }
        show_tab(0);
    }

    #region purchase_with_usd
    public void init_or_update_shop(bool status, string message = "")
    {
        // Playing mode has no shop items to fill.
        if (is_playing) return;

        message_txt.gameObject.SetActive(false);

        // Item 1 shows a 0.1 USD split into hard and soft parts; no buy handler is set for it
        // here.
        usd_split us = money_controller.split_hard_soft(0.1f, 1f);
        tab_2_item_1.amount_txt.text = helper.format_short_money(us.hard, 1);
        tab_2_item_1.second_amount_txt.text = helper.format_short_money(us.soft, 1);
        tab_2_item_1.exp_amount_txt.text = "+" + helper.format_short_money(0.1f * money_controller.RATE_USD_EXPERIENCE, 1);

        #region purchase_with_usd:  tab 2 

        #region purchase_with_usd: product_2_usd

        // Each IAP item shows its hard amount, experience of amount_usd × RATE_USD_EXPERIENCE and
        // the store's localized price; a click calls BuyProductID.
        set_shop_item(tab_2_item_2,
         money_controller.product_2_usd.amount_HARD, money_controller.product_2_usd.amount_usd * money_controller.RATE_USD_EXPERIENCE,
         money_controller.product_2_usd.localizedPriceString,
         () =>
         {
             IAP_v1.Instance.BuyProductID(money_controller.product_2_usd);
         });
        #endregion

        #region purchase_with_usd: product_5_usd

        set_shop_item(tab_2_item_3,
             money_controller.product_5_usd.amount_HARD, money_controller.product_5_usd.amount_usd * money_controller.RATE_USD_EXPERIENCE,
             money_controller.product_5_usd.localizedPriceString,
             () =>
             {
                 IAP_v1.Instance.BuyProductID(money_controller.product_5_usd);
             });
        #endregion

        #region purchase_with_usd: product_10_usd

        set_shop_item(tab_2_item_4,
             money_controller.product_10_usd.amount_HARD, money_controller.product_10_usd.amount_usd * money_controller.RATE_USD_EXPERIENCE,
             money_controller.product_10_usd.localizedPriceString,
             () =>
             {
                 IAP_v1.Instance.BuyProductID(money_controller.product_10_usd);
             });
        #endregion

        #region purchase_with_usd: product_20_usd

        set_shop_item(tab_2_item_5,
             money_controller.product_20_usd.amount_HARD, money_controller.product_20_usd.amount_usd * money_controller.RATE_USD_EXPERIENCE,
             money_controller.product_20_usd.localizedPriceString,
             () =>
             {
                 IAP_v1.Instance.BuyProductID(money_controller.product_20_usd);
             });
        #endregion

        #region purchase_with_usd: product_50_usd

        set_shop_item(tab_2_item_6,
             money_controller.product_50_usd.amount_HARD, money_controller.product_50_usd.amount_usd * money_controller.RATE_USD_EXPERIENCE,
             money_controller.product_50_usd.localizedPriceString,
             () =>
             {
                 IAP_v1.Instance.BuyProductID(money_controller.product_50_usd);
             });
        #endregion

        #endregion

        #region purchase_with_credit
        // Shows mark_soft converted with the coin-gain rate; no handler is set for this item here.
        tab_1_item_1.amount_txt.text = helper.format_short_money(money_controller.mark_soft * money_controller.RATE_usd_SOFT_currency_with_coin_gain(), 1);
        tab_1_item_1.exp_amount_txt.text = "+" + helper.format_short_money(money_controller.mark_soft * money_controller.RATE_USD_EXPERIENCE, 1);

        // Exchange items show soft gained as the amount and the hard cost as the price tag, with
        // no experience.
        set_shop_item(tab_1_item_2,
       money_controller.ex_pack_1.soft, 0,
       money_controller.ex_pack_1.hard.ToString(),
       () =>
       {
           bool result = money_controller.ex_pack_1.exchange(1);
           if (!result)
           {
               // A failed exchange switches to tab 1, the real-money tab.
               show_tab(1);
           }
           // Logs "ex_1" with the exchange result as text.
           analytics_v3.log("shop", "ex_" + 1, result.ToString());
       });

        set_shop_item(tab_1_item_3,
            money_controller.ex_pack_2.soft, 0,
            money_controller.ex_pack_2.hard.ToString(),
            () =>
            {
                bool result = money_controller.ex_pack_2.exchange(2);
                if (!result)
                {
                    show_tab(1);
                }
                analytics_v3.log("shop", "ex_" + 2, result.ToString());
            });

        set_shop_item(tab_1_item_4,
            money_controller.ex_pack_3.soft, 0,
            money_controller.ex_pack_3.hard.ToString(),
            () =>
            {
                bool result = money_controller.ex_pack_3.exchange(3);
                if (!result)
                {
                    show_tab(1);
                }
                analytics_v3.log("shop", "ex_" + 3, result.ToString());
            });
        #endregion
    }

    /// <summary>
    /// Hides all tabs either way; the message shows only while IAP is not ready.
    /// </summary>
    void show_unavailable_message()
    {
        message_txt.gameObject.SetActive(!IAP_v1.is_ready);
        for (int i = 0; i < list_tabs.Count; i++)
        {
            list_tabs[i].tab.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces earlier listeners, so calling this again does not stack purchase handlers.
    /// </summary>
    private void set_shop_item(shop_item si, double amount, float amount_exp, string price_tag, cong_event buy_btn_event)
    {
        si.amount_txt.text = helper.format_short_money(amount, 1);
        // The experience text is optional and skipped when unassigned.
        if (si.exp_amount_txt != null) si.exp_amount_txt.text = "+" + helper.format_short_money(amount_exp, 1);
        si.price_tag.text = price_tag;

        si.buy_btn.onClick.RemoveAllListeners();
        si.buy_btn.GetComponent<Button>().onClick.AddListener(() =>
        {
            buy_btn_event();
        });
    }
    #endregion
}

/// <summary>
/// Pairs a tab's content with the button that opens it; serializable so the list can be set in the
/// inspector.
/// </summary>
[System.Serializable]
public class tab_item
{
    public GameObject tab;
    public Button tab_btn;
}

/// <summary>
/// UI references for one shop entry; second_amount_txt is filled only for tab 2 item 1, and
/// exp_amount_txt may be left empty.
/// </summary>
[System.Serializable]
public class shop_item
{
    public Text amount_txt;
    public Button buy_btn;
    public Text price_tag;
    public Text second_amount_txt;
    public Text exp_amount_txt;
}
