using ProtoBuf;
using System;

namespace VELROVIK.ShareDataFormat
{
	// 기본 생산시설 정보
	[ProtoContract]
	public class UserBasicFactoryData
	{
		[ProtoMember(1)]
		public int BasicFactoryId; // 시설 ID
		[ProtoMember(2)]
		public int Level; // 시설 레벨
		[ProtoMember(3)]
		public int CompletedResourceItemCount; // 생산 완료된 자원 아이템 개수
		[ProtoMember(4)]
		public int MaxMakeStorage; // 최대 제조량
		[ProtoMember(5)]
		public TimeSpan CurrentCompleteMakeItemLeftTime; // 현재 제조 중에 있는 생산시설 제조 대기열에 첫번째 아이템 남은 시간.
		[ProtoMember(6)]
		public TimeSpan OneOfMakeItemTime; // 생산 완료된 자원 아이템을 제외한 아이템을 생산 하나 하는데 걸리는 시간.
	}
}
