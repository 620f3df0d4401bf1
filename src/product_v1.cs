using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// A real-money product of the store: its store id and type, its USD price and the gold it brings
/// (the price at money_controller's hard rate, plus the pack's bonus).
/// </summary>
public class product_v1
{
	public string id_store;
	public ProductType type;
	public float amount_usd;
	/// <summary>
	/// Extra share of gold: 0.12 gives 12% more than the plain rate.
	/// </summary>
	public float bonus;

	/// <summary>
	/// The price as the store shows it; until IAP_v1 is ready it is the text the product was made
	/// with.
	/// </summary>
	public string localizedPriceString;

	public product_v1(string id_store, ProductType type, float usd, string text, float bonus)
	{
		this.id_store = id_store;
		this.type = type;
		this.amount_usd = usd;
		this.localizedPriceString = text;
		this.bonus = bonus;
	}

	/// <summary>
	/// Whole gold units: 5 USD at 12.5 per USD with a 12% bonus is 70. Rounded, because the float
	/// product can land just under the whole number (10 * 12.5 * 1.16 = 144.99999).
	/// </summary>
	public float amount_HARD
	{
		get
		{
			return Mathf.Round(amount_usd * money_controller.RATE_USD_HARD_CURRENCY * (1 + bonus));
		}
	}
}
