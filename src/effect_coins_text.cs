using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class effect_coins_text : MonoBehaviour
{
	private float time;
	public GameObject anchor_sprite;


	private float second_wait_fade_out = 0.5f;

	private float speed = 1f;

	public int count_use; // tracking số lần dùng lại

	// Update is called once per frame
	void Update ()
	{
		// Rises by speed units every frame, so the climb rate follows the frame rate.
		transform.position = new Vector3(
			transform.position.x,
			transform.position.y + speed,
			transform.position.z
		);

		// update nếu có anchor cùng với nó. (dùng khi play skill window game là skill window world pos chớ k phải GUI)
		if (anchor_sprite != null)
		{
			// With an anchor set, x follows the anchor's screen position while y keeps rising.
			Vector2 screen_point = RectTransformUtility.WorldToScreenPoint(Camera.main, anchor_sprite.transform.position);

			transform.position = helper.set_vector3_x(
				transform.position,
				screen_point.x
			);
		}
	}

	/// <summary>
	/// Reactivates a pooled text and restarts its fade; count_use is bumped by the controller, not
	/// here.
	/// </summary>
	public void renew()
	{
		time = Time.time;
		gameObject.SetActive(true);

		StartCoroutine(init_or_renew_effect_fade(second_wait_fade_out));
	}

	private IEnumerator init_or_renew_effect_fade(float time_delay)
	{
		effect_fade_v1 ef;
		// Reuses an existing fade component so repeated renews do not stack components.
		if (gameObject.GetComponent<effect_fade_v1>() == null)
		{
			ef = effect_fade_v1.init(gameObject); // init fade effect
		}
		else
		{
			ef = gameObject.GetComponent<effect_fade_v1>(); // renew fade effect
		}
		ef.renew();

		yield return new WaitForSeconds(time_delay);

		// Fade-out length is set only after the first wait, so the text shows about 0.5s and fades
		// over 0.5s.
		ef.time_duration_custom = 0.5f; // effect tiền xuất hiện tầm 0.5s thì FADE OUT và hiện tiếp theo
		ef.hide_fade_out();
	}

	public override string ToString()
	{
		return string.Format("text({0})", count_use);
	}
}
