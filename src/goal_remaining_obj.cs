/*
 * Shows how many stars the player is heading for and the distance left to the matching finish
 * point, comparing x positions only. While the first finish point is unset, Update does nothing.
 * The panel is hidden by scaling it to zero within 20 units of any point, or once the game has
 * ended.
 */
using UnityEngine;
using UnityEngine.UI;

public class goal_remaining_obj : MonoBehaviour {
	public int stars;
	public Text distance_txt, stars_count_txt;
	
	#region GOALS ZONE (set by script)
	[Header("GOALS ZONE (set by script)")]
	public GameObject player;
	public GameObject finish_point_1_star, finish_point_2_star, finish_point_3_star;
	#endregion

	public static goal_remaining_obj Instance { get; private set; }
	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// Stars already earned. For example, with points at x 100, 200 and 300 and the player at 150,
	/// this gives 1, so Update shows 2 stars and 50m.
	/// </summary>
	int stars_by_distance {
		get {
			if (finish_point_1_star == null)
				return 0;
			if (player.transform.position.x < finish_point_1_star.transform.position.x)
				return 0;
			if (player.transform.position.x < finish_point_2_star.transform.position.x)
				return 1;
			if (player.transform.position.x < finish_point_3_star.transform.position.x)
				return 2;
			return 3;
		}
	}

	float target_distance_by_stars {
		get {
			if (finish_point_1_star == null)
				return 0;
			if (stars_by_distance < 1)
				return finish_point_1_star.transform.position.x;
			if (stars_by_distance < 2)
				return finish_point_2_star.transform.position.x;
			return finish_point_3_star.transform.position.x;
		}
	}

	bool is_need_hidden {
		get {
			if (finish_point_1_star == null)
				return true;
			float gap = 20;
			return (Mathf.Abs (player.transform.position.x - finish_point_1_star.transform.position.x) < gap
				|| Mathf.Abs (player.transform.position.x - finish_point_2_star.transform.position.x) < gap
				|| Mathf.Abs (player.transform.position.x - finish_point_3_star.transform.position.x) < gap
				|| GameManager.Instance.is_end_game);
		}
	}

	void Start () {
		
	}
	
	void Update () {
		if (finish_point_1_star == null)
			return;
		int stars_temp = stars_by_distance == 3 ? 3 : stars_by_distance + 1;
		stars_count_txt.text = stars_temp.ToString ();
		// Once past the third point the target stays at the third point, so the distance becomes
		// negative.
		distance_txt.text = ((target_distance_by_stars - player.transform.position.x)).ToString ("F0") + "m" ;
		gameObject.transform.localScale = is_need_hidden ? Vector3.zero : Vector3.one;	
	}
}
