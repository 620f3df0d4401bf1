using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Car list of the garage: each car's coin price, lock and tire picture. Like map levels, car n
/// needs player level n before it can be bought.
/// </summary>
public class garage_selector_GUI : MonoBehaviour
{
    [System.Serializable]
    public class Item
    {
        public double price_coin;
        /// <summary>
        /// Tire picture shown on the upgrade panel for this car.
        /// </summary>
        public Image tired;
        public Text price_txt;
        public GameObject lock_img;
        /// <summary>
        /// The car's index (its "Car" + index PlayerPrefs key).
        /// </summary>
        public int index_temp;

        public bool is_lock
        {
            get
            {
                return PlayerPrefs.GetInt("Car" + index_temp, 0) == 0;
            }
        }

        /// <summary>
        /// A locked car shows its price (and buy button) once the player's level reaches it.
        /// </summary>
        public bool is_show_price
        {
            get
            {
                return is_lock && money_controller.level_CURRENT.level >= get_vehicle_level_required(index_temp);
            }
        }
    }

    public Item[] _item;

    public static garage_selector_GUI Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        for (int i = 0; i < _item.Length; i++)
        {
            _item[i].index_temp = i;
        }
    }

    void Start()
    {
        LoadItemInfor();
    }

    public static int get_vehicle_level_required(int vehicle)
    {
        return vehicle;
    }

    public void LoadItemInfor()
    {
        for (int i = 0; i < _item.Length; i++)
        {
            Item item = _item[i];
            item.index_temp = i;
            item.lock_img.SetActive(item.is_lock);
            item.price_txt.gameObject.SetActive(item.is_lock);
            item.price_txt.text = item.is_show_price ? helper.format_short_money(item.price_coin) : "LEVEL " + get_vehicle_level_required(i);
        }
    }
}
