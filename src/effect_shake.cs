/*
 * Rocks the object back and forth around z, one degree per tick of at least time_beat, reversing
 * once the tilt passes ROTATION_Z_MAX on either side; after time_duration from Start it zeroes the
 * local rotation and removes this component.
 */
using UnityEngine;

public class effect_shake : MonoBehaviour
{
	/// <summary>
	/// Tag-object 
	/// </summary>
	private float time;

	private float time_begin;
	private float time_duration = 3f;

	/// <summary>
	/// thời gian ngưng 1 xíu
	/// </summary>
	private float rest_time = 60f;

	private float time_beat = 0.02f;

	private bool direction_left = true;

	private float ROTATION_Z_MAX = 10f;

	// Use this for initialization
	void Start()
	{
		time = Time.time;
		time_begin = Time.time;
	}

	// Update is called once per frame
	void Update()
	{
		if (Time.time - time > time_beat)
		{
			time = Time.time;

			// ROTATION
			if (direction_left)
			{
				gameObject.transform.Rotate(new Vector3(0, 0, 1));
				if (gameObject.transform.localEulerAngles.z < 180)
				{
					if (gameObject.transform.localEulerAngles.z > ROTATION_Z_MAX)
					{
						direction_left = false;
					}
				}
			}
			else
			{
				gameObject.transform.Rotate(new Vector3(0, 0, -1));
				// localEulerAngles.z wraps a negative tilt into 180..360, so a tilt of -11 reads
				// as 349 and 360 - 349 gives 11, which passes the limit.
				if (gameObject.transform.localEulerAngles.z > 180)
				{
					if (360 - gameObject.transform.localEulerAngles.z > ROTATION_Z_MAX)
					{
						direction_left = true;
					}
				}
			}
		}

		if (Time.time - time_begin > time_duration)
		{
			// END EFFECT
			gameObject.transform.localEulerAngles = Vector3.zero;

			Destroy(gameObject.GetComponent<effect_shake>());
		}
	}
}
