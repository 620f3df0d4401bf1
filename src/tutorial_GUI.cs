/*
 * Runs a three-step controls tutorial popup. Each step hides all groups and then shows one: the
 * gas/brake group for step 1, the gas-in-air group for step 2 and the brake-in-air group for step
 * 3. gas and brake move to steps 2 and 3 only after show_step_2 has enabled control, and never
 * while step 1 is showing. close_and_start_game marks the tutorial as seen, which makes the close
 * button visible on later openings, then resets the level and vehicle to 0 and starts the game.
 */
using UnityEngine;

public class tutorial_GUI : popup_core {
	public GameObject group_gas_brake;
	public GameObject group_gas_air;
	public GameObject group_brake_air;
	public GameObject car_for_gas_air;
	public GameObject car_for_brake_air;
	bool is_active_control = false;
	public GameObject close_btn;
	bool is_step_1 = false;

	// Use this for initialization
	void Start () {
		show_step_1 ();
		this.close_btn.SetActive (is_show);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Stored as 0 or 1; within this class it is set to true only by close_and_start_game.
	/// </summary>
	public static bool is_show {
		get {
			return(PlayerPrefs.GetInt ("tutorial show", 0) == 1);
		}
		set {
			PlayerPrefs.SetInt ("tutorial show", (value) ? 1 : 0);
		}
	}

	public static void load()
	{
		GameObject tutorial = resources_controller_v1.load_prefab_CLONE ("racing/tutorial", helper.GUI.transform, false);
		tutorial.GetComponent<tutorial_GUI> ().show (true);

		game_controller.Instance.hide_ads_banner ();
	}

	void hide_all_step()
	{
		this.group_gas_brake.SetActive (false);
		this.group_gas_air.SetActive (false);
		this.group_brake_air.SetActive (false);

	}

	public void show_step_1()
	{
		is_step_1 = true;
		hide_all_step ();
		this.group_gas_brake.SetActive (true);

		analytics_v3.log ("tutorial", "step_1", string.Empty);
	}

	public void show_step_2()
	{
		is_step_1 = false;
		hide_all_step ();
		this.group_gas_air.SetActive (true);
		is_active_control = true;

		// The rotation effect is added only once per car, so returning to a step does not stack
		// components.
		if (this.car_for_gas_air.GetComponent<effect_rotate> () == null) {
			effect_rotate er = this.car_for_gas_air.AddComponent<effect_rotate> ();
			er.angle_begin = 0.0f;
			er.angle_end = 25.0f;
		}

		analytics_v3.log ("tutorial", "step_2", string.Empty);
	}

	public void show_step_3()
	{
		hide_all_step ();
		this.group_brake_air.SetActive (true);
		if (this.car_for_brake_air.GetComponent<effect_rotate> () == null) {
			effect_rotate er = this.car_for_brake_air.AddComponent<effect_rotate> ();
			er.angle_begin = 360.0f;
			er.angle_end = 335.0f;
			er.is_reverse = true;
		}
		analytics_v3.log ("tutorial", "step_3", string.Empty);
	}

	public void close_and_start_game()
	{
		is_show = true;

		GameManager.selected_level = 0;
		vehicle_selector.selected_vehicle = 0;

		this.close ();

		// settings_GUI may not exist, hence the null check before closing it.
		if (settings_GUI.Instance != null) {
			settings_GUI.Instance.close ();
		}

		UpgradeCar.Instance.StartGame ();

		analytics_v3.log ("tutorial", "play", string.Empty);


	}

	public void gas()
	{
		analytics_v3.log ("tutorial", "press_gas", string.Empty);
		if (!this.is_active_control)
			return;
		if (this.is_step_1)
			return;
		this.show_step_2 ();
	}

	public void brake()
	{
		analytics_v3.log ("tutorial", "press_brake", string.Empty);
		if (!this.is_active_control)
			return;
		if (this.is_step_1)
			return;
		this.show_step_3 ();
	}

	public void refresh()
	{
		// Only step 1 is shown again; is_active_control keeps its current value.
		show_step_1 ();
		analytics_v3.log ("tutorial", "refresh", string.Empty);
	}
}
