/*
 * Protobuf-serialized entry holding a friend list key, the friend's user key and the friend's
 * nickname.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserFriendMandAcceptHelpList
	{
		[ProtoMember(1)]
		public long FriendListKey; // 친구리스트 키
		[ProtoMember(2)]
		public long FriendUserKey; // 인연유저의 키
		[ProtoMember(3)]
		public string FriendNickName;
	}
}
