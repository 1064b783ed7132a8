/*
 * Turns server-to-client response packets for tile moves, factory and house build completion, and
 * normal quest accept, condition update and completion into protobuf wire data, and reads them
 * back. Each packet type has a matching Write and Read pair keyed by the same field numbers. Write
 * emits fields in ascending number order and hands nested messages to the overloads for their own
 * types. Read merges incoming fields into the object it is given, skips field numbers it does not
 * know, and returns that same object. The two halves must keep each field number tied to the same
 * member and wire type, or data lands in the wrong member.
 */
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

using VELROVIK.ClientServerPacket.ToClient;
	/// <summary>
	/// ProtoBuf serializer for the FOM.ClientServerPacket.ToClient response packets
	/// </summary>
	public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
	{
		#region VELROVIK.ClientServerPacket.ToClient.TileMoveOnMapResponse
		
		/// <summary>
		/// Scalar fields are written only when they differ from their default (0, 0L or false), so
		/// a response with ResultNumber 0 and TransactionSerial 5 produces just one tag byte 0x10,
		/// which is (2 &lt;&lt; 3) | 0 for field 2 as a varint, followed by 0x05. The reader then
		/// leaves omitted members at whatever value the target object already holds.
		/// </summary>
		private static void Write(global::VELROVIK.ClientServerPacket.ToClient.TileMoveOnMapResponse obj, global::ProtoBuf.ProtoWriter writer)
		{
			if (obj.ResultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				// ResultNumber goes out as a plain varint, so under the protobuf encoding a
				// negative value such as -1 is sign-extended and takes ten bytes rather than one.
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, writer);
			}
			if (obj.TransactionSerial != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(obj.TransactionSerial, writer);
			}
			if (obj.SourceMapIndex != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.SourceMapIndex, writer);
			}
			if (obj.DestMapIndex != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.DestMapIndex, writer);
			}
			if (obj.TileId != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.TileId, writer);
			}
			// Only true is sent for IsReverse, and an absent field 6 reads back as the object's
			// existing value, normally false.
			if (obj.IsReverse != false)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(obj.IsReverse, writer);
			}
			if (obj.AcquiredTileItem != null)
			{
				// Nested messages use the length-delimited wire type. StartSubItem opens the
				// length scope and EndSubItem closes it, so the pair must stay balanced around the
				// nested Write or every later field is framed wrongly.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken t_7 = global::ProtoBuf.ProtoWriter.StartSubItem(obj.AcquiredTileItem, writer);
				// Overload resolution picks the UserItem writer defined elsewhere in this partial
				// class, and that writer puts the item's own fields inside the scope.
				Write(obj.AcquiredTileItem, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t_7, writer);
			}
			if (obj.ChangedAcquiredTileItem != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken t_8 = global::ProtoBuf.ProtoWriter.StartSubItem(obj.ChangedAcquiredTileItem, writer);
				Write(obj.ChangedAcquiredTileItem, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t_8, writer);
			}

		}
		
		/// <summary>
		/// The loop runs until ReadFieldHeader returns 0, which marks the end of this message or of
		/// the enclosing sub-item. Fields may arrive in any order and may repeat, and for a scalar
		/// the last value read wins.
		/// </summary>
		private static global::VELROVIK.ClientServerPacket.ToClient.TileMoveOnMapResponse Read(global::VELROVIK.ClientServerPacket.ToClient.TileMoveOnMapResponse obj, global::ProtoBuf.ProtoReader reader)
		{
			int num; 
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					// Each handled case ends with continue, which jumps back to the loop head so
					// the SkipField call below runs only for unmatched field numbers.
					case 1:
						obj.ResultNumber = reader.ReadInt32();
						continue;
					case 2:
						obj.TransactionSerial = reader.ReadInt64();
						continue;
					case 3:
						obj.SourceMapIndex = reader.ReadInt32();
						continue;
					case 4:
						obj.DestMapIndex = reader.ReadInt32();
						continue;
					case 5:
						obj.TileId = reader.ReadInt32();
						continue;
					case 6:
						obj.IsReverse = reader.ReadBoolean();
						continue;
					case 7:
						{
							global::ProtoBuf.SubItemToken t_7 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							// The current AcquiredTileItem is passed in, so nested fields merge
							// into an existing item rather than replacing it. If field 7 appears
							// twice, the second occurrence updates the same object.
							VELROVIK.ShareDataFormat.UserItem x_7 = Read(obj.AcquiredTileItem, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(t_7, reader);
							// The member is assigned only when the nested read yields an object,
							// so a non-null item already on obj is never cleared by this path.
							if (x_7 != null)
							{
								obj.AcquiredTileItem = x_7;
							}
							continue;
						}
					case 8:
						{
							global::ProtoBuf.SubItemToken t_8 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							VELROVIK.ShareDataFormat.UserItem x_8 = Read(obj.ChangedAcquiredTileItem, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(t_8, reader);
							if (x_8 != null)
							{
								obj.ChangedAcquiredTileItem = x_8;
							}
							continue;
						}

				}
				// An unknown field number, for example a field 9 from a newer sender, is consumed
				// according to its wire type and dropped, which keeps the reader aligned on the
				// next header.
				reader.SkipField();
			}

			return obj;
		}
		#endregion
	
		#region VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteResponse
		
		/// <summary>
		/// Uses the same layout as the tile response for fields 1 and 2, then FactoryId as a varint
		/// and the changed factory as a nested message. Zero values and a null ChangedFactoryOnMap
		/// are left off the wire.
		/// </summary>
		private static void Write(global::VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteResponse obj, global::ProtoBuf.ProtoWriter writer)
		{
			if (obj.ResultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, writer);
			}
			if (obj.TransactionSerial != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(obj.TransactionSerial, writer);
			}
			if (obj.FactoryId != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.FactoryId, writer);
			}
			if (obj.ChangedFactoryOnMap != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken t_4 = global::ProtoBuf.ProtoWriter.StartSubItem(obj.ChangedFactoryOnMap, writer);
				Write(obj.ChangedFactoryOnMap, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t_4, writer);
			}

		}
		
		/// <summary>
		/// Mirrors the writer. Fields missing from the stream keep their prior values on obj, and
		/// unknown fields are skipped.
		/// </summary>
		private static global::VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteResponse Read(global::VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteResponse obj, global::ProtoBuf.ProtoReader reader)
		{
			int num; 
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
						obj.ResultNumber = reader.ReadInt32();
						continue;
					case 2:
						obj.TransactionSerial = reader.ReadInt64();
						continue;
					case 3:
						obj.FactoryId = reader.ReadInt32();
						continue;
					case 4:
						{
							global::ProtoBuf.SubItemToken t_4 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							// Merges into the existing ChangedFactoryOnMap when there is one, and
							// the result is stored only if it is non-null.
							VELROVIK.ShareDataFormat.UserFactoryOnMap x_4 = Read(obj.ChangedFactoryOnMap, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(t_4, reader);
							if (x_4 != null)
							{
								obj.ChangedFactoryOnMap = x_4;
							}
							continue;
						}

				}
				reader.SkipField();
			}

			return obj;
		}
		#endregion
	
		#region VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteResponse
		
		/// <summary>
		/// Same shape as the factory writer, with HouseId as field 3 and the changed house as
		/// nested field 4.
		/// </summary>
		private static void Write(global::VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteResponse obj, global::ProtoBuf.ProtoWriter writer)
		{
			if (obj.ResultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, writer);
			}
			if (obj.TransactionSerial != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(obj.TransactionSerial, writer);
			}
			if (obj.HouseId != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.HouseId, writer);
			}
			if (obj.ChangedHouseOnMap != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken t_4 = global::ProtoBuf.ProtoWriter.StartSubItem(obj.ChangedHouseOnMap, writer);
				Write(obj.ChangedHouseOnMap, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t_4, writer);
			}

		}
		
		/// <summary>
		/// Reads fields 1 to 4 into obj, merging the nested house into any instance obj already
		/// holds.
		/// </summary>
		private static global::VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteResponse Read(global::VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteResponse obj, global::ProtoBuf.ProtoReader reader)
		{
			int num; 
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
						obj.ResultNumber = reader.ReadInt32();
						continue;
					case 2:
						obj.TransactionSerial = reader.ReadInt64();
						continue;
					case 3:
						obj.HouseId = reader.ReadInt32();
						continue;
					case 4:
						{
							global::ProtoBuf.SubItemToken t_4 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							VELROVIK.ShareDataFormat.UserHouseOnMap x_4 = Read(obj.ChangedHouseOnMap, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(t_4, reader);
							if (x_4 != null)
							{
								obj.ChangedHouseOnMap = x_4;
							}
							continue;
						}

				}
				reader.SkipField();
			}

			return obj;
		}
		#endregion
	
		#region VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteWithCashResponse
		
		/// <summary>
		/// Unlike the other writers, fields 4 and 5 here are emitted with no guard. Every message
		/// of this type therefore carries both currency sub-messages, even when they hold default
		/// content.
		/// </summary>
		private static void Write(global::VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteWithCashResponse obj, global::ProtoBuf.ProtoWriter writer)
		{
			if (obj.ResultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, writer);
			}
			if (obj.TransactionSerial != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(obj.TransactionSerial, writer);
			}
			if (obj.HouseId != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.HouseId, writer);
			}
			{
				// The currency value itself is not handed to StartSubItem; null is passed instead,
				// and the nested Write then fills in the scope's contents.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken t_4 = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
				Write(obj.UsedCurrency, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t_4, writer);
			}
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken t_5 = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
				Write(obj.ChangedCurrency, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t_5, writer);
			}
			if (obj.ChangedHouseOnMap != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken t_6 = global::ProtoBuf.ProtoWriter.StartSubItem(obj.ChangedHouseOnMap, writer);
				Write(obj.ChangedHouseOnMap, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t_6, writer);
			}

		}
		
		/// <summary>
		/// Reads back the cash variant. House data merges like the plain house response, but the
		/// two currency fields are handled differently, as described below.
		/// </summary>
		private static global::VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteWithCashResponse Read(global::VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteWithCashResponse obj, global::ProtoBuf.ProtoReader reader)
		{
			int num; 
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
						obj.ResultNumber = reader.ReadInt32();
						continue;
					case 2:
						obj.TransactionSerial = reader.ReadInt64();
						continue;
					case 3:
						obj.HouseId = reader.ReadInt32();
						continue;
					case 4:
						{
							global::ProtoBuf.SubItemToken t_4 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							// The currency result is stored with no null check, so whatever the
							// UserCost reader returns always replaces UsedCurrency. The same
							// applies to ChangedCurrency in field 5.
							VELROVIK.ShareDataFormat.UserCost x_4 = FOMClientPacketDataSerializerResponse.Read(obj.UsedCurrency, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(t_4, reader);
							obj.UsedCurrency = x_4;
							continue;
						}
					case 5:
						{
							global::ProtoBuf.SubItemToken t_5 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							VELROVIK.ShareDataFormat.UserCost x_5 = FOMClientPacketDataSerializerResponse.Read(obj.ChangedCurrency, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(t_5, reader);
							obj.ChangedCurrency = x_5;
							continue;
						}
					case 6:
						{
							global::ProtoBuf.SubItemToken t_6 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							// The nested house keeps the merge-and-assign-if-non-null rule used by
							// the other object members.
							VELROVIK.ShareDataFormat.UserHouseOnMap x_6 = Read(obj.ChangedHouseOnMap, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(t_6, reader);
							if (x_6 != null)
							{
								obj.ChangedHouseOnMap = x_6;
							}
							continue;
						}

				}
				reader.SkipField();
			}

			return obj;
		}
		#endregion
	
		#region VELROVIK.ClientServerPacket.ToClient.NormalQuestAcceptResponse
		
		/// <summary>
		/// Writes the quest id and, when present, the accepted running quest as nested field 4. A
		/// null AcceptedQuest simply omits that field.
		/// </summary>
		private static void Write(global::VELROVIK.ClientServerPacket.ToClient.NormalQuestAcceptResponse obj, global::ProtoBuf.ProtoWriter writer)
		{
			if (obj.ResultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, writer);
			}
			if (obj.TransactionSerial != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(obj.TransactionSerial, writer);
			}
			if (obj.QuestId != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.QuestId, writer);
			}
			if (obj.AcceptedQuest != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken t_4 = global::ProtoBuf.ProtoWriter.StartSubItem(obj.AcceptedQuest, writer);
				Write(obj.AcceptedQuest, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t_4, writer);
			}

		}
		
		private static global::VELROVIK.ClientServerPacket.ToClient.NormalQuestAcceptResponse Read(global::VELROVIK.ClientServerPacket.ToClient.NormalQuestAcceptResponse obj, global::ProtoBuf.ProtoReader reader)
		{
			int num; 
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
						obj.ResultNumber = reader.ReadInt32();
						continue;
					case 2:
						obj.TransactionSerial = reader.ReadInt64();
						continue;
					case 3:
						obj.QuestId = reader.ReadInt32();
						continue;
					case 4:
						{
							global::ProtoBuf.SubItemToken t_4 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							// Existing AcceptedQuest data is merged into, so a reused response
							// object can carry stale nested members that the stream does not
							// overwrite.
							VELROVIK.ShareDataFormat.UserRunningQuest x_4 = Read(obj.AcceptedQuest, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(t_4, reader);
							if (x_4 != null)
							{
								obj.AcceptedQuest = x_4;
							}
							continue;
						}

				}
				reader.SkipField();
			}

			return obj;
		}
		#endregion
	
		#region VELROVIK.ClientServerPacket.ToClient.NormalQuestConditionUpdateResponse
		
		/// <summary>
		/// Contains only varint fields and no nested messages. A zero CompleteConditionIndex or
		/// CompleteConditionState is not sent at all.
		/// </summary>
		private static void Write(global::VELROVIK.ClientServerPacket.ToClient.NormalQuestConditionUpdateResponse obj, global::ProtoBuf.ProtoWriter writer)
		{
			if (obj.ResultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, writer);
			}
			if (obj.TransactionSerial != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(obj.TransactionSerial, writer);
			}
			if (obj.QuestId != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.QuestId, writer);
			}
			if (obj.CompleteConditionIndex != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.CompleteConditionIndex, writer);
			}
			if (obj.CompleteConditionState != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.CompleteConditionState, writer);
			}

		}
		
		/// <summary>
		/// Suppose a stream holds only fields 3 and 5. Then QuestId and CompleteConditionState are
		/// set, while CompleteConditionIndex keeps the value obj already had, for example 0 on a
		/// fresh object.
		/// </summary>
		private static global::VELROVIK.ClientServerPacket.ToClient.NormalQuestConditionUpdateResponse Read(global::VELROVIK.ClientServerPacket.ToClient.NormalQuestConditionUpdateResponse obj, global::ProtoBuf.ProtoReader reader)
		{
			int num; 
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
						obj.ResultNumber = reader.ReadInt32();
						continue;
					case 2:
						obj.TransactionSerial = reader.ReadInt64();
						continue;
					case 3:
						obj.QuestId = reader.ReadInt32();
						continue;
					case 4:
						obj.CompleteConditionIndex = reader.ReadInt32();
						continue;
					case 5:
						obj.CompleteConditionState = reader.ReadInt32();
						continue;

				}
				reader.SkipField();
			}

			return obj;
		}
		#endregion
	
		#region VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteResponse
		
		/// <summary>
		/// Mixes scalar, nested and repeated fields. Fields 4 and 6 are always written, lists are
		/// written element by element, and the remaining members are guarded against null or zero.
		/// </summary>
		private static void Write(global::VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteResponse obj, global::ProtoBuf.ProtoWriter writer)
		{
			if (obj.ResultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, writer);
			}
			if (obj.TransactionSerial != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(obj.TransactionSerial, writer);
			}
			if (obj.QuestId != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.QuestId, writer);
			}
			{
				// Like the cash response, the reward currency is written unconditionally, so field
				// 4 is present in every encoded quest completion.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken t_4 = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
				Write(obj.RewardCurrency, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t_4, writer);
			}
			// Each list element gets its own field-5 header and length scope, so three groups
			// produce three separate field-5 entries. A null list and an empty list both write
			// nothing, and the reader cannot tell them apart.
			if (obj.UsedConditionStorageSlotGroupList != null)
			{
				foreach (global::VELROVIK.ShareDataFormat.UserStorageSlotGroup<global::VELROVIK.ShareDataFormat.UserStorageSlot> usedConditionStorageSlotGroupListItem in obj.UsedConditionStorageSlotGroupList)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.SubItemToken t_5 = global::ProtoBuf.ProtoWriter.StartSubItem(usedConditionStorageSlotGroupListItem, writer);
					// Elements are passed straight to the storage-slot-group writer, which handles
					// the nested slot contents.
					Write(usedConditionStorageSlotGroupListItem, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(t_5, writer);
				}
			}
			{
				// Field 6 is emitted in every message, just like field 4.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken t_6 = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
				Write(obj.ChangedRewardCurrency, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t_6, writer);
			}
			if (obj.ChangedConditionStorageSlotGroupList != null)
			{
				foreach (global::VELROVIK.ShareDataFormat.UserStorageSlotGroup<global::VELROVIK.ShareDataFormat.UserStorageSlot> changedConditionStorageSlotGroupListItem in obj.ChangedConditionStorageSlotGroupList)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.SubItemToken t_7 = global::ProtoBuf.ProtoWriter.StartSubItem(changedConditionStorageSlotGroupListItem, writer);
					Write(changedConditionStorageSlotGroupListItem, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(t_7, writer);
				}
			}
			if (obj.UserCharacterIncreaseExp != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken t_8 = global::ProtoBuf.ProtoWriter.StartSubItem(obj.UserCharacterIncreaseExp, writer);
				Write(obj.UserCharacterIncreaseExp, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t_8, writer);
			}
			if (obj.UserHouseIncreaseExp != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken t_9 = global::ProtoBuf.ProtoWriter.StartSubItem(obj.UserHouseIncreaseExp, writer);
				Write(obj.UserHouseIncreaseExp, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t_9, writer);
			}
			// CurrentCoin and CurrentCash are written only when non-zero. A reader that reuses an
			// object therefore keeps its old balance when the new value is 0.
			if (obj.CurrentCoin != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.CurrentCoin, writer);
			}
			if (obj.CurrentCash != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.CurrentCash, writer);
			}
			if (obj.RewardUnitList != null)
			{
				// Reward units follow the same one-header-per-element scheme as the storage slot
				// lists, here under field 12.
				foreach (global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit rewardUnitListItem in obj.RewardUnitList)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.SubItemToken t_12 = global::ProtoBuf.ProtoWriter.StartSubItem(rewardUnitListItem, writer);
					Write(rewardUnitListItem, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(t_12, writer);
				}
			}

		}
		
		/// <summary>
		/// Repeated fields are read in runs: after the first header of a list field, the do-while
		/// keeps consuming elements while the next header has the same number.
		/// </summary>
		private static global::VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteResponse Read(global::VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteResponse obj, global::ProtoBuf.ProtoReader reader)
		{
			int num; 
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
						obj.ResultNumber = reader.ReadInt32();
						continue;
					case 2:
						obj.TransactionSerial = reader.ReadInt64();
						continue;
					case 3:
						obj.QuestId = reader.ReadInt32();
						continue;
					case 4:
						{
							global::ProtoBuf.SubItemToken t_4 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							VELROVIK.ShareDataFormat.UserCost x_4 = FOMClientPacketDataSerializerResponse.Read(obj.RewardCurrency, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(t_4, reader);
							obj.RewardCurrency = x_4;
							continue;
						}
					case 5:
						{
							// If obj already has a list, new elements are appended to it.
							// Otherwise a fresh list collects them.
							List<global::VELROVIK.ShareDataFormat.UserStorageSlotGroup<global::VELROVIK.ShareDataFormat.UserStorageSlot>> x_5 = obj.UsedConditionStorageSlotGroupList;
							List<global::VELROVIK.ShareDataFormat.UserStorageSlotGroup<global::VELROVIK.ShareDataFormat.UserStorageSlot>> typedValue_5 = x_5 ?? new List<global::VELROVIK.ShareDataFormat.UserStorageSlotGroup<global::VELROVIK.ShareDataFormat.UserStorageSlot>>();
							// The current field number is captured so that TryReadFieldHeader can
							// accept only further entries of this same field and stop at any
							// other.
							int fieldNumber_5 = reader.FieldNumber;
							// Each pass opens a sub-item, reads one group, closes the scope and
							// appends the group. The do-while form is used because the first
							// header has already been consumed by the outer loop.
							do
							{
								global::ProtoBuf.SubItemToken t_5 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								global::VELROVIK.ShareDataFormat.UserStorageSlotGroup<global::VELROVIK.ShareDataFormat.UserStorageSlot> x_5_i;
								// The element reader gets null, so every group becomes a new
								// object instead of merging into a list entry.
								x_5_i = FOMClientPacketDataSerializerResponse.Read((VELROVIK.ShareDataFormat.UserStorageSlotGroup<global::VELROVIK.ShareDataFormat.UserStorageSlot>)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(t_5, reader);
								typedValue_5.Add(x_5_i);
							}
							while (reader.TryReadFieldHeader(fieldNumber_5));
							// If the existing list was reused, the elements are already in it and
							// x_5 becomes null, which skips the assignment. A newly created list
							// is assigned to obj.
							x_5 = ReferenceEquals(x_5, typedValue_5) ? null : typedValue_5;
							if (x_5 != null)
							{
								obj.UsedConditionStorageSlotGroupList = x_5;
							}
							continue;
						}
					case 6:
						{
							global::ProtoBuf.SubItemToken t_6 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							VELROVIK.ShareDataFormat.UserCost x_6 = FOMClientPacketDataSerializerResponse.Read(obj.ChangedRewardCurrency, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(t_6, reader);
							obj.ChangedRewardCurrency = x_6;
							continue;
						}
					case 7:
						{
							// Handles field 7 with the same run-based list read as field 5,
							// appending to ChangedConditionStorageSlotGroupList when it exists.
							List<global::VELROVIK.ShareDataFormat.UserStorageSlotGroup<global::VELROVIK.ShareDataFormat.UserStorageSlot>> x_7 = obj.ChangedConditionStorageSlotGroupList;
							List<global::VELROVIK.ShareDataFormat.UserStorageSlotGroup<global::VELROVIK.ShareDataFormat.UserStorageSlot>> typedValue_7 = x_7 ?? new List<global::VELROVIK.ShareDataFormat.UserStorageSlotGroup<global::VELROVIK.ShareDataFormat.UserStorageSlot>>();
							int fieldNumber_7 = reader.FieldNumber;
							do
							{
								global::ProtoBuf.SubItemToken t_7 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								global::VELROVIK.ShareDataFormat.UserStorageSlotGroup<global::VELROVIK.ShareDataFormat.UserStorageSlot> x_7_i;
								x_7_i = FOMClientPacketDataSerializerResponse.Read((VELROVIK.ShareDataFormat.UserStorageSlotGroup<global::VELROVIK.ShareDataFormat.UserStorageSlot>)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(t_7, reader);
								typedValue_7.Add(x_7_i);
							}
							while (reader.TryReadFieldHeader(fieldNumber_7));
							// Same reuse check: only a list created in this pass is assigned back
							// to obj.
							x_7 = ReferenceEquals(x_7, typedValue_7) ? null : typedValue_7;
							if (x_7 != null)
							{
								obj.ChangedConditionStorageSlotGroupList = x_7;
							}
							continue;
						}
					case 8:
						{
							global::ProtoBuf.SubItemToken t_8 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							// Experience data merges into any existing object and is assigned only
							// when non-null. The same rule applies to the house experience in
							// field 9.
							VELROVIK.ShareDataFormat.UserCharacterIncreaseExp x_8 = Read(obj.UserCharacterIncreaseExp, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(t_8, reader);
							if (x_8 != null)
							{
								obj.UserCharacterIncreaseExp = x_8;
							}
							continue;
						}
					case 9:
						{
							global::ProtoBuf.SubItemToken t_9 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							VELROVIK.ShareDataFormat.UserHouseIncreaseExp x_9 = Read(obj.UserHouseIncreaseExp, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(t_9, reader);
							if (x_9 != null)
							{
								obj.UserHouseIncreaseExp = x_9;
							}
							continue;
						}
					case 10:
						// A missing field 10 or 11 leaves the current coin or cash value on obj
						// unchanged.
						obj.CurrentCoin = reader.ReadInt32();
						continue;
					case 11:
						obj.CurrentCash = reader.ReadInt32();
						continue;
					case 12:
						{
							// Worked case: with RewardUnitList null and three consecutive field-12
							// entries, a new list of 3 units is built and assigned. If obj already
							// held 2 units, the same stream appends to that list, giving 5.
							List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> x_12 = obj.RewardUnitList;
							List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> typedValue_12 = x_12 ?? new List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit>();
							// A field-12 entry that appears again after another field re-enters
							// this case, and its run is appended to the list that now exists.
							int fieldNumber_12 = reader.FieldNumber;
							do
							{
								global::ProtoBuf.SubItemToken t_12 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit x_12_i;
								// Each reward unit is read fresh from null and added even if it is
								// empty.
								x_12_i = FOMClientPacketDataSerializerResponse.Read((VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(t_12, reader);
								typedValue_12.Add(x_12_i);
							}
							while (reader.TryReadFieldHeader(fieldNumber_12));
							x_12 = ReferenceEquals(x_12, typedValue_12) ? null : typedValue_12;
							if (x_12 != null)
							{
								obj.RewardUnitList = x_12;
							}
							continue;
						}

				}
				// Field numbers outside 1 to 12 are skipped, so extra fields from a peer do not
				// break the loop.
				reader.SkipField();
			}

			// The same instance that was passed in is returned, now holding every field read from
			// the stream merged over its previous state.
			return obj;
		}
		#endregion
	}
