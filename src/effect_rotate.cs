using UnityEngine;

/// <summary>
/// hệ thống effect xoay chiều kim đồng hồ (đơn giản hơn iTween rotate)
/// </summary>
public class effect_rotate : MonoBehaviour
{
	private float time;
	private float time_begin;
	private float time_beat = 0.02f;

	private float amount_change;
	private float amount_rotate_per_beat;
	private float angle_current;

	public float angle_begin;
	public float angle_end = 45;

	public bool is_reverse;

	public float time_duration = 0.5f; // < ~ time_beat

	// Use this for initialization
	void Start()
	{
		time = Time.time;
		time_begin = Time.time;

		// Number of beats in the duration; 0.5s at 0.02s gives 25 beats, so 45 degrees turns about
		// 1.8 degrees per beat.
		amount_change = time_duration / time_beat;
		amount_rotate_per_beat = (angle_end - angle_begin) / amount_change;

		gameObject.transform.eulerAngles = new Vector3(0, 0, angle_begin);
		angle_current = angle_begin;
	}

	// Update is called once per frame
	void Update()
	{
		if (Time.time - time > time_beat)
		{
			time = Time.time;

			gameObject.transform.eulerAngles += new Vector3(0, 0, amount_rotate_per_beat);
			angle_current += amount_rotate_per_beat;

			// chạy xong thì remove script
			bool is_success = !is_reverse ? angle_current > angle_end : angle_current < angle_end;
			if (is_success)
			{
				Destroy(gameObject.GetComponent<effect_rotate>());
			}
		}
	}
}
