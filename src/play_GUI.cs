/*
 * Runs the in-race HUD: shows VIP markers, wires the NO2 boost button to the current boost count,
 * plays short fade-out overlays for wing tricks and fuel state, and passes gas, brake and release
 * input to the car. load clones the prefab under share_GUI, and Awake publishes the instance
 * through the static Instance. init must then be called to set up VIP markers, currency counters
 * and the NO2 button, and to close the loading screen. Each overlay method first calls
 * clear_all_effect, so only one wing or fuel overlay shows at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class play_GUI : MonoBehaviour
{
    // Property

    public GameObject icon_coin;
    public GameObject icon_exp;
    public Text distance_txt;
    public Text coin_txt;
    public Text exp_txt;
    public gauge gauge_speed;
    public gauge gauge_fuel;
    public GameObject fuel_icon;
    [Header("VIP")]
    public GameObject unlimited_fuel_img;
    public GameObject free_NO2_Img;
    [Header("NO2")]
    public Button NO2_btn;
    public Text NO2_amount_txt;
    [Header("wing")]
    public GameObject wing_container;
    public GameObject wing_level_1;
    public GameObject wing_level_2;
    public Text cheer_txt;
    public GameObject earning_effect_port;
    [Header("fuel")]
    public GameObject fuel_container;
    public GameObject low_txt;
    public GameObject full_txt;
    public GameObject ray_img;
    public GameObject fuel_img;

    public static play_GUI Instance { get; private set; }

    public static Transform Canvas_play
    {
        // Needs Awake to have set Instance.
        get { return Instance.transform.parent; }
    }

    public static play_GUI load()
    {
        GameObject instance = resources_controller_v1.load_prefab_CLONE("racing/play_GUI", share_GUI.Instance.transform, false);
        return instance.GetComponent<play_GUI>();
    }

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    #region init

    public void init()
    {
        init_VIP();
        shop_GUI.init_playing(icon_coin, coin_txt, icon_exp, exp_txt);

        // Runs before the button refresh, so the count shown includes any change it makes.
        game_controller.NO2_refill_for_VIP();
        init_or_refresh_NO2_btn();

        clear_all_effect();

        loading_GUI_v1.Instance.close();
    }

    #endregion

    // Update is called once per frame
    void Update()
    {

    }

    public void pause()
    {
        pause_GUI.Pausing();
    }

    //==================================
    // VIP
    //==================================

    private void init_VIP()
    {
        helper.get_child(gameObject, "vip_img").SetActive(VIP_controller.is_bought);
        unlimited_fuel_img.SetActive(VIP_controller.is_bought);
        free_NO2_Img.SetActive(VIP_controller.is_bought);
    }

    //==================================
    // NO2
    //==================================

    private void init_or_refresh_NO2_btn()
    {
        NO2_amount_txt.text = "x" + game_controller.NO2_amount;
        // This runs again after every boost, so old listeners are removed first; otherwise
        // handlers would pile up and one click would fire several boosts.
        NO2_btn.onClick.RemoveAllListeners();

        // The handler is chosen on each refresh. With stock left it boosts; at zero it only pulses
        // the count text from scale 0.5 to 1.5 over 0.25 s, ignoring time scale so it still
        // animates when Time.timeScale is 0.
        if(game_controller.NO2_amount > 0)
        {
            NO2_btn.onClick.AddListener(() =>
            {
                NO2_boot();
                analytics_v3.log("play", "NO2", string.Empty);
            });
        }
        else
        {
            NO2_btn.onClick.AddListener(() =>
            {
                NO2_amount_txt.transform.localScale = Vector3.one * 0.5f;
                iTween.ScaleTo(NO2_amount_txt.gameObject, iTween.Hash("scale", Vector3.one * 1.5f, "time", 0.25f, "easeType", "easeOutBack", "ignoretimescale", true));
               
                analytics_v3.log("play", "NO2", "0");
            });
        }
    }

    public void NO2_boot()
    {
        // With no car in the scene the boost is skipped, but the count is still lowered.
        CarController temp_car = FindObjectOfType<CarController>();
        if(temp_car != null)
        {
            temp_car.NO2_boot();
        }

        game_controller.NO2_amount--;
        // A new hide_seconds component, set to 7.5 seconds, is added on every boost.
        hide_seconds temp_hide = NO2_btn.gameObject.AddComponent<hide_seconds>();
        temp_hide.seconds_wait = 7.5f;

        // Rebuilds the text and listener, so reaching zero switches to the empty-stock handler.
        init_or_refresh_NO2_btn();
    }

    private int last_random;
    /// <summary>
    /// Re-rolls until the pick differs from the previous one, so the same cheer never plays twice
    /// in a row. The range must hold more than one value, or the loop cannot end once that value
    /// has been picked. last_random starts at 0, so any first pick from 1 up is accepted.
    /// </summary>
    private int random_not_duplicate_for_wing(int min, int max)
    {
        int pick = helper.random(min, max);
        while (pick == last_random)
        {
            pick = helper.random(min, max);
        }
        last_random = pick;
        return pick;
    }

    public void show_wing_effect(bool is_level_2)
    {
        clear_all_effect();
        if(is_level_2)
        {
            string cheer_wing = "GREAT!";
            // helper.random includes max, so a pick of 5 takes the default.
            switch (random_not_duplicate_for_wing(1, 5))
            {
                case 1:
                    cheer_wing = "GREAT!";
                    SoundManager.Instance.play_scale(SoundManager.Instance.great);
                    break;
                case 2:
                    cheer_wing = "AWESOME!";
                    SoundManager.Instance.play_scale(SoundManager.Instance.awasome);
                    break;
                case 3:
                    cheer_wing = "AMAZING!";
                    SoundManager.Instance.play_scale(SoundManager.Instance.amazing);
                    break;
                case 4:
                    cheer_wing = "WOOHOO!";
                    SoundManager.Instance.play_scale(SoundManager.Instance.woohoo);
                    break;
                // Uses the same text as case 1 but plays the wow sound.
                default:
                    cheer_wing = "GREAT!";
                    SoundManager.Instance.play_scale(SoundManager.Instance.wow);
                    break;
            }
            cheer_txt.text = cheer_wing.ToUpper();
        }

        effect_fade_v1 effect = null;
        if (is_level_2)
        {
            wing_level_2.SetActive(true);
            effect = effect_fade_v1.init(wing_level_2);
        }
        else
        {
            wing_level_1.SetActive(true);
            effect = effect_fade_v1.init(wing_level_1);
        }
        effect.hide_fade_out();


    }

    //==================================
    // FUEL
    //==================================

    public void effect_fuel_work(bool is_low = false)
    {
        clear_all_effect();

        fuel_container.SetActive(true);
        fuel_img.SetActive(true);
        // Low fuel shows only the low text. Full fuel shows the full text and the ray image, and
        // only low fuel beeps.
        low_txt.SetActive(is_low);
        full_txt.SetActive(!is_low);
        ray_img.SetActive(!is_low);

        effect_fade_v1 effect = effect_fade_v1.init(fuel_container);
        effect.hide_fade_out();

        if(is_low)
        {
            SoundManager.Instance.play_scale(SoundManager.Instance.beep);
        }

        analytics_v3.log("play", "fuel", is_low ? "low" : "full");
    }

    //==================================
    // ALL
    //==================================

    public void clear_all_effect()
    {
        // Resets both overlay containers and hides every overlay child, leaving no overlay
        // showing.
        effect_fade_v1.clear(wing_container, true);
        wing_level_1.SetActive(false);
        wing_level_2.SetActive(false);

        effect_fade_v1.clear(fuel_container, true);
        low_txt.SetActive(false);
        full_txt.SetActive(false);
        ray_img.SetActive(false);
        fuel_img.SetActive(false);
    }

    public void Gas()
    {
        // The input handlers need CarController.Instance to be set, and each press is logged.
        CarController.Instance.Acceleration();

        analytics_v3.log("play", "gas", "press");
    }

    public void Brake()
    {
        CarController.Instance.Brake();

        analytics_v3.log("play", "brake", "press");
    }

    public void ReleaseGasBrake()
    {
        CarController.Instance.GasBrakeRelease();

        analytics_v3.log("play", "release", "control");
    }
}
