using UnityEngine;

/// <summary>
/// Data of the race being driven: its distance in metres (GameManager writes it every frame) and
/// the level length it is measured against. The best distance of each level is kept under
/// "BestDistance" + level, which the map shows.
/// </summary>
public class game_play_controller
{
	public static int distance;
	static float level_length;

	/// <summary>
	/// Called once a race starts, with the X of the 3-star flag as the level length.
	/// </summary>
	public static void reset_data(float level_length)
	{
		game_play_controller.level_length = level_length;
		distance = 0;
	}

	/// <summary>
	/// Keeps the longer of the saved best and this run's distance; a run never counts past the end
	/// of the level.
	/// </summary>
	public static void save_best_distance()
	{
		string key = "BestDistance" + GameManager.selected_level;
		int run = Mathf.Min(distance, Mathf.FloorToInt(level_length));
		if (run > PlayerPrefs.GetInt(key, 0))
		{
			PlayerPrefs.SetInt(key, run);
		}
	}
}
