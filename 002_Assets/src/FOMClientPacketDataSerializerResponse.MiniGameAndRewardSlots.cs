/*
 * Protobuf serializers for four message types, written as static overloads on a partial TypeModel:
 * MiniGame, UserRewardSlot, UserFriendMyFriendList and UserFriendSearchList. Each Write overload
 * emits a field header and then the value, and skips any field holding its default (zero, null,
 * false or TimeSpan.Zero), so default values never reach the wire. The Read overloads for the
 * first three types loop over field headers until the reader reports none are left. They create
 * the target object only when the first field arrives or the stream ends, register it with
 * NoteObject, and skip unknown field numbers. Enum fields are mapped member by member to fixed
 * wire integers in both directions, and values outside those maps throw.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using VELROVIK;
using VELROVIK.ShareDataFormat;

  public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
  {
    /// <summary>
    /// Writes MiniGame as fields 1 to 4 in ascending order. obj must not be null, because the
    /// GetType call below dereferences it before any field is checked.
    /// </summary>
    static void Write(MiniGame obj, ProtoWriter dest)
    {
      // Only the exact type is accepted. A derived instance is rejected here instead of being
      // written with just the MiniGame fields.
      if (obj.GetType() != typeof(MiniGame)) TypeModel.ThrowUnexpectedSubtype(typeof(MiniGame), obj.GetType());
      // The zero-valued GameType is not written at all. Read then leaves GameType at whatever the
      // target object already held, which for a new instance is its default.
      if(obj.GameType != (MiniGameTypes)0)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // An explicit switch, not a cast, so the wire numbers stay fixed even if the enum's
        // underlying values change. Any member missing from this switch throws from
        // ThrowEnumException in the middle of the message.
        switch(obj.GameType)
        {
          case MiniGameTypes.NONE: ProtoWriter.WriteInt32((int)0, dest); break;
          case MiniGameTypes.HOTDOG: ProtoWriter.WriteInt32((int)1, dest); break;
          default: ProtoWriter.ThrowEnumException(dest, obj.GameType); break;
        }
      }
      // Written as an int64 varint, so a negative score takes ten bytes on the wire while small
      // positive scores take one or two.
      if(obj.MaxScore != (long)0)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt64(obj.MaxScore, dest);
      }
      if(obj.TodayMaxScore != (long)0)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt64(obj.TodayMaxScore, dest);
      }
      if(obj.LastRewardScore != (long)0)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt64(obj.LastRewardScore, dest);
      }
    }
    /// <summary>
    /// obj may be null, or an existing instance that the stream's fields are merged into; fields
    /// absent from the stream keep their current values on that instance. Returns the same instance
    /// it filled, or a new one.
    /// </summary>
    static MiniGame Read(MiniGame obj, ProtoReader source)
    {
      int num;
      // ReadFieldHeader returns zero at the end of the message, which ends the loop; any positive
      // value is a field number.
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch (num)
        {
          // Every case creates the instance before its first assignment, so whichever field
          // arrives first allocates it. The wire integer goes through the reverse of the Write
          // switch; for example, 1 becomes HOTDOG.
          case 1: if(obj == null) { MiniGame tmp = new MiniGame(); ProtoReader.NoteObject(tmp, source); obj = tmp; } int gameTypeValue = source.ReadInt32(); switch(gameTypeValue)
          {
            case 0: obj.GameType = MiniGameTypes.NONE; break;
            case 1: obj.GameType = MiniGameTypes.HOTDOG; break;
            // A wire number with no matching member throws instead of storing an undefined enum
            // value.
            default: source.ThrowEnumException(typeof(MiniGameTypes), gameTypeValue); break;
          } break; // case 1:
          case 2: if(obj == null) { MiniGame tmp = new MiniGame(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.MaxScore = (long)source.ReadInt64(); break;
          case 3: if(obj == null) { MiniGame tmp = new MiniGame(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.TodayMaxScore = (long)source.ReadInt64(); break;
          case 4: if(obj == null) { MiniGame tmp = new MiniGame(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.LastRewardScore = (long)source.ReadInt64(); break;
          // An unrecognised field number is consumed by SkipField according to its wire type, so
          // the fields after it are still read. continue and break behave the same here because
          // nothing follows the switch.
          default: if(obj == null) { MiniGame tmp = new MiniGame(); ProtoReader.NoteObject(tmp, source); obj = tmp; } source.SkipField(); continue;
        }
      }
      // Guarantees a non-null result for an empty message. A MiniGame with all four fields at zero
      // writes no bytes and reads back as a fresh instance.
      if(obj == null) { MiniGame tmp = new MiniGame(); ProtoReader.NoteObject(tmp, source); obj = tmp; }
      return obj;
    }

    /// <summary>
    /// Writes UserRewardSlot as fields 1 to 5. The same rules apply: the exact type is required,
    /// and zero values are omitted.
    /// </summary>
    static void Write(UserRewardSlot obj, ProtoWriter dest)
    {
      if (obj.GetType() != typeof(UserRewardSlot)) TypeModel.ThrowUnexpectedSubtype(typeof(UserRewardSlot), obj.GetType());
      if(obj.RewardType != (RewardTypes)0)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // Maps 19 RewardTypes members to wire numbers 0 to 18. A member added to the enum must be
        // added both here and in the Read switch, or writing it throws.
        switch(obj.RewardType)
        {
          case RewardTypes.NONE: ProtoWriter.WriteInt32((int)0, dest); break;
          case RewardTypes.CURRENCY: ProtoWriter.WriteInt32((int)1, dest); break;
          case RewardTypes.RESOURCE_INVENTORY: ProtoWriter.WriteInt32((int)2, dest); break;
          case RewardTypes.DRESS_INVENTORY: ProtoWriter.WriteInt32((int)3, dest); break;
          case RewardTypes.HOUSE_INVENTORY: ProtoWriter.WriteInt32((int)4, dest); break;
          case RewardTypes.FACTORY_INVENTORY: ProtoWriter.WriteInt32((int)5, dest); break;
          case RewardTypes.DECO_INVENTORY: ProtoWriter.WriteInt32((int)6, dest); break;
          case RewardTypes.TILE_INVENTORY: ProtoWriter.WriteInt32((int)7, dest); break;
          case RewardTypes.CHARACTOR_EXP: ProtoWriter.WriteInt32((int)8, dest); break;
          case RewardTypes.HOUSE_EXP: ProtoWriter.WriteInt32((int)9, dest); break;
          case RewardTypes.ILLUST_BOOK: ProtoWriter.WriteInt32((int)10, dest); break;
          case RewardTypes.CONSUMABLE_ITEM_INVENTORY: ProtoWriter.WriteInt32((int)11, dest); break;
          case RewardTypes.HOUSE_GACHA_TICKET: ProtoWriter.WriteInt32((int)12, dest); break;
          case RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY: ProtoWriter.WriteInt32((int)13, dest); break;
          case RewardTypes.COSTUME_ITEM_HAT_INVENTORY: ProtoWriter.WriteInt32((int)14, dest); break;
          case RewardTypes.COSTUME_ITEM_HAIR_INVENTORY: ProtoWriter.WriteInt32((int)15, dest); break;
          case RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY: ProtoWriter.WriteInt32((int)16, dest); break;
          case RewardTypes.COSTUME_ITEM_FACE_INVENTORY: ProtoWriter.WriteInt32((int)17, dest); break;
          case RewardTypes.COSTUME_ITEM_DRESS_INVENTORY: ProtoWriter.WriteInt32((int)18, dest); break;
          default: ProtoWriter.ThrowEnumException(dest, obj.RewardType); break;
        }
      }
      // StorageSlotKey, ItemId, ItemCount and ExtraParameter are int32 varints. A negative value
      // such as -1 is sign-extended and costs ten bytes, while zero costs nothing because it is
      // skipped.
      if(obj.StorageSlotKey != (int)0)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.StorageSlotKey, dest);
      }
      if(obj.ItemId != (int)0)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.ItemId, dest);
      }
      if(obj.ItemCount != (int)0)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.ItemCount, dest);
      }
      if(obj.ExtraParameter != (int)0)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.ExtraParameter, dest);
      }
    }
    /// <summary>
    /// Mirrors the UserRewardSlot Write layout: field 1 is the enum, and fields 2 to 5 are plain
    /// int32 values.
    /// </summary>
    static UserRewardSlot Read(UserRewardSlot obj, ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch (num)
        {
          // Reverse mapping of the Write switch; for example, wire value 7 becomes TILE_INVENTORY.
          // The two switches must stay in step, or values will round-trip as different members.
          case 1: if(obj == null) { UserRewardSlot tmp = new UserRewardSlot(); ProtoReader.NoteObject(tmp, source); obj = tmp; } int rewardTypeValue = source.ReadInt32(); switch(rewardTypeValue)
          {
            case 0: obj.RewardType = RewardTypes.NONE; break;
            case 1: obj.RewardType = RewardTypes.CURRENCY; break;
            case 2: obj.RewardType = RewardTypes.RESOURCE_INVENTORY; break;
            case 3: obj.RewardType = RewardTypes.DRESS_INVENTORY; break;
            case 4: obj.RewardType = RewardTypes.HOUSE_INVENTORY; break;
            case 5: obj.RewardType = RewardTypes.FACTORY_INVENTORY; break;
            case 6: obj.RewardType = RewardTypes.DECO_INVENTORY; break;
            case 7: obj.RewardType = RewardTypes.TILE_INVENTORY; break;
            case 8: obj.RewardType = RewardTypes.CHARACTOR_EXP; break;
            case 9: obj.RewardType = RewardTypes.HOUSE_EXP; break;
            case 10: obj.RewardType = RewardTypes.ILLUST_BOOK; break;
            case 11: obj.RewardType = RewardTypes.CONSUMABLE_ITEM_INVENTORY; break;
            case 12: obj.RewardType = RewardTypes.HOUSE_GACHA_TICKET; break;
            case 13: obj.RewardType = RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY; break;
            case 14: obj.RewardType = RewardTypes.COSTUME_ITEM_HAT_INVENTORY; break;
            case 15: obj.RewardType = RewardTypes.COSTUME_ITEM_HAIR_INVENTORY; break;
            case 16: obj.RewardType = RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY; break;
            case 17: obj.RewardType = RewardTypes.COSTUME_ITEM_FACE_INVENTORY; break;
            case 18: obj.RewardType = RewardTypes.COSTUME_ITEM_DRESS_INVENTORY; break;
            // An unknown reward number, such as 19, throws here and stops the read.
            default: source.ThrowEnumException(typeof(RewardTypes), rewardTypeValue); break;
          } break; // case 1:
          case 2: if(obj == null) { UserRewardSlot tmp = new UserRewardSlot(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.StorageSlotKey = (int)source.ReadInt32(); break;
          case 3: if(obj == null) { UserRewardSlot tmp = new UserRewardSlot(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.ItemId = (int)source.ReadInt32(); break;
          case 4: if(obj == null) { UserRewardSlot tmp = new UserRewardSlot(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.ItemCount = (int)source.ReadInt32(); break;
          case 5: if(obj == null) { UserRewardSlot tmp = new UserRewardSlot(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.ExtraParameter = (int)source.ReadInt32(); break;
          // Unknown fields are skipped without changing the slot, so only fields 1 to 5 affect the
          // result.
          default: if(obj == null) { UserRewardSlot tmp = new UserRewardSlot(); ProtoReader.NoteObject(tmp, source); obj = tmp; } source.SkipField(); continue;
        }
      }
      // An empty UserRewardSlot message still yields an instance, with every field at its default.
      if(obj == null) { UserRewardSlot tmp = new UserRewardSlot(); ProtoReader.NoteObject(tmp, source); obj = tmp; }
      return obj;
    }

    /// <summary>
    /// Writes a friend entry as fields 1 to 17. Field 6 is the only nested value, and field 13 is
    /// the only boolean.
    /// </summary>
    static void Write(UserFriendMyFriendList obj, ProtoWriter dest)
    {
      if (obj.GetType() != typeof(UserFriendMyFriendList)) TypeModel.ThrowUnexpectedSubtype(typeof(UserFriendMyFriendList), obj.GetType());
      if(obj.FriendUserKey != (long)0)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt64(obj.FriendUserKey, dest);
      }
      if(obj.UserLevel != (int)0)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.UserLevel, dest);
      }
      // Only null strings are omitted. An empty string is written as a zero-length field and reads
      // back as an empty string, not null.
      if(obj.NickName != null)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        ProtoWriter.WriteString(obj.NickName, dest);
      }
      if(obj.Comment != null)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
        ProtoWriter.WriteString(obj.Comment, dest);
      }
      if(obj.TownName != null)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        ProtoWriter.WriteString(obj.TownName, dest);
      }
      // TimeSpan is written through BclHelpers as a length-delimited sub-message, which is why the
      // header uses WireType.String. TimeSpan.Zero is omitted like other defaults.
      if (obj.LastConnectionTime != TimeSpan.Zero) { ProtoWriter.WriteFieldHeader(6, WireType.String, dest); BclHelpers.WriteTimeSpan(obj.LastConnectionTime, dest); }
      if(obj.Gender != (int)0)
      {
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.Gender, dest);
      }
      if(obj.Personality != (int)0)
      {
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.Personality, dest);
      }
      if(obj.AvataHair != (int)0)
      {
        ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AvataHair, dest);
      }
      if(obj.AvataFace != (int)0)
      {
        ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AvataFace, dest);
      }
      if(obj.AvataDress != (int)0)
      {
        ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AvataDress, dest);
      }
      if(obj.UserTownLevel != (int)0)
      {
        ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.UserTownLevel, dest);
      }
      // The flag is written only when true. A false value produces no bytes, and Read leaves the
      // property as it was.
      if((obj.IsHelpCheck != false))
      {
        ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(obj.IsHelpCheck, dest);
      }
      if(obj.AvataHat != (int)0)
      {
        ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AvataHat, dest);
      }
      if(obj.AvataGear != (int)0)
      {
        ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AvataGear, dest);
      }
      if(obj.AvataAccessory != (int)0)
      {
        ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AvataAccessory, dest);
      }
      if(obj.AchievementChoice != (int)0)
      {
        ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AchievementChoice, dest);
      }
    }
    /// <summary>
    /// Reads fields 1 to 17 using the same numbering as the Write overload above. Fields absent
    /// from the stream keep the values already on obj.
    /// </summary>
    static UserFriendMyFriendList Read(UserFriendMyFriendList obj, ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch (num)
        {
          case 1: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.FriendUserKey = (long)source.ReadInt64(); break;
          case 2: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.UserLevel = (int)source.ReadInt32(); break;
          // The string is assigned only when ReadString returns non-null; otherwise the existing
          // NickName is kept. The same pattern covers Comment and TownName.
          case 3: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } string tmpNickName = source.ReadString(); if(tmpNickName != null) obj.NickName = tmpNickName; break;
          case 4: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } string tmpComment = source.ReadString(); if(tmpComment != null) obj.Comment = tmpComment; break;
          case 5: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } string tmpTownName = source.ReadString(); if(tmpTownName != null) obj.TownName = tmpTownName; break;
          // BclHelpers.ReadTimeSpan consumes the nested sub-message written by WriteTimeSpan and
          // returns the decoded duration.
          case 6: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } TimeSpan __LastConnectionTimevalue; __LastConnectionTimevalue = BclHelpers.ReadTimeSpan(source); obj.LastConnectionTime = __LastConnectionTimevalue; break;
          case 7: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.Gender = (int)source.ReadInt32(); break;
          case 8: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.Personality = (int)source.ReadInt32(); break;
          case 9: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.AvataHair = (int)source.ReadInt32(); break;
          case 10: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.AvataFace = (int)source.ReadInt32(); break;
          case 11: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.AvataDress = (int)source.ReadInt32(); break;
          case 12: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.UserTownLevel = (int)source.ReadInt32(); break;
          // The boolean is read as a varint and stored directly. Any value reaching here is
          // assigned, including false.
          case 13: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } Boolean __IsHelpChecktmp = source.ReadBoolean(); obj.IsHelpCheck = __IsHelpChecktmp; break;
          case 14: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.AvataHat = (int)source.ReadInt32(); break;
          case 15: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.AvataGear = (int)source.ReadInt32(); break;
          case 16: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.AvataAccessory = (int)source.ReadInt32(); break;
          case 17: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } obj.AchievementChoice = (int)source.ReadInt32(); break;
          // Field numbers above 17, or any unrecognised number, are skipped so the rest of the
          // friend entry still loads.
          default: if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; } source.SkipField(); continue;
        }
      }
      // A friend entry with every field at its default arrives as zero bytes and still produces a
      // new instance.
      if(obj == null) { UserFriendMyFriendList tmp = new UserFriendMyFriendList(); ProtoReader.NoteObject(tmp, source); obj = tmp; }
      return obj;
    }

    /// <summary>
    /// Writes a search result with the same fields 1 to 12 as UserFriendMyFriendList but without
    /// IsHelpCheck. AvataHat, AvataGear, AvataAccessory and AchievementChoice therefore use numbers
    /// 13 to 16 instead of 14 to 17.
    /// </summary>
    static void Write(UserFriendSearchList obj, ProtoWriter dest)
    {
      if (obj.GetType() != typeof(UserFriendSearchList)) TypeModel.ThrowUnexpectedSubtype(typeof(UserFriendSearchList), obj.GetType());
      if(obj.FriendUserKey != (long)0)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt64(obj.FriendUserKey, dest);
      }
      if(obj.UserLevel != (int)0)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.UserLevel, dest);
      }
      if(obj.NickName != null)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        ProtoWriter.WriteString(obj.NickName, dest);
      }
      if(obj.Comment != null)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
        ProtoWriter.WriteString(obj.Comment, dest);
      }
      if(obj.TownName != null)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        ProtoWriter.WriteString(obj.TownName, dest);
      }
      if (obj.LastConnectionTime != TimeSpan.Zero) { ProtoWriter.WriteFieldHeader(6, WireType.String, dest); BclHelpers.WriteTimeSpan(obj.LastConnectionTime, dest); }
      if(obj.Gender != (int)0)
      {
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.Gender, dest);
      }
      if(obj.Personality != (int)0)
      {
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.Personality, dest);
      }
      if(obj.AvataHair != (int)0)
      {
        ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AvataHair, dest);
      }
      if(obj.AvataFace != (int)0)
      {
        ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AvataFace, dest);
      }
      if(obj.AvataDress != (int)0)
      {
        ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AvataDress, dest);
      }
      if(obj.UserTownLevel != (int)0)
      {
        ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.UserTownLevel, dest);
      }
      // Field 13 here is the int32 AvataHat, whereas in UserFriendMyFriendList it is the boolean
      // IsHelpCheck. Bytes written for one of these types cannot be read as the other without
      // fields landing in the wrong properties.
      if(obj.AvataHat != (int)0)
      {
        ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AvataHat, dest);
      }
      if(obj.AvataGear != (int)0)
      {
        ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AvataGear, dest);
      }
      if(obj.AvataAccessory != (int)0)
      {
        ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AvataAccessory, dest);
      }
      // AchievementChoice is the last field, number 16. Any new field added to this layout needs a
      // number not already used above.
      if(obj.AchievementChoice != (int)0)
      {
        ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.AchievementChoice, dest);
      }
    }
  }
