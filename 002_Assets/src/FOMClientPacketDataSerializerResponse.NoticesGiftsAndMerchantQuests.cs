/*
 * Converts several shared data types to and from the protobuf wire format using protobuf-net's
 * low-level reader and writer: a cash shop product table enum, a treasure event state, system
 * notices, system gifts, wanderer merchant quests, and the writing side of friend hope list
 * entries. Each writer first rejects any subclass instance. It then emits the object's fields
 * under fixed field numbers, mostly skipping zero, null, false or default enum values. Each reader
 * loops over field headers until the end of the message. It creates and registers the target
 * object the first time it is needed, assigns each known field and skips unknown ones. Enums are
 * mapped to wire integers through explicit switches, and any value outside the known set throws
 * when reading or writing.
 */
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
{
    #region Enum Serialize
    /// <summary>
    /// Reads one varint and maps it through a fixed table, so the wire numbering does not depend on
    /// the numeric values the enum members have in C#. For example, a raw 2 becomes
    /// RECORD_PRODUCT_TYPE_TABLE. The incoming value argument has no effect on the result.
    /// </summary>
    private static VELROVIK.CashShopProductTableTypes Read(VELROVIK.CashShopProductTableTypes value, ProtoReader reader)
    {
        // This initial value only matters on the default branch, where ThrowEnumException is
        // expected to throw before the value is returned.
        VELROVIK.CashShopProductTableTypes result = default(VELROVIK.CashShopProductTableTypes);
        int raw = reader.ReadInt32();
        switch (raw)
        {
            case 0:
                result = VELROVIK.CashShopProductTableTypes.NONE;
                break;
            case 1:
                result = VELROVIK.CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE;
                break;
            case 2:
                result = VELROVIK.CashShopProductTableTypes.RECORD_PRODUCT_TYPE_TABLE;
                break;
            default:
                // An unrecognised wire number such as 3 raises an exception here instead of being
                // cast into an undefined enum member.
                reader.ThrowEnumException(typeof(VELROVIK.CashShopProductTableTypes), raw);
                break;
        }
        return result;
    }
    #endregion

    #region UserTreasureEventState
    /// <summary>
    /// Field numbers 1 to 6 form the wire contract with the matching Read below. Changing a number
    /// or a wire type on one side only will make the other side misread or skip the field.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.UserTreasureEventState obj, ProtoWriter writer)
    {
        // An exact type match is required because this writer only knows the base type's fields. A
        // derived instance would silently lose its extra data, so it is rejected instead.
        if (obj.GetType() != typeof(VELROVIK.ShareDataFormat.UserTreasureEventState)) { ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserTreasureEventState), obj.GetType()); }
        int eventTreasureKey = obj.EventTreasureKey;
        // Zero is omitted from the stream. The reader then leaves the property untouched, so a
        // round trip only restores 0 if a new object starts with 0.
        if (eventTreasureKey != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(eventTreasureKey, writer);
        }
        int slotNumber = obj.TreasureEventSlotNumber;
        if (slotNumber != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(slotNumber, writer);
        }
        int treasureUid = obj.TreasureUid;
        if (treasureUid != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(treasureUid, writer);
        }
        int currentRepeatCount = obj.CurrentRepeatCount;
        if (currentRepeatCount != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(currentRepeatCount, writer);
        }
        int maxRepeatCount = obj.MaxRepeatCount;
        if (maxRepeatCount != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(maxRepeatCount, writer);
        }
        // A TimeSpan has no native protobuf type. BclHelpers writes it as a nested
        // length-delimited message, which is why the header uses WireType.String rather than
        // Variant. TimeSpan.Zero is treated as the default and omitted.
        System.TimeSpan eventLeftTime = obj.EventLeftTime;
        if (!(eventLeftTime == System.TimeSpan.Zero))
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            BclHelpers.WriteTimeSpan(eventLeftTime, writer);
        }
    }

    /// <summary>
    /// The obj argument may be null. In that case an instance is created lazily on the first field,
    /// or at the end for an empty message. Fields absent from the stream keep whatever value obj
    /// already had, which lets a caller merge into an existing instance.
    /// </summary>
    private static VELROVIK.ShareDataFormat.UserTreasureEventState Read(VELROVIK.ShareDataFormat.UserTreasureEventState obj, ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the current message, which ends the loop. Fields
        // may arrive in any order, and a repeated field number simply overwrites the earlier
        // value.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    // NoteObject registers the new instance with the reader as soon as it exists,
                    // before any field is assigned. The same create-if-null step is repeated in
                    // every case because any field may be the first one seen.
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.UserTreasureEventState(), reader); }
                    obj.EventTreasureKey = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.UserTreasureEventState(), reader); }
                    obj.TreasureEventSlotNumber = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.UserTreasureEventState(), reader); }
                    obj.TreasureUid = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.UserTreasureEventState(), reader); }
                    obj.CurrentRepeatCount = reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.UserTreasureEventState(), reader); }
                    obj.MaxRepeatCount = reader.ReadInt32();
                    break;
                case 6:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.UserTreasureEventState(), reader); }
                    obj.EventLeftTime = BclHelpers.ReadTimeSpan(reader);
                    break;
                default:
                    // Unknown field numbers are consumed and discarded, so a message carrying
                    // extra fields still parses. The object is created first so that such a
                    // message still yields a non-null result.
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.UserTreasureEventState(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // A message with no fields at all still produces a fresh default instance, so callers
        // never receive null from this method.
        if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.UserTreasureEventState(), reader); }
        return obj;
    }
    #endregion

    #region SystemNotice
    /// <summary>
    /// Field numbers 1 to 6 must match the Read method below. Strings are skipped only when null,
    /// so an empty string is still sent and arrives as an empty string rather than null.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.SystemNotice obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(VELROVIK.ShareDataFormat.SystemNotice)) { ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.SystemNotice), obj.GetType()); }
        string message = obj.Message;
        if (message != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(message, writer);
        }
        string openParameter = obj.OpenParameter;
        if (openParameter != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(openParameter, writer);
        }
        // OpenType is a short, so WriteInt16 is used. On the wire it is still an ordinary varint
        // read back with ReadInt16.
        short openType = obj.OpenType;
        if (openType != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt16(openType, writer);
        }
        long noticeKey = obj.NoticeKey;
        if (noticeKey != 0L)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt64(noticeKey, writer);
        }
        VELROVIK.NoticeTypes noticeType = obj.NoticeType;
        // NORMAL is the default and is not written. Only SPECIAL actually reaches the switch,
        // where it is sent as 1. A NoticeTypes value outside the two listed members throws through
        // ThrowEnumException instead of being written.
        if (noticeType != VELROVIK.NoticeTypes.NORMAL)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            switch (noticeType)
            {
                case VELROVIK.NoticeTypes.NORMAL:
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                case VELROVIK.NoticeTypes.SPECIAL:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(writer, noticeType);
                    break;
            }
        }
        // Unlike every other field in this file, the start time is written unconditionally, even
        // when it holds the default DateTime. A reader therefore always receives field 6 from this
        // writer.
        System.DateTime noticeStartTime = obj.NoticeStartTime;
        ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
        BclHelpers.WriteDateTime(noticeStartTime, writer);
    }

    /// <summary>
    /// Reads the fields written above in any order. A missing NoticeType field leaves the property
    /// as it was, which Write relies on when it omits NORMAL.
    /// </summary>
    private static VELROVIK.ShareDataFormat.SystemNotice Read(VELROVIK.ShareDataFormat.SystemNotice obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    {
                        if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemNotice(), reader); }
                        // The null check keeps an existing Message in place if the reader returns
                        // null. Any string read, including an empty one, replaces the current
                        // value.
                        string message = reader.ReadString();
                        if (message != null)
                        {
                            obj.Message = message;
                        }
                        break;
                    }
                case 2:
                    {
                        if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemNotice(), reader); }
                        string openParameter = reader.ReadString();
                        if (openParameter != null)
                        {
                            obj.OpenParameter = openParameter;
                        }
                        break;
                    }
                case 3:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemNotice(), reader); }
                    obj.OpenType = reader.ReadInt16();
                    break;
                case 4:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemNotice(), reader); }
                    obj.NoticeKey = reader.ReadInt64();
                    break;
                case 5:
                    {
                        if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemNotice(), reader); }
                        // The wire value is mapped back explicitly: 0 becomes NORMAL and 1 becomes
                        // SPECIAL. Any other number, for example 2, throws before the property is
                        // assigned.
                        VELROVIK.NoticeTypes noticeType = default(VELROVIK.NoticeTypes);
                        int raw = reader.ReadInt32();
                        switch (raw)
                        {
                            case 0:
                                noticeType = VELROVIK.NoticeTypes.NORMAL;
                                break;
                            case 1:
                                noticeType = VELROVIK.NoticeTypes.SPECIAL;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(VELROVIK.NoticeTypes), raw);
                                break;
                        }
                        obj.NoticeType = noticeType;
                        break;
                    }
                case 6:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemNotice(), reader); }
                    // The DateTime comes from a nested message decoded by BclHelpers, matching the
                    // unconditional field 6 in Write.
                    obj.NoticeStartTime = BclHelpers.ReadDateTime(reader);
                    break;
                default:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemNotice(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemNotice(), reader); }
        return obj;
    }
    #endregion

    #region SystemGift
    /// <summary>
    /// Fields 1 to 8 mirror the Read below. The gift key is a 64-bit value written with WriteInt64,
    /// while item id and count are 32-bit.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.SystemGift obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(VELROVIK.ShareDataFormat.SystemGift)) { ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.SystemGift), obj.GetType()); }
        long giftKey = obj.GiftKey;
        if (giftKey != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(giftKey, writer);
        }
        string message = obj.Message;
        if (message != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(message, writer);
        }
        // The RewardTypes enum is translated member by member into wire numbers 0 to 18, and NONE
        // (0) is omitted as the default. For example, HOUSE_GACHA_TICKET is sent as 12 and
        // COSTUME_ITEM_DRESS_INVENTORY as 18. Adding an enum member requires a new case here and
        // in Read, or writing it will throw.
        VELROVIK.RewardTypes rewardType = obj.RewardType;
        if (rewardType != VELROVIK.RewardTypes.NONE)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            switch (rewardType)
            {
                case VELROVIK.RewardTypes.NONE:
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                case VELROVIK.RewardTypes.CURRENCY:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case VELROVIK.RewardTypes.RESOURCE_INVENTORY:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case VELROVIK.RewardTypes.DRESS_INVENTORY:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                case VELROVIK.RewardTypes.HOUSE_INVENTORY:
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                case VELROVIK.RewardTypes.FACTORY_INVENTORY:
                    ProtoWriter.WriteInt32(5, writer);
                    break;
                case VELROVIK.RewardTypes.DECO_INVENTORY:
                    ProtoWriter.WriteInt32(6, writer);
                    break;
                case VELROVIK.RewardTypes.TILE_INVENTORY:
                    ProtoWriter.WriteInt32(7, writer);
                    break;
                case VELROVIK.RewardTypes.CHARACTOR_EXP:
                    ProtoWriter.WriteInt32(8, writer);
                    break;
                case VELROVIK.RewardTypes.HOUSE_EXP:
                    ProtoWriter.WriteInt32(9, writer);
                    break;
                case VELROVIK.RewardTypes.ILLUST_BOOK:
                    ProtoWriter.WriteInt32(10, writer);
                    break;
                case VELROVIK.RewardTypes.CONSUMABLE_ITEM_INVENTORY:
                    ProtoWriter.WriteInt32(11, writer);
                    break;
                case VELROVIK.RewardTypes.HOUSE_GACHA_TICKET:
                    ProtoWriter.WriteInt32(12, writer);
                    break;
                case VELROVIK.RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY:
                    ProtoWriter.WriteInt32(13, writer);
                    break;
                case VELROVIK.RewardTypes.COSTUME_ITEM_HAT_INVENTORY:
                    ProtoWriter.WriteInt32(14, writer);
                    break;
                case VELROVIK.RewardTypes.COSTUME_ITEM_HAIR_INVENTORY:
                    ProtoWriter.WriteInt32(15, writer);
                    break;
                case VELROVIK.RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY:
                    ProtoWriter.WriteInt32(16, writer);
                    break;
                case VELROVIK.RewardTypes.COSTUME_ITEM_FACE_INVENTORY:
                    ProtoWriter.WriteInt32(17, writer);
                    break;
                case VELROVIK.RewardTypes.COSTUME_ITEM_DRESS_INVENTORY:
                    ProtoWriter.WriteInt32(18, writer);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(writer, rewardType);
                    break;
            }
        }
        int itemId = obj.ItemId;
        if (itemId != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(itemId, writer);
        }
        int itemCount = obj.ItemCount;
        if (itemCount != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(itemCount, writer);
        }
        // Only true is written. A false flag is omitted, and the reader leaves IsExpire at its
        // prior value.
        bool isExpire = obj.IsExpire;
        if (isExpire)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(isExpire, writer);
        }
        // ExpireDate is a TimeSpan even though its name suggests a date. It is encoded through
        // BclHelpers as a nested message under field 7 and omitted when zero.
        System.TimeSpan expireDate = obj.ExpireDate;
        if (!(expireDate == System.TimeSpan.Zero))
        {
            ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            BclHelpers.WriteTimeSpan(expireDate, writer);
        }
        // A null sender name is omitted, while an empty one is still written as field 8.
        string senderName = obj.SenderName;
        if (senderName != null)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            ProtoWriter.WriteString(senderName, writer);
        }
    }

    /// <summary>
    /// Decodes the eight gift fields. Each string field is assigned only when non-null, and all
    /// other fields overwrite the current value whenever their header appears.
    /// </summary>
    private static VELROVIK.ShareDataFormat.SystemGift Read(VELROVIK.ShareDataFormat.SystemGift obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemGift(), reader); }
                    obj.GiftKey = reader.ReadInt64();
                    break;
                case 2:
                    {
                        if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemGift(), reader); }
                        string message = reader.ReadString();
                        if (message != null)
                        {
                            obj.Message = message;
                        }
                        break;
                    }
                case 3:
                    {
                        if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemGift(), reader); }
                        // This is the inverse of the table in Write, so the two must stay in step:
                        // a raw 12 yields HOUSE_GACHA_TICKET.
                        VELROVIK.RewardTypes rewardType = default(VELROVIK.RewardTypes);
                        int raw = reader.ReadInt32();
                        switch (raw)
                        {
                            case 0:
                                rewardType = VELROVIK.RewardTypes.NONE;
                                break;
                            case 1:
                                rewardType = VELROVIK.RewardTypes.CURRENCY;
                                break;
                            case 2:
                                rewardType = VELROVIK.RewardTypes.RESOURCE_INVENTORY;
                                break;
                            case 3:
                                rewardType = VELROVIK.RewardTypes.DRESS_INVENTORY;
                                break;
                            case 4:
                                rewardType = VELROVIK.RewardTypes.HOUSE_INVENTORY;
                                break;
                            case 5:
                                rewardType = VELROVIK.RewardTypes.FACTORY_INVENTORY;
                                break;
                            case 6:
                                rewardType = VELROVIK.RewardTypes.DECO_INVENTORY;
                                break;
                            case 7:
                                rewardType = VELROVIK.RewardTypes.TILE_INVENTORY;
                                break;
                            case 8:
                                rewardType = VELROVIK.RewardTypes.CHARACTOR_EXP;
                                break;
                            case 9:
                                rewardType = VELROVIK.RewardTypes.HOUSE_EXP;
                                break;
                            case 10:
                                rewardType = VELROVIK.RewardTypes.ILLUST_BOOK;
                                break;
                            case 11:
                                rewardType = VELROVIK.RewardTypes.CONSUMABLE_ITEM_INVENTORY;
                                break;
                            case 12:
                                rewardType = VELROVIK.RewardTypes.HOUSE_GACHA_TICKET;
                                break;
                            case 13:
                                rewardType = VELROVIK.RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY;
                                break;
                            case 14:
                                rewardType = VELROVIK.RewardTypes.COSTUME_ITEM_HAT_INVENTORY;
                                break;
                            case 15:
                                rewardType = VELROVIK.RewardTypes.COSTUME_ITEM_HAIR_INVENTORY;
                                break;
                            case 16:
                                rewardType = VELROVIK.RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY;
                                break;
                            case 17:
                                rewardType = VELROVIK.RewardTypes.COSTUME_ITEM_FACE_INVENTORY;
                                break;
                            case 18:
                                rewardType = VELROVIK.RewardTypes.COSTUME_ITEM_DRESS_INVENTORY;
                                break;
                            default:
                                // Wire numbers above 18 or below 0, for example 19, are rejected
                                // with an enum exception instead of producing an undefined
                                // RewardTypes value.
                                reader.ThrowEnumException(typeof(VELROVIK.RewardTypes), raw);
                                break;
                        }
                        obj.RewardType = rewardType;
                        break;
                    }
                case 4:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemGift(), reader); }
                    obj.ItemId = reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemGift(), reader); }
                    obj.ItemCount = reader.ReadInt32();
                    break;
                case 6:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemGift(), reader); }
                    // The boolean arrives as a varint. A field that is present but false sets
                    // IsExpire to false explicitly.
                    obj.IsExpire = reader.ReadBoolean();
                    break;
                case 7:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemGift(), reader); }
                    obj.ExpireDate = BclHelpers.ReadTimeSpan(reader);
                    break;
                case 8:
                    {
                        if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemGift(), reader); }
                        string senderName = reader.ReadString();
                        if (senderName != null)
                        {
                            obj.SenderName = senderName;
                        }
                        break;
                    }
                default:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemGift(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.SystemGift(), reader); }
        return obj;
    }
    #endregion

    #region UserMerchantWandererQuest
    /// <summary>
    /// The quest carries a single field, QuestId, under field number 1. A zero id produces an empty
    /// message body.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.UserMerchantWandererQuest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(VELROVIK.ShareDataFormat.UserMerchantWandererQuest)) { ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserMerchantWandererQuest), obj.GetType()); }
        int questId = obj.QuestId;
        if (questId != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(questId, writer);
        }
    }

    /// <summary>
    /// An empty body, which is what Write produces for QuestId 0, still returns a new instance with
    /// QuestId left at its initial value.
    /// </summary>
    private static VELROVIK.ShareDataFormat.UserMerchantWandererQuest Read(VELROVIK.ShareDataFormat.UserMerchantWandererQuest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.UserMerchantWandererQuest(), reader); }
                    obj.QuestId = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.UserMerchantWandererQuest(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { ProtoReader.NoteObject(obj = new VELROVIK.ShareDataFormat.UserMerchantWandererQuest(), reader); }
        return obj;
    }
    #endregion

    #region UserFriendHopeList
    /// <summary>
    /// Writes up to seventeen fields numbered 1 to 17. The numbers do not follow a grouping of
    /// related data: UserTownLevel sits at 13, between the avatar face and dress fields (11 and 12)
    /// and the hat, gear and accessory fields (14 to 16). These numbers are part of the wire
    /// contract, so renumbering any of them breaks whatever decodes this message.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.UserFriendHopeList obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(VELROVIK.ShareDataFormat.UserFriendHopeList)) { ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserFriendHopeList), obj.GetType()); }
        // HopeKey and HopeUserKey are 64-bit values. Each is omitted when it is 0L.
        long hopeKey = obj.HopeKey;
        if (hopeKey != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(hopeKey, writer);
        }
        long hopeUserKey = obj.HopeUserKey;
        if (hopeUserKey != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(hopeUserKey, writer);
        }
        int level = obj.Level;
        if (level != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(level, writer);
        }
        // The three strings, nickname, comment and town name, are each skipped only when null, so
        // empty strings are still sent.
        string nickName = obj.NickName;
        if (nickName != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(nickName, writer);
        }
        string comment = obj.Comment;
        if (comment != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoWriter.WriteString(comment, writer);
        }
        string townName = obj.TownName;
        if (townName != null)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoWriter.WriteString(townName, writer);
        }
        // LastConnectionTime is a TimeSpan. Like the other TimeSpan fields in this file, it is
        // written as a BclHelpers nested message and left out when zero.
        System.TimeSpan lastConnectionTime = obj.LastConnectionTime;
        if (!(lastConnectionTime == System.TimeSpan.Zero))
        {
            ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            BclHelpers.WriteTimeSpan(lastConnectionTime, writer);
        }
        // Gender and Personality are plain integers here, not enums, so any value is written
        // without range checking. Only 0 is suppressed.
        int gender = obj.Gender;
        if (gender != 0)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteInt32(gender, writer);
        }
        int personality = obj.Personality;
        if (personality != 0)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteInt32(personality, writer);
        }
        int avataHair = obj.AvataHair;
        if (avataHair != 0)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoWriter.WriteInt32(avataHair, writer);
        }
        int avataFace = obj.AvataFace;
        if (avataFace != 0)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoWriter.WriteInt32(avataFace, writer);
        }
        int avataDress = obj.AvataDress;
        if (avataDress != 0)
        {
            ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
            ProtoWriter.WriteInt32(avataDress, writer);
        }
        int userTownLevel = obj.UserTownLevel;
        if (userTownLevel != 0)
        {
            ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
            ProtoWriter.WriteInt32(userTownLevel, writer);
        }
        int avataHat = obj.AvataHat;
        if (avataHat != 0)
        {
            ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
            ProtoWriter.WriteInt32(avataHat, writer);
        }
        int avataGear = obj.AvataGear;
        if (avataGear != 0)
        {
            ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
            ProtoWriter.WriteInt32(avataGear, writer);
        }
        int avataAccessory = obj.AvataAccessory;
        if (avataAccessory != 0)
        {
            ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
            ProtoWriter.WriteInt32(avataAccessory, writer);
        }
        // AchievementChoice is the highest field number, 17. A new field added to this type needs
        // an unused number above it, and the same number must be used wherever this message is
        // decoded.
        int achievementChoice = obj.AchievementChoice;
        if (achievementChoice != 0)
        {
            ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
            ProtoWriter.WriteInt32(achievementChoice, writer);
        }
    }
    #endregion
}
