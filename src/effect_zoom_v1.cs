using UnityEngine;

/// <summary>
/// Zoom Object (1.0 -> ...) GUI or world object!
/// </summary>
public class effect_zoom_v1 : MonoBehaviour
{
	/// <summary>
	/// Tag-object 
	/// </summary>
	private float time;

	private float time_begin;
	private float time_beat = 0.02f;
	public float time_duration = 0.5f; // < ~ time_beat

	private float amount_change;
	private float amount_zoom;
	private bool is_zoom_out;
	private bool is_flag_zoom_out;

	public float scale_begin;
	public float scale_end = 1.2f;

	private int count;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
	{
		time = Time.time;
		time_begin = Time.time;

		// Beat count; 0.5s gives 25 beats.
		amount_change = time_duration / time_beat;
		float first_up = scale_end - scale_begin;
		float next_up = (scale_end - 1); // fix to 1;

		// The step covers the climb to scale_end plus the fall back to 1; 1 to 1.2 over 25 beats
		// gives (0.2 + 0.2) / 25 = 0.016.
		amount_zoom = (first_up + next_up) / amount_change;

		gameObject.transform.localScale = new Vector3(scale_begin, scale_begin, scale_begin);
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{
		if (Time.time - time > time_beat)
		{
			time = Time.time;

			// The shrink phase starts once the scale passes scale_end, and the flag keeps it from
			// being re-entered.
			if (gameObject.transform.localScale.x > scale_end && !is_flag_zoom_out)
			{
				is_flag_zoom_out = true;
				is_zoom_out = true;
			}

			if (is_zoom_out)
			{
				gameObject.transform.localScale -= new Vector3(amount_zoom, amount_zoom, amount_zoom);

				// Ends at exactly scale 1, not scale_begin.
				if (gameObject.transform.localScale.x < 1f)
				{
					gameObject.transform.localScale = Vector3.one;
					Destroy(gameObject.GetComponent<effect_zoom_v1>());
				}
			}
			else
			{
				gameObject.transform.localScale += new Vector3(amount_zoom, amount_zoom, amount_zoom);

				if (gameObject.transform.localScale.x > scale_end)
				{
					// set is FIX
					gameObject.transform.localScale = new Vector3(scale_end + 0.001f, scale_end + 0.001f, scale_end + 0.001f); // giữ nguyên effect 100% *fixed
				}
			}
		}
	}
}
