using UnityEngine;

/// <summary>
/// The starter pack's saved state. The pack brings gold and unlocks the car CAR_INDEX.
/// </summary>
public class starter_controller
{
	/// <summary>
	/// The car the starter pack unlocks (saved as "Car" + index, like a car bought in the garage).
	/// </summary>
	public const int CAR_INDEX = 1;

	public static bool is_bought
	{
		get
		{
			return PlayerPrefs.GetInt("starter_is_bought", 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("starter_is_bought", value ? 1 : 0);
		}
	}

	/// <summary>
	/// Set once the player has opened the starter popup; until then its badge shows.
	/// </summary>
	public static bool is_fist_time_view
	{
		get
		{
			return PlayerPrefs.GetInt("starter_is_fist_time_view", 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("starter_is_fist_time_view", value ? 1 : 0);
		}
	}
}
