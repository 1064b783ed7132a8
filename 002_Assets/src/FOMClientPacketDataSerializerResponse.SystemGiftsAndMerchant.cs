/*
 * Serializes the gift, notice, treasure-cash and wandering-merchant response messages to the
 * protobuf wire format and reads them back, driving protobuf-net's ProtoWriter and ProtoReader
 * directly with one static Write and one static Read overload per message type. Each Write emits
 * fields in ascending field-number order. It leaves out scalars that hold their default value and
 * lists that are null, and hands each nested message to the Write overload for its type inside a
 * StartSubItem/EndSubItem pair. Each Read loops over field headers until none are left, fills the
 * instance it was given in place, skips unknown field numbers and returns that same instance.
 * Every message uses field 1 for ResultNumber and field 2 for TransactionSerial.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
{
    /// <summary>
    /// Writes fields 1 to 5 in order. The three scalars are omitted when zero, so on the wire a
    /// zero and an absent value look the same. The two currency fields have neither a default check
    /// nor a null check, so they are emitted as nested blocks every time.
    /// </summary>
    static void Write(TreasureSuccessWithCashResponse instance, ProtoWriter dest)
    {
        {
            var val = instance.ResultNumber;
            // Skipping zero keeps the message short. For example, a ResultNumber of 5 goes out as
            // header byte 0x08 ((1 << 3) | 0 for varint) followed by 0x05, while a ResultNumber of
            // 0 produces no bytes at all.
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.TransactionSerial;
            if (val != default(long))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                // A varint spends one byte per seven bits of value, so a serial below 128 costs
                // one byte and a negative serial costs ten.
                ProtoWriter.WriteInt64(val, dest);
            }
        }
        {
            var val = instance.TreasureId;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            // UsedCurrency is written even when it holds its default value, and StartSubItem
            // receives null instead of the value. The list and reward fields further down pass the
            // object being written instead.
            var val = instance.UsedCurrency;
            {
                // WireType.String marks a length-delimited field. For field 4 the header byte is
                // (4 << 3) | 2 = 0x22, and the bytes written by the nested Write between
                // StartSubItem and EndSubItem become its payload.
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                var token = ProtoWriter.StartSubItem(null, dest);
                Write(val, dest);
                // EndSubItem takes the token returned by the matching StartSubItem and closes that
                // length-delimited block, so the calls must stay paired and nested in order.
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        {
            var val = instance.ChangedResultCurrency;
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                var token = ProtoWriter.StartSubItem(null, dest);
                Write(val, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    /// <summary>
    /// Reads into the instance passed in rather than a new one, so fields absent from the stream
    /// keep the value the instance already held. Because Write never emits a zero ResultNumber,
    /// reading such a message into a reused instance leaves its old ResultNumber in place.
    /// </summary>
    static TreasureSuccessWithCashResponse Read(TreasureSuccessWithCashResponse instance, ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the data or at the limit of the enclosing
        // sub-item, which ends the loop. A nested Read therefore stops at its own block's
        // boundary.
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        instance.ResultNumber = source.ReadInt32();
                        continue;
                    }
                case 2:
                    {
                        instance.TransactionSerial = source.ReadInt64();
                        continue;
                    }
                case 3:
                    {
                        instance.TreasureId = source.ReadInt32();
                        continue;
                    }
                case 4:
                    {
                        var obj = instance.UsedCurrency;
                        // StartSubItem reads the length prefix and limits the reader to that many
                        // bytes, so the nested Read cannot consume the parent's later fields. The
                        // matching EndSubItem restores the outer limit.
                        var token = ProtoReader.StartSubItem(source);
                        // The current UsedCurrency is handed to the nested Read, and whatever that
                        // returns is stored back with no null check. The
                        // RewardNormalTypeResultUnit case further down does check for null.
                        var sub = Read(obj, source);
                        ProtoReader.EndSubItem(token, source);
                        instance.UsedCurrency = sub;
                        continue;
                    }
                case 5:
                    {
                        var obj = instance.ChangedResultCurrency;
                        var token = ProtoReader.StartSubItem(source);
                        var sub = Read(obj, source);
                        ProtoReader.EndSubItem(token, source);
                        instance.ChangedResultCurrency = sub;
                        continue;
                    }
                default:
                    // An unknown field number is skipped according to its wire type, so a sender
                    // that adds fields does not break this reader. The skipped data is dropped and
                    // not kept on the instance.
                    source.SkipField();
                    continue;
            }
        }
        return instance;
    }

    /// <summary>
    /// Writes field 3 as an unpacked repeated field: each notice gets its own header and
    /// length-delimited block, so three notices yield three 0x1A headers. A null list writes
    /// nothing, and so does an empty list, so the reader cannot tell the two apart.
    /// </summary>
    static void Write(SystemNoticeResponse instance, ProtoWriter dest)
    {
        {
            var val = instance.ResultNumber;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.TransactionSerial;
            if (val != default(long))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(val, dest);
            }
        }
        {
            var val = instance.NoticeList;
            if (val != null)
            {
                foreach (var item in val)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    // The item itself goes to StartSubItem here, unlike the null passed for the
                    // currency fields.
                    var token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
    }
    /// <summary>
    /// Uses the same header loop as every other Read; only the list case needs extra steps.
    /// </summary>
    static SystemNoticeResponse Read(SystemNoticeResponse instance, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        instance.ResultNumber = source.ReadInt32();
                        continue;
                    }
                case 2:
                    {
                        instance.TransactionSerial = source.ReadInt64();
                        continue;
                    }
                case 3:
                    {
                        // An existing NoticeList on the instance is appended to, not cleared, so
                        // reading into a reused instance keeps the earlier notices. A new list is
                        // made only when the property is null.
                        var newVal = instance.NoticeList;
                        var obj = newVal;
                        if (obj == null)
                        {
                            obj = new List<SystemNotice>();
                        }
                        // FieldNumber still holds the number of the header just read (3 here),
                        // which lets the loop below keep taking consecutive items with that same
                        // number.
                        int num = source.FieldNumber;
                        // The do-while first reads the item whose header ReadFieldHeader already
                        // consumed. TryReadFieldHeader(num) then consumes the next header only if
                        // it is also field 3. For three consecutive notices the body runs three
                        // times, and the final check returns false without consuming anything,
                        // leaving the next field to the outer loop.
                        do
                        {
                            var list = obj;
                            var token = ProtoReader.StartSubItem(source);
                            // The nested Read gets null rather than an existing element, so every
                            // list item is whatever that overload returns.
                            var item = Read((SystemNotice)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        }
                        while (source.TryReadFieldHeader(num));
                        var other = obj;
                        // Assigns only when a new list was created, since otherwise the items
                        // already went into the instance's own list. If field 3 appears again
                        // later, not adjacent, this case runs again and appends to the same list,
                        // so split runs still end in one list.
                        if (!object.ReferenceEquals(newVal, other))
                        {
                            if (other != null)
                            {
                                instance.NoticeList = other;
                            }
                        }
                        continue;
                    }
                default:
                    source.SkipField();
                    continue;
            }
        }
        return instance;
    }

    /// <summary>
    /// Same shape as the notice response, with GiftList as repeated field 3. Each gift is written
    /// as its own length-delimited element, and a null list is skipped.
    /// </summary>
    static void Write(SystemGiftResponse instance, ProtoWriter dest)
    {
        {
            var val = instance.ResultNumber;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.TransactionSerial;
            if (val != default(long))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(val, dest);
            }
        }
        {
            var val = instance.GiftList;
            if (val != null)
            {
                foreach (var item in val)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    var token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
    }
    /// <summary>
    /// Mirrors the notice reader. GiftList is created only when null and appended to otherwise, and
    /// it is reassigned only when it was newly created.
    /// </summary>
    static SystemGiftResponse Read(SystemGiftResponse instance, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        instance.ResultNumber = source.ReadInt32();
                        continue;
                    }
                case 2:
                    {
                        instance.TransactionSerial = source.ReadInt64();
                        continue;
                    }
                case 3:
                    {
                        var newVal = instance.GiftList;
                        var obj = newVal;
                        if (obj == null)
                        {
                            obj = new List<SystemGift>();
                        }
                        // Holds 3, the field number of the gift list, for the TryReadFieldHeader
                        // check that gathers consecutive gifts.
                        int num = source.FieldNumber;
                        do
                        {
                            var list = obj;
                            var token = ProtoReader.StartSubItem(source);
                            var item = Read((SystemGift)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        }
                        while (source.TryReadFieldHeader(num));
                        var other = obj;
                        if (!object.ReferenceEquals(newVal, other))
                        {
                            if (other != null)
                            {
                                instance.GiftList = other;
                            }
                        }
                        continue;
                    }
                default:
                    source.SkipField();
                    continue;
            }
        }
        return instance;
    }

    /// <summary>
    /// Field 3 is a single nested RewardNormalTypeResultUnit rather than a list. It is left out
    /// entirely when null, so an absent field on the wire means null.
    /// </summary>
    static void Write(SystemGiftGetItemResponse instance, ProtoWriter dest)
    {
        {
            var val = instance.ResultNumber;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.TransactionSerial;
            if (val != default(long))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(val, dest);
            }
        }
        {
            var val = instance.RewardNormalTypeResultUnit;
            if (val != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                // Unlike the currency fields, the value itself is passed to StartSubItem.
                var token = ProtoWriter.StartSubItem(val, dest);
                Write(val, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    /// <summary>
    /// Field 3 reads as one nested block. Fields 1 and 2 behave as in every other response here.
    /// </summary>
    static SystemGiftGetItemResponse Read(SystemGiftGetItemResponse instance, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        instance.ResultNumber = source.ReadInt32();
                        continue;
                    }
                case 2:
                    {
                        instance.TransactionSerial = source.ReadInt64();
                        continue;
                    }
                case 3:
                    {
                        var obj = instance.RewardNormalTypeResultUnit;
                        var token = ProtoReader.StartSubItem(source);
                        var sub = Read(obj, source);
                        ProtoReader.EndSubItem(token, source);
                        // The result replaces the property only when non-null, so a null from the
                        // nested Read never clears a value already on the instance.
                        if (sub != null)
                        {
                            instance.RewardNormalTypeResultUnit = sub;
                        }
                        continue;
                    }
                default:
                    source.SkipField();
                    continue;
            }
        }
        return instance;
    }

    /// <summary>
    /// Writes only scalars: GiftCount in field 3 and LastGiftKey in field 4, each omitted when zero
    /// like the first two fields. A check with no gifts and a zero key therefore writes only the
    /// result number and serial, if those are nonzero.
    /// </summary>
    static void Write(SystemGiftCheckResponse instance, ProtoWriter dest)
    {
        {
            var val = instance.ResultNumber;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.TransactionSerial;
            if (val != default(long))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(val, dest);
            }
        }
        {
            var val = instance.GiftCount;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.LastGiftKey;
            if (val != default(long))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt64(val, dest);
            }
        }
    }
    /// <summary>
    /// Has no nested data, so each case is a direct read. On a fresh instance, a missing GiftCount
    /// or LastGiftKey stays 0, which matches what Write leaves out.
    /// </summary>
    static SystemGiftCheckResponse Read(SystemGiftCheckResponse instance, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        instance.ResultNumber = source.ReadInt32();
                        continue;
                    }
                case 2:
                    {
                        instance.TransactionSerial = source.ReadInt64();
                        continue;
                    }
                case 3:
                    {
                        instance.GiftCount = source.ReadInt32();
                        continue;
                    }
                case 4:
                    {
                        instance.LastGiftKey = source.ReadInt64();
                        continue;
                    }
                default:
                    source.SkipField();
                    continue;
            }
        }
        return instance;
    }

    /// <summary>
    /// Combines the repeated QuestList in field 3 with a TimeSpan in field 4. Each quest is written
    /// as a separate length-delimited element after the two common scalars.
    /// </summary>
    static void Write(MerchantWandererQuestListResponse instance, ProtoWriter dest)
    {
        {
            var val = instance.ResultNumber;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.TransactionSerial;
            if (val != default(long))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(val, dest);
            }
        }
        {
            var val = instance.QuestList;
            if (val != null)
            {
                foreach (var item in val)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    var token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        {
            var val = instance.MerchantWandererLeftTime;
            // Only a zero TimeSpan is left out; any other duration, including a negative one, is
            // written.
            if (val != default(TimeSpan))
            {
                // BclHelpers encodes the TimeSpan as a small nested message, which is why the
                // header uses WireType.String rather than a varint. WriteTimeSpan does its own
                // sub-item framing, so no StartSubItem call surrounds it.
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                BclHelpers.WriteTimeSpan(val, dest);
            }
        }
    }
    static MerchantWandererQuestListResponse Read(MerchantWandererQuestListResponse instance, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        instance.ResultNumber = source.ReadInt32();
                        continue;
                    }
                case 2:
                    {
                        instance.TransactionSerial = source.ReadInt64();
                        continue;
                    }
                case 3:
                    {
                        // QuestList follows the same append-or-create pattern as the notice list,
                        // keyed to field 3.
                        var newVal = instance.QuestList;
                        var obj = newVal;
                        if (obj == null)
                        {
                            obj = new List<UserMerchantWandererQuest>();
                        }
                        int num = source.FieldNumber;
                        do
                        {
                            var list = obj;
                            var token = ProtoReader.StartSubItem(source);
                            var item = Read((UserMerchantWandererQuest)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        }
                        while (source.TryReadFieldHeader(num));
                        var other = obj;
                        if (!object.ReferenceEquals(newVal, other))
                        {
                            if (other != null)
                            {
                                instance.QuestList = other;
                            }
                        }
                        continue;
                    }
                case 4:
                    {
                        // BclHelpers.ReadTimeSpan handles the nested framing itself, matching how
                        // WriteTimeSpan wrote it. That is why no StartSubItem appears here.
                        instance.MerchantWandererLeftTime = BclHelpers.ReadTimeSpan(source);
                        continue;
                    }
                default:
                    source.SkipField();
                    continue;
            }
        }
        return instance;
    }

    /// <summary>
    /// Carries only the common result number and transaction serial. When both are zero, the
    /// message serializes to zero bytes.
    /// </summary>
    static void Write(MerchantWandererWalkOutResponse instance, ProtoWriter dest)
    {
        {
            var val = instance.ResultNumber;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.TransactionSerial;
            if (val != default(long))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(val, dest);
            }
        }
    }
    /// <summary>
    /// Any field other than 1 or 2 is skipped. A fresh instance read from empty input keeps both
    /// values at zero.
    /// </summary>
    static MerchantWandererWalkOutResponse Read(MerchantWandererWalkOutResponse instance, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        instance.ResultNumber = source.ReadInt32();
                        continue;
                    }
                case 2:
                    {
                        instance.TransactionSerial = source.ReadInt64();
                        continue;
                    }
                default:
                    source.SkipField();
                    continue;
            }
        }
        return instance;
    }

    /// <summary>
    /// After the QuestId come three repeated nested fields: UseTradeItemList in field 4,
    /// ChangedUseTradeItemList in field 5 and RewardUnitList in field 6. Each element gets its own
    /// header, and a null list is skipped. Fields 4 and 5 hold the same element type, so only the
    /// field number tells the reader which list an item belongs to.
    /// </summary>
    static void Write(MerchantWandererQuestCompleteResponse instance, ProtoWriter dest)
    {
        {
            var val = instance.ResultNumber;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.TransactionSerial;
            if (val != default(long))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(val, dest);
            }
        }
        {
            var val = instance.QuestId;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.UseTradeItemList;
            if (val != null)
            {
                foreach (var item in val)
                {
                    ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                    var token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        {
            var val = instance.ChangedUseTradeItemList;
            if (val != null)
            {
                foreach (var item in val)
                {
                    ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                    var token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        {
            var val = instance.RewardUnitList;
            if (val != null)
            {
                foreach (var item in val)
                {
                    ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                    var token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
    }
    /// <summary>
    /// Each list has its own case and its own TryReadFieldHeader loop keyed to that case's field
    /// number. A run of field-4 items therefore stops at the first field-5 header, and the switch
    /// then starts the field-5 case.
    /// </summary>
    static MerchantWandererQuestCompleteResponse Read(MerchantWandererQuestCompleteResponse instance, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        instance.ResultNumber = source.ReadInt32();
                        continue;
                    }
                case 2:
                    {
                        instance.TransactionSerial = source.ReadInt64();
                        continue;
                    }
                case 3:
                    {
                        instance.QuestId = source.ReadInt32();
                        continue;
                    }
                case 4:
                    {
                        var newVal = instance.UseTradeItemList;
                        var obj = newVal;
                        if (obj == null)
                        {
                            // Created only when the instance has no list yet; items are otherwise
                            // appended to the existing one. The same rule holds for the other two
                            // lists below.
                            obj = new List<UserItem>();
                        }
                        int num = source.FieldNumber;
                        do
                        {
                            var list = obj;
                            var token = ProtoReader.StartSubItem(source);
                            var item = Read((UserItem)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        }
                        while (source.TryReadFieldHeader(num));
                        var other = obj;
                        if (!object.ReferenceEquals(newVal, other))
                        {
                            if (other != null)
                            {
                                instance.UseTradeItemList = other;
                            }
                        }
                        continue;
                    }
                case 5:
                    {
                        var newVal = instance.ChangedUseTradeItemList;
                        var obj = newVal;
                        if (obj == null)
                        {
                            obj = new List<UserItem>();
                        }
                        // Holds 5, so the loop gathers only consecutive ChangedUseTradeItemList
                        // items, even though field-4 items share the same element type.
                        int num = source.FieldNumber;
                        do
                        {
                            var list = obj;
                            var token = ProtoReader.StartSubItem(source);
                            var item = Read((UserItem)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        }
                        while (source.TryReadFieldHeader(num));
                        var other = obj;
                        if (!object.ReferenceEquals(newVal, other))
                        {
                            if (other != null)
                            {
                                instance.ChangedUseTradeItemList = other;
                            }
                        }
                        continue;
                    }
                case 6:
                    {
                        var newVal = instance.RewardUnitList;
                        var obj = newVal;
                        if (obj == null)
                        {
                            obj = new List<RewardNormalTypeResultUnit>();
                        }
                        // Holds 6, so the loop stops at any header that is not another reward
                        // unit.
                        int num = source.FieldNumber;
                        do
                        {
                            var list = obj;
                            var token = ProtoReader.StartSubItem(source);
                            var item = Read((RewardNormalTypeResultUnit)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        }
                        while (source.TryReadFieldHeader(num));
                        var other = obj;
                        if (!object.ReferenceEquals(newVal, other))
                        {
                            if (other != null)
                            {
                                instance.RewardUnitList = other;
                            }
                        }
                        continue;
                    }
                default:
                    source.SkipField();
                    continue;
            }
        }
        return instance;
    }

    /// <summary>
    /// Writes the target level and remaining TimeSpan, then UsedCurrency in field 5 and
    /// ChangedCurrency in field 6. Like the treasure response, both currency fields are always
    /// written, so even a response with nothing else set carries two nested blocks. Their headers
    /// are 0x2A and 0x32, each followed by a length prefix.
    /// </summary>
    static void Write(MerchantWandererHouseUpgradeStartResponse instance, ProtoWriter dest)
    {
        {
            var val = instance.ResultNumber;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.TransactionSerial;
            if (val != default(long))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(val, dest);
            }
        }
        {
            var val = instance.UpgradeMerchantWandererHouseTargetLevel;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.UpgradeMerchantWandererHouseLeftTime;
            if (val != default(TimeSpan))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                BclHelpers.WriteTimeSpan(val, dest);
            }
        }
        {
            var val = instance.UsedCurrency;
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                var token = ProtoWriter.StartSubItem(null, dest);
                Write(val, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        {
            var val = instance.ChangedCurrency;
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                var token = ProtoWriter.StartSubItem(null, dest);
                Write(val, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    /// <summary>
    /// Reads the same six fields as the treasure response's pattern. Scalars and the TimeSpan are
    /// read directly, and the two currency blocks go through StartSubItem.
    /// </summary>
    static MerchantWandererHouseUpgradeStartResponse Read(MerchantWandererHouseUpgradeStartResponse instance, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        instance.ResultNumber = source.ReadInt32();
                        continue;
                    }
                case 2:
                    {
                        instance.TransactionSerial = source.ReadInt64();
                        continue;
                    }
                case 3:
                    {
                        instance.UpgradeMerchantWandererHouseTargetLevel = source.ReadInt32();
                        continue;
                    }
                case 4:
                    {
                        instance.UpgradeMerchantWandererHouseLeftTime = BclHelpers.ReadTimeSpan(source);
                        continue;
                    }
                case 5:
                    {
                        var obj = instance.UsedCurrency;
                        var token = ProtoReader.StartSubItem(source);
                        // As in the treasure response, the current value goes to the nested Read,
                        // and the result is stored back below without a null check.
                        var sub = Read(obj, source);
                        ProtoReader.EndSubItem(token, source);
                        instance.UsedCurrency = sub;
                        continue;
                    }
                case 6:
                    {
                        var obj = instance.ChangedCurrency;
                        var token = ProtoReader.StartSubItem(source);
                        var sub = Read(obj, source);
                        ProtoReader.EndSubItem(token, source);
                        instance.ChangedCurrency = sub;
                        continue;
                    }
                default:
                    source.SkipField();
                    continue;
            }
        }
        return instance;
    }

    /// <summary>
    /// Adds only MerchantWandererHouseLevel in field 3 beside the common fields, omitted when zero
    /// like them.
    /// </summary>
    static void Write(MerchantWandererHouseUpgradeCompleteResponse instance, ProtoWriter dest)
    {
        {
            var val = instance.ResultNumber;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            var val = instance.TransactionSerial;
            if (val != default(long))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(val, dest);
            }
        }
        {
            var val = instance.MerchantWandererHouseLevel;
            if (val != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
    }
    /// <summary>
    /// Reads three scalar fields. Any other field number is skipped, and a missing level keeps the
    /// instance's current value.
    /// </summary>
    static MerchantWandererHouseUpgradeCompleteResponse Read(MerchantWandererHouseUpgradeCompleteResponse instance, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        instance.ResultNumber = source.ReadInt32();
                        continue;
                    }
                case 2:
                    {
                        instance.TransactionSerial = source.ReadInt64();
                        continue;
                    }
                case 3:
                    {
                        instance.MerchantWandererHouseLevel = source.ReadInt32();
                        continue;
                    }
                default:
                    source.SkipField();
                    continue;
            }
        }
        return instance;
    }
}
