/*
 * Shop, daily gift, restore, VIP and starter purchases driven from the home screen through
 * test_host. start_home sets TIME_SERVER_URL either to an in-process time_server or, given null,
 * to a loopback port that was free a moment before, then starts the home with the caller's pairs
 * or, given none, the intro-done pairs. StandInStore declines purchases unless paid sets
 * answer_paid around a block of taps. The daily gift's day rules are checked by feeding times to
 * daily_reward_v2.set_server_time and calling save_reward in turn.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Shop (job 9), daily gift (job 10), restore (job 11), VIP NO2 refill (job 12), the gift's day
/// rules and the paid store paths.
/// </summary>
public class shop_tests
{
    /// <summary>
    /// The same two pairs as the home tests' TUTORIAL_DONE and GIFT_DONE.
    /// </summary>
    static readonly (string, object)[] PAST_INTRO = { ("tutorial show", 1), ("is_first_bonus aa", 1) };

    static int free_port()
    {
        // Port 0 lets the system choose a free loopback port; the listener is stopped so the time
        // server can bind it, or so nothing answers on it.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// Home with the intro done, the game asking the given time server (null: nobody answers).
    /// </summary>
    static void start_home(time_server server, params (string, object)[] prefs)
    {
        // The variable is set before test_host.start; with null the URL names the free port, so
        // the time request goes unanswered.
        Environment.SetEnvironmentVariable("TIME_SERVER_URL", server != null ? server.url : "http://127.0.0.1:" + free_port() + "/");
        // Any pairs passed replace PAST_INTRO instead of adding to it, which is why job 12 repeats
        // both intro pairs.
        test_host.start(prefs.Length > 0 ? prefs : PAST_INTRO);
    }

    static void paid(Action work)
    {
        // finally puts answer_paid back to false even when a tap or assertion throws, so later
        // tests meet a declining store.
        StandInStore.answer_paid = true;
        try { work(); }
        finally { StandInStore.answer_paid = false; }
    }

    [Fact]
    public void job9_shop_exchange_and_unpaid_packs()
    {
        start_home(null);
        // With no gold, a coin pack opens the gold tab and the coin tab is hidden.
        test_host.run("tap tab_shop", "tap coin_pack_1/buy_btn");
        // short of gold: the gold tab opens, nothing changes
        Assert.True(test_host.shown("tab_gold/gold_pack_2usd/buy_btn"));
        Assert.False(test_host.shown("tab_coins"));
        Assert.Equal(0, money_controller.balance_SOFT);

        // 20 gold covers ex_pack_2, which takes 10 gold and credits its soft amount.
        money_controller.balance_HARD = 20;
        double soft = money_controller.ex_pack_2.soft;
        test_host.run("tap tab_coins_btn");
        // 15 coins fly in two waves: 11 at once, the last 4 wait 0.1 s more
        EngineHost.PointerClick(test_host.find("coin_pack_2/buy_btn"));
        EngineHost.Run(0.05f);
        // Fifty milliseconds in, 4 earning effects still have their image disabled.
        Assert.Equal(4, helper.GUI.GetComponentsInChildren<effect_earning>().Count(c => !c.GetComponent<UnityEngine.UI.Image>().enabled));
        Assert.Equal(10, money_controller.balance_HARD);
        Assert.Equal(soft, money_controller.balance_SOFT, 0);
        test_host.run("tap collect_btn", "wait 3");
        // The header shows the new coins formatted with one decimal.
        Assert.Equal(helper.format_short_money(soft, 1), test_host.text("header/coin_txt"));

        // gold, VIP and starter packs: the store declines, nothing is credited
        test_host.run("tap tab_gold_btn", "tap gold_pack_5usd/buy_btn", "tap tab_coins_btn",
            "tap vip_btn", "tap vip_buy_btn", "tap vip_close_btn",
            "tap starter_btn", "tap starter_buy_btn", "tap starter_close_btn");
        // Every unpaid pack leaves gold at 10, nothing bought, ads on and the starter car locked.
        Assert.Equal(10, money_controller.balance_HARD);
        Assert.False(VIP_controller.is_bought);
        Assert.False(starter_controller.is_bought);
        Assert.False(money_controller.is_remove_ads);
        Assert.Equal(0, PlayerPrefs.GetInt("Car" + starter_controller.CAR_INDEX));
    }

    [Fact]
    public void job10_daily_gift_once_a_day()
    {
        time_server server = new time_server();
        // The server answers today's UTC time (offset 0) on a port that was just free.
        server.start(free_port(), 0);
        try
        {
            start_home(server);
            Assert.True(test_host.shown("header/gift_btn"));
            test_host.run("tap gift_btn", "tap day_1/not_received/available/get_btn");
            Assert.Equal(1, money_controller.balance_HARD);
            Assert.True(test_host.shown("day_1/received"));
            Assert.False(test_host.shown("get_btn"));

            // the same day again: no gift button, a reopened gift pays nothing
            daily_reward_v2.set_server_time(default(DateTime));
            player_host.start();
            Assert.False(test_host.shown("header/gift_btn"));
            daily_reward_v2.load();
            test_host.run("wait 0.1");
            Assert.False(test_host.shown("get_btn"));
            Assert.Equal(1, money_controller.balance_HARD);

            // next day: day 2 pays coins
            server.days = 1;
            player_host.start();
            test_host.run("tap gift_btn", "tap day_2/not_received/available/get_btn");
            Assert.True(test_host.shown("day_2/received"));
            Assert.Equal(money_controller.DAILY_REWARD_PRICE_DAY_2 * money_controller.RATE_usd_SOFT_currency_with_coin_gain(),
                money_controller.balance_SOFT, 0);
        }
        finally
        {
            // Stopping in finally frees the port even when an assertion fails.
            server.stop();
        }
    }

    [Fact]
    public void server_down_no_gift_button_no_failure()
    {
        start_home(null);
        // With nobody answering, a log line starting with "time server" appears, the gift button
        // stays hidden and the home map still shows.
        Assert.Contains(test_host.log, l => l.StartsWith("time server"));
        Assert.False(test_host.shown("header/gift_btn"));
        Assert.True(test_host.shown("home/map"));
    }

    [Fact]
    public void job11_restore_finds_nothing()
    {
        start_home(null);
        double soft = money_controller.balance_SOFT;
        // Restore finds no purchases, logs both lines and credits nothing: no popup, no VIP, ads
        // kept, gold 0, coins unchanged.
        Assert.True(IAP_v1.is_ready);
        IAP_v1.Instance.RestorePurchases();
        Assert.Contains("[iap] restore: no purchases found", test_host.log);
        Assert.Contains("IAP: restore done", test_host.log);
        Assert.False(test_host.shown("receive_GUI"));
        Assert.False(VIP_controller.is_bought);
        Assert.False(money_controller.is_remove_ads);
        Assert.Equal(0, money_controller.balance_HARD);
        Assert.Equal(soft, money_controller.balance_SOFT, 0);
    }

    [Fact]
    public void job12_paid_vip_refills_NO2()
    {
        start_home(null, ("tutorial show", 1), ("is_first_bonus aa", 1), ("NO2_amount", 1));
        // The paid VIP closes its panel, fills boosts to NO2_MAX, credits the VIP gold and removes
        // ads.
        paid(() => test_host.run("tap vip_btn", "tap vip_buy_btn"));
        Assert.True(VIP_controller.is_bought);
        Assert.False(test_host.shown("vip_GUI"));
        Assert.Equal(game_controller.NO2_MAX, game_controller.NO2_amount);
        Assert.Equal(money_controller.product_5_usd_vip.amount_HARD, money_controller.balance_HARD);
        Assert.True(money_controller.is_remove_ads);
        // the buyer sees the gold in the popup, then in the header once collected
        Assert.Equal("+" + money_controller.product_5_usd_vip.amount_HARD, test_host.text("receive_GUI/gold/gold_txt"));
        // The gold shows in the header after the ads popup is closed, collect is tapped and 2 s
        // pass.
        test_host.run("tap removed_ads_close_btn", "tap collect_btn", "wait 2");
        Assert.Equal(helper.format_short_money(money_controller.balance_HARD), test_host.text("header/gold_txt"));

        // boosts used up: the next home start refills them
        game_controller.NO2_amount = 0;
        player_host.start();
        Assert.Equal(game_controller.NO2_MAX, game_controller.NO2_amount);
    }

    [Fact]
    public void paid_gold_and_starter_packs_credit()
    {
        start_home(null);
        // The paid 5 USD gold pack credits 70 gold, removes ads and shows the ads popup.
        paid(() => test_host.run("tap tab_shop", "tap tab_gold_btn", "tap gold_pack_5usd/buy_btn"));
        Assert.Equal(70, money_controller.balance_HARD);
        Assert.True(money_controller.is_remove_ads);
        Assert.True(test_host.shown("removed_ads_popup"));
        Assert.Equal("+70", test_host.text("receive_GUI/gold/gold_txt"));

        // The paid starter pack unlocks its car, adds its gold to the 70 and opens the vehicle
        // panel.
        paid(() => test_host.run("tap removed_ads_close_btn", "tap collect_btn", "tap tab_coins_btn", "tap starter_btn", "tap starter_buy_btn"));
        Assert.True(starter_controller.is_bought);
        Assert.Equal(1, PlayerPrefs.GetInt("Car" + starter_controller.CAR_INDEX));
        Assert.Equal(70 + money_controller.product_5_usd_starter.amount_HARD, money_controller.balance_HARD);
        Assert.True(test_host.shown("home/vehicle"));
        Assert.False(test_host.shown("starter_GUI"));
    }

    [Fact]
    public void daily_reward_day_rules()
    {
        start_home(null);
        // The time is an hour before midnight at a month's end, so AddDays(1) crosses both a day
        // and a month boundary.
        DateTime day = new DateTime(2030, 1, 31, 23, 0, 0, DateTimeKind.Utc);
        daily_reward_v2.set_server_time(day);
        Assert.True(daily_reward_v2.is_available());

        // After a claim the gift is unavailable for the rest of that day, and it is not yet day 2.
        daily_reward_v2.save_reward();
        Assert.False(daily_reward_v2.is_available());
        Assert.False(daily_reward_v2.is_day_2());

        daily_reward_v2.set_server_time(day.AddDays(1));
        Assert.True(daily_reward_v2.is_day_2());
        // A claim on day 2 keeps is_day_2 true for the rest of that day.
        daily_reward_v2.save_reward();
        Assert.True(daily_reward_v2.is_day_2());

        // a skipped day still counts on: the third claim is day 3, then day 4 and after
        daily_reward_v2.set_server_time(day.AddDays(5));
        Assert.True(daily_reward_v2.is_day_3());
        daily_reward_v2.save_reward();
        for (int i = 6; i < 9; i++)
        {
            daily_reward_v2.set_server_time(day.AddDays(i));
            Assert.True(daily_reward_v2.is_day_4_plus());
            daily_reward_v2.save_reward();
        }
        // After six claims DAILY_REWARD_DATA splits on '|' into 4 parts, while total_days counts
        // all 6.
        Assert.Equal(4, PlayerPrefs.GetString("DAILY_REWARD_DATA").Split('|').Length);
        Assert.Equal(6, daily_reward_v2.total_days);
    }
}
