using UnityEngine;

public class effect_popup_show : MonoBehaviour
{
	public static float time_duration_default = 0.5f;

	public float time_duration = 0.5f;

	/// <summary>
	/// là sound popup hay các sound swipe thì bật false
	/// </summary>
	public bool is_sound_popup = true;

	void Start()
	{
		// Starts at 60% size and bounces to full size.
		gameObject.transform.localScale = Vector3.one * 0.6f;

		iTween.ScaleTo(gameObject, iTween.Hash(
			"scale", Vector3.one,
			"time", time_duration,
			"easeType", "easeOutBack",
			"ignoretimescale", true));

		if (is_sound_popup)
		{
			SoundManager.Instance.swipe_sound();
		}

		// Removes only this component; the tween keeps running on the object.
		Destroy(this);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
