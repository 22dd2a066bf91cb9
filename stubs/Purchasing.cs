// Stand-in for the engine's in-app purchasing module (UnityEngine.Purchasing and .Security); not the engine itself. The store answers unpaid: no purchase goes through unless a test calls UnityPurchasing.TestCompletePurchase.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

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
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class MacAppStore
	{
		public const string Name = "MacAppStore";
	}

	/// <summary>Store-specific ids: Add(id, store names) for the collection initializer.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> ids = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) { foreach (string s in stores) ids[s] = id; }
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();
		/// <summary>
		/// Modules are ignored.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// The type and the store ids are dropped; the store-specific id is the plain id.
			products.Add(new Product(id));
			return this;
		}
	}

	public class ProductDefinition
	{
		internal ProductDefinition(string id) { this.id = id; storeSpecificId = id; }
		public string id { get; }
		public string storeSpecificId { get; }
	}

	public class ProductMetadata
	{
		/// <summary>
		/// Always empty, whereas Unity gives the store's localized price.
		/// </summary>
		public string localizedPriceString { get { return ""; } }
	}

	public class Product
	{
		internal Product(string id) { definition = new ProductDefinition(id); }
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; } = new ProductMetadata();
		/// <summary>
		/// Every product counts as purchasable, and no product has a receipt.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string receipt { get { return null; } }
	}

	public class ProductCollection
	{
		readonly List<Product> all;
		internal ProductCollection(List<Product> all) { this.all = all; }
		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
		public Product purchasedProduct { get; }
	}

	public static class UnityPurchasing
	{
		static IStoreListener listener;
		static Store store;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			UnityPurchasing.listener = listener;
			store = new Store { products = new ProductCollection(builder.products) };
			// Unity reports initialization later, asynchronously; this stub calls OnInitialized at
			// once with the same object as controller and extensions.
			listener.OnInitialized(store, store);
		}

		/// <summary>Test hook: completes a purchase of productId. Nothing in the game calls this.</summary>
		public static PurchaseProcessingResult TestCompletePurchase(string productId)
		{
			return listener.ProcessPurchase(new PurchaseEventArgs(store.products.WithID(productId)));
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			public ProductCollection products { get; set; }
			public void InitiatePurchase(Product product) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); }
			public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }
			/// <summary>
			/// Reports success at once without restoring anything.
			/// </summary>
			public void RestoreTransactions(Action<bool> callback) { callback(true); }
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public enum GooglePurchaseState { Purchased, Cancelled, Refunded }

	public class IAPSecurityException : Exception { }

	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public class GooglePlayReceipt : IPurchaseReceipt
	{
		public string productID { get; }
		public DateTime purchaseDate { get; }
		public string transactionID { get; }
		public GooglePurchaseState purchaseState { get; }
		public string purchaseToken { get; }
	}

	public class AppleInAppPurchaseReceipt : IPurchaseReceipt
	{
		public string productID { get; }
		public DateTime purchaseDate { get; }
		public string transactionID { get; }
		public string originalTransactionIdentifier { get; }
		public DateTime subscriptionExpirationDate { get; }
		public DateTime cancellationDate { get; }
		public int quantity { get; }
	}

	/// <summary>Holds no keys, so no receipt is valid: Validate always throws.</summary>
	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }
		public IPurchaseReceipt[] Validate(string unityIAPReceipt) { throw new IAPSecurityException(); }
	}

	public class GooglePlayTangle
	{
		/// <summary>
		/// Empty data here, as is AppleTangle's.
		/// </summary>
		public static byte[] Data() { return new byte[0]; }
	}

	public class AppleTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}
}
