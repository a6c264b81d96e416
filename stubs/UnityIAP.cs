// Stand-in for Unity IAP (the Unity In-App Purchasing package), written from what ShopSettingMenu uses.
// It is not the real package: no store is reached and nothing is ever charged. Every purchase answers
// unpaid (OnPurchaseFailed) unless a test calls FakeStore.PayNextPurchase() first; then the stand-in
// issues a receipt of its own and delivers it to ProcessPurchase. The validator accepts only receipts
// this stand-in issued. No key is made or shipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace UnityEngine.Purchasing
{
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product item, PurchaseFailureReason r);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
	}

	public interface IAppleExtensions
	{
	}

	public interface IMoolahExtension
	{
	}

	public interface ISamsungAppsExtensions
	{
	}

	public interface IMicrosoftExtensions
	{
	}

	public interface IGooglePlayConfiguration
	{
		void SetPublicKey(string key);
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable
	}

	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum AndroidStore
	{
		GooglePlay
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public string receipt { get; internal set; }

		public Product(ProductDefinition definition, string receipt = null)
		{
			this.definition = definition;
			this.receipt = receipt;
		}
	}

	public class ProductCollection
	{
		readonly List<Product> all = new List<Product>();

		internal ProductCollection(IEnumerable<ProductDefinition> definitions)
		{
			foreach (ProductDefinition definition in definitions)
				all.Add(new Product(definition));
		}

		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> storeToId = new Dictionary<string, string>();

		public void Add(string id, string store)
		{
			storeToId[store] = id;
		}

		internal string IdFor(string store, string fallback)
		{
			return storeToId.TryGetValue(store, out string id) ? id : fallback;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return storeToId.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public AndroidStore androidStore { get { return AndroidStore.GooglePlay; } }

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}

	public class ConfigurationBuilder
	{
		class GooglePlayConfiguration : IGooglePlayConfiguration
		{
			public void SetPublicKey(string key)
			{
			}
		}

		internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

		ConfigurationBuilder()
		{
		}

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		/// <summary>
		/// Configure returns the Google Play configuration whatever T is asked for, and its
		/// SetPublicKey does nothing; Unity IAP returns the configuration of the requested
		/// extension.
		/// </summary>
		public T Configure<T>()
		{
			return (T)(object)new GooglePlayConfiguration();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			Products.Add(new ProductDefinition(id, storeIDs.IdFor(GooglePlay.Name, id), type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>
		/// Unlike Unity IAP, which reaches the store and later calls OnInitialized or
		/// OnInitializeFailed, this stub calls OnInitialized at once, before Initialize returns,
		/// and never reports a failure.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			FakeStore store = new FakeStore(listener, new ProductCollection(builder.Products));
			listener.OnInitialized(store, store);
		}
	}

	/// <summary>
	/// The stand-in store. It answers every purchase unpaid unless a test has called PayNextPurchase.
	/// </summary>
	public class FakeStore : IStoreController, IExtensionProvider
	{
		static bool payNext;
		static readonly Dictionary<string, string> issuedReceipts = new Dictionary<string, string>();

		readonly IStoreListener listener;

		public ProductCollection products { get; private set; }

		internal FakeStore(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		/// <summary>Test-only: the next InitiatePurchase is paid. Nothing in the game or the example calls it.</summary>
		public static void PayNextPurchase()
		{
			payNext = true;
		}

		public void InitiatePurchase(Product product)
		{
			if (!payNext)
			{
				Debug.Log("Purchase of " + product.definition.id + " was not paid");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			payNext = false;
			string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
			issuedReceipts[token] = product.definition.storeSpecificId;
			product.receipt = token;
			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		internal static bool TryGetIssued(string receipt, out string storeSpecificId)
		{
			storeSpecificId = null;
			return receipt != null && issuedReceipts.TryGetValue(receipt, out storeSpecificId);
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public enum GooglePurchaseState
	{
		Purchased
	}

	public class GooglePlayReceipt : IPurchaseReceipt
	{
		public string productID { get; private set; }
		public DateTime purchaseDate { get; private set; }
		public string transactionID { get; private set; }
		public GooglePurchaseState purchaseState { get; private set; }
		public string purchaseToken { get; private set; }

		internal GooglePlayReceipt(string productID, DateTime purchaseDate, string transactionID, string purchaseToken)
		{
			this.productID = productID;
			this.purchaseDate = purchaseDate;
			this.transactionID = transactionID;
			this.purchaseState = GooglePurchaseState.Purchased;
			this.purchaseToken = purchaseToken;
		}
	}

	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message)
		{
		}
	}

	public class CrossPlatformValidator
	{
		/// <summary>
		/// The Google key, the Apple certificate and the bundle id are ignored here; the real
		/// validator uses them to check receipt signatures.
		/// </summary>
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
		}

		/// <summary>
		/// Unlike the real validator, which parses and verifies the store's receipt, this stub
		/// accepts only tokens FakeStore issued and builds one GooglePlayReceipt whose product id
		/// is the issued store id and whose date is the moment of validation.
		/// </summary>
		public IPurchaseReceipt[] Validate(string receipt)
		{
			if (!FakeStore.TryGetIssued(receipt, out string storeSpecificId))
				throw new IAPSecurityException("Receipt was not issued by the store");
			return new IPurchaseReceipt[] { new GooglePlayReceipt(storeSpecificId, DateTime.Now, receipt, receipt) };
		}
	}

	public static class GooglePlayTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}

	public static class AppleTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}
}
