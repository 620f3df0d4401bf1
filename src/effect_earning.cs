using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// lớp nâng cao cho hệ thống hiệu ứng effect UI (GUI) và world object.
/// </summary>
public class effect_earning : MonoBehaviour
{
	public enum TYPE
	{
		NONE,
		COIN,
		GOLD,
		EXP,
		FUEL
	}

	public TYPE type;
	public double value_bring;
	public int count_use; // tracking số lần dùng lại

	private bool is_working; // check xem có cho phép máy xử lý xử lý hay không??

	// for VIEW
	[Header("for VIEW")]
	public GameObject finish_point; // a finish point-east (v1)

	private Vector3 start_point; // a start point
	private float time_wait = 0.5f;
	private Rigidbody2D rigidBody;

	public float time_start_wave;

	private bool is_data_setup_complete
	{
		get
		{
			return finish_point != null;
		}
	}

	// override for fast view
	public override string ToString()
	{
		return string.Format("{0}({1})", type.ToString(), count_use);
	}


	/// <summary>
	/// Initial push scales with screen height; with a height of 1800 it is 12 * 1800 / 900 = 24.
	/// </summary>
	private float speedstart
	{
		get
		{
			float max_speed = 12; // max speed của hệ thống effect. (default is: ipad air)
			float percent_coins_per_speed = Screen.height / 900f;
			return max_speed * percent_coins_per_speed;
		}
	}

	/// <summary>
	/// 1): đồng tiền nảy ra kiểu first sell hero, (1s)
	/// 2): move về hướng spos_coins
	/// </summary>
	public void init_or_refresh(Vector3 start_point, GameObject finish_point, double value_bring)
	{
		// setup data in here
		this.start_point = start_point;
		this.finish_point = finish_point;
		this.value_bring = value_bring;

		// setup OTHER default
		gameObject.SetActive(true);
		// Arms check_distance_beat; until disable_effect clears it, arrival is checked every
		// frame.
		is_working = true;

		StartCoroutine(init_coin()); // run effect (have yield)

		// Flight starts after the fixed pause plus this coin's wave delay, which spawn sets before
		// this call.
		Invoke("enablemove", time_wait + time_start_wave);
	}

	// Update is called once per frame
	void Update()
	{
		check_distance_beat();
	}

	private IEnumerator init_coin()
	{
		// Polls until a finish point exists before placing the coin.
		while (!is_data_setup_complete)
		{
			yield return new WaitForSeconds(0.1f);
		}

		transform.position = start_point;

		// init physic component
		if (gameObject.GetComponent<Rigidbody2D>() == null)
		{
			// rigidBody is only assigned when a new body is added here; if the object already has
			// one, the field keeps its old value.
			rigidBody = gameObject.AddComponent<Rigidbody2D>();
		}
		if (rigidBody != null)
		{
			rigidBody.mass = 0.001f;
			rigidBody.gravityScale = -0.5f;
			rigidBody.angularDrag = rigidBody.angularDrag = 0;
			// Static holds the coin still during the wave delay; it is switched to Dynamic
			// afterwards.
			rigidBody.bodyType = RigidbodyType2D.Static; // không vật lí, chỉ hiệu ứng đứng yên để vật lí ngẫu hứng lên
		}

		// tạm thời disable trong 1 frame cho phép physic update thấy là không có rigi body => ngưng di chuyển trong 1 frame đó.
		GetComponent<Image>().enabled = false;
		// The image stays hidden for the wave delay so waiting coins do not show at the start
		// point.
		yield return new WaitForSeconds(time_start_wave);

		// reset via default
		if (rigidBody != null)
		{
			rigidBody.bodyType = RigidbodyType2D.Dynamic;
		}
		GetComponent<Image>().enabled = true;

		add_random_force(speedstart);
	}

	private float get_random_percent()
	{
		// Multiplier from 0.1 to 2 applied to each force axis separately.
		return helper.random(1, 20) / 10f; // 0.1 -> 2
	}

