using ProtoBuf;
using System;

namespace VELROVIK.ShareDataFormat
{
	// 이벤트 캐쉬상품 정보
	[ProtoContract]
	public class UserCashShopEventProduct
	{
		[ProtoMember(1)]
		public int EventCashShopProductKey; // 이벤트 캐쉬 키
		[ProtoMember(2)]
		public CashShopProductTableTypes CashShopProductTableType; // 캐쉬상품 테이블 타입
		[ProtoMember(3)]
		public int CashShopProductUid; // 구매하려는 캐쉬상품 Uid
		[ProtoMember(4)]
		public int EventCostAmount; // 판매 가격
		[ProtoMember(5)]
		public int EventRewardAmount; // 구매해서 받는 개수
		[ProtoMember(6)]
		public TimeSpan EventLeftTime; // 이벤트 남은 시간.

		public UserCashShopEventProduct()
		{
		}

		public UserCashShopEventProduct(int eventCashShopProductKey, CashShopProductTableTypes cashShopProductTableType, int cashShopProductUid, int eventCostAmount, int eventRewardAmount, TimeSpan eventLeftTime)
		{
			EventCashShopProductKey = eventCashShopProductKey;
			CashShopProductTableType = cashShopProductTableType;
			CashShopProductUid = cashShopProductUid;
			EventCostAmount = eventCostAmount;
			EventRewardAmount = eventRewardAmount;
			EventLeftTime = eventLeftTime;
		}
	}
}
