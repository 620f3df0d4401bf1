using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Horizontal car carousel that snaps to one item after a swipe, shows the upgrade panel for owned
/// cars and a buy button for locked ones.
/// </summary>
public class vehicle_selector : MonoBehaviour, IEndDragHandler, IBeginDragHandler
{
	public GameObject upgrade_panel;
	public Image tired;
	public GameObject unlock_btn;

	
	float begin_drag_x;
	float end_drag_x;

	float begin_drag_time;
	float end_drag_time;

	/// <summary>
	/// An edge item counts as shown when at least 80% of it is on screen.
	/// </summary>
	const float PERCENT_SHOW_ITEM = 0.8f;
	/// <summary>
	/// A drag shorter than 10% of screen width within 0.25 s counts as a flick and moves one item.
	/// </summary>
	const float PERCENT_SHORT_DRAG = 0.1f;
	const float TIME_SHORT_DRAG = 0.25f;

	void show_upgrade_panel_with_effect()
	{
		GameObject obj_for_effect = upgrade_panel.transform.GetChild (0).gameObject;
		if (obj_for_effect.GetComponent<effect_popup_show> () == null) {
			obj_for_effect.AddComponent<effect_popup_show> ();
		}

		upgrade_panel.SetActive (true);
	}

	void show_unlock_btn_with_effect()
	{
		garage_selector_GUI gui = gameObject.GetComponent<garage_selector_GUI> ();
		// The buy button stays hidden for items that do not show a price.
		if (!gui._item [selected_vehicle].is_show_price)
			return;

		if (unlock_btn.GetComponent<effect_popup_show> () == null) {
			unlock_btn.AddComponent<effect_popup_show> ();
		}
		unlock_btn.SetActive (true);
	}

	void show_top_modules(int real_index)
	{
		// ==================== clear notify signs ===================
		badge_sign_manager.refresh_sign(badge_sign.TYPE.ALL);
		//=================================================================

		 
		upgrade_panel.SetActive (false);
		unlock_btn.SetActive (false);
		// real_index is the car index, one less than the carousel index.
		if (!is_lock (real_index)) {
			tired.sprite = select_vehicle (real_index).tired.sprite;
			
			//show panel with effect
			show_upgrade_panel_with_effect ();
		} else {

			//show button buy with effect
			show_unlock_btn_with_effect();

			//action on button buy
			unlock_btn.GetComponent<Button> ().onClick.RemoveAllListeners ();
			unlock_btn.GetComponent<Button> ().onClick.AddListener (() => {

				analytics_v3.log ("garage", "press_unlock", real_index.ToString());

				buy_vehicle_action (real_index);

			});
		}

	}

	// Use this for initialization
	void Start ()
	{
		
		// Item indices in the container start at 1; index 0 and the last child act as padding, so
		// valid carousel indices run from 1 to childCount - 2.
		show_item_work (last_show_index);
		tab_manager.Instance.set_tab_active (tab_manager.Instance.item_garage);
	}

	void OnEnable()
	{
		show_item_work (last_show_index);
	}

	// Update is called once per frame
	void Update ()
	{

	}

	/*
	case left to right return true, right to left return false
	*/
	bool is_drag_left_to_right {
		get {
			return this.begin_drag_x < this.end_drag_x;
		}
	}

	float time_drag {
		get {
			return(this.end_drag_time - this.begin_drag_time);
		}
	}

	bool is_short_drag {
		get { return(this.time_drag < TIME_SHORT_DRAG && Mathf.Abs (this.end_drag_x - this.begin_drag_x) / Screen.width < PERCENT_SHORT_DRAG);}
	}

	public void OnBeginDrag(PointerEventData data)
	{
		this.begin_drag_x = data.position.x;

		this.begin_drag_time = Time.time;

		upgrade_panel.SetActive (false);

		home_GUI.Instance.show_NO2 (false);
	}

