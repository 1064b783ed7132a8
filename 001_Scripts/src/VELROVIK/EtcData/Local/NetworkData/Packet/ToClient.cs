/*
 * Declares the protobuf-net message bodies for replies sent to the client, one struct per reply
 * kind. Each struct keeps the result code at tag 1. The types that implement IToClientWithUser add
 * TransactionSerial at tag 2 and start their payload at tag 3, while the IToClientPacketData and
 * IToClientWithHttp types start any payload at tag 2. A packet_id getter returns a fixed
 * ToClientPacketId value for each struct; it has no ProtoMember, so it is never written with the
 * body. Nested enums name the ErrorNumbers codes that ResultNumber may hold, and a few getters
 * build SyleRen.BitList objects from stored lists.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

using VELROVIK;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// Generic error reply that can carry an integer, a string and a raw byte buffer at tags 2 to 4
	/// alongside the code. A field the sender leaves out keeps its default on reading, so
	/// ExternType reads as 0 and ExternString and ExternBuffer read as null; check them before use.
	/// </summary>
	[ProtoContract]
	public struct SystemError : IToClientPacketData
	{
		/// <summary>
		/// Tag 1 holds the result code, and NetResult.OK is the value for success. It is a
		/// property, the form an interface member must take, while the payload members beside it
		/// are plain fields. Tag numbers, not member names or their order in the source, identify
		/// values on the wire. Renaming a member is therefore harmless, but changing a number
		/// breaks decoding of messages built with the old numbers.
		/// </summary>
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public int ExternType;
		[ProtoMember(3)] public string ExternString;
		/// <summary>
		/// Opaque bytes; nothing in this struct reads or interprets them.
		/// </summary>
		[ProtoMember(4)] public byte[] ExternBuffer;

        /// <summary>
        /// This getter carries no ProtoMember, so it is not part of the serialized body. It returns
        /// the same ToClientPacketId constant cast to int on every call, so the reply kind is known
        /// from the type alone, whatever the field values are.
        /// </summary>
        public int packet_id
        {
            get { return (int)ToClientPacketId.SYSTEM_ERROR; }
        }
	}

	/// <summary>
	/// Reply to a version check: the result code plus one address string at tag 2, which reads as
	/// null if the sender omits it.
	/// </summary>
	[ProtoContract]
	public struct VersionCheckResponse : IToClientPacketData
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		/// <summary>
		/// A plain string with no parsing or validation here; callers take it as it arrives.
		/// </summary>
		[ProtoMember(2)] public string AccessServerAddress;

        public int packet_id
        {
            get { return (int)ToClientPacketId.VERSION_CHECK_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to account creation, carrying the account's BenderType, UserKey, UUID string and
	/// ServiceSerial at tags 2 to 5.
	/// </summary>
	[ProtoContract]
	public struct CreateAccountResponse : IToClientPacketData
	{
		/// <summary>
		/// Nested enums like this one are not serialized; they only give names to ErrorNumbers
		/// values so a caller can write ResultNumber == (int)Result.SUCCESS. Because both come from
		/// ErrorNumbers.SUCCESS, (int)Result.SUCCESS equals NetResult.OK. Any code other than
		/// success has no name here and has to be compared with ErrorNumbers directly.
		/// </summary>
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		/// <summary>
		/// An enum field travels as its numeric value, so renumbering BenderTypes members changes
		/// what an existing message decodes to, while renaming them does not.
		/// </summary>
		[ProtoMember(2)] public BenderTypes BenderType;
		/// <summary>
		/// long key; an omitted value reads as 0, the same as a value that really is 0.
		/// </summary>
		[ProtoMember(3)] public long UserKey;
		[ProtoMember(4)] public string UUID;
		[ProtoMember(5)] public long ServiceSerial;

        public int packet_id
        {
            get { return (int)ToClientPacketId.CREATE_ACCOUNT_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to a login attempt. It carries the key, UUID, an access server address and
	/// ServiceSerial at tags 2 to 5, which follow the same pattern as CreateAccountResponse but
	/// with an address where BenderType was.
	/// </summary>
	[ProtoContract]
	public struct LoginAccountResponse : IToClientPacketData
	{
		/// <summary>
		/// Names eight ErrorNumbers codes a login reply may hold. Casting ResultNumber to this enum
		/// never fails, even for a code not listed; such a value matches no member, so a switch
		/// over it needs a default branch.
		/// </summary>
		public enum LoginAccountResult
		{
			Success = (int)ErrorNumbers.SUCCESS,
			/// <summary>
			/// NEED_RELOCATE_GAME_SERVER gets its own name here, separate from Fail, so a caller
			/// can branch on it before treating the reply as a plain failure.
			/// </summary>
			Relocate = (int)ErrorNumbers.NEED_RELOCATE_GAME_SERVER,
			NotFoundAccount = (int)ErrorNumbers.USER_NOT_EXIST,
			Fail = (int)ErrorNumbers.UNKOWN_FAILED,
			/// <summary>
			/// Three separate blocking outcomes follow, each tied to its own ErrorNumbers code, so
			/// a caller can tell them apart.
			/// </summary>
			BlockedUser = (int)ErrorNumbers.USER_BLOCKED,
			BlockedDevice = (int)ErrorNumbers.USER_DEVICE_BLOCKED,
			BlockedStoreNotFound = (int)ErrorNumbers.STORE_NOT_FOUND,
			/// <summary>
			/// Maps ACCOUNT_REGEDIT_ALREADY_ID_USER. If two ErrorNumbers codes used in this enum
			/// ever shared a value, their names would become aliases of each other.
			/// </summary>
			SameAccount = (int)ErrorNumbers.ACCOUNT_REGEDIT_ALREADY_ID_USER,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long UserKey;
		[ProtoMember(3)] public string UUID;
		[ProtoMember(4)] public string AccessServerAddress;
		[ProtoMember(5)] public long ServiceSerial;

        public int packet_id
        {
            get { return (int)ToClientPacketId.LOGIN_ACCOUNT_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply carrying a user token string and an access server address at tags 2 and 3.
	/// </summary>
	[ProtoContract]
	public struct AccessInfoResponse : IToClientPacketData
	{
		/// <summary>
		/// This enum has no success member; use NetResult.OK to test for success.
		/// </summary>
		public enum ErrorCode
		{
			/// <summary>
			/// INVALID_INPUT_PARAMETER is also the code ChangeSelfIntroductionResponse names
			/// FORBIDDEN, so what the number means depends on which packet carried it.
			/// </summary>
			UserKeyInvalid = (int)ErrorNumbers.INVALID_INPUT_PARAMETER,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public string UserToken;
		[ProtoMember(3)] public string AccessServerAddress;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCESS_INFO_RESPONSE; }
        }
	}

	/// <summary>
	/// Account state reply with ServiceSerial, a blocked flag and the last agreed terms version.
	/// </summary>
	[ProtoContract]
	public struct AccountStateResponse : IToClientPacketData
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long ServiceSerial;
		/// <summary>
		/// An omitted bool reads as false, so a missing flag and an explicit "not blocked" cannot
		/// be told apart.
		/// </summary>
		[ProtoMember(3)] public bool IsBlocked;
		/// <summary>
		/// int version number; an omitted value reads as 0.
		/// </summary>
		[ProtoMember(4)] public int LastAgreeTermsVersion;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_STATE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to agreeing to terms, echoing one version number at tag 2.
	/// </summary>
	[ProtoContract]
	public struct AccountAgreeTermsResponse : IToClientPacketData
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public int AgreeTermsVersion;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_AGREE_TERMS_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to a name check, holding a bool and the two checked strings at tags 3 and 4.
	/// </summary>
	[ProtoContract]
	public struct NickAndTownNameCheckResponse : IToClientPacketData
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		/// <summary>
		/// When this is false, whether because it was omitted or sent as false, it reads the same
		/// way; only true is positive.
		/// </summary>
		[ProtoMember(2)] public bool ExistNickName;
		[ProtoMember(3)] public string NickName;
		[ProtoMember(4)] public string TownName;

        public int packet_id
        {
            get { return (int)ToClientPacketId.NICK_AND_TOWN_NAME_CHECK_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply holding one DateTime at tag 2.
	/// </summary>
	[ProtoContract]
	public struct ServerTimeResponse : IToClientPacketData
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		/// <summary>
		/// DateTime is not a protobuf scalar; protobuf-net encodes it in its own format. An omitted
		/// value reads as default(DateTime), not as the server's time.
		/// </summary>
		[ProtoMember(2)] public DateTime ServiceLocalTime;

        public int packet_id
        {
            get { return (int)ToClientPacketId.SERVER_TIME_RESPONSE; }
        }
	}

	/// <summary>
	/// Bulk snapshot of a user's basic game data, holding tags 1 to 20. Its packet_id is
	/// USER_GAME_DATA_BASIC_RESPONSE, with no V2 in the name, so match it by that id.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataBasicResponseV2 : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		/// <summary>
		/// An enum field, sent as its number.
		/// </summary>
		[ProtoMember(3)] public CharacterGender Gender;
		[ProtoMember(4)] public int PersonalityType;
		[ProtoMember(5)] public int Cash;
		[ProtoMember(6)] public int Coin;
		[ProtoMember(7)] public int Level;
		[ProtoMember(8)] public int Exp;
		/// <summary>
		/// UserAvataData and the other composite members below are nested messages. If the sender
		/// omits one, it keeps its default value on reading.
		/// </summary>
		[ProtoMember(9)] public UserAvataData Avata;
		[ProtoMember(10)] public int MapPieceCount;
		[ProtoMember(11)] public int MapPiecePageCount;
		[ProtoMember(12)] public UserTownHallData TownHall;
		[ProtoMember(13)] public string TownName;
		[ProtoMember(14)] public string NickName;
		/// <summary>
		/// Map size as a UserTileSize at tag 15; tag 8 of TownHallUpgradeCompleteWithCashResponse
		/// carries the same type.
		/// </summary>
		[ProtoMember(15)] public UserTileSize MapSize;
		[ProtoMember(16)] public UserMerchantWandererHouse MerchantWandererHouse;
		[ProtoMember(17)] public string SelfIntroduce;
		/// <summary>
		/// The initializer runs only when the explicit constructor below is used.
		/// default(UserGameDataBasicResponseV2) or a fresh array element leaves this list null.
		/// </summary>
		[ProtoMember(18)] public List<long> SuddenEventOpenList = new List<long>();

		// 열린 돌발 이벤트 번호의 비트
		public SyleRen.BitList SuddenEventOpenBitList
		{
			// Builds a new SyleRen.BitList from SuddenEventOpenList on every read, so keep the
			// result in a local when testing several bits. It has no ProtoMember and is not
			// serialized.
			get { return new SyleRen.BitList(SuddenEventOpenList); }
		}
		/// <summary>
		/// Tag 19 follows the getter in the source, but the number alone sets its place in the
		/// message.
		/// </summary>
		[ProtoMember(19)] public UserTreasureHallData TreasureHall;
		/// <summary>
		/// int member at tag 20, kept under this name as it stands.
		/// </summary>
		[ProtoMember(20)] public int AchievemenChoice;
		/// <summary>
		/// Exists so the list initializer can run. In C#, a struct with field initializers runs
		/// them only through a declared constructor, so new UserGameDataBasicResponseV2() starts
		/// with an empty list.
		/// </summary>
		public UserGameDataBasicResponseV2() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_BASIC_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing factories placed on the map. Copying this struct copies only the list
	/// reference, so both copies share and change the same list.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataFactoryOnMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		/// <summary>
		/// Empty rather than null after new(), so a caller can iterate it right away. That holds
		/// only for values built through the constructor.
		/// </summary>
		[ProtoMember(3)] public List<UserFactoryOnMap> FactoriesOnMap = new List<UserFactoryOnMap>();
		public UserGameDataFactoryOnMapResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_FACTORY_ON_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing factories held in inventory. There is no Result enum here; test ResultNumber
	/// against NetResult.OK.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataFactoryOnInventoryResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserFactoryOnInventory> FactoriesOnInventory = new List<UserFactoryOnInventory>();
		public UserGameDataFactoryOnInventoryResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_FACTORY_ON_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing houses placed on the map, shaped like the factory-on-map reply with its own
	/// element type and packet_id.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataHouseOnMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserHouseOnMap> HousesOnMap = new List<UserHouseOnMap>();
		public UserGameDataHouseOnMapResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_HOUSE_ON_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing houses in inventory, shaped like the factory inventory reply.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataHouseOnInventoryResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserHouseOnInventory> HousesOnInventory = new List<UserHouseOnInventory>();
		public UserGameDataHouseOnInventoryResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_HOUSE_ON_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply for the deco inventory: its items, the inventory level and the maximum slot count at
	/// tags 3 to 5.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataDecoOnInventoryResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserItem> DecosOnInventory = new List<UserItem>();
		/// <summary>
		/// int values; an omitted level or slot count reads as 0. Nothing here checks that the list
		/// size stays within MaxDecoInventorySlot.
		/// </summary>
		[ProtoMember(4)] public int DecoInventoryLevel;
		[ProtoMember(5)] public int MaxDecoInventorySlot;
		public UserGameDataDecoOnInventoryResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_DECO_ON_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Same layout as the deco inventory reply, with tile items and tile level and slot fields at
	/// the same tags 3 to 5.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataTileOnInventoryResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserItem> TilesOnInventory = new List<UserItem>();
		[ProtoMember(4)] public int TileInventoryLevel;
		[ProtoMember(5)] public int MaxTileInventorySlot;
		public UserGameDataTileOnInventoryResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_TILE_ON_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply carrying one page of map pieces: a page index, a page count and that page's pieces.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataMapPieceResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		/// <summary>
		/// PageIndex and MaxPage are plain ints, and no code here checks that the index stays below
		/// or within MaxPage.
		/// </summary>
		[ProtoMember(3)] public int PageIndex;
		[ProtoMember(4)] public int MaxPage;
		[ProtoMember(5)] public List<UserMapPiece> MapPieces = new List<UserMapPiece>();
		public UserGameDataMapPieceResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_MAP_PIECE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing basic factories as UserBasicFactoryData entries at tag 3.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataBasicFactoryResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserBasicFactoryData> BasicFactories = new List<UserBasicFactoryData>();
		public UserGameDataBasicFactoryResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_BASIC_FACTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply for the resource inventory: its level, current and maximum total item counts, a sell
	/// slot and the items.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataResourceInventoryResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		/// <summary>
		/// The member is named InvenoryLevel; keep the name as it is when referring to it.
		/// </summary>
		[ProtoMember(3)] public int InvenoryLevel;
		/// <summary>
		/// The totals are long while the level is int, so code comparing them with int values must
		/// widen.
		/// </summary>
		[ProtoMember(4)] public long CurrentItemTotalCount;
		[ProtoMember(5)] public long MaxItemTotalCount;
		[ProtoMember(6)] public UserSellResourceItem SellResourceItem;
		[ProtoMember(7)] public List<UserItem> ResourceItems = new List<UserItem>();
		public UserGameDataResourceInventoryResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_RESOURCE_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply holding four List&lt;long&gt; books at tags 3 to 6. Unlike the quest or collect books,
	/// none of them has a BitList getter in this struct.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataShopUnlockBookResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<long> HouseUnlockBook = new List<long>();
		[ProtoMember(4)] public List<long> FactoryUnlockBook = new List<long>();
		[ProtoMember(5)] public List<long> DecoSetUnlockBook = new List<long>();
		[ProtoMember(6)] public List<long> TileSetUnlockBook = new List<long>();
		public UserGameDataShopUnlockBookResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_SHOP_UNLOCK_BOOK_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing running normal quests as UserRunningQuest entries.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataNormalQuestRunningListResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserRunningQuest> RunningQuestList = new List<UserRunningQuest>();
		public UserGameDataNormalQuestRunningListResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_NORMAL_QUEST_RUNNING_LIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply holding the completed quest book as raw List&lt;long&gt; at tag 3, plus a BitList
	/// getter over it.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataNormalQuestCompleteListResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<long> CompleteQuestBook = new List<long>();
		public UserGameDataNormalQuestCompleteListResponse() { }

		// 완료한 퀘스트 번호 - 1 의 비트
		public SyleRen.BitList CompleteQuesBookBitList
		{
			// Builds a new BitList on each read, like the other BitList getters, and is not
			// serialized.
			get { return new SyleRen.BitList(CompleteQuestBook); }
		}

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_NORMAL_QUEST_COMPLETE_LIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply holding the cash shop purchase record book as a List&lt;long&gt;, plus a BitList
	/// getter over it.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataCashShopBuyRecordListResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<long> CashShopBuyRecordBookList = new List<long>();
		public UserGameDataCashShopBuyRecordListResponse() { }

		// 산 적 있는 캐시 상품 번호의 비트
		public SyleRen.BitList CashShopBuyRecordBookBitList
		{
			// Builds a new SyleRen.BitList from the record list on every access; nothing is
			// cached.
			get { return new SyleRen.BitList(CashShopBuyRecordBookList); }
		}

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_CASH_SHOP_BUY_RECORD_LIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing running treasures as UserRunningTreasure entries. It has no Result enum.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataTreasureRunningListResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserRunningTreasure> RunningTreasureList = new List<UserRunningTreasure>();
		public UserGameDataTreasureRunningListResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_TREASURE_RUNNING_LIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply holding the collection book as List&lt;long&gt; at tag 3.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataCollectBookResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<long> IllustBook = new List<long>();
		public UserGameDataCollectBookResponse() { }

		// 모은 도감 번호의 비트
		public SyleRen.BitList IllustBookBitList
		{
			// Same per-read construction as the other BitList getters; the getter is not
			// serialized.
			get { return new SyleRen.BitList(IllustBook); }
		}

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_COLLECT_BOOK_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply holding one List&lt;long&gt;. Its packet_id is SUDDEN_EVENT_IS_OPEN_LIST_RESPONSE
	/// rather than a USER_GAME_DATA_ id, and it has no BitList getter, unlike SuddenEventOpenList
	/// in the basic data reply.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataSuddenListResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<long> SuddenList = new List<long>();
		public UserGameDataSuddenListResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.SUDDEN_EVENT_IS_OPEN_LIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply for the consumable item inventory: its items and a maximum slot count.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataConsumableItemInventoryListResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserItem> ConsumableItemInventoryList = new List<UserItem>();
		[ProtoMember(4)] public int MaxConsumableItemInventorySlot;
		public UserGameDataConsumableItemInventoryListResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_CONSUMABLE_ITEM_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing free house gacha cooldown slots. Its packet_id constant is spelled
	/// USER_GAME_DATA_HOUSE_GACHA_FREE_COODOWN_LIST_RESPONSE, and that exact name must be used to
	/// match it.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataHouseGachaFreeCoolDownListResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserCoolDownSlotData> HouseGachaFreeCoolDownSlotList = new List<UserCoolDownSlotData>();
		public UserGameDataHouseGachaFreeCoolDownListResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_GAME_DATA_HOUSE_GACHA_FREE_COODOWN_LIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to finishing a town hall upgrade with cash. Its last four fields match those of
	/// TownHallUpgradeCompleteResponse, but two currency fields come before them, so they sit at
	/// tags 5 to 8 instead of 3 to 6. Code must not reuse one struct's tag numbers for the other.
	/// </summary>
	[ProtoContract]
	public struct TownHallUpgradeCompleteWithCashResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int TownHallLevel;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;
		/// <summary>
		/// TimeSpan is encoded by protobuf-net itself; an omitted value reads as TimeSpan.Zero.
		/// </summary>
		[ProtoMember(6)] public TimeSpan NextMakeCoinLeftTime;
		[ProtoMember(7)] public int AddedMapPieceCount;
		[ProtoMember(8)] public UserTileSize ChangedMapSize;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TOWN_HALL_UPGRADE_COMPLETE_WITH_CASH_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to starting a town hall upgrade: the target level, the remaining time and two UserCost
	/// values.
	/// </summary>
	[ProtoContract]
	public struct TownHallUpgradeStartResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int UpgradeTownHallTargetLevel;
		[ProtoMember(4)] public TimeSpan UpgradeTownHallLeftTime;
		[ProtoMember(5)] public UserCost UsedCurrency;
		[ProtoMember(6)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TOWN_HALL_UPGRADE_START_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to finishing a town hall upgrade without cash. Its layout is the cash variant's minus
	/// the two currency fields.
	/// </summary>
	[ProtoContract]
	public struct TownHallUpgradeCompleteResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int TownHallLevel;
		[ProtoMember(4)] public TimeSpan NextMakeCoinLeftTime;
		[ProtoMember(5)] public int AddedMapPieceCount;
		[ProtoMember(6)] public UserTileSize ChangedMapSize;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TOWN_HALL_UPGRADE_COMPLETE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to collecting coin from the town hall. Its packet_id is
	/// TOWN_HALL_ACQUIRE_MAKE_COIN_RESPONSE, and the first currency member is named
	/// AcquareCurrency.
	/// </summary>
	[ProtoContract]
	public struct TownHallAcquireCoinResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost AcquareCurrency;
		[ProtoMember(4)] public UserCost ChangedCurrency;
		[ProtoMember(5)] public TimeSpan NextMakeCoinLeftTime;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TOWN_HALL_ACQUIRE_MAKE_COIN_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to a resource inventory upgrade. Its success name is RESULT_SUCCESS rather than
	/// SUCCESS, though the value is the same ErrorNumbers.SUCCESS.
	/// </summary>
	[ProtoContract]
	public struct ResourceInventoryUpgradeResponse : IToClientWithUser
	{
		public enum Result
		{
			RESULT_SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost UsedCurrency;
		[ProtoMember(4)] public UserCost ChangedCurrency;
		[ProtoMember(5)] public int ResourceInventoryLevel;
		/// <summary>
		/// Capacity values are int here, while the inventory reply above carries its totals as
		/// long.
		/// </summary>
		[ProtoMember(6)] public int MaxResourceItemCountCapacity;
		[ProtoMember(7)] public int IncreaseResourceItemCountCapacity;

        public int packet_id
        {
            get { return (int)ToClientPacketId.RESOURCE_INVENTORY_UPGRADE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to registering a resource item for sale, carrying two UserItem values and the sell
	/// slot state.
	/// </summary>
	[ProtoContract]
	public struct ResourceItemSellRegistResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserItem RegistResourceItem;
		[ProtoMember(4)] public UserItem ChangedResourceItem;
		[ProtoMember(5)] public UserSellResourceItem SellResourceItem;

        public int packet_id
        {
            get { return (int)ToClientPacketId.RESOURCE_ITEM_SELL_REGIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to completing a resource item sale, carrying two UserCost values.
	/// </summary>
	[ProtoContract]
	public struct ResourceItemSellCompleteResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost AcquireCurrency;
		[ProtoMember(4)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.RESOURCE_ITEM_SELL_COMPLETE_RESPONSE; }
        }
	}

	/// <summary>
	/// Cash variant of the sale completion. It reports changed currencies as a list at tag 5, not a
	/// single UserCost like the non-cash reply, so a caller must handle any number of entries,
	/// including none.
	/// </summary>
	[ProtoContract]
	public struct ResourceItemSellCompleteWithCashResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost UsedCurrency;
		[ProtoMember(4)] public UserCost AcquireCurrency;
		[ProtoMember(5)] public List<UserCost> ChangedCurrencyList = new List<UserCost>();
		public ResourceItemSellCompleteWithCashResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.RESOURCE_ITEM_SELL_COMPLETE_WITH_CASH_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to upgrading a basic factory, carrying the factory id, two UserCost values and the
	/// updated factory data.
	/// </summary>
	[ProtoContract]
	public struct BasicFactoryUpgradeResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int BasicFactoryId;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;
		[ProtoMember(6)] public UserBasicFactoryData BasicFactory;

        public int packet_id
        {
            get { return (int)ToClientPacketId.BASIC_FACTORY_UPGRADE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to collecting an item from a basic factory: the items, the stored count left and the
	/// current make time left.
	/// </summary>
	[ProtoContract]
	public struct BasicFactoryAcquireItemResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int BasicFactoryId;
		[ProtoMember(4)] public UserItem AcquiredResourceItem;
		[ProtoMember(5)] public UserItem ChangedResourceItem;
		[ProtoMember(6)] public int LeftStoredResourceItemCount;
		[ProtoMember(7)] public TimeSpan CurrentMakeItemLeftTime;

        public int packet_id
        {
            get { return (int)ToClientPacketId.BASIC_FACTORY_ACQUIRE_ITEM_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to making an item at a basic factory with cash: the item id, made and stored counts,
	/// and two UserCost values.
	/// </summary>
	[ProtoContract]
	public struct BasicFactoryMakeItemWithCashResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int BasicFactoryId;
		[ProtoMember(4)] public int ResourceItemId;
		[ProtoMember(5)] public int MakedResourceItemCount;
		[ProtoMember(6)] public int LeftStoredResourceItemCount;
		[ProtoMember(7)] public UserCost UsedCurrency;
		[ProtoMember(8)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.BASIC_FACTORY_MAKE_ITEM_WITH_CASH_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to unlocking a factory. The factory id comes at tag 3, before the currency fields.
	/// </summary>
	[ProtoContract]
	public struct FactoryUnlockResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int FactoryId;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FACTORY_UNLOCK_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to unlocking a deco set. Unlike FactoryUnlockResponse, the unlocked id comes last, at
	/// tag 5, after the currency fields.
	/// </summary>
	[ProtoContract]
	public struct DecoUnlockResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost UsedCurrency;
		[ProtoMember(4)] public UserCost ChangedCurrency;
		[ProtoMember(5)] public int UnlockedDecoSetId;

        public int packet_id
        {
            get { return (int)ToClientPacketId.DECO_UNLOCK_RESPONSE; }
        }
	}

	/// <summary>
	/// Same layout as DecoUnlockResponse, with a tile set id at tag 5.
	/// </summary>
	[ProtoContract]
	public struct TileUnlockResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost UsedCurrency;
		[ProtoMember(4)] public UserCost ChangedCurrency;
		[ProtoMember(5)] public int UnlockedTileSetId;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TILE_UNLOCK_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to building a house from the shop: the id, costs, map index, a reverse flag and the
	/// placed house at tags 3 to 8.
	/// </summary>
	[ProtoContract]
	public struct HouseBuildOnMapFromShopResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseId;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;
		[ProtoMember(6)] public int MapIndex;
		/// <summary>
		/// An omitted flag reads as false, so a missing value means not reversed.
		/// </summary>
		[ProtoMember(7)] public bool IsReverse;
		[ProtoMember(8)] public UserHouseOnMap HouseOnMap;

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_BUILD_ON_MAP_FROM_SHOP_RESPONSE; }
        }
	}

	/// <summary>
	/// Factory version of the shop build reply, with the same tags 3 to 8 and a UserFactoryOnMap at
	/// tag 8.
	/// </summary>
	[ProtoContract]
	public struct FactoryBuildOnMapFromShopResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int FactoryId;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;
		[ProtoMember(6)] public int MapIndex;
		[ProtoMember(7)] public bool IsReverse;
		[ProtoMember(8)] public UserFactoryOnMap FactoryOnMap;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FACTORY_BUILD_ON_MAP_FROM_SHOP_RESPONSE; }
        }
	}

	/// <summary>
	/// Deco version of the shop build reply. It stops at tag 7 and has no placed-object field,
	/// unlike the house and factory versions.
	/// </summary>
	[ProtoContract]
	public struct DecoBuildOnMapFromShopResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int DecoId;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;
		[ProtoMember(6)] public int MapIndex;
		[ProtoMember(7)] public bool IsReverse;

        public int packet_id
        {
            get { return (int)ToClientPacketId.DECO_BUILD_ON_MAP_FROM_SHOP_RESPONSE; }
        }
	}

	/// <summary>
	/// Tile version of the shop build reply. It adds two UserItem values at tags 8 and 9 instead of
	/// a placed object.
	/// </summary>
	[ProtoContract]
	public struct TileBuildOnMapFromShopResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int TileId;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;
		[ProtoMember(6)] public int MapIndex;
		[ProtoMember(7)] public bool IsReverse;
		[ProtoMember(8)] public UserItem AcquiredTileItem;
		[ProtoMember(9)] public UserItem ChangedAcquiredTileItem;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TILE_BUILD_ON_MAP_FROM_SHOP_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to building a house from inventory. With no currency fields, MapIndex sits at tag 4
	/// rather than tag 6 as in the shop version.
	/// </summary>
	[ProtoContract]
	public struct HouseBuildOnMapFromInventoryResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseId;
		[ProtoMember(4)] public int MapIndex;
		[ProtoMember(5)] public bool IsReverse;
		[ProtoMember(6)] public UserHouseOnMap HouseOnMap;

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_BUILD_ON_MAP_FROM_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Factory version of building from inventory, with the same tags as the house one and a
	/// UserFactoryOnMap at tag 6.
	/// </summary>
	[ProtoContract]
	public struct FactoryBuildOnMapFromInventoryResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int FactoryId;
		[ProtoMember(4)] public int MapIndex;
		[ProtoMember(5)] public bool IsReverse;
		[ProtoMember(6)] public UserFactoryOnMap FactoryOnMap;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FACTORY_BUILD_ON_MAP_FROM_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Deco version of building from inventory. It identifies the deco by a UserItem at tag 3
	/// rather than an int id.
	/// </summary>
	[ProtoContract]
	public struct DecoBuildOnMapFromInventoryResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserItem UsedDecoItem;
		[ProtoMember(4)] public int MapIndex;
		[ProtoMember(5)] public bool IsReverse;
		[ProtoMember(6)] public UserItem ChangedDecoItem;

        public int packet_id
        {
            get { return (int)ToClientPacketId.DECO_BUILD_ON_MAP_FROM_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Tile version of building from inventory, carrying four UserItem values at tags 3, 6, 7 and 8
	/// around the map index and flag.
	/// </summary>
	[ProtoContract]
	public struct TileBuildOnMapFromInventoryResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserItem UsedTileItem;
		[ProtoMember(4)] public int MapIndex;
		[ProtoMember(5)] public bool IsReverse;
		[ProtoMember(6)] public UserItem ChangedUsedTileItem;
		[ProtoMember(7)] public UserItem AcquiredTileItem;
		[ProtoMember(8)] public UserItem ChangedAcquiredTileItem;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TILE_BUILD_ON_MAP_FROM_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to moving a house from the map into inventory, returning it as a UserHouseOnInventory
	/// at tag 5.
	/// </summary>
	[ProtoContract]
	public struct HouseInsertToInventoryFromMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseId;
		[ProtoMember(4)] public int MapIndex;
		[ProtoMember(5)] public UserHouseOnInventory HouseOnInventory;

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_INSERT_TO_INVENTORY_FROM_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// Factory version of moving from map to inventory, with the same tags as the house reply.
	/// </summary>
	[ProtoContract]
	public struct FactoryInsertToInventoryFromMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int FactoryId;
		[ProtoMember(4)] public int MapIndex;
		[ProtoMember(5)] public UserFactoryOnInventory FactoryOnInventory;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FACTORY_INSERT_TO_INVENTORY_FROM_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// Deco version of moving from map to inventory. It uses UserItem values at tags 3 and 5
	/// instead of an id and an inventory object.
	/// </summary>
	[ProtoContract]
	public struct DecoInsertToInventoryFromMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserItem AcquiredDecoItem;
		[ProtoMember(4)] public int MapIndex;
		[ProtoMember(5)] public UserItem ChangedDecoItem;

        public int packet_id
        {
            get { return (int)ToClientPacketId.DECO_INSERT_TO_INVENTORY_FROM_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// Tile version of moving from map to inventory, with the same layout as the deco one.
	/// </summary>
	[ProtoContract]
	public struct TileInsertToInventoryFromMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserItem AcquiredTileItem;
		[ProtoMember(4)] public int MapIndex;
		[ProtoMember(5)] public UserItem ChangedTileItem;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TILE_INSERT_TO_INVENTORY_FROM_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to a deco inventory upgrade: two UserCost values, then the level, maximum slots and
	/// added slots at tags 5 to 7.
	/// </summary>
	[ProtoContract]
	public struct DecoInventoryUpgradeResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost UsedCurrency;
		[ProtoMember(4)] public UserCost ChangedCurrency;
		[ProtoMember(5)] public int DecoInventoryLevel;
		[ProtoMember(6)] public int MaxDecoInventorySlot;
		[ProtoMember(7)] public int AddedDecoInventorySlot;

        public int packet_id
        {
            get { return (int)ToClientPacketId.DECO_INVENTORY_UPGRADE_RESPONSE; }
        }
	}

	/// <summary>
	/// Tile inventory upgrade reply, with the same layout as the deco one.
	/// </summary>
	[ProtoContract]
	public struct TileInventoryUpgradeResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost UsedCurrency;
		[ProtoMember(4)] public UserCost ChangedCurrency;
		[ProtoMember(5)] public int TileInventoryLevel;
		[ProtoMember(6)] public int MaxTileInventorySlot;
		[ProtoMember(7)] public int AddedTileInventorySlot;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TILE_INVENTORY_UPGRADE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to selling a deco from inventory: the sold item, two UserCost values and the changed
	/// item at tags 3 to 6.
	/// </summary>
	[ProtoContract]
	public struct DecoSellFromInventoryResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserItem SellDecoItem;
		[ProtoMember(4)] public UserCost AcquireCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;
		[ProtoMember(6)] public UserItem ChangedDecoItem;

        public int packet_id
        {
            get { return (int)ToClientPacketId.DECO_SELL_FROM_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Tile version of selling from inventory, with the same layout as the deco one.
	/// </summary>
	[ProtoContract]
	public struct TileSellFromInventoryResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserItem SellTileItem;
		[ProtoMember(4)] public UserCost AcquireCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;
		[ProtoMember(6)] public UserItem ChangedTileItem;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TILE_SELL_FROM_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to finishing a factory build with cash, returning the changed factory as
	/// UserFactoryOnMap at tag 6.
	/// </summary>
	[ProtoContract]
	public struct FactoryBuildCompleteWithCashResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int FactoryId;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;
		[ProtoMember(6)] public UserFactoryOnMap ChangedFactoryOnMap;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FACTORY_BUILD_COMPLETE_WITH_CASH_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to buying factory make-item storage: the storage slot key, factory id, two UserCost
	/// values and the new queue count.
	/// </summary>
	[ProtoContract]
	public struct FactoryMakeItemStorageBuyResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int FactoryMapStorageSlotKey;
		[ProtoMember(4)] public int FactoryId;
		[ProtoMember(5)] public UserCost UsedCurrency;
		[ProtoMember(6)] public UserCost ChangedCurrency;
		[ProtoMember(7)] public int ChangedMakeItemQueueCount;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FACTORY_MAKE_ITEM_STORAGE_BUY_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to registering an item to make at a factory. Its two UserItem lists and two TimeSpan
	/// values start empty or zero when the struct is built through the constructor.
	/// </summary>
	[ProtoContract]
	public struct FactoryMakeItemRegistResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int FactoryMapStorageSlotKey;
		[ProtoMember(4)] public int FactoryId;
		[ProtoMember(5)] public int MakeResourceItemId;
		/// <summary>
		/// The used and changed lists are separate fields, and nothing here requires them to have
		/// the same length or order.
		/// </summary>
		[ProtoMember(6)] public List<UserItem> UsedResourceItemList = new List<UserItem>();
		[ProtoMember(7)] public List<UserItem> ChangedResourceItemList = new List<UserItem>();
		[ProtoMember(8)] public TimeSpan MakeTime;
		[ProtoMember(9)] public TimeSpan MakeLeftTime;
		/// <summary>
		/// Declared so the two list initializers run; without it, a default instance would hold
		/// null lists.
		/// </summary>
		public FactoryMakeItemRegistResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FACTORY_MAKE_ITEM_REGIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to collecting a made item from factory storage, carrying two UserItem values.
	/// </summary>
	[ProtoContract]
	public struct FactoryMakeItemAcquireResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int FactoryMapStorageSlotKey;
		[ProtoMember(4)] public int FactoryId;
		[ProtoMember(5)] public UserItem AcquireResourceItem;
		[ProtoMember(6)] public UserItem ChangedResourceItem;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FACTORY_MAKE_ITEM_ACQUIRE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to finishing factory making with cash. It includes the time reduction as a TimeSpan at
	/// tag 8.
	/// </summary>
	[ProtoContract]
	public struct FactoryMakeItemCompleteWithCashResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int FactoryMapStorageSlotKey;
		[ProtoMember(4)] public int FactoryId;
		[ProtoMember(5)] public int MakeResourceItemId;
		[ProtoMember(6)] public UserCost UsedCurrency;
		[ProtoMember(7)] public UserCost ChangedCurrency;
		[ProtoMember(8)] public TimeSpan DecreasedMakeTime;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FACTORY_MAKE_ITEM_COMPLETE_WITH_CASH_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to moving the town hall. It has no object id field, so the reverse flag comes first at
	/// tag 3, followed by the previous and new map indexes.
	/// </summary>
	[ProtoContract]
	public struct TownHallMoveOnMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public bool IsReverse;
		[ProtoMember(4)] public int PrevMapIndex;
		[ProtoMember(5)] public int ChangedMapIndex;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TOWN_HALL_MOVE_ON_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// House move reply: id, reverse flag, previous and new map index at tags 3 to 6. The factory
	/// and deco move replies below use this same layout.
	/// </summary>
	[ProtoContract]
	public struct HouseMoveOnMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseId;
		[ProtoMember(4)] public bool IsReverse;
		[ProtoMember(5)] public int PrevMapIndex;
		[ProtoMember(6)] public int ChangedMapIndex;

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_MOVE_ON_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// Same layout as HouseMoveOnMapResponse, with a factory id at tag 3.
	/// </summary>
	[ProtoContract]
	public struct FactoryMoveOnMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int FactoryId;
		[ProtoMember(4)] public bool IsReverse;
		[ProtoMember(5)] public int PrevMapIndex;
		[ProtoMember(6)] public int ChangedMapIndex;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FACTORY_MOVE_ON_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// Same layout again, with a deco id at tag 3.
	/// </summary>
	[ProtoContract]
	public struct DecoMoveOnMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int DecoId;
		[ProtoMember(4)] public bool IsReverse;
		[ProtoMember(5)] public int PrevMapIndex;
		[ProtoMember(6)] public int ChangedMapIndex;

        public int packet_id
        {
            get { return (int)ToClientPacketId.DECO_MOVE_ON_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// Tile move reply. Its layout differs from the other move replies: source and destination
	/// indexes come first at tags 3 and 4, then the tile id at 5 and the flag at 6, followed by two
	/// UserItem values.
	/// </summary>
	[ProtoContract]
	public struct TileMoveOnMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int SourceMapIndex;
		[ProtoMember(4)] public int DestMapIndex;
		[ProtoMember(5)] public int TileId;
		[ProtoMember(6)] public bool IsReverse;
		[ProtoMember(7)] public UserItem AcquiredTileItem;
		[ProtoMember(8)] public UserItem ChangedAcquiredTileItem;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TILE_MOVE_ON_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to finishing a factory build, returning the changed factory at tag 4.
	/// </summary>
	[ProtoContract]
	public struct FactoryBuildCompleteResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int FactoryId;
		[ProtoMember(4)] public UserFactoryOnMap ChangedFactoryOnMap;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FACTORY_BUILD_COMPLETE_RESPONSE; }
        }
	}

	/// <summary>
	/// House counterpart of the build-complete reply, returning the changed house at tag 4.
	/// </summary>
	[ProtoContract]
	public struct HouseBuildCompleteResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseId;
		[ProtoMember(4)] public UserHouseOnMap ChangedHouseOnMap;

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_BUILD_COMPLETE_RESPONSE; }
        }
	}

	/// <summary>
	/// Cash variant of the house build completion, with two UserCost values at tags 4 and 5 that
	/// push the house to tag 6.
	/// </summary>
	[ProtoContract]
	public struct HouseBuildCompleteWithCashResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseId;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;
		[ProtoMember(6)] public UserHouseOnMap ChangedHouseOnMap;

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_BUILD_COMPLETE_WITH_CASH_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to accepting a normal quest, returning it as UserRunningQuest at tag 4.
	/// </summary>
	[ProtoContract]
	public struct NormalQuestAcceptResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int QuestId;
		[ProtoMember(4)] public UserRunningQuest AcceptedQuest;

        public int packet_id
        {
            get { return (int)ToClientPacketId.NORMAL_QUEST_ACCEPT_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to a normal quest condition update: the quest id plus one condition index and its
	/// state, as ints.
	/// </summary>
	[ProtoContract]
	public struct NormalQuestConditionUpdateResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int QuestId;
		[ProtoMember(4)] public int CompleteConditionIndex;
		[ProtoMember(5)] public int CompleteConditionState;

        public int packet_id
        {
            get { return (int)ToClientPacketId.NORMAL_QUEST_CONDITION_UPDATE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to completing a normal quest: currencies, storage slot group lists, experience
	/// results, current coin and cash, and reward units at tags 3 to 12.
	/// </summary>
	[ProtoContract]
	public struct NormalQuestCompleteResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int QuestId;
		[ProtoMember(4)] public UserCost RewardCurrency;
		/// <summary>
		/// A list of generic UserStorageSlotGroup&lt;UserStorageSlot&gt; entries. The changed list
		/// at tag 7 is a separate list and does not have to match this one.
		/// </summary>
		[ProtoMember(5)] public List<UserStorageSlotGroup<UserStorageSlot>> UsedConditionStorageSlotGroupList = new List<UserStorageSlotGroup<UserStorageSlot>>();
		[ProtoMember(6)] public UserCost ChangedRewardCurrency;
		[ProtoMember(7)] public List<UserStorageSlotGroup<UserStorageSlot>> ChangedConditionStorageSlotGroupList = new List<UserStorageSlotGroup<UserStorageSlot>>();
		[ProtoMember(8)] public UserCharacterIncreaseExp UserCharacterIncreaseExp;
		[ProtoMember(9)] public UserHouseIncreaseExp UserHouseIncreaseExp;
		/// <summary>
		/// Current totals as int, sent next to the change records; an omitted value reads as 0.
		/// </summary>
		[ProtoMember(10)] public int CurrentCoin;
		[ProtoMember(11)] public int CurrentCash;
		[ProtoMember(12)] public List<RewardNormalTypeResultUnit> RewardUnitList = new List<RewardNormalTypeResultUnit>();
		/// <summary>
		/// Declared so the three list initializers run.
		/// </summary>
		public NormalQuestCompleteResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.NORMAL_QUEST_COMPLETE_RESPONSE; }
        }
	}

	/// <summary>
	/// Cash variant of quest completion. It has no storage slot group lists, and its used and
	/// reward currencies each come with a changed value at tags 4 to 7.
	/// </summary>
	[ProtoContract]
	public struct NormalQuestCompleteWithCashResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int QuestId;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost RewardCurrency;
		[ProtoMember(6)] public UserCost ChangedUsedCurrency;
		[ProtoMember(7)] public UserCost ChangedRewardCurrency;
		[ProtoMember(8)] public UserCharacterIncreaseExp UserCharacterIncreaseExp;
		[ProtoMember(9)] public UserHouseIncreaseExp UserHouseIncreaseExp;
		[ProtoMember(10)] public int CurrentCoin;
		[ProtoMember(11)] public int CurrentCash;
		[ProtoMember(12)] public List<RewardNormalTypeResultUnit> RewardUnitList = new List<RewardNormalTypeResultUnit>();
		public NormalQuestCompleteWithCashResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.NORMAL_QUEST_COMPLETE_WITH_CASH_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to cancelling a normal quest, echoing only the quest id.
	/// </summary>
	[ProtoContract]
	public struct NormalQuestCancelResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int QuestId;

        public int packet_id
        {
            get { return (int)ToClientPacketId.NORMAL_QUEST_CANCEL_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to accepting a house quest: the storage slot key, house id, the condition items and a
	/// tag value at tags 3 to 6.
	/// </summary>
	[ProtoContract]
	public struct HouseQuestAcceptResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseMapStorageSlotKey;
		[ProtoMember(4)] public int HouseId;
		[ProtoMember(5)] public List<UserItem> HouseQuestCondition = new List<UserItem>();
		[ProtoMember(6)] public int QuestConditionTag;
		public HouseQuestAcceptResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_QUEST_ACCEPT_RESPONSE; }
        }
	}

	/// <summary>
	/// Cash variant of accepting a house quest. Its tags 3 to 6 match the plain reply, and two
	/// UserCost values are added at tags 7 and 8.
	/// </summary>
	[ProtoContract]
	public struct HouseQuestAcceptWithCashResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseMapStorageSlotKey;
		[ProtoMember(4)] public int HouseId;
		[ProtoMember(5)] public List<UserItem> HouseQuestCondition = new List<UserItem>();
		[ProtoMember(6)] public int QuestConditionTag;
		[ProtoMember(7)] public UserCost UsedCurrency;
		[ProtoMember(8)] public UserCost ChangedCurrency;
		public HouseQuestAcceptWithCashResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_QUEST_ACCEPT_WITH_CASH_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to cancelling a house quest, including the time until the next quest as a TimeSpan.
	/// </summary>
	[ProtoContract]
	public struct HouseQuestCancelResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseMapStorageSlotKey;
		[ProtoMember(4)] public int HouseId;
		[ProtoMember(5)] public TimeSpan NextQuestAcquireLeftTime;

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_QUEST_CANCEL_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to completing a house quest. Its character experience member is named
	/// UserCharcaterIncreaseExp and sits at tag 10, while the normal quest replies use
	/// UserCharacterIncreaseExp at tag 8.
	/// </summary>
	[ProtoContract]
	public struct HouseQuestCompleteResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseMapStorageSlotKey;
		[ProtoMember(4)] public int HouseId;
		[ProtoMember(5)] public TimeSpan NextQuestAcquireLeftTime;
		[ProtoMember(6)] public UserCost AcquiredCurrency;
		[ProtoMember(7)] public UserCost ChangedCurrency;
		[ProtoMember(8)] public List<UserItem> UsedConditionResourceItems = new List<UserItem>();
		[ProtoMember(9)] public List<UserItem> ChangedConditionResourceItems = new List<UserItem>();
		[ProtoMember(10)] public UserCharacterIncreaseExp UserCharcaterIncreaseExp;
		[ProtoMember(11)] public UserHouseIncreaseExp UserHouseIncreaseExp;
		[ProtoMember(12)] public int CurrentCoin;
		[ProtoMember(13)] public int CurrentCash;
		/// <summary>
		/// Declared so the two resource item lists start empty.
		/// </summary>
		public HouseQuestCompleteResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_QUEST_COMPLETE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing cash shop event products.
	/// </summary>
	[ProtoContract]
	public struct CashShopEventListResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserCashShopEventProduct> CashShopEventProductList = new List<UserCashShopEventProduct>();
		public CashShopEventListResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.CASH_SHOP_EVENT_LIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to buying a cash shop product. Its fields and tags are the same as
	/// CashShopBuyCashInAppProductResponseV2; only packet_id tells the two apart.
	/// </summary>
	[ProtoContract]
	public struct CashShopBuyProductResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		/// <summary>
		/// Enum field sent as its number.
		/// </summary>
		[ProtoMember(3)] public CashShopProductTableTypes CashShopProductTableType;
		[ProtoMember(4)] public int CashShopProductId;
		[ProtoMember(5)] public int EventCashShopProductKey;
		/// <summary>
		/// Two currency lists with separate names. Nothing here ties an entry in one to a position
		/// in the other.
		/// </summary>
		[ProtoMember(6)] public List<UserCost> ChangeCurrencyList = new List<UserCost>();
		[ProtoMember(7)] public List<UserCost> ChangedResultCurrencyList = new List<UserCost>();
		[ProtoMember(8)] public List<RewardNormalTypeResultUnit> RewardUnitList = new List<RewardNormalTypeResultUnit>();
		public CashShopBuyProductResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.CASH_SHOP_BUY_PRODUCT_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing treasure event states. It has no Result enum.
	/// </summary>
	[ProtoContract]
	public struct TreasureEventListResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserTreasureEventState> TreasureEventStateList = new List<UserTreasureEventState>();
		public TreasureEventListResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.TREASURE_EVENT_LIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to starting a treasure. The event key is at tag 3 and the treasure id at tag 4.
	/// </summary>
	[ProtoContract]
	public struct TreasureStartResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int EventTreasureKey;
		[ProtoMember(4)] public int TreasureId;
		[ProtoMember(5)] public UserRunningTreasure UserRunningTreasure;
		[ProtoMember(6)] public UserCost UsedCurrency;
		[ProtoMember(7)] public UserCost ChangedResultCurrency;
		[ProtoMember(8)] public UserItem UsedResourceItem;
		[ProtoMember(9)] public UserItem ChangedResourceItem;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TREASURE_START_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to completing a treasure. The order is reversed from TreasureStartResponse: the
	/// treasure id is at tag 3 and the event key at tag 4, so code must not carry the start reply's
	/// tag positions over.
	/// </summary>
	[ProtoContract]
	public struct TreasureCompleteResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int TreasureId;
		[ProtoMember(4)] public int EventTreasureKey;
		[ProtoMember(5)] public int EventTreasureRepeatCount;
		[ProtoMember(6)] public List<RewardNormalTypeResultUnit> RewardUnitList = new List<RewardNormalTypeResultUnit>();
		public TreasureCompleteResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.TREASURE_COMPLETE_RESPONSE; }
        }
	}

	/// <summary>
	/// Cash variant of treasure success, carrying the treasure id and two UserCost values.
	/// </summary>
	[ProtoContract]
	public struct TreasureSuccessWithCashResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int TreasureId;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedResultCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TREASURE_SUCCESS_WITH_CASH_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing system notices as SystemNotice entries.
	/// </summary>
	[ProtoContract]
	public struct SystemNoticeResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<SystemNotice> NoticeList = new List<SystemNotice>();
		public SystemNoticeResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.SYSTEM_NOTICE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing system gifts as SystemGift entries.
	/// </summary>
	[ProtoContract]
	public struct SystemGiftResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<SystemGift> GiftList = new List<SystemGift>();
		public SystemGiftResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.SYSTEM_GIFT_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to claiming a gift. The reward is a single RewardNormalTypeResultUnit, not the list
	/// most other reward replies carry.
	/// </summary>
	[ProtoContract]
	public struct SystemGiftGetItemResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public RewardNormalTypeResultUnit RewardNormalTypeResultUnit;

        public int packet_id
        {
            get { return (int)ToClientPacketId.SYSTEM_GIFT_GETITEM_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to a gift check: a count and the last gift key.
	/// </summary>
	[ProtoContract]
	public struct SystemGiftCheckResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int GiftCount;
		[ProtoMember(4)] public long LastGiftKey;

        public int packet_id
        {
            get { return (int)ToClientPacketId.SYSTEM_GIFT_CHECK_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing merchant wanderer quests, plus a TimeSpan at tag 4.
	/// </summary>
	[ProtoContract]
	public struct MerchantWandererQuestListResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserMerchantWandererQuest> QuestList = new List<UserMerchantWandererQuest>();
		[ProtoMember(4)] public TimeSpan MerchantWandererLeftTime;
		public MerchantWandererQuestListResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.MERCHANT_WANDERER_QUEST_LIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply with only the result code and the transaction serial.
	/// </summary>
	[ProtoContract]
	public struct MerchantWandererWalkOutResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id
        {
            get { return (int)ToClientPacketId.MERCHANT_WANDERER_WALK_OUT_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to completing a merchant wanderer quest: the quest id, the used and changed trade item
	/// lists, and reward units.
	/// </summary>
	[ProtoContract]
	public struct MerchantWandererQuestCompleteResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int QuestId;
		[ProtoMember(4)] public List<UserItem> UseTradeItemList = new List<UserItem>();
		[ProtoMember(5)] public List<UserItem> ChangedUseTradeItemList = new List<UserItem>();
		[ProtoMember(6)] public List<RewardNormalTypeResultUnit> RewardUnitList = new List<RewardNormalTypeResultUnit>();
		public MerchantWandererQuestCompleteResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.MERCHANT_WANDERER_QUEST_COMPLETE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to starting a merchant wanderer house upgrade. Its packet_id is
	/// MERCHANT_WANDERER_HOUSE_UPGRADE_RESPONSE, without START in the name.
	/// </summary>
	[ProtoContract]
	public struct MerchantWandererHouseUpgradeStartResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int UpgradeMerchantWandererHouseTargetLevel;
		[ProtoMember(4)] public TimeSpan UpgradeMerchantWandererHouseLeftTime;
		[ProtoMember(5)] public UserCost UsedCurrency;
		[ProtoMember(6)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.MERCHANT_WANDERER_HOUSE_UPGRADE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to finishing that upgrade, holding only the new level.
	/// </summary>
	[ProtoContract]
	public struct MerchantWandererHouseUpgradeCompleteResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int MerchantWandererHouseLevel;

        public int packet_id
        {
            get { return (int)ToClientPacketId.MERCHANT_WANDERER_HOUSE_UPGRADE_COMPLETE_RESPONSE; }
        }
	}

	/// <summary>
	/// Cash variant of finishing the upgrade: the level plus two UserCost values.
	/// </summary>
	[ProtoContract]
	public struct MerchantWandererHouseUpgradeCompleteWithCashResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int MerchantWandererHouseLevel;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.MERCHANT_WANDERER_HOUSE_UPGRADE_COMPLETE_WITH_CASH_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to claiming a daily reward: month and day ints, a TimeSpan and reward units.
	/// </summary>
	[ProtoContract]
	public struct DailyRewardEventGetItemResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		/// <summary>
		/// Month and day are plain ints, and no range is checked here.
		/// </summary>
		[ProtoMember(3)] public int DailyRewardMonth;
		[ProtoMember(4)] public int DailyRewardDay;
		[ProtoMember(5)] public TimeSpan DailyRewardNextTime;
		[ProtoMember(6)] public List<RewardNormalTypeResultUnit> RewardUnitList = new List<RewardNormalTypeResultUnit>();
		public DailyRewardEventGetItemResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.DAILY_REWARD_EVENT_GETITEM_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to a daily reward check. It repeats the claim reply's first three fields and replaces
	/// the reward list with a last month and a day count at tags 6 and 7.
	/// </summary>
	[ProtoContract]
	public struct DailyRewardEventCheckResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int DailyRewardMonth;
		[ProtoMember(4)] public int DailyRewardDay;
		[ProtoMember(5)] public TimeSpan DailyRewardNextTime;
		[ProtoMember(6)] public int LastRewardMonth;
		[ProtoMember(7)] public int LastRewardDayCount;

        public int packet_id
        {
            get { return (int)ToClientPacketId.DAILY_REWARD_EVENT_CHECK_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply for option state: a user key, a push-ignore flag and a list of BenderTypes at tag 5.
	/// Its packet_id is OPTION_RESPONSE.
	/// </summary>
	[ProtoContract]
	public struct OptionStateResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public long UserKey;
		[ProtoMember(4)] public bool IsIgnorePush;
		/// <summary>
		/// A list of enum values, each sent as its number.
		/// </summary>
		[ProtoMember(5)] public List<BenderTypes> LoginList = new List<BenderTypes>();
		public OptionStateResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.OPTION_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to a push option change, holding only the user key. Its packet_id is
	/// OPTION_PUSH_RESPONSE.
	/// </summary>
	[ProtoContract]
	public struct OptionDevicePushResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public long UserKey;

        public int packet_id
        {
            get { return (int)ToClientPacketId.OPTION_PUSH_RESPONSE; }
        }
	}

	/// <summary>
	/// One of four account-link replies with the same layout, a user key at tag 3; only packet_id
	/// sets them apart.
	/// </summary>
	[ProtoContract]
	public struct AccountGoogleRegeditResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public long UserKey;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_GOOGLE_REGEDIT_RESPONSE; }
        }
	}

	/// <summary>
	/// Same layout as the link reply above; its packet_id marks the unlink.
	/// </summary>
	[ProtoContract]
	public struct AccountGoogleUnRegeditResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public long UserKey;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_GOOGLE_UNREGEDIT_RESPONSE; }
        }
	}

	/// <summary>
	/// Same layout; the packet_id is the Facebook link id.
	/// </summary>
	[ProtoContract]
	public struct AccountFacebookRegeditResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public long UserKey;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_FACEBOOK_REGEDIT_RESPONSE; }
        }
	}

	/// <summary>
	/// Same layout; the packet_id is the Facebook unlink id.
	/// </summary>
	[ProtoContract]
	public struct AccountFacebookUnRegeditResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public long UserKey;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_FACEBOOK_UNREGEDIT_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to a user name change: the new name and current cash. Its packet_id is
	/// ACCOUNT_CHANGE_USER_NAME_RESPONSE.
	/// </summary>
	[ProtoContract]
	public struct ChangeUserNameResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
			/// <summary>
			/// INVALID_NICK_NAME is read as FORBIDDEN here.
			/// </summary>
			FORBIDDEN = (int)ErrorNumbers.INVALID_NICK_NAME,
			/// <summary>
			/// NICK_NAME_ALREADY_EXIST is read as DUPLICATE. Other codes have no name and fall
			/// outside these three members.
			/// </summary>
			DUPLICATE = (int)ErrorNumbers.NICK_NAME_ALREADY_EXIST,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public string ChangedUserName;
		[ProtoMember(4)] public int CurrentCash;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_CHANGE_USER_NAME_RESPONSE; }
        }
	}

	/// <summary>
	/// Town name change reply, shaped like the user name reply but with only a success name in its
	/// enum.
	/// </summary>
	[ProtoContract]
	public struct ChangeTownNameResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public string ChangedTownName;
		[ProtoMember(4)] public int CurrentCash;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_CHANGE_TOWN_NAME_RESPONSE; }
        }
	}

	/// <summary>
	/// Gender change reply. The new gender is an enum sent as its number.
	/// </summary>
	[ProtoContract]
	public struct ChangeGenderResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public CharacterGender ChangedGender;
		[ProtoMember(4)] public int CurrentCash;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_CHANGE_GENDER_RESPONSE; }
        }
	}

	/// <summary>
	/// Personality change reply. The new value is an int, not an enum.
	/// </summary>
	[ProtoContract]
	public struct ChangePersonalityResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int ChangedPersonality;
		[ProtoMember(4)] public int CurrentCash;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_CHANGE_PERSONALITY_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to changing the self introduction, echoing the new text at tag 3.
	/// </summary>
	[ProtoContract]
	public struct ChangeSelfIntroductionResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
			/// <summary>
			/// INVALID_INPUT_PARAMETER is named FORBIDDEN here, while AccessInfoResponse names the
			/// same code UserKeyInvalid.
			/// </summary>
			FORBIDDEN = (int)ErrorNumbers.INVALID_INPUT_PARAMETER,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public string ChangedSelfIntroduce;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_CHANGE_SELF_INTRODUCTION_RESPONSE; }
        }
	}

	/// <summary>
	/// Avatar change reply with six separate int part types at tags 3 to 8. ChangeAvataResponseV2
	/// carries its changes as a list instead.
	/// </summary>
	[ProtoContract]
	public struct ChangeAvataResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int ChangedHairType;
		[ProtoMember(4)] public int ChangedFaceType;
		[ProtoMember(5)] public int ChangedDressType;
		[ProtoMember(6)] public int ChangedHatType;
		[ProtoMember(7)] public int ChangedGlassesType;
		[ProtoMember(8)] public int ChangedWeaponType;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_CHANGE_AVATA_RESPONSE; }
        }
	}

	/// <summary>
	/// Coupon reward reply with only the result code and the transaction serial.
	/// </summary>
	[ProtoContract]
	public struct CouponGetItemResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id
        {
            get { return (int)ToClientPacketId.COUPON_REWARD_GETITEM_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to selling a tile from the map: the map index, the tile id and two UserCost values.
	/// </summary>
	[ProtoContract]
	public struct TileSellFromMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int MapIndex;
		[ProtoMember(4)] public int SellTileId;
		[ProtoMember(5)] public UserCost AcquireCurrency;
		[ProtoMember(6)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TILE_SELL_FROM_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// Deco counterpart of selling from the map, with the same tags.
	/// </summary>
	[ProtoContract]
	public struct DecoSellFromMapResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int MapIndex;
		[ProtoMember(4)] public int SellDecoId;
		[ProtoMember(5)] public UserCost AcquireCurrency;
		[ProtoMember(6)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.DECO_SELL_FROM_MAP_RESPONSE; }
        }
	}

	/// <summary>
	/// Friend request reply with no payload beyond the two standard fields.
	/// </summary>
	[ProtoContract]
	public struct FriendUserHopeResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
			/// <summary>
			/// The member names here map to the ErrorNumbers shown, not to codes that share their
			/// names. For example, a ResultNumber of FRIEND_HOPE_WAIT compares equal to
			/// (int)Result.FriendOverFlow.
			/// </summary>
			AlreadyFriend = (int)ErrorNumbers.FRIEND_HOPE_LIMIT_OVER,
			DoneFriends = (int)ErrorNumbers.FRIEND_LIMIT_OVER,
			FriendOverFlow = (int)ErrorNumbers.FRIEND_HOPE_WAIT,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_HOPE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing friend requests as UserFriendHopeList entries.
	/// </summary>
	[ProtoContract]
	public struct FriendUserHopeListViewResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserFriendHopeList> UserFriendHopeList = new List<UserFriendHopeList>();
		public FriendUserHopeListViewResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_HOPE_LIST_VIEW_RESPONSE; }
        }
	}

	/// <summary>
	/// Friend request confirm reply. Two of its names are shared with FriendUserHopeResponse.
	/// </summary>
	[ProtoContract]
	public struct FriendUserHopeConfirmResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
			DoneFriends = (int)ErrorNumbers.FRIEND_LIMIT_OVER,
			/// <summary>
			/// FriendOverFlow maps to FRIEND_MY_LIMIT_OVER here but to FRIEND_HOPE_WAIT in
			/// FriendUserHopeResponse. Always compare against the enum of the packet being read.
			/// </summary>
			FriendOverFlow = (int)ErrorNumbers.FRIEND_MY_LIMIT_OVER,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_HOPE_CONFIRM_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to claiming friend accept rewards as a list of reward units. It has no Result enum.
	/// </summary>
	[ProtoContract]
	public struct FriendUserAcceptGetItemResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<RewardNormalTypeResultUnit> RewardUnitList = new List<RewardNormalTypeResultUnit>();
		public FriendUserAcceptGetItemResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_ACCEPT_GETITEM_RESPONSE; }
        }
	}

	/// <summary>
	/// Friend give-item reply with only the two standard fields.
	/// </summary>
	[ProtoContract]
	public struct FriendUserGiveItemResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_GIVE_ITEM_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to a friend nomination, holding only current cash.
	/// </summary>
	[ProtoContract]
	public struct FriendUserNominationResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int CurrentCash;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_NOMINATION_RESPONSE; }
        }
	}

	/// <summary>
	/// Nomination check reply: a count, a reward list and a bool. The bool member is named
	/// isNominationUse, in lower case.
	/// </summary>
	[ProtoContract]
	public struct FriendUserNominationCheckResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int NominationCount;
		[ProtoMember(4)] public List<UserFriendNominationRewardList> NominationRewardList = new List<UserFriendNominationRewardList>();
		[ProtoMember(5)] public bool isNominationUse;
		public FriendUserNominationCheckResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_NOMINATION_CHECK_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to claiming nomination rewards as reward units.
	/// </summary>
	[ProtoContract]
	public struct FriendUserNominationGetItemResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<RewardNormalTypeResultUnit> RewardUnitList = new List<RewardNormalTypeResultUnit>();
		public FriendUserNominationGetItemResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_NOMINATION_GETITEM_RESPONSE; }
        }
	}

	/// <summary>
	/// Friend removal reply. Its enum adds one failure name.
	/// </summary>
	[ProtoContract]
	public struct FriendUserRemoveResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
			/// <summary>
			/// FRIEND_USER_INVALID_INFO is named NO_FRIENDS for this packet only.
			/// </summary>
			NO_FRIENDS = (int)ErrorNumbers.FRIEND_USER_INVALID_INFO,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_REMOVE_RESPONSE; }
        }
	}

	/// <summary>
	/// Guest book write reply with two UserCost values. Its packet_id is
	/// FRIEND_USER_GUESTBOOK_RESPONSE, without WRITE in the name.
	/// </summary>
	[ProtoContract]
	public struct FriendUserGuestBookWriteResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost UsedCurrency;
		[ProtoMember(4)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_GUESTBOOK_RESPONSE; }
        }
	}

	/// <summary>
	/// Help-giving reply with two UserCost values. Its packet_id is FRIEND_USER_GIVE_HELP_RESPONSE,
	/// without MAND.
	/// </summary>
	[ProtoContract]
	public struct FriendUserMandGiveHelpResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost AcquireCurrency;
		[ProtoMember(4)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_GIVE_HELP_RESPONSE; }
        }
	}

	/// <summary>
	/// Help-giving check reply: a TimeSpan and a bool at tags 3 and 4.
	/// </summary>
	[ProtoContract]
	public struct FriendUserMandGiveHelpCheckResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public TimeSpan HelpTime;
		[ProtoMember(4)] public bool IsHelpCheck;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_GIVE_HELP_CHECK_RESPONSE; }
        }
	}

	/// <summary>
	/// Help-accepting reply carrying two UserCost values. It has no Result enum.
	/// </summary>
	[ProtoContract]
	public struct FriendUserMandAcceptHelpResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost AcquireCurrency;
		[ProtoMember(4)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_ACCEPT_HELP_RESPONSE; }
        }
	}

	/// <summary>
	/// Friend count reply: current and maximum counts plus a nomination key. Its success name is
	/// spelled Success, in mixed case.
	/// </summary>
	[ProtoContract]
	public struct FriendUserNowInfoResponse : IToClientWithUser
	{
		public enum Result
		{
			Success = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		/// <summary>
		/// Two ints with no check here that the current count stays within the maximum.
		/// </summary>
		[ProtoMember(3)] public int NowFriendCount;
		[ProtoMember(4)] public int MaxFriendCount;
		[ProtoMember(5)] public long NominationKey;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_NOW_FRIEND_INFO_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to opening a sudden event, echoing one int id.
	/// </summary>
	[ProtoContract]
	public struct SuddenEventOpenResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int EventOpenId;

        public int packet_id
        {
            get { return (int)ToClientPacketId.SUDDEN_EVENT_OPEN_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to checking whether a sudden event is open. An omitted isOpen reads as false.
	/// </summary>
	[ProtoContract]
	public struct SuddenEventIsOpenCheckResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public bool isOpen;

        public int packet_id
        {
            get { return (int)ToClientPacketId.SUDDEN_EVENT_IS_OPEN_CHECK_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to checking the merchant wanderer's arrival: a TimeSpan and a
	/// MerchantWandererOpenTypes value sent as its number.
	/// </summary>
	[ProtoContract]
	public struct MerchantWandererComingCheckResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public TimeSpan MerchantWandererComeTime;
		[ProtoMember(4)] public MerchantWandererOpenTypes MerchantWandereOpenType;

        public int packet_id
        {
            get { return (int)ToClientPacketId.MERCHANT_WANDERER_COMING_CHECK_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to raising the friend limit, returning current cash and the new maximum.
	/// </summary>
	[ProtoContract]
	public struct FriendUserMaxCountPlusResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int CurrentCash;
		[ProtoMember(4)] public int MaxFriendCount;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_MAX_COUNT_PLUS_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to starting a treasure hall upgrade: the hall data at tag 3 and two UserCost values.
	/// </summary>
	[ProtoContract]
	public struct TreasureHallUpgradeStartResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserTreasureHallData TreasureHall;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TREASURE_HALL_UPGRADE_START_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to finishing the treasure hall upgrade, holding only the hall data.
	/// </summary>
	[ProtoContract]
	public struct TreasureHallUpgradeCompleteResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserTreasureHallData TreasureHall;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TREASURE_HALL_UPGRADE_COMPLETE_RESPONSE; }
        }
	}

	/// <summary>
	/// Cash variant of finishing the upgrade, with the same tags as the start reply.
	/// </summary>
	[ProtoContract]
	public struct TreasureHallUpgradeCompleteWithCashResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserTreasureHallData TreasureHall;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TREASURE_HALL_UPGRADE_COMPLETE_WITH_CASH_RESPONSE; }
        }
	}

	/// <summary>
	/// Single house gacha purchase with currency, returning one result unit at tag 6.
	/// </summary>
	[ProtoContract]
	public struct HouseGachaShopBuyWithCurrencyForSingleResponse : IToClientWithUser
	{
		public enum Result
		{
			Success = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseGachaShopProductUid;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;
		[ProtoMember(6)] public RewardNormalTypeResultUnit HouseGachaResultUnit;

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_GACHA_SHOP_BUY_WITH_CURRENCY_FOR_SINGLE_RESPONSE; }
        }
	}

	/// <summary>
	/// Multiple purchase version of the reply above. Its results are a list at tag 6, so the two
	/// replies cannot share decoding code for that field.
	/// </summary>
	[ProtoContract]
	public struct HouseGachaShopBuyWithCurrencyForMultiResponse : IToClientWithUser
	{
		public enum Result
		{
			Success = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseGachaShopProductUid;
		[ProtoMember(4)] public UserCost UsedCurrency;
		[ProtoMember(5)] public UserCost ChangedCurrency;
		[ProtoMember(6)] public List<RewardNormalTypeResultUnit> HouseGachaResultUnitList = new List<RewardNormalTypeResultUnit>();
		/// <summary>
		/// Declared so the result list starts empty.
		/// </summary>
		public HouseGachaShopBuyWithCurrencyForMultiResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_GACHA_SHOP_BUY_WITH_CURRENCY_FOR_MULTI_RESPONSE; }
        }
	}

	/// <summary>
	/// Gacha purchase paid with a consumable item. A ConsumableItemConsumUnit at tag 4 takes the
	/// place of the currency fields.
	/// </summary>
	[ProtoContract]
	public struct HouseGachaShopBuyWithConsumableItemResponse : IToClientWithUser
	{
		public enum Result
		{
			Success = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseGachaShopProductUid;
		[ProtoMember(4)] public ConsumableItemConsumUnit ConsumableItemConsumUnit;
		[ProtoMember(5)] public RewardNormalTypeResultUnit HouseGachaResultUnit;

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_GACHA_SHOP_BUY_WITH_CONSUMABLE_ITEM_RESPONSE; }
        }
	}

	/// <summary>
	/// Free gacha pull reply, returning the remaining cooldown slot at tag 4 and the result unit at
	/// tag 5.
	/// </summary>
	[ProtoContract]
	public struct HouseGachaShopBuyWithFreeResponse : IToClientWithUser
	{
		public enum Result
		{
			Success = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int HouseGachaShopProductUid;
		[ProtoMember(4)] public UserCoolDownSlotData LeftHouseGachaFreeCoolDownSlot;
		[ProtoMember(5)] public RewardNormalTypeResultUnit HouseGachaResultUnit;

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_GACHA_SHOP_BUY_WITH_FREE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to using a normal storage-type consumable: the consume record and one reward unit.
	/// </summary>
	[ProtoContract]
	public struct ConsumableItemUseNormalStorageTypeResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public ConsumableItemConsumUnit ConsumableItemConsumUnit;
		[ProtoMember(4)] public RewardNormalTypeResultUnit RewardResultUnit;

        public int packet_id
        {
            get { return (int)ToClientPacketId.CONSUMABLE_ITEM_USE_NORMAL_STORAGE_TYPE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to using a house experience consumable, returning a UserHouseIncreaseExp.
	/// </summary>
	[ProtoContract]
	public struct ConsumableItemUseHouseExpTypeResponse : IToClientWithUser
	{
		public enum Result
		{
			Success = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public ConsumableItemConsumUnit ConsumableItemConsumUnit;
		[ProtoMember(4)] public UserHouseIncreaseExp HouseIncreaseExp;

        public int packet_id
        {
            get { return (int)ToClientPacketId.CONSUMABLE_ITEM_USE_HOUSE_EXP_TYPE_RESPONSE; }
        }
	}

	/// <summary>
	/// Character experience counterpart of the reply above, returning a UserCharacterIncreaseExp at
	/// tag 4.
	/// </summary>
	[ProtoContract]
	public struct ConsumableItemUseCharacterExpTypeResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public ConsumableItemConsumUnit ConsumableItemConsumUnit;
		[ProtoMember(4)] public UserCharacterIncreaseExp CharacterIncreaseExp;

        public int packet_id
        {
            get { return (int)ToClientPacketId.CONSUMABLE_ITEM_USE_CHARACTER_EXP_TYPE_RESPONSE; }
        }
	}

	/// <summary>
	/// Account deletion reply with only the two standard fields.
	/// </summary>
	[ProtoContract]
	public struct DeleteAccountResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id
        {
            get { return (int)ToClientPacketId.DELETE_ACCOUNT_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to moving selected tiles into inventory, listing the changed items.
	/// </summary>
	[ProtoContract]
	public struct TileSelectMoveInventoryResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserItem> ChangedTileItem = new List<UserItem>();
		public TileSelectMoveInventoryResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.TILE_SELECT_MOVE_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Deco counterpart of the selected move, with the same layout.
	/// </summary>
	[ProtoContract]
	public struct DecoSelectMoveInventoryResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserItem> ChangedDecoItem = new List<UserItem>();
		public DecoSelectMoveInventoryResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.DECO_SELECT_MOVE_INVENTORY_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to buying costume items, listing the changed CostumeItemData entries.
	/// </summary>
	[ProtoContract]
	public struct CostumeItemBuyResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<CostumeItemData> ChangedCostumeItemDataList = new List<CostumeItemData>();
		public CostumeItemBuyResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.COSTUME_ITEM_BUY_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing purchased costume parts as six List&lt;long&gt; fields at tags 3 to 8, one
	/// list per part kind.
	/// </summary>
	[ProtoContract]
	public struct CostumeItemListResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<long> DressBuyList = new List<long>();
		[ProtoMember(4)] public List<long> HairBuyList = new List<long>();
		[ProtoMember(5)] public List<long> FaceBuyList = new List<long>();
		[ProtoMember(6)] public List<long> GlassesBuyList = new List<long>();
		[ProtoMember(7)] public List<long> WeaponBuyList = new List<long>();
		[ProtoMember(8)] public List<long> HatBuyList = new List<long>();
		/// <summary>
		/// Declared so all six lists start empty rather than null.
		/// </summary>
		public CostumeItemListResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.COSTUME_ITEM_LIST_RESPONSE; }
        }
	}

	/// <summary>
	/// List-based version of the avatar change reply. Its packet_id is the _V2 id, separate from
	/// ChangeAvataResponse.
	/// </summary>
	[ProtoContract]
	public struct ChangeAvataResponseV2 : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<UserAvataChangeData> ChangedAvataList = new List<UserAvataChangeData>();
		public ChangeAvataResponseV2() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCOUNT_CHANGE_AVATA_RESPONSE_V2; }
        }
	}

	/// <summary>
	/// Reply holding total and today visit counts as ints.
	/// </summary>
	[ProtoContract]
	public struct UserVisitCountResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int TotalCount;
		[ProtoMember(4)] public int TodayCount;

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_VISIT_COUNT_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing achievements: the completed list at tag 3, a BitList getter over it, and
	/// achievement items at tag 4.
	/// </summary>
	[ProtoContract]
	public struct UserGameDataAchievementListResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<long> AchievementCompleteList = new List<long>();

		// 완료한 업적 번호 - 1 의 비트
		public SyleRen.BitList AchievementCompleteBitList
		{
			// Not serialized; it builds a new SyleRen.BitList from AchievementCompleteList on each
			// read.
			get { return new SyleRen.BitList(AchievementCompleteList); }
		}
		/// <summary>
		/// Tag 4 is declared after the getter, but only the number decides its place in the
		/// message.
		/// </summary>
		[ProtoMember(4)] public List<AchievementItem> AchievementList = new List<AchievementItem>();
		public UserGameDataAchievementListResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACHIEVEMENT_LIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to completing achievements, carrying two UserCost values and reward units. Its
	/// packet_id is ACHIEVEMENT_COMPLETE_RESPONSE.
	/// </summary>
	[ProtoContract]
	public struct CompleteAchievementListResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost RewardCurrency;
		[ProtoMember(4)] public UserCost ChangedRewardCurrency;
		[ProtoMember(5)] public List<RewardNormalTypeResultUnit> RewardUnitList = new List<RewardNormalTypeResultUnit>();
		public CompleteAchievementListResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACHIEVEMENT_COMPLETE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply echoing the chosen achievement id as an int.
	/// </summary>
	[ProtoContract]
	public struct AchievementChoiceResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int AchievementUid;

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACHIEVEMENT_CHOICE_RESPONSE; }
        }
	}

	/// <summary>
	/// Mini game check reply: a MiniGame list and a reset TimeSpan. Its packet_id is
	/// MINI_GAME_REWARD_CHECK_RESPONSE.
	/// </summary>
	[ProtoContract]
	public struct MiniGameCheckResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public List<MiniGame> MiniGameList = new List<MiniGame>();
		[ProtoMember(4)] public TimeSpan NextInitTime;
		public MiniGameCheckResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.MINI_GAME_REWARD_CHECK_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to completing a mini game: the MiniGame state, reward units and the next reset
	/// TimeSpan.
	/// </summary>
	[ProtoContract]
	public struct MiniGameCompleteResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public MiniGame MiniGame;
		[ProtoMember(4)] public List<RewardNormalTypeResultUnit> RewardUnitList = new List<RewardNormalTypeResultUnit>();
		[ProtoMember(5)] public TimeSpan NextInitTime;
		public MiniGameCompleteResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.MINI_GAME_COMPLETE_RESPONSE; }
        }
	}

	/// <summary>
	/// Point check reply holding Point, RemainPoint and a TimeSpan at tags 3 to 5. Its packet_id is
	/// COLLECT_POINT_CHECK_RESPONSE.
	/// </summary>
	[ProtoContract]
	public struct DandelionPointCheckResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int Point;
		[ProtoMember(4)] public int RemainPoint;
		[ProtoMember(5)] public TimeSpan NextInitTime;

        public int packet_id
        {
            get { return (int)ToClientPacketId.COLLECT_POINT_CHECK_RESPONSE; }
        }
	}

	/// <summary>
	/// Point gain reply with the same layout as the check reply. Its packet_id is
	/// COLLECT_GET_POINT_RESPONSE.
	/// </summary>
	[ProtoContract]
	public struct DandelionGetPointResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int Point;
		[ProtoMember(4)] public int RemainPoint;
		[ProtoMember(5)] public TimeSpan NextInitTime;

        public int packet_id
        {
            get { return (int)ToClientPacketId.COLLECT_GET_POINT_RESPONSE; }
        }
	}

	/// <summary>
	/// Trade reply. RemainPoint is at tag 6 here, but at tag 4 in the two point replies above,
	/// because the reward list and time fill tags 4 and 5.
	/// </summary>
	[ProtoContract]
	public struct DandelionTradeResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int Point;
		[ProtoMember(4)] public List<RewardNormalTypeResultUnit> RewardUnitList = new List<RewardNormalTypeResultUnit>();
		[ProtoMember(5)] public TimeSpan NextInitTime;
		[ProtoMember(6)] public int RemainPoint;
		public DandelionTradeResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.COLLECT_TRADE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to selling a resource item directly: two UserCost values and the resulting UserItem.
	/// </summary>
	[ProtoContract]
	public struct ResourceItemSellResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost AcquireCurrency;
		[ProtoMember(4)] public UserCost ChangedCurrency;
		[ProtoMember(5)] public UserItem ResourceItem;

        public int packet_id
        {
            get { return (int)ToClientPacketId.RESOURCE_ITEM_SELL_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply echoing the selected town hall uid as an int.
	/// </summary>
	[ProtoContract]
	public struct TownHallSelectUidResponse : IToClientWithUser
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public int TownHallUid;

        public int packet_id
        {
            get { return (int)ToClientPacketId.TOWN_HALL_SELECT_UID_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to buying a house set: one UserCost and a list of UserRewardSlot entries.
	/// </summary>
	[ProtoContract]
	public struct HouseSetShopBuyResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public UserCost ChangedCurrency;
		[ProtoMember(4)] public List<UserRewardSlot> UserRewardSlotList = new List<UserRewardSlot>();
		public HouseSetShopBuyResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.HOUSE_SET_SHOP_BUY_RESPONSE; }
        }
	}

	/// <summary>
	/// Device info reply with only the two standard fields.
	/// </summary>
	[ProtoContract]
	public struct UserDeviceMiscResponse : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id
        {
            get { return (int)ToClientPacketId.USER_DEVICE_MISC_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply to refreshing the user token. It implements IToClientPacketData, so it has no
	/// TransactionSerial, and its payload starts at tag 2. Its packet_id is
	/// LOGIN_ACCOUNT_REFRESH_USER_TOKEN, without _RESPONSE.
	/// </summary>
	[ProtoContract]
	public struct LoginAccountRefreshUserTokenResponse : IToClientPacketData
	{
		public enum ResultCode
		{
			Success = (int)ErrorNumbers.SUCCESS,
			/// <summary>
			/// Fail maps to USER_NOT_EXIST, the same code LoginAccountResponse names
			/// NotFoundAccount.
			/// </summary>
			Fail = (int)ErrorNumbers.USER_NOT_EXIST,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long UserKey;
		[ProtoMember(3)] public string AccountUUID;
		[ProtoMember(4)] public long ServiceSerial;

        public int packet_id
        {
            get { return (int)ToClientPacketId.LOGIN_ACCOUNT_REFRESH_USER_TOKEN; }
        }
	}

	/// <summary>
	/// Reply holding only the result code, with no payload and no transaction serial.
	/// </summary>
	[ProtoContract]
	public struct AccessInfoRelocationResponse : IToClientPacketData
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }

        public int packet_id
        {
            get { return (int)ToClientPacketId.ACCESS_INFO_RELOCATION_RESPONSE; }
        }
	}

	/// <summary>
	/// In-app cash purchase reply. Its layout is the same as CashShopBuyProductResponse, tag for
	/// tag, and only packet_id distinguishes it.
	/// </summary>
	[ProtoContract]
	public struct CashShopBuyCashInAppProductResponseV2 : IToClientWithUser
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long TransactionSerial { get; set; }
		[ProtoMember(3)] public CashShopProductTableTypes CashShopProductTableType;
		[ProtoMember(4)] public int CashShopProductId;
		[ProtoMember(5)] public int EventCashShopProductKey;
		[ProtoMember(6)] public List<UserCost> ChangeCurrencyList = new List<UserCost>();
		[ProtoMember(7)] public List<UserCost> ChangedResultCurrencyList = new List<UserCost>();
		[ProtoMember(8)] public List<RewardNormalTypeResultUnit> RewardUnitList = new List<RewardNormalTypeResultUnit>();
		/// <summary>
		/// Declared so the three lists start empty.
		/// </summary>
		public CashShopBuyCashInAppProductResponseV2() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.CASH_SHOP_BUY_CASH_IN_APP_RESPONSE_V2; }
        }
	}

	/// <summary>
	/// First of the IToClientWithHttp replies, which carry no TransactionSerial and put their
	/// payload at tag 2. This one lists the user's friends.
	/// </summary>
	[ProtoContract]
	public struct FriendUserMyFriendResponse : IToClientWithHttp
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public List<UserFriendMyFriendList> MyFriendList = new List<UserFriendMyFriendList>();
		public FriendUserMyFriendResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_MY_FRIEND_RESPONSE; }
        }
	}

	/// <summary>
	/// Friend search reply listing UserFriendSearchList entries at tag 2.
	/// </summary>
	[ProtoContract]
	public struct FriendUserSearchResponse : IToClientWithHttp
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public List<UserFriendSearchList> FriendSearchList = new List<UserFriendSearchList>();
		public FriendUserSearchResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_SEARCH_RESPONSE; }
        }
	}

	/// <summary>
	/// Same shape as the search reply, with its own packet_id. That constant is spelled
	/// FRIEND_USER_SEARCH_NOMIATION_RESPONSE and must be matched as written.
	/// </summary>
	[ProtoContract]
	public struct FriendUserSearchNominationResponse : IToClientWithHttp
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public List<UserFriendSearchList> FriendSearchList = new List<UserFriendSearchList>();
		public FriendUserSearchNominationResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_SEARCH_NOMIATION_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply carrying a friend's town data as a raw byte array at tag 2. Nothing here decodes it,
	/// and it reads as null if omitted.
	/// </summary>
	[ProtoContract]
	public struct FriendUserTownInfoResponse : IToClientWithHttp
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public byte[] UserTownInfomationBytes;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_TOWN_INFO_RESPONSE; }
        }
	}

	/// <summary>
	/// Guest book read reply. The list member is named FriendSearchList but holds
	/// UserFriendGuestBookList entries, and its packet_id is FRIEND_USER_GUESTBOOK_READ_RESPONSE.
	/// </summary>
	[ProtoContract]
	public struct FriendUserSearchGuestBookResponse : IToClientWithHttp
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public List<UserFriendGuestBookList> FriendSearchList = new List<UserFriendGuestBookList>();
		public FriendUserSearchGuestBookResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_GUESTBOOK_READ_RESPONSE; }
        }
	}

	/// <summary>
	/// Guest book removal reply with only the result code.
	/// </summary>
	[ProtoContract]
	public struct FriendUserRemoveGuestBookResponse : IToClientWithHttp
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_GUESTBOOK_REMOVE_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply listing friends' accept-help check entries at tag 2.
	/// </summary>
	[ProtoContract]
	public struct FriendUserMandAcceptHelpCheckListResponse : IToClientWithHttp
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public List<UserFriendMandAcceptHelpList> FriendMandAcceptHelpList = new List<UserFriendMandAcceptHelpList>();
		public FriendUserMandAcceptHelpCheckListResponse() { }

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_ACCEPT_HELP_CHECK_LIST_RESPONSE; }
        }
	}

	/// <summary>
	/// Guest book count reply: the last key as a long and a count as an int. It has no Result enum.
	/// </summary>
	[ProtoContract]
	public struct FriendUserSearchGuestBookCountResponse : IToClientWithHttp
	{
		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public long LastGuestBookKey;
		[ProtoMember(3)] public int GuestBookCount;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_GUESTBOOK_COUNT_RESPONSE; }
        }
	}

	/// <summary>
	/// Reply carrying one friend's info as a single UserFriendSearchList value. The member is named
	/// friendUserInfo, in lower case.
	/// </summary>
	[ProtoContract]
	public struct FriendUserInfoResponse : IToClientWithHttp
	{
		public enum Result
		{
			SUCCESS = (int)ErrorNumbers.SUCCESS,
		}

		[ProtoMember(1)] public int ResultNumber { get; set; }
		[ProtoMember(2)] public UserFriendSearchList friendUserInfo;

        public int packet_id
        {
            get { return (int)ToClientPacketId.FRIEND_USER_INFO_RESPONSE; }
        }
	}
}
