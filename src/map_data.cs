/*
 * Holds the list of map entries and handles taps on them. A tap selects an unlocked map, unlocks
 * for free a map the player's level already allows, or offers an early unlock for hard currency
 * and opens the shop if the balance is too low. Unlock state is stored in PlayerPrefs under prefix
 * plus the map index. Each unlock reloads every entry so that views and badges update.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class map_data : MonoBehaviour {
    public List<map_data_item> list_data;
    public static string prefix = "Level";
    public static map_data Instance {
        get;
        private set;
    }

    void Awake() {
        Instance = this;
    }
    
    void Start () {
        LoadItemInfor();
	}
    
    void Update () {
    }

    /// <summary>
    /// _index is the list position, which LoadItemInfor also stores as each entry's level_index.
    /// </summary>
    public void ChooseItem(int _index) {
        analytics_v3.log("map", "select", _index.ToString());
        if (!list_data[_index].is_lock) {
			PlayerPrefs.SetInt ("SelectedLevel", _index);
			map_selector.last_show_index = _index;
            HomeManager._homeManager.OpenVehiclePanel();
            ui_helper.Instance.show_back_btn(ui_helper.PLACE.MAP);
        }
        else if (list_data[_index].is_available_for_play) {
            unlock_map_success(_index);
        } else {
            string level_str = string.Format("LEVEL {0}", list_data[_index].level_required);
			game_controller.Instance.show_ask_popup(level_str, money_controller.MAP_UNLOCK_NOW_PRICE_HARD, list_data[_index].thumbnail, ()=>{
                // The balance is checked when the popup is confirmed, not when it opens.
                if (money_controller.balance_HARD >= money_controller.MAP_UNLOCK_NOW_PRICE_HARD) {
					money_controller.balance_HARD -= money_controller.MAP_UNLOCK_NOW_PRICE_HARD;
					shop_GUI.Instance.set_money_text(-money_controller.MAP_UNLOCK_NOW_PRICE_HARD);
					unlock_map_success (_index);
					analytics_v3.log ("map", "unlock", _index.ToString ());
                }
                else {
					HomeManager._homeManager.OpenIAP(prefix, ui_helper.PLACE.MAP, false);
                } 
            });
        }
    }

    void unlock_map_success(int _index) {
        PlayerPrefs.SetInt(prefix + _index.ToString(), 1);
		PlayerPrefs.SetInt ("SelectedLevel", _index);
		map_selector.last_show_index = _index;
        LoadItemInfor();

        HomeManager._homeManager.OpenVehiclePanel();
		social_share_GUI.load (true);
    }

    public void LoadItemInfor() {
        float COST = 0;
        for (int i = 0; i < list_data.Count; i++) {
            // The index comes from list order and is assigned before set_data, so each view and
            // the badge check use the position as the level.
            list_data[i].level_index = i;
            list_data[i].set_data(this);
        }

        helper.LOG_EDITOR(prefix + " COST: $" + COST);
    }

    /// <summary>
    /// Reads the list from the home screen's map panel, not from this instance. It returns the
    /// first locked map that the player's level reaches, or -1 if there is none.
    /// </summary>
    public static int first_available_for_unlock {
        get {
            List<map_data_item> list = HomeManager.Instance.mapPanel.GetComponent<map_data>().list_data;
            for (int i = 0; i < list.Count; i++) {
                if (list[i].is_available_for_play)
                    return i;
            }
            return -1;
        }
    }

    public static bool is_available_for_unlock {
        get {
            return first_available_for_unlock != -1;
        }
    }
    
    /// <summary>
    /// Lets map_data_item, a plain serializable class, remove a badge through this component.
    /// </summary>
    public void destroy_badge_sign(badge_sign bs) {
        Destroy(bs);
    }
}
