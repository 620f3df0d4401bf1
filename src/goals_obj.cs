/*
 * Shows a star banner with 3 - stars star children hidden from the front (stars = 1 hides children
 * 0 and 1). After one second it fades the banner out and destroys it.
 */
using UnityEngine;
using System.Collections;

public class goals_obj : MonoBehaviour {
	public GameObject stars_container;

	public int stars;

	void Start() {
		int amount = 3 - stars;
		for (int i = 0; i < amount; i++) {
			stars_container.transform.GetChild (i).gameObject.SetActive (false);
		}
		
		StartCoroutine (hide_fade ());
	}

	void Update() {
	}

	IEnumerator hide_fade() {
		effect_fade_v1.init (this.gameObject);
		yield return new WaitForSeconds (1f);
		this.gameObject.GetComponent<effect_fade_v1> ().hide_fade_out_and_destroy ();
	}
}
