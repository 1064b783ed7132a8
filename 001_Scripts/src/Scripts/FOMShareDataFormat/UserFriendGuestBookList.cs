using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserFriendGuestBookList
	{
		[ProtoMember(1)]
		public long GuestBookKey; // 방명록 키
		[ProtoMember(2)]
		public string WriteText; // 작성 내용
		[ProtoMember(3)]
		public string NickName; // 작성자 닉네임
		[ProtoMember(4)]
		public string WriteTime; // 작성시간
		[ProtoMember(5)]
		public long FriendUserKey; // 친구 유저 키
	}
}
