/*
 * Converts quest-related server responses to and from the protobuf wire format by hand, with one
 * private static Write and one Read overload per message type on a partial TypeModel. Each Write
 * emits fields in ascending field-number order. It skips numeric fields equal to zero and nested
 * objects or lists that are null, and nests each child message by calling another Write overload
 * between StartSubItem and EndSubItem. Each Read loops over field headers in whatever order they
 * arrive, fills the instance it was given and returns it, calling the matching Read overload for
 * nested messages. The field numbers and wire types in a type's Write and Read must agree, or
 * values land in the wrong property or are silently skipped.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using VELROVIK.ShareDataFormat;
using VELROVIK;
using ShareDataFormat = VELROVIK.ShareDataFormat;
    public sealed partial class FOMClientPacketDataSerializerResponse : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes a complete-with-cash response. Scalars 1–3, 10 and 11 are omitted when zero, so a
        /// reader learns of a zero value only by the field's absence. Fields 4–7 are written on
        /// every call with no null check and with null passed to StartSubItem as the instance.
        /// Fields 8 and 9 are written only when non-null. Field 12 writes one length-delimited
        /// record per list element: three rewards give three field-12 records, and an empty list
        /// gives none.
        /// </summary>
        private static void Write(VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteWithCashResponse a, global::ProtoBuf.ProtoWriter b)
        {
            { int f__t = a.ResultNumber; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { long f__t = a.TransactionSerial; if(f__t != default(long)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt64(f, b);} } }
            { int f__t = a.QuestId; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { var f = a.UsedCurrency; global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); }
            { var f = a.RewardCurrency; global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); }
            { var f = a.ChangedUsedCurrency; global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); }
            { var f = a.ChangedRewardCurrency; global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); }
            { var f = a.UserCharacterIncreaseExp; if(f != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(f, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); } }
            { var f = a.UserHouseIncreaseExp; if(f != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(f, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); } }
            { int f__t = a.CurrentCoin; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { int f__t = a.CurrentCash; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { var list = a.RewardUnitList; if(list != default(List<ShareDataFormat.RewardNormalTypeResultUnit>)) {  var _item9 = list; using(var _item9_g = _item9.GetEnumerator()) while(_item9_g.MoveNext()) { var f = _item9_g.Current; global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(f, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); } } }
        }
        /// <summary>
        /// Fills the given instance rather than creating one, so any property whose field never
        /// appears keeps the value it already had.
        /// </summary>
        private static VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteWithCashResponse Read(VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteWithCashResponse a, global::ProtoBuf.ProtoReader b)
        {
            int num;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop; a positive value is the field number just read.
            while((num = b.ReadFieldHeader()) > 0) {
                // Field 1 is a varint; because the writer omits zero, a ResultNumber of 0 arrives
                // as no field at all and the property is left untouched.
                if(num == 1){ var f = b.ReadInt32();
                    a.ResultNumber = f; continue;}
                if(num == 2){ var f = b.ReadInt64();
                    a.TransactionSerial = f; continue;}
                if(num == 3){ var f = b.ReadInt32();
                    a.QuestId = f; continue;}
                // The current value is handed to the nested Read so it can be filled in place. The
                // result is then assigned back unconditionally, unlike fields 8 and 9.
                if(num == 4) { var list = a.UsedCurrency; var pt = global::ProtoBuf.ProtoReader.StartSubItem(b); var _item4 = Read(list, b); global::ProtoBuf.ProtoReader.EndSubItem(pt, b); var f = _item4;
                    a.UsedCurrency = f; continue; }
                if(num == 5) { var list = a.RewardCurrency; var pt = global::ProtoBuf.ProtoReader.StartSubItem(b); var _item5 = Read(list, b); global::ProtoBuf.ProtoReader.EndSubItem(pt, b); var f = _item5;
                    a.RewardCurrency = f; continue; }
                if(num == 6) { var list = a.ChangedUsedCurrency; var pt = global::ProtoBuf.ProtoReader.StartSubItem(b); var _item6 = Read(list, b); global::ProtoBuf.ProtoReader.EndSubItem(pt, b); var f = _item6;
                    a.ChangedUsedCurrency = f; continue; }
                if(num == 7) { var list = a.ChangedRewardCurrency; var pt = global::ProtoBuf.ProtoReader.StartSubItem(b); var _item7 = Read(list, b); global::ProtoBuf.ProtoReader.EndSubItem(pt, b); var f = _item7;
                    a.ChangedRewardCurrency = f; continue; }
                // For fields 8 and 9 the property is replaced only when the nested Read returns
                // non-null, so a present field never clears a value already set.
                if(num == 8) { var list = a.UserCharacterIncreaseExp; var pt = global::ProtoBuf.ProtoReader.StartSubItem(b); var _item8 = Read(list, b); global::ProtoBuf.ProtoReader.EndSubItem(pt, b); var f = _item8;
                    if(f != null) { a.UserCharacterIncreaseExp = f; }continue; }
                if(num == 9) { var list = a.UserHouseIncreaseExp; var pt = global::ProtoBuf.ProtoReader.StartSubItem(b); var _item9 = Read(list, b); global::ProtoBuf.ProtoReader.EndSubItem(pt, b); var f = _item9;
                    if(f != null) { a.UserHouseIncreaseExp = f; }continue; }
                // CurrentCoin and CurrentCash follow the nested fields on the wire, but the loop
                // accepts them in any position.
                if(num == 10){ var f = b.ReadInt32();
                    a.CurrentCoin = f; continue;}
                if(num == 11){ var f = b.ReadInt32();
                    a.CurrentCash = f; continue;}
                // Repeated field: items are appended to the existing list, or to a new one if it
                // was null. The do/while keeps consuming while the next header has the same
                // number, so consecutive records are read in one pass. A new list is assigned; a
                // reused list already holds the items, so f is null and nothing is reassigned.
                // Example: RewardUnitList null, then two field-12 records, field 10, and one more
                // field-12 record. The first pass builds and assigns a 2-item list, and the second
                // pass appends to it, giving 3.
                if(num == 12) { var list = a.RewardUnitList; var _item12 = list ?? new System.Collections.Generic.List<ShareDataFormat.RewardNormalTypeResultUnit>(); var _field12 = b.FieldNumber; do { var list2 = _item12; var pt = global::ProtoBuf.ProtoReader.StartSubItem(b); var _i12 = Read((ShareDataFormat.RewardNormalTypeResultUnit)null, b); global::ProtoBuf.ProtoReader.EndSubItem(pt, b); list2.Add(_i12); } while(b.TryReadFieldHeader(_field12)); var f = (_item12 != list) ? _item12 :null; if(f != null) { a.RewardUnitList = f; }continue; }
                // Any field number not handled above is skipped according to its wire type instead
                // of failing, so a message with extra fields still reads.
                b.SkipField();
            }
            return a;
        }
        /// <summary>
        /// Writes the normal quest cancel response: three scalars, each omitted when zero, so a
        /// response with all-default values serializes to no bytes.
        /// </summary>
        private static void Write(VELROVIK.ClientServerPacket.ToClient.NormalQuestCancelResponse a, global::ProtoBuf.ProtoWriter b)
        {
            { int f__t = a.ResultNumber; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { long f__t = a.TransactionSerial; if(f__t != default(long)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt64(f, b);} } }
            { int f__t = a.QuestId; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
        }
        /// <summary>
        /// Mirrors the cancel Write; field 2 is read as a 64-bit varint to match WriteInt64, since
        /// reading it as 32-bit could truncate large serials.
        /// </summary>
        private static VELROVIK.ClientServerPacket.ToClient.NormalQuestCancelResponse Read(VELROVIK.ClientServerPacket.ToClient.NormalQuestCancelResponse a, global::ProtoBuf.ProtoReader b)
        {
            int num;
            while((num = b.ReadFieldHeader()) > 0) {
                if(num == 1){ var f = b.ReadInt32();
                    a.ResultNumber = f; continue;}
                if(num == 2){ var f = b.ReadInt64();
                    a.TransactionSerial = f; continue;}
                if(num == 3){ var f = b.ReadInt32();
                    a.QuestId = f; continue;}
                b.SkipField();
            }
            return a;
        }
        /// <summary>
        /// Writes a house quest accept response. Field 5 emits one sub-message per UserItem in
        /// HouseQuestCondition, in list order. A null list and an empty list both produce nothing,
        /// so the reader cannot tell them apart.
        /// </summary>
        private static void Write(VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptResponse a, global::ProtoBuf.ProtoWriter b)
        {
            { int f__t = a.ResultNumber; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { long f__t = a.TransactionSerial; if(f__t != default(long)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt64(f, b);} } }
            { int f__t = a.HouseMapStorageSlotKey; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { int f__t = a.HouseId; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { var list = a.HouseQuestCondition; if(list != default(List<ShareDataFormat.UserItem>)) {  var _item5 = list; using(var _item5_g = _item5.GetEnumerator()) while(_item5_g.MoveNext()) { var f = _item5_g.Current; global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(f, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); } } }
            { int f__t = a.QuestConditionTag; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
        }
        /// <summary>
        /// Reads the accept response. HouseQuestCondition is still null afterwards only if it
        /// started null and no field 5 appeared.
        /// </summary>
        private static VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptResponse Read(VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptResponse a, global::ProtoBuf.ProtoReader b)
        {
            int num;
            // Fields may appear in any order; if a scalar field repeats, each occurrence
            // overwrites the previous one, so the last one wins.
            while((num = b.ReadFieldHeader()) > 0) {
                if(num == 1){ var f = b.ReadInt32();
                    a.ResultNumber = f; continue;}
                if(num == 2){ var f = b.ReadInt64();
                    a.TransactionSerial = f; continue;}
                if(num == 3){ var f = b.ReadInt32();
                    a.HouseMapStorageSlotKey = f; continue;}
                if(num == 4){ var f = b.ReadInt32();
                    a.HouseId = f; continue;}
                // Same append-or-create logic as RewardUnitList. Each element is read with a null
                // starting instance, which leaves the UserItem Read overload to supply the object
                // that gets added.
                if(num == 5) { var list = a.HouseQuestCondition; var _item5 = list ?? new System.Collections.Generic.List<ShareDataFormat.UserItem>(); var _field5 = b.FieldNumber; do { var list2 = _item5; var pt = global::ProtoBuf.ProtoReader.StartSubItem(b); var _i5 = Read((ShareDataFormat.UserItem)null, b); global::ProtoBuf.ProtoReader.EndSubItem(pt, b); list2.Add(_i5); } while(b.TryReadFieldHeader(_field5)); var f = (_item5 != list) ? _item5 :null; if(f != null) { a.HouseQuestCondition = f; }continue; }
                if(num == 6){ var f = b.ReadInt32();
                    a.QuestConditionTag = f; continue;}
                b.SkipField();
            }
            return a;
        }
        /// <summary>
        /// Writes accept-with-cash: the same fields 1–6 as the plain accept response, plus currency
        /// sub-messages at 7 and 8. Like the currency fields of the complete-with-cash response,
        /// these two are written on every call without a null check.
        /// </summary>
        private static void Write(VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptWithCashResponse a, global::ProtoBuf.ProtoWriter b)
        {
            { int f__t = a.ResultNumber; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { long f__t = a.TransactionSerial; if(f__t != default(long)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt64(f, b);} } }
            { int f__t = a.HouseMapStorageSlotKey; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { int f__t = a.HouseId; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { var list = a.HouseQuestCondition; if(list != default(List<ShareDataFormat.UserItem>)) {  var _item5 = list; using(var _item5_g = _item5.GetEnumerator()) while(_item5_g.MoveNext()) { var f = _item5_g.Current; global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(f, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); } } }
            { int f__t = a.QuestConditionTag; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { var f = a.UsedCurrency; global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); }
            { var f = a.ChangedCurrency; global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); }
        }
        /// <summary>
        /// Fields 1–6 decode exactly as in the plain accept reader, so the two messages share
        /// numbering for their common part and differ only in fields 7 and 8.
        /// </summary>
        private static VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptWithCashResponse Read(VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptWithCashResponse a, global::ProtoBuf.ProtoReader b)
        {
            int num;
            while((num = b.ReadFieldHeader()) > 0) {
                if(num == 1){ var f = b.ReadInt32();
                    a.ResultNumber = f; continue;}
                if(num == 2){ var f = b.ReadInt64();
                    a.TransactionSerial = f; continue;}
                if(num == 3){ var f = b.ReadInt32();
                    a.HouseMapStorageSlotKey = f; continue;}
                if(num == 4){ var f = b.ReadInt32();
                    a.HouseId = f; continue;}
                if(num == 5) { var list = a.HouseQuestCondition; var _item5 = list ?? new System.Collections.Generic.List<ShareDataFormat.UserItem>(); var _field5 = b.FieldNumber; do { var list2 = _item5; var pt = global::ProtoBuf.ProtoReader.StartSubItem(b); var _i5 = Read((ShareDataFormat.UserItem)null, b); global::ProtoBuf.ProtoReader.EndSubItem(pt, b); list2.Add(_i5); } while(b.TryReadFieldHeader(_field5)); var f = (_item5 != list) ? _item5 :null; if(f != null) { a.HouseQuestCondition = f; }continue; }
                if(num == 6){ var f = b.ReadInt32();
                    a.QuestConditionTag = f; continue;}
                // UsedCurrency and ChangedCurrency are passed to the nested Read and replaced with
                // its result without the null check applied to the exp fields.
                if(num == 7) { var list = a.UsedCurrency; var pt = global::ProtoBuf.ProtoReader.StartSubItem(b); var _item7 = Read(list, b); global::ProtoBuf.ProtoReader.EndSubItem(pt, b); var f = _item7;
                    a.UsedCurrency = f; continue; }
                if(num == 8) { var list = a.ChangedCurrency; var pt = global::ProtoBuf.ProtoReader.StartSubItem(b); var _item8 = Read(list, b); global::ProtoBuf.ProtoReader.EndSubItem(pt, b); var f = _item8;
                    a.ChangedCurrency = f; continue; }
                b.SkipField();
            }
            return a;
        }
        /// <summary>
        /// Writes a house quest cancel response. NextQuestAcquireLeftTime at field 5 goes through
        /// BclHelpers as a length-delimited sub-message, and is omitted when it equals
        /// TimeSpan.Zero, its default.
        /// </summary>
        private static void Write(VELROVIK.ClientServerPacket.ToClient.HouseQuestCancelResponse a, global::ProtoBuf.ProtoWriter b)
        {
            { int f__t = a.ResultNumber; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { long f__t = a.TransactionSerial; if(f__t != default(long)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt64(f, b);} } }
            { int f__t = a.HouseMapStorageSlotKey; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { int f__t = a.HouseId; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { global::System.TimeSpan f__t = a.NextQuestAcquireLeftTime; if(f__t != default(global::System.TimeSpan)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, b); { var f = f__t; global::ProtoBuf.BclHelpers.WriteTimeSpan(f, b);} } }
        }
        private static VELROVIK.ClientServerPacket.ToClient.HouseQuestCancelResponse Read(VELROVIK.ClientServerPacket.ToClient.HouseQuestCancelResponse a, global::ProtoBuf.ProtoReader b)
        {
            int num;
            // Same header loop; here only field numbers 1–5 are recognised and every other field
            // is skipped.
            while((num = b.ReadFieldHeader()) > 0) {
                if(num == 1){ var f = b.ReadInt32();
                    a.ResultNumber = f; continue;}
                if(num == 2){ var f = b.ReadInt64();
                    a.TransactionSerial = f; continue;}
                if(num == 3){ var f = b.ReadInt32();
                    a.HouseMapStorageSlotKey = f; continue;}
                if(num == 4){ var f = b.ReadInt32();
                    a.HouseId = f; continue;}
                // ReadTimeSpan pairs with WriteTimeSpan in the writer. If field 5 is missing, the
                // existing value stays, which is TimeSpan.Zero on a new instance.
                if(num == 5){ var f = global::ProtoBuf.BclHelpers.ReadTimeSpan(b);
                    a.NextQuestAcquireLeftTime = f; continue;}
                b.SkipField();
            }
            return a;
        }
        /// <summary>
        /// Writes a house quest complete response. Fields 1–5 follow the cancel layout, 6 and 7 are
        /// currency sub-messages written on every call, and 8 and 9 are UserItem lists written
        /// element by element. Fields 10 and 11 hold the exp objects, written only when non-null,
        /// and 12 and 13 are coin and cash totals omitted when zero. The exp fields sit at 10 and
        /// 11 here but at 8 and 9 in the complete-with-cash response, so each message's reader has
        /// to use its own numbering.
        /// </summary>
        private static void Write(VELROVIK.ClientServerPacket.ToClient.HouseQuestCompleteResponse a, global::ProtoBuf.ProtoWriter b)
        {
            { int f__t = a.ResultNumber; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { long f__t = a.TransactionSerial; if(f__t != default(long)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt64(f, b);} } }
            { int f__t = a.HouseMapStorageSlotKey; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { int f__t = a.HouseId; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { global::System.TimeSpan f__t = a.NextQuestAcquireLeftTime; if(f__t != default(global::System.TimeSpan)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, b); { var f = f__t; global::ProtoBuf.BclHelpers.WriteTimeSpan(f, b);} } }
            { var f = a.AcquiredCurrency; global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); }
            { var f = a.ChangedCurrency; global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); }
            { var list = a.UsedConditionResourceItems; if(list != default(List<ShareDataFormat.UserItem>)) {  var _item8 = list; using(var _item8_g = _item8.GetEnumerator()) while(_item8_g.MoveNext()) { var f = _item8_g.Current; global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(f, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); } } }
            { var list = a.ChangedConditionResourceItems; if(list != default(List<ShareDataFormat.UserItem>)) {  var _item9 = list; using(var _item9_g = _item9.GetEnumerator()) while(_item9_g.MoveNext()) { var f = _item9_g.Current; global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(f, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); } } }
            { var f = a.UserCharcaterIncreaseExp; if(f != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(f, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); } }
            { var f = a.UserHouseIncreaseExp; if(f != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.String, b); var token = global::ProtoBuf.ProtoWriter.StartSubItem(f, b); Write(f, b); global::ProtoBuf.ProtoWriter.EndSubItem(token, b); } }
            { int f__t = a.CurrentCoin; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
            { int f__t = a.CurrentCash; if(f__t != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, b); { var f = f__t; global::ProtoBuf.ProtoWriter.WriteInt32(f, b);} } }
        }
    }
