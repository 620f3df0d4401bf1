using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VIP pack popup: shows the pack's perks and store price; buy goes to the store through IAP_v1.
/// </summary>
public class vip_GUI : popup_core
{
	public Text price_txt;

	public static vip_GUI Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// from_gift marks a popup opened from the daily gift, which a purchase then reopens.
	/// </summary>
	public static void load(bool from_gift = false)
	{
		VIP_controller.is_open_from_gift = from_gift;
		GameObject obj = resources_controller_v1.load_prefab_CLONE("popup/vip_GUI", share_GUI.Instance.transform);
		vip_GUI gui = obj.GetComponent<vip_GUI>();
		gui.price_txt.text = money_controller.product_5_usd_vip.localizedPriceString;
		gui.show();
	}

	public void buy()
	{
		analytics_v3.log("VIP", "buy", VIP_controller.is_open_from_gift ? "gift" : "shop");
		IAP_v1.Instance.BuyProductID(money_controller.product_5_usd_vip);
	}
}
