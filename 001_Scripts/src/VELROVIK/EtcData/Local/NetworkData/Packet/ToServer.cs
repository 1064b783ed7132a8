/*
 * Defines the request bodies that are serialized with protobuf-net and sent to the server, one
 * struct per request kind. Each struct is a [ProtoContract] whose [ProtoMember] tag numbers fix
 * its wire layout. Each exposes a get-only packet_id that casts one ToServerPacketId member to
 * int; since packet_id has no tag, it is not written into the protobuf body. Account and system
 * requests implement IToServerWithSystem or IToServerWithSingleVersionSystem. Gameplay requests
 * implement IToServerWithUser and always use tags 1 to 3 for TransactionSerial, UserKey and
 * UserToken.
 */
using ProtoBuf;

using VELROVIK;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToServer
{
    /// <summary>
    /// Tags 1 to 3 carry the same three values, under the same tags, as LoginAccountRequest, and
    /// tags 4 to 16 add the profile chosen at sign-up. Tag numbers, not field names, identify each
    /// value on the wire. Renaming a field leaves the encoding unchanged, but renumbering or
    /// reusing a tag changes what the receiving side decodes.
    /// </summary>
    [ProtoContract]
    public struct CreateAccountRequest : IToServerWithSystem
	{
		[ProtoMember(1)] public BenderTypes BenderType;
		[ProtoMember(2)] public string BenderAccountId;
		[ProtoMember(3)] public string BenderAccountToken;
        
		/// <summary>
		/// NickAndTownNameCheckRequest sends the same pair under tags 1 and 2. Tag numbers are
		/// scoped to each message, so the different numbering does not clash.
		/// </summary>
		[ProtoMember(4)] public string NickName;
		[ProtoMember(5)] public string TownName;
		/// <summary>
		/// protobuf-net writes an enum as the varint of its underlying integer value. Renumbering
		/// CharacterGender members therefore changes the number that is sent.
		/// </summary>
		[ProtoMember(6)] public CharacterGender Gender;
		/// <summary>
		/// protobuf has no 16-bit type, so this short travels as a varint and protobuf-net narrows
		/// it back when decoding.
		/// </summary>
		[ProtoMember(7)] public short PersonalityType;
		[ProtoMember(8)] public int HairType;
		[ProtoMember(9)] public int FaceType;
		[ProtoMember(10)] public int DressType;
		[ProtoMember(11)] public int AgreeTermsVersion;
		[ProtoMember(12)] public string Comment;
        [ProtoMember(13)] public int Hat;
        [ProtoMember(14)] public int Glasses;
        [ProtoMember(15)] public int Weapon;
        /// <summary>
        /// An auto-property rather than a field; once tagged, protobuf-net serializes it the same
        /// way, so tag 16 behaves like the fields above it.
        /// </summary>
        [ProtoMember(16)] public int LanguageNumber { get; set; }

        /// <summary>
        /// No ProtoMember tag, so this value is computed on each read and never serialized; it
        /// comes only from the enum cast.
        /// </summary>
        public int packet_id
        {
            get { return (int)ToServerPacketId.CREATE_ACCOUNT_REQUEST; }
        }
	}

	/// <summary>
	/// Carries only the three values that also open CreateAccountRequest. Unlike the
	/// IToServerWithUser requests, it has no UserKey or UserToken members.
	/// </summary>
	[ProtoContract]
	public struct LoginAccountRequest : IToServerWithSystem
	{
		[ProtoMember(1)] public BenderTypes BenderType;
		[ProtoMember(2)] public string BenderAccountId;
		[ProtoMember(3)] public string BenderAccountToken;
        
        public int packet_id
        {
			get { return (int)ToServerPacketId.LOGIN_ACCOUNT_REQUEST; }
        }
	}

	/// <summary>
	/// AccountStateRequest, AccountAgreeTermsRequest, VersionCheckRequest and AccessInfoRequest all
	/// put UserKey at tag 1 and AccountUUID at tag 2. Only AccountAgreeTermsRequest adds a third
	/// field.
	/// </summary>
	[ProtoContract]
	public struct AccountStateRequest : IToServerWithSystem
	{
		[ProtoMember(1)] public long UserKey;
		[ProtoMember(2)] public string AccountUUID;
        
        public int packet_id
        {
            get { return (int)ToServerPacketId.ACCOUNT_STATE_REQUEST; }
        }
	}

	[ProtoContract]
	public struct AccountAgreeTermsRequest : IToServerWithSystem
	{
		[ProtoMember(1)] public long UserKey;
		[ProtoMember(2)] public string AccountUUID;
		/// <summary>
		/// The same int that CreateAccountRequest sends at tag 11.
		/// </summary>
		[ProtoMember(3)] public int AgreeTermsVersion;
        
        public int packet_id
        {
			get { return (int)ToServerPacketId.ACCOUNT_AGREE_TERMS_REQUEST; }
        }
	}

	[ProtoContract]
	public struct NickAndTownNameCheckRequest : IToServerWithSystem
	{
		[ProtoMember(1)] public string NickName;
		[ProtoMember(2)] public string TownName;
        
        public int packet_id
        {
			get { return (int)ToServerPacketId.NICK_AND_TOWN_NAME_CHECK_REQUEST; }
        }
	}

	/// <summary>
	/// Has no tagged members, so its protobuf body encodes to zero bytes. Within this struct,
	/// packet_id is the only thing that sets it apart from other requests.
	/// </summary>
	[ProtoContract]
	public struct ServerTimeRequest : IToServerWithSystem
	{
        public int packet_id
        {
            get { return (int)ToServerPacketId.SERVER_TIME_REQUEST; }
        }
	}

	[ProtoContract]
	public struct SystemNoticeRequest : IToServerWithSystem
	{
        /// <summary>
        /// A short auto-property, so a default-constructed request asks for page 0.
        /// </summary>
        [ProtoMember(1)] public short PageIndex { get; set; }

        public int packet_id
        {
			get { return (int)ToServerPacketId.SYSTEM_NOTICE_REQUEST; }
        }
	}

	/// <summary>
	/// Carries the same two fields as AccountStateRequest but implements
	/// IToServerWithSingleVersionSystem instead of IToServerWithSystem, as AccessInfoRequest below
	/// does.
	/// </summary>
	[ProtoContract]
	public struct VersionCheckRequest : IToServerWithSingleVersionSystem
	{
		[ProtoMember(1)] public long UserKey;
		[ProtoMember(2)] public string AccountUUID;

        public int packet_id
        {
            get { return (int)ToServerPacketId.VERSION_CHECK_REQUEST; }
        }
	}

	[ProtoContract]
	public struct AccessInfoRequest : IToServerWithSingleVersionSystem
	{
		[ProtoMember(1)] public long UserKey;
		[ProtoMember(2)] public string AccountUUID;

        public int packet_id
        {
			get { return (int)ToServerPacketId.ACCESS_INFO_REQUEST; }
        }
	}

	/// <summary>
	/// Carries nothing beyond the three session members, as does TreasureEventListRequest. These
	/// two are the only requests whose IsTransactionable returns false.
	/// </summary>
	[ProtoContract]
	public struct CashShopEventListRequest : IToServerWithUser
	{
		/// <summary>
		/// TransactionSerial, UserKey and UserToken are settable auto-properties here and in each
		/// later request. Because these are structs, a request assigned to an interface-typed
		/// variable is boxed. Setting these properties afterwards on the original local does not
		/// change the boxed copy.
		/// </summary>
		[ProtoMember(1)] public long TransactionSerial { get; set; }
		[ProtoMember(2)] public long UserKey { get; set; }
		[ProtoMember(3)] public string UserToken { get; set; }
        
        public bool IsTransactionable
        {
            get { return false; }
        }

        public int packet_id
        {
			get { return (int)ToServerPacketId.CASH_SHOP_EVENT_LIST_REQUEST; }
        }
	}

	[ProtoContract]
	public struct TreasureEventListRequest : IToServerWithUser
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
			get { return (int)ToServerPacketId.TREASURE_EVENT_LIST_REQUEST; }
        }
	}

	/// <summary>
	/// Tags 4 to 6 hold the current town hall level, coin and cash. UseCost at tag 7 appears only
	/// in the three WithCash requests, and each of them places it after its other game fields.
	/// </summary>
	[ProtoContract]
	public struct TownHallUpgradeCompleteWithCashRequest : IToServerWithUser
	{
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
		public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
		public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
		public int CurrentTownHallLevel;

        [ProtoMember(5)]
		public int CurrentCoin;

        [ProtoMember(6)]
		public int CurrentCash;

		[ProtoMember(7)]
		public UserCost UseCost;

        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
			get { return (int)ToServerPacketId.TOWN_HALL_UPGRADE_COMPLETE_WITH_CASH_REQUEST; }
        }
	}

	/// <summary>
	/// Uses the same tags 1 to 6 as the WithCash variant above, without UseCost, so matching fields
	/// have matching numbers in both messages.
	/// </summary>
	[ProtoContract]
	public struct TownHallUpgradeStartRequest : IToServerWithUser
	{
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
		public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
		public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
		public int CurrentTownHallLevel;

        [ProtoMember(5)]
		public int CurrentCoin;

        [ProtoMember(6)]
		public int CurrentCash;
        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
			get { return (int)ToServerPacketId.TOWN_HALL_UPGRADE_START_REQUEST; }
        }
	}

	/// <summary>
	/// Only the three session members; unlike the Start request, no level, coin or cash values
	/// travel with it.
	/// </summary>
	[ProtoContract]
	public struct TownHallUpgradeCompleteRequest : IToServerWithUser
	{
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
		public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
		public string UserToken
        {
            get;
            set;
        }
        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
			get { return (int)ToServerPacketId.TOWN_HALL_UPGRADE_COMPLETE_REQUEST; }
        }
	}

	/// <summary>
	/// Tag 4 is CurrentCoin here, while in the town hall upgrade requests tag 4 is the level. Each
	/// struct must be decoded with its own layout.
	/// </summary>
	[ProtoContract]
	public struct TownHallAcquireCoinRequest : IToServerWithUser
	{
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
		public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
		public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
		public int CurrentCoin;
        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
			get { return (int)ToServerPacketId.TOWN_HALL_ACQUIRE_MAKE_COIN_REQUEST; }
        }
	}

	/// <summary>
	/// The level comes last at tag 6, after coin and cash, which reverses the order used by the
	/// town hall requests.
	/// </summary>
	[ProtoContract]
	public struct ResourceInventoryUpgradeRequest : IToServerWithUser
	{
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
		public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
		public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
		public int CurrentCoin;

        [ProtoMember(5)]
		public int CurrentCash;

        [ProtoMember(6)]
        public int CurrentResourceInventoryLevel;
        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
			get { return (int)ToServerPacketId.RESOURCE_INVENTORY_UPGRADE_REQUEST; }
        }
	}

	[ProtoContract]
	public struct ResourceItemSellRegistRequest : IToServerWithUser
	{
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
		public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
		public string UserToken
        {
            get;
            set;
        }
        
        /// <summary>
        /// Backing field for ResourceItem. A default-constructed struct leaves it null until the
        /// getter first runs.
        /// </summary>
        private UserItem m_ResourceItem;
        [ProtoMember(4)]
        public UserItem ResourceItem
        {
            // Creates and stores a new UserItem on first read, so the getter never returns null;
            // the use of ?? shows that UserItem is a reference type. Because the struct is a value
            // type, the stored instance lands on whichever copy the getter runs on. A read through
            // a copy creates a UserItem that the original never sees.
            get { return m_ResourceItem ?? (m_ResourceItem = new UserItem()); }
            set { m_ResourceItem = value; }
        }

        /// <summary>
        /// An int supplied by the caller, placed at tag 5 after the item.
        /// </summary>
        [ProtoMember(5)]
		public int CalculateRewardCoin;
        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
			get { return (int)ToServerPacketId.RESOURCE_ITEM_SELL_REGIST_REQUEST; }
        }
	}

	/// <summary>
	/// Only the three session members, like TownHallUpgradeCompleteRequest.
	/// </summary>
	[ProtoContract]
	public struct ResourceItemSellCompleteRequest : IToServerWithUser
	{
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
		public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
		public string UserToken
        {
            get;
            set;
        }
        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
			get { return (int)ToServerPacketId.RESOURCE_ITEM_SELL_COMPLETE_REQUEST; }
        }
	}

	/// <summary>
	/// Matches ResourceItemSellCompleteRequest, with coin, cash and UseCost added at tags 4 to 6.
	/// </summary>
	[ProtoContract]
	public struct ResourceItemSellCompleteWithCashRequest : IToServerWithUser
	{
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
		public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
		public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
		public int CurrentCoin;

        [ProtoMember(5)]
		public int CurrentCash;

		[ProtoMember(6)]
		public UserCost UseCost;
        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
			get { return (int)ToServerPacketId.RESOURCE_ITEM_SELL_COMPLETE_WITH_CASH_REQUEST; }
        }
	}

    /// <summary>
    /// Names the factory at tag 4 and its current level at tag 5, then sends coin and cash at tags
    /// 6 and 7.
    /// </summary>
    [ProtoContract]
    public struct BasicFactoryUpgradeRequest : IToServerWithUser
	{
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
		public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
		public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
		public int TargetBasicFactoryId;

        [ProtoMember(5)]
		public int TargetBasicFactoryCurrentLevel; 

        [ProtoMember(6)]
		public int CurrentCoin;

        [ProtoMember(7)]
		public int CurrentCash;
        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
			get { return (int)ToServerPacketId.BASIC_FACTORY_UPGRADE_REQUEST; }
        }
	}

	[ProtoContract]
	public struct BasicFactoryAcquireItemRequest : IToServerWithUser
	{
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
		public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
		public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
		public int TargetBasicFactoryId;
        
        /// <summary>
        /// Same lazy pattern as ResourceItem: the getter creates and keeps a UserItem on first
        /// read, on whichever struct copy it is called.
        /// </summary>
        private UserItem m_AcquireResourceItem;
        [ProtoMember(5)]
        public UserItem AcquireResourceItem
        {
            get { return m_AcquireResourceItem ?? (m_AcquireResourceItem = new UserItem()); }
            set { m_AcquireResourceItem = value; }
        }
        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
			get { return (int)ToServerPacketId.BASIC_FACTORY_ACQUIRE_ITEM_REQUEST; }
        }
	}

	/// <summary>
	/// Names the factory at tag 4 and, unlike BasicFactoryAcquireItemRequest, sends coin, cash and
	/// UseCost instead of an item.
	/// </summary>
	[ProtoContract]
	public struct BasicFactoryMakeItemWithCashRequest : IToServerWithUser
	{
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
		public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
		public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
		public int TargetBasicFactoryId;
 
        [ProtoMember(5)]
		public int CurrentCoin;

        [ProtoMember(6)]
		public int CurrentCash;

		[ProtoMember(7)]
		public UserCost UseCost;
        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
			get { return (int)ToServerPacketId.BASIC_FACTORY_MAKE_ITEM_WITH_CASH_REQUEST; }
        }
	}

    /// <summary>
    /// FactoryUnlockRequest, DecoUnlockRequest and TileUnlockRequest share one layout: coin at tag
    /// 4, cash at tag 5 and the target id at tag 6. Only the name of the id field differs.
    /// </summary>
    [ProtoContract]
    public struct FactoryUnlockRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
        public long UserKey
        {
            get;
            set;
        }

        [ProtoMember(3)]
        public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
        public int CurrentCoin;

        [ProtoMember(5)]
        public int CurrentCash;

        [ProtoMember(6)]
        public int FactoryId;

        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)ToServerPacketId.FACTORY_UNLOCK_REQUEST; }
        }
    }

    [ProtoContract]
    public struct DecoUnlockRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
        public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
        public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
        public int CurrentCoin;

        [ProtoMember(5)]
        public int CurrentCash;

        [ProtoMember(6)]
        public int DecoSetId;

        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)ToServerPacketId.DECO_UNLOCK_REQUEST; }
        }
    }

    [ProtoContract]
    public struct TileUnlockRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
        public long UserKey
        {
            get;
            set;
        }

        [ProtoMember(3)]
        public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
        public int CurrentCoin;

        [ProtoMember(5)]
        public int CurrentCash;

        [ProtoMember(6)]
        public int TileSetId;

        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)ToServerPacketId.TILE_UNLOCK_REQUEST; }
        }
    }

    /// <summary>
    /// HouseBuildOnMapFromShopRequest and FactoryBuildOnMapFromShopRequest share tags 4 to 8: coin,
    /// cash, the id to build, MapIndex and IsReverse. Only the name of the id at tag 6 differs.
    /// </summary>
    [ProtoContract]
    public struct HouseBuildOnMapFromShopRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
        public long UserKey
        { 
            get;
            set;
        }

        [ProtoMember(3)]
        public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
        public int CurrentCoin;

        [ProtoMember(5)]
        public int CurrentCash;

        [ProtoMember(6)]
        public int HouseId;

        [ProtoMember(7)]
        public int MapIndex;

        /// <summary>
        /// protobuf encodes a bool as a varint holding 0 or 1.
        /// </summary>
        [ProtoMember(8)]
        public bool IsReverse;

        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)ToServerPacketId.HOUSE_BUILD_ON_MAP_FROM_SHOP_REQUEST; }
        }
    }

    [ProtoContract]
    public struct FactoryBuildOnMapFromShopRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial
        {
            get;
            set;
        }

        [ProtoMember(2)]
        public long UserKey
        {
            get;
            set;
        }

        [ProtoMember(3)]
        public string UserToken
        {
            get;
            set;
        }

        [ProtoMember(4)]
        public int CurrentCoin;

        [ProtoMember(5)]
        public int CurrentCash;

        [ProtoMember(6)]
        public int FactoryId;

        [ProtoMember(7)]
        public int MapIndex;

        [ProtoMember(8)]
        public bool IsReverse;

        public bool IsTransactionable
        {
            get { return true; }
        }

        /// <summary>
        /// Each packet_id getter casts a different ToServerPacketId member. If two structs used the
        /// same member, their ids could not tell them apart.
        /// </summary>
        public int packet_id
        {
            get { return (int)ToServerPacketId.FACTORY_BUILD_ON_MAP_FROM_SHOP_REQUEST; }
        }
    }
}
