using UnityEngine;

/// <summary>
/// Drives the player's car. Its figures are game_data's lists at the selected car's upgrade levels
/// (UpgradeCar's keys): engine = drive force, wheels ("Speed") = top speed, rotate ("Suspension")
/// = turning in the air in degrees per second, fuel = the share by which the fuel drain slows.
/// The car keeps itself on the "Ground" colliders: a ray down under each wheel gives the ground
/// height it follows; with no ground close under either wheel it flies, falling with gravity and
/// turning with gas (nose up) or brake (nose down), until a wheel lands or, turned over, the
/// driver's head meets the ground: then the driver is down.
/// </summary>
public class CarController : MonoBehaviour
{
	public static CarController Instance { get; private set; }

	/// <summary>
	/// Horizontal distance of the current flight; 0 on the ground.
	/// </summary>
	public static float fly_distance;

	[Header("Parts (children)")]
	public Transform wheel_back;
	public Transform wheel_front;
	public Transform head;
	public float wheel_radius = 0.45f;
	public float head_radius = 0.3f;

	/// <summary>
	/// Ground may rise this much under a wheel between frames and still be driven onto; ground
	/// further than SNAP_DOWN below both wheels means a flight.
	/// </summary>
	const float STEP_UP = 1f;
	const float SNAP_DOWN = 0.3f;
	/// <summary>
	/// Wheels sit this deep in the ground so their bounds overlap it (ground_trigger_v1 needs that).
	/// </summary>
	const float SINK = 0.02f;
	/// <summary>
	/// Slowing in m/s per second from rolling, reverse top speed as a share of top speed.
	/// </summary>
	const float ROLL = 1.5f;
	const float REVERSE_RATE = 0.25f;
	/// <summary>
	/// NO2 raises force and top speed by half for 2 seconds.
	/// </summary>
	const float NO2_RATE = 1.5f;
	const float NO2_TIME = 2f;

	Rigidbody2D rb;
	float engine_force, top_speed, turn_rate, fuel_save;
	bool is_gas, is_brake, is_flying;
	float fly_start_x;
	float NO2_end = -1;

	void Awake()
	{
		Instance = this;
		fly_distance = 0;
		rb = GetComponent<Rigidbody2D>();

		engine_force = game_data.list_engine_data[upgrade_level("Engine")];
		top_speed = game_data.list_wheel_data[upgrade_level("Speed")];
		turn_rate = game_data.list_rotate_data[upgrade_level("Suspension")];
		fuel_save = game_data.list_fuel_data[upgrade_level("Fuel")];
	}

	/// <summary>
	/// The fuel figure stretches GameManager's drain tick: 0.10 makes a tank last 10% longer.
	/// </summary>
	void Start()
	{
		GameManager.Instance.FuelTime *= 1 + fuel_save;
		rb.gravityScale = 0;
	}

	static int upgrade_level(string key)
	{
		return Mathf.Clamp(PlayerPrefs.GetInt(key + vehicle_selector.selected_vehicle, 0), 0, game_data.level - 1);
	}

	public void Acceleration()
	{
		is_gas = true;
		is_brake = false;
	}

	public void Brake()
	{
		is_brake = true;
		is_gas = false;
	}

	public void GasBrakeRelease()
	{
		is_gas = false;
		is_brake = false;
	}

	public void NO2_boot()
	{
		NO2_end = Time.time + NO2_TIME;
	}

	/// <summary>
	/// Speed against top speed, 0..1, for the speed gauge.
	/// </summary>
	public float RPM_percent
	{
		get { return Mathf.Clamp01(Mathf.Abs(rb.velocity.x) / top_speed); }
	}

	bool is_NO2
	{
		get { return Time.time < NO2_end; }
	}

	void Update()
	{
		// Paused.
		if (Time.deltaTime <= 0)
			return;

		if (is_flying)
			fly_beat();
		else
			drive_beat();
	}

	void drive_beat()
	{
		float bottom = wheel_back.position.y - wheel_radius;
		float ground = Mathf.Max(ground_under(wheel_back.position - Vector3.up * wheel_radius, STEP_UP),
			ground_under(wheel_front.position - Vector3.up * wheel_radius, STEP_UP));
		if (ground < bottom - SNAP_DOWN)
		{
			is_flying = true;
			fly_start_x = transform.position.x;
			rb.gravityScale = 1;
			return;
		}
		transform.position += Vector3.up * (ground - SINK - bottom);

		float top = top_speed * (is_NO2 ? NO2_RATE : 1);
		float vx = Mathf.MoveTowards(rb.velocity.x, 0, ROLL * Time.deltaTime);
		rb.velocity = new Vector2(vx, 0);

		// The force fades to nothing at top speed (forward) or reverse top speed (brake).
		float force = 0;
		if (is_NO2)
			force = engine_force * NO2_RATE * Mathf.Clamp01(1 - vx / top);
		else if (is_gas)
			force = engine_force * Mathf.Clamp01(1 - vx / top);
		else if (is_brake)
			force = -engine_force * Mathf.Clamp01(1 + vx / (top * REVERSE_RATE));
		rb.AddForce(Vector2.right * force);
	}

	/// <summary>
	/// Whichever meets the ground first ends the flight: a wheel lands the car level, the head
	/// puts the driver down.
	/// </summary>
	void fly_beat()
	{
		float turn = is_gas ? turn_rate : (is_brake ? -turn_rate : 0);
		transform.Rotate(0, 0, turn * Time.deltaTime);
		fly_distance = transform.position.x - fly_start_x;

		// Looks for the ground from above this frame's fall, so a fast fall cannot pass through it.
		float look_above = STEP_UP + Mathf.Abs(rb.velocity.y) * Time.deltaTime;
		float head_depth = depth_in_ground(head, head_radius, look_above);
		float wheel_depth = Mathf.Max(depth_in_ground(wheel_back, wheel_radius, look_above), depth_in_ground(wheel_front, wheel_radius, look_above));
		if (head_depth >= 0 && head_depth >= wheel_depth)
		{
			driver_down();
		}
		else if (wheel_depth >= 0)
		{
			is_flying = false;
			fly_distance = 0;
			transform.rotation = Quaternion.identity;
			rb.gravityScale = 0;
			rb.velocity = new Vector2(rb.velocity.x, 0);
		}
	}

	/// <summary>
	/// How deep the bottom of a round part is in the ground; negative while above it.
	/// </summary>
	static float depth_in_ground(Transform part, float radius, float look_above)
	{
		Vector3 bottom = part.position - Vector3.up * radius;
		return ground_under(bottom, look_above) - bottom.y;
	}

	void driver_down()
	{
		rb.velocity = Vector2.zero;
		rb.gravityScale = 0;
		fly_distance = 0;
		enabled = false;

		if (!GameManager.Instance.isDead)
		{
			GameManager.Instance.isDead = true;
			GameManager.Instance.StartDead();
		}
	}

	/// <summary>
	/// Top of the first "Ground" collider under point, looked for from `above` metres over it;
	/// negative infinity over a gap.
	/// </summary>
	public static float ground_under(Vector3 point, float above)
	{
		RaycastHit2D[] hits = Physics2D.RaycastAll(point + Vector3.up * above, Vector2.down, 1000f);
		foreach (RaycastHit2D hit in hits)
		{
			if (hit.collider.CompareTag("Ground"))
				return hit.point.y;
		}
		return float.NegativeInfinity;
	}
}
