/*
 * Sell popup for one resource in the bag. Open reads the unit price, unit sell time and name from
 * the Resources table and starts with the whole stack selected. The add and subtract buttons keep
 * the amount between 1 and the stack count and redisplay the total price and time. OnClick_Sell
 * registers the sale, and a successful response updates the stored sale, the resource count and
 * the bag view.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using SyleRen.Network.Packet;
using UnityEngine;

// 자원 가방의 판매 창: 팔 개수를 고르고 판매를 등록한다
public class view_PopUpSell : MonoBehaviour
{
	private ResourceInfo m_Resource;

	private int m_Amount;

	private int m_UnitPrice;

	private int m_UnitTime;

	public void Open(ResourceInfo arg_Resource)
	{
		// Escape closes the popup; Close_PopupSell removes the registration again.
		ESCWindowCloser.Register(base.gameObject, Close_PopupSell, false);
		m_Resource = arg_Resource;
		// Starts with the whole stack selected.
		m_Amount = arg_Resource.m_Count;
		SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", $"uid='{m_Resource.m_UID}'", false, "name", "sellprice", "selltime");
		queryResult.Step();
		m_UnitPrice = queryResult.GetInteger("sellprice");
		m_UnitTime = TimeToString.StringToSec(queryResult.GetString("selltime"));
		ObjectFinder.Seek(base.gameObject, "lbl_Title").GetComponent<UILabel>().text = queryResult.GetString("name");
		queryResult.Release();
		Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(base.gameObject, "spr_Resource").GetComponent<UISprite>(), AssetResourcePool.AtlasType.RESOURCE, m_Resource.m_UID, false);
		base.gameObject.SetActive(value: true);
		DisplayInfo();
	}

	public void Close_PopupSell()
	{
		ESCWindowCloser.Remove(Close_PopupSell);
		base.gameObject.SetActive(value: false);
	}

	private void DisplayInfo()
	{
		ObjectFinder.Seek(base.gameObject, "lbl_Count").GetComponent<UILabel>().text = $"{m_Amount}/{m_Resource.m_Count}";
		// Total price, e.g. unit price 120 times 15 gives "1,800".
		ObjectFinder.Seek(base.gameObject, "lbl_Price").GetComponent<UILabel>().text = (m_UnitPrice * m_Amount).ToString("#,##0");
		// Time scales linearly, e.g. 30 seconds per unit times 4 gives 120 seconds.
		ObjectFinder.Seek(base.gameObject, "lbl_Time").GetComponent<UILabel>().text = TimeToString.SecToString(m_UnitTime * m_Amount);
	}

	public void OnClick_Add()
	{
		// Stops at the stack size: with 5 owned and 5 chosen, adding leaves 5.
		m_Amount = Mathf.Clamp(m_Amount + 1, 1, m_Resource.m_Count);
		DisplayInfo();
	}

	public void OnClick_Sub()
	{
		// Never drops below 1: subtracting at 1 leaves 1.
		m_Amount = Mathf.Clamp(m_Amount - 1, 1, m_Resource.m_Count);
		DisplayInfo();
	}

	public void OnClick_Sell()
	{
		ResourceItemSellRegistRequest request = new ResourceItemSellRegistRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.ResourceItem = new UserItem(m_Resource.m_StorageSlotKey, m_Resource.m_UID, m_Amount);
		// The reward is computed here from the unit price and amount and sent with the request.
		request.CalculateRewardCoin = m_UnitPrice * m_Amount;
		Undisposables.m_NetworkManager.Send<ResourceItemSellRegistRequest, ResourceItemSellRegistResponse>(request, response_SellRegistResponse);
	}

	private void response_SellRegistResponse(BinaryPacket<ResourceItemSellRegistResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			InventoryManager.m_SellResource = packet.Data.SellResourceItem;
			UserItem changed = packet.Data.ChangedResourceItem;
			// A null changed item means the stack is gone, so the count is set to 0.
			InventoryManager.SetResource(m_Resource.m_UID, changed == null ? 0 : changed.Count, m_Resource.m_StorageSlotKey);
			// Needs a rootview_Bag among the parents to redraw the bag.
			rootview_Bag bag = GetComponentInParent<rootview_Bag>();
			bag.ReSet();
			bag.ShowSaleState();
			UserInfoManager.Refresh();
		}
		else
		{
			Debug.Log("ResourceItemSellRegistResponse : " + packet.Data.ResultNumber);
		}
	}
}
