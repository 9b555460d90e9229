// Stand-in for Unity IAP 1.x (UnityEngine.Purchasing): a store that initialises with the declared products and answers unpaid;
// every purchase fails as declined and a restore finds nothing, unless a test marked the product paid (StandardPurchasingModule.TestMarkPaid).
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }

	public enum InitializationFailureReason { }

	public enum PurchaseFailureReason { PaymentDeclined }

	public enum PurchaseProcessingResult { Complete }

	public interface IPurchasingModule
	{
	}

	public interface IStoreExtension
	{
	}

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
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public class ProductDefinition
	{
		internal ProductDefinition(string id) { this.id = id; }

		public string id { get; private set; }
		public string storeSpecificId { get { return id; } }
	}

	public class ProductMetadata
	{
		/// <summary>
		/// Always the same price text; Unity IAP gives the price the store reports for the product
		/// in the player's currency.
		/// </summary>
		public string localizedPriceString { get { return "$0.99"; } }
	}

	public class Product
	{
		internal Product(string id)
		{
			definition = new ProductDefinition(id);
			metadata = new ProductMetadata();
		}

		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		/// <summary>
		/// Always true here; in Unity IAP this reflects whether the store currently offers the
		/// product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string receipt { get; internal set; }
	}

	public class ProductCollection
	{
		readonly List<Product> all = new List<Product>();

		internal void Add(Product product) { all.Add(product); }

		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

		public Product purchasedProduct { get; private set; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> productIds = new List<string>();

		/// <summary>
		/// Both module arguments are ignored and each call returns a new builder with no products;
		/// Unity IAP sets up its store from the module.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			productIds.Add(id);
			return this;
		}
	}

	public class StandardPurchasingModule : AbstractPurchasingModule
	{
		static readonly HashSet<string> paid = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		static StandardPurchasingModule()
		{
			Host.Resetting += () => paid.Clear();
		}

		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }

		// Test hook: the next purchase of this product is paid, and the store hands it to ProcessPurchase with a receipt.
		public static void TestMarkPaid(string productId) { paid.Add(productId); }

		internal static bool TakePaid(string productId) { return paid.Remove(productId); }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener);
			foreach (string id in builder.productIds)
				store.products.Add(new Product(id));
			Debug.Log("UnityPurchasing: initialized with " + builder.productIds.Count + " products");
			// OnInitialized runs before Initialize returns; Unity IAP reports initialisation
			// later, once the store has answered.
			listener.OnInitialized(store, store);
		}

		sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			int transactions;

			public Store(IStoreListener listener)
			{
				this.listener = listener;
				products = new ProductCollection();
			}

			public ProductCollection products { get; private set; }

			public void InitiatePurchase(Product product)
			{
				if (StandardPurchasingModule.TakePaid(product.definition.id))
				{
					transactions++;
					product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"transaction-" + transactions + "\",\"Payload\":\"ThisIsFakeReceiptData\"}";
					Debug.Log("UnityPurchasing: purchase of " + product.definition.id + " paid");
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
				else
				{
					Debug.Log("UnityPurchasing: purchase of " + product.definition.id + " declined");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return this is T extension ? extension : default(T);
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				Debug.Log("UnityPurchasing: restore found nothing");
				callback(true);
			}
		}
	}
}

namespace UnityEngine.Purchasing.Extension
{
	public abstract class AbstractPurchasingModule : IPurchasingModule
	{
	}
}
