/*
 * Static tuning ranges for car upgrades, each expanded by generate_list into level evenly spaced
 * values. Every read of a list property builds a new list, and changing level changes the length
 * of every list.
 */
using UnityEngine;
using System.Collections.Generic;

public class game_data {
	public static int level = 10;

	[Header("engine")]
	public static float engine_min = 1200;
    public static float engine_max = 2000;
	[Header("speed(wheels)")]
	public static float wheel_min = 23;
	public static float wheel_max = 35;
	[Header("rotate (suspension)")]
	public static float rotate_min = 180;
	public static float rotate_max = 100;
	[Header("fuel")]
	public static float fuel_min = 0.10f;
	public static float fuel_max = 0.25f;

	public static List<float> list_engine_data {
		get {
			return generate_list (engine_min, engine_max);
		}
	}

	public static List<float> list_wheel_data {
		get {
			return generate_list (wheel_min, wheel_max);
		}
	}

	public static List<float> list_rotate_data {
		get {
			return generate_list (rotate_min, rotate_max);
		}
	}

	public static List<float> list_fuel_data {
		get {
			return generate_list (fuel_min, fuel_max);
		}
	}

	/// <summary>
	/// Even steps of (max - min) / level, e.g. engine (2000 - 1200) / 10 = 80 gives 1200 to 1920.
	/// </summary>
	static List<float> generate_list(float min, float max) {
		// The step is negative when max is below min: for rotate, (100 - 180) / 10 = -8, which
		// gives 180, 172 … 108.
		float step = (max - min) / level;
		List<float> ret = new List<float> ();
		ret.Add (min);
		float next = min + step;
		// The loop starts at 1 because min is already in the list, so there are level entries in
		// total and max itself is never reached.
		for (int i = 1; i < level; i++) {
			ret.Add (next);
			next += step;
		}
		return ret;
	}
}
