/*
 * Request bodies for the web path, written as protobuf-net contracts. Each struct has
 * TransactionSerial at tag 1, any payload from tag 2, and a packet_id property that ties the type
 * to one ToServerPacketId value cast to int. Unlike the user-channel structs, none of them has an
 * IsTransactionable member, and none holds logic beyond those constants.
 */
using ProtoBuf;

using VELROVIK;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToServer
{
	// 웹(.aspx) 요청 패킷 (RegistToServerWithHttp): 1 TransactionSerial, 2 부터 내용.
	// UserKey/UserToken 은 패킷에 없고 FOMHttpRequester 의 요청 작업이 싣는다.

	[ProtoContract]
	public struct FriendUserMyFriendRequest : IToServerWithHttp
	{
		/// <summary>
		/// Tag 1 is a varint with key byte (1 &lt;&lt; 3) | 0 = 8. Under protobuf-net's default
		/// zero handling a serial of 0 is not written, so the receiver cannot tell 0 from unset.
		/// </summary>
		[ProtoMember(1)] public long TransactionSerial { get; set; }

		/// <summary>
		/// This has no ProtoMember, so it never enters the serialized body. It is recomputed from
		/// the enum on each read and takes no storage in the struct.
		/// </summary>
		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_MY_FRIEND_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserSearchRequest : IToServerWithHttp
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }

		/// <summary>
		/// Sent as UTF-8 under key (2 &lt;&lt; 3) | 2 = 18. A null string writes nothing, while an
		/// empty string writes the key and a zero length.
		/// </summary>
		[ProtoMember(2)] public string SerachNickName;

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_SEARCH_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserSearchNominationRequest : IToServerWithHttp
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_SEARCH_NOMIATION_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserTownInfoRequest : IToServerWithHttp
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }

		[ProtoMember(2)] public long FriendUserKey;

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_TOWN_INFO_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserSearchGuestBookRequest : IToServerWithHttp
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }

		[ProtoMember(2)] public long FriendUserKey;
		[ProtoMember(3)] public int PageIndex;

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_GUESTBOOK_READ_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserRemoveGuestBookRequest : IToServerWithHttp
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }

		[ProtoMember(2)] public long GuestBookKey;

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_GUESTBOOK_REMOVE_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserMandAcceptHelpCheckListRequest : IToServerWithHttp
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_ACCEPT_HELP_CHECK_LIST_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserSearchGuestBookCountRequest : IToServerWithHttp
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_GUESTBOOK_COUNT_REQUEST; }
		}
	}

	[ProtoContract]
	public struct FriendUserInfoRequest : IToServerWithHttp
	{
		[ProtoMember(1)] public long TransactionSerial { get; set; }

		[ProtoMember(2)] public long VisitUserKey;

		public int packet_id
		{
			get { return (int)ToServerPacketId.FRIEND_USER_INFO_REQUEST; }
		}
	}
}
