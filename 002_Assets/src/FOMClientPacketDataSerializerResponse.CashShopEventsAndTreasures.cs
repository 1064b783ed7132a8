/*
 * Serializes and deserializes protobuf messages for house quest completion, cash shop event lists
 * and purchases, and treasure event lists, starts and completions, as hand-written members of a
 * protobuf-net TypeModel. Each Write method emits a field header and value only for non-zero
 * scalars and non-null members. Nested messages are wrapped in StartSubItem and EndSubItem so they
 * carry a length prefix. Each Read method loops over field headers until the reader returns zero,
 * dispatches on the field number and merges values into the instance it was given. Nested types go
 * through the other Read and Write overloads of this class, picked by argument type, so each field
 * number in a Write must match the same case in its Read.
 */
using System.Collections.Generic;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;

public sealed partial class FOMClientPacketDataSerializerResponse : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Fills the given response from the current message and returns that same instance. Only
    /// fields present in the input assign a property, so absent fields keep whatever the instance
    /// already held. Properties are set on response directly, so the caller supplies a non-null
    /// instance.
    /// </summary>
    private static HouseQuestCompleteResponse Read(HouseQuestCompleteResponse response, ProtoBuf.ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Inside a nested message that is the end of its length prefix, not the end of the
        // stream.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    response.ResultNumber = reader.ReadInt32();
                    break;
                case 2:
                    response.TransactionSerial = reader.ReadInt64();
                    break;
                case 3:
                    response.HouseMapStorageSlotKey = reader.ReadInt32();
                    break;
                case 4:
                    response.HouseId = reader.ReadInt32();
                    break;
                case 5:
                    // Uses protobuf-net's BclHelpers TimeSpan encoding, so whatever writes field 5
                    // must use the matching BclHelpers writer.
                    response.NextQuestAcquireLeftTime = ProtoBuf.BclHelpers.ReadTimeSpan(reader);
                    break;
                case 6:
                {
                    // The current value is handed to the nested Read so it can merge into it. The
                    // result is assigned back without a null check, unlike the experience members
                    // in cases 10 and 11, which keep the old value when the nested Read returns
                    // null.
                    UserCost current = response.AcquiredCurrency;
                    // StartSubItem reads the length prefix and limits the reader to that many
                    // bytes. EndSubItem must follow to restore the outer limit; without it the
                    // next outer field header would be sought inside the nested message.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    UserCost cost = Read(current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    response.AcquiredCurrency = cost;
                    break;
                }
                case 7:
                {
                    UserCost current = response.ChangedCurrency;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    UserCost cost = Read(current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    response.ChangedCurrency = cost;
                    break;
                }
                case 8:
                {
                    // A repeated field arrives as one length-delimited entry per element, each
                    // with field number 8. An existing list is appended to rather than replaced,
                    // so entries that reappear later in the stream after other fields join the
                    // same list.
                    List<UserItem> existing = response.UsedConditionResourceItems;
                    List<UserItem> items = existing ?? new List<UserItem>();
                    // Captured before the loop so TryReadFieldHeader can match the following
                    // entries against this number.
                    int listField = reader.FieldNumber;
                    do
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each element starts from null rather than from an earlier item, so
                        // elements are never merged with one another.
                        UserItem item = Read((UserItem)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        items.Add(item);
                    } while (reader.TryReadFieldHeader(listField));
                    // The property is set only when a new list was created here; an already
                    // existing list has been filled in place.
                    if (!ReferenceEquals(existing, items))
                    {
                        response.UsedConditionResourceItems = items;
                    }
                    break;
                }
                case 9:
                {
                    List<UserItem> existing = response.ChangedConditionResourceItems;
                    List<UserItem> items = existing ?? new List<UserItem>();
                    int listField = reader.FieldNumber;
                    do
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        UserItem item = Read((UserItem)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        items.Add(item);
                    } while (reader.TryReadFieldHeader(listField));
                    if (!ReferenceEquals(existing, items))
                    {
                        response.ChangedConditionResourceItems = items;
                    }
                    break;
                }
                case 10:
                {
                    UserCharacterIncreaseExp current = response.UserCharcaterIncreaseExp;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    UserCharacterIncreaseExp exp = Read(current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // A null result keeps whatever UserCharcaterIncreaseExp held before instead of
                    // clearing it.
                    if (exp != null)
                    {
                        response.UserCharcaterIncreaseExp = exp;
                    }
                    break;
                }
                case 11:
                {
                    UserHouseIncreaseExp current = response.UserHouseIncreaseExp;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    UserHouseIncreaseExp exp = Read(current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (exp != null)
                    {
                        response.UserHouseIncreaseExp = exp;
                    }
                    break;
                }
                case 12:
                    response.CurrentCoin = reader.ReadInt32();
                    break;
                case 13:
                    response.CurrentCash = reader.ReadInt32();
                    break;
                default:
                    // Unknown field numbers are skipped according to their wire type, so input
                    // carrying fields this reader does not know still parses.
                    reader.SkipField();
                    break;
            }
        }
        return response;
    }

    /// <summary>
    /// Writes fields 1 to 3 in ascending order. Zero scalars and a null list produce no bytes, so a
    /// reader leaves those properties as they were.
    /// </summary>
    private static void Write(CashShopEventListResponse response, ProtoBuf.ProtoWriter writer)
    {
        int resultNumber = response.ResultNumber;
        // Zero is the protobuf default and is omitted, so the reader sees no field 1 and keeps its
        // own initial ResultNumber.
        if (resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        List<UserCashShopEventProduct> products = response.CashShopEventProductList;
        if (products != null)
        {
            // Each product gets its own field-3 header and length-delimited body. An empty list
            // writes nothing, the same as null, so Read cannot tell the two apart.
            foreach (UserCashShopEventProduct product in products)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                // StartSubItem reserves room for the length prefix, and EndSubItem fills it in
                // once the body's size is known. The header must be written first, as the line
                // above does.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(product, writer);
                Write(product, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Counterpart of the Write above: field 1 is the result number, 2 the transaction serial and 3
    /// the repeated products, which are merged into any existing list.
    /// </summary>
    private static CashShopEventListResponse Read(CashShopEventListResponse response, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    response.ResultNumber = reader.ReadInt32();
                    break;
                case 2:
                    response.TransactionSerial = reader.ReadInt64();
                    break;
                case 3:
                {
                    List<UserCashShopEventProduct> existing = response.CashShopEventProductList;
                    List<UserCashShopEventProduct> products = existing ?? new List<UserCashShopEventProduct>();
                    // Saved so the do-while can keep reading consecutive field-3 entries.
                    int listField = reader.FieldNumber;
                    do
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        UserCashShopEventProduct product = Read((UserCashShopEventProduct)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        products.Add(product);
                    } while (reader.TryReadFieldHeader(listField));
                    // Assigns only a newly created list; an existing one was extended in place.
                    if (!ReferenceEquals(existing, products))
                    {
                        response.CashShopEventProductList = products;
                    }
                    break;
                }
                default:
                    reader.SkipField();
                    break;
            }
        }
        return response;
    }

    /// <summary>
    /// Writes fields 1 to 8. The enum, id and key are omitted when zero, and the three lists when
    /// null.
    /// </summary>
    private static void Write(CashShopBuyProductResponse response, ProtoBuf.ProtoWriter writer)
    {
        int resultNumber = response.ResultNumber;
        if (resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        VELROVIK.CashShopProductTableTypes tableType = response.CashShopProductTableType;
        // A zero table type is skipped like any default value, so it never reaches the range
        // check.
        if (tableType != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            // Only raw values 0 to 2 are written. A value cast from 3, for example, goes to
            // ThrowEnumException instead, after the field-3 header has already been written.
            int rawTableType = (int)tableType;
            if (rawTableType >= 0 && rawTableType <= 2)
            {
                ProtoBuf.ProtoWriter.WriteInt32(rawTableType, writer);
            }
            else
            {
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, tableType);
            }
        }
        int productId = response.CashShopProductId;
        if (productId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(productId, writer);
        }
        int eventProductKey = response.EventCashShopProductKey;
        if (eventProductKey != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(eventProductKey, writer);
        }
        // Each currency entry is its own field-6 sub-message. Elements are not checked for null,
        // and null rather than the element is passed to StartSubItem for them.
        List<UserCost> changeCurrencies = response.ChangeCurrencyList;
        if (changeCurrencies != null)
        {
            foreach (UserCost cost in changeCurrencies)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                // The instance argument is what protobuf-net uses to track nested references.
                // UserCost entries pass null here, while product, reward and item entries pass the
                // object itself.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(cost, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        List<UserCost> resultCurrencies = response.ChangedResultCurrencyList;
        if (resultCurrencies != null)
        {
            foreach (UserCost cost in resultCurrencies)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(cost, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Reward units go out as repeated field 8, one sub-message each, in list order.
        List<RewardNormalTypeResultUnit> rewards = response.RewardUnitList;
        if (rewards != null)
        {
            foreach (RewardNormalTypeResultUnit reward in rewards)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(reward, writer);
                Write(reward, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Counterpart of the Write above. Lists in fields 6 to 8 are appended to any existing list,
    /// and field 3 is range-checked the same way as on write.
    /// </summary>
    private static CashShopBuyProductResponse Read(CashShopBuyProductResponse response, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    response.ResultNumber = reader.ReadInt32();
                    break;
                case 2:
                    response.TransactionSerial = reader.ReadInt64();
                    break;
                case 3:
                {
                    int rawTableType = reader.ReadInt32();
                    // Rejects raw values outside 0 to 2, matching the writer's range. A wire value
                    // of 5, for example, fails here rather than becoming an undefined enum value.
                    if (rawTableType < 0 || rawTableType > 2)
                    {
                        reader.ThrowEnumException(typeof(VELROVIK.CashShopProductTableTypes), rawTableType);
                    }
                    response.CashShopProductTableType = (VELROVIK.CashShopProductTableTypes)rawTableType;
                    break;
                }
                case 4:
                    response.CashShopProductId = reader.ReadInt32();
                    break;
                case 5:
                    response.EventCashShopProductKey = reader.ReadInt32();
                    break;
                case 6:
                {
                    List<UserCost> existing = response.ChangeCurrencyList;
                    List<UserCost> costs = existing ?? new List<UserCost>();
                    int listField = reader.FieldNumber;
                    do
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each cost starts from default(UserCost), so entries are read fresh and
                        // never merged with earlier ones.
                        UserCost cost = Read(default(UserCost), reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        costs.Add(cost);
                    } while (reader.TryReadFieldHeader(listField));
                    if (!ReferenceEquals(existing, costs))
                    {
                        response.ChangeCurrencyList = costs;
                    }
                    break;
                }
                case 7:
                {
                    List<UserCost> existing = response.ChangedResultCurrencyList;
                    // Same append-or-create pattern as field 6, kept separate so the two currency
                    // lists never mix.
                    List<UserCost> costs = existing ?? new List<UserCost>();
                    int listField = reader.FieldNumber;
                    do
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        UserCost cost = Read(default(UserCost), reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        costs.Add(cost);
                    } while (reader.TryReadFieldHeader(listField));
                    if (!ReferenceEquals(existing, costs))
                    {
                        response.ChangedResultCurrencyList = costs;
                    }
                    break;
                }
                case 8:
                {
                    List<RewardNormalTypeResultUnit> existing = response.RewardUnitList;
                    List<RewardNormalTypeResultUnit> rewards = existing ?? new List<RewardNormalTypeResultUnit>();
                    // Consecutive field-8 entries are read in one pass. Later, non-consecutive
                    // ones re-enter this case and are appended.
                    int listField = reader.FieldNumber;
                    do
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        RewardNormalTypeResultUnit reward = Read((RewardNormalTypeResultUnit)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        rewards.Add(reward);
                    } while (reader.TryReadFieldHeader(listField));
                    if (!ReferenceEquals(existing, rewards))
                    {
                        response.RewardUnitList = rewards;
                    }
                    break;
                }
                default:
                    reader.SkipField();
                    break;
            }
        }
        return response;
    }

    /// <summary>
    /// Writes fields 1 to 3, the state list as repeated length-delimited field 3. Zero scalars and
    /// a null list are omitted.
    /// </summary>
    private static void Write(TreasureEventListResponse response, ProtoBuf.ProtoWriter writer)
    {
        int resultNumber = response.ResultNumber;
        if (resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        List<UserTreasureEventState> states = response.TreasureEventStateList;
        if (states != null)
        {
            foreach (UserTreasureEventState state in states)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(state, writer);
                Write(state, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Counterpart of the Write above. States are appended to any existing TreasureEventStateList.
    /// </summary>
    private static TreasureEventListResponse Read(TreasureEventListResponse response, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    response.ResultNumber = reader.ReadInt32();
                    break;
                case 2:
                    response.TransactionSerial = reader.ReadInt64();
                    break;
                case 3:
                {
                    List<UserTreasureEventState> existing = response.TreasureEventStateList;
                    List<UserTreasureEventState> states = existing ?? new List<UserTreasureEventState>();
                    int listField = reader.FieldNumber;
                    do
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each state is read from null, so it is a separate object and not merged
                        // with earlier entries.
                        UserTreasureEventState state = Read((UserTreasureEventState)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        states.Add(state);
                    } while (reader.TryReadFieldHeader(listField));
                    if (!ReferenceEquals(existing, states))
                    {
                        response.TreasureEventStateList = states;
                    }
                    break;
                }
                default:
                    reader.SkipField();
                    break;
            }
        }
        return response;
    }

    /// <summary>
    /// Writes fields 1 to 9. Fields 6 and 7 are written on every call; the other members are
    /// skipped when zero or null. Every encoded message therefore carries both currency
    /// sub-messages, possibly with empty bodies.
    /// </summary>
    private static void Write(TreasureStartResponse response, ProtoBuf.ProtoWriter writer)
    {
        int resultNumber = response.ResultNumber;
        if (resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        int eventTreasureKey = response.EventTreasureKey;
        if (eventTreasureKey != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(eventTreasureKey, writer);
        }
        int treasureId = response.TreasureId;
        if (treasureId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(treasureId, writer);
        }
        // One token variable serves every nested member. Each StartSubItem must be closed by its
        // own EndSubItem before the next one starts.
        ProtoBuf.SubItemToken token;
        UserRunningTreasure runningTreasure = response.UserRunningTreasure;
        // A null running treasure writes no field 5, and the reader then keeps its own value.
        if (runningTreasure != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            token = ProtoBuf.ProtoWriter.StartSubItem(runningTreasure, writer);
            Write(runningTreasure, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        UserCost usedCurrency = response.UsedCurrency;
        // No null or default check here: UsedCurrency is serialized on every call, and field 7
        // below is handled the same way.
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
        token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
        Write(usedCurrency, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        UserCost changedCurrency = response.ChangedResultCurrency;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
        token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
        Write(changedCurrency, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        UserItem usedItem = response.UsedResourceItem;
        // Resource items in fields 8 and 9 are optional and emitted only when set.
        if (usedItem != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
            token = ProtoBuf.ProtoWriter.StartSubItem(usedItem, writer);
            Write(usedItem, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        UserItem changedItem = response.ChangedResourceItem;
        if (changedItem != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
            token = ProtoBuf.ProtoWriter.StartSubItem(changedItem, writer);
            Write(changedItem, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Counterpart of the Write above. Nested members are merged into the current property values
    /// rather than replacing them outright.
    /// </summary>
    private static TreasureStartResponse Read(TreasureStartResponse response, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    response.ResultNumber = reader.ReadInt32();
                    break;
                case 2:
                    response.TransactionSerial = reader.ReadInt64();
                    break;
                case 3:
                    // In this message field 3 is EventTreasureKey and field 4 is TreasureId, the
                    // reverse of TreasureCompleteResponse. Field numbers are set per message type.
                    response.EventTreasureKey = reader.ReadInt32();
                    break;
                case 4:
                    response.TreasureId = reader.ReadInt32();
                    break;
                case 5:
                {
                    UserRunningTreasure current = response.UserRunningTreasure;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    UserRunningTreasure treasure = Read(current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // A null result leaves the previous UserRunningTreasure in place instead of
                    // clearing it.
                    if (treasure != null)
                    {
                        response.UserRunningTreasure = treasure;
                    }
                    break;
                }
                case 6:
                {
                    UserCost current = response.UsedCurrency;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    UserCost cost = Read(current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // Assigned without a null check, as with every UserCost member in this class.
                    response.UsedCurrency = cost;
                    break;
                }
                case 7:
                {
                    UserCost current = response.ChangedResultCurrency;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    UserCost cost = Read(current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    response.ChangedResultCurrency = cost;
                    break;
                }
                case 8:
                {
                    UserItem current = response.UsedResourceItem;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Merges into the current UsedResourceItem. A null result leaves the property
                    // unchanged.
                    UserItem item = Read(current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (item != null)
                    {
                        response.UsedResourceItem = item;
                    }
                    break;
                }
                case 9:
                {
                    UserItem current = response.ChangedResourceItem;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    UserItem item = Read(current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (item != null)
                    {
                        response.ChangedResourceItem = item;
                    }
                    break;
                }
                default:
                    reader.SkipField();
                    break;
            }
        }
        return response;
    }

    /// <summary>
    /// Writes fields 1 to 6. Here TreasureId is field 3 and EventTreasureKey field 4, swapped
    /// relative to TreasureStartResponse, so each pair must stay matched with its own Read.
    /// </summary>
    private static void Write(TreasureCompleteResponse response, ProtoBuf.ProtoWriter writer)
    {
        int resultNumber = response.ResultNumber;
        if (resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        int treasureId = response.TreasureId;
        if (treasureId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(treasureId, writer);
        }
        int eventTreasureKey = response.EventTreasureKey;
        if (eventTreasureKey != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(eventTreasureKey, writer);
        }
        int repeatCount = response.EventTreasureRepeatCount;
        // A repeat count of zero is omitted, so a reader keeps its prior value rather than reading
        // 0.
        if (repeatCount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(repeatCount, writer);
        }
        // Rewards become repeated field 6, one length-delimited entry per unit. A null or empty
        // list writes nothing.
        List<RewardNormalTypeResultUnit> rewards = response.RewardUnitList;
        if (rewards != null)
        {
            foreach (RewardNormalTypeResultUnit reward in rewards)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(reward, writer);
                Write(reward, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Counterpart of the Write above, with the same field numbering. Rewards are appended to any
    /// existing RewardUnitList.
    /// </summary>
    private static TreasureCompleteResponse Read(TreasureCompleteResponse response, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    response.ResultNumber = reader.ReadInt32();
                    break;
                case 2:
                    response.TransactionSerial = reader.ReadInt64();
                    break;
                case 3:
                    response.TreasureId = reader.ReadInt32();
                    break;
                case 4:
                    response.EventTreasureKey = reader.ReadInt32();
                    break;
                case 5:
                    response.EventTreasureRepeatCount = reader.ReadInt32();
                    break;
                case 6:
                {
                    List<RewardNormalTypeResultUnit> existing = response.RewardUnitList;
                    List<RewardNormalTypeResultUnit> rewards = existing ?? new List<RewardNormalTypeResultUnit>();
                    // Captured so the loop can consume consecutive field-6 reward entries in one
                    // pass.
                    int listField = reader.FieldNumber;
                    do
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        RewardNormalTypeResultUnit reward = Read((RewardNormalTypeResultUnit)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        rewards.Add(reward);
                    } while (reader.TryReadFieldHeader(listField));
                    // Sets the property only when a new list was created, since an existing list
                    // was filled in place.
                    if (!ReferenceEquals(existing, rewards))
                    {
                        response.RewardUnitList = rewards;
                    }
                    break;
                }
                default:
                    reader.SkipField();
                    break;
            }
        }
        return response;
    }
}
