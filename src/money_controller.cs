/*
 * Holds the game economy: USD-valued constants, exchange rates between USD, hard currency and soft
 * currency, the store catalogue, and balances and lifetime USD spend kept in PlayerPrefs. Lifetime
 * spend selects a row in a 50-level table. That row's gain_percent scales soft-currency amounts,
 * so level_CURRENT feeds RATE_usd_SOFT_currency_with_coin_gain, split_hard_soft and
 * exchange_currency.soft. A store purchase or a hard-to-soft exchange changes balances, shows a
 * result popup and calls save_exp, which adds to spend (possibly raising the level) and refreshes
 * the shop. The small classes below carry a level row, the result of splitting a USD amount, and a
 * hard-to-soft pack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using System;

public class money_controller
{
    // ECONOMIC :)
    public const float BONUS_NEW_USER = 0.9f;
    public const float BONUS_VIDEO = 0.1f;
    /// <summary>
    /// USD worth of the free coin item marked on the shop's coin tab (tab 1, item 1), shown as coins
    /// at the current level's rate; the gold tab's item 1 shows the same 0.1 USD as gold and coins.
    /// </summary>
    public const float mark_soft = BONUS_VIDEO;

    public const float WIN_BONUS_USD = 0.015f;
    public const float FAILED_BONUS_USD = 0.005f;

    public const float AMOUNT_BONUS_FLY = 0.0004f;
    public const float AMOUNT_BONUS_FLY_LONG = 0.002f;

    public const float USD_PER_COIN = 0.00005f;
    public const float LEVEL_COLLECT_USD = 0.04f;
    public const float NO2_PRICE = 0.01f;

    public const float MAP_UNLOCK_NOW_PRICE = 1f;

    public const float UPGRADE_PRICE = 0.1f;
    public static int AMOUNT_COINS_PER_MAP { get {
            // 0.04 / 0.00005 = 800 coins.
            return Mathf.RoundToInt(LEVEL_COLLECT_USD / USD_PER_COIN);
        } }

    #region Shop

    public static float RATE_USD_SOFT_CURRENCY = 100000f;
    public static float RATE_USD_HARD_CURRENCY = 12.5f;

    public static int MAP_UNLOCK_NOW_PRICE_HARD
    {
        get
        {
            // 1 USD × 12.5 = 12.5, floored to 12 hard currency.
            return Mathf.FloorToInt(MAP_UNLOCK_NOW_PRICE * RATE_USD_HARD_CURRENCY);
        }
    }

    public static double RATE_usd_SOFT_currency_with_coin_gain()
    {
        // Multiplies by the level gain alone: level 0 (gain 1) gives 100000 soft per USD, and
        // level 1 (gain 10) gives 1,000,000.
        return RATE_USD_SOFT_CURRENCY * level_CURRENT.gain_percent;
    }

    public static float PRICE_USD_1_HARD_CURRENCY
    {
        get
        {
            return 1 / RATE_USD_HARD_CURRENCY;  // 0.08 = 1 cred
        }
    }

    public static double RATE_HARD_SOFT_CURRENCY
    {
        get
        {
            // 100000 / 12.5 = 8000 soft per hard unit, before any level gain or pack bonus.
            return RATE_USD_SOFT_CURRENCY / RATE_USD_HARD_CURRENCY;
        }
    }

    /// <summary>
    /// The order added here is the order of list_products; the VIP item comes before the starter
    /// item.
    /// </summary>
    private static List<product_v1> init_list_products()
    {
        List<product_v1> temp = new List<product_v1>();
        temp.Add(product_2_usd);
        temp.Add(product_5_usd);
        temp.Add(product_10_usd);
        temp.Add(product_20_usd);
        temp.Add(product_50_usd);
        temp.Add(product_5_usd_vip);
        temp.Add(product_5_usd_starter);
        return temp;
    }

    public static product_v1 product_2_usd = new product_v1("2usd.new", ProductType.Consumable, 2, "...", 0f);
    public static product_v1 product_5_usd = new product_v1("5usd.new", ProductType.Consumable, 5, string.Empty, 0.12f);
    public static product_v1 product_10_usd = new product_v1("10usd.new", ProductType.Consumable, 10, string.Empty, 0.16f);
    public static product_v1 product_20_usd = new product_v1("20usd.new", ProductType.Consumable, 20, string.Empty, 0.20f);
    public static product_v1 product_50_usd = new product_v1("50usd.new", ProductType.Consumable, 50, string.Empty, 0.20f);

    public static product_v1 product_5_usd_starter = new product_v1("5usd_starter", ProductType.Consumable, 5, "...", 0f);
    public static product_v1 product_5_usd_vip = new product_v1("5usd_vip", ProductType.Subscription, 5, "...", 0f);

    // CURRENCY
    public static exchange_currency ex_pack_1 = new exchange_currency(2, 0);
    /// <summary>
    /// Each pack is a hard amount plus a bonus fraction on the soft it yields: pack 2 spends 10
    /// hard for 5% extra soft.
    /// </summary>
    public static exchange_currency ex_pack_2 = new exchange_currency(10, 0.05f);
    public static exchange_currency ex_pack_3 = new exchange_currency(50, 0.1f);

    /// <summary>
    /// Static field initializers run in text order, so this must stay below the product fields;
    /// placed above them, init_list_products would add nulls.
    /// </summary>
    public static List<product_v1> list_products = init_list_products();

    /// <summary>
    /// Day 1 costs one hard unit's USD price (0.08). The price rises by 10% of that per day, up to
    /// 30% from day 4 on.
    /// </summary>
    public static float DAILY_REWARD_PRICE_DAY_1 = PRICE_USD_1_HARD_CURRENCY;
    public static float DAILY_REWARD_PRICE_DAY_2 = PRICE_USD_1_HARD_CURRENCY * 1.1f;
    public static float DAILY_REWARD_PRICE_DAY_3 = PRICE_USD_1_HARD_CURRENCY * 1.2f;
    public static float DAILY_REWARD_PRICE_DAY_4_PLUS = PRICE_USD_1_HARD_CURRENCY * 1.3f;
    #endregion

    #region user

    /// <summary>
    /// Stored as a string formatted with "F0" (no decimals), so balances larger than the int range
    /// can be kept.
    /// </summary>
    public static double balance_SOFT
    {
        get
        {
            // Runs before the new key is read, so a legacy Coins balance is moved over on the
            // first read.
            convert_old_coin();
            return double.Parse(PlayerPrefs.GetString(SOFT_CURRENCY, "0"));
        }
        set
        {
            PlayerPrefs.SetString(SOFT_CURRENCY, value.ToString("F0"));
        }
    }

    private static void convert_old_coin()
    {
        if(PlayerPrefs.HasKey("Coins"))
        {
            int old_coin = PlayerPrefs.GetInt("Coins");
            // Replaces the soft balance rather than adding to it. The setter does not call the
            // getter, so this cannot recurse.
            balance_SOFT = old_coin;    //only work once
            PlayerPrefs.DeleteKey("Coins");
        }
    }

    public static void set_money_unit(double money_unit_add, float usd_spend = 0)
    {
    }

    public static float balance_HARD
    {
        get
        {
            return PlayerPrefs.GetFloat(HARD_CURRENCY, 0);
        }
        set
        {
            PlayerPrefs.SetFloat(HARD_CURRENCY, value);
        }
    }

    public static bool is_remove_ads
    {
        get
        {
            // A missing key reads as 0, so ads are on until this is set.
            return PlayerPrefs.GetInt(REMOVE_ADS) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(REMOVE_ADS, value ? 1 : 0);
        }
    }

    /// <summary>
    /// With percent_hard 1, buys as much whole hard currency as the amount allows and turns the
    /// leftover USD into soft at the level rate. For example, 0.5 USD gives floor(0.5 / 0.08) = 6
    /// hard costing 0.48, leaving 0.02 USD, which is 2000 soft at level 0. In both branches,
    /// usd_for_hard plus usd_for_soft add up to amount_usd.
    /// </summary>
    public static usd_split split_hard_soft(float amount_usd, float percent_hard = 1f)
    {
        // Exact comparison; this branch also ends the recursive call made below.
        if (percent_hard.Equals(1))
        {
            float hard = Mathf.Floor(amount_usd / PRICE_USD_1_HARD_CURRENCY);
            float usd_for_hard = hard * PRICE_USD_1_HARD_CURRENCY;

            float usd_for_soft = amount_usd - usd_for_hard;

            return new usd_split(amount_usd, usd_for_hard, usd_for_soft, hard, usd_for_soft * RATE_usd_SOFT_currency_with_coin_gain());
        }

        float usd_hard_share = amount_usd * percent_hard;
        float usd_remain = amount_usd - usd_hard_share;

        usd_split hard_split = split_hard_soft(usd_hard_share, 1);
        float split_usd_for_hard = hard_split.usd_for_hard;
        float split_usd_for_soft = hard_split.usd_for_soft;

        // For 1 USD at percent 0.5: the 0.5 share splits into 6 hard plus 0.02 left over, so soft
        // is bought with 0.5 + 0.02 = 0.52 USD.
        float final_usd_for_soft = usd_remain + split_usd_for_soft;

        return new usd_split(amount_usd, split_usd_for_hard, final_usd_for_soft, hard_split.hard, final_usd_for_soft * money_controller.RATE_usd_SOFT_currency_with_coin_gain());
    }

    public static void purchase_success(product_v1 product_data)
    {
        // first, process remove ad
        if (!is_remove_ads)
        {
            // Any purchase turns ads off the first time; later purchases skip this block.
            is_remove_ads = true;
            analytics_v3.log("remove_ads_by_purchase", string.Empty, string.Empty);

            game_controller.Instance.show_removed_ads_popup();
            game_controller.Instance.hide_ads_banner();
        }
        // SECOND hard currency
        money_controller.balance_HARD += product_data.amount_HARD;

        // result message
        int icon = -1;
        // Icons 1 to 5 follow the five consumable packs. The starter, VIP and any other id keep
        // -1.
        if (product_data.id_store.Equals(product_2_usd.id_store))
        {
            icon = 1;
        }
        else if (product_data.id_store.Equals(product_5_usd.id_store))
        {
            icon = 2;
        }
        else if (product_data.id_store.Equals(product_10_usd.id_store))
        {
            icon = 3;
        }
        else if (product_data.id_store.Equals(product_20_usd.id_store))
        {
            icon = 4;
        }
        else if (product_data.id_store.Equals(product_50_usd.id_store))
        {
            icon = 5;
        }

        // The experience shown is amount_usd × 24000, which equals what save_exp below adds to
        // EXP.
        receive_GUI_popup.load(helper.Capitalize(string_localized.thank_you()), product_data.amount_HARD, icon, 0, -1, product_data.amount_usd * RATE_USD_EXPERIENCE, product_data.amount_usd, null, false);

        // save and process level up
        save_exp(product_data.amount_usd);

        // refresh home icon
        if (home_GUI.Instance != null)
        {
            home_GUI.Instance.refresh();
        }
    }

    // LEVEL UP
    public const float RATE_USD_EXPERIENCE = 24000f;

    /// <summary>
    /// Computed from stored spend each time rather than stored itself: 1.5 USD spent gives 36000
    /// EXP.
    /// </summary>
    public static float EXP { get { return usd_spend * RATE_USD_EXPERIENCE; } }
    public static float PRICE_USD_1_EXP { get { return 1 / RATE_USD_EXPERIENCE; } }

    /// <summary>
    /// Both purchases and exchanges come through here. Because levels are looked up from usd_spend
    /// on every read, adding spend is what raises level_CURRENT. shop_GUI.Instance must exist when
    /// this is called.
    /// </summary>
    public static void save_exp(float new_usd_spend)
    {
        usd_spend += new_usd_spend;
        shop_GUI.Instance.init_or_update_shop(true, string.Empty);
    }

    const int AMOUNT_LEVEL = 50;

    public static List<level_usd> list_levels_data = init_list_levels_data();
    /// <summary>
    /// PlayerPrefs keys: changing one leaves data saved under the old key unread.
    /// </summary>
    private const string SOFT_CURRENCY = "SOFT_CURRENCY_1144";
    private const string HARD_CURRENCY = "HARD_CURRENCY_1155";
    private static string TAG_USD_SPEND = "TAG_USD_SPEND_11234";
    private const string REMOVE_ADS = "REMOVE_ADS_FIELD";

    private static float usd_spend
    {
        get
        {
            return PlayerPrefs.GetFloat(TAG_USD_SPEND, 0);
        }
        set
        {
            PlayerPrefs.SetFloat(TAG_USD_SPEND, value);
        }
    }

    public static List<level_usd> init_list_levels_data()
    {
        helper.LOG_EDITOR("INIT LIST LEVEL DATA");
        List<level_usd> temp = new List<level_usd>();

        float rate_money = 0;

        float temp_total = 0;

        for (int i = 0; i < AMOUNT_LEVEL; i++)
        {
            level_usd item = new level_usd();
            item.level = i;

            // USD REQUEST
            if (i == 0)
            {
                rate_money = 0f;
            }
            else if (i == 1)
            {
                rate_money = 0.5f;
            }
            else
            {
                // Level 2 needs 0.6 USD and level 3 needs 0.7, so the running totals go 0, 0.5,
                // 1.1, 1.8, and so on.
                rate_money = 0.5f + (i - 1) * 0.1f;
            }
            item.usd_request = rate_money;

            temp_total += rate_money;
            item.usd_request_total = temp_total;

            // GAIN
            item.gain_percent = Math.Pow(10, i);

            // Gain is 10^i, doubled on every third level: level 3 gets 2000 and level 6 gets
            // 2,000,000.
            bool is_jump_it = i > 0 && (i % 3 == 0);

            if (is_jump_it)
            {
                item.gain_percent *= 2;
            }

            temp.Add(item);
        }

        return temp;
    }

    /// <summary>
    /// Returns the highest level whose running total the spend has reached. With 1.2 USD spent,
    /// index 3 (total 1.8) is the first total above the spend, so level 2 (total 1.1) is current.
    /// This relies on spend not being negative: level 0's total is 0, so the second branch can only
    /// match from i = 1.
    /// </summary>
    public static level_usd level_CURRENT
    {
        get
        {
            float usd_spend_current = usd_spend;

            List<level_usd> list_level_usd = list_levels_data;

            for (int i = 0; i < list_level_usd.Count; i++)
            {
                // Spending that reaches the last level's total caps at the top level.
                if (usd_spend_current >= list_level_usd[list_level_usd.Count - 1].usd_request_total)
                {
                    return list_level_usd[list_level_usd.Count - 1];
                }
                else if (usd_spend_current < list_level_usd[i].usd_request_total)
                {
                    return list_level_usd[i - 1];
                }
            }

            // Not reached: a spend below the top level's total returns inside the loop.
            return list_level_usd[0];
        }
    }

    /// <summary>
    /// Same scan, but returns the first level whose total is above the spend (level 3 for 1.2 USD).
    /// Once spend reaches the top total, both properties return the last level.
    /// </summary>
    public static level_usd level_next
    {
        get
        {
            float usd_spend_current = usd_spend;

            List<level_usd> list_level_usd = list_levels_data;

            for (int i = 0; i < list_level_usd.Count; i++)
            {
                if (usd_spend_current >= list_level_usd[list_level_usd.Count - 1].usd_request_total)
                {
                    return list_level_usd[list_level_usd.Count - 1];
                }
                else if (usd_spend_current < list_level_usd[i].usd_request_total)
                {
                    return list_level_usd[i];
                }
            }

            return list_level_usd[0];
        }
    }

    private static float current_level_reach_usd
    {
        get
        {
            // USD spent past the current level's total: 1.2 - 1.1 = 0.1.
            return usd_spend - level_CURRENT.usd_request_total;
        }
    }

    public static float current_level_remain_usd
    {
        get
        {
            // The next level's own step minus that progress: 0.7 - 0.1 = 0.6 USD still needed.
            return level_next.usd_request - current_level_reach_usd;
        }
    }

    public static float current_level_percent
    {
        get
        {
            // 0.1 / 0.7 ≈ 0.14. At the top level, next and current are the same row, so this
            // divides progress past the last total by that row's own step.
            return current_level_reach_usd / level_next.usd_request;
        }
    }

    // VIEW LEVEL UP
    public static double last_view_gain_percent
    {
        get
        {
            // The default is 10^0 = 1, level 0's gain, so a fresh install counts as having viewed
            // level 0.
            double init_value = Math.Pow(10, 0);
            return double.Parse(PlayerPrefs.GetString("last_view_gain_percent_179", init_value.ToString()));
        }
        set
        {
            PlayerPrefs.SetString("last_view_gain_percent_179", value.ToString("F0"));
        }
    }

    public static bool is_view_level_up
    {
        get
        {
            // True when the gain saved last time matches the current level's gain.
            return last_view_gain_percent.Equals(level_CURRENT.gain_percent);
        }
    }

    // Collect reward leve up
    # region collect reward

    public static int last_level_bonus
    {
        get
        {
            // A missing key reads as 0, so rewards are counted from level 1.
            return PlayerPrefs.GetInt("last_level_bonus_815");
        }
        set
        {
            PlayerPrefs.SetInt("last_level_bonus_815", value);
        }
    }

    public static int amount_bonus_level_up
    {
        get
        {
            int gain = 0;

            // Each level above the last rewarded one, up to the current level, adds i / 10 + 1:
            // levels 1 to 9 give 1 each, and 10 to 19 give 2 each. Going from 7 to 11 gives 1 + 1
            // + 2 + 2 = 6, and the result is 0 when the current level is not above the last one.
            for (int i = last_level_bonus + 1; i <= level_CURRENT.level; i++)
            {
                gain += (i / 10 + 1);
            }
            return gain;
        }
    }

    #endregion

    #endregion
}

// class help
public class level_usd
{
    public int level;
    /// <summary>
    /// Multiplier applied to soft-currency amounts; usd_request is this level's own step, and
    /// usd_request_total is the running total through this level.
    /// </summary>
    public double gain_percent;
    public float usd_request;
    public float usd_request_total;

    public override string ToString()
    {
        return string.Format("level {0}, gain_percent {1}, usd_request {2}, usd_request_total {3}", level, gain_percent, usd_request, usd_request_total);
    }
}

/// <summary>
/// Result of split_hard_soft. usd is the input amount, usd_for_hard and usd_for_soft split it, hard
/// is whole hard units, and soft is the soft currency bought with usd_for_soft.
/// </summary>
public class usd_split
{
    public float usd;
    public float usd_for_hard;
    public float usd_for_soft;
    public float hard;
    public double soft;

    public usd_split(float usd, float usd_for_hard, float usd_for_soft, float hard, double soft)
    {
        this.usd = usd;
        this.usd_for_hard = usd_for_hard;
        this.usd_for_soft = usd_for_soft;
        this.hard = hard;
        this.soft = soft;
    }

    public override string ToString()
    {
        return string.Format(string.Format("${0}, {1} hard, {2} soft, ${3} hard, ${4} soft", usd, hard, soft, usd_for_hard, usd_for_soft));
    }
}

/// <summary>
/// A hard-to-soft pack. soft and usd are computed on each read, so soft follows the current level.
/// </summary>
public class exchange_currency
{
    public float hard;
    public float bonus_percent;

    public exchange_currency(float hard, float bonus_percent)
    {
        this.hard = hard;
        this.bonus_percent = bonus_percent;
    }

    public double soft
    {
        get
        {
            // Pack 1 at level 0: 2 × 8000 × (1 + 1) × 1 = 32000 soft. The factor here is 1 + gain,
            // not gain alone as in RATE_usd_SOFT_currency_with_coin_gain.
            return hard * money_controller.RATE_HARD_SOFT_CURRENCY * (1 + money_controller.level_CURRENT.gain_percent) * (1 + bonus_percent);
        }
    }

    public float usd
    {
        get
        {
            // Pack 2: 10 × 0.08 = 0.8 USD.
            return hard * money_controller.PRICE_USD_1_HARD_CURRENCY;
        }
    }

    /// <summary>
    /// Return success or not
    /// </summary>
    /// <returns></returns>
    public bool exchange(int index_shop_item)
    {
        // Returns false with no changes when the balance is too low; an exact balance is enough.
        if (money_controller.balance_HARD < hard)
        {
            return false;
        }
        else
        {
            // hard
            money_controller.balance_HARD -= hard;
            // soft
            money_controller.balance_SOFT += (soft);
            // message
            float gain_exp = hard * money_controller.PRICE_USD_1_EXP * money_controller.RATE_USD_EXPERIENCE;

            receive_GUI_popup.load(helper.Capitalize(string_localized.successful()), 0, -1, soft, index_shop_item, gain_exp, usd, null, true);

            shop_GUI.Instance.set_money_text(-hard, 0, 0);

            // save for spend and process level
            money_controller.save_exp(money_controller.PRICE_USD_1_EXP * hard);

            if (home_GUI.Instance != null)
            {
                home_GUI.Instance.refresh();
            }

            return true;
        }
    }
}
