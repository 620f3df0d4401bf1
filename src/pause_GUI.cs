using UnityEngine;

/// <summary>
/// Pause popup of the race. Time stands still (time scale 0) while it is open; resume goes on,
/// replay and home leave through racing_controller, which sets the time scale back.
/// </summary>
public class pause_GUI : popup_core
{
	public static pause_GUI Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public static void Pausing()
	{
		GameObject go = resources_controller_v1.load_prefab_CLONE("popup/pause_GUI", helper.GUI.transform);
		go.GetComponent<pause_GUI>().show();
		Time.timeScale = 0;

		analytics_v3.log("play", "pause", string.Empty);
	}

	public void resume()
	{
		close();
		Time.timeScale = 1;
	}

	public void replay()
	{
		close();
		racing_controller.Replay();
	}

	public void home()
	{
		close();
		racing_controller.Home();
	}
}
