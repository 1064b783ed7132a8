/*
 * Converts several server-to-client response messages to and from the protobuf wire format, using
 * protobuf-net's low-level ProtoWriter and ProtoReader through static Write and Read overloads.
 * Every message shown puts a result number in field 1 and a transaction serial in field 2. Each
 * message then adds its own nested messages, repeated nested messages or repeated 64-bit ids.
 * Write emits only non-zero scalars and non-null objects or lists. Read loops over field headers
 * until the message ends, merges each recognised field into the object it was given, and skips
 * unknown fields. Nested data goes to the Write and Read overloads for the element types, each
 * nested message framed by a StartSubItem/EndSubItem pair.
 */
using System;

public sealed partial class FOMClientPacketDataSerializerResponse : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Merges one response from the reader into obj and returns obj. Field 1 is the result number,
    /// field 2 the transaction serial, field 3 a nested consumable-use unit and field 4 a nested
    /// house experience record. obj is dereferenced as soon as a known field arrives, so it must be
    /// non-null unless the body is empty. Fields missing from the stream leave their properties
    /// untouched.
    /// </summary>
    private static VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseHouseExpTypeResponse Read(VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseHouseExpTypeResponse obj, ProtoBuf.ProtoReader reader)
    {

        int num;

        // ReadFieldHeader yields the next field number and returns 0 once the current message or
        // sub-message is exhausted, which ends the loop. Every matched case uses continue, so only
        // unmatched numbers fall through to SkipField below.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            int num2;
            switch (num)
            {
                case 1:

                    num2 = reader.ReadInt32();

                    obj.ResultNumber = num2;

                    continue;
                case 2:

                    long num3 = reader.ReadInt64();

                    obj.TransactionSerial = num3;

                    continue;
                case 3:



                    // Field 3 is a length-prefixed nested message. StartSubItem limits the reader
                    // to that block and EndSubItem restores the outer limit, so the nested Read
                    // cannot run past its own bytes. The two calls must stay paired around it.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // The current property value is passed in, so a second occurrence of field 3
                    // merges into the object built the first time rather than replacing it.
                    VELROVIK.ShareDataFormat.ConsumableItemConsumUnit consumableItemConsumUnit = Read(obj.ConsumableItemConsumUnit, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    VELROVIK.ShareDataFormat.ConsumableItemConsumUnit consumableItemConsumUnit2 = consumableItemConsumUnit;

                    // The property is assigned only for a non-null result, so this step never
                    // clears a value obj already held.
                    if (consumableItemConsumUnit2 != null)
                    {
                        obj.ConsumableItemConsumUnit = consumableItemConsumUnit2;
                    }

                    continue;
                case 4:



                    ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Same merge pattern as field 3, starting from the existing house experience
                    // object.
                    VELROVIK.ShareDataFormat.UserHouseIncreaseExp userHouseIncreaseExp = Read(obj.HouseIncreaseExp, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    VELROVIK.ShareDataFormat.UserHouseIncreaseExp userHouseIncreaseExp2 = userHouseIncreaseExp;

                    if (userHouseIncreaseExp2 != null)
                    {
                        obj.HouseIncreaseExp = userHouseIncreaseExp2;
                    }

                    continue;
            }
            // Any field number without a case is skipped according to its wire type, which keeps
            // the stream aligned for the next header.
            reader.SkipField();
        }
        // The instance passed in is returned, now holding whatever fields were present.
        return obj;
    }
    /// <summary>
    /// Serializes the character-experience variant of the consumable-use response. Scalars equal to
    /// 0 are omitted, following the protobuf convention that an absent field means its default. A
    /// reader merging into a target whose properties start at 0 sees the same value either way.
    /// Nested objects are written only when non-null.
    /// </summary>
    private static void Write(VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseCharacterExpTypeResponse obj, ProtoBuf.ProtoWriter writer)
    {
        int resultNumber = obj.ResultNumber;

        // With ResultNumber 0 nothing is emitted. With 3, the header for field 1 is written as a
        // varint field, followed by the varint 3. A negative value is still written, and under
        // standard int32 encoding it takes ten bytes.
        if (resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }

        long transactionSerial = obj.TransactionSerial;

        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }

        if (obj.ConsumableItemConsumUnit != null)
        {
            // WireType.String marks the field as length-delimited, which is how protobuf carries
            // nested messages. The header must come before StartSubItem.
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);

            // StartSubItem opens the nested block and EndSubItem completes it with its length. The
            // Write overload for the nested type must therefore run between them, and the pair
            // must not be split.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.ConsumableItemConsumUnit, writer);
            Write(obj.ConsumableItemConsumUnit, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }

        // Field 4 here holds character experience, while the house variant read above uses field 4
        // for house experience. The number is shared but the nested type differs.
        if (obj.CharacterIncreaseExp != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);

            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.CharacterIncreaseExp, writer);
            Write(obj.CharacterIncreaseExp, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }
    /// <summary>
    /// Mirror of the Write above: fields 1 to 4 map to the same properties and nested types. Any
    /// change to a field number or wire type has to be made in both methods together.
    /// </summary>
    private static VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseCharacterExpTypeResponse Read(VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseCharacterExpTypeResponse obj, ProtoBuf.ProtoReader reader)
    {

        int num;

        while ((num = reader.ReadFieldHeader()) > 0)
        {
            int num2;
            switch (num)
            {
                case 1:

                    num2 = reader.ReadInt32();

                    obj.ResultNumber = num2;

                    continue;
                case 2:

                    long num3 = reader.ReadInt64();

                    obj.TransactionSerial = num3;

                    continue;
                case 3:



                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // The existing ConsumableItemConsumUnit is the starting object, so repeated
                    // field 3 entries merge rather than replace.
                    VELROVIK.ShareDataFormat.ConsumableItemConsumUnit consumableItemConsumUnit = Read(obj.ConsumableItemConsumUnit, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    VELROVIK.ShareDataFormat.ConsumableItemConsumUnit consumableItemConsumUnit2 = consumableItemConsumUnit;

                    if (consumableItemConsumUnit2 != null)
                    {
                        obj.ConsumableItemConsumUnit = consumableItemConsumUnit2;
                    }

                    continue;
                case 4:



                    ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    VELROVIK.ShareDataFormat.UserCharacterIncreaseExp userCharacterIncreaseExp = Read(obj.CharacterIncreaseExp, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    VELROVIK.ShareDataFormat.UserCharacterIncreaseExp userCharacterIncreaseExp2 = userCharacterIncreaseExp;

                    // A null result leaves CharacterIncreaseExp as it was.
                    if (userCharacterIncreaseExp2 != null)
                    {
                        obj.CharacterIncreaseExp = userCharacterIncreaseExp2;
                    }

                    continue;
            }
            reader.SkipField();
        }
        return obj;
    }

    /// <summary>
    /// Writes only the two common fields. A response with ResultNumber 0 and TransactionSerial 0
    /// produces an empty message body.
    /// </summary>
    private static void Write(VELROVIK.ClientServerPacket.ToClient.DeleteAccountResponse obj, ProtoBuf.ProtoWriter writer)
    {

        int resultNumber = obj.ResultNumber;
        if (resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }

        long transactionSerial = obj.TransactionSerial;

        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }
    }
    /// <summary>
    /// Reads fields 1 and 2 into obj and skips every other field. An empty body returns obj
    /// unchanged.
    /// </summary>
    private static VELROVIK.ClientServerPacket.ToClient.DeleteAccountResponse Read(VELROVIK.ClientServerPacket.ToClient.DeleteAccountResponse obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:

                    int resultNumber = reader.ReadInt32();
                    obj.ResultNumber = resultNumber;
                    continue;

                case 2:

                    long transactionSerial = reader.ReadInt64();
                    obj.TransactionSerial = transactionSerial;
                    continue;
            }
            reader.SkipField();
        }
        return obj;
    }
    /// <summary>
    /// Writes ChangedTileItem as repeated field 3, one header and one length-prefixed UserItem per
    /// element, in list order. A null list and an empty list both write nothing, so the reader
    /// cannot tell them apart.
    /// </summary>
    private static void Write(VELROVIK.ClientServerPacket.ToClient.TileSelectMoveInventoryResponse obj, ProtoBuf.ProtoWriter writer)
    {

        int resultNumber = obj.ResultNumber;
        if (resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }

        long transactionSerial = obj.TransactionSerial;

        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }

        if (obj.ChangedTileItem != null)
        {
            System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem> changedTileItem = obj.ChangedTileItem;

            // Each element gets its own header instead of sharing one packed block, because
            // protobuf packs only scalar numeric values, not nested messages.
            foreach (VELROVIK.ShareDataFormat.UserItem item in changedTileItem)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }
    /// <summary>
    /// Reads the tile response. Field 3 entries are appended to ChangedTileItem, so reading into an
    /// object whose list already has items extends that list instead of replacing it.
    /// </summary>
    private static VELROVIK.ClientServerPacket.ToClient.TileSelectMoveInventoryResponse Read(VELROVIK.ClientServerPacket.ToClient.TileSelectMoveInventoryResponse obj, ProtoBuf.ProtoReader reader)
    {

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            int num2;
            switch (num)
            {
                case 1:

                    num2 = reader.ReadInt32();

                    obj.ResultNumber = num2;

                    continue;
                case 2:

                    long num3 = reader.ReadInt64();

                    obj.TransactionSerial = num3;

                    continue;
                case 3:



                    // list keeps the original reference so the code can later tell whether a new
                    // list was created.
                    System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem> list1 = obj.ChangedTileItem;

                    System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem> list = list1;

                    // A null property is replaced by a fresh list, which is stored on obj only
                    // after the loop.
                    if (list1 == null)
                    {
                        list1 = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem>();
                    }

                    // Keeps the field number so the loop below can go on consuming entries that
                    // carry the same number.
                    num2 = reader.FieldNumber;
                    // The outer loop has already read the first element's header, so the body runs
                    // once before any check. TryReadFieldHeader then consumes the next header only
                    // if it is field 3 again, leaving any other header for the outer loop. With
                    // three consecutive entries, the body runs three times and the third check
                    // fails.
                    do
                    {
                        System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem> list2 = list1;

                        // Each element starts from null, so no existing UserItem is merged into,
                        // and the element Read's result is added as returned.
                        VELROVIK.ShareDataFormat.UserItem userItem2 = null;

                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        VELROVIK.ShareDataFormat.UserItem userItem = Read(userItem2, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        list2.Add(userItem);
                    }
                    while (reader.TryReadFieldHeader(num2));

                    // If ChangedTileItem was null, list is null and list1 is new, so they differ
                    // and the new list is stored. If the property already held a list, both locals
                    // point to it, so list becomes null and nothing is reassigned, because the
                    // items were appended in place.
                    list = ((list == list1) ? null : list1);

                    if (list != null)
                    {
                        obj.ChangedTileItem = list;
                    }

                    continue;
            }
            reader.SkipField();
        }
        return obj;
    }
    /// <summary>
    /// Same layout as the tile response, with ChangedDecoItem in field 3.
    /// </summary>
    private static void Write(VELROVIK.ClientServerPacket.ToClient.DecoSelectMoveInventoryResponse obj, ProtoBuf.ProtoWriter writer)
    {

        int resultNumber = obj.ResultNumber;
        if (resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }

        long transactionSerial = obj.TransactionSerial;

        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }

        if (obj.ChangedDecoItem != null)
        {
            System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem> changedDecoItem = obj.ChangedDecoItem;

            foreach (VELROVIK.ShareDataFormat.UserItem item in changedDecoItem)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }
    /// <summary>
    /// Same reading scheme as the tile response. Field 3 entries that arrive non-adjacent, for
    /// example separated by field 2, re-enter this case and append to the list stored after the
    /// first run.
    /// </summary>
    private static VELROVIK.ClientServerPacket.ToClient.DecoSelectMoveInventoryResponse Read(VELROVIK.ClientServerPacket.ToClient.DecoSelectMoveInventoryResponse obj, ProtoBuf.ProtoReader reader)
    {

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            int num2;
            switch (num)
            {
                case 1:

                    num2 = reader.ReadInt32();

                    obj.ResultNumber = num2;

                    continue;
                case 2:

                    long num3 = reader.ReadInt64();

                    obj.TransactionSerial = num3;

                    continue;
                case 3:



                    System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem> list1 = obj.ChangedDecoItem;

                    System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem> list = list1;

                    if (list1 == null)
                    {
                        list1 = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem>();
                    }

                    num2 = reader.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem> list2 = list1;

                        VELROVIK.ShareDataFormat.UserItem userItem2 = null;

                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        VELROVIK.ShareDataFormat.UserItem userItem = Read(userItem2, reader);

                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        list2.Add(userItem);

                    }
                    while (reader.TryReadFieldHeader(num2));

                    // The property is assigned only when a new list was created here.
                    list = ((list == list1) ? null : list1);

                    if (list != null)
                    {
                        obj.ChangedDecoItem = list;
                    }

                    continue;
            }
            reader.SkipField();
        }
        return obj;
    }
    // CostumeItemBuyResponse
    private static void Write(VELROVIK.ClientServerPacket.ToClient.CostumeItemBuyResponse obj, ProtoBuf.ProtoWriter writer)
    {
        // Writes the costume purchase response. Field 3 repeats once per CostumeItemData element,
        // each as a length-prefixed nested message.
        int resultNumber = obj.ResultNumber;
        if (resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }

        long transactionSerial = obj.TransactionSerial;

        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }

        if (obj.ChangedCostumeItemDataList != null)
        {
            System.Collections.Generic.List<VELROVIK.ShareDataFormat.CostumeItemData> changedCostumeItemDataList = obj.ChangedCostumeItemDataList;

            // Elements are written in list order, and the reader keeps that order by appending.
            foreach (VELROVIK.ShareDataFormat.CostumeItemData item in changedCostumeItemDataList)
            {

                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);

                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);

                Write(item, writer);

                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }
    /// <summary>
    /// Reads the purchase response, appending each field 3 element to ChangedCostumeItemDataList.
    /// It follows the same create-then-store rule as the item lists above.
    /// </summary>
    private static VELROVIK.ClientServerPacket.ToClient.CostumeItemBuyResponse Read(VELROVIK.ClientServerPacket.ToClient.CostumeItemBuyResponse obj, ProtoBuf.ProtoReader reader)
    {

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            int num2;
            switch (num)
            {
                case 1:

                    num2 = reader.ReadInt32();

                    obj.ResultNumber = num2;

                    continue;
                case 2:

                    long num3 = reader.ReadInt64();

                    obj.TransactionSerial = num3;

                    continue;
                case 3:



                    System.Collections.Generic.List<VELROVIK.ShareDataFormat.CostumeItemData> list1 = obj.ChangedCostumeItemDataList;

                    System.Collections.Generic.List<VELROVIK.ShareDataFormat.CostumeItemData> list = list1;

                    if (list1 == null)
                    {
                        list1 = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.CostumeItemData>();
                    }

                    num2 = reader.FieldNumber;

                    do
                    {
                        System.Collections.Generic.List<VELROVIK.ShareDataFormat.CostumeItemData> list2 = list1;

                        // A null start value means each element is read without merging into a
                        // prior instance.
                        VELROVIK.ShareDataFormat.CostumeItemData costumeItemDataParm = null;

                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);

                        VELROVIK.ShareDataFormat.CostumeItemData costumeItemData = Read(costumeItemDataParm, reader);

                        ProtoBuf.ProtoReader.EndSubItem(token, reader);

                        list2.Add(costumeItemData);

                    }
                    while(reader.TryReadFieldHeader(num2));

                    // The new list is stored only when the property was null on entry; otherwise
                    // the existing list already holds the appended elements.
                    list = ((list == list1) ? null : list1);

                    if(list != null)
                    {
                        obj.ChangedCostumeItemDataList = list;
                    }

                    continue;
            }
            reader.SkipField();
        }
        return obj;
    }

    // FOM.ClientServerPacket.ToClient.CostumeItemListResponse
    private static void Write(VELROVIK.ClientServerPacket.ToClient.CostumeItemListResponse obj, ProtoBuf.ProtoWriter writer)
    {

        // Writes six lists of 64-bit ids in fields 3 to 8, each value with its own field header
        // and varint body, that is, unpacked. For example, DressBuyList [10, 20] becomes two field
        // 3 entries. A null or empty list writes nothing. Read accepts this form and also the
        // packed form.
        int resultNumber = obj.ResultNumber;
        if (resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }

        long transactionSerial = obj.TransactionSerial;

        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }

        if (obj.DressBuyList != null)
        {
            System.Collections.Generic.List<long> dressBuyList = obj.DressBuyList;

            foreach (long value in dressBuyList)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }

        if (obj.HairBuyList != null)
        {
            System.Collections.Generic.List<long> hairBuyList = obj.HairBuyList;

            foreach (long value in hairBuyList)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }

        if (obj.FaceBuyList != null)
        {
            System.Collections.Generic.List<long> faceBuyList = obj.FaceBuyList;

            foreach (long value in faceBuyList)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }

        if (obj.GlassesBuyList != null)
        {
            System.Collections.Generic.List<long> glassesBuyList = obj.GlassesBuyList;
            foreach (long value in glassesBuyList)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }

        if (obj.WeaponBuyList != null)
        {
            System.Collections.Generic.List<long> weaponBuyList = obj.WeaponBuyList;

            foreach (long value in weaponBuyList)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }

        if (obj.HatBuyList != null)
        {
            System.Collections.Generic.List<long> hatBuyList = obj.HatBuyList;

            foreach (long value in hatBuyList)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }
    }
    /// <summary>
    /// Reads the six id lists. Each list case accepts both encodings, one entry per header or a
    /// packed length-delimited block of varints, so it works with writers that use either form.
    /// </summary>
    private static VELROVIK.ClientServerPacket.ToClient.CostumeItemListResponse Read(VELROVIK.ClientServerPacket.ToClient.CostumeItemListResponse obj, ProtoBuf.ProtoReader reader)
    {

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            int num2;
            switch (num)
            {
                case 1:

                    num2 = reader.ReadInt32();

                    obj.ResultNumber = num2;

                    continue;
                case 2:

                    long num3 = reader.ReadInt64();

                    obj.TransactionSerial = num3;

                    continue;
                case 3:



                    // In case 3, list1 is the working list and list the original reference. Cases
                    // 4, 5, 7 and 8 swap these roles, while case 6 keeps them, so check each
                    // case's own assignments before editing. Because C# switch sections share one
                    // scope, the later cases reuse these two locals after assigning them.
                    System.Collections.Generic.List<long> list1 = obj.DressBuyList;

                    System.Collections.Generic.List<long> list = list1;

                    if (list1 == null)
                    {
                        list1 = new System.Collections.Generic.List<long>();
                    }

                    // A non-String wire type means unpacked varints. The current header belongs to
                    // the first value, and TryReadFieldHeader keeps consuming further field 3
                    // headers. For example, headers 3, 3, 4 add two values here and leave field 4
                    // to the outer loop.
                    if (reader.WireType != ProtoBuf.WireType.String)
                    {
                        num2 = reader.FieldNumber;

                        do
                        {
                            list1.Add(reader.ReadInt64());

                        }while (reader.TryReadFieldHeader(num2));
                    }
                    else
                    {
                        // A String wire type means a packed block. StartSubItem bounds the reader
                        // to that block, and HasSubValue stays true while varint values remain
                        // inside the bound. For example, a block holding 10 and 20 adds both and
                        // stops at the block end.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);

                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            list1.Add(reader.ReadInt64());
                        }

                        // Restores the outer message bound so the outer loop resumes right after
                        // the packed block.
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    // Stores the list only if a new one was created; an existing list was extended
                    // in place.
                    list = ((list == list1) ? null : list1);

                    if (list != null)
                    {
                        obj.DressBuyList = list;
                    }

                    continue;
                case 4:



                    // Here list is the working list and list1 the original reference, the reverse
                    // of case 3, and the later comparison is swapped to match.
                    list1 = (list = obj.HairBuyList);

                    if (list == null)
                    {
                        list = new System.Collections.Generic.List<long>();
                    }
                    if (reader.WireType != ProtoBuf.WireType.String)
                    {
                        num2 = reader.FieldNumber;
                        do
                        {
                            list.Add(reader.ReadInt64());
                        }
                        while (reader.TryReadFieldHeader(num2));
                    }
                    else
                    {

                        ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);

                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            list.Add(reader.ReadInt64());
                        }

                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    }
                    // If HairBuyList was null, list1 is null and list is new, so list1 becomes the
                    // new list and is stored. Otherwise both match and nothing is reassigned.
                    list1 = (list1 == list ? null : list);

                    if (list1 != null)
                    {
                        obj.HairBuyList = list1;
                    }

                    continue;
                case 5:



                    // Same roles and steps as case 4, applied to FaceBuyList.
                    list1 = (list = obj.FaceBuyList);

                    if (list == null)
                    {
                        list = new System.Collections.Generic.List<long>();
                    }
                    if (reader.WireType != ProtoBuf.WireType.String)
                    {
                        num2 = reader.FieldNumber;
                        do
                        {
                            list.Add(reader.ReadInt64());
                        }
                        while (reader.TryReadFieldHeader(num2));
                    }
                    else
                    {

                        ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);

                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            list.Add(reader.ReadInt64());
                        }

                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    }
                    list1 = (list1 == list ? null : list);

                    if (list1 != null)
                    {
                        obj.FaceBuyList = list1;
                    }

                    continue;
                case 6:



                    // Case 6 goes back to the case 3 roles: list1 is the working list and list the
                    // original.
                    list = (list1 = obj.GlassesBuyList);

                    if (list1 == null)
                    {
                        list1 = new System.Collections.Generic.List<long>();
                    }
                    if (reader.WireType != ProtoBuf.WireType.String)
                    {
                        num2 = reader.FieldNumber;
                        do
                        {
                            list1.Add(reader.ReadInt64());
                        }
                        while (reader.TryReadFieldHeader(num2));
                    }
                    else
                    {

                        ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);

                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            list1.Add(reader.ReadInt64());
                        }

                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    }
                    list = (list == list1 ? null : list1);

                    if (list != null)
                    {
                        obj.GlassesBuyList = list;
                    }

                    continue;
                case 7:



                    // Same roles as case 4, applied to WeaponBuyList.
                    list1 = (list = obj.WeaponBuyList);

                    if (list == null)
                    {
                        list = new System.Collections.Generic.List<long>();
                    }
                    if (reader.WireType != ProtoBuf.WireType.String)
                    {
                        num2 = reader.FieldNumber;
                        do
                        {
                            list.Add(reader.ReadInt64());
                        }
                        while (reader.TryReadFieldHeader(num2));
                    }
                    else
                    {

                        ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);

                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            list.Add(reader.ReadInt64());
                        }

                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    }
                    list1 = (list1 == list ? null : list);

                    if (list1 != null)
                    {
                        obj.WeaponBuyList = list1;
                    }

                    continue;
                case 8:



                    // Same roles as case 4, applied to HatBuyList.
                    list1 = (list = obj.HatBuyList);

                    if (list == null)
                    {
                        list = new System.Collections.Generic.List<long>();
                    }
                    if (reader.WireType != ProtoBuf.WireType.String)
                    {
                        num2 = reader.FieldNumber;
                        do
                        {
                            list.Add(reader.ReadInt64());
                        }
                        while (reader.TryReadFieldHeader(num2));
                    }
                    else
                    {

                        ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);

                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            list.Add(reader.ReadInt64());
                        }

                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    }
                    list1 = (list1 == list ? null : list);

                    if (list1 != null)
                    {
                        obj.HatBuyList = list1;
                    }

                    continue;
            }
            reader.SkipField();
        }
        return obj;
    }
    //FOM.ClientServerPacket.ToClient.ChangeAvataResponseV2
    private static void Write(VELROVIK.ClientServerPacket.ToClient.ChangeAvataResponseV2 obj, ProtoBuf.ProtoWriter writer)
    {

        // Writes the avatar change response. Each ChangedAvataList element becomes a
        // length-prefixed field 3 entry after the two common scalars.
        int resultNumber = obj.ResultNumber;
        if ( resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }

        long transactionSerial = obj.TransactionSerial;

        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }

        if (obj.ChangedAvataList != null)
        {
            System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserAvataChangeData> changedAvataList = obj.ChangedAvataList;

            foreach (VELROVIK.ShareDataFormat.UserAvataChangeData item in changedAvataList)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);

                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);

                Write(item, writer);

                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }
    /// <summary>
    /// Reads the avatar response. Field 3 elements are appended to ChangedAvataList under the same
    /// create-then-store rule as the other lists.
    /// </summary>
    private static VELROVIK.ClientServerPacket.ToClient.ChangeAvataResponseV2 Read(VELROVIK.ClientServerPacket.ToClient.ChangeAvataResponseV2 obj, ProtoBuf.ProtoReader reader)
    {

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            int num2;
            switch (num)
            {
                case 1:

                    num2 = reader.ReadInt32();
                    obj.ResultNumber = num2;
                    continue;
                case 2:

                    long num3 = reader.ReadInt64();

                    obj.TransactionSerial = num3;

                    continue;
                case 3:

                    System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserAvataChangeData> list1 = obj.ChangedAvataList;

                    System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserAvataChangeData> list = list1;

                    if (list1 == null)
                    {
                        list1 = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserAvataChangeData>();
                    }

                    num2 = reader.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserAvataChangeData> list2 = list1;

                        // Each element's starting value is the default of UserAvataChangeData,
                        // which is passed to the element Read.
                        VELROVIK.ShareDataFormat.UserAvataChangeData userAvataChangeData2 = default(VELROVIK.ShareDataFormat.UserAvataChangeData);


                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);

                        VELROVIK.ShareDataFormat.UserAvataChangeData userAvataChangeData = Read(userAvataChangeData2, reader);

                        ProtoBuf.ProtoReader.EndSubItem(token, reader);

                        list2.Add(userAvataChangeData);

                    }
                    while (reader.TryReadFieldHeader(num2));

                    // A new list is stored only if the property was null on entry.
                    list = ((list == list1) ? null : list1);

                    if (list != null)
                    {
                        obj.ChangedAvataList = list;
                    }

                    continue;
            }
            reader.SkipField();
        }
        return obj;
    }

    // FOM.ClientServerPacket.ToClient.UserVisitCountResponse
    private static void Write(VELROVIK.ClientServerPacket.ToClient.UserVisitCountResponse obj, ProtoBuf.ProtoWriter writer)
    {
        // Writes four scalar fields: result number, transaction serial, total count in field 3 and
        // today count in field 4, each omitted when 0. For example, TotalCount 12 with TodayCount
        // 0 emits field 3 but not field 4.
        int resultNumber = obj.ResultNumber;
        if(resultNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
        }

        long transactionSerial = obj.TransactionSerial;

        if (transactionSerial != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant,writer);
            ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
        }

        int totalCount = obj.TotalCount;

        if(totalCount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant,writer);
            ProtoBuf.ProtoWriter.WriteInt32(totalCount, writer);
        }

        int todayCount = obj.TodayCount;

        if (todayCount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant,writer);
            ProtoBuf.ProtoWriter.WriteInt32(todayCount, writer);
        }
    }
    /// <summary>
    /// Reads the visit counts. An absent count leaves its property as it was, so a 0 on the sending
    /// side shows up as 0 here only if obj started at 0.
    /// </summary>
    private static VELROVIK.ClientServerPacket.ToClient.UserVisitCountResponse Read(VELROVIK.ClientServerPacket.ToClient.UserVisitCountResponse obj, ProtoBuf.ProtoReader reader)
    {

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            int num2;
            switch (num)
            {
                case 1:

                    num2 = reader.ReadInt32();
                    obj.ResultNumber = num2;
                    continue;
                case 2:

                    long num3 = reader.ReadInt64();

                    obj.TransactionSerial = num3;

                    continue;
                case 3:

                    // Field 3 is read as a 32-bit varint into TotalCount, matching how Write sends
                    // it.
                    num2 = reader.ReadInt32();
                    obj.TotalCount = num2;
                    continue;
                case 4:

                    num2 = reader.ReadInt32();
                    obj.TodayCount = num2;
                    continue;
            }
            reader.SkipField();
        }

        return obj;
    }
    
}
