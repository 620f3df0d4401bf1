// Stand-in for iTween, an outside tween library: MoveTo, ScaleTo and Hash as the game calls them.
// Each call adds an iTween component to the target; it moves (world position) or scales (localScale)
// the object to the given value over "time" seconds after "delay", eased by "easeType", in scaled
// time or real time ("ignoretimescale"), then removes itself. Several can run on one object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum kind { move, scale }

	kind type;
	Vector3 from, to;
	float duration = 1f, delay, elapsed;
	bool ignore_timescale, tween_started;
	Func<float, float> ease = ease_out_expo;

	/// <summary>Builds the argument table from name, value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			throw new ArgumentException("iTween.Hash needs name, value pairs");
		}
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		}
		return table;
	}

	/// <summary>Moves the object's world position to "position".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		launch(target, args, kind.move, "position");
	}

	/// <summary>Scales the object's localScale to "scale".</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		launch(target, args, kind.scale, "scale");
	}

	static void launch(GameObject target, Hashtable args, kind type, string value_key)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args)
		{
			a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		}
		if (!(a[value_key] is Vector3))
		{
			throw new ArgumentException("iTween needs a Vector3 \"" + value_key + "\"");
		}
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.to = (Vector3)a[value_key];
		if (a.ContainsKey("time")) tween.duration = Convert.ToSingle(a["time"]);
		if (a.ContainsKey("delay")) tween.delay = Convert.ToSingle(a["delay"]);
		if (a.ContainsKey("ignoretimescale")) tween.ignore_timescale = (bool)a["ignoretimescale"];
		if (a.ContainsKey("easetype")) tween.ease = ease_by_name(a["easetype"].ToString());
	}

	static Func<float, float> ease_by_name(string name)
	{
		switch (name.ToLowerInvariant())
		{
			case "linear": return t => t;
			case "easeoutexpo": return ease_out_expo;
			case "easeoutback": return t => { float s = 1.70158f; t -= 1; return t * t * ((s + 1) * t + s) + 1; };
			default: throw new ArgumentException("iTween stand-in has no ease type " + name);
		}
	}

	static float ease_out_expo(float t)
	{
		return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
	}

	void Update()
	{
		float dt = ignore_timescale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0)
		{
			delay -= dt;
			return;
		}
		if (!tween_started)
		{
			// the start value is taken when the tween begins, after its delay
			tween_started = true;
			from = type == kind.move ? transform.position : transform.localScale;
		}
		elapsed += dt;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		Vector3 value = t >= 1 ? to : from + (to - from) * ease(t);
		if (type == kind.move) transform.position = value; else transform.localScale = value;
		if (t >= 1)
		{
			Destroy(this);
		}
	}
}
