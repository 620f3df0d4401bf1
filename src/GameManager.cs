/*
 * Runs one race level in Unity. Awake wires the play HUD and resets the level data. Start places
 * the start point and finish flags, waits one frame, finds the car, and then drains fuel in a loop
 * until the level is finished. Update refreshes the distance and speed readouts, checks whether
 * the next finish flag has been reached, and spawns fuel and coin pickups ahead of the car from a
 * pool of child objects. The race ends once, either by winning (GameOver) or by a crash or empty
 * tank (Dead and DeadFuel), and the star and play counts are saved in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Facebook.Unity;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently woken GameManager is the one other scripts reach.
    /// </summary>
    public static GameManager Instance { get; private set; }

    [Header("Auto SET")]
    public Text DistanceTXT;
    private Transform player;

    /// <summary>
    /// Becomes true only after Start has found the car, so Update's distance and finish checks
    /// never read a null player.
    /// </summary>
    private bool Started;
    /// <summary>
    /// Set once by check_finish_beat when the target flag is reached; it also ends the fuel-drain
    /// loop in Start.
    /// </summary>
    private bool Finished;
    /// <summary>
    /// Static, so the five-second throttle on the full-tank effect carries across scene reloads.
    /// </summary>
    private static float last_time_full;

    [HideInInspector] public bool isDead;
    [HideInInspector] public bool fuelFinished;
    /// <summary>
    /// Set by whichever of Dead or DeadFuel runs first, so the failure path runs at most once per
    /// race.
    /// </summary>
    private bool is_dead_finish_work;
    /// <summary>
    /// Reset to false in Start and set to true when the end-of-race camera move begins.
    /// </summary>
    public static bool IsMoveCarCenter;
    private float time_low_fuel_mark;

    [Header("Fuel")]
    public float TotalFuel = 100f;
    /// <summary>
    /// With the defaults, fuel drops by FuelVal (0.35) every 0.6 s, so a full tank of 100 lasts
    /// about 286 ticks, roughly 171 seconds.
    /// </summary>
    public float FuelTime = 0.6f;
    private float FuelVal = 0.35f;

    [Header("AUTO SET")]
    public gauge gauge_fuel;
    [Header("AUTO SET")]
    public gauge gauge_speed;
    private float time_start;
    private float metre_per_second;

    [Header("AUTO SET")]
    public GameObject finish_point_1_star;
    public GameObject finish_point_2_star;
    public GameObject finish_point_3_star;
    private GameObject goal_effect;

    /// <summary>
    /// A refuel is spread over step (30) increments spaced time_duration / step apart; see
    /// time_beat.
    /// </summary>
    private float time_duration = 0.2f;
    private int step = 30;
    private float time_warning_low_fuel_beat = 5f;

    private static float COIN_DISTANCE_X_MINIMUM = 21.2f;
    /// <summary>
    /// Fuel spawn positions start from 0 and advance by this value, so every fuel pickup sits on a
    /// multiple of 400.
    /// </summary>
    private static readonly float FUEL_DISTANCE_X = 400f;
    private const float SPAWN_DISTANCE_VS_CAR = 50f;   // theo đường từ trái sang phải
    private const float HIGH_OF_SPAWN = 60f;
    /// <summary>
    /// When a coin would fall close to a fuel pickup, it is moved to this offset after the fuel's
    /// x.
    /// </summary>
    private static readonly float FUEL_DISTANCE_FOR_NOT_DUPLICATE_VS_COIN = 5f;
    private int count_coins;

    [Header("SPAWN (AUTO SET)")]
    public GameObject coin;
    /// <summary>
    /// Starts at 0 and grows only forward; is_need_spawn_coin compares it with the car's x.
    /// </summary>
    private float last_pos_X_spawn_coin;
    public GameObject fuel;
    private float last_pos_X_spawn_fuel;

    /// <summary>
    /// init_play runs in Awake so the HUD references exist before Start and Update use them.
    /// </summary>
    void Awake()
    {
        Instance = this;

        init_play();
    }

    void init_play()
    {
        play_GUI _play_gui = play_GUI.load();

        DistanceTXT = _play_gui.distance_txt;

        gauge_speed = _play_gui.gauge_speed;
        gauge_fuel = _play_gui.gauge_fuel;

        // The reset is given the x of the third-star flag, which is the end of the level.
        game_play_controller.reset_data(finish_point_3_star.transform.position.x);

        loading_GUI_v1.Instance.close();

        dev_screen_log.load();

        // Removes any game-over screen left from an earlier race before the play HUD is
        // initialised.
        if (game_over_GUI.Instance != null)
        {
            Destroy(game_over_GUI.Instance.gameObject);
        }
        play_GUI.Instance.init();
    }

    /// <summary>
    /// Static teardown called from OnDisable. It hides or destroys each race GUI that exists and
    /// skips any whose Instance is null.
    /// </summary>
    static void clear_play_game()
    {
        if (play_GUI.Instance != null)
        {
            play_GUI.Instance.gameObject.SetActive(false);
        }
        if(pause_GUI.Instance != null)
            pause_GUI.Instance.close();
        if (dev_screen_log.Instance != null)
            dev_screen_log.Instance.gameObject.SetActive(false);
        if(game_over_GUI.Instance != null)
            Destroy(game_over_GUI.Instance.gameObject);
        if(share_GUI.Instance != null && share_GUI.Instance.GetComponent<shop_GUI>() != null)
            Destroy(share_GUI.Instance.GetComponent<shop_GUI>());
        if (goal_remaining_obj.Instance != null)
            goal_remaining_obj.Instance.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        clear_play_game();
    }

    /// <summary>
    /// Runs as a coroutine. It sets up the level, finds the car after one frame, starts the goal
    /// display and spawning, and then becomes the fuel-drain loop.
    /// </summary>
    IEnumerator Start()
    {
        IsMoveCarCenter = false;
        init_start_point();
        init_finish_flag();

        time_start = Time.time;

        game_controller.Instance.hide_ads_banner();
        Application.targetFrameRate = 60;
        SoundManager.Instance.mainMusic.Stop();
        SoundManager.Instance.play_level_music();
        // The car is looked up only after this wait; until then Started stays false and the
        // player-dependent work in Update is skipped.
        yield return new WaitForEndOfFrame();

        player = GameObject.FindGameObjectWithTag("Car").transform;
        Started = true;
        Finished = false;

        StartCoroutine(set_goal());

        init_spawn();

        // Death does not set Finished, so after a crash the loop keeps ticking, and DeadFuel's
        // guard keeps a later empty tank from starting a second failure.
        while (!Finished)
        {
            yield return new WaitForSeconds(FuelTime);
            TotalFuel -= FuelVal;
            // For VIP players the subtraction is added straight back, so the net drain is zero.
            if (VIP_controller.is_bought)
            {
                TotalFuel += FuelVal;
            }
            gauge_fuel.set_needle(TotalFuel / 100f);

            // Once the tank is at or below zero this fires on every tick, but DeadFuel only acts
            // on the first call.
            if (TotalFuel <= 0)
            {
                fuelFinished = true;
                StartFuelFinish();
            }
        }
    }

    void Update()
    {
        if (Started)
        {
            // The text floors the x position while the stored distance rounds it; for example, x =
            // 12.6 shows "12m" and stores 13.
            DistanceTXT.text = string.Format("{0}m", Mathf.Floor(player.position.x));

            game_play_controller.distance = Mathf.RoundToInt(this.player.position.x);
        }

        check_finish_beat();
        show_effect_low_fuel_beat();
        speed_calculate_beat();
        spawn_beat();

        // In the editor the distance text is overwritten with a second line showing the average
        // speed.
        if (helper.is_editor && player != null)
        {
            DistanceTXT.text = string.Format("{0}m\n{1}m/s", Mathf.Floor(player.position.x), metre_per_second.ToString("F1"));
        }
    }

    public void AddFuel(float value)
    {
        StartCoroutine(set_fuel_with_effect(value));
    }

    /// <summary>
    /// With the defaults, 0.2 / 30 is about 0.0067 s; each wait still lasts at least one frame, so
    /// the 30 steps take at least 30 frames.
    /// </summary>
    private float time_beat { get { return time_duration / step; } }

    public float fuel_need
    {
        get
        {
            // Amount needed to fill the tank plus 10. For example, at 30 fuel this returns 80, and
            // the excess is clamped off in set_fuel_with_effect.
            return 100f - TotalFuel + 10f;
        }
    }

    /// <summary>
    /// Adds value in step equal parts and clamps the tank at 100 after each part, so overfilling
    /// never raises fuel above 100.
    /// </summary>
    IEnumerator set_fuel_with_effect(float value)
    {
        for (int i = 0; i < step; i++)
        {
            yield return new WaitForSeconds(time_beat);
            TotalFuel += value / step;
            if (TotalFuel > 100f)
            {
                TotalFuel = 100f;
                // The full-tank effect plays at most once every five seconds, tracked by the
                // static last_time_full.
                if (Time.time - last_time_full > 5f)
                {
                    last_time_full = Time.time;
                    play_GUI.Instance.effect_fuel_work(false);
                }
            }
        }
    }

    public void StartDead()
    {
        StartCoroutine(Dead());
    }
    /// <summary>
    /// Acts only if the caller has set isDead before StartDead and no end-of-race path has run yet.
    /// </summary>
    IEnumerator Dead()
    {
        print("DEAD");

        // Order: crash sound, half-second pause, failure report, car break-up, fade wait, then the
        // camera move for the screenshot.
        if (isDead && !is_dead_finish_work)
        {
            is_dead_finish_work = true;
            SoundManager.Instance.play_crash_music();
            yield return new WaitForSeconds(0.5f);

            dead_work("driver down");
            
            crash_car_effect();
            yield return new WaitForSeconds(effect_fade_v1.time_duration * 2);

            StartCoroutine(moveCenterCameraForScreenshot());
        }
    }

    public void StartFuelFinish()
    {
        StartCoroutine(DeadFuel());
    }
    /// <summary>
    /// Failure path for an empty tank. It freezes the car first, then reports the failure after
    /// half a second, with no break-up effect.
    /// </summary>
    IEnumerator DeadFuel()
    {
        if (fuelFinished && !is_dead_finish_work)
        {
            is_dead_finish_work = true;
            stop_car();
            yield return new WaitForSeconds(0.5f);

            dead_work("out of fuel");
            
            yield return new WaitForSeconds(effect_fade_v1.time_duration * 2);
        }
    }

    public static int selected_level
    {
        get
        {
            return PlayerPrefs.GetInt("SelectedLevel", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SelectedLevel", value);
        }
    }

    /// <summary>
    /// True after either a failure path or a win has started.
    /// </summary>
    public bool is_end_game
    {
        get
        {
            return is_dead_finish_work || Finished;
        }
    }

    private void stop_car()
    {
        FindObjectOfType<CarController>().enabled = false;
        // block car
        FindObjectOfType<CarController>().gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        // bỏ tiếng động cơ
        FindObjectOfType<CarController>().gameObject.GetComponent<AudioSource>().enabled = false;
    }
    /// <summary>
    /// Clones the whole car with its wheels switched off, then turns the wheels back on in the
    /// original and hides the original's body. The result is a wheel-less body copy plus the loose
    /// wheels.
    /// </summary>
    private void crash_car_effect()
    {
        Transform parent_car = FindObjectOfType<CarController>().gameObject.transform.parent;

        //tháo bánh
        GameObject go = parent_car.gameObject;
        GameObject wheels = helper.get_child(go, "Wheels");
        wheels.SetActive(false);
        // Wheels must be inactive at this moment so that the copy is made without them.
        Instantiate<GameObject>(go);
        wheels.SetActive(true);

        //body car
        GameObject body = helper.get_child(go, "Body");
        body.SetActive(false);
    }
    /// <summary>
    /// Waits 3 s after a win or 1.5 s after a loss, then moves the first camera found so it is
    /// level with the car on x, keeping its y and z.
    /// </summary>
    private IEnumerator moveCenterCameraForScreenshot(bool isWin = false)
    {
        IsMoveCarCenter = true;
        Transform carTransform = FindObjectOfType<CarController>().gameObject.transform;
        float timeWait = isWin ? 3f : 1.5f;
        yield return new WaitForSeconds(timeWait);

        Camera camera = FindObjectOfType<Camera>();
        camera.transform.position = new Vector3(carTransform.position.x, camera.transform.position.y, camera.transform.position.z);
    }

    /// <summary>
    /// Saves the best distance, reports the failure with the car's x and the stars reached, and
    /// increments the persisted finish count.
    /// </summary>
    private void dead_work(string reason_failed)
    {
        game_play_controller.save_best_distance();

        game_controller.instance().game_over_failed(reason_failed, this.player.transform.position.x, this.stars_by_distance);
        count_play_finish += 1;
        log_data();
    }
    /// <summary>
    /// While the race is running and fuel is below 40, the warning effect fires at most once every
    /// time_warning_low_fuel_beat seconds.
    /// </summary>
    private void show_effect_low_fuel_beat()
    {
        if (!this.Finished && !this.is_dead_finish_work)
        {
            if (TotalFuel < 40 && Time.time - time_low_fuel_mark > time_warning_low_fuel_beat)
            {
                time_low_fuel_mark = Time.time;
                play_GUI.Instance.effect_fuel_work(true);
            }
        }
    }
    private void speed_calculate_beat()
    {
        // This is the average speed since Start; for example, x = 300 after 20 s gives 15 m/s. The
        // needle shows the controller's RPM_percent instead.
        float delta = Time.time - time_start;
        if (player != null)
        {
            metre_per_second = player.transform.position.x / (delta);

            CarController car_controller = FindObjectOfType<CarController>();
            if (car_controller != null)
            {
                gauge_speed.set_needle(car_controller.RPM_percent);
            }
        }
    }
    private void init_start_point()
    {
        resources_controller_v1.load_prefab_CLONE("racing/StartPoint", helper.GUI.transform.parent, true);
    }
    /// <summary>
    /// Hides the flags for stars already earned on this level, so only the flags still to win are
    /// shown.
    /// </summary>
    private void init_finish_flag()
    {
        int level_stars = get_level_stars(selected_level);

        if (level_stars >= 2)
        {
            finish_point_1_star.SetActive(false);
            finish_point_2_star.SetActive(false);
        }
        else if (level_stars >= 1)
        {
            finish_point_1_star.SetActive(false);
        }
    }

    /// <summary>
    /// Stored under the key "level_stars" followed by the level number, with 0 when the key is
    /// absent.
    /// </summary>
    public static int get_level_stars(int level)
    {
        return PlayerPrefs.GetInt("level_stars" + level, 0);
    }
    private static void set_level_stars(int level, int stars)
    {
        PlayerPrefs.SetInt("level_stars" + level, stars);
    }

    /// <summary>
    /// Counts the flags passed, checking them in order along x. For example, with flags at 100, 200
    /// and 300, x = 250 gives 2 and x = 300 gives 3.
    /// </summary>
    int stars_by_distance
    {
        get
        {
            if (player.transform.position.x < finish_point_1_star.transform.position.x)
                return 0;
            if (player.transform.position.x < finish_point_2_star.transform.position.x)
                return 1;
            if (player.transform.position.x < finish_point_3_star.transform.position.x)
                return 2;

            return 3;
        }
    }

    /// <summary>
    /// Returns the first flag beyond the saved star count, and the third flag once two or more
    /// stars are saved.
    /// </summary>
    float target_distance
    {
        get
        {
            if (get_level_stars(selected_level) < 1)
                return finish_point_1_star.transform.position.x;
            if (get_level_stars(selected_level) < 2)
                return finish_point_2_star.transform.position.x;

            return finish_point_3_star.transform.position.x;
        }
    }

    /// <summary>
    /// Because the target is the flag after the saved count, the stars saved at a win are never
    /// fewer than before.
    /// </summary>
    void check_finish_beat()
    {
        if (!Started)
            return;

        if (player.transform.position.x >= target_distance)
        {
            if (!Finished)
            {
                Finished = true;
                GameOver();
            }
        }
    }
    /// <summary>
    /// Order: save best distance, freeze the car, report the win, store stars, mark the first win,
    /// count the play, then move the camera.
    /// </summary>
    void GameOver()
    {
        game_play_controller.save_best_distance();

        stop_car();
        game_controller.instance().game_over_success(this.player.transform.position.x, this.stars_by_distance);

        //SAVE star
        set_level_stars(selected_level, stars_by_distance);

        //save is_fist_time_win
        if (!is_fist_time_win)
        {
            is_fist_time_win = true;
        }

        count_play_finish += 1;
        log_data();
        StartCoroutine(moveCenterCameraForScreenshot(true));
    }

    #region Goal effect

    /// <summary>
    /// Shows the star goal at once, then after 10 seconds adds the remaining-distance display. That
    /// display needs the player, which Start sets before starting this coroutine.
    /// </summary>
    private IEnumerator set_goal()
    {
        goal_effect = resources_controller_v1.load_prefab_CLONE("effect/goals_effect", share_GUI.Instance.transform, true);
        int current_stars = GameManager.get_level_stars(GameManager.selected_level);
        // The goal is one star more than already saved, capped at 3.
        goal_effect.GetComponent<goals_obj>().stars = current_stars == 3 ? 3 : (current_stars + 1);

        yield return new WaitForSeconds(10);

        GameObject goal_remaining = resources_controller_v1.load_prefab_CLONE("effect/goals_remaining_effect", share_GUI.Instance.transform, false);
        goal_remaining_obj gro = goal_remaining.GetComponent<goal_remaining_obj>();
        gro.player = player.gameObject;
        gro.finish_point_1_star = this.finish_point_1_star;
        gro.finish_point_2_star = this.finish_point_2_star;
        gro.finish_point_3_star = this.finish_point_3_star;
    }
    #endregion

    #region first time win, count play

    /// <summary>
    /// Persisted as 1 or 0 in PlayerPrefs; reads as false when the key is absent.
    /// </summary>
    public static bool is_fist_time_win
    {
        get
        {
            return PlayerPrefs.GetInt("is_fist_time_win WIN", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("is_fist_time_win WIN", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Persisted number of races ended by either a win or a failure.
    /// </summary>
    public static int count_play_finish
    {
        get
        {
            return PlayerPrefs.GetInt("count_play_finish PLAY", 0);
        }
        set
        {
            PlayerPrefs.SetInt("count_play_finish PLAY", value);
        }
    }

    #endregion

    #region TEST spawn coin
    private static float get_random_COIN_DISTANCE_X()
    {
        return helper.random_not_duplicate(40, 80);
    }
    /// <summary>
    /// True while the last coin position is less than SPAWN_DISTANCE_VS_CAR ahead of the car and
    /// still before the third flag, so the last coin can land past that flag.
    /// </summary>
    bool is_need_spawn_coin
    {
        get
        {
            if (player == null)
            {
                return false;
            }
            return (last_pos_X_spawn_coin - player.position.x) < GameManager.SPAWN_DISTANCE_VS_CAR && last_pos_X_spawn_coin < finish_point_3_star.transform.position.x;
        }
    }
    bool is_need_spawn_fuel
    {
        get
        {
            if (player == null)
            {
                return false;
            }
            return last_pos_X_spawn_fuel - player.position.x < GameManager.SPAWN_DISTANCE_VS_CAR && last_pos_X_spawn_fuel < finish_point_3_star.transform.position.x;
        }
    }

    /// <summary>
    /// Stores the coin and fuel prefabs themselves, not instances; pooled copies are cloned from
    /// them in the get_ methods.
    /// </summary>
    void init_spawn()
    {
        coin = resources_controller_v1.load_prefab("racing/spawn/coin");
        fuel = resources_controller_v1.load_prefab("racing/spawn/fuel");
        spawn_beat();
    }

    /// <summary>
    /// Each call places at most one fuel pickup and one coin group, so spawning keeps pace with the
    /// car frame by frame.
    /// </summary>
    void spawn_beat()
    {
        if (is_need_spawn_fuel)
        {
            // For example, the first call places fuel at 400; the next fuel is placed at 800 once
            // the car passes x = 350.
            float spawn_X = last_pos_X_spawn_fuel + FUEL_DISTANCE_X;
            fuel_item fi = get_unuse_fuel();

            fi.transform.position = new Vector3(spawn_X, HIGH_OF_SPAWN, 0);
            fi.renew();

            last_pos_X_spawn_fuel = spawn_X;
        }
        if (is_need_spawn_coin)
        {
            float spawn_X = last_pos_X_spawn_coin + get_random_COIN_DISTANCE_X();

            #region chỉnh tránh trùng FUEL
            // Snaps the coin to the nearest fuel slot. For example, 790 rounds to 800 with a delta
            // of -10, which is within 21.2, so the coin moves to 805; 802 gives a delta of 2,
            // below 5, so it also moves to 805; 830 stays where it is.
            float round_to_fuel = Mathf.RoundToInt(spawn_X / FUEL_DISTANCE_X) * FUEL_DISTANCE_X;
            float delta_fuel_coin = spawn_X - round_to_fuel;
            bool delta = false;
            if (delta_fuel_coin < 0 && Mathf.Abs(delta_fuel_coin) < COIN_DISTANCE_X_MINIMUM)
            {
                delta = true;
            }
            if (delta_fuel_coin >= 0 && delta_fuel_coin < FUEL_DISTANCE_FOR_NOT_DUPLICATE_VS_COIN)
            {
                delta = true;
            }
            if (delta)
            {
                spawn_X = round_to_fuel + FUEL_DISTANCE_FOR_NOT_DUPLICATE_VS_COIN;
            }
            #endregion          
            
            // Recorded before the coin is placed, so the next gap is measured from the adjusted x.
            last_pos_X_spawn_coin = spawn_X;

            coin_item.random_setup(new Vector3(spawn_X, HIGH_OF_SPAWN, 0f), this);
        }
    }
    /// <summary>
    /// Pool lookup. A child whose coin_item component is disabled counts as free. Free coins are
    /// reused up to amount, any shortfall is cloned under this transform, and each one is renamed
    /// with its raised use count.
    /// </summary>
    public System.Collections.Generic.List<coin_item> get_list_unuse_coin(int amount)
    {
        System.Collections.Generic.List<coin_item> list = new System.Collections.Generic.List<coin_item>();

        int count = 0;
        for (int i = 0; i < this.transform.childCount; i++)
        {
            coin_item coin_item = this.transform.GetChild(i).GetComponent<coin_item>();
            // Items are returned still disabled; enabling them is left to the caller.
            if (coin_item != null && !coin_item.enabled)
            {
                list.Add(coin_item);

                coin_item.count_use += 1;
                coin_item.name = coin_item.ToString();
                
                count += 1;
            }


            if (count == amount)
            {
                break;
            }
        }
        // This is zero when enough free coins were found, so nothing is cloned.
        int amount_need_creat_by_clone = amount - count;
        for (int i = 0; i < amount_need_creat_by_clone; i++)
        {
            GameObject go = Instantiate<GameObject>(this.coin, this.transform);
            coin_item ci = go.GetComponent<coin_item>();
            list.Add(ci);

            ci.count_use = 1;
            ci.name = ci.ToString();
        }

        return list;
    }

    /// <summary>
    /// Returns the first disabled fuel_item child, or clones a new one when none is free;
    /// spawn_beat then moves it and calls renew.
    /// </summary>
    public fuel_item get_unuse_fuel()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            fuel_item fuel_item = this.transform.GetChild(i).GetComponent<fuel_item>();
            if (fuel_item != null && !fuel_item.enabled)
            {
                fuel_item.count_use += 1;
                fuel_item.name = fuel_item.ToString();

                return fuel_item;
            }
        }

        GameObject go = Instantiate<GameObject>(this.fuel, this.transform);
        fuel_item fi = go.GetComponent<fuel_item>();

        fi.count_use = 1;
        fi.name = fi.ToString();

        return fi;
    }

    #endregion

    /// <summary>
    /// Editor-only statistic: it sums count_use across the coin children as the number of coins
    /// placed, then prices them with money_controller's rates.
    /// </summary>
    void log_data()
    {
        if (helper.is_editor)
        {
            int coins = 0;
            for (int i = 0; i < transform.childCount; i++)
            {
                coin_item coin = transform.GetChild(i).GetComponent<coin_item>();
                if (coin != null)
                {
                    coins += coin.count_use;
                }
            }
            float usd_per_coin = money_controller.USD_PER_COIN;

            #region string
            string sl = string.Format("MAP USD COLLECT: ${0}, {1}/{2} coins, {3}%, ${4} per coins", (usd_per_coin * coins)
                                , coins, money_controller.AMOUNT_COINS_PER_MAP, (usd_per_coin * coins / money_controller.LEVEL_COLLECT_USD * 100).ToString("F2"), usd_per_coin);
            helper.LOG_EDITOR(sl);
            #endregion
        }
    }
}