	/**
	Hàm này được gọi khi kết thúc drag, trong hàm này chúng ta sẽ dò toạ độ mới được cách với current_show một percent, chọn ra para nào nhiều percent nhất.

	**/
	public void OnEndDrag(PointerEventData data)
	{
		this.end_drag_x = data.position.x;
		this.end_drag_time = Time.time;

		home_GUI.Instance.show_NO2 (true);

		gameObject.GetComponent<ScrollRect> ().StopMovement ();

		GameObject my_container = helper.get_child (gameObject, "LevelRoot");
		float total = my_container.transform.childCount;

		// ========================= TIM INDEX ITEM SHOW FULL ==========================
		int index_will_show = 1;
		// ========================= TIM INDEX ITEM SHOW FULL ==========================
		List<visible_item> list_visible = this.get_list_visible ();
		// ========================= TIM INDEX ITEM SHOW FULL ==========================
		if (list_visible.Count > 0) {
			if (this.is_drag_left_to_right) {
				// Dragging right favours the left item if it is at least 80% visible, otherwise
				// the centre item.
				index_will_show = (list_visible [0].percent_visible >= PERCENT_SHOW_ITEM) ? list_visible [0].index : list_visible [1].index;
			} else {
				// A third entry with percent 0 is the placeholder added when there is no item to
				// the right.
				bool has_item_right = list_visible [2].percent_visible > 0;
				if (has_item_right) {
					index_will_show = (list_visible [2].percent_visible >= PERCENT_SHOW_ITEM) ? list_visible [2].index : list_visible [1].index;
				} else {
					index_will_show = (list_visible [1].percent_visible >= PERCENT_SHOW_ITEM) ? list_visible [1].index : list_visible [0].index;
				}
			}
		} else {
			//is bound dectect
			index_will_show = this.get_min_index (my_container);
			helper.LOG_EDITOR ("BOUND DETECT");
		}
		// ========================= TIM INDEX ITEM SHOW FULL ==========================

		//IMPROVE RESULT
		if (this.is_short_drag && last_show_index == index_will_show) {
			// A flick that would land on the same item moves one item in the drag direction
			// instead.
			index_will_show = (this.is_drag_left_to_right) ? index_will_show - 1 : index_will_show + 1;
			analytics_v3.log ("garage", "short_drag", (is_drag_left_to_right) ? "L_R" : "R_L");
		} else {
			analytics_v3.log ("garage", "drag", (is_drag_left_to_right) ? "L_R" : "R_L");
		}
		// The saved index is stored before clamping, but show_item_work stores the clamped value
		// again.
		last_show_index = index_will_show;

		//detect boundary
		if (index_will_show < 1)
			index_will_show = 1;

		// Clamp to 1..childCount-2, e.g. 6 children give a range of 1 to 4.
		if (index_will_show > total - 2)
			index_will_show = Mathf.RoundToInt (total) - 2;

		//END

		this.show_item_work (index_will_show);
	}

	/**
	 * tính toán ra danh sách item + percent của chúng trên  màn hình
	 * Ta chia làm 4 trường hợp
	 * 1/ k(màn hình) nằm giữa i & (i+1) có dạng : ...--i---k---i+1---
	 * 2/ k nằm giữa 2 item nhưng 1 bên item vô (i+1 trùng biên trái) : ...-i---k--- 
	 * 3/ k nằm giưa 2 item nhưng 1 bên item vô (i trùng biên phải) : ----k-i+1---
	 * 4/ item gần nhất nằm ở biên (đầu hoặc cuối danh sách): trả về danh sách rỗng.
	 **/
	List<visible_item> get_list_visible()
	{
		List<visible_item> list_visible = new List<visible_item> ();

		GameObject my_container = helper.get_child (gameObject, "LevelRoot");
		// Item width is taken from the spacing of the first two children, so the container needs
		// at least two.
		float width_item = Mathf.Abs (my_container.transform.GetChild (0).position.x - my_container.transform.GetChild (1).position.x);

		int min_index = this.get_min_index (my_container);

		//case 4
		if (min_index == 0 || min_index == my_container.transform.childCount - 1) {
			return list_visible;//return empty
		}

		//case 1-2-3
		int step_i = Mathf.RoundToInt (Screen.width / width_item);

		// If the nearest positive item is still within half a width of the left edge, it is the
		// left item itself.
		bool is_case_2 = my_container.transform.GetChild (min_index).position.x <= width_item / 2f;

		int index_i = is_case_2 ? min_index : min_index - 1;

		GameObject item_i = my_container.transform.GetChild (index_i).gameObject;
		float left_x = item_i.transform.position.x + width_item / 2f;
		// Visible fraction of the left item, e.g. centre at 0 with width 800 gives 400 / 800 =
		// 0.5.
		float percent_i = left_x / width_item;

		// The list always has three entries so the caller can read index 2 without a bounds check.
		bool is_out_bound_right = index_i + 2 > (my_container.transform.childCount - 1);
		float percent_i_plus_2 = 0f;
		if (!is_out_bound_right) {
			GameObject item_i_plus_2 = my_container.transform.GetChild (index_i + 2).gameObject;
			float right_x = Screen.width + width_item / 2 - item_i_plus_2.transform.position.x;
			percent_i_plus_2 = right_x / width_item;
		}

		list_visible.Add (new visible_item (my_container.transform.GetChild (index_i).gameObject, index_i, percent_i));
		list_visible.Add (new visible_item (my_container.transform.GetChild (index_i + 1).gameObject, index_i + 1, 1));
		if (!is_out_bound_right) {
			list_visible.Add (new visible_item (my_container.transform.GetChild (index_i + 2).gameObject, index_i + 2, percent_i_plus_2));
		}	else {
			list_visible.Add(new visible_item(null, 0, 0));
		}

		return list_visible;
	}

