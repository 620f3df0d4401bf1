using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;
using GoogleMobileAds.Api;

/// <summary>
/// Persistent game-wide controller on the share_GUI object: panel switching on the home screen,
/// the ads banner, the ask popup, the server time for the daily gift, nitro (NO2) stock and the
/// store links, and the endings of a race and its flight bonus (wing effect): race bonuses are USD
/// amounts paid as coins at the player's coin rate, then shown flying to the play screen's coin counter.
/// </summary>
public class game_controller : MonoBehaviour
{
	[Header("Time server (setting TIME_SERVER_URL)")]
	public string time_server_url = "http://127.0.0.1:5757/";

	[Header("Ads")]
	public string banner_ad_unit_id = "ca-app-pub-3940256099942544/6300978111";

	[Header("Links")]
	public string publisher_name = "Lanvodex Game";
	public string facebook_page_url = "https://www.facebook.com/LanvodexGame";
	public string youtube_channel_url = "https://www.youtube.com/@LanvodexGame";

	/// <summary>
	/// Seconds the home screen waits before its banner shows, so the first popups come first.
	/// </summary>
	const float ADS_BANNER_DELAY = 1f;
	/// <summary>
	/// Seconds before a time server request gives up; no answer means no gift button.
	/// </summary>
	const int TIME_SERVER_TIMEOUT = 5;

	BannerView banner_view;
	bool is_banner_top;

	public static game_controller Instance { get; private set; }

	public static game_controller instance()
	{
		return Instance;
	}

	/// <summary>
	/// Same pattern as share_GUI: the first instance is kept, a later copy destroys its object.
	/// </summary>
	private void Awake()
	{
		if (Instance == null) Instance = this;
		else Destroy(gameObject);
	}

	#region GUI
	/// <summary>
	/// Hides every home panel and the popups that take a panel's place (daily gift, level), plus
	/// the garage-only NO2 box and starter button, and shows the VIP button again (the shop's gold
	/// tab hides it); the caller then opens the one it wants.
	/// </summary>
	public void close_all_GUI()
	{
		HomeManager hm = HomeManager.Instance;
		hide_panel(hm.mapPanel);
		hide_panel(hm.vehiclePanel);
		hide_panel(hm.upgradeCarPanel);
		hide_panel(hm.IAPPanel);
		hide_panel(hm.rank_panel);

		if (daily_reward_v2.Instance != null) daily_reward_v2.Instance.close();
		level_GUI level = helper.GUI.GetComponentInChildren<level_GUI>();
		if (level != null) level.close();

		home_GUI.Instance.show_starter_btn(false);
		home_GUI.Instance.show_vip_btn(true);
		home_GUI.Instance.show_NO2(false);
	}

	static void hide_panel(GameObject go)
	{
		if (go != null) go.SetActive(false);
	}

	public void show_removed_ads_popup()
	{
		GameObject obj = resources_controller_v1.load_prefab_CLONE("popup/removed_ads_popup", helper.GUI.transform);
		obj.GetComponent<popup_core>().show();
	}

	/// <summary>
	/// Asks to pay price_hard gold; accept runs when the player confirms.
	/// </summary>
	public void show_ask_popup(string title, int price_hard, Sprite sprite, cong_event accept)
	{
		GameObject obj = resources_controller_v1.load_prefab_CLONE("popup/ask_popup", helper.GUI.transform);
		obj.GetComponent<ask_popup_v0_1>().show_ask(title, price_hard, sprite, accept);
	}
	#endregion

	#region ads
	/// <summary>
	/// Shows the banner at the top or bottom of the screen; never once ads are removed.
	/// </summary>
	public void show_ads_banner(bool is_top)
	{
		if (money_controller.is_remove_ads)
		{
			hide_ads_banner();
			return;
		}

		if (banner_view != null && is_banner_top != is_top)
		{
			banner_view.Destroy();
			banner_view = null;
		}
		if (banner_view == null)
		{
			is_banner_top = is_top;
			banner_view = new BannerView(banner_ad_unit_id, AdSize.Banner, is_top ? AdPosition.Top : AdPosition.Bottom);
			banner_view.LoadAd(new AdRequest.Builder().Build());
		}
		banner_view.Show();
	}

	public IEnumerator show_ads_banner_async()
	{
		yield return new WaitForSeconds(ADS_BANNER_DELAY);
		show_ads_banner(false);
	}

	public void hide_ads_banner()
	{
		if (banner_view != null) banner_view.Hide();
	}
	#endregion

	#region server time
	/// <summary>
	/// Reads the time server; with its answer the daily gift knows today and the gift button shows
	/// when today's gift is due. No answer: no gift button.
	/// </summary>
	public static void gift_check_server_time(home_GUI hg)
	{
		Instance.StartCoroutine(Instance.request_get(Instance.time_server_url, (request_result rr) =>
		{
			if (!rr.is_success)
			{
				Debug.Log("time server: " + rr.error);
				return;
			}

			DateTime server_time;
			if (!DateTime.TryParseExact(rr.text.Trim(), "yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture,
				DateTimeStyles.AdjustToUniversal, out server_time))
			{
				Debug.Log("time server: unreadable answer " + rr.text);
				return;
			}

			daily_reward_v2.set_server_time(server_time);
			if (hg != null && daily_reward_v2.is_available())
			{
				hg.active_gift_btn();
			}
		}));
	}

