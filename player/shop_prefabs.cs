using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's prefabs (daily gift, VIP and starter packs, removed-ads notice) and the shop panel
/// with its header money texts, built with just the objects and fields the scripts look up or bind.
/// </summary>
public static partial class scenes
{
    static void register_shop()
    {
        home_prefab("popup/gift_GUI", build_gift);
        home_prefab("popup/vip_GUI", build_vip);
        home_prefab("popup/starter_GUI", build_starter);
        home_prefab("popup/removed_ads_popup", build_removed_ads);
    }

    // ====================================================================== shop panel
    /// <summary>
    /// Puts shop_GUI on the header (money texts and icons) and builds the IAP panel under canvas:
    /// tab 1 exchanges gold for coins, tab 2 sells gold for USD. Returns the panel.
    /// </summary>
    public static GameObject build_shop(Transform header, Transform canvas)
    {
        shop_GUI sg = build.add<shop_GUI>(header.gameObject);
        sg.icon_gold = build.image("gold_icon", header).gameObject;
        sg.gold_txt = build.text("gold_txt", header);
        sg.icon_coin = build.image("coin_icon", header).gameObject;
        sg.coin_txt = build.text("coin_txt", header);
        sg.icon_exp = build.image("exp_icon", header).gameObject;
        sg.exp_txt = build.text("exp_txt", header);

        GameObject panel = build.go("IAP", canvas);
        sg.message_txt = build.text("message_txt", panel.transform, "The store is not available now. Please try again later.");
        sg.message_txt.gameObject.SetActive(false);

        GameObject tab_coins = build.go("tab_coins", panel.transform);
        GameObject tab_gold = build.go("tab_gold", panel.transform);
        sg.list_tabs = new List<tab_item>
        {
            new tab_item { tab = tab_coins, tab_btn = tab_button("tab_coins_btn", panel.transform, "COINS") },
            new tab_item { tab = tab_gold, tab_btn = tab_button("tab_gold_btn", panel.transform, "GOLD") },
        };

        // tab 1: the free coin item (shown only) and three gold-for-coins packs
        sg.tab_1_item_1 = shop_item_view(tab_coins.transform, "coin_free", false, false, true);
        sg.tab_1_item_2 = shop_item_view(tab_coins.transform, "coin_pack_1", true, false, false);
        sg.tab_1_item_3 = shop_item_view(tab_coins.transform, "coin_pack_2", true, false, false);
        sg.tab_1_item_4 = shop_item_view(tab_coins.transform, "coin_pack_3", true, false, false);

        // tab 2: the free gold item (gold and coins, shown only) and the five USD gold packs
        sg.tab_2_item_1 = shop_item_view(tab_gold.transform, "gold_free", false, true, true);
        sg.tab_2_item_2 = shop_item_view(tab_gold.transform, "gold_pack_2usd", true, false, true);
        sg.tab_2_item_3 = shop_item_view(tab_gold.transform, "gold_pack_5usd", true, false, true);
        sg.tab_2_item_4 = shop_item_view(tab_gold.transform, "gold_pack_10usd", true, false, true);
        sg.tab_2_item_5 = shop_item_view(tab_gold.transform, "gold_pack_20usd", true, false, true);
        sg.tab_2_item_6 = shop_item_view(tab_gold.transform, "gold_pack_50usd", true, false, true);
        return panel;
    }

    static Button tab_button(string name, Transform parent, string label)
    {
        Button b = build.button(name, parent);
        build.text("label", b.transform, label);
        return b;
    }

    /// <summary>
    /// A shop item: amount text, and as asked a buy button with its price, a second amount and an
    /// experience text.
    /// </summary>
    static shop_item shop_item_view(Transform parent, string name, bool is_buy, bool is_second_amount, bool is_exp)
    {
        GameObject go = build.go(name, parent);
        shop_item si = new shop_item();
        si.amount_txt = build.text("amount_txt", go.transform);
        if (is_second_amount) si.second_amount_txt = build.text("second_amount_txt", go.transform);
        if (is_exp) si.exp_amount_txt = build.text("exp_txt", go.transform);
        if (is_buy)
        {
            si.buy_btn = build.button("buy_btn", go.transform);
            si.price_tag = build.text("price_txt", si.buy_btn.transform);
        }
        return si;
    }

