/*
 * Converts a group of server-to-client response objects to and from the protobuf wire format
 * inside a protobuf-net TypeModel, with one static Write and one static Read overload per response
 * type. Each Write emits fields in ascending field-number order and leaves out scalars, strings
 * and lists that hold their default value, so the receiver sees an absent field and keeps its own
 * default. Each Read loops over field headers until the reader reports none left, assigns the
 * matching property and skips field numbers it does not know. Nested messages and repeated items
 * go to other Write/Read overloads of this partial class or to protobuf-net helpers, chosen by
 * overload resolution on the property's declared type. The Read methods fill and return the
 * instance they are given.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

#pragma warning disable CS0612

using VELROVIK;
    public sealed partial class FOMClientPacketDataSerializerResponse : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes fields 1 to 3 as varints only when they are non-zero, then writes fields 4 and 5
        /// as length-delimited sub-messages; the two currency fields have no default check, so both
        /// headers appear on the wire on every call.
        /// </summary>
        static void Write(VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeCompleteWithCashResponse obj, ProtoBuf.ProtoWriter dest)
        {
            var value = obj.ResultNumber;
            // A ResultNumber of 0 produces no bytes at all, and a reader that finds no field 1
            // keeps its own default of 0, so sending and omitting zero decode the same way.
            if (value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
            var value1 = obj.TransactionSerial;
            if (value1 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value1, dest);
            }
            var value2 = obj.MerchantWandererHouseLevel;
            if (value2 != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value2, dest);
            }
            var value3 = obj.UsedCurrency;
            // WireType.String marks a length-delimited payload, which is how protobuf frames an
            // embedded message, not only text.
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
            // StartSubItem opens a length-delimited block and returns a token that EndSubItem
            // needs to close it and settle its length, so the two calls must stay paired around
            // exactly one nested Write.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            // Resolves at compile time to the Write overload for the declared type of
            // UsedCurrency, which lives elsewhere in this partial class.
            Write(value3, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            var value4 = obj.ChangedCurrency;
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
            // The token variable is reused for field 5; this works because the field 4 block was
            // closed before it was overwritten.
            token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(value4, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        /// <summary>
        /// Reads headers until ReadFieldHeader returns 0, which happens at the end of the message
        /// or of the enclosing sub-item, and sets each known property on obj. Fields may arrive in
        /// any order; if a scalar field appears twice the later value wins.
        /// </summary>
        static VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeCompleteWithCashResponse Read(VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeCompleteWithCashResponse obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        obj.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        obj.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        obj.MerchantWandererHouseLevel = source.ReadInt32();
                        break;
                    // The current UsedCurrency is handed to the nested Read while the reader sits
                    // inside the sub-item, and whatever that Read returns replaces the property.
                    case 4:
                        var oldValue = obj.UsedCurrency;
                        var token = ProtoBuf.ProtoReader.StartSubItem(source);
                        var value = Read(oldValue, source);
                        // EndSubItem must come after the nested Read so the reader leaves the
                        // sub-item at its boundary before the next outer header is read.
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        obj.UsedCurrency = value;
                        break;
                    case 5:
                        var oldValue1 = obj.ChangedCurrency;
                        var token1 = ProtoBuf.ProtoReader.StartSubItem(source);
                        var value1 = Read(oldValue1, source);
                        ProtoBuf.ProtoReader.EndSubItem(token1, source);
                        obj.ChangedCurrency = value1;
                        break;
                    // Unknown field numbers are consumed according to their wire type and ignored,
                    // so extra fields in the payload do not stop the read.
                    default:
                        source.SkipField();
                        break;
                }
            return obj;
        }

        /// <summary>
        /// Writes the scalar fields 1 to 4 only when non-zero, field 5 only when it differs from a
        /// zero TimeSpan, and field 6 once per list item; a null list and an empty list both write
        /// nothing for field 6, so a receiver cannot tell them apart.
        /// </summary>
        static void Write(VELROVIK.ClientServerPacket.ToClient.DailyRewardEventGetItemResponse obj, ProtoBuf.ProtoWriter dest)
        {
            var value = obj.ResultNumber;
            if (value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
            var value1 = obj.TransactionSerial;
            if (value1 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value1, dest);
            }
            var value2 = obj.DailyRewardMonth;
            if (value2 != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value2, dest);
            }
            var value3 = obj.DailyRewardDay;
            if (value3 != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value3, dest);
            }
            var value4 = obj.DailyRewardNextTime;
            // default(TimeSpan) is TimeSpan.Zero, so a zero interval is omitted; BclHelpers
            // encodes a TimeSpan as its own small length-delimited message, which is why the
            // header uses the String wire type.
            if (value4 != default(System.TimeSpan))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
                ProtoBuf.BclHelpers.WriteTimeSpan(value4, dest);
            }
            var value5 = obj.RewardUnitList;
            // The list is written unpacked: each item gets its own field-6 header followed by a
            // length-delimited body. Three items produce three field-6 entries in list order.
            if (value5 != null)
            {
                var list = value5;
                foreach (var item in list)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        /// <summary>
        /// Follows the same header loop as the other Read methods; field 6 adds one RewardUnitList
        /// item per sub-message.
        /// </summary>
        static VELROVIK.ClientServerPacket.ToClient.DailyRewardEventGetItemResponse Read(VELROVIK.ClientServerPacket.ToClient.DailyRewardEventGetItemResponse obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        obj.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        obj.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        obj.DailyRewardMonth = source.ReadInt32();
                        break;
                    case 4:
                        obj.DailyRewardDay = source.ReadInt32();
                        break;
                    case 5:
                        // ReadTimeSpan consumes the whole length-delimited payload that
                        // WriteTimeSpan produced for field 5.
                        obj.DailyRewardNextTime = ProtoBuf.BclHelpers.ReadTimeSpan(source);
                        break;
                    case 6:
                        // list keeps the reference the property had on entry, so the code below
                        // can tell whether a new list had to be created.
                        var oldValue = obj.RewardUnitList;
                        var list = oldValue;
                        // A null property gets a fresh list, while an existing list is appended to
                        // in place, so reading into an object that already holds items adds to
                        // them instead of replacing them.
                        if (oldValue == null)
                        {
                            oldValue = new List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit>();
                        }
                        // Remembering the field number lets TryReadFieldHeader take a run of
                        // consecutive field-6 entries in one pass; when the next header is a
                        // different field it is left for the outer loop.
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            var token = ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each item is read starting from the default value of its type, so
                            // every element comes from its own Read call and not from a merge into
                            // an earlier element.
                            var value = Read(default(VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit), source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            oldValue.Add(value);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // When the list already existed it has been filled in place and list
                        // becomes null, so no assignment happens; a newly created list is
                        // assigned. Example: with RewardUnitList null and headers 6, 6, 3, 6 on
                        // the wire, the first visit builds and assigns a two-item list, field 3 is
                        // read, and the last field 6 appends a third item to that now existing
                        // list.
                        list = list == oldValue ? null : oldValue;
                        if (list != null)
                        {
                            obj.RewardUnitList = list;
                        }
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            return obj;
        }

        /// <summary>
        /// Uses the same layout as the get-item response for fields 1 to 5, then two more varint
        /// fields 6 and 7 in place of a reward list; each of the seven is omitted when it holds its
        /// default.
        /// </summary>
        static void Write(VELROVIK.ClientServerPacket.ToClient.DailyRewardEventCheckResponse obj, ProtoBuf.ProtoWriter dest)
        {
            var value = obj.ResultNumber;
            if (value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
            var value1 = obj.TransactionSerial;
            if (value1 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value1, dest);
            }
            var value2 = obj.DailyRewardMonth;
            if (value2 != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value2, dest);
            }
            var value3 = obj.DailyRewardDay;
            if (value3 != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value3, dest);
            }
            var value4 = obj.DailyRewardNextTime;
            if (value4 != default(System.TimeSpan))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
                ProtoBuf.BclHelpers.WriteTimeSpan(value4, dest);
            }
            // Field 6 here is a plain int, while field 6 of the get-item response is a repeated
            // sub-message; field numbers only carry meaning within one message type.
            var value5 = obj.LastRewardMonth;
            if (value5 != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value5, dest);
            }
            var value6 = obj.LastRewardDayCount;
            if (value6 != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value6, dest);
            }
        }
        /// <summary>
        /// Plain scalar reader: each known field number maps to one assignment and field 5 goes
        /// through the TimeSpan helper, with no lists or nested objects to manage.
        /// </summary>
        static VELROVIK.ClientServerPacket.ToClient.DailyRewardEventCheckResponse Read(VELROVIK.ClientServerPacket.ToClient.DailyRewardEventCheckResponse obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        obj.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        obj.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        obj.DailyRewardMonth = source.ReadInt32();
                        break;
                    case 4:
                        obj.DailyRewardDay = source.ReadInt32();
                        break;
                    case 5:
                        obj.DailyRewardNextTime = ProtoBuf.BclHelpers.ReadTimeSpan(source);
                        break;
                    case 6:
                        obj.LastRewardMonth = source.ReadInt32();
                        break;
                    case 7:
                        obj.LastRewardDayCount = source.ReadInt32();
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            return obj;
        }

        /// <summary>
        /// Writes result number, transaction serial and user key as varints when non-zero, the push
        /// flag only when true, and each LoginList entry as its own field-5 varint rather than one
        /// packed block.
        /// </summary>
        static void Write(VELROVIK.ClientServerPacket.ToClient.OptionStateResponse obj, ProtoBuf.ProtoWriter dest)
        {
            var value = obj.ResultNumber;
            if (value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
            var value1 = obj.TransactionSerial;
            if (value1 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value1, dest);
            }
            var value2 = obj.UserKey;
            if (value2 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value2, dest);
            }
            var value3 = obj.IsIgnorePush;
            // false is the default for bool, so it never reaches the wire, and a reader that finds
            // no field 4 keeps false.
            if (value3)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(value3, dest);
            }
            var value4 = obj.LoginList;
            if (value4 != null)
            {
                var list = value4;
                foreach (var item in list)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                    // An explicit switch picks the wire number for each entry, so 0 to 4 are fixed
                    // here and do not depend on the enum's underlying values; a new BenderTypes
                    // member needs a case here and in Read or it lands in the default branch.
                    switch (item)
                    {
                        case VELROVIK.BenderTypes.NONE:
                            {
                                ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                                break;
                            }
                        case VELROVIK.BenderTypes.FACEBOOK_ACCOUNT:
                            {
                                ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                                break;
                            }
                        case VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT:
                            {
                                ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                                break;
                            }
                        case VELROVIK.BenderTypes.KAKAO_ACCOUNT:
                            {
                                ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                                break;
                            }
                        case VELROVIK.BenderTypes.NAVER_ACCOUNT:
                            {
                                ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                                break;
                            }
                        // A BenderTypes value with no case raises a protobuf-net enum error, after
                        // the field-5 header for that entry has already been written.
                        default:
                            {
                                ProtoBuf.ProtoWriter.ThrowEnumException(dest, item);
                                break;
                            }
                    }

                }
            }
        }
        /// <summary>
        /// Accepts LoginList in both protobuf encodings of a repeated enum: one varint per field-5
        /// header, which is what Write produces, or a single packed length-delimited block.
        /// </summary>
        static VELROVIK.ClientServerPacket.ToClient.OptionStateResponse Read(VELROVIK.ClientServerPacket.ToClient.OptionStateResponse obj, ProtoBuf.ProtoReader source)
        {
            // field is declared outside the loop and shared by both branches below; it holds the
            // member just decoded until it is added to the list.
            VELROVIK.BenderTypes field = default(VELROVIK.BenderTypes);
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        obj.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        obj.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        obj.UserKey = source.ReadInt64();
                        break;
                    case 4:
                        obj.IsIgnorePush = source.ReadBoolean();
                        break;
                    case 5:
                        var oldValue = obj.LoginList;
                        var list = oldValue;
                        if (oldValue == null)
                        {
                            oldValue = new List<VELROVIK.BenderTypes>();
                        }
                        // A non-String wire type means unpacked entries and a String wire type
                        // means a packed block. Example: values 1 and 3 sent unpacked arrive as
                        // two field-5 varints; sent packed they arrive as one field-5 payload
                        // holding both varints, and either path appends FACEBOOK_ACCOUNT then
                        // KAKAO_ACCOUNT.
                        if (source.WireType != ProtoBuf.WireType.String)
                        {
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                // Mirrors the switch in Write: 0 to 4 map back to the same
                                // members, and any other number raises an enum error, so the Add
                                // below is not reached for it.
                                int enumValue = source.ReadInt32();
                                switch (enumValue)
                                {
                                    case 0:
                                        field = VELROVIK.BenderTypes.NONE;
                                        break;
                                    case 1:
                                        field = VELROVIK.BenderTypes.FACEBOOK_ACCOUNT;
                                        break;
                                    case 2:
                                        field = VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT;
                                        break;
                                    case 3:
                                        field = VELROVIK.BenderTypes.KAKAO_ACCOUNT;
                                        break;
                                    case 4:
                                        field = VELROVIK.BenderTypes.NAVER_ACCOUNT;
                                        break;
                                    default:
                                        source.ThrowEnumException(typeof(VELROVIK.BenderTypes), enumValue);
                                        break;
                                }
                                oldValue.Add(field);
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            // Inside a packed block HasSubValue reports whether varints remain
                            // before the block ends; an empty block adds nothing, yet a list
                            // created here for a null LoginList is still assigned below.
                            var token = ProtoBuf.ProtoReader.StartSubItem(source);
                            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                            {
                                int enumValue = source.ReadInt32();
                                switch (enumValue)
                                {
                                    case 0:
                                        field = VELROVIK.BenderTypes.NONE;
                                        break;
                                    case 1:
                                        field = VELROVIK.BenderTypes.FACEBOOK_ACCOUNT;
                                        break;
                                    case 2:
                                        field = VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT;
                                        break;
                                    case 3:
                                        field = VELROVIK.BenderTypes.KAKAO_ACCOUNT;
                                        break;
                                    case 4:
                                        field = VELROVIK.BenderTypes.NAVER_ACCOUNT;
                                        break;
                                    default:
                                        source.ThrowEnumException(typeof(VELROVIK.BenderTypes), enumValue);
                                        break;
                                }
                                oldValue.Add(field);
                            }
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        // Same reference check as for RewardUnitList: an existing list was filled
                        // in place and is left alone, and a newly created one is assigned to
                        // LoginList.
                        list = list == oldValue ? null : oldValue;
                        if (list != null)
                        {
                            obj.LoginList = list;
                        }
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            return obj;
        }

        /// <summary>
        /// Writes only three fields, result number, transaction serial and user key, each omitted
        /// when zero; the account link and unlink responses below use this same layout.
        /// </summary>
        static void Write(VELROVIK.ClientServerPacket.ToClient.OptionDevicePushResponse obj, ProtoBuf.ProtoWriter dest)
        {
            var value = obj.ResultNumber;
            if (value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
            var value1 = obj.TransactionSerial;
            if (value1 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value1, dest);
            }
            var value2 = obj.UserKey;
            if (value2 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value2, dest);
            }
        }
        /// <summary>
        /// Reads the same three varint fields and skips every other field number.
        /// </summary>
        static VELROVIK.ClientServerPacket.ToClient.OptionDevicePushResponse Read(VELROVIK.ClientServerPacket.ToClient.OptionDevicePushResponse obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        obj.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        obj.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        obj.UserKey = source.ReadInt64();
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            return obj;
        }

        /// <summary>
        /// Same three fields as the device push response, with field 1 as a 32-bit value and fields
        /// 2 and 3 as 64-bit values.
        /// </summary>
        static void Write(VELROVIK.ClientServerPacket.ToClient.AccountGoogleRegeditResponse obj, ProtoBuf.ProtoWriter dest)
        {
            var value = obj.ResultNumber;
            if (value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
            var value1 = obj.TransactionSerial;
            if (value1 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value1, dest);
            }
            var value2 = obj.UserKey;
            if (value2 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value2, dest);
            }
        }
        /// <summary>
        /// Reads with the same widths Write uses: ReadInt32 for field 1 and ReadInt64 for fields 2
        /// and 3.
        /// </summary>
        static VELROVIK.ClientServerPacket.ToClient.AccountGoogleRegeditResponse Read(VELROVIK.ClientServerPacket.ToClient.AccountGoogleRegeditResponse obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        obj.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        obj.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        obj.UserKey = source.ReadInt64();
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            return obj;
        }

        /// <summary>
        /// Encodes exactly like the register response, so the bytes alone do not show which of the
        /// two types was written.
        /// </summary>
        static void Write(VELROVIK.ClientServerPacket.ToClient.AccountGoogleUnRegeditResponse obj, ProtoBuf.ProtoWriter dest)
        {
            var value = obj.ResultNumber;
            if (value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
            var value1 = obj.TransactionSerial;
            if (value1 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value1, dest);
            }
            var value2 = obj.UserKey;
            if (value2 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value2, dest);
            }
        }
        /// <summary>
        /// Reads the same three fields as the register variant, skipping any others.
        /// </summary>
        static VELROVIK.ClientServerPacket.ToClient.AccountGoogleUnRegeditResponse Read(VELROVIK.ClientServerPacket.ToClient.AccountGoogleUnRegeditResponse obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        obj.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        obj.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        obj.UserKey = source.ReadInt64();
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            return obj;
        }

        /// <summary>
        /// Same three-field layout as the Google register and unregister responses, with each field
        /// omitted when zero.
        /// </summary>
        static void Write(VELROVIK.ClientServerPacket.ToClient.AccountFacebookRegeditResponse obj, ProtoBuf.ProtoWriter dest)
        {
            var value = obj.ResultNumber;
            if (value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
            var value1 = obj.TransactionSerial;
            if (value1 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value1, dest);
            }
            var value2 = obj.UserKey;
            if (value2 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value2, dest);
            }
        }
        /// <summary>
        /// Fills obj from fields 1 to 3 and ignores every other field number.
        /// </summary>
        static VELROVIK.ClientServerPacket.ToClient.AccountFacebookRegeditResponse Read(VELROVIK.ClientServerPacket.ToClient.AccountFacebookRegeditResponse obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        obj.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        obj.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        obj.UserKey = source.ReadInt64();
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            return obj;
        }

        /// <summary>
        /// Same encoding as the other account responses; a user key of 0 leaves field 3 out
        /// entirely.
        /// </summary>
        static void Write(VELROVIK.ClientServerPacket.ToClient.AccountFacebookUnRegeditResponse obj, ProtoBuf.ProtoWriter dest)
        {
            var value = obj.ResultNumber;
            if (value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
            var value1 = obj.TransactionSerial;
            if (value1 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value1, dest);
            }
            var value2 = obj.UserKey;
            if (value2 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value2, dest);
            }
        }
        /// <summary>
        /// Reads fields 1 to 3 into obj and skips the rest, matching its Write overload.
        /// </summary>
        static VELROVIK.ClientServerPacket.ToClient.AccountFacebookUnRegeditResponse Read(VELROVIK.ClientServerPacket.ToClient.AccountFacebookUnRegeditResponse obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        obj.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        obj.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        obj.UserKey = source.ReadInt64();
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            return obj;
        }

        /// <summary>
        /// Writes field 3 only when the new name is non-null; an empty string is non-null and goes
        /// out as a zero-length field, so it survives the round trip while null does not.
        /// </summary>
        static void Write(VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse obj, ProtoBuf.ProtoWriter dest)
        {
            var value = obj.ResultNumber;
            if (value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
            var value1 = obj.TransactionSerial;
            if (value1 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value1, dest);
            }
            var value2 = obj.ChangedUserName;
            if (value2 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(value2, dest);
            }
            // CurrentCash follows the zero-omission rule of the other scalars, so a balance of 0
            // is sent as no field at all.
            var value3 = obj.CurrentCash;
            if (value3 != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value3, dest);
            }
        }
        /// <summary>
        /// Same header loop as the other readers, with a string for field 3 and the cash amount for
        /// field 4.
        /// </summary>
        static VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse Read(VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        obj.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        obj.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        // The property is set only when ReadString yields a non-null value, so any
                        // name already on obj stays in that case.
                        var value = source.ReadString();
                        if (value != null)
                        {
                            obj.ChangedUserName = value;
                        }
                        break;
                    case 4:
                        obj.CurrentCash = source.ReadInt32();
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            return obj;
        }

        /// <summary>
        /// Same layout as the user name response, with ChangedTownName in field 3 and the cash
        /// amount in field 4.
        /// </summary>
        static void Write(VELROVIK.ClientServerPacket.ToClient.ChangeTownNameResponse obj, ProtoBuf.ProtoWriter dest)
        {
            var value = obj.ResultNumber;
            if (value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
            var value1 = obj.TransactionSerial;
            if (value1 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value1, dest);
            }
            var value2 = obj.ChangedTownName;
            if (value2 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(value2, dest);
            }
            var value3 = obj.CurrentCash;
            if (value3 != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value3, dest);
            }
        }
        /// <summary>
        /// Reads the town name response with the same non-null check on field 3 as the user name
        /// reader.
        /// </summary>
        static VELROVIK.ClientServerPacket.ToClient.ChangeTownNameResponse Read(VELROVIK.ClientServerPacket.ToClient.ChangeTownNameResponse obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        obj.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        obj.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        var value = source.ReadString();
                        if (value != null)
                        {
                            obj.ChangedTownName = value;
                        }
                        break;
                    case 4:
                        obj.CurrentCash = source.ReadInt32();
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            return obj;
        }

        /// <summary>
        /// Writes fields 1 and 2 as varints when non-zero, then the gender through an explicit
        /// switch in field 3, then the cash amount in field 4.
        /// </summary>
        static void Write(VELROVIK.ClientServerPacket.ToClient.ChangeGenderResponse obj, ProtoBuf.ProtoWriter dest)
        {
            var value = obj.ResultNumber;
            if (value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
            var value1 = obj.TransactionSerial;
            if (value1 != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value1, dest);
            }
            var value2 = obj.ChangedGender;
            // The whole field, header included, is left out when ChangedGender equals
            // default(CharacterGender), so the switch below only handles non-default values.
            if (value2 != default(VELROVIK.CharacterGender))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                // MALE goes out as 2 and FEMALE as 1; these wire numbers are fixed by this switch
                // and do not follow the enum's underlying values.
                switch (value2)
                {
                    case VELROVIK.CharacterGender.MALE:
                        {
                            ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                            break;
                        }
                    case VELROVIK.CharacterGender.FEMALE:
                        {
                            ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                            break;
                        }
                    // Any other value raises a protobuf-net enum error after the field-3 header
                    // has been written.
                    default:
                        {
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, value2);
                            break;
                        }
                }
            }
            // Field 4 is handled whether or not the gender was written, and is itself omitted when
            // the cash amount is 0.
            var value3 = obj.CurrentCash;
            if (value3 != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value3, dest);
            }
        }
    }
