/*
 * Fills one daily-gift cell: it shows the received, available or waiting state, writes the day and
 * amount texts, and wires the claim button to the given event. Groups are found by child index:
 * child 0 is the day text, child 1 holds waiting (0) and available (1), and child 2 is the
 * received group. Reordering children therefore changes what each property returns.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class gift_item : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

	public GameObject NO_RECEIVE_GROUP {
		get {
			return transform.GetChild (1).gameObject;
		}
	}

	public GameObject WAITING_GROUP {
		get {
			return NO_RECEIVE_GROUP.transform.GetChild (0).gameObject;
		}
	}

	public GameObject AVAILABLE_GROUP {
		get {
			return NO_RECEIVE_GROUP.transform.GetChild (1).gameObject;
		}
	}

	public GameObject RECEIVED_GROUP {
		get {
			return transform.GetChild (2).gameObject;
		}
	}

	public void set_data(bool is_received, bool is_available, bool is_tomorrow_wait, string day_str, string amount_str, gift_item_event gie, gift_day_data gdd_for_4 = null) {
		NO_RECEIVE_GROUP.SetActive (!is_received);
		RECEIVED_GROUP.SetActive (is_received);
		if (!is_received) {
			WAITING_GROUP.SetActive (!is_available);
			AVAILABLE_GROUP.SetActive (is_available);
		}

		 
		transform.GetChild (0).GetComponent<Text> ().text = day_str;
		helper.get_child (RECEIVED_GROUP, "unit_txt").GetComponent<Text> ().text = amount_str;
		// Only a day-4 entry picks between the two icon children of unit_txt, showing the second
		// one when is_hard is set.
		if (gdd_for_4 != null && gdd_for_4.day == 4) {
			helper.get_child (RECEIVED_GROUP, "unit_txt").transform.GetChild (0).gameObject.SetActive (!gdd_for_4.is_hard);
			helper.get_child (RECEIVED_GROUP, "unit_txt").transform.GetChild (1).gameObject.SetActive (gdd_for_4.is_hard);
		}
		
		// Old listeners are cleared first so that reusing the cell does not stack handlers.
		helper.get_child (AVAILABLE_GROUP, "get_btn").GetComponent<Button> ().onClick.RemoveAllListeners ();
		helper.get_child (AVAILABLE_GROUP, "get_btn").GetComponent<Button> ().onClick.AddListener (() => {
			gie.Invoke ();
		});

		helper.get_child (WAITING_GROUP, "tomorrow_txt").SetActive (is_tomorrow_wait);
	}
}
