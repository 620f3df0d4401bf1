using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A coin on the course, pooled under GameManager: a disabled component is free for reuse. The car
/// picking it up is paid one coin's value (USD_PER_COIN at the player's coin rate) and the coin
/// flies to the play screen's counter.
/// </summary>
public class coin_item : MonoBehaviour
{
	public int count_use;

	/// <summary>
	/// Metres between the coins of a group, and a coin's height over the ground.
	/// </summary>
	const float SPACE = 1.5f;
	const float HEIGHT = 0.8f;

	public override string ToString()
	{
		return string.Format("coin({0})", count_use);
	}

	/// <summary>
	/// Lays a row of 5 to 10 coins from position (spawned high up) down onto the ground; a coin
	/// over a gap stays free.
	/// </summary>
	public static void random_setup(Vector3 position, GameManager gm)
	{
		List<coin_item> list = gm.get_list_unuse_coin(helper.random(5, 10));
		for (int i = 0; i < list.Count; i++)
		{
			Vector3 spot = position + Vector3.right * SPACE * i;
			float ground = CarController.ground_under(spot, 0);
			bool is_on_ground = !float.IsNegativeInfinity(ground);

			list[i].transform.position = new Vector3(spot.x, is_on_ground ? ground + HEIGHT : spot.y, 0);
			list[i].enabled = is_on_ground;
			list[i].gameObject.SetActive(is_on_ground);
		}
	}

	/// <summary>
	/// Triggers reach disabled components too, so a free coin ignores them.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (!enabled || col.GetComponentInParent<CarController>() == null)
			return;

		double value = game_controller.pay_coins(money_controller.USD_PER_COIN);
		effect_earning.spawn_sprite(effect_earning.TYPE.COIN, gameObject, play_GUI.Instance.icon_coin, value, money_controller.USD_PER_COIN);

		enabled = false;
		gameObject.SetActive(false);
	}
}
