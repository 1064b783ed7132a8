using ProtoBuf;
using System;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public struct UserSellResourceItem
	{
		[ProtoMember(1)]
		public int ResourceItemId; // 생산시설에 판매할 자원템 아이템 Id.
		[ProtoMember(2)]
		public int ResourceItemCount; // 생산시설에 판매할 자원템 아이템 개수.
		[ProtoMember(3)]
		public TimeSpan LeftTime; // 남은 시간.
		[ProtoMember(4)]
		public int RewardCoin;
		public bool IsEmpty()
		{
			if (0 == ResourceItemId)
				return true;

			return false;
		}
	}
}
