/*
 * Protobuf-serialized holder of a single quest id.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserMerchantWandererQuest
	{
		[ProtoMember(1)]
		public int QuestId; // 퀘스트 id.

		public UserMerchantWandererQuest()
		{
		}
	}
}
