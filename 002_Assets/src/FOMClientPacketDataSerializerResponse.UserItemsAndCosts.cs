/*
 * Converts player inventory items, map pieces, factory state, sell slots, quests, treasures,
 * cooldown slots and costs to and from the protobuf wire format through protobuf-net's ProtoWriter
 * and ProtoReader. Each Write overload emits only fields whose value differs from zero, false,
 * TimeSpan.Zero or null, tagged with a fixed field number. Each Read overload loops over field
 * headers, sets the property matching each number and skips unknown numbers. Several readers
 * create their instance lazily and register it with NoteObject, while others require the caller to
 * pass an existing instance. UserRunningTreasure nests checkpoint messages by calling the
 * checkpoint Write and Read overloads between StartSubItem and EndSubItem.
 */
using VELROVIK;
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
{
	/// <summary>
	/// Writes StorageSlotKey, Id and Count as varint fields 1, 2 and 3. A zero value is left out
	/// entirely, so an item with Id 5 and Count 0 produces only the field-2 entry.
	/// </summary>
	private static void Write(UserItem instance, ProtoWriter dest)
	{
		// Only an object whose runtime type is exactly UserItem is accepted; any derived type
		// throws before anything is written.
		if (instance.GetType() != typeof(UserItem))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(UserItem), instance.GetType());
		}
		// Leaving out a zero works because the reader never touches an absent field, so the
		// property keeps whatever value the instance already holds.
		int storageSlotKey = instance.StorageSlotKey;
		if (storageSlotKey != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(storageSlotKey, dest);
		}
		int id = instance.Id;
		if (id != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(id, dest);
		}
		int count = instance.Count;
		if (count != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(count, dest);
		}
	}

	/// <summary>
	/// Fills the given instance from the stream, or creates one when null is passed. The result is
	/// never null: a message with no fields at all still returns a fresh UserItem.
	/// </summary>
	private static UserItem Read(UserItem instance, ProtoReader source)
	{
		int fieldNumber;
		// ReadFieldHeader returns zero or less at the end of the current message or sub-item,
		// which ends the loop.
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				// The object is created on the first field seen and registered with the reader
				// through NoteObject before any property is set. Each case repeats this because
				// any field may be the first one to arrive.
				if (instance == null)
				{
					UserItem userItem = new UserItem();
					global::ProtoBuf.ProtoReader.NoteObject(userItem, source);
					instance = userItem;
				}
				instance.StorageSlotKey = source.ReadInt32();
				break;
			case 2:
				if (instance == null)
				{
					UserItem userItem2 = new UserItem();
					global::ProtoBuf.ProtoReader.NoteObject(userItem2, source);
					instance = userItem2;
				}
				instance.Id = source.ReadInt32();
				break;
			case 3:
				if (instance == null)
				{
					UserItem userItem3 = new UserItem();
					global::ProtoBuf.ProtoReader.NoteObject(userItem3, source);
					instance = userItem3;
				}
				instance.Count = source.ReadInt32();
				break;
			// An unknown field number still forces the instance to exist, and SkipField then
			// discards that field's payload so the next header lines up.
			default:
				if (instance == null)
				{
					UserItem userItem4 = new UserItem();
					global::ProtoBuf.ProtoReader.NoteObject(userItem4, source);
					instance = userItem4;
				}
				source.SkipField();
				break;
			}
		}
		// Covers an empty message, where no case ran and nothing was created.
		if (instance == null)
		{
			UserItem userItem5 = new UserItem();
			global::ProtoBuf.ProtoReader.NoteObject(userItem5, source);
			instance = userItem5;
		}
		return instance;
	}

	/// <summary>
	/// Writes the six map-piece fields in field-number order, leaving out zero integers, false
	/// booleans and a zero BuildingType.
	/// </summary>
	private static void Write(UserMapPiece instance, ProtoWriter dest)
	{
		if (instance.GetType() != typeof(UserMapPiece))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(UserMapPiece), instance.GetType());
		}
		int mapPieceIndex = instance.MapPieceIndex;
		if (mapPieceIndex != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(mapPieceIndex, dest);
		}
		int tileId = instance.TileId;
		if (tileId != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(tileId, dest);
		}
		// Booleans go out only when true, because the reader treats a missing field as leaving the
		// property unchanged.
		bool tileReverse = instance.TileReverse;
		if (tileReverse)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(tileReverse, dest);
		}
		BuildingTypes buildingType = instance.BuildingType;
		// The enum is written only when its numeric value is nonzero. The switch then translates
		// each known member to a fixed wire number, so FACTORY goes out as 3 and TILE as 5,
		// whatever the enum's own numbering.
		if (buildingType != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			switch (buildingType)
			{
			case BuildingTypes.NONE:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
				break;
			case BuildingTypes.TOWN_HALL:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				break;
			case BuildingTypes.MANDRAKE_HOUSE:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
				break;
			case BuildingTypes.FACTORY:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
				break;
			case BuildingTypes.DECO:
				global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
				break;
			case BuildingTypes.TILE:
				global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
				break;
			// Any value outside the six listed members throws, after the field-4 header has
			// already been written to the destination.
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, buildingType);
				break;
			}
		}
		int buildingId = instance.BuildingId;
		if (buildingId != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(buildingId, dest);
		}
		bool buildingReverse = instance.BuildingReverse;
		if (buildingReverse)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(buildingReverse, dest);
		}
	}

	/// <summary>
	/// Mirrors the map-piece writer: fields 1 to 6 set the matching properties and unknown numbers
	/// are skipped, with the instance created lazily as in the item reader.
	/// </summary>
	private static UserMapPiece Read(UserMapPiece instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (instance == null)
				{
					UserMapPiece userMapPiece = new UserMapPiece();
					global::ProtoBuf.ProtoReader.NoteObject(userMapPiece, source);
					instance = userMapPiece;
				}
				instance.MapPieceIndex = source.ReadInt32();
				break;
			case 2:
				if (instance == null)
				{
					UserMapPiece userMapPiece2 = new UserMapPiece();
					global::ProtoBuf.ProtoReader.NoteObject(userMapPiece2, source);
					instance = userMapPiece2;
				}
				instance.TileId = source.ReadInt32();
				break;
			case 3:
				if (instance == null)
				{
					UserMapPiece userMapPiece3 = new UserMapPiece();
					global::ProtoBuf.ProtoReader.NoteObject(userMapPiece3, source);
					instance = userMapPiece3;
				}
				instance.TileReverse = source.ReadBoolean();
				break;
			case 4:
				if (instance == null)
				{
					UserMapPiece userMapPiece4 = new UserMapPiece();
					global::ProtoBuf.ProtoReader.NoteObject(userMapPiece4, source);
					instance = userMapPiece4;
				}
				// The raw varint is translated back through the same table the writer uses, so
				// wire value 2 becomes MANDRAKE_HOUSE. Keeping the two switches identical is what
				// makes a value survive the round trip.
				int buildingTypeValue = source.ReadInt32();
				switch (buildingTypeValue)
				{
				case 0:
					instance.BuildingType = BuildingTypes.NONE;
					break;
				case 1:
					instance.BuildingType = BuildingTypes.TOWN_HALL;
					break;
				case 2:
					instance.BuildingType = BuildingTypes.MANDRAKE_HOUSE;
					break;
				case 3:
					instance.BuildingType = BuildingTypes.FACTORY;
					break;
				case 4:
					instance.BuildingType = BuildingTypes.DECO;
					break;
				case 5:
					instance.BuildingType = BuildingTypes.TILE;
					break;
				// A wire number outside 0 to 5 throws rather than storing an undefined enum value.
				default:
					source.ThrowEnumException(typeof(BuildingTypes), buildingTypeValue);
					break;
				}
				break;
			case 5:
				if (instance == null)
				{
					UserMapPiece userMapPiece5 = new UserMapPiece();
					global::ProtoBuf.ProtoReader.NoteObject(userMapPiece5, source);
					instance = userMapPiece5;
				}
				instance.BuildingId = source.ReadInt32();
				break;
			case 6:
				if (instance == null)
				{
					UserMapPiece userMapPiece6 = new UserMapPiece();
					global::ProtoBuf.ProtoReader.NoteObject(userMapPiece6, source);
					instance = userMapPiece6;
				}
				instance.BuildingReverse = source.ReadBoolean();
				break;
			default:
				if (instance == null)
				{
					UserMapPiece userMapPiece7 = new UserMapPiece();
					global::ProtoBuf.ProtoReader.NoteObject(userMapPiece7, source);
					instance = userMapPiece7;
				}
				source.SkipField();
				break;
			}
		}
		if (instance == null)
		{
			UserMapPiece userMapPiece8 = new UserMapPiece();
			global::ProtoBuf.ProtoReader.NoteObject(userMapPiece8, source);
			instance = userMapPiece8;
		}
		return instance;
	}

	/// <summary>
	/// Writes the factory state. Fields 1 to 4 are varint integers and fields 5 and 6 are
	/// TimeSpans, each skipped when zero.
	/// </summary>
	private static void Write(UserBasicFactoryData instance, ProtoWriter dest)
	{
		if (instance.GetType() != typeof(UserBasicFactoryData))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(UserBasicFactoryData), instance.GetType());
		}
		int basicFactoryId = instance.BasicFactoryId;
		if (basicFactoryId != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(basicFactoryId, dest);
		}
		int level = instance.Level;
		if (level != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(level, dest);
		}
		int completedResourceItemCount = instance.CompletedResourceItemCount;
		if (completedResourceItemCount != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(completedResourceItemCount, dest);
		}
		int maxMakeStorage = instance.MaxMakeStorage;
		if (maxMakeStorage != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(maxMakeStorage, dest);
		}
		// A TimeSpan is written through BclHelpers as a length-delimited nested value, so its
		// header uses WireType.String rather than Variant.
		TimeSpan currentCompleteMakeItemLeftTime = instance.CurrentCompleteMakeItemLeftTime;
		if (currentCompleteMakeItemLeftTime != TimeSpan.Zero)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.BclHelpers.WriteTimeSpan(currentCompleteMakeItemLeftTime, dest);
		}
		TimeSpan oneOfMakeItemTime = instance.OneOfMakeItemTime;
		if (oneOfMakeItemTime != TimeSpan.Zero)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.BclHelpers.WriteTimeSpan(oneOfMakeItemTime, dest);
		}
	}

	/// <summary>
	/// Same lazy-create pattern as the other guarded readers; the two TimeSpan fields are decoded
	/// with the BclHelpers reader that matches the writer's encoding.
	/// </summary>
	private static UserBasicFactoryData Read(UserBasicFactoryData instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (instance == null)
				{
					UserBasicFactoryData userBasicFactoryData = new UserBasicFactoryData();
					global::ProtoBuf.ProtoReader.NoteObject(userBasicFactoryData, source);
					instance = userBasicFactoryData;
				}
				instance.BasicFactoryId = source.ReadInt32();
				break;
			case 2:
				if (instance == null)
				{
					UserBasicFactoryData userBasicFactoryData2 = new UserBasicFactoryData();
					global::ProtoBuf.ProtoReader.NoteObject(userBasicFactoryData2, source);
					instance = userBasicFactoryData2;
				}
				instance.Level = source.ReadInt32();
				break;
			case 3:
				if (instance == null)
				{
					UserBasicFactoryData userBasicFactoryData3 = new UserBasicFactoryData();
					global::ProtoBuf.ProtoReader.NoteObject(userBasicFactoryData3, source);
					instance = userBasicFactoryData3;
				}
				instance.CompletedResourceItemCount = source.ReadInt32();
				break;
			case 4:
				if (instance == null)
				{
					UserBasicFactoryData userBasicFactoryData4 = new UserBasicFactoryData();
					global::ProtoBuf.ProtoReader.NoteObject(userBasicFactoryData4, source);
					instance = userBasicFactoryData4;
				}
				instance.MaxMakeStorage = source.ReadInt32();
				break;
			case 5:
				if (instance == null)
				{
					UserBasicFactoryData userBasicFactoryData5 = new UserBasicFactoryData();
					global::ProtoBuf.ProtoReader.NoteObject(userBasicFactoryData5, source);
					instance = userBasicFactoryData5;
				}
				// ReadTimeSpan consumes the whole nested value that WriteTimeSpan produced for
				// field 5.
				instance.CurrentCompleteMakeItemLeftTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source);
				break;
			case 6:
				if (instance == null)
				{
					UserBasicFactoryData userBasicFactoryData6 = new UserBasicFactoryData();
					global::ProtoBuf.ProtoReader.NoteObject(userBasicFactoryData6, source);
					instance = userBasicFactoryData6;
				}
				instance.OneOfMakeItemTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source);
				break;
			default:
				if (instance == null)
				{
					UserBasicFactoryData userBasicFactoryData7 = new UserBasicFactoryData();
					global::ProtoBuf.ProtoReader.NoteObject(userBasicFactoryData7, source);
					instance = userBasicFactoryData7;
				}
				source.SkipField();
				break;
			}
		}
		if (instance == null)
		{
			UserBasicFactoryData userBasicFactoryData8 = new UserBasicFactoryData();
			global::ProtoBuf.ProtoReader.NoteObject(userBasicFactoryData8, source);
			instance = userBasicFactoryData8;
		}
		return instance;
	}

	/// <summary>
	/// Writes the four fields of a sell slot, leaving out zero values. A slot with ResourceItemId
	/// 12, count 0, no time left and RewardCoin 40 emits only fields 1 and 4.
	/// </summary>
	private static void Write(UserSellResourceItem instance, ProtoWriter dest)
	{
		int resourceItemId = instance.ResourceItemId;
		if (resourceItemId != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(resourceItemId, dest);
		}
		int resourceItemCount = instance.ResourceItemCount;
		if (resourceItemCount != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(resourceItemCount, dest);
		}
		TimeSpan leftTime = instance.LeftTime;
		if (leftTime != TimeSpan.Zero)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.BclHelpers.WriteTimeSpan(leftTime, dest);
		}
		int rewardCoin = instance.RewardCoin;
		if (rewardCoin != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardCoin, dest);
		}
	}

	/// <summary>
	/// Requires a non-null instance: every case assigns to it directly and nothing is created here.
	/// Fields absent from the stream keep the values the passed object already had.
	/// </summary>
	private static UserSellResourceItem Read(UserSellResourceItem instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				instance.ResourceItemId = source.ReadInt32();
				break;
			case 2:
				instance.ResourceItemCount = source.ReadInt32();
				break;
			case 3:
				instance.LeftTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source);
				break;
			case 4:
				instance.RewardCoin = source.ReadInt32();
				break;
			default:
				source.SkipField();
				break;
			}
		}
		return instance;
	}

	/// <summary>
	/// Writes QuestId as field 1, followed by every element of CompleteConditionState as its own
	/// field-2 entry.
	/// </summary>
	private static void Write(UserRunningQuest instance, ProtoWriter dest)
	{
		if (instance.GetType() != typeof(UserRunningQuest))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(UserRunningQuest), instance.GetType());
		}
		int questId = instance.QuestId;
		if (questId != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(questId, dest);
		}
		// A null list writes nothing. The early return skips no other field, because the list is
		// the last thing written.
		List<int> completeConditionState = instance.CompleteConditionState;
		if (completeConditionState == null)
		{
			return;
		}
		// Elements are written unpacked, each with its own header, so the list [4, 7] becomes two
		// separate field-2 varints and list order is kept.
		using (List<int>.Enumerator enumerator = completeConditionState.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				int current = enumerator.Current;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(current, dest);
			}
		}
	}

	/// <summary>
	/// Reads a running quest. Field 2 is appended element by element rather than replaced, so
	/// repeated field-2 entries build one list in stream order.
	/// </summary>
	private static UserRunningQuest Read(UserRunningQuest instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (instance == null)
				{
					UserRunningQuest userRunningQuest = new UserRunningQuest();
					global::ProtoBuf.ProtoReader.NoteObject(userRunningQuest, source);
					instance = userRunningQuest;
				}
				instance.QuestId = source.ReadInt32();
				break;
			case 2:
				if (instance == null)
				{
					UserRunningQuest userRunningQuest2 = new UserRunningQuest();
					global::ProtoBuf.ProtoReader.NoteObject(userRunningQuest2, source);
					instance = userRunningQuest2;
				}
				// The list is created only if missing. Later field-2 entries, or a list already on
				// a passed instance, are appended to rather than reset.
				if (instance.CompleteConditionState == null)
				{
					instance.CompleteConditionState = new List<int>();
				}
				// A length-delimited field 2 is read as a packed block: HasSubValue keeps yielding
				// varints until the block's length is used up. Both this and the unpacked form are
				// accepted, even though the writer produces only the unpacked form.
				if (source.WireType == global::ProtoBuf.WireType.String)
				{
					SubItemToken packedToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
					{
						instance.CompleteConditionState.Add(source.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(packedToken, source);
				}
				else
				{
					// In the unpacked form the current header is already consumed, so one value is
					// read first. TryReadFieldHeader then takes the next header only if it is
					// field 2 again, gathering a run of consecutive entries in one pass.
					do
					{
						instance.CompleteConditionState.Add(source.ReadInt32());
					}
					while (source.TryReadFieldHeader(fieldNumber));
				}
				break;
			default:
				if (instance == null)
				{
					UserRunningQuest userRunningQuest3 = new UserRunningQuest();
					global::ProtoBuf.ProtoReader.NoteObject(userRunningQuest3, source);
					instance = userRunningQuest3;
				}
				source.SkipField();
				break;
			}
		}
		if (instance == null)
		{
			UserRunningQuest userRunningQuest4 = new UserRunningQuest();
			global::ProtoBuf.ProtoReader.NoteObject(userRunningQuest4, source);
			instance = userRunningQuest4;
		}
		return instance;
	}

	/// <summary>
	/// Writes a running treasure: three scalar fields, then the house-id list as unpacked field-4
	/// varints, then each checkpoint as a nested field-5 message. A null list writes nothing for
	/// its field.
	/// </summary>
	private static void Write(UserRunningTreasure instance, ProtoWriter dest)
	{
		if (instance.GetType() != typeof(UserRunningTreasure))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(UserRunningTreasure), instance.GetType());
		}
		int treasureUid = instance.TreasureUid;
		if (treasureUid != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(treasureUid, dest);
		}
		int treasureCheckPointGroupId = instance.TreasureCheckPointGroupId;
		if (treasureCheckPointGroupId != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(treasureCheckPointGroupId, dest);
		}
		TimeSpan completeLeftTime = instance.CompleteLeftTime;
		if (completeLeftTime != TimeSpan.Zero)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.BclHelpers.WriteTimeSpan(completeLeftTime, dest);
		}
		List<int> treasureHouseIdList = instance.TreasureHouseIdList;
		if (treasureHouseIdList != null)
		{
			using (List<int>.Enumerator enumerator = treasureHouseIdList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int current = enumerator.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt32(current, dest);
				}
			}
		}
		// Each checkpoint becomes its own length-delimited entry under field 5, repeated once per
		// element.
		List<UserRunningTreasure.UserTreasureCheckPoint> treasureCheckPointList = instance.TreasureCheckPointList;
		if (treasureCheckPointList != null)
		{
			using (List<UserRunningTreasure.UserTreasureCheckPoint>.Enumerator enumerator2 = treasureCheckPointList.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					UserRunningTreasure.UserTreasureCheckPoint current2 = enumerator2.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
					// The header must come before StartSubItem, and EndSubItem must close the
					// token after the nested Write. Together they frame the checkpoint's bytes
					// with its length so the reader can find where it ends.
					SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(current2, dest);
					Write(current2, dest);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}

	/// <summary>
	/// Reads a running treasure. Field 4 accepts both packed and unpacked integer lists, as in the
	/// quest reader, and field 5 reads nested checkpoint messages.
	/// </summary>
	private static UserRunningTreasure Read(UserRunningTreasure instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (instance == null)
				{
					UserRunningTreasure userRunningTreasure = new UserRunningTreasure();
					global::ProtoBuf.ProtoReader.NoteObject(userRunningTreasure, source);
					instance = userRunningTreasure;
				}
				instance.TreasureUid = source.ReadInt32();
				break;
			case 2:
				if (instance == null)
				{
					UserRunningTreasure userRunningTreasure2 = new UserRunningTreasure();
					global::ProtoBuf.ProtoReader.NoteObject(userRunningTreasure2, source);
					instance = userRunningTreasure2;
				}
				instance.TreasureCheckPointGroupId = source.ReadInt32();
				break;
			case 3:
				if (instance == null)
				{
					UserRunningTreasure userRunningTreasure3 = new UserRunningTreasure();
					global::ProtoBuf.ProtoReader.NoteObject(userRunningTreasure3, source);
					instance = userRunningTreasure3;
				}
				instance.CompleteLeftTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source);
				break;
			case 4:
				if (instance == null)
				{
					UserRunningTreasure userRunningTreasure4 = new UserRunningTreasure();
					global::ProtoBuf.ProtoReader.NoteObject(userRunningTreasure4, source);
					instance = userRunningTreasure4;
				}
				if (instance.TreasureHouseIdList == null)
				{
					instance.TreasureHouseIdList = new List<int>();
				}
				if (source.WireType == global::ProtoBuf.WireType.String)
				{
					SubItemToken packedToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
					{
						instance.TreasureHouseIdList.Add(source.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(packedToken, source);
				}
				else
				{
					do
					{
						instance.TreasureHouseIdList.Add(source.ReadInt32());
					}
					while (source.TryReadFieldHeader(fieldNumber));
				}
				break;
			case 5:
				if (instance == null)
				{
					UserRunningTreasure userRunningTreasure5 = new UserRunningTreasure();
					global::ProtoBuf.ProtoReader.NoteObject(userRunningTreasure5, source);
					instance = userRunningTreasure5;
				}
				// Checkpoints found in the stream are appended to any list already present rather
				// than replacing it.
				if (instance.TreasureCheckPointList == null)
				{
					instance.TreasureCheckPointList = new List<UserRunningTreasure.UserTreasureCheckPoint>();
				}
				// Each pass reads one framed checkpoint; TryReadFieldHeader(5) continues only
				// while the very next header is another field-5 entry.
				do
				{
					SubItemToken checkPointToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
					// Null is passed so the checkpoint reader builds a new object for every
					// element. The StartSubItem and EndSubItem pair limits that read to this
					// checkpoint's own length.
					UserRunningTreasure.UserTreasureCheckPoint checkPoint = Read((UserRunningTreasure.UserTreasureCheckPoint)null, source);
					global::ProtoBuf.ProtoReader.EndSubItem(checkPointToken, source);
					instance.TreasureCheckPointList.Add(checkPoint);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				break;
			default:
				if (instance == null)
				{
					UserRunningTreasure userRunningTreasure6 = new UserRunningTreasure();
					global::ProtoBuf.ProtoReader.NoteObject(userRunningTreasure6, source);
					instance = userRunningTreasure6;
				}
				source.SkipField();
				break;
			}
		}
		if (instance == null)
		{
			UserRunningTreasure userRunningTreasure7 = new UserRunningTreasure();
			global::ProtoBuf.ProtoReader.NoteObject(userRunningTreasure7, source);
			instance = userRunningTreasure7;
		}
		return instance;
	}

	/// <summary>
	/// Writes the slot id as field 1 and the remaining cooldown as a nested TimeSpan in field 2,
	/// leaving out zero values.
	/// </summary>
	private static void Write(UserCoolDownSlotData instance, ProtoWriter dest)
	{
		int slotId = instance.SlotId;
		if (slotId != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(slotId, dest);
		}
		TimeSpan coolDownLeftTime = instance.CoolDownLeftTime;
		if (coolDownLeftTime != TimeSpan.Zero)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.BclHelpers.WriteTimeSpan(coolDownLeftTime, dest);
		}
	}

	/// <summary>
	/// Like the sell-slot reader, this needs a non-null instance, since it assigns to it directly
	/// without creating one.
	/// </summary>
	private static UserCoolDownSlotData Read(UserCoolDownSlotData instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				instance.SlotId = source.ReadInt32();
				break;
			case 2:
				instance.CoolDownLeftTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source);
				break;
			default:
				source.SkipField();
				break;
			}
		}
		return instance;
	}

	/// <summary>
	/// Writes the cost type as field 1 and the amount as field 2. A nonzero CostType is translated
	/// to a fixed wire number, for example CASH to 2, and any unlisted value throws.
	/// </summary>
	private static void Write(UserCost instance, ProtoWriter dest)
	{
		CostTypes costType = instance.CostType;
		if (costType != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			switch (costType)
			{
			case CostTypes.NONE:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
				break;
			case CostTypes.COIN:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				break;
			case CostTypes.CASH:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
				break;
			case CostTypes.REALMONEY:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
				break;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, costType);
				break;
			}
		}
		int cost = instance.Cost;
		if (cost != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(cost, dest);
		}
	}

	/// <summary>
	/// Needs a non-null instance; it sets CostType and Cost from fields 1 and 2 and skips any other
	/// field.
	/// </summary>
	private static UserCost Read(UserCost instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				// The wire number is translated back through the writer's table, so 3 becomes
				// REALMONEY; any other number throws instead of being stored.
				int costTypeValue = source.ReadInt32();
				switch (costTypeValue)
				{
				case 0:
					instance.CostType = CostTypes.NONE;
					break;
				case 1:
					instance.CostType = CostTypes.COIN;
					break;
				case 2:
					instance.CostType = CostTypes.CASH;
					break;
				case 3:
					instance.CostType = CostTypes.REALMONEY;
					break;
				default:
					source.ThrowEnumException(typeof(CostTypes), costTypeValue);
					break;
				}
				break;
			case 2:
				instance.Cost = source.ReadInt32();
				break;
			default:
				source.SkipField();
				break;
			}
		}
		return instance;
	}
}
