using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP front for the shop: registers money_controller.list_products with the store, buys a
/// product and restores purchases. A paid purchase credits the pack: gold for every product, plus
/// the VIP perks or the starter car; a failed one credits nothing.
/// Persistent, on the share_GUI object.
/// </summary>
public class IAP_v1 : MonoBehaviour, IStoreListener
{
	private IStoreController store_controller;
	private IExtensionProvider store_extensions;

	public static IAP_v1 Instance { get; private set; }

	/// <summary>
	/// True once the store has answered with its products.
	/// </summary>
	public static bool is_ready
	{
		get
		{
			return Instance != null && Instance.store_controller != null && Instance.store_extensions != null;
		}
	}

	/// <summary>
	/// Same pattern as share_GUI: the first instance is kept, a later copy destroys its object.
	/// </summary>
	private void Awake()
	{
		if (Instance == null) Instance = this;
		else Destroy(gameObject);
	}

	void Start()
	{
		if (Instance == this && !is_ready)
		{
			init_purchasing();
		}
	}

	private void init_purchasing()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (product_v1 p in money_controller.list_products)
		{
			builder.AddProduct(p.id_store, p.type);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyProductID(product_v1 product_data)
	{
		analytics_v3.log("IAP", "buy", product_data.id_store);
		if (!is_ready)
		{
			Debug.Log("IAP: store not ready, " + product_data.id_store + " not bought");
			return;
		}

		Product product = store_controller.products.WithID(product_data.id_store);
		if (product == null || !product.availableToPurchase)
		{
			Debug.Log("IAP: " + product_data.id_store + " not available");
			return;
		}
		store_controller.InitiatePurchase(product);
	}

	/// <summary>
	/// Asks the store for earlier purchases (the settings button, shown on iOS); each one found
	/// comes back through ProcessPurchase.
	/// </summary>
	public void RestorePurchases()
	{
		analytics_v3.log("IAP", "restore", string.Empty);
		if (!is_ready)
		{
			Debug.Log("IAP: store not ready, nothing restored");
			return;
		}

		IAppleExtensions apple = store_extensions.GetExtension<IAppleExtensions>();
		apple.RestoreTransactions((bool result) =>
		{
			Debug.Log("IAP: restore " + (result ? "done" : "failed"));
			analytics_v3.log("IAP", "restore_result", result.ToString());
		});
	}

	#region IStoreListener
	/// <summary>
	/// The store's prices replace the products' own labels; the shop shows them when it next opens.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		store_controller = controller;
		store_extensions = extensions;

		foreach (product_v1 p in money_controller.list_products)
		{
			Product product = controller.products.WithID(p.id_store);
			if (product != null && product.availableToPurchase)
			{
				p.localizedPriceString = product.metadata.localizedPriceString;
			}
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("IAP: initialize failed, " + error);
		analytics_v3.log("IAP", "init_failed", error.ToString());
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		string id = args.purchasedProduct.definition.id;
		product_v1 product_data = money_controller.list_products.Find(p => p.id_store.Equals(id));
		if (product_data == null)
		{
			Debug.Log("IAP: unknown product " + id);
			return PurchaseProcessingResult.Complete;
		}
		analytics_v3.log("IAP", "success", id);

		if (product_data == money_controller.product_5_usd_vip)
		{
			// A restored subscription that is already active brings nothing twice.
			if (VIP_controller.is_bought) return PurchaseProcessingResult.Complete;

			VIP_controller.is_bought = true;
			game_controller.NO2_refill_for_VIP();
			money_controller.purchase_success(product_data);
			if (home_GUI.Instance != null) home_GUI.Instance.VIP_GUI_purchase_success();
		}
		else if (product_data == money_controller.product_5_usd_starter)
		{
			starter_controller.is_bought = true;
			PlayerPrefs.SetInt("Car" + starter_controller.CAR_INDEX, 1);
			money_controller.purchase_success(product_data);
			if (home_GUI.Instance != null) home_GUI.Instance.starter_GUI_purchase_success();
		}
		else
		{
			money_controller.purchase_success(product_data);
		}
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Declined or cancelled: nothing is credited.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		string id = product != null ? product.definition.id : string.Empty;
		Debug.Log("IAP: purchase " + id + " failed, " + failureReason);
		analytics_v3.log("IAP", "failed", id + " " + failureReason);
	}
	#endregion
}
