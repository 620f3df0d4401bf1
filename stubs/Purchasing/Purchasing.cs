// Stand-in for Unity IAP (UnityEngine.Purchasing): the types and members IAP_v1 calls.
// The store behind it is StandInStore (StandInStore.cs), a billing stand-in that answers unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Unity IAP's ProductType also has NonConsumable, which this stub leaves out.
	/// </summary>
	public enum ProductType { Consumable, Subscription }

	public enum InitializationFailureReason { NoProductsAvailable }

	public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }

	public enum PurchaseProcessingResult { Complete }

	public interface IPurchasingModule { }

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ProductDefinition
	{
		public string id { get; private set; }

		public ProductDefinition(string id)
		{
			this.id = id;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }

		public ProductMetadata(string priceString)
		{
			localizedPriceString = priceString;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; private set; }

		internal Product(ProductDefinition definition, ProductMetadata metadata, bool available)
		{
			this.definition = definition;
			this.metadata = metadata;
			availableToPurchase = available;
		}
	}

	public class ProductCollection
	{
		readonly List<Product> list;

		internal ProductCollection(List<Product> list)
		{
			this.list = list;
		}

		public Product WithID(string id)
		{
			return list.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		/// <summary>
		/// The modules passed in are ignored here, while Unity IAP uses them to set up the store
		/// that the builder configures.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		/// <summary>
		/// The product type is dropped here, while Unity IAP records it in the ProductDefinition it
		/// adds.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Starts the stand-in store; it answers synchronously, before this returns.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStore.initialize(listener, builder.products);
		}
	}
}
