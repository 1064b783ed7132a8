/*
 * Request bodies for the user channel, one protobuf-net contract per operation, each pairing the
 * shared header at tags 1 to 3 with payload members numbered from 4. protobuf-net writes only the
 * tagged members, so packet_id and IsTransactionable stay out of the body. packet_id names the
 * operation as a ToServerPacketId cast to int, and IsTransactionable is a flag fixed per type.
 * That flag is false on the UserGameData fetches, every Check request and a few others such as
 * SystemGiftRequest and OptionStateRequest, and true on the rest. All of these are value types, so
 * a copy shares any list it references with the original.
 */
using System.Collections.Generic;
using ProtoBuf;

using VELROVIK;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToServer
{
	// 유저 패킷 (RegistToServerWithUser): 1 TransactionSerial, 2 UserKey, 3 UserToken, 4 부터 내용.

	[ProtoContract]
	public struct UserGameDataBasicRequestV2 : IToServerWithUser
	{
		/// <summary>
		/// Tags 1 to 3 keep these numbers and types in every struct of this file because the header
		/// layout is shared. A struct that reused tag 2 or 3 for payload would put content where
		/// the user key or token is read.
		/// </summary>
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		/// <summary>
		/// Encoded as a varint under key (2 &lt;&lt; 3) | 0 = 16. For example, a key of 300 becomes
		/// the two bytes 0xAC 0x02, and a key of 0 is left out entirely.
		/// </summary>
		[ProtoMember(2)] public long UserKey { get; set; }
		/// <summary>
		/// Length-delimited under key (3 &lt;&lt; 3) | 2 = 26 and written as UTF-8. A null token
		/// writes nothing, while an empty one writes the key and a zero length byte.
		/// </summary>
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// A get-only constant with no ProtoMember, so it is never serialized and cannot differ
		/// between two instances of this type. Changing it means changing the type itself.
		/// </summary>
		public bool IsTransactionable
		{
			get { return false; }
		}

		/// <summary>
		/// Computed on each read by casting the enum member to int. Renumbering or reordering
		/// ToServerPacketId changes the id this struct reports without changing its serialized
		/// bytes.
		/// </summary>
		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_BASIC_REQUEST; }
		}
	}

	/// <summary>
	/// Header-only request: nothing is numbered past tag 3, so for the same header values its body
	/// matches every other header-only struct here, and only packet_id tells them apart.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataFactoryOnMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_FACTORY_ON_MAP_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataFactoryOnInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_FACTORY_ON_INVENTORY_REQUEST; }
		}
	}

	/// <summary>
	/// Same header-only layout as the factory fetches above. Each House and Factory pair differs
	/// only in the ToServerPacketId it returns.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataHouseOnMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_HOUSE_ON_MAP_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataHouseOnInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_HOUSE_ON_INVENTORY_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataDecoOnInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_DECO_ON_INVENTORY_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataTileOnInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_TILE_ON_INVENTORY_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataMapPieceRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// The only payload member among the UserGameData requests, under key (4 &lt;&lt; 3) | 0 =
		/// 32. Because protobuf-net drops zero ints by default, a PageIndex of 0 reaches the
		/// receiver as an absent tag 4.
		/// </summary>
		[ProtoMember(4)] public int PageIndex;

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_MAP_PIECE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataBasicFactoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_BASIC_FACTORY_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataResourceInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_RESOURCE_INVENTORY_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataShopUnlockBookRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_SHOP_UNLOCK_BOOK_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataNormalQuestRunningListRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_NORMAL_QUEST_RUNNING_LIST_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataNormalQuestCompleteListRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_NORMAL_QUEST_COMPLETE_LIST_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataCashShopBuyRecordListRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_CASH_SHOP_BUY_RECORD_LIST_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataTreasureRunningListRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_TREASURE_RUNNING_LIST_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataCollectBookRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_COLLECT_BOOK_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataSuddenListRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			// The id here is SUDDEN_EVENT_IS_OPEN_LIST_REQUEST, so this struct's name and its id
			// name follow different patterns. Search for that enum member when tracing this
			// request.
			get { return (int)ToServerPacketId.SUDDEN_EVENT_IS_OPEN_LIST_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataConsumableItemInventoryListRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_CONSUMABLE_ITEM_INVENTORY_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataHouseGachaFreeCoolDownListRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_GAME_DATA_HOUSE_GACHA_FREE_COODOWN_LIST_REQUEST; }
		}
	}

	/// <summary>
	/// Shop placement sends the client's coin and cash totals, DecoId, the map cell, the facing
	/// flag and a UserCost. The struct does not check these against one another; it carries
	/// whatever values were assigned.
	/// </summary>
	[ProtoContract]
	public struct DecoBuildOnMapFromShopRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// A 32-bit int, so a total must fit within 2,147,483,647. As a varint, 100 takes one byte
		/// and 1,000 takes two.
		/// </summary>
		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int DecoId;
		[ProtoMember(7)] public int MapIndex;
		/// <summary>
		/// Under key (8 &lt;&lt; 3) | 0 = 64, true is sent as the bytes 0x40 0x01. False is omitted
		/// by the zero-default rule, so a request with no tag 8 means not reversed.
		/// </summary>
		[ProtoMember(8)] public bool IsReverse;
		/// <summary>
		/// UserCost is written as a length-prefixed sub-message under key (9 &lt;&lt; 3) | 2 = 74,
		/// after all the scalar members.
		/// </summary>
		[ProtoMember(9)] public UserCost UseBuyCost;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.DECO_BUILD_ON_MAP_FROM_SHOP_REQUEST; }
		}
	}

	/// <summary>
	/// Tags 4 to 8 match the deco shop request, but tag 9 here is a UserItem (AcquireTileItem), not
	/// a UserCost. The two bodies are therefore not interchangeable even when tags 4 to 8 hold the
	/// same values.
	/// </summary>
	[ProtoContract]
	public struct TileBuildOnMapFromShopRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int TileId;
		[ProtoMember(7)] public int MapIndex;
		[ProtoMember(8)] public bool IsReverse;
		[ProtoMember(9)] public UserItem AcquireTileItem;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TILE_BUILD_ON_MAP_FROM_SHOP_REQUEST; }
		}
	}

	/// <summary>
	/// Inventory placement names the stored house by HouseId plus its inventory slot key, and sends
	/// no coin, cash or cost members.
	/// </summary>
	[ProtoContract]
	public struct HouseBuildOnMapFromInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int HouseId;
		/// <summary>
		/// A key into inventory storage, not map storage. The reverse move,
		/// HouseInsertToInventoryFromMapRequest, sends HouseMapStorageSlotKey at tag 5 instead.
		/// </summary>
		[ProtoMember(5)] public int HouseInventoryStorageSlotKey;
		[ProtoMember(6)] public int MapIndex;
		[ProtoMember(7)] public bool IsReverse;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_BUILD_ON_MAP_FROM_INVENTORY_REQUEST; }
		}
	}

	/// <summary>
	/// Tag for tag the same layout as the house version above. For equal values both encode to the
	/// same bytes, and only packet_id separates them.
	/// </summary>
	[ProtoContract]
	public struct FactoryBuildOnMapFromInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int FactoryId;
		[ProtoMember(5)] public int FactoryInventoryStorageSlotKey;
		[ProtoMember(6)] public int MapIndex;
		[ProtoMember(7)] public bool IsReverse;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FACTORY_BUILD_ON_MAP_FROM_INVENTORY_REQUEST; }
		}
	}

	/// <summary>
	/// Deco and tile inventory placement pass the whole UserItem at tag 4 instead of an id and slot
	/// key, which pushes MapIndex to 5 and IsReverse to 6. Tags are per struct, so a member copied
	/// from another struct must be renumbered for this one.
	/// </summary>
	[ProtoContract]
	public struct DecoBuildOnMapFromInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public UserItem UseDecoItem;
		[ProtoMember(5)] public int MapIndex;
		[ProtoMember(6)] public bool IsReverse;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.DECO_BUILD_ON_MAP_FROM_INVENTORY_REQUEST; }
		}
	}

	[ProtoContract]
	public struct TileBuildOnMapFromInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public UserItem UseTileItem;
		/// <summary>
		/// Sends both the item used and the item gained, at tags 4 and 5, ahead of the cell and the
		/// facing flag.
		/// </summary>
		[ProtoMember(5)] public UserItem AcquireTileItem;
		[ProtoMember(6)] public int MapIndex;
		[ProtoMember(7)] public bool IsReverse;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TILE_BUILD_ON_MAP_FROM_INVENTORY_REQUEST; }
		}
	}

	/// <summary>
	/// Has no IsReverse member, unlike the placement requests. The house is named by HouseId and
	/// its map storage slot key.
	/// </summary>
	[ProtoContract]
	public struct HouseInsertToInventoryFromMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int HouseId;
		[ProtoMember(5)] public int HouseMapStorageSlotKey;
		[ProtoMember(6)] public int MapIndex;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_INSERT_TO_INVENTORY_FROM_MAP_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FactoryInsertToInventoryFromMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int FactoryId;
		[ProtoMember(5)] public int FactoryMapStorageSlotKey;
		[ProtoMember(6)] public int MapIndex;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FACTORY_INSERT_TO_INVENTORY_FROM_MAP_REQUEST; }
		}
	}

	/// <summary>
	/// Deco and tile removals send only the gained UserItem and the cell being left. Tag 4 is an
	/// item here, while in the house and factory versions it is an int id.
	/// </summary>
	[ProtoContract]
	public struct DecoInsertToInventoryFromMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public UserItem AcquireDecoItem;
		[ProtoMember(5)] public int MapIndex;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.DECO_INSERT_TO_INVENTORY_FROM_MAP_REQUEST; }
		}
	}

	[ProtoContract]
	public struct TileInsertToInventoryFromMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public UserItem AcquireTileItem;
		[ProtoMember(5)] public int MapIndex;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TILE_INSERT_TO_INVENTORY_FROM_MAP_REQUEST; }
		}
	}

	/// <summary>
	/// Header-only, with no level or cost member, yet it returns true from IsTransactionable,
	/// unlike the header-only UserGameData requests.
	/// </summary>
	[ProtoContract]
	public struct DecoInventoryUpgradeRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.DECO_INVENTORY_UPGRADE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct TileInventoryUpgradeRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TILE_INVENTORY_UPGRADE_REQUEST; }
		}
	}

	/// <summary>
	/// Coin and cash come first at tags 4 and 5, with the sold item at tag 6.
	/// DecoSellFromMapRequest sends SellDecoId and MapIndex at tags 6 and 7 instead of an item.
	/// </summary>
	[ProtoContract]
	public struct DecoSellFromInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public UserItem SellDecoItem;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.DECO_SELL_FROM_INVENTORY_REQUEST; }
		}
	}

	[ProtoContract]
	public struct TileSellFromInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public UserItem SellTileItem;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TILE_SELL_FROM_INVENTORY_REQUEST; }
		}
	}

	/// <summary>
	/// Repeats FactoryBuildCompleteRequest's id and map slot key, moved to tags 6 and 7 behind the
	/// two totals, and adds the UserCost at tag 8.
	/// </summary>
	[ProtoContract]
	public struct FactoryBuildCompleteWithCashRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int FactoryId;
		[ProtoMember(7)] public int FactoryMapStorageSlotKey;
		[ProtoMember(8)] public UserCost UseCost;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FACTORY_BUILD_COMPLETE_WITH_CASH_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FactoryMakeItemStorageBuyRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int FactoryId;
		[ProtoMember(7)] public int FactoryMapStorageSlotKey;
		/// <summary>
		/// The struct does not derive this count from anything; like the coin and cash totals, it
		/// carries whatever value the caller assigned.
		/// </summary>
		[ProtoMember(8)] public int CurrentMaxMakeQueueCount;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FACTORY_MAKE_ITEM_STORAGE_BUY_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FactoryMakeItemRegistRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int FactoryId;
		[ProtoMember(5)] public int FactoryMapStorageSlotKey;
		[ProtoMember(6)] public int MakeResourceItemId;
		/// <summary>
		/// A repeated field: each UserItem is written as its own tag-7 entry in list order. A null
		/// list and an empty list both produce no tag 7, so the receiver cannot tell them apart.
		/// </summary>
		[ProtoMember(7)] public List<UserItem> UseResourceItemList;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FACTORY_MAKE_ITEM_REGIST_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FactoryMakeItemAcquireRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int FactoryId;
		[ProtoMember(5)] public int FactoryMapStorageSlotKey;
		/// <summary>
		/// A single UserItem rather than a list, unlike the regist request, whose tag 7 lists every
		/// item used.
		/// </summary>
		[ProtoMember(6)] public UserItem AcquireResourceItem;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FACTORY_MAKE_ITEM_ACQUIRE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FactoryMakeItemCompleteWithCashRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int FactoryId;
		[ProtoMember(7)] public int FactoryMapStorageSlotKey;
		[ProtoMember(8)] public int MakeResourceItemId;
		[ProtoMember(9)] public UserCost UseCost;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FACTORY_MAKE_ITEM_COMPLETE_WITH_CASH_REQUEST; }
		}
	}

	/// <summary>
	/// The town hall move has no id member, so CurrentMapIndex sits at tag 4. The house, factory
	/// and deco moves put their id at tag 4 and shift the two indices to tags 5 and 6.
	/// </summary>
	[ProtoContract]
	public struct TownHallMoveOnMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentMapIndex;
		[ProtoMember(5)] public int TargetMapIndex;
		[ProtoMember(6)] public bool IsReverse;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TOWN_HALL_MOVE_ON_MAP_REQUEST; }
		}
	}

	[ProtoContract]
	public struct HouseMoveOnMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int HouseId;
		[ProtoMember(5)] public int CurrentMapIndex;
		[ProtoMember(6)] public int TargetMapIndex;
		[ProtoMember(7)] public bool IsReverse;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_MOVE_ON_MAP_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FactoryMoveOnMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int FactoryId;
		[ProtoMember(5)] public int CurrentMapIndex;
		[ProtoMember(6)] public int TargetMapIndex;
		[ProtoMember(7)] public bool IsReverse;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FACTORY_MOVE_ON_MAP_REQUEST; }
		}
	}

	[ProtoContract]
	public struct DecoMoveOnMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int DecoId;
		[ProtoMember(5)] public int CurrentMapIndex;
		[ProtoMember(6)] public int TargetMapIndex;
		[ProtoMember(7)] public bool IsReverse;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.DECO_MOVE_ON_MAP_REQUEST; }
		}
	}

	/// <summary>
	/// The tile move uses other names for the cells (SourceMapIndex, DestMapIndex), puts the source
	/// tile id at tag 4 and adds a gained UserItem at tag 8.
	/// </summary>
	[ProtoContract]
	public struct TileMoveOnMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int SourceCurrentTileId;
		[ProtoMember(5)] public int SourceMapIndex;
		[ProtoMember(6)] public int DestMapIndex;
		[ProtoMember(7)] public bool IsReverse;
		[ProtoMember(8)] public UserItem AcquireTileItem;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TILE_MOVE_ON_MAP_REQUEST; }
		}
	}

	/// <summary>
	/// Only the factory id and map slot key. The WithCash variant adds the totals and a UserCost,
	/// and shifts these two members to tags 6 and 7.
	/// </summary>
	[ProtoContract]
	public struct FactoryBuildCompleteRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int FactoryId;
		[ProtoMember(5)] public int FactoryMapStorageSlotKey;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FACTORY_BUILD_COMPLETE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct HouseBuildCompleteRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int HouseId;
		[ProtoMember(5)] public int HouseMapStorageSlotKey;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_BUILD_COMPLETE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct HouseBuildCompleteWithCashRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int HouseId;
		[ProtoMember(7)] public int HouseMapStorageSlotKey;
		[ProtoMember(8)] public UserCost UseCost;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_BUILD_COMPLETE_WITH_CASH_REQUEST; }
		}
	}

	/// <summary>
	/// Ties QuestId to one house by HouseId and map slot key, then lists the storage slot groups
	/// used for the quest conditions.
	/// </summary>
	[ProtoContract]
	public struct NormalQuestAcceptRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int QuestId;
		[ProtoMember(5)] public int HouseId;
		[ProtoMember(6)] public int HouseMapStorageSlotKey;
		/// <summary>
		/// For this member to serialize, UserStorageSlotGroup&lt;UserStorageSlot&gt; must itself be
		/// a protobuf-net contract. Each group becomes one length-prefixed entry with key (7
		/// &lt;&lt; 3) | 2 = 58.
		/// </summary>
		[ProtoMember(7)] public List<UserStorageSlotGroup<UserStorageSlot>> ConditionStorageSlotGroupList;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.NORMAL_QUEST_ACCEPT_REQUEST; }
		}
	}

	[ProtoContract]
	public struct NormalQuestConditionUpdateRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int QuestId;
		[ProtoMember(5)] public int CompleteConditionIndex;
		[ProtoMember(6)] public int HouseId;
		[ProtoMember(7)] public int HouseMapStorageSlotKey;
		/// <summary>
		/// One group rather than the list used by the accept and complete requests, paired with
		/// CompleteConditionIndex at tag 5.
		/// </summary>
		[ProtoMember(8)] public UserStorageSlotGroup<UserStorageSlot> ConditionStroageSlotGroup;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.NORMAL_QUEST_CONDITION_UPDATE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct NormalQuestCompleteRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int QuestId;
		[ProtoMember(5)] public int HouseId;
		[ProtoMember(6)] public int HouseMapStorageSlotKey;
		[ProtoMember(7)] public List<UserStorageSlotGroup<UserStorageSlot>> ConditionStorageSlotGroupList;
		/// <summary>
		/// Two repeated members, conditions at tag 7 and rewards at tag 8. protobuf-net emits
		/// members in tag order, so all of tag 7 precedes tag 8 on the wire.
		/// </summary>
		[ProtoMember(8)] public List<UserStorageSlot> AcquireRewardStorageSlotList;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.NORMAL_QUEST_COMPLETE_REQUEST; }
		}
	}

	/// <summary>
	/// The cash variant keeps the reward list but drops the condition groups, and places the reward
	/// list at tag 9 behind the two totals.
	/// </summary>
	[ProtoContract]
	public struct NormalQuestCompleteWithCashRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int QuestId;
		[ProtoMember(7)] public int HouseId;
		[ProtoMember(8)] public int HouseMapStorageSlotKey;
		[ProtoMember(9)] public List<UserStorageSlot> AcquireRewardStorageSlotList;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.NORMAL_QUEST_COMPLETE_WITH_CASH_REQUEST; }
		}
	}

	/// <summary>
	/// Cancels by QuestId alone; no house member is sent, unlike accept and complete.
	/// </summary>
	[ProtoContract]
	public struct NormalQuestCancelRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int QuestId;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.NORMAL_QUEST_CANCEL_REQUEST; }
		}
	}

	/// <summary>
	/// Accept and AcceptWithCash have the same two members at the same tags, so equal values give
	/// equal bytes and only packet_id separates them. The cash variant sends no total or UserCost.
	/// </summary>
	[ProtoContract]
	public struct HouseQuestAcceptRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int HouseId;
		[ProtoMember(5)] public int HouseMapStorageSlotKey;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_QUEST_ACCEPT_REQUEST; }
		}
	}

	[ProtoContract]
	public struct HouseQuestAcceptWithCashRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int HouseId;
		[ProtoMember(5)] public int HouseMapStorageSlotKey;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_QUEST_ACCEPT_WITH_CASH_REQUEST; }
		}
	}

	[ProtoContract]
	public struct HouseQuestCancelRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int HouseId;
		[ProtoMember(5)] public int HouseMapStorageSlotKey;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_QUEST_CANCEL_REQUEST; }
		}
	}

	[ProtoContract]
	public struct HouseQuestCompleteRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int HouseId;
		[ProtoMember(5)] public int HouseMapStorageSlotKey;
		/// <summary>
		/// The three gains are separate ints at tags 6 to 8. A gain of 0 is not written, so only
		/// the nonzero gains appear in the body.
		/// </summary>
		[ProtoMember(6)] public int AcquireCharacterExp;
		[ProtoMember(7)] public int AcquireCoin;
		[ProtoMember(8)] public int AcquireHouseExp;
		/// <summary>
		/// Items spent on conditions form a flat UserItem list, not the slot groups the normal
		/// quest requests use.
		/// </summary>
		[ProtoMember(9)] public List<UserItem> UseConditionResourceItems;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_QUEST_COMPLETE_REQUEST; }
		}
	}

	/// <summary>
	/// The widest request in this file, with eleven tags: two totals, product table type and id, an
	/// event key, a UserCost spent, a UserCost gained, and the reward slots.
	/// </summary>
	[ProtoContract]
	public struct CashShopBuyProductRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		/// <summary>
		/// An enum member is written as its underlying integer. Renumbering
		/// CashShopProductTableTypes changes what this field sends even when the chosen name stays
		/// the same.
		/// </summary>
		[ProtoMember(6)] public CashShopProductTableTypes CashShopProductTableType;
		[ProtoMember(7)] public int CashShopProductId;
		/// <summary>
		/// Like any zero int, an EventCashShopProductKey of 0 is omitted, so a request with no
		/// event key leaves out tag 8.
		/// </summary>
		[ProtoMember(8)] public int EventCashShopProductKey;
		[ProtoMember(9)] public UserCost UseCurrency;
		[ProtoMember(10)] public UserCost AcquireCurrency;
		/// <summary>
		/// Tag 11 is the highest tag in this file. Keys for tags 1 to 15 fit in one byte, so (11
		/// &lt;&lt; 3) | 2 = 90 is still a single byte, while a new member at tag 16 or above would
		/// need a two-byte key.
		/// </summary>
		[ProtoMember(11)] public List<UserStorageSlot> AcquireRewardStorageSlotList;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.CASH_SHOP_BUY_PRODUCT_REQUEST; }
		}
	}

	/// <summary>
	/// Treasure start sends the two totals, TreasureId, an event key, a currency cost and a
	/// resource item, then the house map keys at tag 10.
	/// </summary>
	[ProtoContract]
	public struct TreasureStartRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int TreasureId;
		[ProtoMember(7)] public int EventTreasureKey;
		[ProtoMember(8)] public UserCost UseCurrency;
		[ProtoMember(9)] public UserItem UseResourceItem;
		/// <summary>
		/// protobuf-net writes a List&lt;int&gt; unpacked unless IsPacked is set, so every value
		/// carries its own key byte. The list [5, 7, 9] becomes 0x50 0x05 0x50 0x07 0x50 0x09, six
		/// bytes.
		/// </summary>
		[ProtoMember(10)] public List<int> TreasureHouseMapStroageKeyList;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TREASURE_START_REQUEST; }
		}
	}

	/// <summary>
	/// Completion sends only TreasureId and the reward slots, with no total members, unlike the
	/// start and cash-success requests.
	/// </summary>
	[ProtoContract]
	public struct TreasureCompleteRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int TreasureId;
		[ProtoMember(5)] public List<UserStorageSlot> AcquireRewardStorageSlotList;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TREASURE_COMPLETE_REQUEST; }
		}
	}

	/// <summary>
	/// Carries the totals, TreasureId and a UserCost, but no reward slot list, unlike
	/// TreasureCompleteRequest above.
	/// </summary>
	[ProtoContract]
	public struct TreasureSuccessWithCashRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int TreasureId;
		[ProtoMember(7)] public UserCost UseCurrency;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TREASURE_SUCCESS_WITH_CASH_REQUEST; }
		}
	}

	[ProtoContract]
	public struct SystemGiftRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// A short narrows the range to -32,768..32,767 but is still written as an ordinary varint.
		/// Page 200 takes two bytes, 0xC8 0x01.
		/// </summary>
		[ProtoMember(4)] public short PageIndex;

		public bool IsTransactionable
		{
			// False like the UserGameData fetches, while the GetItem request below, which names
			// one gift, returns true.
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.SYSTEM_GIFT_REQUEST; }
		}
	}

	[ProtoContract]
	public struct SystemGiftGetItemRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// GiftKey is a long, and the reward is a single slot rather than the lists other reward
		/// requests send, so one request covers one gift.
		/// </summary>
		[ProtoMember(4)] public long GiftKey;
		[ProtoMember(5)] public UserStorageSlot AcquireRewardStorageSlot;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.SYSTEM_GIFT_GETITEM_REQUEST; }
		}
	}

	[ProtoContract]
	public struct SystemGiftCheckRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.SYSTEM_GIFT_GETITEM_CHECK_REQUEST; }
		}
	}

	[ProtoContract]
	public struct MerchantWandererQuestListRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.MERCHANT_WANDERER_QUEST_LIST_REQUEST; }
		}
	}

	/// <summary>
	/// Header-only yet true, whereas MerchantWandererQuestListRequest just above is header-only and
	/// false.
	/// </summary>
	[ProtoContract]
	public struct MerchantWandererWalkOutRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.MERCHANT_WANDERER_WALK_OUT_REQUEST; }
		}
	}

	[ProtoContract]
	public struct MerchantWandererQuestCompleteRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int QuestId;
		/// <summary>
		/// Two repeated members: the traded UserItems at tag 5 and the reward slots at tag 6, each
		/// written entry by entry in list order.
		/// </summary>
		[ProtoMember(5)] public List<UserItem> UseTradeItemList;
		[ProtoMember(6)] public List<UserStorageSlot> AcquireRewardStorageSlotList;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.MERCHANT_WANDERER_QUEST_COMPLETE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct MerchantWandererHouseUpgradeStartRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		/// <summary>
		/// Only the current level is sent, with no target level, unlike
		/// TreasureHallUpgradeStartRequest, which sends both.
		/// </summary>
		[ProtoMember(6)] public int CurrentMerchantWandererHouseLevel;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			// The id is MERCHANT_WANDERER_HOUSE_UPGRADE_REQUEST, without the Start that appears in
			// the struct name.
			get { return (int)ToServerPacketId.MERCHANT_WANDERER_HOUSE_UPGRADE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct MerchantWandererHouseUpgradeCompleteRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.MERCHANT_WANDERER_HOUSE_UPGRADE_COMPLETE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct MerchantWandererHouseUpgradeCompleteWithCashRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int CurrentMerchantWandererHouseLevel;
		[ProtoMember(7)] public UserCost UseCost;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.MERCHANT_WANDERER_HOUSE_UPGRADE_COMPLETE_WITH_CASH_REQUEST; }
		}
	}

	[ProtoContract]
	public struct DailyRewardEventGetItemRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// Month and day are two plain ints with no range check in the struct. A day of 1 encodes
		/// as 0x28 0x01 under key (5 &lt;&lt; 3) | 0 = 40.
		/// </summary>
		[ProtoMember(4)] public int DailyRewardMonth;
		[ProtoMember(5)] public int DailyRewardDay;
		[ProtoMember(6)] public List<UserStorageSlot> AcquireRewardStorageSlotList;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.DAILY_REWARD_EVENT_GETITEM_REQUEST; }
		}
	}

	[ProtoContract]
	public struct DailyRewardEventCheckRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.DAILY_REWARD_EVENT_CHECK_REQUEST; }
		}
	}

	/// <summary>
	/// Header-only with a false flag, while OptionDevicePushRequest below, which carries device
	/// fields, returns true.
	/// </summary>
	[ProtoContract]
	public struct OptionStateRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.OPTION_REQUEST; }
		}
	}

	[ProtoContract]
	public struct OptionDevicePushRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// DeviceTypes is sent as its integer value, so existing enum values must keep their
		/// numbers for the bytes to mean the same thing.
		/// </summary>
		[ProtoMember(4)] public DeviceTypes DeviceType;
		/// <summary>
		/// A null PushToken writes no tag 5, while an empty string writes key 42 and a zero length.
		/// </summary>
		[ProtoMember(5)] public string PushToken;
		/// <summary>
		/// False is omitted, so a request that does not ignore pushes carries no tag 6 at all.
		/// </summary>
		[ProtoMember(6)] public bool IsIgnorePush;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.OPTION_PUSH_REQUEST; }
		}
	}

	/// <summary>
	/// The Google and Facebook register requests share one IdToken at tag 4, so their bodies are
	/// identical for identical values. Both UnRegedit requests are header-only.
	/// </summary>
	[ProtoContract]
	public struct AccountGoogleRegeditRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// Passed through as is, with no trimming or checks in the struct. A null value leaves tag
		/// 4 out of the body.
		/// </summary>
		[ProtoMember(4)] public string IdToken;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACCOUNT_GOOGLE_REGEDIT_REQUEST; }
		}
	}

	[ProtoContract]
	public struct AccountGoogleUnRegeditRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACCOUNT_GOOGLE_UNREGEDIT_REQUEST; }
		}
	}

	[ProtoContract]
	public struct AccountFacebookRegeditRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public string IdToken;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACCOUNT_FACEBOOK_REGEDIT_REQUEST; }
		}
	}

	[ProtoContract]
	public struct AccountFacebookUnRegeditRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACCOUNT_FACEBOOK_UNREGEDIT_REQUEST; }
		}
	}

	/// <summary>
	/// Name changes send both the old and the new value, alongside the cash total at tag 4.
	/// </summary>
	[ProtoContract]
	public struct ChangeUserNameRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCash;
		/// <summary>
		/// The length prefix counts UTF-8 bytes, not characters. A two-character Korean name takes
		/// 6 bytes, so its prefix is 6.
		/// </summary>
		[ProtoMember(5)] public string BeforeUserName;
		[ProtoMember(6)] public string AfterUserName;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACCOUNT_CHANGE_USER_NAME_REQUEST; }
		}
	}

	[ProtoContract]
	public struct ChangeTownNameRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCash;
		[ProtoMember(5)] public string BeforeTownName;
		[ProtoMember(6)] public string AfterTownName;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACCOUNT_CHANGE_TOWN_NAME_REQUEST; }
		}
	}

	[ProtoContract]
	public struct ChangeGenderRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCash;
		[ProtoMember(5)] public CharacterGender BeforeGender;
		[ProtoMember(6)] public CharacterGender AfterGender;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACCOUNT_CHANGE_GENDER_REQUEST; }
		}
	}

	[ProtoContract]
	public struct ChangePersonalityRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCash;
		/// <summary>
		/// Personality is a plain int, not an enum, so the struct places no limit on the values
		/// sent.
		/// </summary>
		[ProtoMember(5)] public int BeforePersonality;
		[ProtoMember(6)] public int AfterPersonality;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACCOUNT_CHANGE_PERSONALITY_REQUEST; }
		}
	}

	/// <summary>
	/// The only change request here with no cash member, so BeforeSelfIntroduce starts at tag 4.
	/// </summary>
	[ProtoContract]
	public struct ChangeSelfIntroductionRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public string BeforeSelfIntroduce;
		[ProtoMember(5)] public string AfterSelfIntroduce;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACCOUNT_CHANGE_SELF_INTRODUCTION_REQEUST; }
		}
	}

	/// <summary>
	/// Header-only. ChangeAvataRequestV2 further down carries a change list and returns its own
	/// ACCOUNT_CHANGE_AVATA_REQUEST_V2 id.
	/// </summary>
	[ProtoContract]
	public struct ChangeAvataRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACCOUNT_CHANGE_AVATA_REQUEST; }
		}
	}

	/// <summary>
	/// Returns COUPON_REWARD_GETITEM_REQUEST and carries no coupon member, so the body is only the
	/// header.
	/// </summary>
	[ProtoContract]
	public struct CouponGetItemRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.COUPON_REWARD_GETITEM_REQUEST; }
		}
	}

	[ProtoContract]
	public struct DecoSellFromMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		/// <summary>
		/// Selling from the map names the deco by id and cell, where the inventory sale sends the
		/// UserItem itself.
		/// </summary>
		[ProtoMember(6)] public int SellDecoId;
		[ProtoMember(7)] public int MapIndex;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.DECO_SELL_FROM_MAP_REQUEST; }
		}
	}

	[ProtoContract]
	public struct TileSellFromMapRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int SellTileId;
		[ProtoMember(7)] public int MapIndex;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TILE_SELL_FROM_MAP_REQUEST; }
		}
	}

	/// <summary>
	/// The requester's own key already travels in the header at tag 2, so only the target key,
	/// HopeUserKey, is added at tag 4.
	/// </summary>
	[ProtoContract]
	public struct FriendUserHopeRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public long HopeUserKey;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_HOPE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserHopeListViewRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_HOPE_LIST_VIEW_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserHopeConfirmRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public long HopeKey;
		[ProtoMember(5)] public long HopeUserKey;
		/// <summary>
		/// When IsConfirm is false, nothing is written for tag 6, so the receiver has to read a
		/// missing tag 6 as false.
		/// </summary>
		[ProtoMember(6)] public bool IsConfirm;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_HOPE_CONFIRM_REQUEST; }
		}
	}

	/// <summary>
	/// Header-only and true; the accept-get-item request names no friend or item in the body.
	/// </summary>
	[ProtoContract]
	public struct FriendUserAcceptGetItemRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_ACCEPT_GETITEM_REQUEST; }
		}
	}

	/// <summary>
	/// Header-only and true like the request above; no recipient or item appears in the body.
	/// </summary>
	[ProtoContract]
	public struct FriendUserGiveItemRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_GIVE_ITEM_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserNominationRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// A long under key byte 32. A NominationKey of 0 is not written, so an unset key and 0
		/// look the same.
		/// </summary>
		[ProtoMember(4)] public long NominationKey;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_NOMINATION_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserNominationCheckRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_NOMINATION_CHECK_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserNominationGetItemRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// The reward is named by both a long key and an int id at tags 4 and 5, followed by the
		/// reward slots at tag 6.
		/// </summary>
		[ProtoMember(4)] public long NominationRewardKey;
		[ProtoMember(5)] public int NominationRewardId;
		[ProtoMember(6)] public List<UserStorageSlot> AcquireRewardStorageSlotList;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_NOMINATION_GETITEM_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserRemoveRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public long FriendUserKey;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_REMOVE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserGuestBookWriteRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public long FriendUserKey;
		/// <summary>
		/// Sent as UTF-8 with a byte-count prefix. A 100-byte text uses a one-byte prefix, and from
		/// 128 bytes the prefix grows to two.
		/// </summary>
		[ProtoMember(5)] public string WriteText;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_GUESTBOOK_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserMandGiveHelpRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public long FriendUserKey;
		/// <summary>
		/// An int house id paired with the friend key at tag 4. No map slot key is sent, unlike the
		/// house quest requests.
		/// </summary>
		[ProtoMember(5)] public int MandHelpHouseID;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_GIVE_HELP_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserMandGiveHelpCheckRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// Carries FriendUserKey but returns false, while FriendUserMandGiveHelpRequest above sends
		/// the same key and returns true.
		/// </summary>
		[ProtoMember(4)] public long FriendUserKey;

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_GIVE_HELP_CHECK_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserMandAcceptHelpRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }
		/// <summary>
		/// A long placed directly after the header at tag 4, key byte 32.
		/// </summary>
		[ProtoMember(4)] public long FriendListKey;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_ACCEPT_HELP_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserNowInfoRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_NOW_FRIEND_INFO_REQUEST; }
		}
	}

	[ProtoContract]
	public struct SuddenEventOpenRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }
		/// <summary>
		/// Follows the header directly at tag 4; an EventOpenId of 0 is omitted.
		/// </summary>
		[ProtoMember(4)] public int EventOpenId;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.SUDDEN_EVENT_OPEN_REQUEST; }
		}
	}

	[ProtoContract]
	public struct SuddenEventIsOpenCheckRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.SUDDEN_EVENT_IS_OPEN_CHECK_REQUEST; }
		}
	}

	[ProtoContract]
	public struct MerchantWandererComingCheckRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.MERCHANT_WANDERER_COMING_CHECK_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserMaxCountPlusRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// Only the cash total is sent, with no count or cost member, so the size of the increase
		/// is not stated in the body.
		/// </summary>
		[ProtoMember(4)] public int CurrentCash;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_MAX_COUNT_PLUS_REQUEST; }
		}
	}

	[ProtoContract]
	public struct TreasureHallUpgradeStartRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		/// <summary>
		/// Both current and target levels are sent at tags 6 and 7. Nothing in the struct requires
		/// the target to exceed the current level.
		/// </summary>
		[ProtoMember(6)] public int CurrentTreasureHallLevel;
		[ProtoMember(7)] public int TargetTreasureHallLevel;
		[ProtoMember(8)] public UserCost UseCurrency;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TREASURE_HALL_UPGRADE_START_REQUEST; }
		}
	}

	[ProtoContract]
	public struct TreasureHallUpgradeCompleteRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TREASURE_HALL_UPGRADE_COMPLETE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct TreasureHallUpgradeCompleteWithCashRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		/// <summary>
		/// Completion with cash sends no level member, unlike the start request: only the two
		/// totals and the UserCost at tag 6.
		/// </summary>
		[ProtoMember(6)] public UserCost UseCost;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TREASURE_HALL_UPGRADE_COMPLETE_WITH_CASH_REQUEST; }
		}
	}

	/// <summary>
	/// The Single and Multi gacha requests have the same members at the same tags, so equal values
	/// give equal bytes and only packet_id separates them.
	/// </summary>
	[ProtoContract]
	public struct HouseGachaShopBuyWithCurrencyForSingleRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int HouseGachaShopProductUid;
		[ProtoMember(7)] public UserCost UseCost;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_GACHA_SHOP_BUY_WITH_CURRENCY_FOR_SINGLE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct HouseGachaShopBuyWithCurrencyForMultiRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public int HouseGachaShopProductUid;
		[ProtoMember(7)] public UserCost UseCost;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_GACHA_SHOP_BUY_WITH_CURRENCY_FOR_MULTI_REQUEST; }
		}
	}

	[ProtoContract]
	public struct HouseGachaShopBuyWithConsumableItemRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int HouseGachaShopProductUid;
		/// <summary>
		/// The consumable is sent as the whole UserItem held, and no totals appear, unlike the two
		/// currency variants.
		/// </summary>
		[ProtoMember(5)] public UserItem CurrentConsumableItem;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_GACHA_SHOP_BUY_WITH_CONSUMABLE_ITEM_REQUEST; }
		}
	}

	[ProtoContract]
	public struct HouseGachaShopBuyWithFreeRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int HouseGachaShopProductUid;
		/// <summary>
		/// The free path sends only the product uid and a cooldown slot id, with no cost and no
		/// item.
		/// </summary>
		[ProtoMember(5)] public int FreeCoolDownSlotId;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_GACHA_SHOP_BUY_WITH_FREE_REQUEST; }
		}
	}

	/// <summary>
	/// Header-only, unlike the house-exp variant below, which names a house and an item.
	/// </summary>
	[ProtoContract]
	public struct ConsumableItemUseNormalStorageTypeRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.CONSUMABLE_ITEM_USE_NORMAL_STORAGE_TYPE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct ConsumableItemUseHouseExpTypeRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int HouseId;
		/// <summary>
		/// A UserStorageSlotPosition sub-message locates the house alongside HouseId, and the
		/// consumable is the full UserItem at tag 6.
		/// </summary>
		[ProtoMember(5)] public UserStorageSlotPosition HouseStorageSlotPosition;
		[ProtoMember(6)] public UserItem CurrentConsumableItem;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.CONSUMABLE_ITEM_USE_HOUSE_EXP_TYPE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct ConsumableItemUseCharacterExpTypeRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.CONSUMABLE_ITEM_USE_CHARACTER_EXP_TYPE_REQUEST; }
		}
	}

	/// <summary>
	/// Header-only and true, like ConsumableItemUseCharacterExpTypeRequest just above.
	/// </summary>
	[ProtoContract]
	public struct DeleteAccountRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.DELETE_ACCOUNT_REQUEST; }
		}
	}

	/// <summary>
	/// Tile and deco select-move requests send a list of UserMapPiece entries behind a lazily
	/// created list property.
	/// </summary>
	[ProtoContract]
	public struct TileSelectMoveInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// A backing field with no ProtoMember of its own. protobuf-net reaches the list only
		/// through the MapPieces property at tag 4.
		/// </summary>
		private List<UserMapPiece> m_MapPieces;
		[ProtoMember(4)]
		public List<UserMapPiece> MapPieces
		{
			// The first read stores a new list in this instance and returns it. Because this is a
			// struct, a read on a copy, such as a by-value argument or a value boxed as
			// IToServerWithUser, creates the list in that copy only, so add pieces on the instance
			// that will be serialized.
			get { return m_MapPieces ?? (m_MapPieces = new List<UserMapPiece>()); }
			// Assigning null clears the field, and the next read replaces it with an empty list,
			// so MapPieces never returns null.
			set { m_MapPieces = value; }
		}

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TILE_SELECT_MOVE_INVENTORY_REQUEST; }
		}
	}

	/// <summary>
	/// Same layout as the tile version above, so equal piece lists give equal bytes and only
	/// packet_id separates them.
	/// </summary>
	[ProtoContract]
	public struct DecoSelectMoveInventoryRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		private List<UserMapPiece> m_MapPieces;
		[ProtoMember(4)]
		public List<UserMapPiece> MapPieces
		{
			get { return m_MapPieces ?? (m_MapPieces = new List<UserMapPiece>()); }
			set { m_MapPieces = value; }
		}

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.DECO_SELECT_MOVE_INVENTORY_REQUEST; }
		}
	}

	[ProtoContract]
	public struct CostumeItemBuyRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		/// <summary>
		/// CostumeItemData is written as one length-prefixed sub-message at tag 6, after the two
		/// totals.
		/// </summary>
		[ProtoMember(6)] public CostumeItemData BuyCostumeItem;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.COSTUME_ITEM_BUY_REQUEST; }
		}
	}

	[ProtoContract]
	public struct CostumeItemListRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.COSTUME_ITEM_LIST_REQUEST; }
		}
	}

	[ProtoContract]
	public struct ChangeAvataRequestV2 : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// Each UserAvataChangeData is one tag-4 entry in list order. Unlike the select-move lists,
		/// this field has no lazy getter, so it may be null, which writes nothing.
		/// </summary>
		[ProtoMember(4)] public List<UserAvataChangeData> ChangeAvataList;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACCOUNT_CHANGE_AVATA_REQUEST_V2; }
		}
	}

	[ProtoContract]
	public struct UserVisitCountRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_VISIT_COUNT_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserGameDataAchievementListRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACHIEVEMENT_LIST_REQUEST; }
		}
	}

	[ProtoContract]
	public struct CompleteAchievementListRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public int AchievementId;

		/// <summary>
		/// Same lazy pattern as MapPieces: the getter creates and stores an empty list in this
		/// struct instance on first read, so fill it on the instance that will be serialized.
		/// </summary>
		private List<UserStorageSlotGroup<UserStorageSlot>> m_ConditionStorageSlotGroupList;
		[ProtoMember(5)]
		public List<UserStorageSlotGroup<UserStorageSlot>> ConditionStorageSlotGroupList
		{
			get { return m_ConditionStorageSlotGroupList ?? (m_ConditionStorageSlotGroupList = new List<UserStorageSlotGroup<UserStorageSlot>>()); }
			set { m_ConditionStorageSlotGroupList = value; }
		}

		/// <summary>
		/// Unlike tag 5, this list has no lazy getter and stays null until assigned. Both null and
		/// empty write nothing for tag 6.
		/// </summary>
		[ProtoMember(6)] public List<UserStorageSlot> AcquireRewardStorageSlotList;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			// Returns ACHIEVEMENT_COMPLETE_REQUEST; the struct name contains List but the id name
			// does not.
			get { return (int)ToServerPacketId.ACHIEVEMENT_COMPLETE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct AchievementChoiceRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// An int AchievementUid sent alone at tag 4, where the complete request sends
		/// AchievementId.
		/// </summary>
		[ProtoMember(4)] public int AchievementUid;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACHIEVEMENT_CHOICE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct MiniGameCheckRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.MINI_GAME_CHECK_REQUEST; }
		}
	}

	[ProtoContract]
	public struct MiniGameCompleteRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// MiniGameTypes is written as its underlying integer, so existing enum values must keep
		/// their numbers.
		/// </summary>
		[ProtoMember(4)] public MiniGameTypes GameType;
		/// <summary>
		/// A long written as a varint: 1,000,000 takes three bytes, and a negative score would take
		/// ten.
		/// </summary>
		[ProtoMember(5)] public long Score;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.MINI_GAME_COMPLETE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct DandelionPointCheckRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return false; }
		}

		public int packet_id
		{
			// Returns COLLECT_POINT_CHECK_REQUEST; all three Dandelion structs map to COLLECT_
			// ids.
			get { return (int)ToServerPacketId.COLLECT_POINT_CHECK_REQUEST; }
		}
	}

	[ProtoContract]
	public struct DandelionGetPointRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// A plain int set by the caller. A Point of 0 is not written, and the body is then only
		/// the header.
		/// </summary>
		[ProtoMember(4)] public int Point;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.COLLECT_GET_POINT_REQUEST; }
		}
	}

	[ProtoContract]
	public struct DandelionTradeRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.COLLECT_TRADE_REQUEST; }
		}
	}

	/// <summary>
	/// Header-only and true; no item, count or price member names what is sold.
	/// </summary>
	[ProtoContract]
	public struct ResourceItemSellRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.RESOURCE_ITEM_SELL_REQUEST; }
		}
	}

	[ProtoContract]
	public struct TownHallSelectUidRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.TOWN_HALL_SELECT_UID_REQUEST; }
		}
	}

	[ProtoContract]
	public struct HouseSetShopBuyRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		/// <summary>
		/// HouseId at tag 4 and HouseIdList at tag 5 are both sent, with the currency type and
		/// Price after them.
		/// </summary>
		[ProtoMember(4)] public int HouseId;

		private List<int> m_HouseIdList;
		[ProtoMember(5)]
		public List<int> HouseIdList
		{
			// Lazily created like the other lists here. With no IsPacked set, protobuf-net writes
			// each int as its own entry under key (5 << 3) | 0 = 40.
			get { return m_HouseIdList ?? (m_HouseIdList = new List<int>()); }
			set { m_HouseIdList = value; }
		}

		/// <summary>
		/// CurrencyTypes is sent as its integer value, so changing the enum's numbering changes the
		/// bytes sent for the same name.
		/// </summary>
		[ProtoMember(6)] public CurrencyTypes CurrencyType;
		[ProtoMember(7)] public int Price;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.HOUSE_SET_SHOP_BUY_REQUEST; }
		}
	}

	[ProtoContract]
	public struct UserDeviceMiscRequest : IToServerWithUser
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }

		[ProtoMember(4)] public DeviceTypes DeviceType;
		/// <summary>
		/// A string at tag 5; null writes nothing, while an empty string writes key 42 and a zero
		/// length.
		/// </summary>
		[ProtoMember(5)] public string Adid;
		/// <summary>
		/// A plain int with no range check in the struct; a LanguageNumber of 0 is not written.
		/// </summary>
		[ProtoMember(6)] public int LanguageNumber;

		public bool IsTransactionable
		{
			get { return true; }
		}

		public int packet_id
		{
			get { return (int)ToServerPacketId.USER_DEVICE_MISC_REQUEST; }
		}
	}
}
