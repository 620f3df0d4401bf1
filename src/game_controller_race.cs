using System.Collections;
using UnityEngine;

/// <summary>
/// Race members of game_controller: the endings of a race and the flight bonus (wing effect).
/// Bonuses are USD amounts paid as coins at the player's coin rate, then shown flying to the
/// play screen's coin counter.
/// </summary>
public partial class game_controller
{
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
	static double pay_coins(float usd)
	{
		double coins = usd * money_controller.RATE_usd_SOFT_currency_with_coin_gain();
		money_controller.balance_SOFT += coins;
		return coins;
	}
}
