/*
 * Runs the home screen's tab bar. Start wires each tab button to open its panel and ignores clicks
 * on the tab that is already current. set_tab_active records the current tab and swaps each tab's
 * bg and bg_active children to highlight it. current_tab is the only shared state: here only the
 * level handler sets it, so the other tabs match is_same_tab only after a call to the public
 * set_tab_active. The static is_*_active properties read it through Instance, which Awake sets.
 */
using UnityEngine;

public class tab_manager : MonoBehaviour
{
    // INIT
    public GameObject item_map;
    public GameObject item_garage;
    public GameObject item_rank;
    public GameObject item_level;
    public GameObject item_shop;

    GameObject current_tab;

    public static tab_manager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void clear_tab_active()
    {
        set_tab_active(null);
    }

    // Use this for initialization
    void Start()
    {
        //=====================
        // MAP
        item_map.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        // Listeners added from code are cleared before this one is added.
        item_map.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            // A click on the current tab does nothing, not even a log.
            if (is_same_tab(item_map))
            {
                helper.LOG_EDITOR("same tab, no work");
                return;
            }

            HomeManager.Instance.OpenMapPanel();
            analytics_v3.log("select_tab", "map", string.Empty);
        });

        // GARAGE
        item_garage.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        item_garage.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            if (is_same_tab(item_garage))
            {
                helper.LOG_EDITOR("same tab, no work");
                return;
            }

            HomeManager.Instance.OpenVehiclePanel();
            analytics_v3.log("select_tab", "garage", string.Empty);
        });

        // Level
        item_level.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        item_level.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            if (is_same_tab(item_level))
            {
                helper.LOG_EDITOR("same tab, no work");
                return;
            }

            // Only this handler marks its own tab as current here. The map, garage, rank and shop
            // handlers open their panels without changing current_tab.
            set_tab_active(item_level);

            game_controller.Instance.close_all_GUI();
            level_GUI.load();
            ui_helper.Instance.change_background(false);
            ui_helper.Instance.show_back_btn(ui_helper.PLACE.MAP);

            analytics_v3.log("select_tab", "level", string.Empty);
        });

        // RANK
        item_rank.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        item_rank.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            if (is_same_tab(item_rank))
            {
                helper.LOG_EDITOR("same tab, no work");
                return;
            }

            // Only the rank handler closes all GUI before opening its panel.
            game_controller.Instance.close_all_GUI();

            HomeManager.Instance.OpenRank_panel();
            analytics_v3.log("select_tab", "rank", string.Empty);
        });

        // shop
        item_shop.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        item_shop.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            if (is_same_tab(item_shop))
            {
                helper.LOG_EDITOR("same tab, no work");
                return;
            }

            HomeManager.Instance.OpenIAP("tab", ui_helper.PLACE.MAP, false);
            analytics_v3.log("select_tab", "shop", string.Empty);
        });

        // The rank tab is hidden right after it is wired, so its handler runs only if something
        // shows the tab again.
        item_rank.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void set_tab_active(GameObject tab_item = null)
    {
        // Passing null clears the highlight: every tab ends with bg shown and bg_active hidden.
        current_tab = tab_item;

        // disable all bg active
        helper.get_child(item_map, "bg_active").SetActive(false);
        helper.get_child(item_garage, "bg_active").SetActive(false);
        helper.get_child(item_level, "bg_active").SetActive(false);
        helper.get_child(item_rank, "bg_active").SetActive(false);
        helper.get_child(item_shop, "bg_active").SetActive(false);

        // enable all bg
        helper.get_child(item_map, "bg").SetActive(true);
        helper.get_child(item_garage, "bg").SetActive(true);
        helper.get_child(item_level, "bg").SetActive(true);
        helper.get_child(item_rank, "bg").SetActive(true);
        helper.get_child(item_shop, "bg").SetActive(true);

        if (tab_item != null)
        {
            helper.get_child(tab_item, "bg_active").SetActive(true);
            helper.get_child(tab_item, "bg").SetActive(false);
        }

        // Badges are refreshed after every tab change, including clearing.
        badge_sign_manager.refresh_sign(badge_sign.TYPE.ALL);
    }

    private bool is_same_tab(GameObject tab_check)
    {
        // Reference comparison; while current_tab is null, no tab matches.
        return current_tab == tab_check;
    }

    public static bool is_map_active
    {
        get
        {
            // Uses Instance without a check, so a tab_manager must have run Awake first.
            return Instance.is_same_tab(Instance.item_map);
        }
    }

    public static bool is_garage_active
    {
        get
        {
            return Instance.is_same_tab(Instance.item_garage);
        }
    }

    public static bool is_level_active
    {
        get
        {
            return Instance.is_same_tab(Instance.item_level);
        }
    }
}