    // ====================================================================== prefabs
    /// <summary>
    /// Daily gift: "vip_img", "vip_btn" and "tomorrow_txt" are direct children (looked up before
    /// the slots' own "tomorrow_txt"); four slots in the child order gift_item reads.
    /// </summary>
    static GameObject build_gift()
    {
        daily_reward_v2 p = popup<daily_reward_v2>("gift_GUI", out GameObject go);
        p.panel = build.image("panel", go.transform).gameObject;
        build.text("title_txt", go.transform, "DAILY GIFT");
        build.image("vip_img", go.transform);
        Button vip = build.button("vip_btn", go.transform);
        build.text("Text", vip.transform);
        p.vip_soft_txt = build.text("vip_soft_txt", go.transform);
        p.vip_hard_txt = build.text("vip_hard_txt", go.transform);
        build.text("tomorrow_txt", go.transform, "COME BACK TOMORROW FOR MORE");

        p.item_container = build.go("item_container", go.transform);
        // the currency of days 1 to 3 (gold, coins, gold); day 4 switches between them
        bool[] is_gold = { true, false, true, false };
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = build.go("day_" + (i + 1), p.item_container.transform);
            build.text("day_txt", slot.transform);
            GameObject no_receive = build.go("not_received", slot.transform);
            GameObject waiting = build.go("waiting", no_receive.transform);
            build.text("tomorrow_txt", waiting.transform, "TOMORROW");
            GameObject available = build.go("available", no_receive.transform);
            Button get = build.button("get_btn", available.transform);
            build.text("label", get.transform, "GET");
            GameObject received = build.go("received", slot.transform);
            Text unit = build.text("unit_txt", received.transform);
            build.image("coin_icon", unit.transform).gameObject.SetActive(!is_gold[i]);
            build.image("gold_icon", unit.transform).gameObject.SetActive(is_gold[i]);
        }
        return go;
    }

    static GameObject build_vip()
    {
        vip_GUI p = popup<vip_GUI>("vip_GUI", out GameObject go);
        p.panel = build.go("panel", go.transform);
        Transform t = p.panel.transform;
        build.text("title_txt", t, "VIP");
        build.text("perk_gift", t, "DAILY GIFT COINS X" + VIP_controller.DAILY_BONUS_SOFT_GAIN_PERCENT
            + ", GOLD X" + VIP_controller.DAILY_BONUS_HARD_GAIN_PERCENT);
        build.text("perk_fuel", t, "UNLIMITED FUEL");
        build.text("perk_NO2", t, "FREE NO2 REFILL");
        build.text("perk_ads", t, "NO ADS");
        Button buy = build.button("vip_buy_btn", t, p.buy);
        p.price_txt = build.text("price_txt", buy.transform);
        build.button("vip_close_btn", t, p.close);
        return go;
    }

    static GameObject build_starter()
    {
        starter_GUI p = popup<starter_GUI>("starter_GUI", out GameObject go);
        p.panel = build.go("panel", go.transform);
        Transform t = p.panel.transform;
        build.text("title_txt", t, "STARTER PACK");
        p.gold_txt = build.text("starter_gold_txt", t);
        build.text("car_txt", t, "+ CAR " + (starter_controller.CAR_INDEX + 1));
        Button buy = build.button("starter_buy_btn", t, p.buy);
        p.price_txt = build.text("price_txt", buy.transform);
        build.button("starter_close_btn", t, p.close);
        return go;
    }

    static GameObject build_removed_ads()
    {
        popup_core p = popup<popup_core>("removed_ads_popup", out GameObject go);
        p.panel = build.go("panel", go.transform);
        build.text("message_txt", p.panel.transform, "ADS REMOVED. THANK YOU!");
        build.button("removed_ads_close_btn", p.panel.transform, p.close);
        return go;
    }
}
