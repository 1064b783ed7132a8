/*
 * Runs in-app purchases for cash shop items through Unity IAP and reports each outcome through one
 * callback. InitializePurchasing waits for the local database, registers every product_label row
 * of CashShop_InAppProducts as a consumable, and Unity then calls OnInitialized to fill the static
 * controller and extension provider. Purchase stores the item and callback, sets the busy flag and
 * asks the store to buy the item's SKU. The result comes back through ProcessPurchase or
 * OnPurchaseFailed, or at once from BuyProductID when the store or product is unavailable. On
 * success, the purchase token and order id are read from the receipt and passed to the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Purchasing;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using SimpleJSON;

public class Purchaser : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// The token and order id are set only on success. BuyProductID failures pass empty strings,
	/// and OnPurchaseFailed passes a null token.
	/// </summary>
	public delegate void OnEndPurchase(MarketTypes arg_Type, Result arg_Result, CashShopItem arg_Item, string arg_Token, string arg_OrderId);
	
	/// <summary>
	/// Purchase sets this flag and each reported outcome clears it, so any Purchase call made while
	/// one is pending returns without doing anything.
	/// </summary>
	bool m_Busy = false;
	
	CashShopItem m_CurrentItem;
	OnEndPurchase m_OnEndDelegate;
	
	/// <summary>
	/// These are static, so the store connection outlives this component and every Purchaser shares
	/// it. Start skips initialization once the controller is set.
	/// </summary>
	private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
	public enum Result { SUCCESS, INVALID_PRODUCT, NOT_INITIALIZED, PURCHASE_FAILED, USER_CANCELED }
	
	MarketTypes m_Type;
	
	void Start()
	{
        if (m_StoreController == null)
        {
            StartCoroutine(InitializePurchasing());
        }
		
		m_Type = MarketTypes.GOOGLE;
	}
	
	public IEnumerator InitializePurchasing()
    {
        if (!IsInitialized())
        {
			// Product ids come from the local database, so initialization waits one frame at a
			// time until the database has loaded.
			while(!LocalDBManager.m_LoadCompleted)
				yield return null;
			
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			
			var qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_InAppProducts", string.Format(""), false, "*");

			while (qr.Step())
			{
                builder.AddProduct(qr.GetString("product_label"), ProductType.Consumable);
			}
			qr.Release();
			// The call is asynchronous. Unity answers through OnInitialized or OnInitializeFailed,
			// and IsInitialized stays false until then.
			UnityPurchasing.Initialize(this, builder);
        }
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            UnityEngine.Purchasing.Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				
				m_Busy = false;
				
				// Failures on this path call back synchronously, inside the caller's own Purchase
				// call.
				m_OnEndDelegate(m_Type, Result.INVALID_PRODUCT, m_CurrentItem, string.Empty, string.Empty);
            }
			
			
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
			
			m_Busy = false;
			
			m_OnEndDelegate(m_Type, Result.NOT_INITIALIZED, m_CurrentItem, string.Empty, string.Empty);
			
        }
    }
	
	public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring purchases is only attempted on Apple platforms. Other platforms only log a
        // message.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
		Debug.Log(string.Format("ProcessPurchase {0}", args));
		
        if (args.purchasedProduct != null)
        {
			
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			
			string token = GetPurchaseToken(args.purchasedProduct.receipt);
			string orderId = GetOrderId(args.purchasedProduct.receipt);
			
			// ProcessPurchase can run when Purchase was never called and no delegate is set. In
			// that case nothing is reported and m_Busy is left unchanged.
			if (m_OnEndDelegate != null)
			{
				m_Busy = false;
				m_OnEndDelegate(m_Type, Result.SUCCESS, m_CurrentItem, token, orderId);
			}
        }

        // Complete tells Unity IAP the transaction is finished, even when no callback handled it.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {
		m_Busy = false;
		
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		
		if (failureReason == PurchaseFailureReason.UserCancelled)
		{
			m_OnEndDelegate(m_Type, Result.USER_CANCELED, m_CurrentItem, null, string.Empty);
		}
		else
		{
			m_OnEndDelegate(m_Type, Result.PURCHASE_FAILED, m_CurrentItem, null, string.Empty);
		}
    }
	
	public void Purchase(CashShopItem arg_Item, OnEndPurchase arg_Del)
	{
		Debug.Log("&& 2222222222222");
		GameObject rootCollider = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider");
		if (rootCollider.activeSelf == false)
			rootCollider.SetActive(true);
		// The busy check comes after the collider is switched on, so a rejected call still turns
		// the collider on and gives no callback.
		if (m_Busy)
			return;
		
		m_Busy = true;
		
		m_OnEndDelegate = arg_Del;
		m_CurrentItem = arg_Item;
		
		// m_Sku must match a product_label loaded at initialization. Otherwise BuyProductID
		// reports INVALID_PRODUCT.
		BuyProductID(arg_Item.m_Sku);
	}
	
	public string GetPurchaseToken(string arg_Receipt)
	{
		string purchaseToken = null;

		JSONNode receipt = null;
		JSONNode Payload = null;
		JSONNode json = null;

		receipt = SimpleJSON.JSON.Parse(arg_Receipt);
		// The receipt nests JSON inside strings. The outer object's Payload field is a JSON
		// string, its json field is another JSON string, and that innermost object holds
		// purchaseToken, so each level is parsed separately.
		Payload = SimpleJSON.JSON.Parse(receipt["Payload"].Value);
		json = SimpleJSON.JSON.Parse(Payload["json"].Value);
		purchaseToken = json["purchaseToken"].Value;
		
		// Only whether a token was found is logged, not the token itself.
		Debug.Log("purchaseToken received : [" + !string.IsNullOrEmpty(purchaseToken) + "]");

		return purchaseToken;
	}
	
	string GetOrderId(string arg_Receipt)
	{
		string orderId = null;

		JSONNode receipt = null;
		JSONNode Payload = null;
		JSONNode json = null;

		receipt = SimpleJSON.JSON.Parse(arg_Receipt);
		Payload = SimpleJSON.JSON.Parse(receipt["Payload"].Value);
		json = SimpleJSON.JSON.Parse(Payload["json"].Value);
		// This uses the same three-level parse as GetPurchaseToken and reads orderId from the
		// innermost object.
		orderId = json["orderId"].Value;

		return orderId;
	}


}
