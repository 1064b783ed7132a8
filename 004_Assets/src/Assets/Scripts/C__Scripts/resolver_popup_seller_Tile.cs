/*
 * Fills the seller popup for tile items and runs a tile sale through the server. The overrides
 * supply the title text, item name, maximum count, sprite and unit price for the tile whose UID
 * the seller script holds. Sell stores the completion delegate and sends a sale request carrying
 * the current cash, coin, count and storage slot key. The response handler applies a successful
 * result to the currency, inventory and user info, calls the delegate, and destroys the popup
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class resolver_popup_seller_Tile : resolver_popup_Seller
{
    /// <summary>
    /// Tile은 하위 개체가 없으므로 별도의 처리가 필요없습니다.
    /// </summary>
    public resolver_popup_seller_Tile()
    {
    }

	public override void Initialize( Category arg_CAT, GameObject arg_go_Seller )
	{
        base.Initialize( arg_CAT, arg_go_Seller );
	}

    protected override void SetTitle()
	{
        m_Title = TextConvertor.Load(1020);
        base.SetTitle();
	}
 
    protected override void SetItemName()
	{
        m_ItemName = DBWrapper.GetAName( Category.TILE, m_script_Seller.prop_UID);
        base.SetItemName();
	}

    protected override void SetItemCount()
	{
        // The maximum sellable count comes from the inventory's count for this tile UID.
        m_MaxCount = InventoryManager.GetMaxCount( ItemCategory.TILE, m_script_Seller.prop_UID );
        base.SetItemCount();
	}

    protected override void SetItemImage()
	{
        int uid = m_script_Seller.prop_UID;
        // The sprite is the child named img_Grass under the customized view of the current
        // category, filled from the TILE atlas using the UID.
        GameObject img_Sprite = ObjectFinder.Seek(m_dic_CustomizedView[m_CAT], "img_Grass");
        UISprite item = img_Sprite.GetComponent<UISprite>();
        m_ResourcePool.SetSprite(item, AssetResourcePool.AtlasType.TILE, uid, true);
    }

    protected override void SetSingleItemPrice()
	{
        // Unlike the other overrides, this one makes no base call; it only sets the single-item
        // price read from the database.
        m_SinglePrice = DBWrapper.GetAPrice(Category.TILE, m_script_Seller.prop_UID);
	}

    protected override void ActivateRelatedCusomizedView()
	{
        base.ActivateRelatedCusomizedView();
	}

    public override void Sell(PopupManager.delegate_popup_Seller arg_Delegate)
    {
        // Kept in a field so the response handler, which runs later, can report completion.
        m_delegate_oncomplete_Sell = arg_Delegate;

        base.Sell(arg_Delegate);

        VELROVIK.ClientServerPacket.ToServer.TileSellFromInventoryRequest packet = new VELROVIK.ClientServerPacket.ToServer.TileSellFromInventoryRequest();
        packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        packet.CurrentCash = UserInfoManager.prop_Cash;
        packet.CurrentCoin = UserInfoManager.prop_Coin;
        // Requires an entry with this UID in the tile info list, since its storage slot key is
        // read straight from the Find result.
        packet.SellTileItem = new VELROVIK.ShareDataFormat.UserItem()
        {
            Id = (int)m_script_Seller.prop_UID,
            Count = m_ItemCounter,
            StorageSlotKey = InventoryManager.m_list_TileInfo.Find(x=> x.m_UID == m_script_Seller.prop_UID).m_StorageSlotKey
        };

        Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.TileSellFromInventoryRequest, VELROVIK.ClientServerPacket.ToClient.TileSellFromInventoryResponse>(packet,
            (SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TileSellFromInventoryResponse> _packet) => { this.response_TileSellFromInventoryRequest(_packet); });
    }

    public void response_TileSellFromInventoryRequest(
        SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TileSellFromInventoryResponse> _packet)
    {
        DebugHelper.Log("[ResponseResult] : {0} / {1}", "TileSellFromInventoryResponse", _packet.Data.ResultNumber);

        // A result number of zero means success; any other value only logs the result name,
        // leaving currency, inventory and the popup unchanged.
        if (_packet.Data.ResultNumber == 0)
        {
            // Stores the serial returned by the server for the next request.
            Undisposables.m_NetworkManager.prop_TransactionSerial = _packet.Data.TransactionSerial;

            var data = _packet.Data;
            // Only the currency named by CostType is overwritten with the server's Cost; any other
            // type changes nothing.
            switch(data.ChangedCurrency.CostType)
            {
                case VELROVIK.CostTypes.COIN:
                    {
                        var data2 = _packet.Data;
                        UserInfoManager.prop_Coin = data2.ChangedCurrency.Cost;
                    }
                    break;
                case VELROVIK.CostTypes.CASH:
                    {
                        var data2 = _packet.Data;
                        UserInfoManager.prop_Cash = data2.ChangedCurrency.Cost;
                    }
                    break;
            }

            ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo>().Refresh();

            // Removes the Id and Count echoed back by the server, not the local counter.
            InventoryManager.RemoveItem(ItemCategory.TILE, _packet.Data.SellTileItem.Id, _packet.Data.SellTileItem.Count);

            m_delegate_oncomplete_Sell(true, 0, 0, 0);

            Object.DestroyImmediate(m_go_Seller);
            UserInfoManager.Refresh();

            return;
        }

        Debug.Log("TileSellFromInventoryResponse " + (VELROVIK.ClientServerPacket.ToClient.TileSellFromInventoryResponse.Result)_packet.Data.ResultNumber);
        return;
    }
}
