using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starter pack popup: shows the pack's gold, its car and store price; buy goes to the store
/// through IAP_v1.
/// </summary>
public class starter_GUI : popup_core
{
	public Text price_txt;
	public Text gold_txt;

	public static starter_GUI Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	public static void load()
	{
		GameObject obj = resources_controller_v1.load_prefab_CLONE("popup/starter_GUI", share_GUI.Instance.transform);
		starter_GUI gui = obj.GetComponent<starter_GUI>();
		gui.price_txt.text = money_controller.product_5_usd_starter.localizedPriceString;
		gui.gold_txt.text = "+" + helper.format_short_money(money_controller.product_5_usd_starter.amount_HARD, 1);
		gui.show();
	}

	public void buy()
	{
		analytics_v3.log("starter", "buy", string.Empty);
		IAP_v1.Instance.BuyProductID(money_controller.product_5_usd_starter);
	}
}
