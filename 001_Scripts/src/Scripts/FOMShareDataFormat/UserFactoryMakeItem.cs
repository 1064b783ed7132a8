using ProtoBuf;
using System;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserFactoryMakeItem
	{
		[ProtoMember(1)]
		public int MakeResourceItemId; // 제조할 자원템 ID.
		[ProtoMember(2)]
		public TimeSpan CompleteLeftTime; // 완성까지 남은 시간.
	}
}