	private void add_random_force(float speed_rate)
	{
		if (rigidBody == null)
		{
			return;// JUST A FIX HERO BUG, don't know why rd += null, but it is happend
		}

		// Values 5 to 8 pick one of the four diagonal directions in the switch below.
		int random_4_option = helper.random_not_duplicate(5, 8);
		float random_force = helper.random(10, 20) / 10f; // 1 -> 2
		speed_rate *= random_force;

		// add force in here.
		switch (random_4_option)
		{
				case 5:
					rigidBody.AddForce(Vector3.up * speed_rate * get_random_percent());
					rigidBody.AddForce(Vector3.left * speed_rate * get_random_percent());
					break;
				case 6:
					rigidBody.AddForce(Vector3.up * speed_rate * get_random_percent());
					rigidBody.AddForce(Vector3.right * speed_rate * get_random_percent());
					break;
				case 7:
					rigidBody.AddForce(Vector3.down * speed_rate * get_random_percent());
					rigidBody.AddForce(Vector3.left * speed_rate * get_random_percent());
					break;
				case 8:
					rigidBody.AddForce(Vector3.down * speed_rate * get_random_percent());
					rigidBody.AddForce(Vector3.right * speed_rate * get_random_percent());
					break;
		}
	}

	private void enablemove()
	{
		if (finish_point == null)
		{
			return;
		}

		// The body is removed so physics does not fight the tween.
		Destroy(GetComponent<Rigidbody2D>());

		// distance default
		var time_default = 0.5f;

		// 1): calcu the time input for distance now (current distance)
		float distance = Vector2.Distance(transform.position, finish_point.transform.position);

		// 2): percent distance (current_distance)
		float distance_max = Screen.height / 2; // normal

		// Time scales with distance against half the screen height; a distance of half the screen
		// gives 0.5s, a quarter gives 0.25s.
		float time_percent = distance / distance_max;

		// 3): calcu base by percent (current_distance)
		float time_current = time_default * time_percent;

		// Ignores timescale so coins still arrive during slow motion or pause.
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", finish_point.transform.position,
			"time", time_current, // time
			"easeType", "easeOutExpo",
			"ignoretimescale", true));
	}

	public void disable_effect()
	{
		is_working = false;
		// Hidden rather than destroyed, so the controller can reuse this object for the same type.
		gameObject.SetActive(false);

		// effect finish point
		if (finish_point != null && finish_point.GetComponent<effect_zoom_v1>() == null)
		{
			effect_zoom_v1 ez = finish_point.AddComponent<effect_zoom_v1>();
			ez.scale_begin = 1;
			ez.scale_end = 1.2f;
			ez.time_duration = 0.1f;
		}

		// Logic Result
		switch (type)
		{
				case TYPE.GOLD:
					shop_GUI.Instance.set_money_text(value_bring, 0, 0); // SHOP_v1 >> money_text >> add GOLD vào
					break;
				case TYPE.COIN:
					shop_GUI.Instance.set_money_text(0, value_bring, 0);
					break;
				case TYPE.EXP:
					shop_GUI.Instance.set_money_text(0, 0, value_bring);
					break;
				case TYPE.FUEL:
					if (GameManager.Instance != null)
					{
						GameManager.Instance.AddFuel((float)value_bring);
					}
					break;
		}

		// fix some feature iTween not working well in disable frame
		iTween[] itweens = GetComponents<iTween>();
		foreach (iTween itw in itweens)
		{
			Destroy(itw);
		}
	}

	private void check_distance_beat()
	{
		if (!is_working)
		{
			return;
		}
		// If the target was destroyed mid-flight, the coin is finished at once and still credits
		// its value.
		if (finish_point == null)
		{
			helper.LOG_EDITOR("DETECT FINISH POINT DESTROY");
			disable_effect();
			return;
		}

		float distance = Vector2.Distance(
			transform.position,
			finish_point.transform.position
		);

		// chạm = có nghĩa là x < bán kính của finish point; // get width of image
		float radius = finish_point.GetComponent<RectTransform>().rect.height / 2f; // 2f = diameter for 1 radius
		bool is_touch = (distance < radius);

		if (is_touch)
		{
			disable_effect();
		}
	}

	public static float spawn_GUI(TYPE type, GameObject start_point_GUI, GameObject finish_point, double amount_value, float amount_usd)
	{
		return spawn(type, start_point_GUI.transform.position, finish_point, amount_value, amount_usd);
	}

	public static float spawn_sprite(TYPE type, GameObject start_point_sprite, GameObject finish_point, double amount_value, float amount_usd)
	{
		// Converts the world sprite position to screen space so the coin starts in GUI
		// coordinates.
		Vector3 screen_point = RectTransformUtility.WorldToScreenPoint(Camera.main, start_point_sprite.transform.position); // chuyển wolrd to screen position
		return spawn(type, screen_point, finish_point, amount_value, amount_usd, start_point_sprite);
	}

	/// <returns>return time effect or zero</returns>
	private static float spawn(TYPE type, Vector3 start_point, GameObject finish_point, double amount_value, float amount_usd, GameObject anchor_sprite_for_text = null)
	{
		effect_earning_controller.init_or_refresh();
		Transform container = effect_earning_controller.Instance.effect_earning_container.transform;

		// ADD text effect part
		if (type == TYPE.COIN || type == TYPE.GOLD)
		{
			// Only coin and gold show a floating amount text.
			GameObject obj_text = effect_earning_controller.Instance.get_effect_text();
			obj_text.GetComponent<Text>().text = "+" + helper.format_short_money(amount_value, 0);

			obj_text.transform.position = start_point;
			obj_text.GetComponent<effect_coins_text>().anchor_sprite = anchor_sprite_for_text;
			obj_text.GetComponent<effect_coins_text>().renew();
		}

		string path = string.Empty;

		if (type == TYPE.COIN)
		{
			path = "effect/coins/coin_effect";
		}
		else if (type == TYPE.GOLD)
		{
			path = "effect/gold/gold_effect";
		}
		else if (type == TYPE.EXP)
		{
			path = "effect/exp/exp_effect";
		}
		else if (type == TYPE.FUEL)
		{
			path = "effect/fuel/fuel_effect";
		}

		// VALIDATE START..
		int amount_coins = 0;
		if (type == TYPE.COIN)
		{
			amount_coins = amount_coins_for_effect(amount_usd);
		}
		else if (type == TYPE.GOLD)
		{
			amount_coins = amount_gold_for_effect(amount_usd);
		}
		else if (type == TYPE.EXP)
		{
			amount_coins = amount_exp_for_effect(amount_usd);
		}

		// fix
		if (type == TYPE.FUEL)
		{
			// Fuel always flies as 3 pieces whatever the amount.
			amount_coins = 3;
		}
		// VALIDATE END..


		List<GameObject> list_coins = effect_earning_controller.Instance.get_list_new_or_reuse_effect_earning(type, amount_coins, path);
		GameObject coin_example = list_coins[0];
		// Each piece carries an equal share; with 1000 over 10 coins each credits 100.
		double value_per_coin = amount_value / amount_coins;

		// init data
		foreach (GameObject obj in list_coins)
		{
			effect_earning ae = obj.GetComponent<effect_earning>();
			ae.time_start_wave = 0;
		}

		// Coins after the first are given wave delays in groups of ten, each group 0.1s later than
		// the last.
		int row = 10;
		int part_a = 0;
		int part_b = 0;
		if (amount_coins % row == 0)
		{
			part_a = row - 1;
			// For 20 coins part_a is 9 and part_b is 1, so 1 + 10 + 9 = 20 with the first coin at
			// index 0.
			part_b = amount_coins / row - 1; // vd: 20 tiền thì = 1 ==> -1 lần 
		}
		else
		{
			part_a = amount_coins % row - 1; // vd: 15 - 10 = 5 ==> -1
			// For 15 coins part_a is 4 and part_b is 1, so 1 + 10 + 4 = 15.
			part_b = amount_coins / row; // vd: 15/10 = 1 rem 5  ==> 1 lần set = 10 tiền //
		}

		// setup for part_b loop; 10 coins per frames.
		int part_b_index_avaiable = 1; // start for 1
		float time_wait_start = 0;
		float time_per_frame = 0.1f;
		for (int i = 0; i < part_b; i++)
		{
			for (int j = 0; j < row; j++)
			{
				GameObject current = list_coins[part_b_index_avaiable++];
				current.GetComponent<effect_earning>().time_start_wave = time_wait_start;
			}
			time_wait_start += time_per_frame;
		}

		// setup last part_a.
		for (int j = 0; j < part_a; j++)
		{
			GameObject current = list_coins[part_b_index_avaiable++];
			current.GetComponent<effect_earning>().time_start_wave = time_wait_start;
		}
		foreach (GameObject obj in list_coins)
		{
			obj.GetComponent<effect_earning>().init_or_refresh(start_point, finish_point, value_per_coin);
		}
		// Returns the last group's delay, which is longer than the first group's delay by 0.1s per
		// full row.
		return time_wait_start;
	}

	private static int amount_coins_for_effect(double amount_usd)
	{
		int total = 0;
		// Exact price matches come first and override the range checks below.
		if (amount_usd.Equals(money_controller.ex_pack_1.usd))
		{
			total = 10;
		}
		else if (amount_usd.Equals(money_controller.ex_pack_2.usd))
		{
			total = 15;
		}
		else if (amount_usd.Equals(money_controller.ex_pack_3.usd))
		{
			total = 25;
		}
		else if (amount_usd.Equals(money_controller.FAILED_BONUS_USD))
		{
			total = 3;
		}
		else if (amount_usd.Equals(money_controller.WIN_BONUS_USD))
		{
			total = 10;
		}
		else if (amount_usd.Equals(money_controller.AMOUNT_BONUS_FLY))
		{
			total = 2;
		}
		else if (amount_usd.Equals(money_controller.AMOUNT_BONUS_FLY_LONG))
		{
			total = 3;
		}
		else if (amount_usd < 0.09f)
		{
			total = 1; // less = 1...
		}
		else if (amount_usd <= 0.1f)
		{
			total = 5;
		}
		else if (amount_usd <= 1f)
		{
			total = 7;
		}
		else
		{
			total = 30;
		}

		////////////////////////////////////////////////////////////////

		int level_player = money_controller.level_CURRENT.level;

		// Coin count grows with player level in steps of four levels, clamped to 1..4; level 9
		// gives pow 2, so 10 coins become 20.
		int pow = level_player / 4;
		if (pow == 0)
		{
			pow = 1; // 1 -> 4;
		}
		if (pow > 4)
		{
			pow = 4;
		}

		return total * pow;
	}

	private static int amount_gold_for_effect(double amount_usd)
	{
		// Checks are in ascending order of price, so the first bound that holds decides the count.
		if (amount_usd <= 0.1f)
		{
			return 4;
		}
		if (amount_usd <= money_controller.product_2_usd.amount_usd)
		{
			return 10;
		}
		if (amount_usd <= money_controller.product_5_usd.amount_usd)
		{
			return 15;
		}
		if (amount_usd <= money_controller.product_10_usd.amount_usd)
		{
			return 20;
		}
		if (amount_usd <= money_controller.product_20_usd.amount_usd)
		{
			return 25;
		}
		if (amount_usd <= money_controller.product_50_usd.amount_usd)
		{
			return 30;
		}

		return 35;
	}

	private static int amount_exp_for_effect(double amount_usd)
	{
		if (amount_usd.Equals(money_controller.ex_pack_1.usd))
		{
			return 2;
		}
		if (amount_usd.Equals(money_controller.ex_pack_2.usd))
		{
			return 3;
		}
		if (amount_usd.Equals(money_controller.ex_pack_3.usd))
		{
			return 4;
		}
		if (amount_usd.Equals(money_controller.AMOUNT_BONUS_FLY))
		{
			return 1;
		}
		if (amount_usd.Equals(money_controller.AMOUNT_BONUS_FLY_LONG))
		{
			return 2;
		}
		if (amount_usd < 0.09f)
		{
			return 1; // less = 1...
		}
		if (amount_usd <= 0.1f)
		{
			return 5;
		}
		if (amount_usd <= money_controller.product_2_usd.amount_usd)
		{
			return 10;
		}
		if (amount_usd <= money_controller.product_5_usd.amount_usd)
		{
			return 15;
		}
		if (amount_usd <= money_controller.product_10_usd.amount_usd)
		{
			return 17;
		}
		if (amount_usd <= money_controller.product_20_usd.amount_usd)
		{
			return 20;
		}
		if (amount_usd <= money_controller.product_50_usd.amount_usd)
		{
			return 25;
		}

		return 30;
	}
}
