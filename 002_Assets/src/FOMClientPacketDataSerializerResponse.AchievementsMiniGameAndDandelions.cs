/*
 * Converts a set of server-to-client response messages to and from the protobuf wire format:
 * achievement lists, completion and choice, mini-game check and completion, dandelion point check,
 * gain and trade, and resource item sale. Each message type has a Write overload that emits its
 * fields in ascending field-number order, and most also have a Read overload that loops over field
 * headers until the enclosing message ends. Nested values go through further Write and Read
 * overloads chosen by C# overload resolution on the value's type. Each nested call is bracketed by
 * StartSubItem and EndSubItem, which track the sub-message's length prefix and end. Every message
 * carries a result number as field 1 and a transaction serial as field 2.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
public sealed partial class FOMClientPacketDataSerializerResponse : global::ProtoBuf.Meta.TypeModel
{

    private static void Write(global::VELROVIK.ClientServerPacket.ToClient.UserGameDataAchievementListResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Field 1 is written only when nonzero, so a zero result number produces no bytes. A
        // reader then keeps the property's existing value, which is 0 on a freshly made object.
        var val = obj.ResultNumber;
        if (val != 0)
        {
            // The header packs the field number and wire type into one varint: (1 << 3) | 0 = 8. A
            // result of 3 is therefore sent as the two bytes 0x08 0x03.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        var val2 = obj.TransactionSerial;
        // default(long) is 0, so a serial of 0 is omitted. A serial of 42 is sent as 0x10 0x2A,
        // where header 16 is (2 << 3) | 0.
        if (val2 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(val2, dest);
        }
        var list = obj.AchievementCompleteList;
        // A null list and an empty list both write nothing, so the reader cannot tell them apart.
        if (list != null)
        {
            var arr = list;
            // len is taken once, so the loop writes exactly the elements present when it starts.
            int len = arr.Count;
            for (int i = 0; i < len; ++i)
            {
                var knownVal = arr[i];
                // Each element gets its own header, so the longs go out unpacked, one field-3
                // entry per value. The reader below accepts this form as well as the packed one.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(knownVal, dest);
            }
        }
        var list2 = obj.AchievementList;
        if (list2 != null)
        {
            var arr = list2;
            int len = arr.Count;
            for (int i = 0; i < len; ++i)
            {
                var knownVal = arr[i];
                // The header for field 4 with the length-delimited wire type is (4 << 3) | 2 = 34,
                // and each achievement follows it as its own sub-message.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                // StartSubItem receives the element itself and returns a token. EndSubItem needs
                // that token to finish the length prefix, so the two calls must stay paired around
                // the nested Write.
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(knownVal, dest);
                // Overload resolution picks the Write for the element's type, not this method
                // again.
                Write(knownVal, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    /// <returns>The input value.</returns>
    private static global::VELROVIK.ClientServerPacket.ToClient.UserGameDataAchievementListResponse Read(global::VELROVIK.ClientServerPacket.ToClient.UserGameDataAchievementListResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. A caller reading this message as a nested value relies on that to stop before its
        // own EndSubItem.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // Fields are matched by number, not by position. They may arrive in any order, and a
            // repeated scalar field overwrites the earlier value.
            switch (num)
            {
                case 1: obj.ResultNumber = source.ReadInt32(); continue;
                case 2: obj.TransactionSerial = source.ReadInt64(); continue;
                case 3:
                    {
                        // The list on obj is extended rather than replaced. If obj already holds
                        // [5] and the stream carries 7 and 8, the result is [5, 7, 8]. A new list
                        // is made only when none exists.
                        var list = obj.AchievementCompleteList;
                        var original = list;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<long>();
                        }
                        // A length-delimited wire type here means the packed encoding: one length
                        // prefix followed by back-to-back varints. These are read until
                        // HasSubValue reports that the sub-item is used up.
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list.Add(source.ReadInt64());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            // In the unpacked form the current header is already consumed, so the
                            // first ReadInt64 runs before any check. TryReadFieldHeader then
                            // consumes the next header only when it is field 3 again. This gathers
                            // a run of consecutive elements in one pass and leaves any other
                            // header for the outer loop.
                            int field = source.FieldNumber;
                            do
                            {
                                list.Add(source.ReadInt64());
                            } while (source.TryReadFieldHeader(field));
                        }
                        // Only a list created here needs to be stored back; an existing list was
                        // already filled in place.
                        if (!ReferenceEquals(original, list))
                        {
                            obj.AchievementCompleteList = list;
                        }
                        continue;
                    }
                case 4:
                    {
                        var list = obj.AchievementList;
                        var original = list;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.AchievementItem>();
                        }
                        // Field 4 is read only as a sequence of sub-messages; there is no packed
                        // branch, because repeated message fields cannot use the packed encoding.
                        int field = source.FieldNumber;
                        do
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each element starts from default and is built by the AchievementItem
                            // reader from its own bytes between StartSubItem and EndSubItem.
                            var item = Read(default(global::VELROVIK.ShareDataFormat.AchievementItem), source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        } while (source.TryReadFieldHeader(field));
                        if (!ReferenceEquals(original, list))
                        {
                            obj.AchievementList = list;
                        }
                        continue;
                    }
                // Unknown field numbers are skipped according to their wire type, so extra fields
                // from the sender do not break parsing.
                default: source.SkipField(); continue;
            }
        }
        return obj;
    }

    private static void Write(global::VELROVIK.ClientServerPacket.ToClient.CompleteAchievementListResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        var val = obj.ResultNumber;
        if (val != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        var val2 = obj.TransactionSerial;
        if (val2 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(val2, dest);
        }
        // Unlike the list members, RewardCurrency has no null test: field 3 is written on every
        // call, even when its contents are default.
        var val4 = obj.RewardCurrency;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        {
            // StartSubItem is given null instead of the value, so the writer has no instance to
            // record for this sub-item. The returned token is still required by EndSubItem.
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(val4, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        var val6 = obj.ChangedRewardCurrency;
        // ChangedRewardCurrency follows the same unconditional pattern as field 3, so every
        // encoded completion response carries both fields 3 and 4.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        {
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(val6, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        // Reward units are written as one field-5 entry each, in list order, and the reader
        // appends them back in that order.
        var list = obj.RewardUnitList;
        if (list != null)
        {
            var arr = list;
            int len = arr.Count;
            for (int i = 0; i < len; ++i)
            {
                var knownVal = arr[i];
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(knownVal, dest);
                Write(knownVal, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    /// <returns>The input value.</returns>
    private static global::VELROVIK.ClientServerPacket.ToClient.CompleteAchievementListResponse Read(global::VELROVIK.ClientServerPacket.ToClient.CompleteAchievementListResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1: obj.ResultNumber = source.ReadInt32(); continue;
                case 2: obj.TransactionSerial = source.ReadInt64(); continue;
                case 3:
                    {
                        // The current value is passed into the nested Read, and whatever it
                        // returns is stored back without a null check. This matches the writer,
                        // which always emits this field.
                        var current = obj.RewardCurrency;
                        var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var value = Read(current, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        obj.RewardCurrency = value;
                        continue;
                    }
                case 4:
                    {
                        // If field 4 appears more than once, each occurrence goes through Read
                        // with the value stored by the previous one.
                        var current = obj.ChangedRewardCurrency;
                        var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var value = Read(current, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        obj.ChangedRewardCurrency = value;
                        continue;
                    }
                case 5:
                    {
                        // The same append-to-existing rule as the achievement lists applies: a
                        // preloaded RewardUnitList keeps its items and gains the decoded ones.
                        var list = obj.RewardUnitList;
                        var original = list;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit>();
                        }
                        // field holds 5 here, so the do-while keeps reading sub-messages while the
                        // next header is also field 5.
                        int field = source.FieldNumber;
                        do
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var item = Read(default(global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit), source);
                            // EndSubItem must run after the element's reader, so that the position
                            // moves past this sub-message before the next TryReadFieldHeader looks
                            // for another field 5.
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        } while (source.TryReadFieldHeader(field));
                        if (!ReferenceEquals(original, list))
                        {
                            obj.RewardUnitList = list;
                        }
                        continue;
                    }
                default: source.SkipField(); continue;
            }
        }
        return obj;
    }

    private static void Write(global::VELROVIK.ClientServerPacket.ToClient.AchievementChoiceResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        var val = obj.ResultNumber;
        if (val != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        var val2 = obj.TransactionSerial;
        if (val2 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(val2, dest);
        }
        // AchievementUid is an int written as field 3 only when nonzero, so an id of 0 cannot be
        // told apart from an absent one.
        var val4 = obj.AchievementUid;
        if (val4 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val4, dest);
        }
    }
    /// <returns>The input value.</returns>
    private static global::VELROVIK.ClientServerPacket.ToClient.AchievementChoiceResponse Read(global::VELROVIK.ClientServerPacket.ToClient.AchievementChoiceResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1: obj.ResultNumber = source.ReadInt32(); continue;
                case 2: obj.TransactionSerial = source.ReadInt64(); continue;
                // ReadInt32 pairs with the WriteInt32 above. Both use plain varint encoding, so a
                // negative id takes ten bytes on the wire.
                case 3: obj.AchievementUid = source.ReadInt32(); continue;
                default: source.SkipField(); continue;
            }
        }
        return obj;
    }

    private static void Write(global::VELROVIK.ClientServerPacket.ToClient.MiniGameCheckResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        var val = obj.ResultNumber;
        if (val != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        var val2 = obj.TransactionSerial;
        if (val2 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(val2, dest);
        }
        var list = obj.MiniGameList;
        if (list != null)
        {
            var arr = list;
            int len = arr.Count;
            for (int i = 0; i < len; ++i)
            {
                var knownVal = arr[i];
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(knownVal, dest);
                Write(knownVal, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        // TimeSpan.Zero equals default, so a zero interval is not written, and the reader leaves
        // NextInitTime unchanged.
        var val4 = obj.NextInitTime;
        if (!((val4 == default(global::System.TimeSpan))))
        {
            // BclHelpers writes the TimeSpan as a nested message, which is why the header uses the
            // length-delimited wire type rather than Variant.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteTimeSpan(val4, dest);
        }
    }
    /// <returns>The input value.</returns>
    private static global::VELROVIK.ClientServerPacket.ToClient.MiniGameCheckResponse Read(global::VELROVIK.ClientServerPacket.ToClient.MiniGameCheckResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1: obj.ResultNumber = source.ReadInt32(); continue;
                case 2: obj.TransactionSerial = source.ReadInt64(); continue;
                case 3:
                    {
                        var list = obj.MiniGameList;
                        var original = list;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.MiniGame>();
                        }
                        // Consecutive field-3 entries are gathered here; a field-3 entry that
                        // appears again after field 4 re-enters this case and appends to the same
                        // list.
                        int field = source.FieldNumber;
                        do
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var item = Read(default(global::VELROVIK.ShareDataFormat.MiniGame), source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        } while (source.TryReadFieldHeader(field));
                        if (!ReferenceEquals(original, list))
                        {
                            obj.MiniGameList = list;
                        }
                        continue;
                    }
                // ReadTimeSpan decodes the nested form produced by WriteTimeSpan, so the two must
                // stay paired for this field.
                case 4: obj.NextInitTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source); continue;
                default: source.SkipField(); continue;
            }
        }
        return obj;
    }

    private static void Write(global::VELROVIK.ClientServerPacket.ToClient.MiniGameCompleteResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        var val = obj.ResultNumber;
        if (val != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        var val2 = obj.TransactionSerial;
        if (val2 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(val2, dest);
        }
        var val4 = obj.MiniGame;
        // MiniGame is a reference value, and null skips field 3 entirely, unlike the currency
        // fields of the completion response.
        if (val4 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(val4, dest);
            Write(val4, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        var list = obj.RewardUnitList;
        if (list != null)
        {
            var arr = list;
            int len = arr.Count;
            for (int i = 0; i < len; ++i)
            {
                var knownVal = arr[i];
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(knownVal, dest);
                Write(knownVal, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        // Here NextInitTime is field 5, not field 4 as in the mini-game check response. Field
        // numbers belong to each message type and are not shared between them.
        var val7 = obj.NextInitTime;
        if (!((val7 == default(global::System.TimeSpan))))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteTimeSpan(val7, dest);
        }
    }
    /// <returns>The input value.</returns>
    private static global::VELROVIK.ClientServerPacket.ToClient.MiniGameCompleteResponse Read(global::VELROVIK.ClientServerPacket.ToClient.MiniGameCompleteResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1: obj.ResultNumber = source.ReadInt32(); continue;
                case 2: obj.TransactionSerial = source.ReadInt64(); continue;
                case 3:
                    {
                        // The existing MiniGame is passed to the nested Read rather than default,
                        // unlike list elements.
                        var current = obj.MiniGame;
                        var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var value = Read(current, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        // The result is stored only when non-null, so a null result leaves the
                        // current MiniGame in place.
                        if (value != null)
                        {
                            obj.MiniGame = value;
                        }
                        continue;
                    }
                case 4:
                    {
                        var list = obj.RewardUnitList;
                        var original = list;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit>();
                        }
                        int field = source.FieldNumber;
                        do
                        {
                            // Each reward unit is read starting from default, so no state carries
                            // over from a previous element.
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var item = Read(default(global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit), source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        } while (source.TryReadFieldHeader(field));
                        if (!ReferenceEquals(original, list))
                        {
                            obj.RewardUnitList = list;
                        }
                        continue;
                    }
                case 5: obj.NextInitTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source); continue;
                default: source.SkipField(); continue;
            }
        }
        return obj;
    }

    private static void Write(global::VELROVIK.ClientServerPacket.ToClient.DandelionPointCheckResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        var val = obj.ResultNumber;
        if (val != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        var val2 = obj.TransactionSerial;
        if (val2 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(val2, dest);
        }
        // Point and RemainPoint are int fields 3 and 4. Either one is omitted when 0, and Read
        // then leaves the matching property untouched.
        var val4 = obj.Point;
        if (val4 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val4, dest);
        }
        var val6 = obj.RemainPoint;
        if (val6 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val6, dest);
        }
        var val8 = obj.NextInitTime;
        if (!((val8 == default(global::System.TimeSpan))))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteTimeSpan(val8, dest);
        }
    }
    /// <returns>The input value.</returns>
    private static global::VELROVIK.ClientServerPacket.ToClient.DandelionPointCheckResponse Read(global::VELROVIK.ClientServerPacket.ToClient.DandelionPointCheckResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1: obj.ResultNumber = source.ReadInt32(); continue;
                case 2: obj.TransactionSerial = source.ReadInt64(); continue;
                // Point and RemainPoint are plain varints. A Point of 150 arrives as header 0x18
                // followed by 0x96 0x01.
                case 3: obj.Point = source.ReadInt32(); continue;
                case 4: obj.RemainPoint = source.ReadInt32(); continue;
                case 5: obj.NextInitTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source); continue;
                default: source.SkipField(); continue;
            }
        }
        return obj;
    }

    private static void Write(global::VELROVIK.ClientServerPacket.ToClient.DandelionGetPointResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        var val = obj.ResultNumber;
        if (val != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        var val2 = obj.TransactionSerial;
        if (val2 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(val2, dest);
        }
        // This message uses the same field layout as DandelionPointCheckResponse, field for field,
        // but each type keeps its own overload, so a change to one does not reach the other.
        var val4 = obj.Point;
        if (val4 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val4, dest);
        }
        var val6 = obj.RemainPoint;
        if (val6 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val6, dest);
        }
        var val8 = obj.NextInitTime;
        if (!((val8 == default(global::System.TimeSpan))))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteTimeSpan(val8, dest);
        }
    }
    /// <returns>The input value.</returns>
    private static global::VELROVIK.ClientServerPacket.ToClient.DandelionGetPointResponse Read(global::VELROVIK.ClientServerPacket.ToClient.DandelionGetPointResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1: obj.ResultNumber = source.ReadInt32(); continue;
                case 2: obj.TransactionSerial = source.ReadInt64(); continue;
                // The field numbers here must match those written by the Write above: 3 for Point
                // and 4 for RemainPoint.
                case 3: obj.Point = source.ReadInt32(); continue;
                case 4: obj.RemainPoint = source.ReadInt32(); continue;
                case 5: obj.NextInitTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source); continue;
                default: source.SkipField(); continue;
            }
        }
        return obj;
    }

    private static void Write(global::VELROVIK.ClientServerPacket.ToClient.DandelionTradeResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        var val = obj.ResultNumber;
        if (val != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        var val2 = obj.TransactionSerial;
        if (val2 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(val2, dest);
        }
        var val4 = obj.Point;
        if (val4 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val4, dest);
        }
        // Reward units take field 4 in the trade response, which pushes RemainPoint to field 6.
        var list = obj.RewardUnitList;
        if (list != null)
        {
            var arr = list;
            int len = arr.Count;
            for (int i = 0; i < len; ++i)
            {
                var knownVal = arr[i];
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(knownVal, dest);
                Write(knownVal, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        // NextInitTime is again written only when nonzero, as a nested message under field 5.
        var val6 = obj.NextInitTime;
        if (!((val6 == default(global::System.TimeSpan))))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteTimeSpan(val6, dest);
        }
        // RemainPoint is field 6 here, written last, whereas the point check and gain responses
        // put it at field 4.
        var val8 = obj.RemainPoint;
        if (val8 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val8, dest);
        }
    }
    /// <returns>The input value.</returns>
    private static global::VELROVIK.ClientServerPacket.ToClient.DandelionTradeResponse Read(global::VELROVIK.ClientServerPacket.ToClient.DandelionTradeResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1: obj.ResultNumber = source.ReadInt32(); continue;
                case 2: obj.TransactionSerial = source.ReadInt64(); continue;
                case 3: obj.Point = source.ReadInt32(); continue;
                case 4:
                    {
                        var list = obj.RewardUnitList;
                        var original = list;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit>();
                        }
                        // Consecutive field-4 headers are consumed inside this loop, so one pass
                        // of the outer switch can add many reward units.
                        int field = source.FieldNumber;
                        do
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var item = Read(default(global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit), source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        } while (source.TryReadFieldHeader(field));
                        if (!ReferenceEquals(original, list))
                        {
                            obj.RewardUnitList = list;
                        }
                        continue;
                    }
                case 5: obj.NextInitTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source); continue;
                // Because the switch is keyed by number, RemainPoint is found whether it arrives
                // before or after the reward list.
                case 6: obj.RemainPoint = source.ReadInt32(); continue;
                default: source.SkipField(); continue;
            }
        }
        return obj;
    }

    private static void Write(global::VELROVIK.ClientServerPacket.ToClient.ResourceItemSellResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        var val = obj.ResultNumber;
        if (val != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        var val2 = obj.TransactionSerial;
        if (val2 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(val2, dest);
        }
        // AcquireCurrency and ChangedCurrency are written unconditionally, with a null instance
        // passed to StartSubItem, as the reward currencies are in the achievement completion
        // response.
        var val4 = obj.AcquireCurrency;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        {
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(val4, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        var val6 = obj.ChangedCurrency;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        {
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(val6, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        // ResourceItem is written as field 5 only when non-null, and its StartSubItem receives the
        // item itself.
        var val7 = obj.ResourceItem;
        if (val7 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(val7, dest);
            Write(val7, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
