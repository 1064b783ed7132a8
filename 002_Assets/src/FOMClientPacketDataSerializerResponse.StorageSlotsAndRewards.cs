/*
 * Converts several game data types to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader, with one Write and one Read overload per type, chosen by the static
 * type of the first argument. Each Write first rejects subclasses, then emits only fields that
 * differ from zero, false or null, each as a field header followed by its value. Each Read loops
 * over field headers until the reader reports the end of the current message, creates its target
 * object the first time it needs one, and skips any field number it does not know. Nested messages
 * are bracketed by StartSubItem and EndSubItem around a recursive Write or Read, and those calls
 * must stay paired and in that order. The only state shared between calls is the writer or reader
 * that is passed along.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
{
	/// <summary>
	/// Writes the group's slot list as repeated field 1, one length-delimited record per slot, so a
	/// list of three slots produces three separate field-1 records. A null list writes nothing, and
	/// so does an empty list, because the loop never runs.
	/// </summary>
	private static void Write(VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot> writer, global::ProtoBuf.ProtoWriter dest)
	{
		// Only the exact closed generic type is accepted. A subclass would carry members that
		// these field writes know nothing about, so ThrowUnexpectedSubtype raises an exception
		// instead of silently dropping them.
		if ((object)((object)writer).GetType() != typeof(VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot>))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot>), ((object)writer).GetType());
		}
		System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserStorageSlot> userStorageSlots = writer.UserStorageSlots;
		if (userStorageSlots != null)
		{
			System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserStorageSlot> list = userStorageSlots;
			using (System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserStorageSlot>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					VELROVIK.ShareDataFormat.UserStorageSlot current = enumerator.Current;
					// Wire type 2 is length-delimited. The header must come before StartSubItem so
					// that the length prefix sits directly after the field-1 tag.
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, (global::ProtoBuf.WireType)2, dest);
					// The token records where the nested message starts. EndSubItem needs that
					// same token after the nested Write so the writer can close the
					// length-prefixed block. Leaving out either call would unbalance the writer
					// for every later field.
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(current, dest);
					Write(current, dest);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}

	/// <summary>
	/// Reads a group into instance, or into a new object if instance is null. Slots are appended to
	/// any list the instance already holds rather than replacing it, so reading into an existing
	/// group merges the two.
	/// </summary>
	private static VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot> Read(VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot> instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
		// loop. For a nested read this is the boundary that StartSubItem set.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				// The group is created only when a field actually arrives. NoteObject registers
				// the new object with the reader before its contents are read.
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot> val = (instance = new VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot>());
					global::ProtoBuf.ProtoReader.NoteObject(val, source);
				}
				System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserStorageSlot> userStorageSlots = instance.UserStorageSlots;
				System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserStorageSlot> list = userStorageSlots;
				if (userStorageSlots == null)
				{
					userStorageSlots = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserStorageSlot>();
				}
				// The field number is saved so the loop below can keep consuming records for as
				// long as the next header repeats it. TryReadFieldHeader advances only on a match
				// and otherwise leaves the header for the outer loop.
				int fieldNumber = source.FieldNumber;
				do
				{
					System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserStorageSlot> list2 = userStorageSlots;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					// Passing null makes every element a fresh slot object instead of merging into
					// an existing one.
					VELROVIK.ShareDataFormat.UserStorageSlot val2 = Read((VELROVIK.ShareDataFormat.UserStorageSlot)null, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					list2.Add(val2);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				// The property is assigned only when a new list was created. If the instance
				// already had a list, the items were added to it in place. For example, an
				// existing list of 2 slots followed by 3 incoming records ends with 5 slots and no
				// assignment.
				list = ((list == userStorageSlots) ? null : userStorageSlots);
				if (list != null)
				{
					instance.UserStorageSlots = list;
				}
				continue;
			}
			// Unknown field numbers still cause the instance to be created before the field is
			// skipped, so a message made only of unknown fields still yields an object.
			if ((object)instance == null)
			{
				VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot> val3 = (instance = new VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot>());
				global::ProtoBuf.ProtoReader.NoteObject(val3, source);
			}
			source.SkipField();
		}
		// An empty message (no headers at all) still returns a new default group, so this Read
		// never returns null.
		if ((object)instance == null)
		{
			VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot> val4 = (instance = new VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot>());
			global::ProtoBuf.ProtoReader.NoteObject(val4, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes nine scalar fields, numbered 1 to 9, all as varints (wire type 0). A zero int or a
	/// false bool is omitted entirely, so a value of AcquireCoin = 0 adds no bytes at all. The
	/// reader then leaves that property at whatever the object already holds.
	/// </summary>
	private static void Write(VELROVIK.ShareDataFormat.UserCharacterIncreaseExp writer, global::ProtoBuf.ProtoWriter dest)
	{
		if ((object)((object)writer).GetType() != typeof(VELROVIK.ShareDataFormat.UserCharacterIncreaseExp))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserCharacterIncreaseExp), ((object)writer).GetType());
		}
		int acquireCharacterExp = writer.AcquireCharacterExp;
		if (acquireCharacterExp != 0)
		{
			// WriteInt32 under the varint wire type sign-extends negative values, so a negative
			// amount costs ten bytes on the wire, while small positive values such as 5 take one
			// byte.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(acquireCharacterExp, dest);
		}
		int characterLevel = writer.CharacterLevel;
		if (characterLevel != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(characterLevel, dest);
		}
		int characterExp = writer.CharacterExp;
		if (characterExp != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(characterExp, dest);
		}
		bool isChangedLevel = writer.IsChangedLevel;
		// Bools are written only when true. False is the absent state, and the reader never clears
		// a property that has no record.
		if (isChangedLevel)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(isChangedLevel, dest);
		}
		int acquireCoin = writer.AcquireCoin;
		if (acquireCoin != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(acquireCoin, dest);
		}
		int acquireCash = writer.AcquireCash;
		if (acquireCash != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(acquireCash, dest);
		}
		int changedCoin = writer.ChangedCoin;
		if (changedCoin != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(changedCoin, dest);
		}
		int changedCash = writer.ChangedCash;
		if (changedCash != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(changedCash, dest);
		}
		bool isLevelUpMerchantWanderer = writer.IsLevelUpMerchantWanderer;
		if (isLevelUpMerchantWanderer)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(isLevelUpMerchantWanderer, dest);
		}
	}

	/// <summary>
	/// Reads the scalar fields by number into instance, creating it if it is null. If a field
	/// number appears twice, the later value overwrites the earlier one. Field numbers 1 to 9 must
	/// stay matched to the Write above, or values land in the wrong properties without any error.
	/// </summary>
	private static VELROVIK.ShareDataFormat.UserCharacterIncreaseExp Read(VELROVIK.ShareDataFormat.UserCharacterIncreaseExp instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCharacterIncreaseExp val = (instance = new VELROVIK.ShareDataFormat.UserCharacterIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val, source);
				}
				// ReadInt32 decodes the varint, including the ten-byte sign-extended form of
				// negative numbers that the writer produces.
				int acquireCharacterExp = source.ReadInt32();
				instance.AcquireCharacterExp = acquireCharacterExp;
			}
			else if (num == 2)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCharacterIncreaseExp val2 = (instance = new VELROVIK.ShareDataFormat.UserCharacterIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val2, source);
				}
				int characterLevel = source.ReadInt32();
				instance.CharacterLevel = characterLevel;
			}
			else if (num == 3)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCharacterIncreaseExp val3 = (instance = new VELROVIK.ShareDataFormat.UserCharacterIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val3, source);
				}
				int characterExp = source.ReadInt32();
				instance.CharacterExp = characterExp;
			}
			else if (num == 4)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCharacterIncreaseExp val4 = (instance = new VELROVIK.ShareDataFormat.UserCharacterIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val4, source);
				}
				bool isChangedLevel = source.ReadBoolean();
				instance.IsChangedLevel = isChangedLevel;
			}
			else if (num == 5)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCharacterIncreaseExp val5 = (instance = new VELROVIK.ShareDataFormat.UserCharacterIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val5, source);
				}
				int acquireCoin = source.ReadInt32();
				instance.AcquireCoin = acquireCoin;
			}
			else if (num == 6)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCharacterIncreaseExp val6 = (instance = new VELROVIK.ShareDataFormat.UserCharacterIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val6, source);
				}
				int acquireCash = source.ReadInt32();
				instance.AcquireCash = acquireCash;
			}
			else if (num == 7)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCharacterIncreaseExp val7 = (instance = new VELROVIK.ShareDataFormat.UserCharacterIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val7, source);
				}
				int changedCoin = source.ReadInt32();
				instance.ChangedCoin = changedCoin;
			}
			else if (num == 8)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCharacterIncreaseExp val8 = (instance = new VELROVIK.ShareDataFormat.UserCharacterIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val8, source);
				}
				int changedCash = source.ReadInt32();
				instance.ChangedCash = changedCash;
			}
			else if (num == 9)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCharacterIncreaseExp val9 = (instance = new VELROVIK.ShareDataFormat.UserCharacterIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val9, source);
				}
				bool isLevelUpMerchantWanderer = source.ReadBoolean();
				instance.IsLevelUpMerchantWanderer = isLevelUpMerchantWanderer;
			}
			else
			{
				// Any number outside 1 to 9 is skipped using its own wire type, so fields added by
				// a newer sender do not break this reader.
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCharacterIncreaseExp val10 = (instance = new VELROVIK.ShareDataFormat.UserCharacterIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val10, source);
				}
				source.SkipField();
			}
		}
		// Guarantees a non-null result for an empty message, just as the other Read overloads here
		// do.
		if ((object)instance == null)
		{
			VELROVIK.ShareDataFormat.UserCharacterIncreaseExp val11 = (instance = new VELROVIK.ShareDataFormat.UserCharacterIncreaseExp());
			global::ProtoBuf.ProtoReader.NoteObject(val11, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes field 1 (HouseOnMap) and field 8 (HouseLevelupReward) as length-delimited nested
	/// messages, and fields 2 to 7 as varints. Zero, false and null values are omitted. The
	/// numbering differs from the character type: here AcquireCoin is field 4, where it is field 5
	/// in the character type, so numbers cannot be copied between the two.
	/// </summary>
	private static void Write(VELROVIK.ShareDataFormat.UserHouseIncreaseExp writer, global::ProtoBuf.ProtoWriter dest)
	{
		if ((object)((object)writer).GetType() != typeof(VELROVIK.ShareDataFormat.UserHouseIncreaseExp))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserHouseIncreaseExp), ((object)writer).GetType());
		}
		VELROVIK.ShareDataFormat.UserHouseOnMap houseOnMap = writer.HouseOnMap;
		if (houseOnMap != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, (global::ProtoBuf.WireType)2, dest);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(houseOnMap, dest);
			// Overload resolution picks the UserHouseOnMap Write, and it runs between the start
			// and end of the sub-item so its bytes fall inside this field's length prefix.
			Write(houseOnMap, dest);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
		}
		int acquireExp = writer.AcquireExp;
		if (acquireExp != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(acquireExp, dest);
		}
		bool isChangedLevel = writer.IsChangedLevel;
		if (isChangedLevel)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(isChangedLevel, dest);
		}
		int acquireCoin = writer.AcquireCoin;
		if (acquireCoin != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(acquireCoin, dest);
		}
		int acquireCash = writer.AcquireCash;
		if (acquireCash != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(acquireCash, dest);
		}
		int changedCoin = writer.ChangedCoin;
		if (changedCoin != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(changedCoin, dest);
		}
		int changedCash = writer.ChangedCash;
		if (changedCash != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(changedCash, dest);
		}
		VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit houseLevelupReward = writer.HouseLevelupReward;
		if (houseLevelupReward != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, (global::ProtoBuf.WireType)2, dest);
			global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(houseLevelupReward, dest);
			Write(houseLevelupReward, dest);
			global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
		}
	}

	/// <summary>
	/// Reads into instance, creating it if it is null. For each nested field, the existing nested
	/// object is passed to its Read, so incoming data merges into it rather than replacing it.
	/// </summary>
	private static VELROVIK.ShareDataFormat.UserHouseIncreaseExp Read(VELROVIK.ShareDataFormat.UserHouseIncreaseExp instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserHouseIncreaseExp val = (instance = new VELROVIK.ShareDataFormat.UserHouseIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val, source);
				}
				// The current HouseOnMap, possibly null, is handed to the nested Read. That Read
				// may fill in the existing object or build a new one.
				VELROVIK.ShareDataFormat.UserHouseOnMap subItemType = instance.HouseOnMap;
				// StartSubItem limits the reader to this field's length prefix, so the nested
				// Read's loop ends at the sub-message boundary rather than at the end of the outer
				// message.
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				VELROVIK.ShareDataFormat.UserHouseOnMap val2 = Read(subItemType, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				VELROVIK.ShareDataFormat.UserHouseOnMap val3 = val2;
				// The property is assigned only when the nested Read returns an object, so a null
				// result keeps whatever value was there before.
				if (val3 != null)
				{
					instance.HouseOnMap = val3;
				}
			}
			else if (num == 2)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserHouseIncreaseExp val4 = (instance = new VELROVIK.ShareDataFormat.UserHouseIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val4, source);
				}
				int acquireExp = source.ReadInt32();
				instance.AcquireExp = acquireExp;
			}
			else if (num == 3)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserHouseIncreaseExp val5 = (instance = new VELROVIK.ShareDataFormat.UserHouseIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val5, source);
				}
				bool isChangedLevel = source.ReadBoolean();
				instance.IsChangedLevel = isChangedLevel;
			}
			else if (num == 4)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserHouseIncreaseExp val6 = (instance = new VELROVIK.ShareDataFormat.UserHouseIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val6, source);
				}
				int acquireCoin = source.ReadInt32();
				instance.AcquireCoin = acquireCoin;
			}
			else if (num == 5)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserHouseIncreaseExp val7 = (instance = new VELROVIK.ShareDataFormat.UserHouseIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val7, source);
				}
				int acquireCash = source.ReadInt32();
				instance.AcquireCash = acquireCash;
			}
			else if (num == 6)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserHouseIncreaseExp val8 = (instance = new VELROVIK.ShareDataFormat.UserHouseIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val8, source);
				}
				int changedCoin = source.ReadInt32();
				instance.ChangedCoin = changedCoin;
			}
			else if (num == 7)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserHouseIncreaseExp val9 = (instance = new VELROVIK.ShareDataFormat.UserHouseIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val9, source);
				}
				int changedCash = source.ReadInt32();
				instance.ChangedCash = changedCash;
			}
			else if (num == 8)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserHouseIncreaseExp val10 = (instance = new VELROVIK.ShareDataFormat.UserHouseIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val10, source);
				}
				// This is the same merge pattern as field 1, applied to the level-up reward nested
				// message.
				VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit subItemType2 = instance.HouseLevelupReward;
				global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
				VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit val11 = Read(subItemType2, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
				VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit val12 = val11;
				if (val12 != null)
				{
					instance.HouseLevelupReward = val12;
				}
			}
			else
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserHouseIncreaseExp val13 = (instance = new VELROVIK.ShareDataFormat.UserHouseIncreaseExp());
					global::ProtoBuf.ProtoReader.NoteObject(val13, source);
				}
				source.SkipField();
			}
		}
		if ((object)instance == null)
		{
			VELROVIK.ShareDataFormat.UserHouseIncreaseExp val14 = (instance = new VELROVIK.ShareDataFormat.UserHouseIncreaseExp());
			global::ProtoBuf.ProtoReader.NoteObject(val14, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes up to four fields: two reward slots (fields 1 and 2) and a reward info (field 3) as
	/// nested messages, then a 64-bit key as a varint in field 4. Null references and a zero key
	/// are omitted.
	/// </summary>
	private static void Write(VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit writer, global::ProtoBuf.ProtoWriter dest)
	{
		if ((object)((object)writer).GetType() != typeof(VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit), ((object)writer).GetType());
		}
		VELROVIK.ShareDataFormat.UserRewardSlot acquireRewardSlot = writer.AcquireRewardSlot;
		if (acquireRewardSlot != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, (global::ProtoBuf.WireType)2, dest);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(acquireRewardSlot, dest);
			// This call resolves to the UserRewardSlot overload and is used for both slot fields.
			// Only the field number written before it tells acquired and changed apart on the
			// wire.
			Write(acquireRewardSlot, dest);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
		}
		VELROVIK.ShareDataFormat.UserRewardSlot changedRewardSlot = writer.ChangedRewardSlot;
		if (changedRewardSlot != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, (global::ProtoBuf.WireType)2, dest);
			global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(changedRewardSlot, dest);
			Write(changedRewardSlot, dest);
			global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
		}
		VELROVIK.ShareDataFormat.UserRewardInfo reward = writer.Reward;
		if (reward != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, (global::ProtoBuf.WireType)2, dest);
			global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(reward, dest);
			Write(reward, dest);
			global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
		}
		long systemGiftMailKey = writer.SystemGiftMailKey;
		// The key is a long, so it is compared against 0L and written with WriteInt64. Routing it
		// through WriteInt32 would cut off values above the int range.
		if (systemGiftMailKey != 0L)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt64(systemGiftMailKey, dest);
		}
	}

	/// <summary>
	/// Reads the three nested fields by merging into the existing sub-objects, and reads field 4 as
	/// a 64-bit varint. The object is created lazily on the first field.
	/// </summary>
	private static VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit Read(VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit val = (instance = new VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit());
					global::ProtoBuf.ProtoReader.NoteObject(val, source);
				}
				VELROVIK.ShareDataFormat.UserRewardSlot subItemType = instance.AcquireRewardSlot;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				VELROVIK.ShareDataFormat.UserRewardSlot val2 = Read(subItemType, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				VELROVIK.ShareDataFormat.UserRewardSlot val3 = val2;
				if (val3 != null)
				{
					instance.AcquireRewardSlot = val3;
				}
			}
			else if (num == 2)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit val4 = (instance = new VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit());
					global::ProtoBuf.ProtoReader.NoteObject(val4, source);
				}
				VELROVIK.ShareDataFormat.UserRewardSlot subItemType2 = instance.ChangedRewardSlot;
				global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
				VELROVIK.ShareDataFormat.UserRewardSlot val5 = Read(subItemType2, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
				VELROVIK.ShareDataFormat.UserRewardSlot val6 = val5;
				if (val6 != null)
				{
					instance.ChangedRewardSlot = val6;
				}
			}
			else if (num == 3)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit val7 = (instance = new VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit());
					global::ProtoBuf.ProtoReader.NoteObject(val7, source);
				}
				VELROVIK.ShareDataFormat.UserRewardInfo subItemType3 = instance.Reward;
				global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
				VELROVIK.ShareDataFormat.UserRewardInfo val8 = Read(subItemType3, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
				VELROVIK.ShareDataFormat.UserRewardInfo val9 = val8;
				if (val9 != null)
				{
					instance.Reward = val9;
				}
			}
			else if (num == 4)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit val10 = (instance = new VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit());
					global::ProtoBuf.ProtoReader.NoteObject(val10, source);
				}
				// ReadInt64 matches the WriteInt64 on the writing side. Reading this field as a
				// 32-bit value would fail or lose data for large keys.
				long systemGiftMailKey = source.ReadInt64();
				instance.SystemGiftMailKey = systemGiftMailKey;
			}
			else
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit val11 = (instance = new VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit());
					global::ProtoBuf.ProtoReader.NoteObject(val11, source);
				}
				source.SkipField();
			}
		}
		if ((object)instance == null)
		{
			VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit val12 = (instance = new VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit());
			global::ProtoBuf.ProtoReader.NoteObject(val12, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes the event product fields. Ints go out as varints, the enum in field 2 is written as
	/// an explicit 0, 1 or 2 through the switch, and the remaining time goes in field 6 through
	/// protobuf-net's TimeSpan encoding. Zero values and TimeSpan.Zero are omitted.
	/// </summary>
	private static void Write(VELROVIK.ShareDataFormat.UserCashShopEventProduct writer, global::ProtoBuf.ProtoWriter dest)
	{
		if ((object)((object)writer).GetType() != typeof(VELROVIK.ShareDataFormat.UserCashShopEventProduct))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserCashShopEventProduct), ((object)writer).GetType());
		}
		int eventCashShopProductKey = writer.EventCashShopProductKey;
		if (eventCashShopProductKey != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(eventCashShopProductKey, dest);
		}
		VELROVIK.CashShopProductTableTypes cashShopProductTableType = writer.CashShopProductTableType;
		// Only a non-zero enum value gets a header. Inside the switch, the NONE case writes 0 on
		// the wire.
		if (cashShopProductTableType != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, (global::ProtoBuf.WireType)0, dest);
			// The switch pins each enum member to a fixed wire number rather than its numeric
			// value, so the numbers on the wire stay as listed here even if the members are
			// renumbered. Any value not listed reaches the default case and throws through
			// ThrowEnumException.
			switch (cashShopProductTableType)
			{
			case VELROVIK.CashShopProductTableTypes.NONE:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
				break;
			case VELROVIK.CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				break;
			case VELROVIK.CashShopProductTableTypes.RECORD_PRODUCT_TYPE_TABLE:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
				break;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, cashShopProductTableType);
				break;
			}
		}
		int cashShopProductUid = writer.CashShopProductUid;
		if (cashShopProductUid != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(cashShopProductUid, dest);
		}
		int eventCostAmount = writer.EventCostAmount;
		if (eventCostAmount != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(eventCostAmount, dest);
		}
		int eventRewardAmount = writer.EventRewardAmount;
		if (eventRewardAmount != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, (global::ProtoBuf.WireType)0, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(eventRewardAmount, dest);
		}
		TimeSpan eventLeftTime = writer.EventLeftTime;
		// A zero duration is treated as absent and writes nothing. Any other value, negative
		// durations included, is written.
		if (!(eventLeftTime == TimeSpan.Zero))
		{
			// BclHelpers.WriteTimeSpan writes the value as a small nested message, which is why
			// this header uses wire type 2 rather than a varint.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, (global::ProtoBuf.WireType)2, dest);
			global::ProtoBuf.BclHelpers.WriteTimeSpan(eventLeftTime, dest);
		}
	}

	/// <summary>
	/// Reads the event product fields into instance, creating it if it is null. Field 2 maps the
	/// wire integers 0, 1 and 2 back to enum members.
	/// </summary>
	private static VELROVIK.ShareDataFormat.UserCashShopEventProduct Read(VELROVIK.ShareDataFormat.UserCashShopEventProduct instance, global::ProtoBuf.ProtoReader source)
	{
		// index holds the decoded enum and starts at the enum's default value.
		VELROVIK.CashShopProductTableTypes index = default(VELROVIK.CashShopProductTableTypes);
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCashShopEventProduct val = (instance = new VELROVIK.ShareDataFormat.UserCashShopEventProduct());
					global::ProtoBuf.ProtoReader.NoteObject(val, source);
				}
				int eventCashShopProductKey = source.ReadInt32();
				instance.EventCashShopProductKey = eventCashShopProductKey;
			}
			else if (num == 2)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCashShopEventProduct val2 = (instance = new VELROVIK.ShareDataFormat.UserCashShopEventProduct());
					global::ProtoBuf.ProtoReader.NoteObject(val2, source);
				}
				int enumValue = source.ReadInt32();
				// Example: a wire value of 1 becomes NORMAL_PRODUCT_TYPE_TABLE. A wire value of 5
				// reaches the default case, where ThrowEnumException throws, so the assignment
				// below never runs for an unknown value.
				switch (enumValue)
				{
				case 0:
					index = VELROVIK.CashShopProductTableTypes.NONE;
					break;
				case 1:
					index = VELROVIK.CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE;
					break;
				case 2:
					index = VELROVIK.CashShopProductTableTypes.RECORD_PRODUCT_TYPE_TABLE;
					break;
				default:
					source.ThrowEnumException(typeof(VELROVIK.CashShopProductTableTypes), enumValue);
					break;
				}
				VELROVIK.CashShopProductTableTypes val3 = index;
				instance.CashShopProductTableType = val3;
			}
			else if (num == 3)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCashShopEventProduct val4 = (instance = new VELROVIK.ShareDataFormat.UserCashShopEventProduct());
					global::ProtoBuf.ProtoReader.NoteObject(val4, source);
				}
				int cashShopProductUid = source.ReadInt32();
				instance.CashShopProductUid = cashShopProductUid;
			}
			else if (num == 4)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCashShopEventProduct val5 = (instance = new VELROVIK.ShareDataFormat.UserCashShopEventProduct());
					global::ProtoBuf.ProtoReader.NoteObject(val5, source);
				}
				int eventCostAmount = source.ReadInt32();
				instance.EventCostAmount = eventCostAmount;
			}
			else if (num == 5)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCashShopEventProduct val6 = (instance = new VELROVIK.ShareDataFormat.UserCashShopEventProduct());
					global::ProtoBuf.ProtoReader.NoteObject(val6, source);
				}
				int eventRewardAmount = source.ReadInt32();
				instance.EventRewardAmount = eventRewardAmount;
			}
			else if (num == 6)
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCashShopEventProduct val7 = (instance = new VELROVIK.ShareDataFormat.UserCashShopEventProduct());
					global::ProtoBuf.ProtoReader.NoteObject(val7, source);
				}
				// ReadTimeSpan consumes the nested message that WriteTimeSpan produced. It must
				// stay paired with that writer encoding.
				TimeSpan eventLeftTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source);
				instance.EventLeftTime = eventLeftTime;
			}
			else
			{
				if ((object)instance == null)
				{
					VELROVIK.ShareDataFormat.UserCashShopEventProduct val8 = (instance = new VELROVIK.ShareDataFormat.UserCashShopEventProduct());
					global::ProtoBuf.ProtoReader.NoteObject(val8, source);
				}
				source.SkipField();
			}
		}
		if ((object)instance == null)
		{
			VELROVIK.ShareDataFormat.UserCashShopEventProduct val9 = (instance = new VELROVIK.ShareDataFormat.UserCashShopEventProduct());
			global::ProtoBuf.ProtoReader.NoteObject(val9, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes a bare enum value as field 1, varint. Unlike the in-message form at field 2, the
	/// header is always written here, even for NONE. The same switch as above pins NONE,
	/// NORMAL_PRODUCT_TYPE_TABLE and RECORD_PRODUCT_TYPE_TABLE to 0, 1 and 2, and any other value
	/// throws.
	/// </summary>
	private static void Write(VELROVIK.CashShopProductTableTypes value, global::ProtoBuf.ProtoWriter dest)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, (global::ProtoBuf.WireType)0, dest);
		switch (value)
		{
		case VELROVIK.CashShopProductTableTypes.NONE:
			global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			break;
		case VELROVIK.CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE:
			global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			break;
		case VELROVIK.CashShopProductTableTypes.RECORD_PRODUCT_TYPE_TABLE:
			global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			break;
		default:
			global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}
}
