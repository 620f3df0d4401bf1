/*
 * Races on Level0 driven through test_host: race seeds the given pairs plus the tutorial key, taps
 * level 0 and start and waits half a second, and the test then holds gas, waits and taps. put_car
 * moves the car straight to a point on the track to skip the drive, and reason reads the game-over
 * text. Assertions check GameManager, CarController, game_controller and money_controller state
 * along with test_host's shown, text and find, and several tests call race twice to begin a second
 * run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 7 and 8 (race; NO2, pause, game over) on Level0, started from the garage, plus GameManager's
/// rules: spawn placement, stars, the fuel upgrade, the fuel refill clamp and pool reuse. Level0:
/// ground top 0 up to 510 m, -6 up to 950 m, -36 beyond; flags at 450, 900, 1400 m.
/// </summary>
public class race_tests
{
    /// <summary>
    /// The tutorial pair goes after the caller's pairs; the (object) cast makes the tuple fit the
    /// (string key, object value) element type.
    /// </summary>
    static void race(params (string key, object value)[] prefs)
    {
        test_host.start(prefs.Append(("tutorial show", (object)1)).ToArray());
        test_host.run("tap level_0", "tap start_btn", "wait 0.5");
    }

    /// <summary>
    /// Both are expression-bodied, so each read goes through Instance again after the latest race
    /// call.
    /// </summary>
    static Transform car => CarController.Instance.transform;
    static GameManager gm => GameManager.Instance;

    /// <summary>
    /// Sets the car down at x on ground whose top is at top (a test shortcut past the long drive).
    /// </summary>
    static void put_car(float x, float top) => car.position = new Vector3(x, top + 1.01f, 0);

    /// <summary>
    /// The game-over reason text, read from the panel: COMPLETED, OUT OF FUEL or DRIVER DOWN in
    /// these tests.
    /// </summary>
    static string reason => test_host.text("game_over_GUI/panel/reason_txt");

    [Fact]
    public void race_collects_coins_and_fuel_and_ends_at_the_first_flag()
    {
        // Coins are noted before driving so the win credit can be measured against them.
        race();
        double balance = money_controller.balance_SOFT;
        test_host.run("hold gas 2");
        Assert.NotEqual("0m", test_host.text("play_GUI/distance_txt"));
        Assert.NotEqual(0f, gm.gauge_speed.transform.Find("needle").localEulerAngles.z);
        Assert.True(gm.TotalFuel < 100);
        Assert.NotEqual(0f, gm.gauge_fuel.transform.Find("needle").localEulerAngles.z);

        // With 40 fuel the car is set at 370 m on the top-0 ground; holding gas passes the 400 m
        // can and reaches the 450 m flag, which ends the run with one star.
        gm.TotalFuel = 40;
        put_car(370, 0);
        test_host.run("hold gas 5", "wait 2");
        Assert.True(gm.TotalFuel > 40, "fuel can refills");
        Assert.Equal("COMPLETED", reason);
        Assert.Equal(1, GameManager.get_level_stars(0));
        Assert.True(money_controller.balance_SOFT > balance + 1500, "coins and win bonus credited");
        Assert.NotEqual("0", test_host.text("play_GUI/coin_txt"));

        test_host.run("tap home_btn", "wait 1");
        // The map item's best distance starts with 45, matching the 450 m flag, and only the first
        // star is lit.
        Assert.StartsWith("45", test_host.text("map_item: COUNTRY/best_txt"));
        Assert.True(test_host.shown("map_item: COUNTRY/stars/star_1"));
        Assert.False(test_host.shown("map_item: COUNTRY/stars/star_2"));
    }

    [Fact]
    public void higher_engine_level_goes_further_in_the_same_time()
    {
        float[] x = new float[2];
        for (int i = 0; i < 2; i++)
        {
            // Engine0 is 0 in the first run and 9 in the second; after 3 s of gas the second car
            // must be over 2 m further on.
            race(("Engine0", i * 9));
            test_host.run("hold gas 3");
            x[i] = car.position.x;
        }
        Assert.True(x[1] > x[0] + 2, x[0] + " -> " + x[1]);
    }

    [Fact]
    public void out_of_fuel_and_driver_down_fail_the_run()
    {
        race();
        // 0.2 fuel runs out within the 2 s wait, and a failed run still shows a +500 bonus.
        gm.TotalFuel = 0.2f;
        test_host.run("wait 2");
        Assert.Equal("OUT OF FUEL", reason);
        Assert.Equal("+500", test_host.text("game_over_GUI/panel/bonus_txt"));

        // Gas held over the jump after the first flag turns the car over onto the driver's head.
        race(("level_stars0", 1));
        put_car(495, 0);
        test_host.run("hold gas 4");
        Assert.True(gm.isDead);
        Assert.Equal("DRIVER DOWN", reason);
    }

    [Fact]
    public void long_jump_shows_distance_and_wing_effect_and_pays_bonus()
    {
        // Two stars switch off both the 450 and 900 m flags; from 930 m on the -6 ground the car
        // leaves the 950 m edge toward the -36 ground.
        race(("level_stars0", 2));
        put_car(930, -6);
        double balance = money_controller.balance_SOFT;
        test_host.run("hold gas 2", "wait 1.8");
        Assert.True(ground_trigger_v1.is_fly);
        Assert.True(test_host.find("fly_txt").GetComponent<Text>().enabled);
        Assert.True(game_controller.Instance.is_wing_work_level_1);
        Assert.True(test_host.shown("wing_level_1"));

        // After landing the car is upright, both wings are off and at least 240 coins are
        // credited.
        test_host.run("wait 2");
        Assert.False(gm.isDead);
        Assert.False(game_controller.Instance.is_wing_work_level_1 || game_controller.Instance.is_wing_work_level_2);
        Assert.True(money_controller.balance_SOFT >= balance + 240, "40 + 200 coins of fly bonus");
    }

    [Fact]
    public void a_car_too_slow_for_the_jump_still_lands_below_the_ledge()
    {
        race(("level_stars0", 1));
        // Half a second of gas is too little to clear the 510 m edge; put_car's 1.01 offset puts
        // the car about 1 above the ground top, so a y of -5.5 to -4.5 means it rests on the -6
        // ground below, and the run goes on.
        put_car(507, 0);
        test_host.run("hold gas 0.5", "wait 3");
        Assert.InRange(car.position.y, -5.5f, -4.5f);
        Assert.False(gm.is_end_game);
    }

    [Fact]
    public void NO2_pause_replay_home_and_game_over_buttons()
    {
        race(("NO2_amount", 1));
        // Of the single boost, the tap starts it and hides the button; after 7 s the counter reads
        // x0.
        test_host.run("tap NO2_btn", "wait 1");
        Assert.True(CarController.Instance.RPM_percent > 0, "NO2 pushes the car");
        Assert.False(test_host.shown("NO2_btn"), "the button hides after a boost");
        test_host.run("wait 7");
        Assert.Equal("x0", test_host.text("NO2_amount_txt"));
        // A tap with no boosts left buys nothing and pops the counter's scale above 1.
        test_host.run("tap NO2_btn", "wait 0.5");
        Assert.Equal(0, game_controller.NO2_amount);
        Assert.True(test_host.find("NO2_amount_txt").transform.localScale.x > 1, "empty tap pops the counter");

        // Paused, the time scale is 0 and the car does not move over a 1 s wait; resume restores 1
        // and the car moves on.
        test_host.run("tap pause_btn");
        float x = car.position.x;
        test_host.run("wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(x, car.position.x);
        test_host.run("tap resume_btn", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(car.position.x > x);

        // Replay from the pause menu resets the time scale to 1 and puts the car back before x 1;
        // home from the pause menu shows the map.
        test_host.run("tap pause_btn", "tap pause_replay_btn", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(car.position.x < 1);
        test_host.run("tap pause_btn", "tap pause_home_btn", "wait 1");
        Assert.True(test_host.shown("home/map"));

        // A fresh run drained to game over; replay from the game-over panel hides it, shows the
        // gas pedal and refills fuel above 99.
        race();
        gm.TotalFuel = 0.2f;
        test_host.run("wait 2", "tap replay_btn", "wait 1");
        Assert.False(test_host.shown("game_over_GUI"));
        Assert.True(test_host.shown("play_GUI/gas"));
        Assert.True(gm.TotalFuel > 99);
    }

    [Fact]
    public void spawn_places_cans_every_400m_and_keeps_coins_clear_of_them()
    {
        // Two stars keep the car running past 900 m; set at 1100 m on the -36 ground, one second
        // is allowed for items to spawn.
        race(("level_stars0", 2));
        put_car(1100, -36);
        test_host.run("wait 1");
        var cans = gm.GetComponentsInChildren<fuel_item>().Select(f => f.transform.position).ToList();
        Assert.Equal(new float[] { 400, 800, 1200 }, cans.Select(p => p.x));
        Assert.Equal(0.8f, cans[0].y, 3);
        foreach (coin_item c in gm.GetComponentsInChildren<coin_item>())
        {
            // to_can is the coin's offset from the nearest multiple of 400: a coin at 396 gives -4
            // and one at 404 gives 4, both inside the excluded range, so coins must sit at least 7
            // m before or 4.9 m after each can.
            float to_can = c.transform.position.x - Mathf.Round(c.transform.position.x / 400) * 400;
            Assert.False(to_can > -7 && to_can < 4.9f, "coin at " + c.transform.position.x);
        }
    }

    [Fact]
    public void stars_come_from_the_next_flag_and_are_saved()
    {
        // One saved star leaves the one-star flag inactive and the two-star flag active, so the
        // run from 890 m on the -6 ground ends at 900 m with two stars saved and two star images
        // shown.
        race(("level_stars0", 1));
        Assert.False(gm.finish_point_1_star.activeSelf);
        Assert.True(gm.finish_point_2_star.activeSelf);
        put_car(890, -6);
        test_host.run("hold gas 2", "wait 1");
        Assert.Equal("COMPLETED", reason);
        Assert.Equal(2, GameManager.get_level_stars(0));
        Assert.Equal(2, test_host.find("game_over_GUI/panel/stars").GetComponentsInChildren<Image>().Length);
    }

    [Fact]
    public void fuel_upgrade_stretches_the_drain_refill_clamps_at_full_and_pools_reuse_free_items()
    {
        // the top fuel upgrade (level 10) makes the tank last 23.5% longer, short of the 25% maximum
        race(("Fuel0", 9));
        // 0.6 × 1.235 = 0.741.
        Assert.Equal(0.6f * 1.235f, gm.FuelTime, 4);
        // 95 plus 50 would be 145, yet after half a second the tank reads 100.
        gm.TotalFuel = 95;
        gm.AddFuel(50);
        test_host.run("wait 0.5");
        Assert.Equal(100f, gm.TotalFuel);

        // Disabling a coin frees it: get_list_unuse_coin hands back the same object, renamed
        // coin(2); the disabled can is reused likewise with count_use at 2.
        coin_item coin = gm.GetComponentsInChildren<coin_item>()[0];
        coin.enabled = false;
        Assert.Same(coin, gm.get_list_unuse_coin(1)[0]);
        Assert.Equal("coin(2)", coin.name);
        fuel_item can = gm.GetComponentsInChildren<fuel_item>()[0];
        can.enabled = false;
        Assert.Same(can, gm.get_unuse_fuel());
        Assert.Equal(2, can.count_use);
    }
}