	IEnumerator request_get(string url, request_callback callback)
	{
		using (UnityWebRequest www = UnityWebRequest.Get(url))
		{
			www.timeout = TIME_SERVER_TIMEOUT;
			yield return www.SendWebRequest();

			request_result rr = new request_result();
			rr.is_success = !(www.isNetworkError || www.isHttpError);
			rr.error = www.error;
			rr.text = rr.is_success ? www.downloadHandler.text : string.Empty;
			callback(rr);
		}
	}
	#endregion

	#region NO2
	/// <summary>
	/// Most nitro boosts a player can hold; VIP refills up to it.
	/// </summary>
	public const int NO2_MAX = 5;

	public static int NO2_amount
	{
		get
		{
			return PlayerPrefs.GetInt("NO2_amount", 0);
		}
		set
		{
			PlayerPrefs.SetInt("NO2_amount", Mathf.Max(0, value));
		}
	}

	public static bool NO2_is_MAX
	{
		get
		{
			return NO2_amount >= NO2_MAX;
		}
	}

	/// <summary>
	/// Each boost held raises the next one's price: 1x for the first, 2x with one held, and so on.
	/// </summary>
	public static int NO2_RATE_INCREASE_PRICE
	{
		get
		{
			return NO2_amount + 1;
		}
	}

	/// <summary>
	/// VIP players get their boosts back up to NO2_MAX for free.
	/// </summary>
	public static void NO2_refill_for_VIP()
	{
		if (VIP_controller.is_bought && !NO2_is_MAX)
		{
			NO2_amount = NO2_MAX;
		}
	}
	#endregion

	#region links
	public void more_game()
	{
		Application.OpenURL("market://search?q=pub:" + Uri.EscapeDataString(publisher_name));
	}

#if UNITY_ANDROID
	public void rate()
	{
		Application.OpenURL("market://details?id=" + Application.identifier);
	}

	public void like()
	{
		Application.OpenURL(facebook_page_url);
	}

	public void youtube()
	{
		Application.OpenURL(youtube_channel_url);
	}
#endif
	#endregion

	#region race
	/// <summary>
	/// Raised when a flight has shown and paid its wing effect (level 1 after 1 s, level 2 after
	/// 2 s in the air); ground_trigger_v1 reads them so each is paid once per flight. Both drop
	/// when the car lands.
	/// </summary>
	[HideInInspector] public bool is_wing_work_level_1;
	[HideInInspector] public bool is_wing_work_level_2;

	public void game_over_failed(string reason, float distance, int stars)
	{
		show_game_over(reason, distance, stars, money_controller.FAILED_BONUS_USD);
		analytics_v3.log("play", "failed", reason);
	}

	public void game_over_success(float distance, int stars)
	{
		show_game_over("completed", distance, stars, money_controller.WIN_BONUS_USD);
		analytics_v3.log("play", "success", stars.ToString());
	}

	void show_game_over(string reason, float distance, int stars, float bonus_usd)
	{
		double bonus = pay_coins(bonus_usd);
		game_over_GUI gui = game_over_GUI.load(reason, distance, stars, bonus);
		effect_earning.spawn_GUI(effect_earning.TYPE.COIN, gui.bonus_txt.gameObject, play_GUI.Instance.icon_coin, bonus, bonus_usd);
	}

	public void effect_wing_work(bool is_level_2)
	{
		if (is_level_2)
		{
			is_wing_work_level_2 = true;
		}
		else
		{
			is_wing_work_level_1 = true;
		}
		play_GUI.Instance.show_wing_effect(is_level_2);

		float usd = is_level_2 ? money_controller.AMOUNT_BONUS_FLY_LONG : money_controller.AMOUNT_BONUS_FLY;
		double coins = pay_coins(usd);
		effect_earning.spawn_sprite(effect_earning.TYPE.COIN, CarController.Instance.gameObject, play_GUI.Instance.icon_coin, coins, usd);

		StartCoroutine(reset_wing_work_when_landed());
	}

	IEnumerator reset_wing_work_when_landed()
	{
		while (ground_trigger_v1.is_fly)
		{
			yield return null;
		}
		is_wing_work_level_1 = false;
		is_wing_work_level_2 = false;
	}

	/// <summary>
	/// Credits usd as coins (soft currency) and returns the coins paid.
	/// </summary>
	public static double pay_coins(float usd)
	{
		double coins = usd * money_controller.RATE_usd_SOFT_currency_with_coin_gain();
		money_controller.balance_SOFT += coins;
		return coins;
	}
	#endregion
}
