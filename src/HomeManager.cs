/*
 * Drives the home screen. On start it stops the level music and shows the tutorial on the first
 * launch, otherwise the first bonus, and otherwise the ad banner. Each Open method closes every
 * GUI through game_controller, activates one panel, and then sets the background, the swipe sound,
 * the active tab and the back-button target. The coin methods adjust
 * money_controller.balance_SOFT, with AddCoin passing the negated amount to ChangeCoin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class HomeManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; Instance below takes a different path and looks up the component on
    /// home_GUI.
    /// </summary>
    public static HomeManager _homeManager;

    public GameObject mapPanel;
    public GameObject vehiclePanel;
    public GameObject upgradeCarPanel;
    public GameObject IAPPanel;
    public GameObject rank_panel;

    #region Level
    public static HomeManager Instance
    {
        get
        {
            return home_GUI.Instance.GetComponent<HomeManager>();
        }
    }
    #endregion

    void Awake()
    {
        _homeManager = this;
    }

    // Use this for initialization
    void Start()
    {
        SoundManager.Instance.LoadMusicAndSound();
        SoundManager.Instance.stop_level_music();

        // tutorial
        if (!tutorial_GUI.is_show)
        {
            tutorial_GUI.load();
        }
        // bonus
        else if (!first_bonus_GUI.is_first_bonus)
        {
            first_bonus_GUI.load();
        }
        else
        {
            StartCoroutine(game_controller.Instance.show_ads_banner_async());
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenMapPanel()
    {
        game_controller.Instance.close_all_GUI();

        // Item info is reloaded before the panel is shown, so it reflects the current state.
        mapPanel.GetComponent<map_data>().LoadItemInfor();
        mapPanel.SetActive(true);

        ui_helper.Instance.change_background(false);
        SoundManager.Instance.swipe_sound();

        tab_manager.Instance.set_tab_active(tab_manager.Instance.item_map);
        ui_helper.Instance.show_back_btn(ui_helper.PLACE.NONE);
    }
    public void OpenVehiclePanel()
    {
        game_controller.Instance.close_all_GUI();

        vehiclePanel.SetActive(true);

        ui_helper.Instance.change_background(true);
        SoundManager.Instance.swipe_sound();

        tab_manager.Instance.set_tab_active(tab_manager.Instance.item_garage);
        ui_helper.Instance.show_back_btn(ui_helper.PLACE.MAP);
        // Only the garage panel turns on the starter button and the NO2 display.
        home_GUI.Instance.show_starter_btn(true);
        home_GUI.Instance.show_NO2(true);
    }
    public void OpenUpgradeVehiclePanel()
    {
        game_controller.Instance.close_all_GUI();

        upgradeCarPanel.SetActive(true);
    }
    public void OpenRank_panel()
    {
        game_controller.Instance.close_all_GUI();
        rank_panel.SetActive(true);

        ui_helper.Instance.change_background(false);
        SoundManager.Instance.swipe_sound();

        tab_manager.Instance.set_tab_active(tab_manager.Instance.item_rank);
        ui_helper.Instance.show_back_btn(ui_helper.PLACE.MAP);
    }

    public void ChangeCoin(int _value)
    {
        // Subtracts from the balance, so a positive value spends coins.
        money_controller.balance_SOFT -= _value;
    }

    public void ChangeCoin(double _value)
    {
        money_controller.balance_SOFT -= _value;
    }

    public void AddCoin(int value)
    {
        // For example, AddCoin(50) calls ChangeCoin(-50), which raises the balance by 50.
        ChangeCoin(-value);
    }

    public void AddCoin(double value)
    {
        ChangeCoin(-value);
    }

    public void CloseIAP()
    {
        IAPPanel.SetActive(false);
    }

    public void OpenIAP(string analytics_refer = "", ui_helper.PLACE place_refer = ui_helper.PLACE.MAP, bool is_gold = false)
    {
        game_controller.Instance.close_all_GUI();

        shop_GUI.Instance.init_or_update_shop(true, string.Empty);
        // Tab 1 is shown when is_gold is true, tab 0 otherwise; analytics_refer is logged as the
        // shop's source.
        shop_GUI.Instance.show_tab(is_gold? 1: 0);
        IAPPanel.SetActive(true);
        ui_helper.Instance.change_background(false);
        analytics_v3.log("shop", analytics_refer, string.Empty);
        SoundManager.Instance.swipe_sound();

        tab_manager.Instance.set_tab_active(tab_manager.Instance.item_shop);
        ui_helper.Instance.show_back_btn(place_refer);
    }

    public void SettingPanel()
    {
        settings_GUI.load();
    }

    /// <summary>
    /// Only closes the IAP panel.
    /// </summary>
    public void PlayReward()
    {
        CloseIAP();
    }

    public void sound_click()
    {
        SoundManager.Instance.play_scale(SoundManager.Instance.click, 1);
    }
}
