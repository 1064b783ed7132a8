/*
 * Declares three request messages that the client serializes with protobuf-net and sends to the
 * server. Each struct carries UserKey and AccountUUID as fields 1 and 2 and reports a fixed
 * packet_id from ToServerPacketId, so the sender can tag the serialized body. The purchase request
 * adds its details from field 3 on.
 */
using ProtoBuf;

using VELROVIK;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToServer
{
	// 유저 시스템 패킷 (RegistToServerWithUserSystem): 1 UserKey, 2 AccountUUID, 3 부터 내용.

	[ProtoContract]
	public struct LoginAccountRefreshUserTokenRequest : IToServerWithUserSystem
	{
		[ProtoMember(1)] public long UserKey { get; set; }
		[ProtoMember(2)] public string AccountUUID { get; set; }

		public int packet_id
		{
			get { return (int)ToServerPacketId.LOGIN_ACCOUNT_REFRESH_USER_TOKEN; }
		}
	}

	[ProtoContract]
	public struct AccessInfoRelocationRequest : IToServerWithUserSystem
	{
		[ProtoMember(1)] public long UserKey { get; set; }
		[ProtoMember(2)] public string AccountUUID { get; set; }

		public int packet_id
		{
			get { return (int)ToServerPacketId.ACCESS_INFO_RELOCATION_REQUEST; }
		}
	}

	[ProtoContract]
	public struct CashShopBuyCashInAppProductRequestV2 : IToServerWithUserSystem
	{
		[ProtoMember(1)] public long UserKey { get; set; }
		[ProtoMember(2)] public string AccountUUID { get; set; }

		/// <summary>
		/// Tags 3 to 12 identify these members on the wire, so renumbering one breaks decoding on
		/// the receiving side; mixing properties and public fields makes no difference to
		/// protobuf-net.
		/// </summary>
		[ProtoMember(3)] public long TransactionSerial { get; set; }
		[ProtoMember(4)] public int CurrentCoin;
		[ProtoMember(5)] public int CurrentCash;
		[ProtoMember(6)] public MarketTypes MaketType;
		[ProtoMember(7)] public CashShopProductTableTypes CashShopProductTableType;
		[ProtoMember(8)] public int CashShopProductId;
		[ProtoMember(9)] public UserCost UseCurrency;
		[ProtoMember(10)] public UserCost AcquireCurrency;
		[ProtoMember(11)] public string ReceiptToken;
		[ProtoMember(12)] public string OrderId;

		public int packet_id
		{
			get { return (int)ToServerPacketId.CASH_SHOP_BUY_CASH_IN_APP_REQUEST_V2; }
		}
	}
}
