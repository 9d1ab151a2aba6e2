// Stand-in for Unity IAP (UnityEngine.Purchasing): a local store that lists the products of the
// configuration and answers every purchase unpaid (OnPurchaseFailed, PaymentDeclined). The store's own
// metadata is one price string, UnityPurchasing.localizedPrice (default "$1.99"), which the host may set.
// Test hook: UnityPurchasing.paidForTests makes the store take the payment (ProcessPurchase; a bought
// non-consumable is owned and comes back on RestoreTransactions). Only test code sets it: nothing in
// the game, the start or any setting does.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }

	public enum InitializationFailureReason { NoProductsAvailable }

	public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }

	public enum PurchaseProcessingResult { Complete, Pending }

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
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		private static readonly StandardPurchasingModule sInstance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return sInstance;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		/// <summary>
		/// In this stub the modules are ignored and every builder leads to the one local store; in
		/// Unity IAP the modules choose the store.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		internal ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}

		public string id { get; private set; }

		public ProductType type { get; private set; }
	}

	public class ProductMetadata
	{
		internal ProductMetadata(string localizedPriceString)
		{
			this.localizedPriceString = localizedPriceString;
		}

		public string localizedPriceString { get; private set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
			// This stub marks every product as available; in Unity IAP this flag comes from the
			// store's product data.
			availableToPurchase = true;
		}

		public ProductDefinition definition { get; private set; }

		public ProductMetadata metadata { get; private set; }

		public bool availableToPurchase { get; private set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			return all.Find(product => product.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public static class UnityPurchasing
	{
		public static string localizedPrice = "$1.99";

		// Test hook (see the top of this file).
		public static bool paidForTests;

		/// <summary>
		/// This stub calls the listener back before Initialize returns; Unity IAP initializes
		/// asynchronously and calls back later.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (builder.products.Count == 0)
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			LocalStore store = new LocalStore(listener);
			foreach (ProductDefinition definition in builder.products)
			{
				store.products.all.Add(new Product(definition, new ProductMetadata(localizedPrice)));
			}
			listener.OnInitialized(store, store);
		}

		private class LocalStore : IStoreController, IExtensionProvider, IAppleExtensions
		{
			private readonly IStoreListener mListener;
			private readonly List<Product> mOwned = new List<Product>();

			public LocalStore(IStoreListener listener)
			{
				mListener = listener;
				products = new ProductCollection();
			}

			public ProductCollection products { get; private set; }

			public void InitiatePurchase(Product product)
			{
				if (product == null || !products.all.Contains(product))
				{
					mListener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				}
				else if (!paidForTests)
				{
					mListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
				else
				{
					if (product.definition.type == ProductType.NonConsumable && !mOwned.Contains(product))
					{
						mOwned.Add(product);
					}
					// This stub ignores the result; in Unity IAP, Pending makes the purchase come
					// back until it is confirmed.
					mListener.ProcessPurchase(new PurchaseEventArgs(product));
				}
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return this is T ? (T)(object)this : default(T);
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				foreach (Product product in mOwned)
				{
					mListener.ProcessPurchase(new PurchaseEventArgs(product));
				}
				callback(true);
			}
		}
	}
}
