/*
 * Runs the garage panel where four parts of the selected vehicle (engine, speed, suspension, fuel)
 * are upgraded with soft currency. Each part's level is kept in PlayerPrefs under the part name
 * plus the selected vehicle index. On every read the level is clamped to game_data.level - 1,
 * which is also the upgrade cap. OnEnable refreshes the labels, prices, buttons and effects. A
 * button press goes through choose_and_upgrade: SetChooseItem selects the part, then Upgrade sends
 * the call to that part's purchase method, which either charges the balance or opens the in-app
 * purchase screen. After each change, set_effect_upgrade restyles the icons and update_UI moves
 * the single badge hint.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UpgradeCar : MonoBehaviour
{
    /// <summary>
    /// One entry per part, in the order 0 engine, 1 speed, 2 suspension, 3 fuel; the code here
    /// indexes entries 0 to 3 directly, so that order must hold.
    /// </summary>
    public UpgradeItem[] _item;
    /// <summary>
    /// Price labels for parts 0 to 3 in the same order, each filled by its set_*_price method with
    /// a formatted price or "Completed".
    /// </summary>
    public Text price_txt_1, price_txt_2, price_txt_3, price_txt_4;

    /// <summary>
    /// Looks the component up on the home manager's upgrade panel on every access instead of
    /// caching it, so HomeManager.Instance and that panel must exist.
    /// </summary>
    public static UpgradeCar Instance
    {
        get
        {
            return HomeManager.Instance.upgradeCarPanel.GetComponent<UpgradeCar>();
        }
    }

    /// <summary>
    /// Inspector-editable description of one upgradeable part: its level label, its border and icon
    /// images, and the part type that picks its price rate.
    /// </summary>
    [System.Serializable]
    public class UpgradeItem
    {
        public Text levelInfo;

        public Image _border, icon;

        public TYPE_UPGRADE type_upgrade;

        public string _content;

        /// <summary>
        /// Builds a new ten-entry price table on each read, where entry i is the cost of upgrading
        /// from level i: rate × (i + 1) × RATE_USD_SOFT_CURRENCY × the gain_percent of the
        /// vehicle's required level. For the engine (rate 0.1) at level 2 this is 0.3 ×
        /// RATE_USD_SOFT_CURRENCY × gain_percent.
        /// </summary>
        public double[] price
        {
            get
            {
                float rate = 0;
                switch (type_upgrade)
                {
                    case TYPE_UPGRADE.ENGINE:
                        rate = 0.1f;
                        break;

                    case TYPE_UPGRADE.WHEEL:
                        rate = 0.04f;
                        break;

                    case TYPE_UPGRADE.SUSPENSION:
                        rate = 0.07f;
                        break;

                    case TYPE_UPGRADE.FUEL:
                        rate = 0.06f;
                        break;
                }
                double[] _price_item = new double[10];
                // The price depends on vehicle_selector.selected_vehicle, so the same item gives
                // different prices for different vehicles.
                int level_required = garage_selector_GUI.get_vehicle_level_required(vehicle_selector.selected_vehicle);
                double multiply_by_level = money_controller.list_levels_data[level_required].gain_percent;
                for(int i = 0;i< _price_item.Length;i++)
                {
                    _price_item[i] = rate * (i + 1) * money_controller.RATE_USD_SOFT_CURRENCY * multiply_by_level;
                }
                return _price_item;
            }
        }

        /// <summary>
        /// Each value picks the rate used in price: engine 0.1, wheel 0.04, suspension 0.07, fuel
        /// 0.06.
        /// </summary>
        public enum TYPE_UPGRADE
        {
            ENGINE,
            WHEEL,
            SUSPENSION,
            FUEL
        };
    }

    /// <summary>
    /// Upgrade buttons for parts 0 to 3; a button is hidden once its part is maxed, and these
    /// buttons are the targets of the badge hint.
    /// </summary>
    public List<GameObject> upgrade_btn;

    /// <summary>
    /// Check marks for parts 0 to 3, shown in place of the button once a part is maxed.
    /// </summary>
    public GameObject check_img_1, check_img_2, check_img_3, check_img_4;

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Calling SetChooseItem from 3 down to 0 refreshes all four prices and buttons and leaves part
    /// 0 (engine) as the selected _type.
    /// </summary>
    void OnEnable()
    {
        LoadUpgrade();

        SetChooseItem(3);
        SetChooseItem(2);
        SetChooseItem(1);
        SetChooseItem(0);
        set_effect_upgrade();
        update_UI();
    }
    /// <summary>
    /// Index of the part that Upgrade acts on. Only SetChooseItem sets it; a value outside 0 to 3
    /// makes Upgrade only refresh.
    /// </summary>
    public int _type;

    /// <summary>
    /// Stores the index, refreshes that part's price label, shows either its upgrade button or its
    /// check mark depending on whether it is maxed, then restyles every part. An index outside 0 to
    /// 3 still changes _type but refreshes no part.
    /// </summary>
    public void SetChooseItem(int _index)
    {
        _type = _index;

        bool is_max_item = false;
        if (_index == 0)
        {
            set_engine_price();
            is_max_item = is_engine_update_max;
            upgrade_btn[0].SetActive(!is_max_item);
            check_img_1.SetActive(is_max_item);
        }
        else if (_index == 1)
        {
            set_speed_price();
            is_max_item = is_Speed_update_max;
            upgrade_btn[1].SetActive(!is_max_item);
            check_img_2.SetActive(is_max_item);
        }
        else if (_index == 2)
        {
            set_suspension_price();
            is_max_item = is_Suspension_update_max;
            upgrade_btn[2].SetActive(!is_max_item);
            check_img_3.SetActive(is_max_item);
        }
        else if (_index == 3)
        {
            set_fuel_price();
            is_max_item = is_Fuel_update_max;
            upgrade_btn[3].SetActive(!is_max_item);
            check_img_4.SetActive(is_max_item);
        }
        set_effect_upgrade();
    }
    /// <summary>
    /// Each per-part method reselects its own part, so prices and buttons are current before
    /// update_UI picks the badge.
    /// </summary>
    public void Upgrade()
    {
        if (_type == 0)
        {
            EngineUpgrade();
        }
        else if (_type == 1)
        {
            SpeedUpgrade();
        }
        else if (_type == 2)
        {
            SuspensionUpgrade();
        }
        else if (_type == 3)
        {
            FuelUpgrade();
        }
        set_effect_upgrade();
        update_UI();
    }

    /// <summary>
    /// Shows each stored level counted from one, so level 0 reads "+1".
    /// </summary>
    public void LoadUpgrade()
    {
        _item[0].levelInfo.text = "+" + (current_engine_level + 1);
        _item[1].levelInfo.text = "+" + (current_Speed_level + 1);
        _item[2].levelInfo.text = "+" + (current_Suspension_level + 1);
        _item[3].levelInfo.text = "+" + (current_Fuel_level + 1);

    }
    /// <summary>
    /// The price table is rebuilt on this read and indexed by the current engine level.
    /// </summary>
    public bool is_enought_money_upgrade_engine
    {
        get
        {
            return money_controller.balance_SOFT >= _item[0].price[current_engine_level];
        }
    }
    /// <summary>
    /// If the engine is not maxed and the balance covers the price, this deducts the price, reports
    /// the change to the shop money display, raises the stored level by one, updates the label and
    /// plays the upgrade sound. If the balance is too low, it opens the garage in-app purchase
    /// screen instead. In every case SetChooseItem(0) refreshes the price and button afterwards.
    /// </summary>
    void EngineUpgrade()
    {
        if (!is_engine_update_max)
        {
            if (is_enought_money_upgrade_engine)
            {
                money_controller.balance_SOFT -= _item[0].price[current_engine_level];
                // The level has not been raised yet, so this price matches the amount just
                // deducted.
                shop_GUI.Instance.set_money_text(0, -_item[0].price[current_engine_level], 0);
                current_engine_level++;
                _item[0].levelInfo.text = "+" + (current_engine_level + 1);
                SoundManager.Instance.play_scale(SoundManager.Instance.upgrade, 1f);
            }
            else
            {
                HomeManager._homeManager.OpenIAP("engine_upgrade", ui_helper.PLACE.GARAGE, false);
              
            }

        }
        SetChooseItem(0);
    }
    /// <summary>
    /// Same check as for the engine, for part 1.
    /// </summary>
    public bool is_enought_money_upgrade_speed
    {
        get
        {
            return money_controller.balance_SOFT >= _item[1].price[current_Speed_level];
        }
    }
    /// <summary>
    /// Same flow as EngineUpgrade, for the speed part at index 1.
    /// </summary>
    void SpeedUpgrade()
    {
        if (!is_Speed_update_max)
        {
            if (is_enought_money_upgrade_speed)
            {
                money_controller.balance_SOFT -= _item[1].price[current_Speed_level];
                shop_GUI.Instance.set_money_text(0, -_item[1].price[current_Speed_level], 0);
                current_Speed_level++;
                _item[1].levelInfo.text = "+" + (current_Speed_level + 1);
                SoundManager.Instance.play_scale(SoundManager.Instance.upgrade, 1f);
            }
            else
            {
                HomeManager._homeManager.OpenIAP("speed_upgrade", ui_helper.PLACE.GARAGE, false);
              
            }
        }
        SetChooseItem(1);
    }
    public bool is_enought_money_upgrade_suspension
    {
        get
        {
            return money_controller.balance_SOFT >= _item[2].price[current_Suspension_level];
        }
    }
    /// <summary>
    /// Same flow as EngineUpgrade, for the suspension part at index 2.
    /// </summary>
    void SuspensionUpgrade()
    {
        if (!is_Suspension_update_max)
        {
            if (is_enought_money_upgrade_suspension)
            {
                money_controller.balance_SOFT -= _item[2].price[current_Suspension_level];
                shop_GUI.Instance.set_money_text(0, -_item[2].price[current_Suspension_level], 0);
                current_Suspension_level++;
                _item[2].levelInfo.text = "+" + (current_Suspension_level + 1);
                SoundManager.Instance.play_scale(SoundManager.Instance.upgrade, 1f);
            }
            else
            {
                HomeManager._homeManager.OpenIAP("suspension_upgrade", ui_helper.PLACE.GARAGE, false);
               
            }
        }
        SetChooseItem(2);
    }
    public bool is_enought_money_upgrade_fuel
    {
        get
        {
            return money_controller.balance_SOFT >= _item[3].price[current_Fuel_level];
        }
    }
    /// <summary>
    /// Same flow as EngineUpgrade, for the fuel part at index 3.
    /// </summary>
    void FuelUpgrade()
    {
        if (!is_Fuel_update_max)
        {
            if (is_enought_money_upgrade_fuel)
            {
                money_controller.balance_SOFT -= _item[3].price[current_Fuel_level];
                shop_GUI.Instance.set_money_text(0, -_item[3].price[current_Fuel_level], 0);
                current_Fuel_level++;
                _item[3].levelInfo.text = "+" + (current_Fuel_level + 1);
                SoundManager.Instance.play_scale(SoundManager.Instance.upgrade, 1f);
            }
            else
            {
                HomeManager._homeManager.OpenIAP("fuel_upgrade", ui_helper.PLACE.GARAGE, false);
               
            }
        }
        SetChooseItem(3);
    }

    /// <summary>
    /// Loads the scene named "Level" plus the stored SelectedLevel asynchronously behind the
    /// loading screen, then logs the level and car to analytics.
    /// </summary>
    public void StartGame()
    {
        SoundManager.Instance.car_start();
        loading_GUI_v1.load("");
        SceneManager.LoadSceneAsync("Level" + PlayerPrefs.GetInt("SelectedLevel"));

        analytics_v3.log("play", "level", PlayerPrefs.GetInt("SelectedLevel").ToString());
        analytics_v3.log("play", "vehicle", PlayerPrefs.GetInt("SelectedCar").ToString());

        if (is_fist_time_play) is_fist_time_play = false;

    }

    #region EngineUpgrade
    /// <summary>
    /// The flag is stored inverted: a missing or zero value means first play, and setting false
    /// writes 1.
    /// </summary>
    public static bool is_fist_time_play
    {
        get
        {
            return PlayerPrefs.GetInt("is_fist_time_play", 0) == 0 ? true : false;
        }

        set
        {
            PlayerPrefs.SetInt("is_fist_time_play", value ? 0 : 1);
        }
    }

    /// <summary>
    /// Engine level for each vehicle, under key "Engine" plus the vehicle index. A stored value
    /// above game_data.level - 1 is written back at that cap before it is returned, so reading can
    /// change PlayerPrefs. For game_data.level 5, a stored 7 becomes 4.
    /// </summary>
    int current_engine_level
    {
        get
        {
            int _index = PlayerPrefs.GetInt("Engine" + vehicle_selector.selected_vehicle, 0);
            if (_index > game_data.level - 1)
            {
                PlayerPrefs.SetInt("Engine" + vehicle_selector.selected_vehicle, game_data.level - 1);
            }
            return PlayerPrefs.GetInt("Engine" + vehicle_selector.selected_vehicle, 0);
        }

        set
        {
            PlayerPrefs.SetInt("Engine" + vehicle_selector.selected_vehicle, value);
        }
    }

    /// <summary>
    /// With game_data.level 5 the engine is maxed at level 4, which shows as "+5".
    /// </summary>
    bool is_engine_update_max
    {
        get
        {
            return current_engine_level >= game_data.level - 1;
        }
    }
    /// <summary>
    /// Shows the formatted price of the next engine level, or "Completed" once the engine is maxed.
    /// </summary>
    void set_engine_price()
    {
        if (!is_engine_update_max)
        {
            price_txt_1.text = helper.format_short_money(_item[0].price[current_engine_level]);
        }
        else
        {
            price_txt_1.text = "Completed";
        }
    }

    #endregion

    #region SpeedUpgrade
    /// <summary>
    /// Same storage and clamping as current_engine_level, under key "Speed" plus the vehicle index.
    /// </summary>
    int current_Speed_level
    {
        get
        {
            int _index = PlayerPrefs.GetInt("Speed" + vehicle_selector.selected_vehicle, 0);
            if (_index > game_data.level - 1)
            {
                PlayerPrefs.SetInt("Speed" + vehicle_selector.selected_vehicle, game_data.level - 1);
            }
            return PlayerPrefs.GetInt("Speed" + vehicle_selector.selected_vehicle, 0);
        }

        set
        {
            PlayerPrefs.SetInt("Speed" + vehicle_selector.selected_vehicle, value);
        }
    }
    bool is_Speed_update_max
    {
        get
        {
            return current_Speed_level >= game_data.level - 1;
        }
    }
    /// <summary>
    /// Same as set_engine_price, for the speed label.
    /// </summary>
    void set_speed_price()
    {
        if (!is_Speed_update_max)
        {
            price_txt_2.text = helper.format_short_money(_item[1].price[current_Speed_level]);
        }
        else
        {
            price_txt_2.text = "Completed";
        }
    }
    #endregion

    #region SuspensionUpgrade
    /// <summary>
    /// Same storage and clamping as current_engine_level, under key "Suspension" plus the vehicle
    /// index.
    /// </summary>
    int current_Suspension_level
    {
        get
        {
            int _index = PlayerPrefs.GetInt("Suspension" + vehicle_selector.selected_vehicle, 0);
            if (_index > game_data.level - 1)
            {
                PlayerPrefs.SetInt("Suspension" + vehicle_selector.selected_vehicle, game_data.level - 1);
            }
            return PlayerPrefs.GetInt("Suspension" + vehicle_selector.selected_vehicle, 0);
        }

        set
        {
            PlayerPrefs.SetInt("Suspension" + vehicle_selector.selected_vehicle, value);
        }
    }
    bool is_Suspension_update_max
    {
        get
        {
            return current_Suspension_level >= game_data.level - 1;
        }
    }
    void set_suspension_price()
    {
        if (!is_Suspension_update_max)
        {
            price_txt_3.text = helper.format_short_money(_item[2].price[current_Suspension_level]);
        }
        else
        {
            price_txt_3.text = "Completed";
        }
    }
    #endregion

    #region FUEL
    /// <summary>
    /// Same storage and clamping as current_engine_level, under key "Fuel" plus the vehicle index.
    /// </summary>
    int current_Fuel_level
    {
        get
        {
            int _index = PlayerPrefs.GetInt("Fuel" + vehicle_selector.selected_vehicle, 0);
            if (_index > game_data.level - 1)
            {
                PlayerPrefs.SetInt("Fuel" + vehicle_selector.selected_vehicle, game_data.level - 1);
            }
            return PlayerPrefs.GetInt("Fuel" + vehicle_selector.selected_vehicle, 0);
        }

        set
        {
            PlayerPrefs.SetInt("Fuel" + vehicle_selector.selected_vehicle, value);
        }
    }

    bool is_Fuel_update_max
    {
        get
        {
            return current_Fuel_level >= game_data.level - 1;
        }
    }
    void set_fuel_price()
    {
        if (!is_Fuel_update_max)
        {
            price_txt_4.text = helper.format_short_money(_item[3].price[current_Fuel_level]);
        }
        else
        {
            price_txt_4.text = "Completed";
        }
    }
    #endregion
    /// <summary>
    /// Styles each part by its progress, (level + 1) / game_data.level. The border alpha is 255 ×
    /// progress, written in hex after white. The border's rotation runs once progress reaches 0.6.
    /// The icon scales linearly from 0.7 toward 1. For game_data.level 5 and level 2: progress is
    /// 0.6, alpha 153 gives "#FFFFFF99", rotation turns on, and the scale is 0.88.
    /// </summary>
    void set_effect_upgrade()
    {
        float scale_min = 0.7f, progress_rotate = 0.6f;
        // The cast to float keeps the fraction; integer division would give 0 for every level
        // below the cap.
        float progress = (current_engine_level + 1) / (float)game_data.level;
        float alpha = 255 * progress;
        _item[0]._border.color = helper.color_from_hex("#FFFFFF" + Mathf.RoundToInt(alpha).ToString("X"));
        // Needs a rotation component on each border image.
        _item[0]._border.GetComponent<rotation>().enabled = progress >= progress_rotate ? true : false;
        float scale = scale_min + (1 - scale_min) * progress;
        _item[0].icon.transform.localScale = new Vector3(scale, scale, scale);
        progress = (current_Speed_level + 1) / (float)game_data.level;
        alpha = 255 * progress;
        _item[1]._border.color = helper.color_from_hex("#FFFFFF" + Mathf.RoundToInt(alpha).ToString("X"));
        _item[1]._border.GetComponent<rotation>().enabled = progress >= progress_rotate ? true : false;
        scale = scale_min + (1 - scale_min) * progress;
        _item[1].icon.transform.localScale = new Vector3(scale, scale, scale);
        progress = (current_Suspension_level + 1) / (float)game_data.level;
        alpha = 255 * progress;
        _item[2]._border.color = helper.color_from_hex("#FFFFFF" + Mathf.RoundToInt(alpha).ToString("X"));
        _item[2]._border.GetComponent<rotation>().enabled = progress >= progress_rotate ? true : false;
        scale = scale_min + (1 - scale_min) * progress;
        _item[2].icon.transform.localScale = new Vector3(scale, scale, scale);
        progress = (current_Fuel_level + 1) / (float)game_data.level;
        alpha = 255 * progress;
        _item[3]._border.color = helper.color_from_hex("#FFFFFF" + Mathf.RoundToInt(alpha).ToString("X"));
        _item[3]._border.GetComponent<rotation>().enabled = progress >= progress_rotate ? true : false;
        scale = scale_min + (1 - scale_min) * progress;
        _item[3].icon.transform.localScale = new Vector3(scale, scale, scale);
    }

    /// <summary>
    /// Entry point for a part's button: selects the part, tries the upgrade, and logs the index to
    /// analytics whether or not the upgrade succeeded.
    /// </summary>
    public void choose_and_upgrade(int index)
    {
        SetChooseItem(index);
        Upgrade();

        analytics_v3.log("garage", "upgrade", index.ToString());
    }

    /// <summary>
    /// True when any unlocked vehicle has a part that is affordable and not maxed. To check each
    /// vehicle, this switches vehicle_selector.selected_vehicle to its index, so the level and
    /// price properties read that vehicle. The original selection is restored afterwards, and each
    /// item's index_temp is set to its index along the way.
    /// </summary>
    public static bool is_available_for_upgrade
    {
        get
        {
            int current_selected_vehicle = vehicle_selector.selected_vehicle;
            UpgradeCar upgrade_car = HomeManager.Instance.upgradeCarPanel.GetComponent<UpgradeCar>();
            garage_selector_GUI.Item[] list_items = HomeManager.Instance.vehiclePanel.GetComponent<garage_selector_GUI>()._item;
            bool _result = false;
            for (int i = 0; i < list_items.Length; i++)
            {
                vehicle_selector.selected_vehicle = i;
                list_items[i].index_temp = i;
                if (!list_items[i].is_lock)
                {
                    if (upgrade_car.is_upgrade_engine_available || upgrade_car.is_upgrade_speed_available || upgrade_car.is_upgrade_suspension_available || upgrade_car.is_upgrade_fuel_available) _result = true;
                }
            }
            vehicle_selector.selected_vehicle = current_selected_vehicle;
            return _result;
        }
    }

    public bool is_upgrade_engine_available
    {
        get
        {
            return is_enought_money_upgrade_engine && !is_engine_update_max;
        }
    }

    public bool is_upgrade_speed_available
    {
        get
        {
            return is_enought_money_upgrade_speed && !is_Speed_update_max;
        }
    }

    public bool is_upgrade_suspension_available
    {
        get
        {
            return is_enought_money_upgrade_suspension && !is_Suspension_update_max;
        }
    }

    public bool is_upgrade_fuel_available
    {
        get
        {
            return is_enought_money_upgrade_fuel && !is_Fuel_update_max;
        }
    }

    /// <summary>
    /// True when the checked level is at or above the threshold (game_data.level / 2 - 1, integer
    /// division) while any compared level is below it. For game_data.level 10 the threshold is 4,
    /// and checking 5 against {3, 6} returns true because 3 &lt; 4.
    /// </summary>
    bool check_unbalance(int upgrade_check_level, List<int> list_upgrade_compare)
    {
        int threshold = game_data.level / 2 - 1;
        if (upgrade_check_level < threshold) return false;
        foreach(int level_compare in list_upgrade_compare)
        {
            if (level_compare < threshold) return true;
        }
        return false;
    }
    /// <summary>
    /// Badges at most one button: the first of engine, speed, suspension, fuel that is affordable
    /// and not maxed. Engine and speed are skipped while check_unbalance finds them ahead of the
    /// other two of those three parts. All other buttons lose their badge, and badge_sign_manager
    /// then refreshes.
    /// </summary>
    public void update_UI()
    {

        if (is_upgrade_engine_available && !check_unbalance(current_engine_level, new List<int>() { current_Speed_level, current_Suspension_level }))
        {
            setup_badge_sign(upgrade_btn[0], true);
            clear_all_button_badge_except(upgrade_btn[0]);
        }
        else if (is_upgrade_speed_available && !check_unbalance(current_Speed_level, new List<int>() { current_engine_level, current_Suspension_level }))
        {
            setup_badge_sign(upgrade_btn[1], true);
            clear_all_button_badge_except(upgrade_btn[1]);
        }
        else if (is_upgrade_suspension_available)
        {
            setup_badge_sign(upgrade_btn[2], true);
            clear_all_button_badge_except(upgrade_btn[2]);
        }
        else if (is_upgrade_fuel_available)
        {
            setup_badge_sign(upgrade_btn[3], true);
            clear_all_button_badge_except(upgrade_btn[3]);
        }
        else
            clear_all_button_badge_except();
        badge_sign_manager.refresh_sign();
    }

    /// <summary>
    /// Adds a garage-upgrade badge only when none is present, and removes an existing badge when
    /// status is false, so each button keeps at most one badge.
    /// </summary>
    void setup_badge_sign(GameObject upgrade_btn, bool status)
    {
        if (status)
        {
            if (upgrade_btn.GetComponent<badge_sign>() == null)
            {
                var badge = upgrade_btn.AddComponent<badge_sign>();
                badge.type = badge_sign.TYPE.GARAGE_UPGRADE;
            }
        }
        else
        {
            if (upgrade_btn.GetComponent<badge_sign>() != null) Destroy(upgrade_btn.GetComponent<badge_sign>());
        }
    }
    /// <summary>
    /// With the default null no button is excepted, so every badge is removed.
    /// </summary>
    void clear_all_button_badge_except(GameObject work_btn = null)
    {
        foreach(GameObject btn in upgrade_btn)
        {
            if (!btn.Equals(work_btn)) setup_badge_sign(btn, false);
        }
    }
}
