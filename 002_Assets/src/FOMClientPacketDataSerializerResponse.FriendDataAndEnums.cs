/*
 * Protobuf-net read and write routines for several friend, factory, treasure and storage message
 * types and for the BuildingTypes, CostTypes and StorageTypes enums, as part of a TypeModel
 * subclass. Each Read method loops over field headers until the reader reports the end of the
 * message. It dispatches on the field number, creates the target object only on first need and
 * registers it with the reader, and skips unknown fields. Each Write method first rejects
 * subclasses, then emits every field whose value differs from zero or null, header first and value
 * second. Enum pairs map each member to a fixed integer and throw on any other value, so both
 * directions must change together.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using VELROVIK.ShareDataFormat;
using VELROVIK;

	public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
	{
		/// <summary>
		/// Builds or fills a UserFriendSearchList from the reader's current message, covering field
		/// numbers 1 to 16. For example, a message holding only field 3 set to "Bob" creates the
		/// object on that field, sets NickName, and then ends the loop. Every other property keeps
		/// whatever value the parameterless constructor gave it.
		/// </summary>
		private static VELROVIK.ShareDataFormat.UserFriendSearchList Read(VELROVIK.ShareDataFormat.UserFriendSearchList instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			// ReadFieldHeader returns zero or less at the end of the current message or sub-item,
			// which is the only way this loop ends.
			while ((num = source.ReadFieldHeader()) > 0)
			{

				switch (num)
				{
				case 1:
					{
						// The object is created lazily, so a caller-supplied instance is filled in
						// place rather than replaced. NoteObject registers the new object with the
						// reader, which protobuf-net uses for its reference tracking.
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						// Field 1 is read as a 64-bit varint, matching how the write routines here
						// emit their long keys with WireType.Variant.
						long __value =   source.ReadInt64();
							instance.FriendUserKey = __value;
						break;
					}
				case 2:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.UserLevel = __value;
						break;
					}
				case 3:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						string __value =   source.ReadString();
						// A null string from the reader leaves the property's current value
						// untouched instead of overwriting it with null.
						if (__value != null)
						{
							instance.NickName = __value;
						}
						break;
					}
				case 4:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						string __value =   source.ReadString();
						if (__value != null)
						{
							instance.Comment = __value;
						}
						break;
					}
				case 5:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						string __value =   source.ReadString();
						if (__value != null)
						{
							instance.TownName = __value;
						}
						break;
					}
				case 6:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						  // BclHelpers reads the TimeSpan as the nested message written by
						  // BclHelpers.WriteTimeSpan, so this field's layout must match that
						  // helper on the sending side.
						  TimeSpan __value =   BclHelpers.ReadTimeSpan(source);
							instance.LastConnectionTime = __value;
						break;
					}
				case 7:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.Gender = __value;
						break;
					}
				case 8:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.Personality = __value;
						break;
					}
				case 9:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.AvataHair = __value;
						break;
					}
				case 10:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.AvataFace = __value;
						break;
					}
				case 11:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.AvataDress = __value;
						break;
					}
				case 12:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.UserTownLevel = __value;
						break;
					}
				case 13:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.AvataHat = __value;
						break;
					}
				case 14:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.AvataGear = __value;
						break;
					}
				case 15:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.AvataAccessory = __value;
						break;
					}
				case 16:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.AchievementChoice = __value;
						break;
					}

				// Unknown field numbers still create the object, then get skipped by their wire
				// type. This lets newer senders add fields without breaking this reader.
				default:
					if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

					source.SkipField();
					break;
				}
			}

			// If the message had no fields at all, a new empty object is still returned, so
			// callers never receive null from this method.
			if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendSearchList(); ProtoReader.NoteObject(instance, source); }

			return instance;
		}
		
		/// <summary>
		/// Serializes a UserFriendGuestBookList as fields 1 to 5 in ascending order. Each field is
		/// written only when it holds a non-default value, so zero keys and null strings produce no
		/// bytes at all.
		/// </summary>
		private static void Write(VELROVIK.ShareDataFormat.UserFriendGuestBookList instance, global::ProtoBuf.ProtoWriter dest)
		{

			// Only the exact type is accepted. A derived instance throws rather than being written
			// silently as its base type and losing its extra data.
			if (instance.GetType() != typeof(VELROVIK.ShareDataFormat.UserFriendGuestBookList)) TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserFriendGuestBookList), instance.GetType());

			{
				long __value =   instance.GuestBookKey;
				// A GuestBookKey of 0 is omitted. When read back, the property then keeps the new
				// object's default value, which is only 0 if the constructor leaves it that way.
				if (__value != (long)0)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
					ProtoWriter.WriteInt64(__value, dest);
				}
			}
			{
				string __value =   instance.WriteText;
				// Null strings are omitted, while empty strings are still written as a zero-length
				// field.
				if (__value != null)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					ProtoWriter.WriteString(__value, dest);
				}
			}
			{
				string __value =   instance.NickName;
				if (__value != null)
				{
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					ProtoWriter.WriteString(__value, dest);
				}
			}
			{
				string __value =   instance.WriteTime;
				if (__value != null)
				{
					ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
					ProtoWriter.WriteString(__value, dest);
				}
			}
			{
				long __value =   instance.FriendUserKey;
				if (__value != (long)0)
				{
					ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
					ProtoWriter.WriteInt64(__value, dest);
				}
			}
		}
		
		/// <summary>
		/// Reverses the Write above: field 1 goes to GuestBookKey, 2 to WriteText, 3 to NickName, 4
		/// to WriteTime and 5 to FriendUserKey. Field numbers must stay in step with that Write
		/// method.
		/// </summary>
		private static VELROVIK.ShareDataFormat.UserFriendGuestBookList Read(VELROVIK.ShareDataFormat.UserFriendGuestBookList instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{

				switch (num)
				{
				case 1:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendGuestBookList(); ProtoReader.NoteObject(instance, source); }

						long __value =   source.ReadInt64();
							instance.GuestBookKey = __value;
						break;
					}
				case 2:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendGuestBookList(); ProtoReader.NoteObject(instance, source); }

						string __value =   source.ReadString();
						if (__value != null)
						{
							instance.WriteText = __value;
						}
						break;
					}
				case 3:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendGuestBookList(); ProtoReader.NoteObject(instance, source); }

						string __value =   source.ReadString();
						if (__value != null)
						{
							instance.NickName = __value;
						}
						break;
					}
				case 4:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendGuestBookList(); ProtoReader.NoteObject(instance, source); }

						string __value =   source.ReadString();
						if (__value != null)
						{
							instance.WriteTime = __value;
						}
						break;
					}
				case 5:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendGuestBookList(); ProtoReader.NoteObject(instance, source); }

						long __value =   source.ReadInt64();
							instance.FriendUserKey = __value;
						break;
					}

				default:
					if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendGuestBookList(); ProtoReader.NoteObject(instance, source); }

					source.SkipField();
					break;
				}
			}

			if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendGuestBookList(); ProtoReader.NoteObject(instance, source); }

			return instance;
		}
		
		/// <summary>
		/// Writes FriendListKey and FriendUserKey as 64-bit varints in fields 1 and 2, and
		/// FriendNickName as a string in field 3. Zero keys and a null name are left out.
		/// </summary>
		private static void Write(VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList instance, global::ProtoBuf.ProtoWriter dest)
		{

			if (instance.GetType() != typeof(VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList)) TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList), instance.GetType());

			{
				long __value =   instance.FriendListKey;
				if (__value != (long)0)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
					ProtoWriter.WriteInt64(__value, dest);
				}
			}
			{
				long __value =   instance.FriendUserKey;
				if (__value != (long)0)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
					ProtoWriter.WriteInt64(__value, dest);
				}
			}
			{
				string __value =   instance.FriendNickName;
				if (__value != null)
				{
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					ProtoWriter.WriteString(__value, dest);
				}
			}
		}
		
		/// <summary>
		/// Mirror of the Write above for fields 1 to 3. Unknown fields are skipped, and an empty
		/// message still yields a new object.
		/// </summary>
		private static VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList Read(VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{

				switch (num)
				{
				case 1:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList(); ProtoReader.NoteObject(instance, source); }

						long __value =   source.ReadInt64();
							instance.FriendListKey = __value;
						break;
					}
				case 2:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList(); ProtoReader.NoteObject(instance, source); }

						long __value =   source.ReadInt64();
							instance.FriendUserKey = __value;
						break;
					}
				case 3:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList(); ProtoReader.NoteObject(instance, source); }

						string __value =   source.ReadString();
						if (__value != null)
						{
							instance.FriendNickName = __value;
						}
						break;
					}

				default:
					if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList(); ProtoReader.NoteObject(instance, source); }

					source.SkipField();
					break;
				}
			}

			if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList(); ProtoReader.NoteObject(instance, source); }

			return instance;
		}
		
		/// <summary>
		/// Writes MakeResourceItemId in field 1 and CompleteLeftTime in field 2, leaving out zero
		/// values of either.
		/// </summary>
		private static void Write(VELROVIK.ShareDataFormat.UserFactoryMakeItem instance, global::ProtoBuf.ProtoWriter dest)
		{

			if (instance.GetType() != typeof(VELROVIK.ShareDataFormat.UserFactoryMakeItem)) TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserFactoryMakeItem), instance.GetType());

			{
				int __value =   instance.MakeResourceItemId;
				if (__value != (int)0)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
					ProtoWriter.WriteInt32(__value, dest);
				}
			}
			{
				  TimeSpan __value =   instance.CompleteLeftTime;
				// A zero TimeSpan is left out, so a reader receives no field 2 and keeps the
				// constructor's value for CompleteLeftTime.
				if ((__value != global::System.TimeSpan.Zero))
				{
					// WireType.String is used because BclHelpers encodes the TimeSpan as a
					// length-delimited nested message, not as a bare varint.
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					BclHelpers.WriteTimeSpan(__value, dest);
				}
			}
		}
		
		/// <summary>
		/// Reads field 1 as an int32 item id and field 2 as a BclHelpers TimeSpan, matching the
		/// Write above.
		/// </summary>
		private static VELROVIK.ShareDataFormat.UserFactoryMakeItem Read(VELROVIK.ShareDataFormat.UserFactoryMakeItem instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{

				switch (num)
				{
				case 1:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFactoryMakeItem(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.MakeResourceItemId = __value;
						break;
					}
				case 2:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFactoryMakeItem(); ProtoReader.NoteObject(instance, source); }

						  // This must stay paired with BclHelpers.WriteTimeSpan in the Write
						  // above, because both sides share the nested TimeSpan layout.
						  TimeSpan __value =   BclHelpers.ReadTimeSpan(source);
							instance.CompleteLeftTime = __value;
						break;
					}

				default:
					if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFactoryMakeItem(); ProtoReader.NoteObject(instance, source); }

					source.SkipField();
					break;
				}
			}

			if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserFactoryMakeItem(); ProtoReader.NoteObject(instance, source); }

			return instance;
		}
		
		/// <summary>
		/// Writes a BuildingTypes value as field 1 carrying a fixed integer from NONE = 0 to TILE =
		/// 5. The header is written before the switch, so even NONE is emitted.
		/// </summary>
		private static void Write(VELROVIK.BuildingTypes value, global::ProtoBuf.ProtoWriter dest)
		{

			// The header goes out before the value is checked. An unlisted value therefore leaves
			// a header in the stream just before the exception is thrown.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch (value)
			{

				case BuildingTypes.NONE:
				ProtoWriter.WriteInt32(0, dest);
				break;

				case BuildingTypes.TOWN_HALL:
				ProtoWriter.WriteInt32(1, dest);
				break;

				case BuildingTypes.MANDRAKE_HOUSE:
				ProtoWriter.WriteInt32(2, dest);
				break;

				case BuildingTypes.FACTORY:
				ProtoWriter.WriteInt32(3, dest);
				break;

				case BuildingTypes.DECO:
				ProtoWriter.WriteInt32(4, dest);
				break;

				case BuildingTypes.TILE:
				ProtoWriter.WriteInt32(5, dest);
				break;

				// Any value outside the six listed members throws, for example a value cast from
				// an out-of-range integer.
				default:
					ProtoWriter.ThrowEnumException(dest, value);
					break;
			}
		}
		
		/// <summary>
		/// Turns the integer read from the stream into a BuildingTypes member using the same table
		/// as the Write above. For example, 3 becomes FACTORY.
		/// </summary>
		private static VELROVIK.BuildingTypes Read(VELROVIK.BuildingTypes value, global::ProtoBuf.ProtoReader source)
		{
VELROVIK.BuildingTypes result = default(VELROVIK.BuildingTypes);
			// Only the value is read here. The caller must already have consumed the field header.
			int num =   source.ReadInt32();

			switch(num)
			{
				case 0:
					result = BuildingTypes.NONE;
					break;

				case 1:
					result = BuildingTypes.TOWN_HALL;
					break;

				case 2:
					result = BuildingTypes.MANDRAKE_HOUSE;
					break;

				case 3:
					result = BuildingTypes.FACTORY;
					break;

				case 4:
					result = BuildingTypes.DECO;
					break;

				case 5:
					result = BuildingTypes.TILE;
					break;

				// Integers outside 0 to 5 throw through the reader, so the method never returns a
				// value it does not recognize.
				default:
					source.ThrowEnumException(typeof(VELROVIK.BuildingTypes), num);
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Writes the checkpoint's sub-id in field 1 and its reward slot as an embedded message in
		/// field 2.
		/// </summary>
		private static void Write(VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint instance, global::ProtoBuf.ProtoWriter dest)
		{

			if (instance.GetType() != typeof(VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint)) TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint), instance.GetType());

			{
				int __value =   instance.TreasureCheckPointSubId;
				if (__value != (int)0)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
					ProtoWriter.WriteInt32(__value, dest);
				}
			}
			{
				VELROVIK.ShareDataFormat.UserRewardSlot __value =   instance.TreasureRewardSlot;
				// A null reward slot is left out entirely, so the reader keeps whatever
				// TreasureRewardSlot the new object starts with.
				if (__value != null)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					// StartSubItem and EndSubItem bracket the UserRewardSlot overload of Write, so
					// the nested bytes are framed as one length-delimited field 2.
					SubItemToken _sub = ProtoWriter.StartSubItem(__value, dest); Write(__value, dest); ProtoWriter.EndSubItem(_sub, dest);
				}
			}
		}
		
		/// <summary>
		/// Reads field 1 into TreasureCheckPointSubId and field 2 as an embedded UserRewardSlot.
		/// Unknown fields are skipped.
		/// </summary>
		private static VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint Read(VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{

				switch (num)
				{
				case 1:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint(); ProtoReader.NoteObject(instance, source); }

						int __value =   source.ReadInt32();
							instance.TreasureCheckPointSubId = __value;
						break;
					}
				case 2:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint(); ProtoReader.NoteObject(instance, source); }

						// The current slot is handed to the nested Read as the instance to
						// populate, rather than always starting from a fresh object.
						VELROVIK.ShareDataFormat.UserRewardSlot object1 = instance.TreasureRewardSlot;
						// StartSubItem limits the nested Read to field 2's length, so its header
						// loop stops at the end of the embedded message.
						SubItemToken token = ProtoReader.StartSubItem(source);
		var __object = Read(object1, source);
		ProtoReader.EndSubItem(token, source);
						// The property is only replaced when the nested Read returns an object. A
						// null result keeps the existing slot.
						if (__object != null)
						{
							instance.TreasureRewardSlot = __object;
						}
						break;
					}

				default:
					if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint(); ProtoReader.NoteObject(instance, source); }

					source.SkipField();
					break;
				}
			}

			if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint(); ProtoReader.NoteObject(instance, source); }

			return instance;
		}
		
		/// <summary>
		/// Writes a CostTypes value as field 1 with fixed integers: NONE = 0, COIN = 1, CASH = 2
		/// and REALMONEY = 3. Any other value throws after the header has been written.
		/// </summary>
		private static void Write(VELROVIK.CostTypes value, global::ProtoBuf.ProtoWriter dest)
		{

			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch (value)
			{

				case CostTypes.NONE:
				ProtoWriter.WriteInt32(0, dest);
				break;

				case CostTypes.COIN:
				ProtoWriter.WriteInt32(1, dest);
				break;

				case CostTypes.CASH:
				ProtoWriter.WriteInt32(2, dest);
				break;

				case CostTypes.REALMONEY:
				ProtoWriter.WriteInt32(3, dest);
				break;

				default:
					ProtoWriter.ThrowEnumException(dest, value);
					break;
			}
		}
		
		/// <summary>
		/// Maps integers 0 to 3 back to the four CostTypes members, reading only the value and not
		/// a header. Any other integer throws through the reader.
		/// </summary>
		private static VELROVIK.CostTypes Read(VELROVIK.CostTypes value, global::ProtoBuf.ProtoReader source)
		{
VELROVIK.CostTypes result = default(VELROVIK.CostTypes);
			int num =   source.ReadInt32();

			switch(num)
			{
				case 0:
					result = CostTypes.NONE;
					break;

				case 1:
					result = CostTypes.COIN;
					break;

				case 2:
					result = CostTypes.CASH;
					break;

				case 3:
					result = CostTypes.REALMONEY;
					break;

				default:
					source.ThrowEnumException(typeof(VELROVIK.CostTypes), num);
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Writes a storage slot as its StorageType in field 1, StorageSlotKey in field 2, Id in
		/// field 3 and Count in field 4. Each field is skipped when its value is zero or the enum's
		/// default.
		/// </summary>
		private static void Write(VELROVIK.ShareDataFormat.UserStorageSlot instance, global::ProtoBuf.ProtoWriter dest)
		{

			if (instance.GetType() != typeof(VELROVIK.ShareDataFormat.UserStorageSlot)) TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserStorageSlot), instance.GetType());

			{
				VELROVIK.StorageTypes __value =   instance.StorageType;
				// Unlike the standalone enum Write methods, this one skips the enum whose
				// underlying value is zero. A slot of that type carries no field 1 at all.
				if (__value != default(VELROVIK.StorageTypes))
				{
					ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			// Each StorageTypes member maps to a fixed integer from 0 to 20 in the order listed.
			// For example, HOUSE_MAP_STORAGE goes out as 8, so any reader of this field must use
			// the same table.
			switch (__value)
			{

				case StorageTypes.NONE:
				ProtoWriter.WriteInt32(0, dest);
				break;

				case StorageTypes.CURRENCY:
				ProtoWriter.WriteInt32(1, dest);
				break;

				case StorageTypes.RESOURCE_INVENTORY:
				ProtoWriter.WriteInt32(2, dest);
				break;

				case StorageTypes.DRESS_INVENTORY:
				ProtoWriter.WriteInt32(3, dest);
				break;

				case StorageTypes.HOUSE_INVENTORY:
				ProtoWriter.WriteInt32(4, dest);
				break;

				case StorageTypes.FACTORY_INVENTORY:
				ProtoWriter.WriteInt32(5, dest);
				break;

				case StorageTypes.DECO_INVENTORY:
				ProtoWriter.WriteInt32(6, dest);
				break;

				case StorageTypes.TILE_INVENTORY:
				ProtoWriter.WriteInt32(7, dest);
				break;

				case StorageTypes.HOUSE_MAP_STORAGE:
				ProtoWriter.WriteInt32(8, dest);
				break;

				case StorageTypes.FACTORY_MAP_STORAGE:
				ProtoWriter.WriteInt32(9, dest);
				break;

				case StorageTypes.DECO_MAP_PIECE:
				ProtoWriter.WriteInt32(10, dest);
				break;

				case StorageTypes.TILE_MAP_PIECE:
				ProtoWriter.WriteInt32(11, dest);
				break;

				case StorageTypes.CHARACTOR_EXP:
				ProtoWriter.WriteInt32(12, dest);
				break;

				case StorageTypes.ILLUST_BOOK:
				ProtoWriter.WriteInt32(13, dest);
				break;

				case StorageTypes.CONSUMABLE_ITEM_INVENTORY:
				ProtoWriter.WriteInt32(14, dest);
				break;

				case StorageTypes.COSTUME_ITEM_WEAPON_INVENTORY:
				ProtoWriter.WriteInt32(15, dest);
				break;

				case StorageTypes.COSTUME_ITEM_HAT_INVENTORY:
				ProtoWriter.WriteInt32(16, dest);
				break;

				case StorageTypes.COSTUME_ITEM_HAIR_INVENTORY:
				ProtoWriter.WriteInt32(17, dest);
				break;

				case StorageTypes.COSTUME_ITEM_GLASSES_INVENTORY:
				ProtoWriter.WriteInt32(18, dest);
				break;

				case StorageTypes.COSTUME_ITEM_FACE_INVENTORY:
				ProtoWriter.WriteInt32(19, dest);
				break;

				case StorageTypes.COSTUME_ITEM_DRESS_INVENTORY:
				ProtoWriter.WriteInt32(20, dest);
				break;

				// Unlisted StorageTypes values throw, and at that point the field 1 header has
				// already been written.
				default:
					ProtoWriter.ThrowEnumException(dest, __value);
					break;
			}
				}
			}
			{
				// Zero keys, ids and counts are left out. A slot with Count 0, for example, sends
				// no field 4 at all.
				int __value =   instance.StorageSlotKey;
				if (__value != (int)0)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
					ProtoWriter.WriteInt32(__value, dest);
				}
			}
			{
				int __value =   instance.Id;
				if (__value != (int)0)
				{
					ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
					ProtoWriter.WriteInt32(__value, dest);
				}
			}
			{
				int __value =   instance.Count;
				if (__value != (int)0)
				{
					ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
					ProtoWriter.WriteInt32(__value, dest);
				}
			}
		}
	}
