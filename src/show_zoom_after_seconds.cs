using UnityEngine;

/// <summary>
/// Waits seconds_wait (scaled time, counted while the object is active), then zooms the object
/// once with effect_zoom_v1 (1 -> 1.2 -> 1) and removes itself.
/// </summary>
public class show_zoom_after_seconds : MonoBehaviour
{
	public float seconds_wait;

	private float time_waited;

	void Update()
	{
		time_waited += Time.deltaTime;
		if (time_waited < seconds_wait)
		{
			return;
		}

		// A zoom already running on the object (from an earlier copy of this component) is left
		// to finish alone.
		if (gameObject.GetComponent<effect_zoom_v1>() == null)
		{
			effect_zoom_v1 ez = gameObject.AddComponent<effect_zoom_v1>();
			ez.scale_begin = 1;
			ez.scale_end = 1.2f;
		}
		Destroy(this);
	}
}
