/*
 * Protobuf-serialized struct pairing a slot id with the cooldown time left on it, filled through
 * its one constructor.
 */
using ProtoBuf;
using System;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public struct UserCoolDownSlotData
	{
		[ProtoMember(1)]
		public int SlotId;
		[ProtoMember(2)]
		public TimeSpan CoolDownLeftTime;

		public UserCoolDownSlotData(int slotId, TimeSpan coolDownLeftTime)
		{
			SlotId = slotId;
			CoolDownLeftTime = coolDownLeftTime;
		}
	}
}
