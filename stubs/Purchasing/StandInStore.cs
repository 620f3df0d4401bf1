// Stand-in for the app store's billing service behind Unity IAP. It answers UNPAID: every purchase
// ends in the listener's OnPurchaseFailed (PaymentDeclined) and restore finds no purchase. Only a
// test's own call may set answer_paid; then a purchase calls the listener's ProcessPurchase.
// Product prices come from store_catalog.txt (product id, USD price), copied beside this assembly
// and read at initialization. Initialization answers synchronously inside UnityPurchasing.Initialize.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("tests")]

namespace UnityEngine.Purchasing
{
	public static class StandInStore
	{
		/// <summary>Set only by tests (internal, seen by the tests assembly alone): purchases then succeed.</summary>
		internal static bool answer_paid;

		public static string catalog_path
		{
			get { return Path.Combine(Path.GetDirectoryName(typeof(StandInStore).Assembly.Location), "Purchasing", "store_catalog.txt"); }
		}

		internal static void initialize(IStoreListener listener, List<ProductDefinition> definitions)
		{
			Dictionary<string, decimal> prices = read_catalog();
			List<Product> list = new List<Product>();
			foreach (ProductDefinition d in definitions)
			{
				bool known = prices.TryGetValue(d.id, out decimal usd);
				string text = known ? "$" + usd.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
				list.Add(new Product(d, new ProductMetadata(text), known));
			}
			if (!list.Exists(p => p.availableToPurchase))
			{
				Debug.Log("[iap] initialize failed: no products available");
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			Debug.Log("[iap] initialized, " + list.Count + " products");
			listener.OnInitialized(new controller(listener, new ProductCollection(list)), new extensions());
		}

		static Dictionary<string, decimal> read_catalog()
		{
			Dictionary<string, decimal> prices = new Dictionary<string, decimal>();
			if (!File.Exists(catalog_path))
			{
				Debug.LogError("[iap] store catalog not found: " + catalog_path);
				return prices;
			}
			foreach (string raw in File.ReadAllLines(catalog_path))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				prices[parts[0]] = decimal.Parse(parts[1], CultureInfo.InvariantCulture);
			}
			return prices;
		}

		class controller : IStoreController
		{
			readonly IStoreListener listener;

			public ProductCollection products { get; private set; }

			public controller(IStoreListener listener, ProductCollection products)
			{
				this.listener = listener;
				this.products = products;
			}

			public void InitiatePurchase(Product product)
			{
				if (!product.availableToPurchase)
				{
					Debug.Log("[iap] purchase " + product.definition.id + ": unavailable");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				}
				else if (answer_paid)
				{
					Debug.Log("[iap] purchase " + product.definition.id + ": paid");
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
				else
				{
					Debug.Log("[iap] purchase " + product.definition.id + ": declined");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}
		}

		class extensions : IExtensionProvider, IAppleExtensions
		{
			public T GetExtension<T>() where T : IStoreExtension
			{
				return this is T ext ? ext : default(T);
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				// the restore itself succeeds; no earlier purchase is found, so ProcessPurchase is not called
				Debug.Log("[iap] restore: no purchases found");
				callback(true);
			}
		}
	}
}
