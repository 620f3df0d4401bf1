/*
 * Shows a welcome-bonus popup; get_bonus records in PlayerPrefs that the bonus was taken, splits
 * BONUS_NEW_USER into hard and soft balances, shows a receive popup, saves the amount as
 * experience and refreshes the home screen if it exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class first_bonus_GUI : popup_core
{
	public static bool is_first_bonus
	{
		get
		{
			// Any stored value other than 1, including a missing key, reads as false.
			return PlayerPrefs.GetInt("is_first_bonus aa", 0) == 1; // 0: false, else = 1 is true
		}
		set
		{
			PlayerPrefs.SetInt("is_first_bonus aa", value ? 1 : 0);
		}
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void get_bonus()
	{
		is_first_bonus = true;
		close();

		var split = money_controller.split_hard_soft(money_controller.BONUS_NEW_USER, 0.9f);

		money_controller.balance_HARD += split.hard;
		money_controller.balance_SOFT += split.soft;

		receive_GUI_popup.load("Welcome gift from Lanvodex Game.", split.hard, 1, split.soft, 0, 3600 * 6, money_controller.BONUS_NEW_USER, split);
		money_controller.save_exp(money_controller.BONUS_NEW_USER);

		if (home_GUI.Instance != null)
		{
			home_GUI.Instance.refresh();
		}
	}

	public static void load()
	{
		GameObject first_bonus = resources_controller_v1.load_prefab_CLONE("popup/first_bonus_GUI", share_GUI.Instance.transform, false); // prefab
		first_bonus_GUI gui_obj = first_bonus.GetComponent<first_bonus_GUI>();
		gui_obj.show(true);
	}
}
