/*
 * View references for one map cell, filled by map_data_item.set_data; btn fetches the Button on
 * the same object on each access.
 */
using UnityEngine;
using UnityEngine.UI;

public class map_item_GUI : MonoBehaviour {
    public Button btn {
        get {
            return GetComponent<Button>();
        }
    }

	public Text title_txt, best_score_txt, cost_txt, new_txt;
    public GameObject dark_img, lock_icon;
    public stars_3 stars;
    public Image thumbnail_img;

	void Start () {
	    
	}

    void Update () {
        
    }
}
