using UnityEngine;

/// <summary>
/// The VIP pack's saved state and perks: multiplied daily gifts, free fuel and NO2 in the race.
/// </summary>
public class VIP_controller
{
	/// <summary>
	/// Coins of a daily gift are multiplied by this for VIP players.
	/// </summary>
	public const float DAILY_BONUS_SOFT_GAIN_PERCENT = 3;
	/// <summary>
	/// Gold of a daily gift is multiplied by this for VIP players.
	/// </summary>
	public const float DAILY_BONUS_HARD_GAIN_PERCENT = 2;

	/// <summary>
	/// True while the VIP popup was opened from the daily gift, so a purchase reopens the gift.
	/// Not saved.
	/// </summary>
	public static bool is_open_from_gift;

	public static bool is_bought
	{
		get
		{
			return PlayerPrefs.GetInt("VIP_is_bought", 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("VIP_is_bought", value ? 1 : 0);
		}
	}

	/// <summary>
	/// Set once the player has opened the VIP popup; until then its badge shows.
	/// </summary>
	public static bool is_fist_time_view
	{
		get
		{
			return PlayerPrefs.GetInt("VIP_is_fist_time_view", 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("VIP_is_fist_time_view", value ? 1 : 0);
		}
	}
}
