/*
 * Drives the home screen through test_host: start seeds key, value pairs, run plays scripted taps,
 * drags and waits, and shown, text and find read the interface back, while assertions check the
 * static state in money_controller, vehicle_selector, game_controller and PlayerPrefs. The local
 * start helper puts the two intro pairs ahead of the caller's, so most tests open on the home map;
 * the tutorial and welcome-gift tests call test_host.start themselves to reach those screens.
 * player_host.start restarts the home mid-test, and the assertions after it check what the restart
 * keeps. Every test opens with a start call of its own.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Home jobs (tutorial, welcome gift, map, garage, upgrades, settings, NO2, level tab, tabs) through
/// the player host, then the rules they rest on.
/// </summary>
public class home_tests
{
    /// <summary>
    /// Key, value pairs handed to test_host.start; these two mark the tutorial and the welcome gift
    /// as done, so tests that use both skip those screens.
    /// </summary>
    static readonly (string, object) TUTORIAL_DONE = ("tutorial show", 1);
    static readonly (string, object) GIFT_DONE = ("is_first_bonus aa", 1);
    /// <summary>0.9 USD spent: player level 1.</summary>
    static readonly (string, object) LEVEL_1 = ("TAG_USD_SPEND_11234", 0.9f);

    /// <summary>
    /// Coins go in as a string and gold as a float: coins(6000) yields ("SOFT_CURRENCY_1144",
    /// "6000") and gold(20) yields ("HARD_CURRENCY_1155", 20f).
    /// </summary>
    static (string, object) coins(int amount) => ("SOFT_CURRENCY_1144", amount.ToString());
    static (string, object) gold(float amount) => ("HARD_CURRENCY_1155", amount);

    /// <summary>
    /// The intro pairs come first in the array and the caller's pairs after them, so a caller key
    /// that repeats one of them appears twice, later in second place.
    /// </summary>
    static void start(params (string, object)[] prefs)
    {
        test_host.start(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(new[] { TUTORIAL_DONE, GIFT_DONE }, prefs)));
    }

    // ============================================================ jobs
    [Fact]
    public void tutorial_steps_then_first_race_on_level_0_car_0()
    {
        // Neither intro key is set, so the tutorial is up; level 2 and car 1 are preselected so
        // the end of the test can show that finishing the tutorial resets both to 0.
        test_host.start(("SelectedLevel", 2), ("SelectedCar", 1));
        test_host.run("tap gas");
        Assert.True(test_host.shown("tutorial/step_1"));
        test_host.run("tap next", "tap gas");
        Assert.True(test_host.shown("tutorial/step_2"));
        test_host.run("tap brake");
        Assert.True(test_host.shown("tutorial/step_3"));
        // Refresh goes back to step 1 rather than on, and play then closes the tutorial from any
        // step.
        test_host.run("tap refresh");
        Assert.True(test_host.shown("tutorial/step_1"));

        // After play, tutorial_GUI.is_show is true while the tutorial panel is hidden, and the
        // Level0 scene is active one second later.
        test_host.run("tap play");
        Assert.True(tutorial_GUI.is_show);
        Assert.False(test_host.shown("tutorial"));
        Assert.Equal(0, GameManager.selected_level);
        Assert.Equal(0, vehicle_selector.selected_vehicle);
        test_host.run("wait 1");
        Assert.Equal("Level0", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void welcome_gift_credits_gold_and_coins_and_the_header_shows_them()
    {
        // Only the tutorial key is set, so the welcome gift popup is up; get credits 10 gold and
        // 10000 coins at once and raises the player to level 1, the popup showing them as +10 and
        // +10K.
        test_host.start(TUTORIAL_DONE);
        test_host.run("tap get_btn");
        Assert.Equal(10, money_controller.balance_HARD);
        Assert.Equal(10000, money_controller.balance_SOFT);
        Assert.Equal(1, money_controller.level_CURRENT.level);
        Assert.Equal("+10", test_host.text("receive_GUI/gold/gold_txt"));
        Assert.Equal("+10K", test_host.text("receive_GUI/coins/coin_txt"));

        // The header shows the new balances after collect and a 3 s wait, with 10000 coins
        // shortened to 10K.
        test_host.run("tap collect_btn", "wait 3");
        Assert.False(test_host.shown("receive_GUI"));
        Assert.Equal("10", test_host.text("header/gold_txt"));
        Assert.Equal("10K", test_host.text("header/coin_txt"));
        Assert.Equal("LEVEL 1", test_host.text("header/level_txt"));
    }

    [Fact]
    public void map_unlocks_free_or_for_gold_and_sends_to_the_shop_when_gold_is_short()
    {
        // At player level 1 with 20 gold, level 1 unlocks on one tap with no ask popup and no gold
        // taken, and opens the vehicle panel with a share popup.
        start(LEVEL_1, gold(20));
        test_host.run("tap level_1");
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
        Assert.True(test_host.shown("home/vehicle"));
        Assert.Equal("NEW LEVEL UNLOCKED!", test_host.text("social_share_GUI/title_txt"));

        // Level 3 asks first and costs 12 gold: 20 before the ok, 8 after.
        test_host.run("tap social_share_GUI/close", "tap tab_map", "tap level_3");
        Assert.Equal("LEVEL 3", test_host.text("ask_popup/title_txt"));
        test_host.run("tap ok_btn");
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
        Assert.Equal(8, money_controller.balance_HARD);

        // With 8 gold left level 2 stays locked and ok opens the shop instead, so its price here
        // is above 8 gold.
        test_host.run("tap social_share_GUI/close", "tap tab_map", "tap level_2", "tap ok_btn");
        Assert.Equal(0, PlayerPrefs.GetInt("Level2"));
        Assert.True(test_host.shown("home/IAP"));
    }

    [Fact]
    public void garage_buys_a_car_with_coins_or_opens_the_shop()
    {
        // The drag of -700 brings car 1 up; unlocking it costs 5000 coins (6000 to 1000), selects
        // it and shows the upgrade start button and a share popup.
        start(LEVEL_1, coins(6000));
        test_host.run("tap tab_garage", "drag vehicle -700", "tap unlock_btn");
        Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
        Assert.Equal(1, vehicle_selector.selected_vehicle);
        Assert.Equal(1000, money_controller.balance_SOFT);
        Assert.True(test_host.shown("upgrade/start_btn"));
        Assert.Equal("NEW CAR UNLOCKED!", test_host.text("social_share_GUI/title_txt"));

        // A fresh start with 4000 coins, short of the 5000 price: car 1 is picked by tapping car_1
        // this time, stays locked and the shop opens.
        start(LEVEL_1, coins(4000));
        test_host.run("tap tab_garage", "tap car_1", "tap unlock_btn");
        Assert.Equal(0, PlayerPrefs.GetInt("Car1"));
        Assert.True(test_host.shown("home/IAP"));
    }

    [Fact]
    public void engine_upgrades_to_completed_and_short_coins_open_the_shop()
    {
        start(coins(1000000));
        test_host.run("tap tab_garage");
        Assert.Equal("10K", test_host.text("engine/price_txt"));
        // The engine starts at level +1, so nine taps reach +10, where the price reads Completed
        // and the button hides.
        for (int i = 0; i < 9; i++) test_host.run("tap engine_btn");
        Assert.Equal("Completed", test_host.text("engine/price_txt"));
        Assert.Equal("+10", test_host.text("engine/level_txt"));
        Assert.False(test_host.shown("engine_btn"));
        // The nine upgrades cost 450000 together: 1000000 before, 550000 after.
        Assert.Equal(550000, money_controller.balance_SOFT);

        // The first wheel upgrade costs 4000 (5000 to 1000) and is saved under Speed0; the second
        // is unaffordable, so the shop opens and the level stays 1.
        start(coins(5000));
        test_host.run("tap tab_garage", "tap wheel_btn", "tap wheel_btn");
        Assert.Equal(1, PlayerPrefs.GetInt("Speed0"));
        Assert.Equal(1000, money_controller.balance_SOFT);
        Assert.True(test_host.shown("home/IAP"));
    }

    [Fact]
    public void settings_music_stays_off_and_a_social_reward_is_paid_once()
    {
        start();
        // Muting music survives player_host.start, and the settings switch then reads OFF.
        test_host.run("tap settings_btn", "tap music");
        Assert.True(SoundManager.Instance.mainMusic.mute);
        player_host.start();
        Assert.True(SoundManager.Instance.mainMusic.mute);
        test_host.run("tap settings_btn");
        Assert.Equal("OFF", test_host.text("music/switch/off"));

        // The fb reward is offered as +3K; ok and collect pay it, and a second fb and ok pays
        // nothing more, so coins stay at 3000.
        test_host.run("tap fb");
        Assert.Equal("+3K reward", test_host.text("social_ask_popup/reward_txt"));
        test_host.run("tap ok_btn", "tap collect_btn", "tap settings_btn", "tap fb", "tap ok_btn");
        Assert.Equal(3000, money_controller.balance_SOFT);
        test_host.run("tap settings_btn", "tap help");
        Assert.True(test_host.shown("help_GUI/text"));
    }

    [Fact]
    public void NO2_bought_in_the_garage_until_max_or_the_shop()
    {
        // With 20000 coins, five boosts cost 15000 in total though the first is priced 1K, so the
        // price climbs after it; the sixth tap meets MAX and buys nothing.
        start(coins(20000));
        test_host.run("tap tab_garage");
        Assert.Equal("1K", test_host.text("NO2_price_txt"));
        for (int i = 0; i < 6; i++) test_host.run("tap NO2_buy");
        Assert.Equal(5, game_controller.NO2_amount);
        Assert.Equal("MAX", test_host.text("NO2_price_txt"));
        Assert.Equal(5000, money_controller.balance_SOFT);

        // 500 coins is short of the 1K price: no boost is bought and the shop opens.
        start(coins(500));
        test_host.run("tap tab_garage", "tap NO2_buy");
        Assert.Equal(0, game_controller.NO2_amount);
        Assert.True(test_host.shown("home/IAP"));
    }

    [Fact]
    public void level_tab_shows_progress_and_pays_the_level_up_bonus_once()
    {
        // At 0.9 USD spent the level tab shows 9.6K of 14.4K EXP, and 14.4K minus 9.6K gives the
        // 4.8K left to level 2.
        start(LEVEL_1);
        test_host.run("tap tab_level");
        Assert.Equal("LEVEL 1", test_host.text("level_GUI/level_txt"));
        Assert.Equal("9.6K / 14.4K EXP", test_host.text("level_GUI/progress_txt"));
        Assert.Equal("4.8K EXP to LEVEL 2", test_host.text("level_GUI/remain_txt"));
        // Claim pays 1 gold, records level 1 as the last level bonus paid and hides the claim
        // button, so the bonus cannot be claimed twice.
        test_host.run("tap claim_btn");
        Assert.Equal(1, money_controller.balance_HARD);
        Assert.Equal(1, money_controller.last_level_bonus);
        Assert.False(test_host.shown("claim_btn"));
    }

    [Fact]
    public void tabs_and_back_button_move_between_panels_and_progress_survives_a_restart()
    {
        // 1234 coins is shown as 1.2K in the header after the restart below.
        start(coins(1234));
        test_host.run("tap tab_garage");
        Assert.True(test_host.shown("home/vehicle"));
        test_host.run("tap tab_shop");
        Assert.True(test_host.shown("home/IAP"));
        Assert.False(test_host.shown("home/vehicle"));
        // Back from the shop returns to the map and hides itself there.
        test_host.run("tap back_btn");
        Assert.True(test_host.shown("home/map"));
        Assert.False(test_host.shown("back_btn"));
        test_host.run("tap tab_garage", "drag vehicle -700");

        // After the restart the drag's vehicle index 2 is kept, while the home opens on the map
        // rather than the garage last shown.
        player_host.start();
        Assert.Equal("1.2K", test_host.text("header/coin_txt"));
        Assert.Equal(2, vehicle_selector.last_show_index);
        Assert.True(test_host.shown("home/map"));
    }

    // ============================================================ rules
    [Fact]
    public void upgrade_prices_follow_the_car_level_and_the_badge_skips_an_unbalanced_upgrade()
    {
        // Engine0 at 5 prices the third engine step at 30000 and the first wheel step at 4000 for
        // car 0.
        start(coins(1000000), ("Engine0", 5));
        test_host.run("tap tab_garage");
        UpgradeCar uc = UpgradeCar.Instance;
        Assert.Equal(30000, uc._item[0].price[2], 0);
        Assert.Equal(4000, uc._item[1].price[0], 0);
        // engine 5 is past the threshold (4) while wheels are at 0: the wheels get the badge
        Assert.Null(uc.upgrade_btn[0].GetComponent<badge_sign>());
        Assert.NotNull(uc.upgrade_btn[1].GetComponent<badge_sign>());

        // Changing selected_vehicle alone, with no tap, re-prices the first engine step from the
        // 10K seen for car 0 in the upgrade test to 100000.
        vehicle_selector.selected_vehicle = 1; // car 1 needs level 1: gain 10
        Assert.Equal(100000, uc._item[0].price[0], 0);
    }

    [Fact]
    public void map_levels_lock_until_unlocked_and_only_the_player_level_makes_them_free()
    {
        // At player level 1, level 0 is open, level 1 is available and carries a badge on its dark
        // image, level 2 is not, and the first level offered for unlock is 1.
        start(LEVEL_1);
        var list = map_data.Instance.list_data;
        Assert.False(list[0].is_lock);
        Assert.True(list[1].is_available_for_play);
        Assert.False(list[2].is_available_for_play);
        Assert.Equal(1, map_data.first_available_for_unlock);
        Assert.NotNull(list[1].view.dark_img.GetComponent<badge_sign>());

        // Setting Level1 to 1 straight in PlayerPrefs, with no tap, turns both
        // is_available_for_play and is_available_for_unlock false.
        PlayerPrefs.SetInt("Level1", 1);
        Assert.False(list[1].is_available_for_play);
        Assert.False(map_data.is_available_for_unlock);
    }

    [Fact]
    public void money_level_split_and_exchange_rules()
    {
        // 1.3 USD spent puts the player at level 2 with level 3 next, 0.2 / 0.7 (about 0.286) of
        // the way there, and a level-up bonus of 2.
        start(("TAG_USD_SPEND_11234", 1.3f), gold(5));
        Assert.Equal(2, money_controller.level_CURRENT.level);
        Assert.Equal(3, money_controller.level_next.level);
        Assert.Equal(0.2f / 0.7f, money_controller.current_level_percent, 3);
        Assert.Equal(2, money_controller.amount_bonus_level_up);

        // split_hard_soft(1) gives 12 gold with 0.04 USD left over for coins; split_hard_soft(0.9,
        // 0.9) gives 10 gold with 0.1 USD left over.
        usd_split whole = money_controller.split_hard_soft(1f);
        Assert.Equal(12, whole.hard);
        Assert.Equal(0.04f, whole.usd_for_soft, 3);
        usd_split part = money_controller.split_hard_soft(0.9f, 0.9f);
        Assert.Equal(10, part.hard);
        Assert.Equal(0.1f, part.usd_for_soft, 3);

        // ex_pack_2 fails with 5 gold and leaves the balance as it was; ex_pack_1 succeeds and
        // takes 2 gold, from 5 to 3.
        Assert.False(money_controller.ex_pack_2.exchange(2));
        Assert.Equal(5, money_controller.balance_HARD);
        Assert.True(money_controller.ex_pack_1.exchange(1));
        Assert.Equal(3, money_controller.balance_HARD);
        // 2 gold * 8000 * (1 + gain 100 at level 2)
        Assert.Equal(2 * 8000 * 101, money_controller.balance_SOFT);
    }
}
