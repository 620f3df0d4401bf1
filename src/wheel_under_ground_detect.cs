using UnityEngine;

/// <summary>
/// Keeps a marker on its parent wheel and, on touching ground, lifts the wheel 0.7 units when a
/// downward ray reports ground at zero distance.
/// </summary>
public class wheel_under_ground_detect : MonoBehaviour {
	bool is_fist_time_trigger = false;
	Vector3 last_parent_position = Vector3.zero;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the parent each frame so the trigger stays on the wheel.
		transform.position = transform.parent.transform.position;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "Ground")
		{
			if (!is_fist_time_trigger) {

				RaycastHit2D hit = Physics2D.Raycast (transform.position, -Vector2.up, 1000);
				if (hit.distance > 0) {
					last_parent_position = transform.parent.position;
				}

				// A zero hit distance on ground is read as the wheel having started inside the ground.
				if (hit.collider != null && hit.collider.tag == "Ground" && hit.distance == 0) {
					helper.LOG_EDITOR ("FIX WHEEL UNDER GROUND: " + name);
					analytics_v3.log ("FIX_WHEEL_UNDER_GROUND", name, transform.parent.parent.parent.name);
					transform.parent.position = helper.set_vector3_y (transform.parent.position, transform.parent.position.y + 0.7f);
				}
			}
		}
	}
}
