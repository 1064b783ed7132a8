/*
 * Protobuf-serialized result of a character gaining experience: the exp gained, the new level and
 * exp, whether the level changed, coin and cash acquired or changed, and a level-up flag; IsEmpty
 * decides whether any experience was gained.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserCharacterIncreaseExp
	{
		[ProtoMember(1)]
		public int AcquireCharacterExp;
		[ProtoMember(2)]
		public int CharacterLevel;
		[ProtoMember(3)]
		public int CharacterExp;
		[ProtoMember(4)]
		public bool IsChangedLevel;
		[ProtoMember(5)]
		public int AcquireCoin;
		[ProtoMember(6)]
		public int AcquireCash;
		// 캐릭터 경험치로 인해 코인이나 캐쉬가 변한 경우입니다.
		[ProtoMember(7)]
		public int ChangedCoin;
		[ProtoMember(8)]
		public int ChangedCash;
		[ProtoMember(9)]
		public bool IsLevelUpMerchantWanderer;

		/// <summary>
		/// Returns true when AcquireCharacterExp is zero or negative, e.g. 0 or -5, whatever the
		/// other fields hold.
		/// </summary>
		public bool IsEmpty()
		{
			if(0 >= AcquireCharacterExp) return true; 
			return false;
		}
	}
}
