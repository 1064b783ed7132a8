/*
 * Hand-written protobuf-net serializers that turn treasure-hall upgrade, house gacha purchase and
 * consumable-item use response objects into protocol-buffer fields and back. Each Write method
 * emits a message's fields in ascending field-number order through a ProtoWriter. Each Read method
 * loops over field headers from a ProtoReader, fills the instance it is given and returns that
 * same instance. Nested messages are bracketed by StartSubItem/EndSubItem and handed to the Read
 * or Write overload for their own static type, so overload resolution picks the serializer for
 * each nested value. Field numbers must stay identical between a type's Read and Write and the
 * peer that produces or consumes the bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ProtoBuf;

using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
{
    /// <summary>
    /// Fills the given response from the current message: field 1 result number, 2 transaction
    /// serial, 3 treasure hall, 4 used currency, 5 changed currency. The instance must be non-null,
    /// because its properties are set without a check. Fields absent from the stream leave the
    /// instance's existing values untouched, so a reused instance keeps earlier values for any
    /// field the sender omitted.
    /// </summary>
    private static TreasureHallUpgradeStartResponse Read(TreasureHallUpgradeStartResponse instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        global::ProtoBuf.SubItemToken token;
        // ReadFieldHeader returns the next field number, or 0 once the current message or sub-item
        // is exhausted, which ends the loop; the same loop shape lets each nested Read stop
        // exactly at its sub-item's length limit.
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    instance.ResultNumber = source.ReadInt32();
                    break;

                case 2:
                    instance.TransactionSerial = source.ReadInt64();
                    break;

                case 3:
                    // StartSubItem reads the length prefix and limits the reader to that many
                    // bytes, and EndSubItem checks that the block was consumed to its end and
                    // restores the outer limit, so the two calls must always pair around the
                    // nested Read. The current value is passed in and the returned object replaces
                    // it.
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    instance.TreasureHall = Read(instance.TreasureHall, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    break;

                case 4:
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    instance.UsedCurrency = Read(instance.UsedCurrency, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    break;

                case 5:
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    instance.ChangedCurrency = Read(instance.ChangedCurrency, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    break;

                // Field numbers this method does not map are skipped according to their wire type
                // instead of failing, which keeps the loop aligned on the next header.
                default:
                    source.SkipField();
                    break;
            }
        return instance;
    }

    /// <summary>
    /// Writes fields 1 to 3 of the upgrade-complete response. Scalars equal to zero are omitted,
    /// following protobuf's default-value convention, so a reader sees zero only as the field's
    /// absence; the treasure hall block is written unconditionally.
    /// </summary>
    private static void Write(TreasureHallUpgradeCompleteResponse instance, global::ProtoBuf.ProtoWriter dest)
    {
        int num;
        // Example: ResultNumber 5 writes tag byte 8 ((1 << 3) | varint wire type 0) and then
        // varint 5. ResultNumber 0 writes nothing, and Read then leaves the property at whatever
        // the instance already held.
        if ((num = instance.ResultNumber) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        // The serial is written as a 64-bit varint and, like the result number, is dropped when
        // zero.
        long num2;
        if ((num2 = instance.TransactionSerial) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num2, dest);
        }
        UserTreasureHallData treasureHall;
        // WireType.String is the length-delimited wire type, giving tag byte 26 ((3 << 3) | 2).
        // StartSubItem gets null here, whereas the conditional sub-messages further down pass the
        // value itself, which protobuf-net uses for its recursion tracking.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        Write(treasureHall = instance.TreasureHall, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
    }

    /// <summary>
    /// Mirror of the Write above for fields 1 to 3; because that Write always emits field 3, a
    /// stream it produced always replaces TreasureHall with the nested Read's result.
    /// </summary>
    private static TreasureHallUpgradeCompleteResponse Read(TreasureHallUpgradeCompleteResponse instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        global::ProtoBuf.SubItemToken token;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    instance.ResultNumber = source.ReadInt32();
                    break;

                case 2:
                    instance.TransactionSerial = source.ReadInt64();
                    break;

                case 3:
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    instance.TreasureHall = Read(instance.TreasureHall, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    break;

                default:
                    source.SkipField();
                    break;
            }
        return instance;
    }

    /// <summary>
    /// Writes the cash-completion response: the same fields 1 to 3 as the plain completion plus
    /// used currency (4) and changed currency (5). All three sub-messages are written
    /// unconditionally in ascending field order, each with its own StartSubItem/EndSubItem pair
    /// reusing one token variable.
    /// </summary>
    private static void Write(TreasureHallUpgradeCompleteWithCashResponse instance, global::ProtoBuf.ProtoWriter dest)
    {
        int num;
        if ((num = instance.ResultNumber) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        long num2;
        if ((num2 = instance.TransactionSerial) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num2, dest);
        }
        UserTreasureHallData treasureHall;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        Write(treasureHall = instance.TreasureHall, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        UserCost obj;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        Write(obj = instance.UsedCurrency, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        UserCost obj1;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
        token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        Write(obj1 = instance.ChangedCurrency, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
    }

    /// <summary>
    /// Reads the five fields the preceding Write emits. Order in the stream does not matter because
    /// each header is dispatched on its own, and a field seen twice is read again over the earlier
    /// result.
    /// </summary>
    private static TreasureHallUpgradeCompleteWithCashResponse Read(TreasureHallUpgradeCompleteWithCashResponse instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        global::ProtoBuf.SubItemToken token;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    instance.ResultNumber = source.ReadInt32();
                    break;

                case 2:
                    instance.TransactionSerial = source.ReadInt64();
                    break;

                case 3:
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    instance.TreasureHall = Read(instance.TreasureHall, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    break;

                case 4:
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    instance.UsedCurrency = Read(instance.UsedCurrency, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    break;

                case 5:
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    instance.ChangedCurrency = Read(instance.ChangedCurrency, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    break;

                default:
                    source.SkipField();
                    break;
            }
        return instance;
    }

    /// <summary>
    /// Serializes a single-pull house gacha purchase: scalars 1 to 3 omitted when zero, both
    /// currency blocks (4, 5) always present, and the result unit (6) only when non-null, so a null
    /// result produces no field 6 at all.
    /// </summary>
    private static void Write(HouseGachaShopBuyWithCurrencyForSingleResponse instance, global::ProtoBuf.ProtoWriter dest)
    {
        int num;
        if ((num = instance.ResultNumber) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        long num2;
        if ((num2 = instance.TransactionSerial) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num2, dest);
        }
        int num3;
        // Example: a product uid of 0 cannot be told apart on the wire from an unset uid, since
        // the field is dropped and Read leaves the instance's prior value.
        if ((num3 = instance.HouseGachaShopProductUid) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }
        UserCost obj;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        Write(obj = instance.UsedCurrency, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        UserCost obj1;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
        token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        Write(obj1 = instance.ChangedCurrency, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        RewardNormalTypeResultUnit obj2;
        // Casting to object makes this a reference null check that ignores any overloaded equality
        // operator on the type.
        if ((object)(obj2 = instance.HouseGachaResultUnit) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(obj2, dest);
            Write(obj2, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Reads the single-pull response. Field 6 is optional, so an absent field 6 leaves
    /// HouseGachaResultUnit as it was.
    /// </summary>
    private static HouseGachaShopBuyWithCurrencyForSingleResponse Read(HouseGachaShopBuyWithCurrencyForSingleResponse instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        global::ProtoBuf.SubItemToken token;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    instance.ResultNumber = source.ReadInt32();
                    break;

                case 2:
                    instance.TransactionSerial = source.ReadInt64();
                    break;

                case 3:
                    instance.HouseGachaShopProductUid = source.ReadInt32();
                    break;

                case 4:
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    instance.UsedCurrency = Read(instance.UsedCurrency, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    break;

                case 5:
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    instance.ChangedCurrency = Read(instance.ChangedCurrency, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    break;

                case 6:
                    RewardNormalTypeResultUnit rewardNormalTypeResultUnit;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    rewardNormalTypeResultUnit = Read(instance.HouseGachaResultUnit, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    // The assignment runs only for a non-null result, so a null return never
                    // clears a value the instance already had.
                    if ((object)rewardNormalTypeResultUnit != null)
                        instance.HouseGachaResultUnit = rewardNormalTypeResultUnit;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        return instance;
    }

    /// <summary>
    /// Multi-pull variant: the same as the single-pull Write for fields 1 to 5, but field 6 is
    /// repeated, one length-delimited block per list entry in list order. A null list and an empty
    /// list both write no field 6, so the reader cannot tell them apart.
    /// </summary>
    private static void Write(HouseGachaShopBuyWithCurrencyForMultiResponse instance, global::ProtoBuf.ProtoWriter dest)
    {
        int num;
        if ((num = instance.ResultNumber) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        long num2;
        if ((num2 = instance.TransactionSerial) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num2, dest);
        }
        int num3;
        if ((num3 = instance.HouseGachaShopProductUid) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }
        UserCost obj;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        Write(obj = instance.UsedCurrency, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        UserCost obj1;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
        token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        Write(obj1 = instance.ChangedCurrency, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        List<RewardNormalTypeResultUnit> houseGachaResultUnit;
        if ((houseGachaResultUnit = instance.HouseGachaResultUnitList) != null)
        {
            // The struct enumerator is disposed in the finally block even if a nested Write
            // throws; changing the list during the loop makes MoveNext throw
            // InvalidOperationException.
            List<RewardNormalTypeResultUnit>.Enumerator enumerator = houseGachaResultUnit.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    RewardNormalTypeResultUnit current;
                    // Each element gets its own header; three results produce three separate
                    // field-6 entries, each starting with tag byte 50 ((6 << 3) | 2).
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                    token = global::ProtoBuf.ProtoWriter.StartSubItem((current = enumerator.Current), dest);
                    Write(current, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally
            {
                ((IDisposable)enumerator).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads the multi-pull response and rebuilds the repeated field 6 into
    /// HouseGachaResultUnitList. Entries are appended to whatever list the instance already holds,
    /// so reusing an instance with a non-empty list accumulates old and new results.
    /// </summary>
    private static HouseGachaShopBuyWithCurrencyForMultiResponse Read(HouseGachaShopBuyWithCurrencyForMultiResponse instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        global::ProtoBuf.SubItemToken token;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    instance.ResultNumber = source.ReadInt32();
                    break;

                case 2:
                    instance.TransactionSerial = source.ReadInt64();
                    break;

                case 3:
                    instance.HouseGachaShopProductUid = source.ReadInt32();
                    break;

                case 4:
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    instance.UsedCurrency = Read(instance.UsedCurrency, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    break;

                case 5:
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    instance.ChangedCurrency = Read(instance.ChangedCurrency, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    break;

                case 6:
                    List<RewardNormalTypeResultUnit> list;
                    // Reuses the existing list or creates one only when field 6 actually appears,
                    // so a response without field 6 keeps a null or prior list rather than an
                    // empty one.
                    if ((list = instance.HouseGachaResultUnitList) == null)
                        list = new List<RewardNormalTypeResultUnit>();
                    // FieldNumber is captured because TryReadFieldHeader below consumes the next
                    // header only when it carries this same number.
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // Null is passed instead of an existing element, so every occurrence is
                        // read as a separate entry and appended.
                        list.Add(Read((RewardNormalTypeResultUnit)null, source));
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    }
                    while (source.TryReadFieldHeader(fieldNumber));
                    // The list is stored back only when it was created here; an existing list has
                    // already been filled in place.
                    if (list != instance.HouseGachaResultUnitList)
                        instance.HouseGachaResultUnitList = list;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        return instance;
    }

    /// <summary>
    /// Consumable-item purchase: after the scalars, the consumed-item unit (4) and the gacha result
    /// (5) are each written only when non-null, unlike the currency blocks of the other purchase
    /// responses, which are always written.
    /// </summary>
    private static void Write(HouseGachaShopBuyWithConsumableItemResponse instance, global::ProtoBuf.ProtoWriter dest)
    {
        int num;
        if ((num = instance.ResultNumber) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        long num2;
        if ((num2 = instance.TransactionSerial) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num2, dest);
        }
        int num3;
        if ((num3 = instance.HouseGachaShopProductUid) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }
        global::ProtoBuf.SubItemToken token;
        ConsumableItemConsumUnit obj;
        if ((object)(obj = instance.ConsumableItemConsumUnit) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(obj, dest);
            Write(obj, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        RewardNormalTypeResultUnit obj1;
        if ((object)(obj1 = instance.HouseGachaResultUnit) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(obj1, dest);
            Write(obj1, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Reads the consumable-item purchase; both sub-messages are optional and guarded the same way,
    /// so a missing field 4 or 5 leaves the instance's current value.
    /// </summary>
    private static HouseGachaShopBuyWithConsumableItemResponse Read(HouseGachaShopBuyWithConsumableItemResponse instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        global::ProtoBuf.SubItemToken token;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    instance.ResultNumber = source.ReadInt32();
                    break;

                case 2:
                    instance.TransactionSerial = source.ReadInt64();
                    break;

                case 3:
                    instance.HouseGachaShopProductUid = source.ReadInt32();
                    break;

                case 4:
                    ConsumableItemConsumUnit consumableItemConsumUnit;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    consumableItemConsumUnit = Read(instance.ConsumableItemConsumUnit, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if ((object)consumableItemConsumUnit != null)
                        instance.ConsumableItemConsumUnit = consumableItemConsumUnit;
                    break;

                case 5:
                    RewardNormalTypeResultUnit rewardNormalTypeResultUnit;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    rewardNormalTypeResultUnit = Read(instance.HouseGachaResultUnit, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if ((object)rewardNormalTypeResultUnit != null)
                        instance.HouseGachaResultUnit = rewardNormalTypeResultUnit;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        return instance;
    }

    /// <summary>
    /// Free-pull purchase: the remaining free cool-down slot (4) is always written, while the
    /// result unit (5) is written only when non-null.
    /// </summary>
    private static void Write(HouseGachaShopBuyWithFreeResponse instance, global::ProtoBuf.ProtoWriter dest)
    {
        int num;
        if ((num = instance.ResultNumber) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        long num2;
        if ((num2 = instance.TransactionSerial) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num2, dest);
        }
        int num3;
        if ((num3 = instance.HouseGachaShopProductUid) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }
        UserCoolDownSlotData leftHouseGachaFreeCoolDownSlot;
        // Unconditional like the currency blocks: the field 4 header and its length-delimited
        // block are emitted whatever LeftHouseGachaFreeCoolDownSlot holds.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        Write(leftHouseGachaFreeCoolDownSlot = instance.LeftHouseGachaFreeCoolDownSlot, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        RewardNormalTypeResultUnit obj;
        if ((object)(obj = instance.HouseGachaResultUnit) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(obj, dest);
            Write(obj, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Reads the free-pull response; field 4 replaces LeftHouseGachaFreeCoolDownSlot with the
    /// nested Read's result directly, while field 5 goes through the non-null guard.
    /// </summary>
    private static HouseGachaShopBuyWithFreeResponse Read(HouseGachaShopBuyWithFreeResponse instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        global::ProtoBuf.SubItemToken token;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    instance.ResultNumber = source.ReadInt32();
                    break;

                case 2:
                    instance.TransactionSerial = source.ReadInt64();
                    break;

                case 3:
                    instance.HouseGachaShopProductUid = source.ReadInt32();
                    break;

                case 4:
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    instance.LeftHouseGachaFreeCoolDownSlot = Read(instance.LeftHouseGachaFreeCoolDownSlot, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    break;

                case 5:
                    RewardNormalTypeResultUnit rewardNormalTypeResultUnit;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    rewardNormalTypeResultUnit = Read(instance.HouseGachaResultUnit, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if ((object)rewardNormalTypeResultUnit != null)
                        instance.HouseGachaResultUnit = rewardNormalTypeResultUnit;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        return instance;
    }

    /// <summary>
    /// Normal-storage item use: the consumed-item unit is field 3 and the reward is field 4 here,
    /// so these numbers belong to this message and differ from the gacha purchase responses.
    /// </summary>
    private static void Write(ConsumableItemUseNormalStorageTypeResponse instance, global::ProtoBuf.ProtoWriter dest)
    {
        int num;
        if ((num = instance.ResultNumber) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        long num2;
        if ((num2 = instance.TransactionSerial) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num2, dest);
        }
        global::ProtoBuf.SubItemToken token;
        ConsumableItemConsumUnit obj;
        if ((object)(obj = instance.ConsumableItemConsumUnit) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(obj, dest);
            Write(obj, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        RewardNormalTypeResultUnit obj1;
        if ((object)(obj1 = instance.RewardResultUnit) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(obj1, dest);
            Write(obj1, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Reads the normal-storage item-use response, with the same optional, null-guarded handling of
    /// fields 3 and 4 that the Write above emits.
    /// </summary>
    private static ConsumableItemUseNormalStorageTypeResponse Read(ConsumableItemUseNormalStorageTypeResponse instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        global::ProtoBuf.SubItemToken token;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    instance.ResultNumber = source.ReadInt32();
                    break;

                case 2:
                    instance.TransactionSerial = source.ReadInt64();
                    break;

                case 3:
                    ConsumableItemConsumUnit consumableItemConsumUnit;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    consumableItemConsumUnit = Read(instance.ConsumableItemConsumUnit, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if ((object)consumableItemConsumUnit != null)
                        instance.ConsumableItemConsumUnit = consumableItemConsumUnit;
                    break;

                case 4:
                    RewardNormalTypeResultUnit rewardNormalTypeResultUnit;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    rewardNormalTypeResultUnit = Read(instance.RewardResultUnit, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if ((object)rewardNormalTypeResultUnit != null)
                        instance.RewardResultUnit = rewardNormalTypeResultUnit;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        return instance;
    }

    /// <summary>
    /// House-experience item use: fields 1 and 2 as elsewhere, then the consumed-item unit (3) and
    /// the house experience increase (4), each written only when non-null, so a response carrying
    /// neither holds only its nonzero scalars.
    /// </summary>
    private static void Write(ConsumableItemUseHouseExpTypeResponse instance, global::ProtoBuf.ProtoWriter dest)
    {
        int num;
        if ((num = instance.ResultNumber) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        long num2;
        if ((num2 = instance.TransactionSerial) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num2, dest);
        }
        global::ProtoBuf.SubItemToken token;
        ConsumableItemConsumUnit obj;
        if ((object)(obj = instance.ConsumableItemConsumUnit) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(obj, dest);
            Write(obj, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        UserHouseIncreaseExp obj1;
        // Both optional blocks share the token declared above; this works because each block is
        // ended before the next one starts.
        if ((object)(obj1 = instance.HouseIncreaseExp) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(obj1, dest);
            Write(obj1, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
}
