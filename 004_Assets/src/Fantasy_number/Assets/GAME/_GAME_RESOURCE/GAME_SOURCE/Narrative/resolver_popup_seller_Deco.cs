/*
 * Deco version of the sell popup. It fills the title, name, maximum count, icon and unit price
 * from text, database and inventory lookups keyed by the popup's UID. Sell sends a
 * DecoSellFromInventoryRequest for the count chosen on the slider. An OK response updates the
 * serial, currency and inventory, calls the stored callback and destroys the popup.
 */
using UnityEngine;

public class resolver_popup_seller_Deco : resolver_popup_Seller
{
	
	public resolver_popup_seller_Deco()
		   :base()
	{
		
	}
	
	public override void Initialize( Category arg_CAT, GameObject arg_go_Seller )
	{
		base.Initialize( arg_CAT, arg_go_Seller );
	}

	protected override void SetTitle()
	{
        // The title text is loaded before base.SetTitle writes m_Title to the label.
        m_Title = TextConvertor.Load(1019);
        
        base.SetTitle();
	}
	
	protected override void SetItemName()
	{
		m_ItemName = DBWrapper.GetAName( Category.DECO, m_script_Seller.prop_UID );
		

		base.SetItemName();
	}
	
	protected override void SetItemCount()
	{
		// The inventory count for this deco caps the slider, so it is read before
		// base.SetItemCount.
		m_MaxCount = InventoryManager.GetMaxCount( ItemCategory.DECO, m_script_Seller.prop_UID );
	
		base.SetItemCount();
	}
	
	protected override void SetItemImage()
	{
		int UID = this.m_script_Seller.prop_UID;
		
		// The icon goes into the img_Grass sprite under the view chosen by m_CAT.
		UISprite img_DecoIcon = ObjectFinder.Seek ( m_dic_CustomizedView[ m_CAT ], new string [] {"img_Grass" } ).GetComponent <UISprite> ();
		this.m_ResourcePool.SetSprite ( img_DecoIcon, AssetResourcePool.AtlasType.DECO, UID, true );
		
	}
	
	protected override void SetSingleItemPrice()
	{
	 	// Runs after the slider is set up, so later slider changes use this unit price.
	 	m_SinglePrice = DBWrapper.GetAPrice ( Category.DECO, this.m_script_Seller.prop_UID );	
	}
	
	protected override void ActivateRelatedCusomizedView()
	{
		base.ActivateRelatedCusomizedView ();
	}
	
	public override void Sell( PopupManager.delegate_popup_Seller arg_Delegate )
	{
		// The callback is kept so the response handler can report the result.
		this.m_delegate_oncomplete_Sell = arg_Delegate;
		base.Sell( arg_Delegate );
	
		// Decoration Sell !!!
		VELROVIK.ClientServerPacket.ToServer.DecoSellFromInventoryRequest Request =
		new VELROVIK.ClientServerPacket.ToServer.DecoSellFromInventoryRequest();
	
		Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Request.CurrentCash = UserInfoManager.prop_Cash;
		Request.CurrentCoin = UserInfoManager.prop_Coin;
	
		// Count is whatever the slider last set; the slot key comes from the first deco inventory
		// entry whose m_UID equals the popup's UID.
		Request.SellDecoItem = new VELROVIK.ShareDataFormat.UserItem(){ Id = this.m_script_Seller.prop_UID,
		                                                           Count = this.m_ItemCounter,
		                                                           StorageSlotKey = InventoryManager.m_list_DecoInfo.Find( x => x.m_UID == this.m_script_Seller.prop_UID ).m_StorageSlotKey};
	
		Undisposables.m_NetworkManager.Send <VELROVIK.ClientServerPacket.ToServer.DecoSellFromInventoryRequest,
		VELROVIK.ClientServerPacket.ToClient.DecoSellFromInventoryResponse>
		(Request,
		new SyleRen.Network.PacketParserObjectEx <SyleRen.Network.Packet.BinaryPacket< VELROVIK.ClientServerPacket.ToClient.DecoSellFromInventoryResponse > , SyleRen.Network.Packet.Headers.PacketBinaryHeader, VELROVIK.ClientServerPacket.ToClient.DecoSellFromInventoryResponse>.PacketHandler(response_DecoSellFromInventoryRequest));
	
	
	}

	public void response_DecoSellFromInventoryRequest(SyleRen.Network.Packet.BinaryPacket <VELROVIK.ClientServerPacket.ToClient.DecoSellFromInventoryResponse> packet)
	{
		DebugHelper.Log("[ResponseResult] : {0} / {1}", "DecoSellFromInventoryResponse", packet.Data.ResultNumber );
	
		// ResultCode is OK ?
		if (VELROVIK.ClientServerPacket.NetResult.OK == packet.Data.ResultNumber)
		{
		
			GameObject.Find("AudioManager").GetComponent<AudioManager>().
			PlayFX("9_FXS_ui_coin");
		
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		
			// Only COIN or CASH balances are overwritten with the returned total; other cost types
			// change nothing.
			switch ( packet.Data.ChangedCurrency.CostType ) 
			{
		
			case VELROVIK.CostTypes.COIN:
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
				break;
		
			case VELROVIK.CostTypes.CASH:
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
				break;
		
			}
		
			ObjectFinder.Seek ( GameObject.Find("UI"), new string [] { "rootview_UserInfo" }).GetComponent <rootview_UserInfo>().Refresh ();
		
			// The server's id and count decide what leaves the inventory, not the local slider
			// value.
			InventoryManager.RemoveItem( ItemCategory.DECO, packet.Data.SellDecoItem.Id, packet.Data.SellDecoItem.Count);

	
			// Success is reported as true with three zero values before the popup is destroyed.
			this.m_delegate_oncomplete_Sell ( true, 0 ,0 ,0);
			
			GameObject.DestroyImmediate ( m_go_Seller );

			UserInfoManager.Refresh();
	
		}
		else
		{
			// On failure only the result is logged; the popup stays open and the callback is not
			// called.
			Debug.Log("DecoSellFromInventoryResponse " + packet.Data.ResultNumber );
		}
	}
}
