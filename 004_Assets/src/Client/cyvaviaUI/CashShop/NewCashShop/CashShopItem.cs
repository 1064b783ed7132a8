/*
 * Holds one cash shop product: table type, reward slots, id, store SKU, name, reward and currency
 * cost types, and reward amount. Purchaser buys the item through m_Sku.
 */
using UnityEngine;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

public class CashShopItem
{
	public CashShopProductTableTypes m_TableType;
	public List<UserStorageSlot> m_RewardList;
	public int m_Uid;
	public string m_Sku;
	public string m_Name;
	public CostTypes m_RewardType;
	public CostTypes m_CurrencyType;
	public int m_RewardAmount;
}
