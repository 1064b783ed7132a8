/*
 * Keeps the player's owned buildings, decorations, tiles, resources, consumables, costumes and
 * shop unlocks in static lists, and keeps them in step with the server. LoadInventory starts a
 * chain of seven requests. Each response handler first passes CheckLoadResult, then stores its
 * data and sends the next request. The last handler calls the stored delegate with true, and any
 * failure calls it with false and ends the chain. After loading, the AddItem overloads route
 * rewards and experience into the lists, while RemoveItem, UseResource and SetResource take items
 * out or correct them. The queries count items, look up slot keys and check bag and consumable
 * capacity. Initialize must run before loading, because it creates the per-part costume lists that
 * the costume handler indexes directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SyleRen.Network.Packet;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;

// 플레이어가 가진 물건 (하우스, 공장, 데코, 타일, 자원, 소모품, 코스튬) 과 상점 해제 목록.
public static class InventoryManager
{
	// 인벤토리에 있는 건물 (맵 위의 것은 맵이 가진다)
	public static List<HouseInfo> m_list_HouseInfo = new List<HouseInfo>();
	public static List<FactoryInfo> m_list_FactoryInfo = new List<FactoryInfo>();
	public static List<DecoInfo> m_list_DecoInfo = new List<DecoInfo>();
	public static List<TileInfo> m_list_TileInfo = new List<TileInfo>();

	// 가방 (자원)
	public static List<ResourceInfo> m_list_ResourceInfo = new List<ResourceInfo>();
	/// <summary>
	/// Bag fields: the current count is the total number of resource units rather than the number
	/// of entries. AddResource, UseResource and SetResource adjust it, and the server total
	/// overwrites it during loading. CheckSpace compares it with the maximum.
	/// </summary>
	public static int m_bagExpansionCurrLevel;
	public static int m_Bag_CurrentItemCount;
	public static int m_Bag_MaxItemCount;
	public static UserSellResourceItem m_SellResource;

	// 소모품
	public static List<UserItem> m_list_Consumable = new List<UserItem>();
	/// <summary>
	/// CheckSpace compares the number of consumable entries (not units) against this limit.
	/// </summary>
	public static int m_MaxSlot_Consumable;

	// 부위별로 산 코스튬 (image 번호)
	public static Dictionary<SpineHelper.AvatarPart, List<int>> m_list_Costume = new Dictionary<SpineHelper.AvatarPart, List<int>>();

	// 상점에서 해제한 세트와 공장
	public static List<int> m_listUnlock_DecoSet = new List<int>();
	public static List<int> m_listUnlock_TileSet = new List<int>();
	public static List<int> m_listUnlock_Factories = new List<int>();

	/// <summary>
	/// Tile adds, removes and slot-key lookups go through this calculator, while the tile counts
	/// below read m_list_TileInfo.
	/// </summary>
	static ItemCalculator m_Calculator_Tile = new itemcalculator_Tile();
	/// <summary>
	/// Holds the LoadInventory callback until the chain ends with true or false; calling
	/// LoadInventory again replaces it.
	/// </summary>
	static Execution.Delegate m_dlg_Load;

	// 가방이 꽉 찼을 때의 안내
	const int TEXT_INVENTORY_FULL = 1090;

	/// <summary>
	/// Resets the owned data; bag level, bag maximum, consumable slot limit and sell-resource data
	/// keep their old values.
	/// </summary>
	public static void Initialize()
	{
		m_list_HouseInfo.Clear();
		m_list_FactoryInfo.Clear();
		m_list_DecoInfo.Clear();
		m_list_TileInfo.Clear();
		m_list_ResourceInfo.Clear();
		// A new list is assigned instead of calling Clear, so any reference still held to the old
		// consumable list keeps its old contents.
		m_list_Consumable = new List<UserItem>();
		m_listUnlock_DecoSet.Clear();
		m_listUnlock_TileSet.Clear();
		m_listUnlock_Factories.Clear();
		m_Bag_CurrentItemCount = 0;

		m_list_Costume.Clear();
		// Creates one empty list per avatar part, so response_CostumeItemList and AddCostume
		// always find a key.
		foreach (SpineHelper.AvatarPart part in Enum.GetValues(typeof(SpineHelper.AvatarPart)))
		{
			m_list_Costume[part] = new List<int>();
		}
	}

	#region Load
	// 서버에서 인벤토리를 차례로 받는다: 하우스, 공장, 데코, 타일, 자원, 상점 해제 목록, 코스튬.
	public static void LoadInventory(Execution.Delegate arg_Delegate)
	{
		m_dlg_Load = arg_Delegate;

		UserGameDataHouseOnInventoryRequest request = new UserGameDataHouseOnInventoryRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// First request of the load chain; each later request is sent from the previous response
		// handler.
		Undisposables.m_NetworkManager.Send<UserGameDataHouseOnInventoryRequest, UserGameDataHouseOnInventoryResponse>(request, response_HouseOnInventory);
	}

	/// <summary>
	/// A nonzero result logs, shows a load-failure message, reports false to the load callback and
	/// returns false so the caller stops the chain. On success it adopts the server's transaction
	/// serial.
	/// </summary>
	static bool CheckLoadResult(int arg_ResultNumber, long arg_TransactionSerial, string arg_Name)
	{
		if (arg_ResultNumber != 0)
		{
			DebugHelper.Log("* {0} : {1}", arg_Name, arg_ResultNumber);
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080));
			m_dlg_Load(false);
			return false;
		}

		// The next request copies this serial into its TransactionSerial, so it must be stored
		// before that request is built.
		Undisposables.m_NetworkManager.prop_TransactionSerial = arg_TransactionSerial;
		return true;
	}

	static void response_HouseOnInventory(BinaryPacket<UserGameDataHouseOnInventoryResponse> packet)
	{
		if (!CheckLoadResult(packet.Data.ResultNumber, packet.Data.TransactionSerial, "UserGameDataHouseOnInventoryResponse"))
			return;

		// A null list means nothing of that kind; the chain still continues to the next request.
		if (packet.Data.HousesOnInventory != null)
		{
			foreach (UserHouseOnInventory house in packet.Data.HousesOnInventory)
			{
				m_list_HouseInfo.Add(CreateHouseInfo(house));
			}
		}

		UserGameDataFactoryOnInventoryRequest request = new UserGameDataFactoryOnInventoryRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<UserGameDataFactoryOnInventoryRequest, UserGameDataFactoryOnInventoryResponse>(request, response_FactoryOnInventory);
	}

	static void response_FactoryOnInventory(BinaryPacket<UserGameDataFactoryOnInventoryResponse> packet)
	{
		if (!CheckLoadResult(packet.Data.ResultNumber, packet.Data.TransactionSerial, "UserGameDataFactoryOnInventoryResponse"))
			return;

		if (packet.Data.FactoriesOnInventory != null)
		{
			foreach (UserFactoryOnInventory factory in packet.Data.FactoriesOnInventory)
			{
				m_list_FactoryInfo.Add(CreateFactoryInfo(factory));
			}
		}

		UserGameDataDecoOnInventoryRequest request = new UserGameDataDecoOnInventoryRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<UserGameDataDecoOnInventoryRequest, UserGameDataDecoOnInventoryResponse>(request, response_DecoOnInventory);
	}

	static void response_DecoOnInventory(BinaryPacket<UserGameDataDecoOnInventoryResponse> packet)
	{
		if (!CheckLoadResult(packet.Data.ResultNumber, packet.Data.TransactionSerial, "UserGameDataDecoOnInventoryResponse"))
			return;

		if (packet.Data.DecosOnInventory != null)
		{
			foreach (UserItem item in packet.Data.DecosOnInventory)
			{
				// Going through the category AddItem merges entries with the same UID, so repeated
				// decorations add up their counts and keep the first slot key.
				AddItem(ItemCategory.DECO, item.Id, item.Count, item.StorageSlotKey);
			}
		}

		UserGameDataTileOnInventoryRequest request = new UserGameDataTileOnInventoryRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<UserGameDataTileOnInventoryRequest, UserGameDataTileOnInventoryResponse>(request, response_TileOnInventory);
	}

	static void response_TileOnInventory(BinaryPacket<UserGameDataTileOnInventoryResponse> packet)
	{
		if (!CheckLoadResult(packet.Data.ResultNumber, packet.Data.TransactionSerial, "UserGameDataTileOnInventoryResponse"))
			return;

		if (packet.Data.TilesOnInventory != null)
		{
			foreach (UserItem item in packet.Data.TilesOnInventory)
			{
				AddItem(ItemCategory.TILE, item.Id, item.Count, item.StorageSlotKey);
			}
		}

		UserGameDataResourceInventoryRequest request = new UserGameDataResourceInventoryRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<UserGameDataResourceInventoryRequest, UserGameDataResourceInventoryResponse>(request, response_ResourceInventory);
	}

	static void response_ResourceInventory(BinaryPacket<UserGameDataResourceInventoryResponse> packet)
	{
		if (!CheckLoadResult(packet.Data.ResultNumber, packet.Data.TransactionSerial, "UserGameDataResourceInventoryResponse"))
			return;

		// The bag level and the bag maximum come only from this response.
		m_bagExpansionCurrLevel = packet.Data.InvenoryLevel;
		m_Bag_MaxItemCount = (int)packet.Data.MaxItemTotalCount;
		m_SellResource = packet.Data.SellResourceItem;

		if (packet.Data.ResourceItems != null)
		{
			foreach (UserItem item in packet.Data.ResourceItems)
			{
				// AddResource also raises m_Bag_CurrentItemCount, but the assignment after the
				// loop replaces that sum with the server total, so the assignment must stay after
				// the loop.
				AddResource(item.Id, item.Count, item.StorageSlotKey);
			}
		}
		m_Bag_CurrentItemCount = (int)packet.Data.CurrentItemTotalCount;

		UserGameDataShopUnlockBookRequest request = new UserGameDataShopUnlockBookRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<UserGameDataShopUnlockBookRequest, UserGameDataShopUnlockBookResponse>(request, response_ShopUnlockBook);
	}

	static void response_ShopUnlockBook(BinaryPacket<UserGameDataShopUnlockBookResponse> packet)
	{
		if (!CheckLoadResult(packet.Data.ResultNumber, packet.Data.TransactionSerial, "UserGameDataShopUnlockBookResponse"))
			return;

		// Unlock lists skip duplicates, and a null list from the server leaves a list unchanged.
		AddUids(m_listUnlock_Factories, packet.Data.FactoryUnlockBook);
		AddUids(m_listUnlock_DecoSet, packet.Data.DecoSetUnlockBook);
		AddUids(m_listUnlock_TileSet, packet.Data.TileSetUnlockBook);

		CostumeItemListRequest request = new CostumeItemListRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<CostumeItemListRequest, CostumeItemListResponse>(request, response_CostumeItemList);
	}

	static void response_CostumeItemList(BinaryPacket<CostumeItemListResponse> packet)
	{
		if (!CheckLoadResult(packet.Data.ResultNumber, packet.Data.TransactionSerial, "CostumeItemListResponse"))
			return;

		// The indexer throws if Initialize has not created the part's list first.
		AddUids(m_list_Costume[SpineHelper.AvatarPart.DRESS], packet.Data.DressBuyList);
		AddUids(m_list_Costume[SpineHelper.AvatarPart.HAIR], packet.Data.HairBuyList);
		AddUids(m_list_Costume[SpineHelper.AvatarPart.FACE], packet.Data.FaceBuyList);
		AddUids(m_list_Costume[SpineHelper.AvatarPart.GLASSES], packet.Data.GlassesBuyList);
		AddUids(m_list_Costume[SpineHelper.AvatarPart.WEAPON], packet.Data.WeaponBuyList);
		AddUids(m_list_Costume[SpineHelper.AvatarPart.HAT], packet.Data.HatBuyList);

		DebugHelper.Log("[InventoryManager] houses {0}, factories {1}, decos {2}, tiles {3}, resources {4}",
			m_list_HouseInfo.Count, m_list_FactoryInfo.Count, m_list_DecoInfo.Count, m_list_TileInfo.Count, m_list_ResourceInfo.Count);
		// Only reached once all seven responses have succeeded.
		m_dlg_Load(true);
	}

	/// <summary>
	/// Narrows each long to int and skips values already present. For example, [5, 5, 7] added to
	/// [7] leaves [7, 5].
	/// </summary>
	static void AddUids(List<int> arg_List, List<long> arg_Uids)
	{
		if (arg_Uids == null)
			return;

		foreach (long uid in arg_Uids)
		{
			if (!arg_List.Contains((int)uid))
				arg_List.Add((int)uid);
		}
	}

	/// <summary>
	/// The server's Exp value becomes the house's desirability.
	/// </summary>
	static HouseInfo CreateHouseInfo(UserHouseOnInventory arg_House)
	{
		HouseInfo info = new HouseInfo();
		info.HouseId = arg_House.HouseId;
		info.Level = arg_House.Level;
		info.m_Desirability = arg_House.Exp;
		info.StorageSlotKey = arg_House.StorageSlotKey;
		info.IsBuilded = arg_House.IsBuilded;
		return info;
	}

	/// <summary>
	/// The factory's queue size is the server's unlocked wait-queue count.
	/// </summary>
	static FactoryInfo CreateFactoryInfo(UserFactoryOnInventory arg_Factory)
	{
		FactoryInfo info = new FactoryInfo();
		info.m_UID = arg_Factory.FactoryId;
		info.m_StorageSlotKey = arg_Factory.StorageSlotKey;
		info.m_QueueSize = arg_Factory.UnlockWaitQueueCount;
		return info;
	}
	#endregion

	#region Add / Remove
	// 보상 한 칸을 해당 인벤토리에 넣는다.
	public static void AddItem(UserRewardSlot arg_Slot)
	{
		// A null or empty slot is ignored.
		if (arg_Slot == null || arg_Slot.IsEmpty())
			return;

		switch (arg_Slot.RewardType)
		{
		case RewardTypes.CURRENCY:
			// Currency ItemId 1 adds coins and ItemId 2 adds cash; any other currency id changes
			// nothing.
			if (arg_Slot.ItemId == 1)
				UserInfoManager.prop_Coin += arg_Slot.ItemCount;
			else if (arg_Slot.ItemId == 2)
				UserInfoManager.prop_Cash += arg_Slot.ItemCount;
			break;
		case RewardTypes.RESOURCE_INVENTORY:
			AddResource(arg_Slot.ItemId, arg_Slot.ItemCount, arg_Slot.StorageSlotKey);
			break;
		case RewardTypes.HOUSE_INVENTORY:
			m_list_HouseInfo.Add(CreateHouseInfo(arg_Slot));
			break;
		case RewardTypes.FACTORY_INVENTORY:
			m_list_FactoryInfo.Add(CreateFactoryInfo(arg_Slot));
			break;
		case RewardTypes.DECO_INVENTORY:
			AddItem(ItemCategory.DECO, arg_Slot.ItemId, arg_Slot.ItemCount, arg_Slot.StorageSlotKey);
			break;
		case RewardTypes.TILE_INVENTORY:
			AddItem(ItemCategory.TILE, arg_Slot.ItemId, arg_Slot.ItemCount, arg_Slot.StorageSlotKey);
			break;
		case RewardTypes.CHARACTOR_EXP:
			// Adds experience directly without recalculating the level here.
			UserInfoManager.prop_Exp += arg_Slot.ItemCount;
			break;
		case RewardTypes.CONSUMABLE_ITEM_INVENTORY:
		// Gacha tickets are stored as consumables.
		case RewardTypes.HOUSE_GACHA_TICKET:
			AddItem(ItemCategory.CONSUMABLE, arg_Slot.ItemId, arg_Slot.ItemCount, arg_Slot.StorageSlotKey);
			break;
		case RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY:
			AddCostume(SpineHelper.AvatarPart.WEAPON, arg_Slot.ItemId);
			break;
		case RewardTypes.COSTUME_ITEM_HAT_INVENTORY:
			AddCostume(SpineHelper.AvatarPart.HAT, arg_Slot.ItemId);
			break;
		case RewardTypes.COSTUME_ITEM_HAIR_INVENTORY:
			AddCostume(SpineHelper.AvatarPart.HAIR, arg_Slot.ItemId);
			break;
		case RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY:
			AddCostume(SpineHelper.AvatarPart.GLASSES, arg_Slot.ItemId);
			break;
		case RewardTypes.COSTUME_ITEM_FACE_INVENTORY:
			AddCostume(SpineHelper.AvatarPart.FACE, arg_Slot.ItemId);
			break;
		case RewardTypes.COSTUME_ITEM_DRESS_INVENTORY:
			AddCostume(SpineHelper.AvatarPart.DRESS, arg_Slot.ItemId);
			break;
		// Reward types not handled above are only logged.
		default:
			DebugHelper.Log("[InventoryManager] reward {0} {1} x{2} is not kept in the inventory", arg_Slot.RewardType, arg_Slot.ItemId, arg_Slot.ItemCount);
			break;
		}
	}

	public static void AddItem(RewardNormalTypeResultUnit arg_Unit)
	{
		if (arg_Unit == null)
			return;

		// Unwraps the acquired slot and delegates to the slot overload.
		AddItem(arg_Unit.AcquireRewardSlot);
	}

	// 캐릭터 경험치 (레벨업 연출은 호출한 쪽이 한다)
	public static void AddItem(UserCharacterIncreaseExp arg_Exp)
	{
		if (arg_Exp == null || arg_Exp.IsEmpty())
			return;

		// The level changes only when the server reports a level change. Experience is set to the
		// server's absolute value, while coins and cash are added.
		if (arg_Exp.IsChangedLevel)
			UserInfoManager.prop_Level = arg_Exp.CharacterLevel;
		UserInfoManager.prop_Exp = arg_Exp.CharacterExp;
		UserInfoManager.prop_Coin += arg_Exp.AcquireCoin;
		UserInfoManager.prop_Cash += arg_Exp.AcquireCash;
	}

	// 하우스 경험치 (맨드레이크 호감도); 레벨업 보상은 인벤토리에 넣는다.
	public static void AddItem(UserHouseIncreaseExp arg_Exp, House arg_House)
	{
		if (arg_Exp == null || arg_Exp.IsEmpty() || arg_House == null)
			return;

		// Writes the new level and desirability into the house's info in place.
		arg_House.m_Info.Level = arg_Exp.HouseOnMap.Level;
		arg_House.m_Info.m_Desirability = arg_Exp.HouseOnMap.Exp;
		UserInfoManager.prop_Coin += arg_Exp.AcquireCoin;
		UserInfoManager.prop_Cash += arg_Exp.AcquireCash;

		// The level-up reward goes through the slot overload, so it lands in whichever list its
		// reward type selects.
		if (arg_Exp.IsChangedLevel)
			AddItem(arg_Exp.HouseLevelupReward);
	}

	// arg_Params[0]: 슬롯 키
	public static void AddItem(ItemCategory arg_Category, int arg_UID, int arg_Count, params object[] arg_Params)
	{
		// The optional slot key must be a boxed int, because unboxing any other type to int
		// throws. Without the key, the entry gets INVENTORY_SLOT_KEY_NONE.
		int slotKey = (arg_Params != null && arg_Params.Length > 0) ? (int)arg_Params[0] : UserItem.INVENTORY_SLOT_KEY_NONE;

		switch (arg_Category)
		{
		case ItemCategory.TILE:
			m_Calculator_Tile.AddItem(arg_UID, arg_Count, slotKey);
			break;
		case ItemCategory.DECO:
			{
				// Decorations merge by UID; an existing entry keeps its original slot key.
				DecoInfo deco = m_list_DecoInfo.Find(x => x.m_UID == arg_UID);
				if (deco != null)
				{
					deco.m_Count += arg_Count;
				}
				else
				{
					deco = new DecoInfo();
					deco.m_UID = arg_UID;
					deco.m_Count = arg_Count;
					deco.m_StorageSlotKey = slotKey;
					m_list_DecoInfo.Add(deco);
				}
			}
			break;
		case ItemCategory.CONSUMABLE:
			{
				// Consumables merge by Id; a new entry is created with the given slot key.
				UserItem item = m_list_Consumable.Find(x => x.Id == arg_UID);
				if (item != null)
					item.Count += arg_Count;
				else
					m_list_Consumable.Add(new UserItem(slotKey, arg_UID, arg_Count));
			}
			break;
		case ItemCategory.HOUSE:
			// Houses and factories get one entry per unit, and houses start at level 1. A count of
			// zero or less adds nothing.
			for (int i = 0; i < arg_Count; i++)
			{
				HouseInfo info = new HouseInfo();
				info.HouseId = arg_UID;
				info.Level = 1;
				info.StorageSlotKey = slotKey;
				m_list_HouseInfo.Add(info);
			}
			break;
		case ItemCategory.FACTORY:
			for (int i = 0; i < arg_Count; i++)
			{
				FactoryInfo info = new FactoryInfo();
				info.m_UID = arg_UID;
				info.m_StorageSlotKey = slotKey;
				m_list_FactoryInfo.Add(info);
			}
			break;
		}
	}

	// arg_Params[0]: 슬롯 키 (소모품에서 같은 아이템이 여러 슬롯에 있을 때)
	public static void RemoveItem(ItemCategory arg_Category, int arg_UID, int arg_Count, params object[] arg_Params)
	{
		// The optional slot key is only used for consumables.
		switch (arg_Category)
		{
		case ItemCategory.TILE:
			m_Calculator_Tile.RemoveItem(arg_UID, arg_Count);
			break;
		case ItemCategory.DECO:
			{
				DecoInfo deco = m_list_DecoInfo.Find(x => x.m_UID == arg_UID);
				if (deco == null)
				{
					LogMessage.Print("No item to remove");
					return;
				}
				// The count can drop below zero, and the entry is then removed. For example,
				// holding 3 and removing 5 gives -2, so the entry goes.
				deco.m_Count -= arg_Count;
				if (deco.m_Count <= 0)
					m_list_DecoInfo.Remove(deco);
			}
			break;
		case ItemCategory.CONSUMABLE:
			{
				UserItem item = null;
				// A matching slot key takes priority, and this match does not check the Id. If no
				// slot matches, the first entry with the Id is used.
				if (arg_Params != null && arg_Params.Length > 0)
					item = m_list_Consumable.Find(x => x.StorageSlotKey == (int)arg_Params[0]);
				if (item == null)
					item = m_list_Consumable.Find(x => x.Id == arg_UID);
				if (item == null)
				{
					LogMessage.Print("No item to remove");
					return;
				}
				item.Count -= arg_Count;
				if (item.Count <= 0)
					m_list_Consumable.Remove(item);
			}
			break;
		case ItemCategory.HOUSE:
			// Removes up to arg_Count entries and stops early once none with this UID remain.
			for (int i = 0; i < arg_Count; i++)
			{
				HouseInfo info = m_list_HouseInfo.Find(x => x.HouseId == arg_UID);
				if (info == null)
					break;
				m_list_HouseInfo.Remove(info);
			}
			break;
		case ItemCategory.FACTORY:
			for (int i = 0; i < arg_Count; i++)
			{
				FactoryInfo info = m_list_FactoryInfo.Find(x => x.m_UID == arg_UID);
				if (info == null)
					break;
				m_list_FactoryInfo.Remove(info);
			}
			break;
		}
	}

	static void AddCostume(SpineHelper.AvatarPart arg_Part, int arg_Image)
	{
		// Creates the part's list if it is missing and stores each image number only once.
		if (!m_list_Costume.ContainsKey(arg_Part))
			m_list_Costume[arg_Part] = new List<int>();
		if (!m_list_Costume[arg_Part].Contains(arg_Image))
			m_list_Costume[arg_Part].Add(arg_Image);
	}

	// 맵에서 팔린 건물은 더 이상 플레이어의 것이 아니다.
	public static void SellHouse(HouseInfo arg_Info)
	{
		// Removes by reference; passing an info that is not in the list does nothing.
		m_list_HouseInfo.Remove(arg_Info);
	}

	public static void SellFactory(FactoryInfo arg_Info)
	{
		m_list_FactoryInfo.Remove(arg_Info);
	}
	#endregion

	#region Resources
	public static int GetResourceAmount(int arg_UID)
	{
		ResourceInfo info = m_list_ResourceInfo.Find(x => x.m_UID == arg_UID);
		// Returns 0 when the resource is not held.
		return info == null ? 0 : info.m_Count;
	}

	// 자원의 슬롯 키 (없으면 -1)
	public static int GetStorageSlotKey(int arg_UID)
	{
		ResourceInfo info = m_list_ResourceInfo.Find(x => x.m_UID == arg_UID);
		return info == null ? UserItem.INVENTORY_SLOT_KEY_NONE : info.m_StorageSlotKey;
	}

	public static void AddResource(int arg_UID, int arg_Count, int arg_SlotKey)
	{
		// An existing entry keeps its slot key; the bag total grows by the full count without
		// checking capacity.
		ResourceInfo info = m_list_ResourceInfo.Find(x => x.m_UID == arg_UID);
		if (info == null)
		{
			info = new ResourceInfo();
			info.m_UID = arg_UID;
			info.m_StorageSlotKey = arg_SlotKey;
			m_list_ResourceInfo.Add(info);
		}
		info.m_Count += arg_Count;
		m_Bag_CurrentItemCount += arg_Count;
	}

	public static void UseResource(int arg_UID, int arg_Count)
	{
		ResourceInfo info = m_list_ResourceInfo.Find(x => x.m_UID == arg_UID);
		if (info == null)
		{
			LogMessage.Print("No item to remove");
			return;
		}

		// Removal is capped at the amount held. For example, using 5 while holding 3 removes 3,
		// drops the bag total by 3 and deletes the entry.
		int used = Math.Min(arg_Count, info.m_Count);
		info.m_Count -= used;
		m_Bag_CurrentItemCount -= used;
		if (info.m_Count <= 0)
			m_list_ResourceInfo.Remove(info);
	}

	// 서버가 알려준 자원 개수로 맞춘다.
	public static void SetResource(int arg_UID, int arg_Count, int arg_SlotKey)
	{
		ResourceInfo info = m_list_ResourceInfo.Find(x => x.m_UID == arg_UID);
		if (info == null)
		{
			// An unknown resource is added as a new entry through AddResource.
			AddResource(arg_UID, arg_Count, arg_SlotKey);
			return;
		}

		// Moves the bag total by the difference. For example, holding 4 when the server says 10
		// raises the total by 6.
		m_Bag_CurrentItemCount += arg_Count - info.m_Count;
		info.m_Count = arg_Count;
		info.m_StorageSlotKey = arg_SlotKey;
		if (info.m_Count <= 0)
			m_list_ResourceInfo.Remove(info);
	}
	#endregion

	#region Queries
	// 가진 개수 (맵 위 + 인벤토리). arg_UID 0: 종류 전체
	public static int GetObjectAmount(ItemCategory arg_Category, int arg_UID)
	{
		// A UID of 0 counts every item of the category. Houses and factories count entries, while
		// decorations, tiles and consumables sum their m_Count values.
		int count = 0;

		switch (arg_Category)
		{
		case ItemCategory.HOUSE:
			count = m_list_HouseInfo.FindAll(x => arg_UID == 0 || x.HouseId == arg_UID).Count;
			break;
		case ItemCategory.FACTORY:
			count = m_list_FactoryInfo.FindAll(x => arg_UID == 0 || x.m_UID == arg_UID).Count;
			break;
		case ItemCategory.DECO:
			m_list_DecoInfo.FindAll(x => arg_UID == 0 || x.m_UID == arg_UID).ForEach(x => count += x.m_Count);
			break;
		case ItemCategory.TILE:
			m_list_TileInfo.FindAll(x => arg_UID == 0 || x.m_UID == arg_UID).ForEach(x => count += x.m_Count);
			break;
		case ItemCategory.CONSUMABLE:
			m_list_Consumable.FindAll(x => arg_UID == 0 || x.Id == arg_UID).ForEach(x => count += x.Count);
			// Consumables return early, so no map count is added for them.
			return count;
		case ItemCategory.TILESET:
			// TILESET counts inventory tiles belonging to set arg_UID, or all tiles when arg_UID
			// is 0.
			count = arg_UID == 0 ? GetTileCount() : GetTileCount(arg_UID);
			break;
		}

		// Looks up the object named "Map" on every call; without it, only the inventory count is
		// returned.
		GameObject map = GameObject.Find("Map");
		if (map != null && map.GetComponent<Map>() != null)
			count += map.GetComponent<Map>().GetObjectCountOnMap(arg_Category, arg_UID);

		return count;
	}

	// 인벤토리에 있는 개수 (팔거나 꺼낼 수 있는 최대 개수)
	public static int GetMaxCount(ItemCategory arg_Category, int arg_UID)
	{
		// Counts only what is in the inventory, without the map. A UID of 0 is not a wildcard
		// here, and unhandled categories return 0.
		switch (arg_Category)
		{
		case ItemCategory.TILE:
			{
				TileInfo info = m_list_TileInfo.Find(x => x.m_UID == arg_UID);
				return info == null ? 0 : info.m_Count;
			}
		case ItemCategory.DECO:
			{
				DecoInfo info = m_list_DecoInfo.Find(x => x.m_UID == arg_UID);
				return info == null ? 0 : info.m_Count;
			}
		case ItemCategory.TILESET:
			return GetTileCount(arg_UID);
		case ItemCategory.HOUSE:
			return m_list_HouseInfo.FindAll(x => x.HouseId == arg_UID).Count;
		case ItemCategory.FACTORY:
			return m_list_FactoryInfo.FindAll(x => x.m_UID == arg_UID).Count;
		case ItemCategory.CONSUMABLE:
			{
				UserItem item = m_list_Consumable.Find(x => x.Id == arg_UID);
				return item == null ? 0 : item.Count;
			}
		}
		return 0;
	}

	// 보상을 받을 칸의 슬롯 키 (같은 아이템이 있으면 그 칸, 없으면 -1)
	public static int GetUserStorageSlot(RewardTypes arg_Type, int arg_ItemId)
	{
		// Returns the slot key of an existing entry for the item. Other reward types, such as
		// houses and factories, always get STORAGE_SLOT_KEY_NONE.
		switch (arg_Type)
		{
		case RewardTypes.RESOURCE_INVENTORY:
			return GetStorageSlotKey(arg_ItemId);
		case RewardTypes.DECO_INVENTORY:
			{
				DecoInfo info = m_list_DecoInfo.Find(x => x.m_UID == arg_ItemId);
				return info == null ? UserRewardSlot.STORAGE_SLOT_KEY_NONE : info.m_StorageSlotKey;
			}
		case RewardTypes.TILE_INVENTORY:
			return m_Calculator_Tile.GetSlotKey(arg_ItemId);
		case RewardTypes.CONSUMABLE_ITEM_INVENTORY:
		case RewardTypes.HOUSE_GACHA_TICKET:
			{
				UserItem item = m_list_Consumable.Find(x => x.Id == arg_ItemId);
				return item == null ? UserRewardSlot.STORAGE_SLOT_KEY_NONE : item.StorageSlotKey;
			}
		}
		return UserRewardSlot.STORAGE_SLOT_KEY_NONE;
	}

	// 로컬 DB 의 reward_item ("저장종류,아이디,개수" 를 '|' 로 이어 씀) 을 보상 칸 목록으로 바꾼다.
	public static List<UserStorageSlot> GetUserStorageSlotList(string arg_RewardItem)
	{
		// A null or empty string gives an empty list.
		List<UserStorageSlot> list = new List<UserStorageSlot>();
		if (string.IsNullOrEmpty(arg_RewardItem))
			return list;

		foreach (string entry in arg_RewardItem.Split('|'))
		{
			// For example, the entry "3,12,5" becomes type (StorageTypes)3, id 12 and count 5.
			// Entries with fewer than three parts are skipped, and a non-numeric part makes
			// int.Parse throw.
			string[] values = entry.Split(',');
			if (values.Length < 3)
				continue;

			StorageTypes type = (StorageTypes)int.Parse(values[0].Trim());
			int id = int.Parse(values[1].Trim());
			int count = int.Parse(values[2].Trim());
			list.Add(new UserStorageSlot(type, GetStorageSlotKey(type, id), id, count));
		}
		return list;
	}

	/// <summary>
	/// Maps the four inventory storage types to their reward types for the lookup; every other type
	/// gets STORAGE_SLOT_KEY_NONE.
	/// </summary>
	static int GetStorageSlotKey(StorageTypes arg_Type, int arg_Id)
	{
		switch (arg_Type)
		{
		case StorageTypes.RESOURCE_INVENTORY:
			return GetUserStorageSlot(RewardTypes.RESOURCE_INVENTORY, arg_Id);
		case StorageTypes.DECO_INVENTORY:
			return GetUserStorageSlot(RewardTypes.DECO_INVENTORY, arg_Id);
		case StorageTypes.TILE_INVENTORY:
			return GetUserStorageSlot(RewardTypes.TILE_INVENTORY, arg_Id);
		case StorageTypes.CONSUMABLE_ITEM_INVENTORY:
			return GetUserStorageSlot(RewardTypes.CONSUMABLE_ITEM_INVENTORY, arg_Id);
		}
		return UserStorageSlot.STORAGE_SLOT_KEY_NONE;
	}

	// 보상이 가방 / 소모품 칸에 들어갈 수 있는지. 안 되면 안내를 띄운다.
	public static bool CheckRewardInventoryAvailable(List<UserStorageSlot> arg_Slots)
	{
		// A null list is treated as fitting.
		if (arg_Slots == null)
			return true;

		int resourceCount = 0;
		List<int> newConsumables = new List<int>();
		foreach (UserStorageSlot slot in arg_Slots)
		{
			// Resource counts are summed. A consumable needs a new slot only if its Id is not held
			// and not already counted; for example, two slots of a new id 9 and one of a held id 4
			// need one new slot.
			if (slot.StorageType == StorageTypes.RESOURCE_INVENTORY)
				resourceCount += slot.Count;
			else if (slot.StorageType == StorageTypes.CONSUMABLE_ITEM_INVENTORY && m_list_Consumable.Find(x => x.Id == slot.Id) == null && !newConsumables.Contains(slot.Id))
				newConsumables.Add(slot.Id);
		}
		return CheckSpace(resourceCount, newConsumables.Count);
	}

	/// <summary>
	/// Checks a single reward; reward types other than resources and consumables always fit.
	/// </summary>
	public static bool CheckRewardInventoryAvailable(RewardTypes arg_Type, int arg_ItemId, int arg_Count)
	{
		switch (arg_Type)
		{
		case RewardTypes.RESOURCE_INVENTORY:
			return CheckSpace(arg_Count, 0);
		case RewardTypes.CONSUMABLE_ITEM_INVENTORY:
		case RewardTypes.HOUSE_GACHA_TICKET:
			return CheckSpace(0, m_list_Consumable.Find(x => x.Id == arg_ItemId) == null ? 1 : 0);
		}
		return true;
	}

	static bool CheckSpace(int arg_ResourceCount, int arg_NewConsumableSlots)
	{
		// For example, with 95 held, a maximum of 100 and 6 incoming, 101 > 100 means the bag is
		// full. A zero request never counts as full, and a failure also shows the full-inventory
		// message.
		bool bagFull = arg_ResourceCount > 0 && m_Bag_CurrentItemCount + arg_ResourceCount > m_Bag_MaxItemCount;
		bool consumableFull = arg_NewConsumableSlots > 0 && m_list_Consumable.Count + arg_NewConsumableSlots > m_MaxSlot_Consumable;
		if (bagFull || consumableFull)
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(TEXT_INVENTORY_FULL));
			return false;
		}
		return true;
	}
	#endregion

	#region Tile sets
	// 인벤토리 타일을 세트별로 센다.
	public static class Tiles
	{
		public static int GetCountWithSetID(int arg_SetID)
		{
			// Wrapper that counts tiles by set id.
			return GetTileCount(arg_SetID);
		}
	}

	/// <summary>
	/// Looks up each tile entry's set with dbwrapper_TileSet.GetSetID and sums the counts of the
	/// entries that match.
	/// </summary>
	public static int GetTileCount(int arg_SetID)
	{
		int count = 0;
		foreach (TileInfo info in m_list_TileInfo)
		{
			if (dbwrapper_TileSet.GetSetID(info.m_UID) == arg_SetID)
				count += info.m_Count;
		}
		return count;
	}

	/// <summary>
	/// Sums the counts of all tile entries regardless of set.
	/// </summary>
	static int GetTileCount()
	{
		int count = 0;
		m_list_TileInfo.ForEach(x => count += x.m_Count);
		return count;
	}

	public static int GetTileSetsCount()
	{
		// Number of distinct sets among the inventory tiles.
		return GetTileSetIDs().Count;
	}

	public static void PrintTileSetsInfo()
	{
		foreach (int setId in GetTileSetIDs())
		{
			DebugHelper.Log("[InventoryManager] tile set {0} : {1}", setId, GetTileCount(setId));
		}
	}

	/// <summary>
	/// Set ids come out in the order they first appear in m_list_TileInfo.
	/// </summary>
	static List<int> GetTileSetIDs()
	{
		List<int> setIds = new List<int>();
		foreach (TileInfo info in m_list_TileInfo)
		{
			int setId = dbwrapper_TileSet.GetSetID(info.m_UID);
			if (!setIds.Contains(setId))
				setIds.Add(setId);
		}
		return setIds;
	}
	#endregion
}
