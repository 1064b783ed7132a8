/*
 * Protobuf-serialized entry holding a nomination reward key, its reward id and whether it was
 * received.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserFriendNominationRewardList
	{
		[ProtoMember(1)]
		public long NominationRewardKey; // 추천인 보상 키
		[ProtoMember(2)]
		public int RewardId;
		[ProtoMember(3)]
		public bool IsGet; // 받았는지 체크
	}
}