	public static int last_show_index {
		set {
			PlayerPrefs.SetInt ("last_show_index_vehicle", value);
		}
		get {
			return PlayerPrefs.GetInt ("last_show_index_vehicle", 1);
		}
	}

	//trả về chỉ số của item có tọa độ x dương nhỏ nhất
	int get_min_index(GameObject container)
	{
		float abs_min = 0;
		int min_i = 0;
		bool is_fist_time = false;
		for (int i = 0; i < container.transform.childCount; i++) {
			if (container.transform.GetChild (i).position.x > 0) {
				if (!is_fist_time) {
					is_fist_time = true;
					abs_min = container.transform.GetChild (i).position.x;
					min_i = i;
				} else if (container.transform.GetChild (i).position.x < abs_min) {
					abs_min = container.transform.GetChild (i).position.x;
					min_i = i;
				}
			}
		}
		return min_i;
	}

	//====================================================================
	//tinh toan vi tri
	//====================================================================
	//=============================X| Y--core=========================
	//tinh toan vi tri
	public void show_item (int index)
	{
		if (index == last_show_index) {
			analytics_v3.log ("garage", "click_on_car", "no_show");
			return;
		}
		analytics_v3.log ("garage", "click_on_car", string.Empty);
		show_item_work (index);
	}

	void show_item_work(int index)
	{
		last_show_index = index;

		GameObject my_container = helper.get_child (gameObject, "LevelRoot");
		float total = my_container.transform.childCount;
		// Each item is 800 units wide and the container is centred: with 5 items, size is 2000 and
		// index 1 gives 2000 - 800 - 400 = 800.
		float size = my_container.transform.childCount * 800f / 2f;
		float destination_x = size - index * 800 - 400;//vi tri item dich den theo truc x
		my_container.transform.localPosition = helper.set_vector3_x (my_container.transform.localPosition, destination_x);

		// play sound
		if (SoundManager.Instance != null) {
			SoundManager.Instance.swipe_sound ();
		}

		//saving index
		int saved_value = index - 1;//pref_common save index -1
		PlayerPrefs.SetInt ("SelectedCar", saved_value);

		//show top modules
		show_top_modules (index - 1);

		analytics_v3.log ("garage", "select_car", "" + saved_value);
	}

	bool is_lock(int real_index)
	{
		string str = "Car";
		return PlayerPrefs.GetInt (str + real_index, 0) == 0;
	}

	void buy_vehicle_action(int real_index)
	{
		garage_selector_GUI.Item[] items = gameObject.GetComponent<garage_selector_GUI> ()._item;
		string str = "Car";

		// Coins are deducted only when the balance covers the price; otherwise the IAP shop opens
		// with the garage as back target.
		if (money_controller.balance_SOFT >= items [real_index].price_coin) {
			money_controller.balance_SOFT -= items [real_index].price_coin;

			//mo khoa va select
			PlayerPrefs.SetInt (str + real_index.ToString (), 1);
			PlayerPrefs.SetInt ("SelectedCar", real_index);

			//update text
			shop_GUI.Instance.set_money_text (0, -items [real_index].price_coin, 0);

			//show_tab engine unlock
			gameObject.GetComponent<garage_selector_GUI> ().LoadItemInfor ();

			//top module show tired
			show_top_modules (real_index);

			social_share_GUI.load (false, true);

			analytics_v3.log ("garage", "unlock_success", real_index.ToString());


		} else {
			HomeManager._homeManager.OpenIAP (str, ui_helper.PLACE.GARAGE, false);
		}
	}

	garage_selector_GUI.Item select_vehicle(int real_index)
	{
		garage_selector_GUI.Item[] items = gameObject.GetComponent<garage_selector_GUI> ()._item;
		return items [real_index];
	}

	public static int selected_vehicle {
		get {
			return PlayerPrefs.GetInt ("SelectedCar", 0);
		}
		set {
			PlayerPrefs.SetInt ("SelectedCar", value);
		}
	}
	private class visible_item
	{
		public GameObject item;
		public int index;
		public float percent_visible;

		public visible_item(GameObject item, int index, float percent_visible)
		{
			this.item = item;
			this.index = index;
			this.percent_visible = percent_visible;
		}
	}
}
