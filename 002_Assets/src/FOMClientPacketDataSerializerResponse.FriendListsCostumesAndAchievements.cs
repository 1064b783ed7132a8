/*
 * Turns several friend, reward, consumable, costume and achievement records into the protobuf wire
 * format and back, with one static Write and one Read overload per type and overload resolution
 * choosing the right pair. Each writer emits numbered fields, leaving out default scalars, and
 * puts nested records inside length-prefixed sub-items. Each reader loops over field headers until
 * the current message or sub-item ends, sets the matching property for each known field number and
 * skips any other. Enum values go through explicit switches that map members to wire integers, and
 * an unmapped value raises an enum exception in either direction.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
{
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
    /// <summary>
    /// Builds or fills a UserFriendHopeList from the reader. It returns the instance it was given,
    /// or a new one if none was given. Only fields 1 to 17 are understood, and any other field
    /// number is skipped rather than rejected.
    /// </summary>
    private static global::VELROVIK.ShareDataFormat.UserFriendHopeList Read(global::VELROVIK.ShareDataFormat.UserFriendHopeList value, global::ProtoBuf.ProtoReader source)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. A field number that appears twice is read twice, and for these scalar properties
        // the later value overwrites the earlier one.
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {
            default:
                // The instance is created only once a field has actually arrived. NoteObject
                // registers it with the reader so protobuf-net's object tracking can refer to it.
                // Creating it here also means a non-null caller instance is filled in place
                // instead of being replaced.
                if (value == null)
                {
                    value = new global::VELROVIK.ShareDataFormat.UserFriendHopeList();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                switch (field)
                {
                    case 1:
                        value.HopeKey = source.ReadInt64();
                        continue;
                    case 2:
                        value.HopeUserKey = source.ReadInt64();
                        continue;
                    case 3:
                        value.Level = source.ReadInt32();
                        continue;
                    case 4:
                        {
                            // A null string leaves NickName at its current value instead of
                            // clearing it. The same guard is used for Comment and TownName below.
                            string text = source.ReadString();
                            if (text != null)
                                value.NickName = text;
                        }
                        continue;
                    case 5:
                        {
                            string text = source.ReadString();
                            if (text != null)
                                value.Comment = text;
                        }
                        continue;
                    case 6:
                        {
                            string text = source.ReadString();
                            if (text != null)
                                value.TownName = text;
                        }
                        continue;
                    case 7:
                        // LastConnectionTime is stored in protobuf-net's own TimeSpan encoding and
                        // not as a plain integer, so BclHelpers has to decode it.
                        value.LastConnectionTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source);
                        continue;
                    case 8:
                        value.Gender = source.ReadInt32();
                        continue;
                    case 9:
                        value.Personality = source.ReadInt32();
                        continue;
                    case 10:
                        value.AvataHair = source.ReadInt32();
                        continue;
                    case 11:
                        value.AvataFace = source.ReadInt32();
                        continue;
                    case 12:
                        value.AvataDress = source.ReadInt32();
                        continue;
                    case 13:
                        value.UserTownLevel = source.ReadInt32();
                        continue;
                    case 14:
                        value.AvataHat = source.ReadInt32();
                        continue;
                    case 15:
                        value.AvataGear = source.ReadInt32();
                        continue;
                    case 16:
                        value.AvataAccessory = source.ReadInt32();
                        continue;
                    case 17:
                        value.AchievementChoice = source.ReadInt32();
                        continue;
                    // Unknown field numbers are consumed and discarded. A message that carries
                    // extra fields therefore still loads, and only the fields listed above take
                    // effect.
                    default:
                        source.SkipField();
                        continue;
                }
        }
        // This runs when the message had no fields at all, for example an empty sub-item. The
        // caller then still gets a fresh object holding its default values instead of null.
        if (value == null)
        {
            value = new global::VELROVIK.ShareDataFormat.UserFriendHopeList();
            global::ProtoBuf.ProtoReader.NoteObject(value, source);
        }
        return value;
    }
    /// <summary>
    /// Writes a UserFriendNominationRewardList as fields 1 to 3. Each field is written only when it
    /// differs from its type's default.
    /// </summary>
    private static void Write(global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList value, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact declared type may be written here. A derived instance is refused, because
        // this method knows only the base type's fields and any extra state of a subtype would be
        // lost silently.
        if (((object)value).GetType() != typeof(global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList), ((object)value).GetType());
        {
            long val = value.NominationRewardKey;
            // Defaults are omitted from the output. For example, NominationRewardKey 0 and
            // RewardId 7 produce only the header and value for field 2. On read, field 1 then
            // never arrives and the property keeps whatever the new object's constructor set.
            if (val != default(long))
            {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, dest);
            }
        }
        {
            int val = value.RewardId;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            bool val = value.IsGet;
            // False is the default for a bool, so IsGet is written only when it is true. A reader
            // that sees no field 3 leaves IsGet at its initial value.
            if (val)
            {
                ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
            }
        }
    }
    /// <summary>
    /// Reads the three reward fields using the same lazy-create and skip-unknown pattern as the
    /// hope list reader. An empty message still yields a new instance.
    /// </summary>
    private static global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList Read(global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList value, global::ProtoBuf.ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {
            default:
                if (value == null)
                {
                    value = new global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                switch (field)
                {
                    case 1:
                        value.NominationRewardKey = source.ReadInt64();
                        continue;
                    case 2:
                        value.RewardId = source.ReadInt32();
                        continue;
                    case 3:
                        // Field 3 is read as a boolean from a varint. This matches WriteBoolean on
                        // the write side, which only ever emits true.
                        value.IsGet = source.ReadBoolean();
                        continue;
                    default:
                        source.SkipField();
                        continue;
                }
        }
        if (value == null)
        {
            value = new global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList();
            global::ProtoBuf.ProtoReader.NoteObject(value, source);
        }
        return value;
    }
    /// <summary>
    /// Writes a standalone MerchantWandererOpenTypes value as field 1. Unlike the record writers,
    /// there is no default check here, so the value is always written, including the one mapped to
    /// wire 0.
    /// </summary>
    private static void Write(global::VELROVIK.MerchantWandererOpenTypes value, global::ProtoBuf.ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        // The switch fixes each member's wire number independently of the enum's underlying
        // values. For example, LEVEL_UP always goes out as 3. Reordering the enum in code
        // therefore doesn't change what is on the wire.
        switch (value)
        {
            case global::VELROVIK.MerchantWandererOpenTypes.NOW_COMING: global::ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
            case global::VELROVIK.MerchantWandererOpenTypes.EVENT: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
            case global::VELROVIK.MerchantWandererOpenTypes.LAST_OPEN_TIME: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
            case global::VELROVIK.MerchantWandererOpenTypes.LEVEL_UP: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
            case global::VELROVIK.MerchantWandererOpenTypes.TODAY_CONNECTION: global::ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
            case global::VELROVIK.MerchantWandererOpenTypes.NOW_COMING_END_QUEST: global::ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
            // A value with no case, such as an integer cast to the enum, is not written but causes
            // an enum exception through the writer.
            default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
        }
    }
    /// <summary>
    /// The incoming value is ignored, and the result comes only from the next varint. The mapping
    /// is the exact inverse of the writer's switch: wire 4, for example, gives TODAY_CONNECTION.
    /// </summary>
    private static global::VELROVIK.MerchantWandererOpenTypes Read(global::VELROVIK.MerchantWandererOpenTypes value, global::ProtoBuf.ProtoReader source)
    {
        int wireValue = source.ReadInt32();
        switch (wireValue)
        {
            case 0: return global::VELROVIK.MerchantWandererOpenTypes.NOW_COMING;
            case 1: return global::VELROVIK.MerchantWandererOpenTypes.EVENT;
            case 2: return global::VELROVIK.MerchantWandererOpenTypes.LAST_OPEN_TIME;
            case 3: return global::VELROVIK.MerchantWandererOpenTypes.LEVEL_UP;
            case 4: return global::VELROVIK.MerchantWandererOpenTypes.TODAY_CONNECTION;
            case 5: return global::VELROVIK.MerchantWandererOpenTypes.NOW_COMING_END_QUEST;
            // Wire numbers outside 0 to 5 raise the enum exception. The return that follows gives
            // this path the value the method's signature requires.
            default: source.ThrowEnumException(typeof(global::VELROVIK.MerchantWandererOpenTypes), wireValue); return default(global::VELROVIK.MerchantWandererOpenTypes);
        }
    }
    /// <summary>
    /// Writes a ConsumableItemConsumUnit as two optional nested UserItem records, in fields 1 and
    /// 2.
    /// </summary>
    private static void Write(global::VELROVIK.ShareDataFormat.ConsumableItemConsumUnit value, global::ProtoBuf.ProtoWriter dest)
    {
        if (((object)value).GetType() != typeof(global::VELROVIK.ShareDataFormat.ConsumableItemConsumUnit))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VELROVIK.ShareDataFormat.ConsumableItemConsumUnit), ((object)value).GetType());
        {
            global::VELROVIK.ShareDataFormat.UserItem val = value.UsedConsumableItem;
            // A null item writes nothing for that field, so the reader leaves the matching
            // property as it was.
            if (val != null)
            {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                // StartSubItem and EndSubItem bracket the nested record so a length prefix can be
                // written for it. The UserItem Write overload has to run between the two calls,
                // and the token must be passed back unchanged.
                var token = ProtoWriter.StartSubItem(val, dest);
                Write(val, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        {
            global::VELROVIK.ShareDataFormat.UserItem val = value.ChangedConsumableItem;
            if (val != null)
            {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                var token = ProtoWriter.StartSubItem(val, dest);
                Write(val, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    /// <summary>
    /// Reads a ConsumableItemConsumUnit. Each nested UserItem is read inside its own sub-item, so
    /// the inner reader stops at the sub-item's end rather than consuming the rest of this message.
    /// </summary>
    private static global::VELROVIK.ShareDataFormat.ConsumableItemConsumUnit Read(global::VELROVIK.ShareDataFormat.ConsumableItemConsumUnit value, global::ProtoBuf.ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {
            default:
                if (value == null)
                {
                    value = new global::VELROVIK.ShareDataFormat.ConsumableItemConsumUnit();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                switch (field)
                {
                    case 1:
                        {
                            // The current property value is passed to the UserItem reader so that
                            // a repeated field 1 can be merged into the object already present
                            // instead of starting over.
                            var oldVal = value.UsedConsumableItem;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var newVal = Read(oldVal, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            // The property is assigned only when the nested read gave an object,
                            // so a null result leaves the earlier value in place.
                            if (newVal != null) value.UsedConsumableItem = newVal;
                        }
                        continue;
                    case 2:
                        {
                            var oldVal = value.ChangedConsumableItem;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var newVal = Read(oldVal, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            if (newVal != null) value.ChangedConsumableItem = newVal;
                        }
                        continue;
                    default:
                        source.SkipField();
                        continue;
                }
        }
        if (value == null)
        {
            value = new global::VELROVIK.ShareDataFormat.ConsumableItemConsumUnit();
            global::ProtoBuf.ProtoReader.NoteObject(value, source);
        }
        return value;
    }
    /// <summary>
    /// Writes a CostumeItemData: an enum in field 1, an integer in field 2 and a nested UserCost in
    /// field 3.
    /// </summary>
    private static void Write(global::VELROVIK.ShareDataFormat.CostumeItemData value, global::ProtoBuf.ProtoWriter dest)
    {
        if (((object)value).GetType() != typeof(global::VELROVIK.ShareDataFormat.CostumeItemData))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VELROVIK.ShareDataFormat.CostumeItemData), ((object)value).GetType());
        {
            global::VELROVIK.CostumeItemTypes val = value.CostumeItemType;
            // The costume type is written only when it differs from the enum's default value. When
            // it is written, the switch maps each member to its wire number, so WEAPON, for
            // example, is sent as 6.
            if (val != default(global::VELROVIK.CostumeItemTypes))
            {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case global::VELROVIK.CostumeItemTypes.NONE: global::ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                    case global::VELROVIK.CostumeItemTypes.DRESS: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                    case global::VELROVIK.CostumeItemTypes.FACE: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                    case global::VELROVIK.CostumeItemTypes.GLASSES: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                    case global::VELROVIK.CostumeItemTypes.HAIR: global::ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                    case global::VELROVIK.CostumeItemTypes.HAT: global::ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                    case global::VELROVIK.CostumeItemTypes.WEAPON: global::ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val); break;
                }
            }
        }
        {
            int val = value.OpenUid;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            global::VELROVIK.ShareDataFormat.UserCost val = value.CostBuy;
            // Field 3 has no null or default check, unlike the other fields of this record, so a
            // header and sub-item are emitted on every call. The sub-item's contents come from the
            // UserCost Write overload given the current CostBuy.
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            var token = ProtoWriter.StartSubItem(null, dest);
            Write(val, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// Reads a CostumeItemData. It follows the same lazy-create loop as the other record readers,
    /// with an inline enum mapping for field 1 and a nested UserCost for field 3.
    /// </summary>
    private static global::VELROVIK.ShareDataFormat.CostumeItemData Read(global::VELROVIK.ShareDataFormat.CostumeItemData value, global::ProtoBuf.ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {
            default:
                if (value == null)
                {
                    value = new global::VELROVIK.ShareDataFormat.CostumeItemData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                switch (field)
                {
                    case 1:
                        {
                            // The varint is mapped back through the same table the writer uses, so
                            // wire 2 becomes FACE. If a later field 1 arrives, it replaces this
                            // value.
                            int wireValue = source.ReadInt32();
                            global::VELROVIK.CostumeItemTypes val1 = default(global::VELROVIK.CostumeItemTypes);
                            switch (wireValue)
                            {
                                case 0: val1 = global::VELROVIK.CostumeItemTypes.NONE; break;
                                case 1: val1 = global::VELROVIK.CostumeItemTypes.DRESS; break;
                                case 2: val1 = global::VELROVIK.CostumeItemTypes.FACE; break;
                                case 3: val1 = global::VELROVIK.CostumeItemTypes.GLASSES; break;
                                case 4: val1 = global::VELROVIK.CostumeItemTypes.HAIR; break;
                                case 5: val1 = global::VELROVIK.CostumeItemTypes.HAT; break;
                                case 6: val1 = global::VELROVIK.CostumeItemTypes.WEAPON; break;
                                // An unmapped wire number raises the enum exception before
                                // CostumeItemType is assigned.
                                default: source.ThrowEnumException(typeof(global::VELROVIK.CostumeItemTypes), wireValue); break;
                            }
                            value.CostumeItemType = val1;
                        }
                        continue;
                    case 2:
                        value.OpenUid = source.ReadInt32();
                        continue;
                    case 3:
                        {
                            global::VELROVIK.ShareDataFormat.UserCost oldVal = value.CostBuy;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // The existing CostBuy is passed in so the UserCost reader can fill it
                            // in place. Its result is then assigned to CostBuy without a null
                            // check, which differs from the consumable unit reader above.
                            var val = Read(oldVal, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            global::VELROVIK.ShareDataFormat.UserCost newVal = val;
                            value.CostBuy = newVal;
                        }
                        continue;
                    default:
                        source.SkipField();
                        continue;
                }
        }
        if (value == null)
        {
            value = new global::VELROVIK.ShareDataFormat.CostumeItemData();
            global::ProtoBuf.ProtoReader.NoteObject(value, source);
        }
        return value;
    }
    /// <summary>
    /// Writes a UserAvataChangeData as up to three variant fields. This writer has no exact-type
    /// check, so any instance handed to it is written through these three properties only.
    /// </summary>
    private static void Write(global::VELROVIK.ShareDataFormat.UserAvataChangeData value, global::ProtoBuf.ProtoWriter dest)
    {
        {
            // The costume type uses the same default check and member-to-wire table as the one in
            // CostumeItemData, so both records encode costume types the same way.
            global::VELROVIK.CostumeItemTypes val = value.CostumeItemType;
            if (val != default(global::VELROVIK.CostumeItemTypes))
            {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case global::VELROVIK.CostumeItemTypes.NONE: global::ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                    case global::VELROVIK.CostumeItemTypes.DRESS: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                    case global::VELROVIK.CostumeItemTypes.FACE: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                    case global::VELROVIK.CostumeItemTypes.GLASSES: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                    case global::VELROVIK.CostumeItemTypes.HAIR: global::ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                    case global::VELROVIK.CostumeItemTypes.HAT: global::ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                    case global::VELROVIK.CostumeItemTypes.WEAPON: global::ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val); break;
                }
            }
        }
        {
            // The acquisition route is a three-member enum mapped to wire 0 to 2. Like the field
            // above, it is written only when it differs from the enum's default.
            global::VELROVIK.CostumeItemGetRootTypes val = value.CostumeItemGetRootType;
            if (val != default(global::VELROVIK.CostumeItemGetRootTypes))
            {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case global::VELROVIK.CostumeItemGetRootTypes.NONE: global::ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                    case global::VELROVIK.CostumeItemGetRootTypes.NO_CHARGE: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                    case global::VELROVIK.CostumeItemGetRootTypes.CHARGE: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val); break;
                }
            }
        }
        {
            int val = value.Id;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
    }
    /// <summary>
    /// Fills the UserAvataChangeData it is given and returns that same reference. It has no
    /// lazy-creation step and no NoteObject registration, so the result depends entirely on the
    /// instance the caller passes in.
    /// </summary>
    private static global::VELROVIK.ShareDataFormat.UserAvataChangeData Read(global::VELROVIK.ShareDataFormat.UserAvataChangeData value, global::ProtoBuf.ProtoReader source)
    {
        int field;
        // Here the loop's switch handles field numbers directly, with no default-then-inner-switch
        // layering. Each case ends with break, which leaves the switch and returns to the next
        // ReadFieldHeader.
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {
            case 1:
                {
                    int wireValue = source.ReadInt32();
                    global::VELROVIK.CostumeItemTypes val = default(global::VELROVIK.CostumeItemTypes);
                    switch (wireValue)
                    {
                        case 0: val = global::VELROVIK.CostumeItemTypes.NONE; break;
                        case 1: val = global::VELROVIK.CostumeItemTypes.DRESS; break;
                        case 2: val = global::VELROVIK.CostumeItemTypes.FACE; break;
                        case 3: val = global::VELROVIK.CostumeItemTypes.GLASSES; break;
                        case 4: val = global::VELROVIK.CostumeItemTypes.HAIR; break;
                        case 5: val = global::VELROVIK.CostumeItemTypes.HAT; break;
                        case 6: val = global::VELROVIK.CostumeItemTypes.WEAPON; break;
                        default: source.ThrowEnumException(typeof(global::VELROVIK.CostumeItemTypes), wireValue); break;
                    }
                    value.CostumeItemType = val;
                }
                // An unknown wire number in field 1 or 2 raises the enum exception. Otherwise the
                // mapped member replaces the property even if an earlier occurrence of the field
                // had set it.
                break;
            case 2:
                {
                    int wireValue = source.ReadInt32();
                    global::VELROVIK.CostumeItemGetRootTypes val = default(global::VELROVIK.CostumeItemGetRootTypes);
                    switch (wireValue)
                    {
                        case 0: val = global::VELROVIK.CostumeItemGetRootTypes.NONE; break;
                        case 1: val = global::VELROVIK.CostumeItemGetRootTypes.NO_CHARGE; break;
                        case 2: val = global::VELROVIK.CostumeItemGetRootTypes.CHARGE; break;
                        default: source.ThrowEnumException(typeof(global::VELROVIK.CostumeItemGetRootTypes), wireValue); break;
                    }
                    value.CostumeItemGetRootType = val;
                }
                break;
            case 3:
                value.Id = source.ReadInt32();
                break;
            default:
                source.SkipField();
                break;
        }
        // Any field not numbered 1 to 3 has already been skipped by this point, so the returned
        // object holds only the last values seen for the known fields.
        return value;
    }
    /// <summary>
    /// Writes an AchievementItem as its type in field 1 and its count in field 2, leaving out
    /// either field when it holds its default.
    /// </summary>
    private static void Write(global::VELROVIK.ShareDataFormat.AchievementItem value, global::ProtoBuf.ProtoWriter dest)
    {
        if (((object)value).GetType() != typeof(global::VELROVIK.ShareDataFormat.AchievementItem))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VELROVIK.ShareDataFormat.AchievementItem), ((object)value).GetType());
        {
            global::VELROVIK.AchievementItemTypes val = value.AchievementItemType;
            // The achievement type goes through an explicit table, so
            // MERCHANTWANDERER_QUEST_COMPLETE, for example, is sent as 3. Any member missing from
            // the table raises the enum exception instead of being written.
            if (val != default(global::VELROVIK.AchievementItemTypes))
            {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case global::VELROVIK.AchievementItemTypes.NONE: global::ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                    case global::VELROVIK.AchievementItemTypes.TREASURE: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                    case global::VELROVIK.AchievementItemTypes.DECO_BUY: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                    case global::VELROVIK.AchievementItemTypes.MERCHANTWANDERER_QUEST_COMPLETE: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                    case global::VELROVIK.AchievementItemTypes.FRIEND_GUEST_BOOK_WRITE: global::ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                    case global::VELROVIK.AchievementItemTypes.FRIEND_MAND_HELP: global::ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val); break;
                }
            }
        }
        {
            int val = value.Count;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
    }
    /// <summary>
    /// Reads an AchievementItem using the lazy-create, skip-unknown loop. A missing field 2 leaves
    /// Count at the new object's initial value, which matches the writer leaving out a zero count.
    /// </summary>
    private static global::VELROVIK.ShareDataFormat.AchievementItem Read(global::VELROVIK.ShareDataFormat.AchievementItem value, global::ProtoBuf.ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {
            default:
                if (value == null)
                {
                    value = new global::VELROVIK.ShareDataFormat.AchievementItem();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                switch (field)
                {
                    case 1:
                        {
                            int wireValue = source.ReadInt32();
                            global::VELROVIK.AchievementItemTypes val1 = default(global::VELROVIK.AchievementItemTypes);
                            switch (wireValue)
                            {
                                case 0: val1 = global::VELROVIK.AchievementItemTypes.NONE; break;
                                case 1: val1 = global::VELROVIK.AchievementItemTypes.TREASURE; break;
                                case 2: val1 = global::VELROVIK.AchievementItemTypes.DECO_BUY; break;
                                case 3: val1 = global::VELROVIK.AchievementItemTypes.MERCHANTWANDERER_QUEST_COMPLETE; break;
                                case 4: val1 = global::VELROVIK.AchievementItemTypes.FRIEND_GUEST_BOOK_WRITE; break;
                                case 5: val1 = global::VELROVIK.AchievementItemTypes.FRIEND_MAND_HELP; break;
                                // An unknown achievement type raises the enum exception. For wire
                                // values 0 to 5, the table sets val1 before AchievementItemType is
                                // assigned.
                                default: source.ThrowEnumException(typeof(global::VELROVIK.AchievementItemTypes), wireValue); break;
                            }
                            value.AchievementItemType = val1;
                        }
                        continue;
                    case 2:
                        value.Count = source.ReadInt32();
                        continue;
                    default:
                        source.SkipField();
                        continue;
                }
        }
        // A zero-length sub-item reaches this point with no object yet, and gets a new, registered
        // AchievementItem in the same way as the other record readers.
        if (value == null)
        {
            value = new global::VELROVIK.ShareDataFormat.AchievementItem();
            global::ProtoBuf.ProtoReader.NoteObject(value, source);
        }
        return value;
    }
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
}
