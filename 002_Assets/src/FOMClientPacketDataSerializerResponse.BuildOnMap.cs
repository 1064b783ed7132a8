/*
 * Hand-written protobuf-net serializers for the responses to placing a factory, decoration, tile
 * or house on a map (bought from a shop or taken from inventory) and to moving a house from the
 * map back into inventory. Each response type has a static Write that emits its fields as protobuf
 * tag/value pairs and a static Read that fills a caller-supplied instance from a ProtoReader.
 * Overloads are chosen by parameter type, so nested UserCost, UserItem, UserFactoryOnMap,
 * UserHouseOnMap and UserHouseOnInventory values go through Read/Write overloads of the same names
 * in the partial class. Every Read loops over field headers until the reader reports 0, skips
 * field numbers it does not know, and brackets each nested message with StartSubItem/EndSubItem. A
 * type's Write and Read must agree on field numbers and wire types, and these differ between
 * variants: MapIndex is field 6 in the shop responses but field 4 in the inventory ones.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
public sealed partial class FOMClientPacketDataSerializerResponse : ProtoBuf.Meta.TypeModel
{
        /// <summary>
        /// Fills the given instance from the current message and returns that same object. The
        /// instance must not be null, because its properties are assigned directly. Fields 1–3 and
        /// 6–7 are plain varints, 4 and 5 are nested UserCost messages, and 8 is a nested
        /// UserFactoryOnMap. Fields may arrive in any order, and a repeated scalar field simply
        /// overwrites the earlier value.
        /// </summary>
        private static FactoryBuildOnMapFromShopResponse Read(FactoryBuildOnMapFromShopResponse instance, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            SubItemToken token;
            // ReadFieldHeader yields the next field number, or 0 once the current message or
            // sub-item is exhausted, which ends the loop. Inside a nested call it stops at the
            // sub-item boundary, not at the end of the stream.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        instance.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        // TransactionSerial is read as a 64-bit varint and the writers emit it
                        // with WriteInt64, so values beyond the int32 range survive the round
                        // trip.
                        instance.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        instance.FactoryId = source.ReadInt32();
                        break;
                    case 4:
                        // StartSubItem reads the length prefix and limits the reader to that many
                        // bytes, so the nested Read's own header loop ends at the sub-message's
                        // end. EndSubItem with the same token restores the outer limit. Without
                        // this pair, the nested loop would run on into the outer message's
                        // remaining fields.
                        token = ProtoReader.StartSubItem(source);
                        // The current UsedCurrency is passed in, so a second field 4 in the same
                        // message merges into the object built from the first instead of starting
                        // fresh.
                        UserCost newUsedCurrency = Read(instance.UsedCurrency, source);
                        ProtoReader.EndSubItem(token, source);
                        // Unlike field 8 below, the result is assigned even when it is null.
                        instance.UsedCurrency = newUsedCurrency;
                        break;
                    case 5:
                        token = ProtoReader.StartSubItem(source);
                        UserCost newChangedCurrency = Read(instance.ChangedCurrency, source);
                        ProtoReader.EndSubItem(token, source);
                        instance.ChangedCurrency = newChangedCurrency;
                        break;
                    case 6:
                        instance.MapIndex = source.ReadInt32();
                        break;
                    case 7:
                        instance.IsReverse = source.ReadBoolean();
                        break;
                    case 8:
                        token = ProtoReader.StartSubItem(source);
                        UserFactoryOnMap newFactoryOnMap = Read(instance.FactoryOnMap, source);
                        ProtoReader.EndSubItem(token, source);
                        // A null result leaves the existing FactoryOnMap in place rather than
                        // clearing it.
                        if (newFactoryOnMap != null)
                        {
                            instance.FactoryOnMap = newFactoryOnMap;
                        }
                        break;
                    default:
                        // Unknown field numbers are skipped according to their wire type, so a
                        // message carrying fields this reader has no case for still parses.
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }


        /// <summary>
        /// Writes the decoration-from-shop response in ascending field order. A scalar equal to its
        /// default (0, 0L or false) is left out entirely, so the reader keeps whatever the target
        /// instance already held. For example, ResultNumber 0 emits nothing, while ResultNumber 5
        /// emits header byte 0x08 ((1 &lt;&lt; 3) | 0) followed by 0x05.
        /// </summary>
        private static void Write(DecoBuildOnMapFromShopResponse instance, ProtoBuf.ProtoWriter dest)
        {
            int num = instance.ResultNumber;
            if (num != 0)
            {
                // The Variant wire type encodes the value as a varint. A negative int32 is
                // sign-extended to 64 bits and takes ten bytes.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num, dest);
            }
            long num2 = instance.TransactionSerial;
            if (num2 != 0L)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(num2, dest);
            }
            int num3 = instance.DecoId;
            if (num3 != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num3, dest);
            }
            // Fields 4 and 5 are emitted on every call, unlike the scalar fields, so every message
            // from this method carries both headers. As a length-delimited field, field 4 starts
            // with byte 0x22 ((4 << 3) | 2).
            UserCost userCost = instance.UsedCurrency;
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            // StartSubItem reserves space for the length prefix, and EndSubItem with the same
            // token fills it in once the nested Write has finished. The two calls must stay paired
            // and in this order around the nested call.
            SubItemToken token = ProtoWriter.StartSubItem(null, dest);
            Write(userCost, dest);
            ProtoWriter.EndSubItem(token, dest);
            UserCost userCost2 = instance.ChangedCurrency;
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            token = ProtoWriter.StartSubItem(null, dest);
            Write(userCost2, dest);
            ProtoWriter.EndSubItem(token, dest);
            int num4 = instance.MapIndex;
            if (num4 != 0)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num4, dest);
            }
            // IsReverse is written only when true. False is the wire default, so leaving it out
            // reads back as false on a fresh instance.
            bool flag = instance.IsReverse;
            if (flag)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(flag, dest);
            }
        }


        /// <summary>
        /// Mirrors the Write above, using field numbers 1 to 7 and the same UserCost handling as
        /// the factory shop reader. The instance passed in is mutated and returned.
        /// </summary>
        private static DecoBuildOnMapFromShopResponse Read(DecoBuildOnMapFromShopResponse instance, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            SubItemToken token;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        instance.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        instance.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        instance.DecoId = source.ReadInt32();
                        break;
                    case 4:
                        token = ProtoReader.StartSubItem(source);
                        UserCost newUsedCurrency = Read(instance.UsedCurrency, source);
                        ProtoReader.EndSubItem(token, source);
                        // Assigned without a null test, matching how the other shop readers treat
                        // both currency fields.
                        instance.UsedCurrency = newUsedCurrency;
                        break;
                    case 5:
                        token = ProtoReader.StartSubItem(source);
                        UserCost newChangedCurrency = Read(instance.ChangedCurrency, source);
                        ProtoReader.EndSubItem(token, source);
                        instance.ChangedCurrency = newChangedCurrency;
                        break;
                    case 6:
                        instance.MapIndex = source.ReadInt32();
                        break;
                    case 7:
                        instance.IsReverse = source.ReadBoolean();
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }

        /// <summary>
        /// Uses the same layout as the decoration shop response for fields 1 to 7, with TileId at
        /// 3. It adds two optional UserItem messages at 8 and 9, which are omitted when null.
        /// </summary>
        private static void Write(TileBuildOnMapFromShopResponse instance, ProtoBuf.ProtoWriter dest)
        {
            int num = instance.ResultNumber;
            if (num != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num, dest);
            }
            long num2 = instance.TransactionSerial;
            if (num2 != 0L)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(num2, dest);
            }
            int num3 = instance.TileId;
            if (num3 != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num3, dest);
            }
            UserCost userCost = instance.UsedCurrency;
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(null, dest);
            Write(userCost, dest);
            ProtoWriter.EndSubItem(token, dest);
            UserCost userCost2 = instance.ChangedCurrency;
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            token = ProtoWriter.StartSubItem(null, dest);
            Write(userCost2, dest);
            ProtoWriter.EndSubItem(token, dest);
            int num4 = instance.MapIndex;
            if (num4 != 0)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num4, dest);
            }
            bool flag = instance.IsReverse;
            if (flag)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(flag, dest);
            }
            // Unlike the currencies, the item sub-messages are written only when present. When one
            // is absent, the message has no field 8 or 9 and the reader keeps whatever
            // AcquiredTileItem the instance had.
            UserItem userItem = instance.AcquiredTileItem;
            if (userItem != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                // Here the item itself is handed to StartSubItem, whereas the currency blocks
                // above pass null.
                token = ProtoWriter.StartSubItem(userItem, dest);
                Write(userItem, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            UserItem userItem2 = instance.ChangedAcquiredTileItem;
            if (userItem2 != null)
            {
                // The length-delimited header for field 9 is the single byte 0x4A ((9 << 3) | 2).
                ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
                token = ProtoWriter.StartSubItem(userItem2, dest);
                Write(userItem2, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }


        /// <summary>
        /// Reads fields 1 to 9. The two UserItem fields keep their prior values when the nested
        /// Read returns null, while the UserCost fields are replaced regardless.
        /// </summary>
        private static TileBuildOnMapFromShopResponse Read(TileBuildOnMapFromShopResponse instance, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            SubItemToken token;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        instance.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        instance.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        instance.TileId = source.ReadInt32();
                        break;
                    case 4:
                        token = ProtoReader.StartSubItem(source);
                        UserCost newUsedCurrency = Read(instance.UsedCurrency, source);
                        ProtoReader.EndSubItem(token, source);
                        instance.UsedCurrency = newUsedCurrency;
                        break;
                    case 5:
                        token = ProtoReader.StartSubItem(source);
                        UserCost newChangedCurrency = Read(instance.ChangedCurrency, source);
                        ProtoReader.EndSubItem(token, source);
                        instance.ChangedCurrency = newChangedCurrency;
                        break;
                    case 6:
                        instance.MapIndex = source.ReadInt32();
                        break;
                    case 7:
                        instance.IsReverse = source.ReadBoolean();
                        break;
                    case 8:
                        token = ProtoReader.StartSubItem(source);
                        // Passing the current AcquiredTileItem means a repeated field 8 merges
                        // into the same object.
                        UserItem newAcquiredTileItem = Read(instance.AcquiredTileItem, source);
                        ProtoReader.EndSubItem(token, source);
                        if (newAcquiredTileItem != null)
                        {
                            instance.AcquiredTileItem = newAcquiredTileItem;
                        }
                        break;
                    case 9:
                        token = ProtoReader.StartSubItem(source);
                        UserItem newChangedAcquiredTileItem = Read(instance.ChangedAcquiredTileItem, source);
                        ProtoReader.EndSubItem(token, source);
                        if (newChangedAcquiredTileItem != null)
                        {
                            instance.ChangedAcquiredTileItem = newChangedAcquiredTileItem;
                        }
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }


        /// <summary>
        /// The inventory variant has no currency fields, so the numbering is compact: HouseId is 3,
        /// MapIndex 4, IsReverse 5, and the optional UserHouseOnMap 6. A response whose scalars are
        /// all at their defaults and whose HouseOnMap is null writes zero bytes.
        /// </summary>
        private static void Write(HouseBuildOnMapFromInventoryResponse instance, ProtoBuf.ProtoWriter dest)
    {
            int num = instance.ResultNumber;
            if (num != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num, dest);
            }
            long num2 = instance.TransactionSerial;
            if (num2 != 0L)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(num2, dest);
            }
            int num3 = instance.HouseId;
            if (num3 != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num3, dest);
            }
            // A MapIndex of 0 is not written, so the reader leaves that property at whatever value
            // its passed-in instance already had.
            int num4 = instance.MapIndex;
            if (num4 != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num4, dest);
            }
            bool flag = instance.IsReverse;
            if (flag)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(flag, dest);
            }
            UserHouseOnMap userHouseOnMap = instance.HouseOnMap;
            if (userHouseOnMap != null)
            {
                // When the house is present, field 6 starts with header byte 0x32 ((6 << 3) | 2).
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(userHouseOnMap, dest);
                Write(userHouseOnMap, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }


        /// <summary>
        /// Only case 6 opens a sub-item, so the token is declared inside that case instead of
        /// before the loop. The numbering must match the Write above; in the shop readers, fields 4
        /// and 5 are currencies instead.
        /// </summary>
        private static HouseBuildOnMapFromInventoryResponse Read(HouseBuildOnMapFromInventoryResponse instance, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        instance.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        instance.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        instance.HouseId = source.ReadInt32();
                        break;
                    case 4:
                        instance.MapIndex = source.ReadInt32();
                        break;
                    case 5:
                        instance.IsReverse = source.ReadBoolean();
                        break;
                    case 6:
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        UserHouseOnMap newHouseOnMap = Read(instance.HouseOnMap, source);
                        ProtoReader.EndSubItem(token, source);
                        // A null result keeps the previous HouseOnMap.
                        if (newHouseOnMap != null)
                        {
                            instance.HouseOnMap = newHouseOnMap;
                        }
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }

        /// <summary>
        /// Uses the same field layout as the house inventory writer, with FactoryId at 3 and a
        /// UserFactoryOnMap at 6.
        /// </summary>
        private static void Write(FactoryBuildOnMapFromInventoryResponse instance, ProtoBuf.ProtoWriter dest)
    {
            int num = instance.ResultNumber;
            if (num != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num, dest);
            }
            long num2 = instance.TransactionSerial;
            if (num2 != 0L)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(num2, dest);
            }
            int num3 = instance.FactoryId;
            if (num3 != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num3, dest);
            }
            int num4 = instance.MapIndex;
            if (num4 != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num4, dest);
            }
            bool flag = instance.IsReverse;
            if (flag)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(flag, dest);
            }
            UserFactoryOnMap userFactoryOnMap = instance.FactoryOnMap;
            if (userFactoryOnMap != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(userFactoryOnMap, dest);
                Write(userFactoryOnMap, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Reads the six fields written above. The wire carries only field numbers and wire types,
        /// not type names, so the caller must already know that the bytes hold a factory inventory
        /// response.
        /// </summary>
        private static FactoryBuildOnMapFromInventoryResponse Read(FactoryBuildOnMapFromInventoryResponse instance, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        instance.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        instance.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        instance.FactoryId = source.ReadInt32();
                        break;
                    case 4:
                        instance.MapIndex = source.ReadInt32();
                        break;
                    case 5:
                        instance.IsReverse = source.ReadBoolean();
                        break;
                    case 6:
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        UserFactoryOnMap newFactoryOnMap = Read(instance.FactoryOnMap, source);
                        ProtoReader.EndSubItem(token, source);
                        // Applied only when non-null, so an existing FactoryOnMap survives a null
                        // result.
                        if (newFactoryOnMap != null)
                        {
                            instance.FactoryOnMap = newFactoryOnMap;
                        }
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }


        /// <summary>
        /// Here field 3 is a UserItem message rather than a varint id, and the changed item follows
        /// at 6 after MapIndex and IsReverse. The emitted order is still 1 to 6, with sub-messages
        /// and scalars alternating.
        /// </summary>
        private static void Write(DecoBuildOnMapFromInventoryResponse instance, ProtoBuf.ProtoWriter dest)
    {
        int num = instance.ResultNumber;
            if (num != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num, dest);
            }
            long num2 = instance.TransactionSerial;
            if (num2 != 0L)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(num2, dest);
            }
            // Null items are left out, so both item fields are optional on the wire.
            UserItem userItem = instance.UsedDecoItem;
            if (userItem != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(userItem, dest);
                Write(userItem, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            int num3 = instance.MapIndex;
            if (num3 != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num3, dest);
            }
            bool flag = instance.IsReverse;
            if (flag)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(flag, dest);
            }
            UserItem userItem2 = instance.ChangedDecoItem;
            if (userItem2 != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(userItem2, dest);
                Write(userItem2, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }


        /// <summary>
        /// Fields 3 and 6 are UserItem messages, and each is kept unchanged when the nested Read
        /// yields null. A single token variable is shared because only one sub-item is open at a
        /// time.
        /// </summary>
        private static DecoBuildOnMapFromInventoryResponse Read(DecoBuildOnMapFromInventoryResponse instance, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            SubItemToken token;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        instance.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        instance.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        token = ProtoReader.StartSubItem(source);
                        UserItem newUsedDecoItem = Read(instance.UsedDecoItem, source);
                        ProtoReader.EndSubItem(token, source);
                        if (newUsedDecoItem != null)
                        {
                            instance.UsedDecoItem = newUsedDecoItem;
                        }
                        break;
                    case 4:
                        instance.MapIndex = source.ReadInt32();
                        break;
                    case 5:
                        instance.IsReverse = source.ReadBoolean();
                        break;
                    case 6:
                        token = ProtoReader.StartSubItem(source);
                        UserItem newChangedDecoItem = Read(instance.ChangedDecoItem, source);
                        ProtoReader.EndSubItem(token, source);
                        if (newChangedDecoItem != null)
                        {
                            instance.ChangedDecoItem = newChangedDecoItem;
                        }
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }


        /// <summary>
        /// Writes four optional UserItem messages at 3, 6, 7 and 8 around the scalar fields 1, 2, 4
        /// and 5. The local item is reused for each property, and each block opens and closes its
        /// own token, so no sub-item stays open across blocks.
        /// </summary>
        private static void Write(TileBuildOnMapFromInventoryResponse instance, ProtoBuf.ProtoWriter dest)
    {
        int num = instance.ResultNumber;
            if (num != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num, dest);
            }
            long num2 = instance.TransactionSerial;
            if (num2 != 0L)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(num2, dest);
            }
            UserItem item = instance.UsedTileItem;
            if (item != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            int num3 = instance.MapIndex;
            if (num3 != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num3, dest);
            }
            bool flag = instance.IsReverse;
            if (flag)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(flag, dest);
            }
            // Reassigning item is what selects the property the next block writes, so the null
            // test must come after the assignment.
            item = instance.ChangedUsedTileItem;
            if (item != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            item = instance.AcquiredTileItem;
            if (item != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
            item = instance.ChangedAcquiredTileItem;
            if (item != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                SubItemToken token3 = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token3, dest);
            }
        }


        /// <summary>
        /// Accepts the four UserItem fields in any order. Each one is merged into the existing
        /// property value and applied only when the nested Read returns non-null.
        /// </summary>
        private static TileBuildOnMapFromInventoryResponse Read(TileBuildOnMapFromInventoryResponse instance, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            SubItemToken token;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        instance.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        instance.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        token = ProtoReader.StartSubItem(source);
                        UserItem newUsedTileItem = Read(instance.UsedTileItem, source);
                        ProtoReader.EndSubItem(token, source);
                        if (newUsedTileItem != null)
                        {
                            instance.UsedTileItem = newUsedTileItem;
                        }
                        break;
                    case 4:
                        instance.MapIndex = source.ReadInt32();
                        break;
                    case 5:
                        instance.IsReverse = source.ReadBoolean();
                        break;
                    case 6:
                        token = ProtoReader.StartSubItem(source);
                        UserItem newChangedUsedTileItem = Read(instance.ChangedUsedTileItem, source);
                        ProtoReader.EndSubItem(token, source);
                        if (newChangedUsedTileItem != null)
                        {
                            instance.ChangedUsedTileItem = newChangedUsedTileItem;
                        }
                        break;
                    case 7:
                        token = ProtoReader.StartSubItem(source);
                        UserItem newAcquiredTileItem = Read(instance.AcquiredTileItem, source);
                        ProtoReader.EndSubItem(token, source);
                        if (newAcquiredTileItem != null)
                        {
                            instance.AcquiredTileItem = newAcquiredTileItem;
                        }
                        break;
                    case 8:
                        token = ProtoReader.StartSubItem(source);
                        UserItem newChangedAcquiredTileItem = Read(instance.ChangedAcquiredTileItem, source);
                        ProtoReader.EndSubItem(token, source);
                        if (newChangedAcquiredTileItem != null)
                        {
                            instance.ChangedAcquiredTileItem = newChangedAcquiredTileItem;
                        }
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }


        /// <summary>
        /// Writes the response for moving a house off the map: HouseId at 3, MapIndex at 4, and an
        /// optional UserHouseOnInventory at 5. Unlike the build responses, it has no IsReverse
        /// field.
        /// </summary>
        private static void Write(HouseInsertToInventoryFromMapResponse instance, ProtoBuf.ProtoWriter dest)
	{
        int num = instance.ResultNumber;
            if (num != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num, dest);
            }
            long num2 = instance.TransactionSerial;
            if (num2 != 0L)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(num2, dest);
            }
            int num3 = instance.HouseId;
            if (num3 != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num3, dest);
            }
            int num4 = instance.MapIndex;
            if (num4 != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num4, dest);
            }
            // When the inventory house is present, field 5 starts with header byte 0x2A ((5 << 3)
            // | 2).
            UserHouseOnInventory userHouseOnInventory = instance.HouseOnInventory;
            if (userHouseOnInventory != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(userHouseOnInventory, dest);
                Write(userHouseOnInventory, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }


        /// <summary>
        /// Reads the five fields written above. A MapIndex of 0 never reaches the wire, so if the
        /// sender had 0 and the passed instance already holds 3, the returned object still has
        /// MapIndex 3.
        /// </summary>
        private static HouseInsertToInventoryFromMapResponse Read(HouseInsertToInventoryFromMapResponse instance, ProtoBuf.ProtoReader source)
    {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        instance.ResultNumber = source.ReadInt32();
                        break;
                    case 2:
                        instance.TransactionSerial = source.ReadInt64();
                        break;
                    case 3:
                        instance.HouseId = source.ReadInt32();
                        break;
                    case 4:
                        instance.MapIndex = source.ReadInt32();
                        break;
                    case 5:
                        // The token is declared inside this case because field 5 is the only
                        // nested message in this response.
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        UserHouseOnInventory newHouseOnInventory = Read(instance.HouseOnInventory, source);
                        ProtoReader.EndSubItem(token, source);
                        if (newHouseOnInventory != null)
                        {
                            instance.HouseOnInventory = newHouseOnInventory;
                        }
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            }
            // Returns the same object it was given, now holding every field that was found in the
            // message.
            return instance;
        }
}
