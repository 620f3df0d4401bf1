using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Developer overlay of the race: shows the flight state that ground_trigger_v1 writes
/// ("FLY 1.2" while in the air).
/// </summary>
public class dev_screen_log : MonoBehaviour
{
	public Text log_txt;

	public static dev_screen_log Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public static void load()
	{
		resources_controller_v1.load_prefab_CLONE("popup/dev_screen_log", share_GUI.Instance.transform);
	}

	void Update()
	{
		log_txt.text = ground_trigger_v1.test_str;
	}
}
