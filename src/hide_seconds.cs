using System.Collections;
using UnityEngine;

/// <summary>
/// Hides its object for seconds_wait seconds (game time), then shows it again and removes itself.
/// It hides by scale zero, so the object stays active and this component keeps running.
/// </summary>
public class hide_seconds : MonoBehaviour
{
	public float seconds_wait = 1;

	IEnumerator Start()
	{
		Vector3 scale = transform.localScale;
		transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(seconds_wait);

		transform.localScale = scale;
		Destroy(this);
	}
}
