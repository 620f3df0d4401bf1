/*
 * Drives the home screen's header and background. On Start it closes every GUI, opens the map
 * panel and hides the back button; after that, show_back_btn rewires the back button for each
 * screen and change_background swaps the background sprite. The remaining public methods forward
 * to game_controller or SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_helper : MonoBehaviour
{

	public GameObject back_btn;//btn back at header panel

	[Header ("background")]
	public Image background;
	public Sprite bg_normal;
	public Sprite bg_garage;


	//========================================
	public static ui_helper Instance {get {
			// Looked up again on every access from home_GUI's GameObject, so it is found only when
			// ui_helper sits on that same object.
			return home_GUI.Instance.GetComponent<ui_helper>();}}

	void Awake()
	{
		
	}

	// Use this for initialization
	void Start ()
	{
		
		game_controller.Instance.close_all_GUI ();

		HomeManager.Instance.OpenMapPanel ();

		back_btn.SetActive (false);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void more_game()
	{
		game_controller.Instance.more_game ();
	}

	public void test()
	{
		print ("test");
	}

	public void sound_swipe()
	{
		SoundManager.Instance.swipe_sound ();
	}

	public void sound_click()
	{
		SoundManager.Instance.click_sound ();
	}

	public void sound_car_start()
	{
		SoundManager.Instance.car_start ();
	}

	public enum PLACE
	{
		NONE,
		MAP,
		GARAGE,
		RANK,
		SHOP,
		DAILY_GIFT
	}

	public void show_back_btn(PLACE refer)
	{
		// Old listeners are removed so that only the handler for the latest place runs; the lambda
		// captures refer.
		back_btn.GetComponent<Button> ().onClick.RemoveAllListeners ();
		back_btn.GetComponent<Button> ().onClick.AddListener (() => {
			switch (refer) {
			case PLACE.GARAGE:
				HomeManager.Instance.OpenVehiclePanel ();
				break;
			case PLACE.RANK:
				HomeManager.Instance.OpenRank_panel ();
				break;
			case PLACE.SHOP:
				HomeManager.Instance.OpenIAP ("tab", PLACE.MAP, false);
				break;
			case PLACE.DAILY_GIFT:
				HomeManager.Instance.OpenMapPanel();
				break;
			default:
				HomeManager.Instance.OpenMapPanel ();
				break;
			}
			analytics_v3.log ("back", refer.ToString(), string.Empty);
			
		});
		// NONE hides the button; DAILY_GIFT and any place not listed lead back to the map.
		back_btn.SetActive(refer != PLACE.NONE);
	}

	public void change_background(bool is_garage = false)
	{
		background.sprite = (is_garage) ? bg_garage : bg_normal;
	}
}
