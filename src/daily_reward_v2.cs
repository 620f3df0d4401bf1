/*
 * Tracks a daily login reward in PlayerPrefs and shows it as a four-slot popup. Claimed dates are
 * kept as a '|'-joined list of dd_MM_yyyy strings capped at four entries. The day checks
 * (is_available, is_day_2, is_day_3, is_day_4_plus) work out the current step from that list's
 * length and from whether its last entry equals today's date, which is taken from the server time.
 * load builds the popup by calling init for the VIP widgets, then set_item_data, which uses those
 * checks to mark each slot as rewarded, claimable or next and gives each slot a claim callback
 * that saves a gift_day_data record. set_server_time must be called before these checks so that
 * today is the real date.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System;

public class daily_reward_v2 : popup_core {
	const string DAILY_REWARD_DATA = "DAILY_REWARD_DATA";

	public Text vip_soft_txt;
	public Text vip_hard_txt;
	public GameObject item_container;

	public static daily_reward_v2 Instance{ get; private set; }

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// /Pop up daily reward
	/// </summary>
	public static void load()
	{
		//Load panel = used tag from share_GUI
		GameObject obj = resources_controller_v1.load_prefab_CLONE ("popup/gift_GUI", share_GUI.Instance.transform, false);
		daily_reward_v2 gui = obj.GetComponent<daily_reward_v2> ();

		// init runs before set_item_data, and both run before show, so the popup appears with its
		// VIP state and slot data already filled in.
		gui.init ();

		gui.set_item_data ();

	
		//show
		gui.show (true);

	}
	/// <summary>
	/// Written only by set_server_time; until that is called it holds default(DateTime), and every
	/// date check compares against that value.
	/// </summary>
	static DateTime today_month_year_server;



	void init()
	{
		vip_soft_txt.text = "X" + VIP_controller.DAILY_BONUS_SOFT_GAIN_PERCENT;
		vip_hard_txt.text = "X" + VIP_controller.DAILY_BONUS_HARD_GAIN_PERCENT;

		// Scans only direct children by name; vip_img is shown only to VIP owners and vip_btn only
		// to everyone else.
		for (int i = 0; i < this.transform.childCount; i++) {
			if (this.transform.GetChild (i).name == "vip_img") {
				this.transform.GetChild (i).gameObject.SetActive (VIP_controller.is_bought);
			}

			if (this.transform.GetChild (i).name == "vip_btn") {
				this.transform.GetChild (i).gameObject.SetActive (!VIP_controller.is_bought);
				helper.get_child (this.transform.GetChild (i).gameObject, "Text").GetComponent<Text> ().text = "Get X" + VIP_controller.DAILY_BONUS_SOFT_GAIN_PERCENT;
				// Listeners are cleared first so that calling init again does not stack a second
				// handler on the button.
				this.transform.GetChild (i).GetComponent<Button> ().onClick.RemoveAllListeners ();
				this.transform.GetChild (i).GetComponent<Button> ().onClick.AddListener (() => {
					vip_GUI.load (true);
					game_controller.Instance.hide_ads_banner();
					analytics_v3.log ("VIP", "gift", string.Empty);
				});
			}
		}
	}

	void set_item_data()
	{
		// Each child of item_container is one slot, and slots 0 to 3 carry rewards; a new
		// gift_item is added on every call, which works because load always builds a fresh clone.
		for (int i = 0; i < item_container.transform.childCount; i++) {
			gift_item giftor = item_container.transform.GetChild (i).gameObject.AddComponent<gift_item> ();

			bool is_rewarded =false;
			bool is_available = false;
			string day_str = string_localized.day().ToUpper() + " " + (i + 1);
			// Slot 3 stands for every day from the fourth on, so its label shows the real day
			// number: with total_days 6 it reads day 7 while today is open and day 6 once today is
			// claimed, and below 4 it stays at 4.
			if (i == 3) {
				if (total_days < 4) {
					day_str = string_localized.day ().ToUpper () + " 4";
				} else {
					int present_day = (daily_reward_v2.is_rewarded ()) ? total_days : total_days + 1;
					day_str = string_localized.day ().ToUpper () + " " + present_day;
				}
			}
				
			//Tính toán lại để bắt ngày xem là từ đâu
			int real_index_based_on_last_day = -1;
			// Index of the current step taken from the stored list: 0 for day 1, up to 3 for day 4
			// and later.
			if (daily_reward_v2.is_day_4_plus ()) {
				real_index_based_on_last_day = 3;
			} else if (daily_reward_v2.is_day_3 ()) {
				real_index_based_on_last_day = 2;
			} else if (daily_reward_v2.is_day_2 ()) {
				real_index_based_on_last_day = 1;
			} else {
				real_index_based_on_last_day = 0;
			}

			// Slots up to this index are already claimed; while today is still open the current
			// step itself is not yet claimed, hence the minus one. Example: two stored days with
			// today open give step 2, so slots 0 and 1 show as rewarded and slot 2 as claimable.
			int real_index_be_for_available = (daily_reward_v2.is_available()) ? real_index_based_on_last_day - 1 : real_index_based_on_last_day;

			is_rewarded = i <= real_index_be_for_available;

			int real_index_based_on_available = -1;
			if (daily_reward_v2.is_available()) {
				if (is_day_4_plus()) {
					real_index_based_on_available = 3;
				} else if (is_day_3()) {
					real_index_based_on_available = 2;
				} else if (is_day_2()) {
					real_index_based_on_available = 1;
				} else {
					real_index_based_on_available = 0;
				}
			}

			// Matches a slot only while today is open; otherwise real_index_based_on_available
			// stays -1.
			is_available = i == real_index_based_on_available;

			int real_index_active = -1;
			real_index_active = (daily_reward_v2.is_available()) ? real_index_based_on_available + 1 : real_index_be_for_available + 1;

			// After today's claim this flags the slot after the claimed one. For example, three
			// stored days including today give step 2 and flag slot 3; at day 4 or later the index
			// is 4, no slot matches, and tomorrow_txt is shown instead.
			bool is_currenct_available = (i == real_index_active) && daily_reward_v2.is_rewarded();

			float VIP_rate = 1;
			if (i == 0) {
				
				// Day 1 pays the USD price divided by the price of one hard unit and is saved with
				// is_hard true; VIP owners get it multiplied by the hard gain percent, which is
				// also passed on as VIP_rate.
				double soft = money_controller.DAILY_REWARD_PRICE_DAY_1 / money_controller.PRICE_USD_1_HARD_CURRENCY;
				if (VIP_controller.is_bought)
				{
					soft *= VIP_controller.DAILY_BONUS_HARD_GAIN_PERCENT;
					VIP_rate = VIP_controller.DAILY_BONUS_HARD_GAIN_PERCENT;
				}
				gift_day_data gdd1 = new gift_day_data(1);
				gdd1.load ();
				// Once this slot is in the past or was claimed today, the amount saved at claim
				// time is shown instead of the freshly computed one, so later VIP or rate changes
				// do not alter a past reward.
				double amount_shown = (daily_reward_v2.is_rewarded () || is_day_2 () || is_day_3 () || is_day_4_plus()) ? gdd1.data : soft;
				giftor.set_data (is_rewarded, is_available, is_currenct_available, day_str, helper.format_short_money (amount_shown, 1), 
					() => {
						// The callback stores the computed amount but hands home_GUI the base USD
						// price, together with the day number and VIP_rate.
						gdd1 = new gift_day_data(1, soft, true);
						gdd1.save();
						home_GUI.Instance.daily_bonus_user (money_controller.DAILY_REWARD_PRICE_DAY_1, day_str, true, 1, VIP_rate);
						analytics_v3.log ("gift", day_str.Replace(" ", "_"), string.Empty);
					});
			} else if (i == 1) {
				// Day 2 is soft currency: the USD price times the soft rate from money_controller,
				// with the soft VIP multiplier for owners.
				double soft = money_controller.DAILY_REWARD_PRICE_DAY_2 * money_controller.RATE_usd_SOFT_currency_with_coin_gain();
				if (VIP_controller.is_bought)
				{
					soft *= VIP_controller.DAILY_BONUS_SOFT_GAIN_PERCENT;
					VIP_rate = VIP_controller.DAILY_BONUS_SOFT_GAIN_PERCENT;
				}
				gift_day_data gdd2 = new gift_day_data(2);
				gdd2.load ();
				double amount_shown = (daily_reward_v2.is_rewarded () || is_day_3 () || is_day_4_plus()) ? gdd2.data : soft;
				giftor.set_data (is_rewarded, is_available, is_currenct_available, day_str, helper.format_short_money (amount_shown, 1), 
					() => {
						gdd2 = new gift_day_data(2, soft, false);
						gdd2.save();
						home_GUI.Instance.daily_bonus_user (money_controller.DAILY_REWARD_PRICE_DAY_2, day_str, false, 2, VIP_rate);
						analytics_v3.log ("gift", day_str.Replace(" ", "_"), string.Empty);
					});
			} else if (i == 2) {
				double hard = money_controller.DAILY_REWARD_PRICE_DAY_3 / money_controller.PRICE_USD_1_HARD_CURRENCY;
				if (VIP_controller.is_bought)
				{
					hard *= VIP_controller.DAILY_BONUS_HARD_GAIN_PERCENT;
					VIP_rate = VIP_controller.DAILY_BONUS_HARD_GAIN_PERCENT;
				}
				gift_day_data gdd3 = new gift_day_data(3);
				gdd3.load ();
				double amount_shown = (daily_reward_v2.is_rewarded () || is_day_4_plus()) ? gdd3.data : hard;
				giftor.set_data (is_rewarded, is_available, is_currenct_available, day_str, helper.format_short_money (amount_shown, 1), 
					() => {
						gdd3 = new gift_day_data(3, hard, true);
						gdd3.save();
						home_GUI.Instance.daily_bonus_user (money_controller.DAILY_REWARD_PRICE_DAY_3, day_str, true, 3, VIP_rate);
						analytics_v3.log ("gift", day_str.Replace(" ", "_"), string.Empty);
					});
			} else if (i == 3) {
				//alternate soft or hard
				gift_day_data gdd4 = new gift_day_data(4);
				gdd4.load ();
				// From day 4 on the currency alternates: the flag saved by the previous day-4
				// claim is inverted, so a hard claim makes the next one soft and the other way
				// round. With no record the flag loads as false, so the first such reward is hard.
				bool is_reward_hard = !gdd4.is_hard;
				double amount_unit = (is_reward_hard) ? money_controller.DAILY_REWARD_PRICE_DAY_4_PLUS / money_controller.PRICE_USD_1_HARD_CURRENCY : money_controller.DAILY_REWARD_PRICE_DAY_4_PLUS * money_controller.RATE_usd_SOFT_currency_with_coin_gain ();//if hard => convert to hard
				if (VIP_controller.is_bought)
				{
					amount_unit *= (is_reward_hard) ? VIP_controller.DAILY_BONUS_HARD_GAIN_PERCENT : VIP_controller.DAILY_BONUS_SOFT_GAIN_PERCENT;
					VIP_rate = (is_reward_hard) ? VIP_controller.DAILY_BONUS_HARD_GAIN_PERCENT : VIP_controller.DAILY_BONUS_SOFT_GAIN_PERCENT;
				}
				// Slot 3 is shared by all later days, so the stored amount is shown only after
				// today's claim.
				double amount_shown = (daily_reward_v2.is_rewarded ()) ? gdd4.data : amount_unit;
				giftor.set_data (is_rewarded, is_available, is_currenct_available, day_str, helper.format_short_money (amount_shown, 1), 
					() => {
						gdd4 = new gift_day_data(4, amount_unit, is_reward_hard);
						gdd4.save();
						home_GUI.Instance.daily_bonus_user (money_controller.DAILY_REWARD_PRICE_DAY_4_PLUS, day_str, is_reward_hard, 4, VIP_rate);
						analytics_v3.log ("gift", day_str.Replace(" ", "_"), string.Empty);
					}, gdd4);
			}
		}

		bool is_show_tomorrow = daily_reward_v2.is_rewarded () && daily_reward_v2.is_day_4_plus ();
		helper.get_child (gameObject, "tomorrow_txt").SetActive (is_show_tomorrow);
	}
	public static void test()
	{
		helper.LOG_EDITOR ("today " + today_month_year ());
		helper.LOG_EDITOR ("is available " + daily_reward_v2.is_available ());
		helper.LOG_EDITOR ("store: " + string.Join ("|", daily_reward_v2.get_list_days ().ToArray ()));
	}
	// Update is called once per frame
	void Update () {
		
	}

	public static void set_server_time(DateTime server_time)
	{
		daily_reward_v2.today_month_year_server = server_time;
	}

	/// <summary>
	/// Todays the month year.
	/// </summary>
	/// <returns>The month year.</returns>
	static string today_month_year()
	{
		
		string today_date = daily_reward_v2.today_month_year_server.ToString("dd_MM_yyyy");
		return today_date;
	}

	/// <summary>
	/// Yesterday month and year
	/// </summary>
	/// <returns>The month year.</returns>
	static string yesterday_month_year()
	{
		
		string yesterday_date = daily_reward_v2.today_month_year_server.AddDays(-1).ToString("dd_MM_yyyy");
		return yesterday_date;
	}

	static string last_day_month_year()
	{
		// Empty when no day is stored, so for a fresh user nothing matches today and the reward is
		// available.
		List<string> dt = daily_reward_v2.get_list_days ();
		if (dt.Count == 0)
			return string.Empty;
		return dt [dt.Count - 1];
	}

	static List<string> get_list_days()
	{

		// An empty pref returns an empty list, because Split on an empty string yields one blank
		// entry that would count as a stored day.
		if (string.IsNullOrEmpty (PlayerPrefs.GetString (DAILY_REWARD_DATA, string.Empty)))
			return new List<string> ();

		string[] dts = PlayerPrefs.GetString (DAILY_REWARD_DATA, string.Empty).Split (new char[]{ '|' });
		return new List<string> (dts);
	}
			
	public static void save_reward()
	{
		List<string> dts_result = new List<string> ();
		List<string> dts = daily_reward_v2.get_list_days ();
		// At most the last three stored dates are kept before today is appended, so the list never
		// exceeds four entries; for example a|b|c|d becomes b|c|d|today. Today is appended even if
		// it already ends the list; is_available is what reports whether today was claimed.
		if (dts.Count >= 3) {
		//start get element from array index = CURRENT COUNT - 3
			dts_result.Add (dts [dts.Count - 3]);
		}
		if (dts.Count >= 2) {
			dts_result.Add (dts [dts.Count - 2]);
		}
		if (dts.Count >= 1) {
			dts_result.Add (dts [dts.Count - 1]);
		}
		//add current date
		dts_result.Add(daily_reward_v2.today_month_year());
		//save to prefs
		PlayerPrefs.SetString (DAILY_REWARD_DATA, string.Join ("|", dts_result.ToArray ()));
		// Unlike the capped list, this counter keeps growing, and it supplies the day number shown
		// on slot 3.
		daily_reward_v2.total_days += 1;

	}

	public static bool is_available()
	{
		// Compares date strings only, so a new calendar day in server time makes the reward
		// available whatever the hour.
		return !(daily_reward_v2.today_month_year().Equals(daily_reward_v2.last_day_month_year()));
	}

	public static bool is_rewarded()
	{
		return !is_available ();
	}

	public static bool is_day_2()
	{
		if (daily_reward_v2.is_rewarded ()) {
			// After today's claim the list already includes today, so day 2 means two entries;
			// before the claim it means one.
			return daily_reward_v2.get_list_days().Count == 2 ;
		} else {
			return (daily_reward_v2.is_available() && daily_reward_v2.get_list_days().Count == 1);
		}
	}

	public static bool is_day_3()
	{
		if (daily_reward_v2.is_rewarded()) {
			return  daily_reward_v2.get_list_days().Count == 3;
		} else {
			return (daily_reward_v2.is_available() && daily_reward_v2.get_list_days().Count == 2);
		}
	}

	public static bool is_day_4_plus()
	{
		if (daily_reward_v2.is_rewarded()) {
			return  daily_reward_v2.get_list_days().Count == 4;
		} else {
			// Before the claim, three or more entries mean day 4 or later; after the claim, the
			// cap of four makes a count of 4 the only matching case.
			return (daily_reward_v2.is_available() && daily_reward_v2.get_list_days().Count >= 3);
		}
	}

	public static int total_days {
		set {
			PlayerPrefs.SetInt ("daily_reward_total_days", value);
		}
		get {
			return PlayerPrefs.GetInt ("daily_reward_total_days", 0);
		}
	}


}

/// <summary>
/// A per-day claim record in PlayerPrefs, keyed by the day number placed in front of fixed
/// suffixes; for example, day 4 uses '4gift_day_data data'.
/// </summary>
public class gift_day_data
{
	public int day;
	public double data = 0;
	public bool is_hard;

	public gift_day_data(int day, double data = 0, bool is_hard = false)
	{
		this.day = day;
		this.data = data;
		this.is_hard = is_hard;
	}

	public void save(){
		// The amount is stored as rounded text via F0, so 12.6 is saved as 13 and loads back as
		// 13.
		PlayerPrefs.SetString (this.day + "gift_day_data data", this.data.ToString("F0"));
		PlayerPrefs.SetInt (this.day + "gift_day_data is_hard", this.is_hard ? 1 : 0);
	}

	public void load(){
		this.data = double.Parse( PlayerPrefs.GetString (this.day + "gift_day_data data", "0"));
		this.is_hard =(PlayerPrefs.GetInt (this.day + "gift_day_data is_hard", 0) == 1);
	}
}
