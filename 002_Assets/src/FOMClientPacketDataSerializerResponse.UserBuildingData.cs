/*
 * Serializes the avatar and building record types of VELROVIK.ShareDataFormat with protobuf-net.
 * Each type has a Write overload that emits its properties as numbered fields and a Read overload
 * that walks the field headers and assigns the values back. Write emits a field only when it
 * differs from its default (zero, TimeSpan.Zero, false, or a null or empty list), so Read leaves
 * such a property at whatever the target object already holds. Lists are written element by
 * element, each inside a length-prefixed sub-item that calls the element type's own Write and Read
 * overloads. A type's Write and Read must use the same field numbers, or values land in the wrong
 * property.
 */
using System;
using ProtoBuf.Meta;

public sealed partial class FOMClientPacketDataSerializerResponse : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Writes six int properties as fields 1 to 6, using varint encoding, and writes each one only
    /// when it is non-zero, so an all-zero avatar produces no bytes. Negative values are still
    /// written, and a negative int32 takes ten bytes as a varint.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.UserAvataData value, ProtoBuf.ProtoWriter writer)
    {
        int intValue;
        intValue = value.Hat;
        // Skipping zero keeps the output small, but Read then never sees the field. If Read fills
        // an object whose Hat is already non-zero, that old value survives a sender's zero.
        if (intValue != 0)
        {
            // The header pairs field number 1 with the varint wire type, and Read maps 1 back to
            // Hat, so renumbering here needs the same change in Read.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }
        intValue = value.Face;
        if (intValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }
        intValue = value.FaceAccesory;
        if (intValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }
        intValue = value.Hair;
        if (intValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }
        intValue = value.Dress;
        if (intValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }
        intValue = value.Gear;
        if (intValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }
    }

    /// <summary>
    /// Fills the instance passed in, which must not be null: properties are assigned on it directly
    /// and no object is created here. The loop ends when ReadFieldHeader returns zero at the end of
    /// the message. Fields may arrive in any order, and a number seen twice keeps the last value.
    /// </summary>
    private static VELROVIK.ShareDataFormat.UserAvataData Read(VELROVIK.ShareDataFormat.UserAvataData value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (fieldNumber == 1)
            {
                value.Hat = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 2)
            {
                value.Face = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 3)
            {
                value.FaceAccesory = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 4)
            {
                value.Hair = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 5)
            {
                value.Dress = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 6)
            {
                value.Gear = reader.ReadInt32();
                continue;
            }
            // An unrecognized number, such as a field 7, is consumed by SkipField so the loop
            // stays aligned on the next header instead of misreading that field's bytes.
            reader.SkipField();
        }
        return value;
    }

    /// <summary>
    /// Mixes three kinds of field: int varints, TimeSpans that BclHelpers writes as
    /// length-delimited values (hence WireType.String), and a bool varint. Each one is omitted when
    /// it holds its default.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.UserTownHallData value, ProtoBuf.ProtoWriter writer)
    {
        int intValue;
        TimeSpan timeValue;
        bool boolValue;
        intValue = value.Level;
        if (intValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }

        timeValue = value.UpgradeLeftTime;
        // A zero duration is not sent. For example, a hall with UpgradeLeftTime of 00:00:00 writes
        // nothing for field 2, and Read leaves the property as it was.
        if (timeValue != TimeSpan.Zero)
        {
            // The wire type in this header decides how BclHelpers encodes the duration, and
            // ReadTimeSpan decodes according to the wire type it finds, so the two sides must
            // agree on String.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.BclHelpers.WriteTimeSpan(timeValue, writer);
        }
        timeValue = value.MakeCoinLeftTime;
        if (timeValue != TimeSpan.Zero)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.BclHelpers.WriteTimeSpan(timeValue, writer);
        }
        boolValue = value.IsUpgrading;
        // Only true is written. False is the absent state, so Read cannot tell an explicit false
        // from a missing field.
        if (boolValue)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(boolValue, writer);
        }
        intValue = value.SeledtedUid;
        if (intValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }
    }

    /// <summary>
    /// Like the avatar reader, this needs a non-null instance to fill in place, and it skips any
    /// field number other than 1 to 5.
    /// </summary>
    private static VELROVIK.ShareDataFormat.UserTownHallData Read(VELROVIK.ShareDataFormat.UserTownHallData value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        TimeSpan timeValue;
        bool boolValue;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (fieldNumber == 1)
            {
                value.Level = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 2)
            {
                // ReadTimeSpan consumes the whole length-delimited payload for the field, so the
                // loop resumes at the next header.
                timeValue = ProtoBuf.BclHelpers.ReadTimeSpan(reader);
                value.UpgradeLeftTime = timeValue;
                continue;
            }
            if (fieldNumber == 3)
            {
                timeValue = ProtoBuf.BclHelpers.ReadTimeSpan(reader);
                value.MakeCoinLeftTime = timeValue;
                continue;
            }
            if (fieldNumber == 4)
            {
                boolValue = reader.ReadBoolean();
                value.IsUpgrading = boolValue;
                continue;
            }
            if (fieldNumber == 5)
            {
                value.SeledtedUid = reader.ReadInt32();
                continue;
            }
            reader.SkipField();
        }
        return value;
    }

    /// <summary>
    /// Uses the same numbers and wire types as the UserTreasureHallData writer, so equal Level,
    /// UpgradeLeftTime and IsUpgrading values give identical bytes. The bytes alone do not say
    /// which of the two types wrote them.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.UserMerchantWandererHouse value, ProtoBuf.ProtoWriter writer)
    {
        int intValue;
        TimeSpan timeValue;
        bool boolValue;
        intValue = value.Level;
        if (intValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }

        timeValue = value.UpgradeLeftTime;
        if (timeValue != TimeSpan.Zero)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.BclHelpers.WriteTimeSpan(timeValue, writer);
        }
        boolValue = value.IsUpgrading;
        if (boolValue)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(boolValue, writer);
        }
    }

    /// <summary>
    /// Needs a non-null instance. Field 3 here is a bool, whereas in the town-hall layout field 3
    /// is a TimeSpan, so a payload of one type must not be read with the other type's reader.
    /// </summary>
    private static VELROVIK.ShareDataFormat.UserMerchantWandererHouse Read(VELROVIK.ShareDataFormat.UserMerchantWandererHouse value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        TimeSpan timeValue;
        bool boolValue;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (fieldNumber == 1)
            {
                value.Level = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 2)
            {
                timeValue = ProtoBuf.BclHelpers.ReadTimeSpan(reader);
                value.UpgradeLeftTime = timeValue;
                continue;
            }
            if (fieldNumber == 3)
            {
                boolValue = reader.ReadBoolean();
                value.IsUpgrading = boolValue;
                continue;
            }
            reader.SkipField();
        }
        return value;
    }

    /// <summary>
    /// Writes the same three fields as the UserMerchantWandererHouse writer, in the same order and
    /// with the same numbers.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.UserTreasureHallData value, ProtoBuf.ProtoWriter writer)
    {
        int intValue;
        TimeSpan timeValue;
        bool boolValue;
        intValue = value.Level;
        if (intValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }

        timeValue = value.UpgradeLeftTime;
        if (timeValue != TimeSpan.Zero)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.BclHelpers.WriteTimeSpan(timeValue, writer);
        }
        boolValue = value.IsUpgrading;
        if (boolValue)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(boolValue, writer);
        }
    }

    /// <summary>
    /// Fills an existing instance in place, so value must not be null; unknown numbers are skipped
    /// as in the other readers.
    /// </summary>
    private static VELROVIK.ShareDataFormat.UserTreasureHallData Read(VELROVIK.ShareDataFormat.UserTreasureHallData value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        TimeSpan timeValue;
        bool boolValue;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (fieldNumber == 1)
            {
                value.Level = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 2)
            {
                timeValue = ProtoBuf.BclHelpers.ReadTimeSpan(reader);
                value.UpgradeLeftTime = timeValue;
                continue;
            }
            if (fieldNumber == 3)
            {
                boolValue = reader.ReadBoolean();
                value.IsUpgrading = boolValue;
                continue;
            }
            reader.SkipField();
        }
        return value;
    }

    /// <summary>
    /// Writes up to seven fields, with the make-item queue sent as repeated field 6 between the
    /// scalar fields.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.UserFactoryOnMap value, ProtoBuf.ProtoWriter writer)
    {
        // This method writes only UserFactoryOnMap's own properties, so a derived instance is
        // rejected through ThrowUnexpectedSubtype rather than written in part. A null value throws
        // here as well, because GetType is called on it.
        if (value.GetType() != typeof(VELROVIK.ShareDataFormat.UserFactoryOnMap))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserFactoryOnMap), value.GetType());
        }
        
        int intValue;
        TimeSpan timeValue;
        bool boolValue;
        intValue = value.MapStorageSlotKey;
        if (intValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }
        intValue = value.FactoryId;
        if (intValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }
        boolValue = value.IsBuildState;
        if (boolValue)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(boolValue, writer);
        }

        timeValue = value.BuildCompleteLeftTime;
        if (timeValue != TimeSpan.Zero)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.BclHelpers.WriteTimeSpan(timeValue, writer);
        }
        intValue = value.UnlockWaitingQueueCount;
        if (intValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
        }

        System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFactoryMakeItem> makeItemQueue;
        makeItemQueue = value.MakeItemQueue;
        // A null queue and an empty queue both write nothing, so Read cannot tell them apart and
        // leaves MakeItemQueue as it found it.
        if (makeItemQueue != null)
        {
            foreach (VELROVIK.ShareDataFormat.UserFactoryMakeItem item in makeItemQueue)
            {
                // Every element gets its own header with number 6, because the elements are not
                // packed; three queued items therefore give three header-and-length blocks.
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                // StartSubItem reserves the length prefix and EndSubItem fills it in once the
                // nested Write is done, so each pair must wrap exactly one item.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                // Overload resolution picks the Write method for UserFactoryMakeItem, which writes
                // that item's own fields inside the prefix.
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        boolValue = value.IsRebuild;
        if (boolValue)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(boolValue, writer);
        }
    }

    /// <summary>
    /// Accepts a null value. The instance is then created only when the first field, known or
    /// unknown, arrives, and NoteObject registers it with the reader before any property is set. A
    /// message with no fields still gets a fresh instance from the block after the loop, so the
    /// result is never null.
    /// </summary>
    private static VELROVIK.ShareDataFormat.UserFactoryOnMap Read(VELROVIK.ShareDataFormat.UserFactoryOnMap value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        TimeSpan timeValue;
        bool boolValue;
        int intValue;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (fieldNumber == 1)
            {
                // Each branch repeats this create-and-note guard, so whichever field arrives first
                // creates the object, and it is created exactly once.
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserFactoryOnMap created = new VELROVIK.ShareDataFormat.UserFactoryOnMap();
                    // NoteObject records the new object with the reader, which protobuf-net uses
                    // for object tracking. It must run before the fields are filled.
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                intValue = reader.ReadInt32();
                value.MapStorageSlotKey = intValue;
                continue;
            }
            if (fieldNumber == 2)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserFactoryOnMap created = new VELROVIK.ShareDataFormat.UserFactoryOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                intValue = reader.ReadInt32();
                value.FactoryId = intValue;
                continue;
            }
            if (fieldNumber == 3)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserFactoryOnMap created = new VELROVIK.ShareDataFormat.UserFactoryOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                boolValue = reader.ReadBoolean();
                value.IsBuildState = boolValue;
                continue;
            }
            if (fieldNumber == 4)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserFactoryOnMap created = new VELROVIK.ShareDataFormat.UserFactoryOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                timeValue = ProtoBuf.BclHelpers.ReadTimeSpan(reader);
                value.BuildCompleteLeftTime = timeValue;
                continue;
            }
            if (fieldNumber == 5)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserFactoryOnMap created = new VELROVIK.ShareDataFormat.UserFactoryOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                intValue = reader.ReadInt32();
                value.UnlockWaitingQueueCount = intValue;
                continue;
            }
            if (fieldNumber == 6)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserFactoryOnMap created = new VELROVIK.ShareDataFormat.UserFactoryOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFactoryMakeItem> list;
                System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFactoryMakeItem> newList;
                // Both locals start as the current queue, which may be null. newList keeps the
                // original reference so the code can later tell whether a new list was made.
                newList = list = value.MakeItemQueue;
                int listFieldNumber;
                ProtoBuf.SubItemToken token;
                VELROVIK.ShareDataFormat.UserFactoryMakeItem item;
                // An existing queue is appended to, not replaced. If the target already holds two
                // items and three arrive, the queue ends with five.
                if (list == null)
                {
                    list = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFactoryMakeItem>();
                }
                // Keeps the number of the header just read (6) so the loop below can consume each
                // following header that carries the same number.
                listFieldNumber = reader.FieldNumber;
                // This is a do-while because the outer loop already read the first element's
                // header, so one item is always read. After that, TryReadFieldHeader consumes the
                // next header only if it is also field 6; otherwise it leaves the header for the
                // outer loop.
                do
                {
                    // Each element is length-delimited: StartSubItem limits reading to the
                    // element's length, and EndSubItem returns the reader to the outer message.
                    token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // The typed null selects the UserFactoryMakeItem overload of Read and gives it
                    // no existing instance to fill.
                    item = Read((VELROVIK.ShareDataFormat.UserFactoryMakeItem)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    list.Add(item);
                }
                while (reader.TryReadFieldHeader(listFieldNumber));
                // If the queue was null, the new list is stored in MakeItemQueue. If the original
                // list was reused, newList becomes null and the property is left alone, since the
                // items were added in place.
                newList = newList == list ? null : list;
                if (newList != null)
                {
                    value.MakeItemQueue = newList;
                }
                continue;
            }
            if (fieldNumber == 7)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserFactoryOnMap created = new VELROVIK.ShareDataFormat.UserFactoryOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                boolValue = reader.ReadBoolean();
                value.IsRebuild = boolValue;
                continue;
            }
            // Unknown fields also trigger creation, so a message holding only unrecognized fields
            // still yields an object.
            if (value == null)
            {
                VELROVIK.ShareDataFormat.UserFactoryOnMap created = new VELROVIK.ShareDataFormat.UserFactoryOnMap();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        // This is reached only when the loop saw no fields at all, for example a zero-length
        // sub-item, and it keeps the result from being null.
        if (value == null)
        {
            VELROVIK.ShareDataFormat.UserFactoryOnMap created = new VELROVIK.ShareDataFormat.UserFactoryOnMap();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Unlike the on-map writers, this one has no exact-type check, so any derived instance is
    /// written with only these three fields.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.UserFactoryOnInventory value, ProtoBuf.ProtoWriter writer)
    {
        int storageSlotKey;
        storageSlotKey = value.StorageSlotKey;
        if (storageSlotKey != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(storageSlotKey, writer);
        }
        int factoryId;
        factoryId = value.FactoryId;
        if (factoryId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(factoryId, writer);
        }
        int unlockWaitQueueCount;
        unlockWaitQueueCount = value.UnlockWaitQueueCount;
        if (unlockWaitQueueCount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(unlockWaitQueueCount, writer);
        }
    }

    /// <summary>
    /// Reads in place: value must not be null, because this reader neither creates nor notes an
    /// instance.
    /// </summary>
    private static VELROVIK.ShareDataFormat.UserFactoryOnInventory Read(VELROVIK.ShareDataFormat.UserFactoryOnInventory value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (fieldNumber == 1)
            {
                value.StorageSlotKey = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 2)
            {
                value.FactoryId = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 3)
            {
                value.UnlockWaitQueueCount = reader.ReadInt32();
                continue;
            }
            reader.SkipField();
        }
        return value;
    }

    /// <summary>
    /// Applies the same exact-type check as the factory writer, then writes up to ten fields, with
    /// the quest conditions as repeated field 8 between the scalar fields.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.UserHouseOnMap value, ProtoBuf.ProtoWriter writer)
    {
        if (value.GetType() != typeof(VELROVIK.ShareDataFormat.UserHouseOnMap))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserHouseOnMap), value.GetType());
        }
        int mapStorageSlotKey;
        mapStorageSlotKey = value.MapStorageSlotKey;
        if (mapStorageSlotKey != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(mapStorageSlotKey, writer);
        }
        int houseId;
        houseId = value.HouseId;
        if (houseId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(houseId, writer);
        }
        int level;
        level = value.Level;
        if (level != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(level, writer);
        }
        int exp;
        exp = value.Exp;
        if (exp != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(exp, writer);
        }
        bool isBuildState;
        isBuildState = value.IsBuildState;
        if (isBuildState)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(isBuildState, writer);
        }

        TimeSpan buildCompleteLeftTime;
        buildCompleteLeftTime = value.BuildCompleteLeftTime;
        if (buildCompleteLeftTime != TimeSpan.Zero)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
            ProtoBuf.BclHelpers.WriteTimeSpan(buildCompleteLeftTime, writer);
        }
        TimeSpan nextQuestAcquireLeftTime;
        nextQuestAcquireLeftTime = value.NextQuestAcquireLeftTime;
        // NextQuestAcquireLeftTime is written as field 7, with the same length-delimited TimeSpan
        // encoding as field 6.
        if (nextQuestAcquireLeftTime != TimeSpan.Zero)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
            ProtoBuf.BclHelpers.WriteTimeSpan(nextQuestAcquireLeftTime, writer);
        }

        System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem> questConditions;
        questConditions = value.QuestConditions;
        // A null and an empty QuestConditions both produce no field 8 entries, so Read leaves the
        // target's list unchanged in both cases.
        if (questConditions != null)
        {
            foreach (VELROVIK.ShareDataFormat.UserItem item in questConditions)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                // Calls the UserItem overload of Write; the surrounding tokens give the element
                // its length prefix.
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        bool isRebuild;
        isRebuild = value.IsRebuild;
        if (isRebuild)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(isRebuild, writer);
        }
        int questConditionTag;
        questConditionTag = value.QuestConditionTag;
        if (questConditionTag != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(questConditionTag, writer);
        }
    }

    /// <summary>
    /// Uses the same lazy-create pattern as the factory reader, with field 8 collecting the
    /// QuestConditions elements.
    /// </summary>
    private static VELROVIK.ShareDataFormat.UserHouseOnMap Read(VELROVIK.ShareDataFormat.UserHouseOnMap value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        bool boolValue;
        TimeSpan timeValue;
        int intValue;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (fieldNumber == 1)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnMap created = new VELROVIK.ShareDataFormat.UserHouseOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                intValue = reader.ReadInt32();
                value.MapStorageSlotKey = intValue;
                continue;
            }
            if (fieldNumber == 2)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnMap created = new VELROVIK.ShareDataFormat.UserHouseOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                intValue = reader.ReadInt32();
                value.HouseId = intValue;
                continue;
            }
            if (fieldNumber == 3)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnMap created = new VELROVIK.ShareDataFormat.UserHouseOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                intValue = reader.ReadInt32();
                value.Level = intValue;
                continue;
            }
            if (fieldNumber == 4)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnMap created = new VELROVIK.ShareDataFormat.UserHouseOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                intValue = reader.ReadInt32();
                value.Exp = intValue;
                continue;
            }
            if (fieldNumber == 5)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnMap created = new VELROVIK.ShareDataFormat.UserHouseOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                boolValue = reader.ReadBoolean();
                value.IsBuildState = boolValue;
                continue;
            }
            if (fieldNumber == 6)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnMap created = new VELROVIK.ShareDataFormat.UserHouseOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                timeValue = ProtoBuf.BclHelpers.ReadTimeSpan(reader);
                value.BuildCompleteLeftTime = timeValue;
                continue;
            }
            if (fieldNumber == 7)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnMap created = new VELROVIK.ShareDataFormat.UserHouseOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                timeValue = ProtoBuf.BclHelpers.ReadTimeSpan(reader);
                value.NextQuestAcquireLeftTime = timeValue;
                continue;
            }
            if (fieldNumber == 8)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnMap created = new VELROVIK.ShareDataFormat.UserHouseOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem> list;
                System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem> newList;
                // As with the make-item queue, an existing QuestConditions list is extended rather
                // than replaced.
                newList = list = value.QuestConditions;
                int listFieldNumber;
                ProtoBuf.SubItemToken token;
                VELROVIK.ShareDataFormat.UserItem item;
                if (list == null)
                {
                    list = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserItem>();
                }
                // Holds 8 so that consecutive field-8 headers are read as one run of elements. If
                // field 8 reappears later, after other fields, it starts another run that appends
                // to the same list, since the property already holds that list.
                listFieldNumber = reader.FieldNumber;
                do
                {
                    token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    item = Read((VELROVIK.ShareDataFormat.UserItem)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    list.Add(item);
                }
                while (reader.TryReadFieldHeader(listFieldNumber));
                // The property is assigned only when the list was created in this branch, which
                // happens when QuestConditions was null.
                newList = newList == list ? null : list;
                if (newList != null)
                {
                    value.QuestConditions = newList;
                }
                continue;
            }
            if (fieldNumber == 9)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnMap created = new VELROVIK.ShareDataFormat.UserHouseOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                boolValue = reader.ReadBoolean();
                value.IsRebuild = boolValue;
                continue;
            }
            if (fieldNumber == 10)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnMap created = new VELROVIK.ShareDataFormat.UserHouseOnMap();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                intValue = reader.ReadInt32();
                value.QuestConditionTag = intValue;
                continue;
            }
            // Creation also happens before a skip, so an object holding only unknown fields is
            // still returned as an instance.
            if (value == null)
            {
                VELROVIK.ShareDataFormat.UserHouseOnMap created = new VELROVIK.ShareDataFormat.UserHouseOnMap();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        // Covers the case of an empty message, so the method never returns null.
        if (value == null)
        {
            VELROVIK.ShareDataFormat.UserHouseOnMap created = new VELROVIK.ShareDataFormat.UserHouseOnMap();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Uses the same field numbers 1 to 4 as the on-map house writer, but field 5 here is IsBuilded
    /// where the on-map type has IsBuildState. There are no TimeSpan or list fields.
    /// </summary>
    private static void Write(VELROVIK.ShareDataFormat.UserHouseOnInventory value, ProtoBuf.ProtoWriter writer)
    {
        if (value.GetType() != typeof(VELROVIK.ShareDataFormat.UserHouseOnInventory))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserHouseOnInventory), value.GetType());
        }
        int storageSlotKey;
        storageSlotKey = value.StorageSlotKey;
        if (storageSlotKey != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(storageSlotKey, writer);
        }
        int houseId;
        houseId = value.HouseId;
        if (houseId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(houseId, writer);
        }
        int level;
        level = value.Level;
        if (level != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(level, writer);
        }
        int exp;
        exp = value.Exp;
        if (exp != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(exp, writer);
        }
        bool isBuilded;
        isBuilded = value.IsBuilded;
        if (isBuilded)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(isBuilded, writer);
        }
    }

    /// <summary>
    /// Creates the instance lazily like the on-map readers. Any of the five known fields creates it
    /// on first sight, and an empty message still returns a new object.
    /// </summary>
    private static VELROVIK.ShareDataFormat.UserHouseOnInventory Read(VELROVIK.ShareDataFormat.UserHouseOnInventory value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        bool boolValue;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (fieldNumber == 1)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnInventory created = new VELROVIK.ShareDataFormat.UserHouseOnInventory();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                value.StorageSlotKey = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 2)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnInventory created = new VELROVIK.ShareDataFormat.UserHouseOnInventory();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                value.HouseId = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 3)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnInventory created = new VELROVIK.ShareDataFormat.UserHouseOnInventory();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                value.Level = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 4)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnInventory created = new VELROVIK.ShareDataFormat.UserHouseOnInventory();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                value.Exp = reader.ReadInt32();
                continue;
            }
            if (fieldNumber == 5)
            {
                if (value == null)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnInventory created = new VELROVIK.ShareDataFormat.UserHouseOnInventory();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                boolValue = reader.ReadBoolean();
                value.IsBuilded = boolValue;
                continue;
            }
            // Unrecognized numbers are skipped once the instance exists, which includes fields 6
            // to 10 from an on-map house payload.
            if (value == null)
            {
                VELROVIK.ShareDataFormat.UserHouseOnInventory created = new VELROVIK.ShareDataFormat.UserHouseOnInventory();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            VELROVIK.ShareDataFormat.UserHouseOnInventory created = new VELROVIK.ShareDataFormat.UserHouseOnInventory();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }
}
