using UnityEngine;

/// <summary>
/// A fuel can on the course, pooled under GameManager: a disabled component is free for reuse.
/// The car picking it up gets what tops the tank up (GameManager.fuel_need), flying to the fuel
/// icon first.
/// </summary>
public class fuel_item : MonoBehaviour
{
	public int count_use;

	/// <summary>
	/// Height of the can's centre over the ground.
	/// </summary>
	const float HEIGHT = 0.8f;

	public override string ToString()
	{
		return string.Format("fuel({0})", count_use);
	}

	/// <summary>
	/// Sets the can, already moved to its slot high up, down on the ground and makes it live; over
	/// a gap it stays free.
	/// </summary>
	public void renew()
	{
		float ground = CarController.ground_under(transform.position, 0);
		bool is_on_ground = !float.IsNegativeInfinity(ground);

		if (is_on_ground)
		{
			transform.position = new Vector3(transform.position.x, ground + HEIGHT, 0);
		}
		enabled = is_on_ground;
		gameObject.SetActive(is_on_ground);
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (!enabled || col.GetComponentInParent<CarController>() == null)
			return;

		effect_earning.spawn_sprite(effect_earning.TYPE.FUEL, gameObject, play_GUI.Instance.fuel_icon, GameManager.Instance.fuel_need, 0);

		enabled = false;
		gameObject.SetActive(false);
	}
}
