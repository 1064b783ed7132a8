/*
 * Protobuf-serialized reward given by type, id and count, implementing IUserRewardInfo. A
 * RewardBaseInfo converts into it implicitly by copying those three values, and a RewardType of
 * NONE marks it empty.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserRewardInfo : IUserRewardInfo
	{
        [ProtoMember(1)]
		public RewardTypes RewardType { get; set; }
        [ProtoMember(2)]
		public int RewardId { get; set; }
        [ProtoMember(3)]
		public int RewardCount { get; set; }

		public bool IsEmpty()
		{
			return RewardTypes.NONE == RewardType;
		}

		public UserRewardInfo()
		{
		}

		public UserRewardInfo(RewardTypes rewardType, int rewardId, int rewardCount)
		{
			RewardType = rewardType;
			RewardId = rewardId;
			RewardCount = rewardCount;
		}

		public static implicit operator UserRewardInfo(RewardBaseInfo rewardBaseInfo)
		{
			return new UserRewardInfo(rewardBaseInfo.RewardType, rewardBaseInfo.RewardId, rewardBaseInfo.RewardCount);
		}
	}
}
