/*
 * Fades a UI element and its subtree in or out by changing alpha in small, timed steps. init
 * attaches the component down the active hierarchy and records each object's starting Image or
 * Text color, along with the colors of its first two Shadow components. hide_fade_out and
 * show_fade_in set a direction flag and pass the call on to every child. Update then applies one
 * alpha step per beat until the beat count reaches the total. The recorded colors are what renew
 * and the end of a fade-in restore, so init must run before any fade.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class effect_fade_v1 : MonoBehaviour {
	public Color color_start, color_shadow, color_outline;
	/// <summary>
	/// Static, so this is the shared default length in seconds for every instance whose
	/// time_duration_custom is left at -1.
	/// </summary>
	public static float time_duration = 2f;
	/// <summary>
	/// time holds the Time.time of the last step, and time_beat is the minimum gap in seconds
	/// between alpha steps.
	/// </summary>
	float time = 0, time_beat = 0.02f;
	bool is_fade_out = false, is_fade_in = false;
	bool is_destroy_after_fade_out = false;
	bool is_empty_obj = false;
	public bool is_need_work = true;
	float count_beat = 0;
	/// <summary>
	/// -1 means the shared time_duration is used; any other value overrides it for this instance
	/// only.
	/// </summary>
	public float time_duration_custom = -1;
	void Update() {
		beat_fade();
	}

	float time_duration_use {
		get {
			return time_duration_custom == -1 ? time_duration : time_duration_custom;
		}
	}

	/// <summary>
	/// This is the number of steps in one fade: 2 s / 0.02 s = 100. At most one step happens per
	/// frame, so when frames come faster than time_beat (for example 60 fps, where a step lands
	/// every second frame) the fade lasts longer than the nominal duration.
	/// </summary>
	float amount_time_beat {
		get {
			return time_duration_use / time_beat;
		}
	}

	/// <summary>
	/// Alpha change per step, so that all steps together add up to the recorded alpha; for example,
	/// alpha 0.8 over 100 steps gives 0.008 per step.
	/// </summary>
	float alpha_step() {
		return color_start.a / amount_time_beat;
	}

	float alpha_step_shadow() {
		return color_shadow.a / amount_time_beat;
	}

	float alpha_step_outline() {
		return color_outline.a / amount_time_beat;
	}

	/// <summary>
	/// GetComponents&lt;Shadow&gt; also returns Outline components, because Outline derives from
	/// Shadow. The first one in component order is used as the shadow and the second as the
	/// outline.
	/// </summary>
	Shadow shadow {
		get {
			if (gameObject.GetComponents<Shadow>().Length < 1)
				return null;
			return gameObject.GetComponents<Shadow>()[0];
		}
	}

	Shadow outline {
		get {
			if (gameObject.GetComponents<Shadow>().Length < 2)
				return null;
			return gameObject.GetComponents<Shadow>()[1];
		}
	}

	void init_fade() {
		if (gameObject.GetComponent<Image>() != null) {
			color_start = helper.clone_color(gameObject.GetComponent<Image>().color);
		}
		else if (gameObject.GetComponent<Text>() != null)
			color_start = helper.clone_color(gameObject.GetComponent<Text>().color);
		else
			is_empty_obj = true;
		time = Time.time;
		count_beat = 0;
		if (shadow != null)
			color_shadow = helper.clone_color(shadow.effectColor);
		if (outline != null)
			color_outline = helper.clone_color (outline.effectColor);
	}

	void restore_color() {
		if (gameObject.GetComponent<Image>() != null)
			gameObject.GetComponent<Image>().color = helper.clone_color (color_start);
		else if (gameObject.GetComponent<Text>() != null)
			gameObject.GetComponent<Text>().color = helper.clone_color(color_start);
		if (shadow != null)
			shadow.effectColor = helper.clone_color (color_shadow);
		if (outline != null)
			outline.effectColor = helper.clone_color (color_outline);
	}

	/// <summary>
	/// Resets the step clock and count and restores the recorded colors. hide_fade_out calls this,
	/// so every fade-out starts from the full starting alpha.
	/// </summary>
	public void renew() {
		time = Time.time;
		count_beat = 0;
		restore_color ();
	}

	void beat_fade() {
		if (is_fade_out) {
			if (Time.time - time > time_beat) {
				time = Time.time;
				count_beat++;
				if (gameObject.GetComponent<Image>() != null) {
					float a = gameObject.GetComponent<Image>().color.a;
					// RGB comes from the recorded color, but alpha is the current value minus one
					// step, so each step builds on the previous one.
					gameObject.GetComponent<Image>().color = new Color (color_start.r, color_start.g, color_start.b, a - alpha_step());
				}
				else if (gameObject.GetComponent<Text>() != null) {
					float a = gameObject.GetComponent<Text>().color.a;
					gameObject.GetComponent<Text>().color = new Color (color_start.r, color_start.g, color_start.b, a - alpha_step());
				}
				// The shadow and outline keep their own current RGB and lose their own share of
				// alpha per step.
				Shadow sd = shadow;
				float a_shadow = 0;
				if (sd != null) {
					a_shadow = sd.effectColor.a;
					sd.effectColor = new Color (sd.effectColor.r, sd.effectColor.g, sd.effectColor.b, a_shadow - alpha_step_shadow ());
				}
				Shadow ol = outline;
				a_shadow = 0;
				if (ol != null) {
					a_shadow = ol.effectColor.a;
					ol.effectColor = new Color (ol.effectColor.r, ol.effectColor.g, ol.effectColor.b, a_shadow - alpha_step_outline ());
				}
			}
			if (count_beat >= amount_time_beat)
				mark_end_fade_out();
		}

		if (is_fade_in) {
			// Mirrors the fade-out branch but adds alpha, starting from whatever alpha is current;
			// this is why show_fade_in_from_new sets alpha to zero first.
			if (Time.time - time > time_beat) {
				time = Time.time;
				count_beat++;
				if (gameObject.GetComponent<Image>() != null) {
					float a = gameObject.GetComponent<Image>().color.a;
					gameObject.GetComponent<Image>().color = new Color (color_start.r, color_start.g, color_start.b, a + alpha_step());
				}
				else if (gameObject.GetComponent<Text>() != null) {
					float a = gameObject.GetComponent<Text>().color.a;
					gameObject.GetComponent<Text>().color = new Color (color_start.r, color_start.g, color_start.b, a + alpha_step());
				}

				Shadow sd = shadow;
				float a_shadow = 0;
				if (sd != null) {
					a_shadow = sd.effectColor.a;
					sd.effectColor = new Color (sd.effectColor.r, sd.effectColor.g, sd.effectColor.b, a_shadow + alpha_step_shadow ());
				}
				Shadow ol = outline;
				a_shadow = 0;
				if (ol != null) {
					a_shadow = ol.effectColor.a;
					ol.effectColor = new Color (ol.effectColor.r, ol.effectColor.g, ol.effectColor.b, a_shadow + alpha_step_outline ());
				}
			}
			if (count_beat >= amount_time_beat)
				mark_end_fade_in();
		}
	}

	/// <summary>
	/// Destroys the object if hide_fade_out_and_destroy was used; otherwise deactivates it, which
	/// also stops its Update.
	/// </summary>
	void mark_end_fade_out() {
		if (is_destroy_after_fade_out) {
			Destroy (gameObject);
			return;
		}
		gameObject.SetActive (false);
		is_fade_out = false;
	}

	void mark_end_fade_in() {
		is_fade_in = false;
		// Writes back the exact recorded colors, removing any float drift left over from summing
		// the steps.
		restore_color ();
	}

	/// <summary>
	/// Returns early on objects that init found inactive. Children are expected to carry this
	/// component, which init adds under any active object.
	/// </summary>
	public void hide_fade_out() {
		if (!is_need_work)
			return;
		renew ();
		is_fade_out = true;
		count_beat = 0;
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			transform.GetChild (i).GetComponent<effect_fade_v1> ().hide_fade_out ();
		}
	}

	public void hide_fade_out_and_destroy() {
		is_destroy_after_fade_out = true;
		hide_fade_out ();
	}

	public void show_fade_in() {
		if (!is_need_work)
			return;
		is_fade_out = false;
		gameObject.SetActive (true);
		is_fade_in = true;
		count_beat = 0;
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			transform.GetChild (i).GetComponent<effect_fade_v1>().show_fade_in ();
		}
	}

	/// <summary>
	/// Adds the component and records colors. It recurses into children only when the object is
	/// active itself; an inactive object is marked is_need_work = false and its subtree gets no
	/// component.
	/// </summary>
	public static effect_fade_v1 init(GameObject go) {
		effect_fade_v1 ret = go.AddComponent<effect_fade_v1> ();
		ret.init_fade ();
		if (!go.activeSelf) {
			go.GetComponent<effect_fade_v1>().is_need_work = false;
			return ret;
		}

		for (int i = 0; i < go.transform.childCount; i++) {
			init(go.transform.GetChild(i).transform.gameObject);
		}
		return ret;
	}

	/// <summary>
	/// Sets alpha to 0 on the Image or Text, then on the shadow and outline through the component,
	/// then on the children. An object whose component has is_need_work false is skipped along with
	/// its whole subtree.
	/// </summary>
	public static void transparent(GameObject go) {
		effect_fade_v1 efv = go.GetComponent<effect_fade_v1>();
		if (efv != null && !go.GetComponent<effect_fade_v1> ().is_need_work) 
			return;
		
		if (go.GetComponent<Image>() != null) {
			Color co = go.GetComponent<Image>().color;
			go.GetComponent<Image>().color = new Color (co.r, co.g, co.b, 0);
		}
		else if (go.GetComponent<Text>() != null) {
			Color co = go.GetComponent<Text>().color;
			go.GetComponent<Text>().color = new Color (co.r, co.g, co.b, 0);
		}

		if (efv != null && efv.shadow != null) {
			Color co = efv.shadow.effectColor;
			efv.shadow.effectColor = new Color (co.r, co.g, co.b, 0);
		}
		if (efv != null && efv.outline != null) {
			Color co = efv.outline.effectColor;
			efv.outline.effectColor = new Color (co.r, co.g, co.b, 0);
		}

		for (int i = 0; i < go.transform.childCount; i++) {
			transparent(go.transform.GetChild(i).transform.gameObject);
		}
	}

	public void show_fade_in_from_new() {
		StartCoroutine (begin_fade_in ());
	}

	/// <summary>
	/// Scale zero hides the element for 0.1 s. Alpha is zeroed while it is still hidden, then scale
	/// is restored, so the fade-in starts from fully transparent.
	/// </summary>
	IEnumerator begin_fade_in() {
		gameObject.GetComponent<RectTransform> ().localScale = Vector3.zero;
		yield return new WaitForSeconds (0.1f);
		transparent (gameObject);
		gameObject.GetComponent<RectTransform> ().localScale = Vector3.one;
		gameObject.GetComponent<effect_fade_v1> ().show_fade_in ();
		print ("DONE");
	}

	public static void clear(GameObject go, bool is_reset_full_alpha = false) {
		effect_fade_v1 efv = go.GetComponent<effect_fade_v1>();
		if (efv != null)
			Destroy (efv);
		if (is_reset_full_alpha)
			helper.reset_full_alpha (go);
		for (int i = 0; i < go.transform.childCount; i++) {
			clear (go.transform.GetChild(i).gameObject, is_reset_full_alpha);
		}
	}
}
