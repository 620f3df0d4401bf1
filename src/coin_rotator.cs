using UnityEngine;

public class coin_rotator : MonoBehaviour {
	float time = 0;
	const float ANGLE_ROTATE = 60;
	const float TIME_BEAT = 0.3f;

	int count = 0;

	// Use this for initialization
	void Start () {
		time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 60 degrees every 0.3 s; six steps make a full turn.
		if (Time.time - time > TIME_BEAT) {
			time = Time.time;

			gameObject.transform.Rotate (new Vector3 (0, ANGLE_ROTATE, 0));

			count++;
			if (count % 6 == 0) {
				// Moving the timestamp forward adds about a 1 s pause after each full turn.
				time++;//<=> TIME +1s
			}
		}
	}
}
