/*
 * Describes one map entry and fills its map_item_GUI view from saved state. Lock state, best
 * distance and stars are read each time set_data runs, and the tap handler calls
 * map_data.ChooseItem with this entry's index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class map_data_item {
    [HideInInspector]
    public int level_index;
    public string name;
    public Sprite thumbnail;
    public map_item_GUI view;

    /// <summary>
    /// The required player level equals the list index, so map 3 needs level 3.
    /// </summary>
    public int level_required {
        get {
            return level_index;
        }
    }

    /// <summary>
    /// The entry is locked until the PlayerPrefs key for prefix plus the index holds a non-zero
    /// value; a missing key reads as 0.
    /// </summary>
    public bool is_lock {
        get {
            return PlayerPrefs.GetInt(map_data.prefix + level_index.ToString(), 0) == 0;
        }
    }

    /// <summary>
    /// Locked but within reach. With player level 5, map 3 is available and shows the new label.
    /// With level 2 it stays locked and shows the lock icon and "LEVEL 3".
    /// </summary>
    public bool is_available_for_play {
        get {
            return is_lock && (level_required <= money_controller.level_CURRENT.level);
        }
    }

    public void set_data(map_data md) {
		view.name = "map_item: " + name.ToUpper ();
        view.title_txt.text = name.ToUpper();
        view.cost_txt.text = "LEVEL " + level_required;
        view.best_score_txt.text = PlayerPrefs.GetInt("BestDistance" + level_index.ToString()) + "m";
        view.thumbnail_img.sprite = thumbnail;

        view.stars.set_stars(GameManager.get_level_stars(level_index));

        view.dark_img.SetActive(is_lock);
        view.lock_icon.SetActive(is_lock && !is_available_for_play);
        view.cost_txt.gameObject.SetActive(is_lock && !is_available_for_play);
        view.new_txt.gameObject.SetActive(is_available_for_play);
        view.best_score_txt.gameObject.SetActive(!is_lock);
        view.stars.gameObject.SetActive(!is_lock);

        view.btn.onClick.RemoveAllListeners();
        view.btn.onClick.AddListener(() => {
            md.ChooseItem(level_index);
        });

        bool has_badge_sign = view.dark_img.gameObject.GetComponent<badge_sign>() != null;
        // Only the first available map carries the badge, and other entries lose theirs, so the
        // badge moves on as maps are unlocked.
        if (is_available_for_play && level_index == map_data.first_available_for_unlock) {
            if (!has_badge_sign) {
                badge_sign bs = view.dark_img.gameObject.AddComponent<badge_sign>();
                bs.type = badge_sign.TYPE.MAP_ITEM;
            }
        }
        else {
            if (has_badge_sign) {
                md.destroy_badge_sign(view.dark_img.gameObject.GetComponent<badge_sign>());
            }
        }
	}
}
