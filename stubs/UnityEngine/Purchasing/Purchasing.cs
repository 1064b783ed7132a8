// Stand-in for Unity IAP (UnityEngine.Purchasing): the store knows the products the game adds and answers every purchase unpaid
// (PaymentDeclined). Only a test's own call to PurchasingStandIn.PayNextPurchase makes the next purchase succeed with a Google Play receipt.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string arg_Id, ProductType arg_Type)
		{
			id = arg_Id;
			storeSpecificId = arg_Id;
			type = arg_Type;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		/// <summary>
		/// Always true in this stub; in Unity IAP this value comes from what the store reported for
		/// the product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string receipt { get; internal set; }

		internal Product(ProductDefinition arg_Definition)
		{
			definition = arg_Definition;
		}
	}

	public class ProductCollection
	{
		readonly Dictionary<string, Product> m_Products = new Dictionary<string, Product>();

		internal void Add(Product arg_Product) { m_Products[arg_Product.definition.id] = arg_Product; }

		public Product WithID(string arg_Id)
		{
			Product product;
			return arg_Id != null && m_Products.TryGetValue(arg_Id, out product) ? product : null;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product arg_Product) { purchasedProduct = arg_Product; }

		public override string ToString() { return "PurchaseEventArgs " + (purchasedProduct != null ? purchasedProduct.definition.id : "null"); }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			m_Products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StandInStore(listener);
			foreach (var definition in builder.m_Products)
				store.products.Add(new Product(definition));
			Debug.Log("[UnityIAP] initialized with " + builder.m_Products.Count + " products");
			// OnInitialized runs synchronously inside Initialize here, while Unity IAP reports
			// initialization later, once the store has answered.
			listener.OnInitialized(store, store);
		}
	}

	// The test's hand on the store: without a call here every purchase is declined.
	public static class PurchasingStandIn
	{
		internal static readonly Queue<string[]> m_Payments = new Queue<string[]>();

		public static void PayNextPurchase(string arg_PurchaseToken, string arg_OrderId)
		{
			m_Payments.Enqueue(new[] { arg_PurchaseToken, arg_OrderId });
		}

		// Google Play receipt as Unity IAP gives it: {"Store", "TransactionID", "Payload": "{\"json\": \"{...purchaseToken, orderId...}\", \"signature\"}"}
		internal static string MakeReceipt(Product arg_Product, string arg_Token, string arg_OrderId)
		{
			string json = JsonSerializer.Serialize(new Dictionary<string, string> { { "orderId", arg_OrderId }, { "productId", arg_Product.definition.storeSpecificId }, { "purchaseToken", arg_Token } });
			// The signature is always empty; Google Play receipts from Unity IAP carry the store's
			// signature in this place.
			string payload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", json }, { "signature", string.Empty } });
			return JsonSerializer.Serialize(new Dictionary<string, string> { { "Store", "GooglePlay" }, { "TransactionID", arg_Token }, { "Payload", payload } });
		}
	}

	class StandInStore : IStoreController, IExtensionProvider
	{
		readonly IStoreListener m_Listener;
		readonly ProductCollection m_Products = new ProductCollection();

		public StandInStore(IStoreListener arg_Listener) { m_Listener = arg_Listener; }

		public ProductCollection products { get { return m_Products; } }

		public void InitiatePurchase(Product product)
		{
			if (PurchasingStandIn.m_Payments.Count == 0)
			{
				Debug.Log("[UnityIAP] " + product.definition.id + " not paid");
				m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			string[] payment = PurchasingStandIn.m_Payments.Dequeue();
			product.receipt = PurchasingStandIn.MakeReceipt(product, payment[0], payment[1]);
			// The returned PurchaseProcessingResult is ignored, so Pending is not remembered;
			// Unity IAP keeps a pending purchase and delivers it again until it is confirmed.
			m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		/// <summary>
		/// Every extension is null here, so a call such as RestoreTransactions on the result
		/// throws; Unity IAP returns the store's implementation of the requested extension.
		/// </summary>
		public T GetExtension<T>() where T : IStoreExtension { return default(T); }
	}
}
