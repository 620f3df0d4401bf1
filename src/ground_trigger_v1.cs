/*
 * Detects when the vehicle is airborne and triggers the wing effects. For 0.3 s after Start the
 * body stays kinematic while a trigger box is resized to enclose every collider under the parent;
 * after that the body becomes dynamic. Exiting or entering a collider tagged Ground or rope2D sets
 * a static flag. fly_check_beat turns that flag into a timed flight that fires effects after 1 s
 * and 2 s. The flight state is static, so every instance shares it.
 */
using UnityEngine;

public class ground_trigger_v1 : MonoBehaviour {
    Bounds bounds_collider2D;
    public GameObject parent;
    float time;
	bool is_unfrozen;
	GameManager manager;
	float time_wait_wheeljoin2D_work = 0.3f;

	#region FLY INFO
    static bool is_fly_sign;
    static float time_fly;
	static bool is_begin_fly;
    static bool is_finish_fly = true;
	const float SMALL_TIME_NOT_CALCULATE = 0.3f;
	public const float MIN_TIME_REWARD = 0.5f;
	public const float MIN_TIME_SHOW_EFFECT = 1f;
	public const float MIN_TIME_SHOW_EFFECT_SPECIAL = 2f;
	int count_effect_special;
	int LIMIT_EFFECT_SPECIAL = 7;
	 
	#endregion
	public static string test_str = string.Empty;
    void Start () {
        
        parent = gameObject.transform.parent.gameObject;
        time = Time.time;
        gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		
		manager = GameObject.FindObjectOfType<GameManager> ();
		is_fly_sign = false;
    }

    void Update () {
	    // Resizes the box only during the wait window, then switches to dynamic once; is_unfrozen
	    // prevents repeating the switch.
	    if (Time.time - time < time_wait_wheeljoin2D_work) { 
	        update_box_collider2D();
		} else if (!is_unfrozen) {
			is_unfrozen = true;
			gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
		}

		fly_check_beat ();

		if (is_fly_sign)
			test_str = "FLY " + amount_time_fly.ToString("F1");
		else
			test_str = "FLY 0";

		update_trigger_beat ();
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Ground" || col.tag == "rope2D") {
	        is_fly_sign = false;
		}
    }

    void OnTriggerExit2D(Collider2D col) {
        if (col.tag == "Ground" || col.tag == "rope2D") {
            is_fly_sign = true;
		}
    }

    void update_box_collider2D() {
        Collider2D[] colliders = parent.GetComponentsInChildren<Collider2D>();
        if (colliders.Length > 0) {
            // Bounds start as a zero-size box at the first collider's position. This object is
            // under the parent, so its own trigger box is included as well, and the box never
            // shrinks between calls.
            bounds_collider2D = new Bounds(colliders[0].transform.position, Vector3.zero);
            foreach (Collider2D _collider in colliders) {
                bounds_collider2D.Encapsulate(_collider.bounds);
            }
        }
        
        BoxCollider2D collider2d;
        if (gameObject.GetComponent<BoxCollider2D>() == null)
            collider2d = gameObject.AddComponent<BoxCollider2D>();
        else
            collider2d = gameObject.GetComponent<BoxCollider2D>();
        collider2d.isTrigger = true;
        collider2d.size = bounds_collider2D.size;
        collider2d.offset = bounds_collider2D.center - gameObject.transform.position;
    }
    
    #region FLY LOGIC
    public static bool is_fly {
        get {
            // Flights of 0.3 s or less do not count, so small bumps are not shown as flight.
            return is_fly_sign && amount_time_fly > SMALL_TIME_NOT_CALCULATE;
		}
    }

	bool is_limit_effect {
		get {
			return count_effect_special >= LIMIT_EFFECT_SPECIAL;
		}
	}

	static float amount_time_fly {
        get {
            return Time.time - time_fly;
        }
	}
    
	public void fly_check_beat() {
		if (manager.is_end_game)
			return;
		if (is_fly_sign) {
			// Records the flight start once per flight; the latch clears only after landing.
			if (!is_begin_fly) {
				is_begin_fly = true;
				is_finish_fly = false;
				time_fly = Time.time;
			} 
			// After 2 s the level-2 effect fires and is counted whenever it is not already on.
			// Between 1 and 2 s the level-1 effect fires only when neither level is on.
			if (amount_time_fly > MIN_TIME_SHOW_EFFECT_SPECIAL) {
				if (!game_controller.Instance.is_wing_work_level_2) {
					game_controller.Instance.effect_wing_work (true);
					print ("show effect fire " + count_effect_special);
					count_effect_special++;
				}
			} else if (amount_time_fly > MIN_TIME_SHOW_EFFECT
			        && !game_controller.Instance.is_wing_work_level_1 && !game_controller.Instance.is_wing_work_level_2) {
				game_controller.Instance.effect_wing_work (false);
			}
		} else if (!is_finish_fly) {
            is_begin_fly = false;
			is_finish_fly = true;
		}
	}
    #endregion

    /// <summary>
    /// Toggles the trigger box on every Update, so it is enabled only on alternate frames.
    /// </summary>
    void update_trigger_beat() {
        BoxCollider2D box2d = gameObject.GetComponent<BoxCollider2D>();
        if (box2d != null)
            box2d.enabled = !box2d.enabled;
    }
}
