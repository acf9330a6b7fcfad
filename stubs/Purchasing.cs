// Stand-in for the billing service (Unity's in-app purchasing, UnityEngine.Purchasing and
// UnityEngine.Purchasing.Extension), which is not rebuilt. It answers unpaid: initialising succeeds
// at once with the products the builder was given, and every purchase is answered
// OnPurchaseFailed(PaymentDeclined). Only a test's own call to StandIn.Store.ApprovePurchases()
// makes it call ProcessPurchase instead; no setting, argument or file can.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule
	{
	}

	public interface IStoreExtension
	{
	}

	public abstract class AbstractPurchasingModule : IPurchasingModule
	{
		internal AbstractPurchasingModule()
		{
		}
	}
}

namespace UnityEngine.Purchasing
{
	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public enum ProductType
	{
		Consumable = 0,
		NonConsumable = 1,
		Subscription = 2
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable = 0
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public enum PurchaseProcessingResult
	{
		Complete = 0,
		Pending = 1
	}

	// Store-specific ids of one product: store name -> id in that store.
	public class IDs : IEnumerable
	{
		internal readonly Dictionary<string, string> idOfStore = new Dictionary<string, string>();

		public IDs()
		{
		}

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				idOfStore[store] = id;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return idOfStore.GetEnumerator();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		private ConfigurationBuilder()
		{
		}

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId = id;
			if (storeIDs != null && storeIDs.idOfStore.TryGetValue(GooglePlay.Name, out string googleId))
				storeId = googleId;
			definitions.RemoveAll(d => d.id == id);
			definitions.Add(new ProductDefinition(id, storeId, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		internal readonly ProductType type;

		internal ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}

		public string id { get; }

		public string storeSpecificId { get; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
		}

		public bool availableToPurchase
		{
			get { return true; }
		}

		public ProductDefinition definition { get; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		internal ProductCollection()
		{
		}

		// By product id, else by store-specific id; null if none.
		public Product WithID(string id)
		{
			foreach (Product p in all)
				if (p.definition.id == id)
					return p;
			foreach (Product p in all)
				if (p.definition.storeSpecificId == id)
					return p;
			return null;
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; }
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
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule : AbstractPurchasingModule
	{
		private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		private StandardPurchasingModule()
		{
		}

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}

	public abstract class UnityPurchasing
	{
		private UnityPurchasing()
		{
		}

		// Succeeds at once: the listener gets a controller holding the builder's products.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StoreController controller = new StoreController(listener);
			foreach (ProductDefinition d in builder.definitions)
				controller.collection.all.Add(new Product(d));
			listener.OnInitialized(controller, new ExtensionProvider());
		}
	}

	internal sealed class StoreController : IStoreController
	{
		private readonly IStoreListener listener;
		internal readonly ProductCollection collection = new ProductCollection();

		internal StoreController(IStoreListener listener)
		{
			this.listener = listener;
		}

		public ProductCollection products
		{
			get { return collection; }
		}

		// Unpaid unless a test has set the store to approve.
		public void InitiatePurchase(Product product)
		{
			if (product == null)
				return;
			if (StandIn.Store.approve)
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			else
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}
	}

	// The stand-in's platform has no store extensions (the Purchaser asks for Apple's on Apple only).
	internal sealed class ExtensionProvider : IExtensionProvider
	{
		public T GetExtension<T>() where T : IStoreExtension
		{
			return default(T);
		}
	}
}

namespace StandIn
{
	/// <summary>For tests only: whether the billing stand-in approves purchases (default: unpaid).</summary>
	public static class Store
	{
		internal static bool approve;

		/// <summary>Purchases go to ProcessPurchase until Reset.</summary>
		public static void ApprovePurchases()
		{
			approve = true;
		}

		/// <summary>Back to unpaid.</summary>
		public static void Reset()
		{
			approve = false;
		}
	}
}
