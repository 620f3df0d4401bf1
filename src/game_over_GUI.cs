using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End screen of a race: reason, distance, stars and the coin bonus paid, with replay and home.
/// A new one is made for every ending; GameManager destroys the old one when a race starts.
/// </summary>
public class game_over_GUI : popup_core
{
	public Text reason_txt;
	public Text distance_txt;
	public Text bonus_txt;
	public stars_3 stars;

	public static game_over_GUI Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public static game_over_GUI load(string reason, float distance, int stars, double bonus)
	{
		GameObject go = resources_controller_v1.load_prefab_CLONE("popup/game_over_GUI", helper.GUI.transform, true);
		game_over_GUI gui = go.GetComponent<game_over_GUI>();
		gui.reason_txt.text = reason.ToUpper();
		gui.distance_txt.text = Mathf.Floor(distance) + "m";
		gui.bonus_txt.text = "+" + helper.format_short_money(bonus);
		gui.stars.set_stars(stars);
		gui.show();
		return gui;
	}

	public void replay()
	{
		racing_controller.Replay();
	}

	public void home()
	{
		racing_controller.Home();
	}
}
