/*
 * Serializes and deserializes eight server-to-client response messages, four about factory item
 * making and four about moving objects on the map, to and from the protobuf wire format through
 * protobuf-net's ProtoWriter and ProtoReader. Each message type has a Write overload and a Read
 * overload. Write emits fields in ascending field-number order and leaves out scalars that hold
 * their default value. Read loops over field headers, assigns each field it recognizes onto the
 * instance it is given and skips the rest. Nested UserCost and UserItem values are written as
 * length-delimited blocks between StartSubItem and EndSubItem and delegate to the matching Write
 * and Read overloads, while TimeSpans go through BclHelpers. The methods are static and touch no
 * shared state; each works only on its two arguments.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;

public sealed partial class FOMClientPacketDataSerializerResponse : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Writes a storage-buy result as fields 1 to 7. The message itself is not null-checked, so the
    /// caller must pass a non-null instance. C# overload resolution on the first parameter's static
    /// type picks this overload over the other Write methods.
    /// </summary>
    private static void Write(VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemStorageBuyResponse a, ProtoBuf.ProtoWriter b) {
        // A scalar is written only when it differs from its default, so a ResultNumber of 0
        // produces no bytes at all. A negative value is still written as a sign-extended varint,
        // which per the protobuf int32 rules costs ten bytes.
        int f = a.ResultNumber;  // int32 result_number = 1;
        if ( f != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(f, b);
        }
        // The int64 serial follows the same skip-on-zero rule, so a serial of 0L cannot be told
        // apart from an absent field once it is on the wire.
        long g = a.TransactionSerial;  // int64 transaction_serial = 2;
        if ( g != 0L ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt64(g, b);
        }
        int h = a.FactoryMapStorageSlotKey;  // int32 factory_map_storage_slot_key = 3;
        if ( h != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(h, b);
        }
        int i = a.FactoryId;  // int32 factory_id = 4;
        if ( i != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(i, b);
        }
        // Unlike the scalars, the UserCost field has no default or null check. Field 5 is
        // therefore emitted on every call, even when the cost carries nothing.
        global::VELROVIK.ShareDataFormat.UserCost j = a.UsedCurrency;  // .FOM.ShareDataFormat.UserCost used_currency = 5;
        // WireType.String marks a length-delimited payload, which is how the nested UserCost
        // message is framed inside this one.
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
        // StartSubItem opens the length-delimited block and returns a token. EndSubItem must
        // receive that same token after the nested Write has finished, so the block's length can
        // be completed.
        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, b);
        Write(j, b);
        ProtoBuf.ProtoWriter.EndSubItem(token, b);
        global::VELROVIK.ShareDataFormat.UserCost k = a.ChangedCurrency;  // .FOM.ShareDataFormat.UserCost changed_currency = 6;
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, b);
        // The token variable is reused for field 6 only after field 5's block has been closed.
        // Opening a second block before ending the first would nest field 6 inside field 5.
        token = ProtoBuf.ProtoWriter.StartSubItem(null, b);
        Write(k, b);
        ProtoBuf.ProtoWriter.EndSubItem(token, b);
        // Zero queue counts are omitted, so a reader that finds no field 7 keeps whatever count
        // its target instance already held.
        int l = a.ChangedMakeItemQueueCount;  // int32 changed_make_item_queue_count = 7;
        if ( l != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(l, b);
        }
    }
    
    /// <summary>
    /// Fills the given instance from the current message and returns that same instance. The
    /// instance must be non-null because its properties are read and assigned directly. Fields
    /// absent from the stream are never reset, so a reused instance keeps its earlier values for
    /// anything the sender omitted.
    /// </summary>
    private static global::VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemStorageBuyResponse Read(global::VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemStorageBuyResponse a, ProtoBuf.ProtoReader b) {
        int f;
        // ReadFieldHeader returns 0 at the end of the stream or of the enclosing sub-item, which
        // ends the loop. This lets the same method parse a top-level message or one nested inside
        // another.
        while ( (f = b.ReadFieldHeader()) > 0 ) {
            // Fields are matched by number, not position, so the order in which they arrive does
            // not matter. If a scalar field appears twice, the later value overwrites the earlier
            // one.
            if ( f == 1 ) {
                int g = b.ReadInt32();  // int32 result_number = 1;
                a.ResultNumber = g;
                continue;
            }
            if ( f == 2 ) {
                long h = b.ReadInt64();  // int64 transaction_serial = 2;
                a.TransactionSerial = h;
                continue;
            }
            if ( f == 3 ) {
                int i = b.ReadInt32();  // int32 factory_map_storage_slot_key = 3;
                a.FactoryMapStorageSlotKey = i;
                continue;
            }
            if ( f == 4 ) {
                int j = b.ReadInt32();  // int32 factory_id = 4;
                a.FactoryId = j;
                continue;
            }
            if ( f == 5 ) {
                // The current UsedCurrency is handed to the nested Read, and whatever that call
                // returns is stored back without a null check. This differs from the UserItem
                // fields, which are assigned only when the result is non-null.
                global::VELROVIK.ShareDataFormat.UserCost k = a.UsedCurrency;  // .FOM.ShareDataFormat.UserCost used_currency = 5;
                // StartSubItem limits the nested Read to this field's length prefix. EndSubItem
                // then checks that the block was fully consumed and restores the outer message's
                // limit.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
                global::VELROVIK.ShareDataFormat.UserCost l = Read(k, b);
                ProtoBuf.ProtoReader.EndSubItem(token, b);
                global::VELROVIK.ShareDataFormat.UserCost q = l;
                a.UsedCurrency = q;
                continue;
            }
            if ( f == 6 ) {
                global::VELROVIK.ShareDataFormat.UserCost m = a.ChangedCurrency;  // .FOM.ShareDataFormat.UserCost changed_currency = 6;
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
                global::VELROVIK.ShareDataFormat.UserCost n = Read(m, b);
                ProtoBuf.ProtoReader.EndSubItem(token, b);
                global::VELROVIK.ShareDataFormat.UserCost r = n;
                a.ChangedCurrency = r;
                continue;
            }
            if ( f == 7 ) {
                int o = b.ReadInt32();  // int32 changed_make_item_queue_count = 7;
                a.ChangedMakeItemQueueCount = o;
                continue;
            }
            // Field numbers with no branch are skipped according to their wire type. This lets
            // newer senders add fields without breaking this reader.
            b.SkipField();
        }
        return a;
    }

    /// <summary>
    /// Writes an item-registration result. Two lists of UserItem and two TimeSpans come after the
    /// same four leading scalars used by the storage-buy response.
    /// </summary>
    private static void Write(VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemRegistResponse a, ProtoBuf.ProtoWriter b) {
        int f = a.ResultNumber;  // int32 result_number = 1;
        if ( f != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(f, b);
        }
        long g = a.TransactionSerial;  // int64 transaction_serial = 2;
        if ( g != 0L ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt64(g, b);
        }
        int h = a.FactoryMapStorageSlotKey;  // int32 factory_map_storage_slot_key = 3;
        if ( h != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(h, b);
        }
        int i = a.FactoryId;  // int32 factory_id = 4;
        if ( i != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(i, b);
        }
        // Field 5 here is the resource item id. In the storage-buy response, field 5 is a UserCost
        // instead, because each message numbers its fields independently.
        int j = a.MakeResourceItemId;  // int32 make_resource_item_id = 5;
        if ( j != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(j, b);
        }
        // Each list element is written as its own field-6 entry with its own header and length
        // prefix rather than as one packed block. A null list writes nothing, and so does an empty
        // one, so the reader cannot tell the two apart.
        scg::List<global::VELROVIK.ShareDataFormat.UserItem> k = a.UsedResourceItemList;  // repeated .FOM.ShareDataFormat.UserItem used_resource_item_list = 6;
        if ( k != null ) {
            scg::List<global::VELROVIK.ShareDataFormat.UserItem> l = k;
            scg::List<global::VELROVIK.ShareDataFormat.UserItem>.Enumerator c = l.GetEnumerator();
            try {
                for (  ; c.MoveNext(); ) {
                    global::VELROVIK.ShareDataFormat.UserItem o = c.Current;
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, b);
                        // Each element gets its own StartSubItem/EndSubItem pair. For a list of
                        // three items this loop therefore emits three separate field-6 records
                        // back to back.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, b);
                        Write(o, b);
                        ProtoBuf.ProtoWriter.EndSubItem(token, b);
                    }
                }
            }
            finally {
                // The enumerator is disposed in the finally block, so it is released even when
                // writing an element throws partway through the list.
                c.Dispose();
            }
        }
        // The changed-item list repeats the used-item pattern under field number 7. Its elements
        // follow all of the field-6 entries, because the first list is written completely before
        // this one starts.
        scg::List<global::VELROVIK.ShareDataFormat.UserItem> p = a.ChangedResourceItemList;  // repeated .FOM.ShareDataFormat.UserItem changed_resource_item_list = 7;
        if ( p != null ) {
            scg::List<global::VELROVIK.ShareDataFormat.UserItem> q = p;
            scg::List<global::VELROVIK.ShareDataFormat.UserItem>.Enumerator e = q.GetEnumerator();
            try {
                for (  ; e.MoveNext(); ) {
                    global::VELROVIK.ShareDataFormat.UserItem r = e.Current;
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, b);
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(r, b);
                        Write(r, b);
                        ProtoBuf.ProtoWriter.EndSubItem(token, b);
                    }
                }
            }
            finally {
                e.Dispose();
            }
        }
        // A zero TimeSpan is omitted. Any other value is written by BclHelpers as a nested
        // length-delimited structure, which is why the header uses WireType.String rather than
        // Variant.
        global::System.TimeSpan s = a.MakeTime;  // TimeSpan make_time = 8;
        if ( s != global::System.TimeSpan.Zero ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, b);
            ProtoBuf.BclHelpers.WriteTimeSpan(s, b);
        }
        // MakeLeftTime uses the same rule, so a left time of exactly zero reaches the reader as a
        // missing field 9 and leaves the target's previous value in place.
        global::System.TimeSpan t = a.MakeLeftTime;  // TimeSpan make_left_time = 9;
        if ( t != global::System.TimeSpan.Zero ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, b);
            ProtoBuf.BclHelpers.WriteTimeSpan(t, b);
        }
    }
    
    /// <summary>
    /// Reads an item-registration result into the given instance. Scalars and TimeSpans overwrite
    /// their properties. List fields append to an existing list, or to a newly created one that is
    /// then attached.
    /// </summary>
    private static global::VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemRegistResponse Read(global::VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemRegistResponse a, ProtoBuf.ProtoReader b) {
        int f;
        while ( (f = b.ReadFieldHeader()) > 0 ) {
            if ( f == 1 ) {
                int g = b.ReadInt32();  // int32 result_number = 1;
                a.ResultNumber = g;
                continue;
            }
            if ( f == 2 ) {
                long h = b.ReadInt64();  // int64 transaction_serial = 2;
                a.TransactionSerial = h;
                continue;
            }
            if ( f == 3 ) {
                int i = b.ReadInt32();  // int32 factory_map_storage_slot_key = 3;
                a.FactoryMapStorageSlotKey = i;
                continue;
            }
            if ( f == 4 ) {
                int j = b.ReadInt32();  // int32 factory_id = 4;
                a.FactoryId = j;
                continue;
            }
            if ( f == 5 ) {
                int k = b.ReadInt32();  // int32 make_resource_item_id = 5;
                a.MakeResourceItemId = k;
                continue;
            }
            if ( f == 6 ) {
                // l starts as the instance's current list and m remembers that original reference.
                // If there is no list yet, l becomes a fresh one, and the comparison after the
                // loop detects this by reference.
                scg::List<global::VELROVIK.ShareDataFormat.UserItem> l = a.UsedResourceItemList;  // repeated .FOM.ShareDataFormat.UserItem used_resource_item_list = 6;
                scg::List<global::VELROVIK.ShareDataFormat.UserItem> m = l;
                if ( l == null ) {
                    l = new scg::List<global::VELROVIK.ShareDataFormat.UserItem>();
                }
                // The field number is captured so TryReadFieldHeader can keep consuming headers
                // only while they repeat field 6. A header for any other field is left unread for
                // the outer loop.
                int n = b.FieldNumber;
                do {
                    scg::List<global::VELROVIK.ShareDataFormat.UserItem> o = l;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
                    // Each element is read with a null instance, so every entry comes from the
                    // nested Read as its own object instead of being merged into an existing item.
                    global::VELROVIK.ShareDataFormat.UserItem p = Read((global::VELROVIK.ShareDataFormat.UserItem)null, b);
                    ProtoBuf.ProtoReader.EndSubItem(token, b);
                    o.Add(p);
                } while ( b.TryReadFieldHeader(n) );
                // This decides whether the list must be attached to the instance. With an existing
                // list, m == l, so m becomes null and nothing is assigned because the items were
                // appended in place. With no list, m is null and l is new, so m becomes l and the
                // new list is assigned.
                m = m == l ? null : l;
                if ( m != null ) {
                        // If field-6 records are split by other fields, this branch runs once per
                        // run. Every run after the first finds the list already attached and
                        // appends to it.
                        a.UsedResourceItemList = m;
                }
                continue;
            }
            if ( f == 7 ) {
                // The roles of the two names are swapped compared with field 6. Here m is the
                // working list and l holds the original reference.
                scg::List<global::VELROVIK.ShareDataFormat.UserItem> m = a.ChangedResourceItemList;  // repeated .FOM.ShareDataFormat.UserItem changed_resource_item_list = 7;
                scg::List<global::VELROVIK.ShareDataFormat.UserItem> l = m;
                if ( m == null ) {
                    m = new scg::List<global::VELROVIK.ShareDataFormat.UserItem>();
                }
                int n = b.FieldNumber;
                do {
                    scg::List<global::VELROVIK.ShareDataFormat.UserItem> o = m;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
                    global::VELROVIK.ShareDataFormat.UserItem p = Read((global::VELROVIK.ShareDataFormat.UserItem)null, b);
                    ProtoBuf.ProtoReader.EndSubItem(token, b);
                    o.Add(p);
                } while ( b.TryReadFieldHeader(n) );
                // Same reference test as for field 6. When ChangedResourceItemList was null, a new
                // list is created and assigned here; otherwise items are appended in place and no
                // assignment happens.
                l = l == m ? null : m;
                if ( l != null ) {
                        a.ChangedResourceItemList = l;
                }
                continue;
            }
            if ( f == 8 ) {
                // BclHelpers decodes the nested TimeSpan block written by WriteTimeSpan. If field
                // 8 is absent, MakeTime keeps whatever value the target already had.
                global::System.TimeSpan q = ProtoBuf.BclHelpers.ReadTimeSpan(b);  // TimeSpan make_time = 8;
                a.MakeTime = q;
                continue;
            }
            if ( f == 9 ) {
                global::System.TimeSpan r = ProtoBuf.BclHelpers.ReadTimeSpan(b);  // TimeSpan make_left_time = 9;
                a.MakeLeftTime = r;
                continue;
            }
            // Unknown fields are skipped here, just as in the other readers.
            b.SkipField();
        }
        return a;
    }

    /// <summary>
    /// Writes an item-acquire result. Its two UserItem fields are checked for null and left out
    /// entirely when missing, unlike the UserCost fields, which are always written.
    /// </summary>
    private static void Write(VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemAcquireResponse a, ProtoBuf.ProtoWriter b) {
        int f = a.ResultNumber;  // int32 result_number = 1;
        if ( f != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(f, b);
        }
        long g = a.TransactionSerial;  // int64 transaction_serial = 2;
        if ( g != 0L ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt64(g, b);
        }
        int h = a.FactoryMapStorageSlotKey;  // int32 factory_map_storage_slot_key = 3;
        if ( h != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(h, b);
        }
        int i = a.FactoryId;  // int32 factory_id = 4;
        if ( i != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(i, b);
        }
        global::VELROVIK.ShareDataFormat.UserItem j = a.AcquireResourceItem;  // .FOM.ShareDataFormat.UserItem acquire_resource_item = 5;
        // With AcquireResourceItem null, no field 5 header is written, so the reader keeps the
        // target's own AcquireResourceItem instead of clearing it.
        if ( j != null ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
            // The item instance, not null, is passed to StartSubItem here, whereas the UserCost
            // fields pass null to StartSubItem.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(j, b);
            Write(j, b);
            ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
        global::VELROVIK.ShareDataFormat.UserItem k = a.ChangedResourceItem;  // .FOM.ShareDataFormat.UserItem changed_resource_item = 6;
        if ( k != null ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, b);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(k, b);
            Write(k, b);
            ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
    }
    
    /// <summary>
    /// Reads an item-acquire result into the given instance. Nested items are read into the
    /// instance's existing UserItem values when it has them.
    /// </summary>
    private static global::VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemAcquireResponse Read(global::VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemAcquireResponse a, ProtoBuf.ProtoReader b) {
        int f;
        while ( (f = b.ReadFieldHeader()) > 0 ) {
            if ( f == 1 ) {
                int g = b.ReadInt32();  // int32 result_number = 1;
                a.ResultNumber = g;
                continue;
            }
            if ( f == 2 ) {
                long h = b.ReadInt64();  // int64 transaction_serial = 2;
                a.TransactionSerial = h;
                continue;
            }
            if ( f == 3 ) {
                int i = b.ReadInt32();  // int32 factory_map_storage_slot_key = 3;
                a.FactoryMapStorageSlotKey = i;
                continue;
            }
            if ( f == 4 ) {
                int j = b.ReadInt32();  // int32 factory_id = 4;
                a.FactoryId = j;
                continue;
            }
            if ( f == 5 ) {
                global::VELROVIK.ShareDataFormat.UserItem k = a.AcquireResourceItem;  // .FOM.ShareDataFormat.UserItem acquire_resource_item = 5;
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
                // The existing item is passed to the nested Read so it can be filled in place.
                // When the property is null, the nested Read receives null and is expected to
                // produce the object.
                global::VELROVIK.ShareDataFormat.UserItem l = Read(k, b);
                ProtoBuf.ProtoReader.EndSubItem(token, b);
                global::VELROVIK.ShareDataFormat.UserItem q = l;
                // The result is assigned only when non-null, so a null return leaves the previous
                // AcquireResourceItem untouched rather than clearing it.
                if ( q != null ) {
                    a.AcquireResourceItem = q;
                }
                continue;
            }
            if ( f == 6 ) {
                global::VELROVIK.ShareDataFormat.UserItem m = a.ChangedResourceItem;  // .FOM.ShareDataFormat.UserItem changed_resource_item = 6;
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
                global::VELROVIK.ShareDataFormat.UserItem n = Read(m, b);
                ProtoBuf.ProtoReader.EndSubItem(token, b);
                global::VELROVIK.ShareDataFormat.UserItem r = n;
                // Same non-null rule for ChangedResourceItem; a null result from the nested Read
                // keeps the instance's current item.
                if ( r != null ) {
                    a.ChangedResourceItem = r;
                }
                continue;
            }
            b.SkipField();
        }
        return a;
    }

    /// <summary>
    /// Writes the result of finishing an item with cash. Its layout is the registration's leading
    /// five scalars followed by two always-written UserCost blocks. UsedCurrency and
    /// ChangedCurrency sit at fields 6 and 7 here but at 5 and 6 in the storage-buy response.
    /// </summary>
    private static void Write(VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemCompleteWithCashResponse a, ProtoBuf.ProtoWriter b) {
        int f = a.ResultNumber;  // int32 result_number = 1;
        if ( f != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(f, b);
        }
        long g = a.TransactionSerial;  // int64 transaction_serial = 2;
        if ( g != 0L ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt64(g, b);
        }
        int h = a.FactoryMapStorageSlotKey;  // int32 factory_map_storage_slot_key = 3;
        if ( h != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(h, b);
        }
        int i = a.FactoryId;  // int32 factory_id = 4;
        if ( i != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(i, b);
        }
        int j = a.MakeResourceItemId;  // int32 make_resource_item_id = 5;
        if ( j != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(j, b);
        }
        global::VELROVIK.ShareDataFormat.UserCost k = a.UsedCurrency;  // .FOM.ShareDataFormat.UserCost used_currency = 6;
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, b);
        // As in the storage-buy writer, StartSubItem gets null and no null or default check guards
        // the UserCost, so fields 6 and 7 always appear on the wire.
        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, b);
        Write(k, b);
        ProtoBuf.ProtoWriter.EndSubItem(token, b);
        global::VELROVIK.ShareDataFormat.UserCost l = a.ChangedCurrency;  // .FOM.ShareDataFormat.UserCost changed_currency = 7;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, b);
        token = ProtoBuf.ProtoWriter.StartSubItem(null, b);
        Write(l, b);
        ProtoBuf.ProtoWriter.EndSubItem(token, b);
        // A zero decrease is omitted, so the reader cannot distinguish "no time removed" from a
        // sender that never set the field.
        global::System.TimeSpan m = a.DecreasedMakeTime;  // TimeSpan decreased_make_time = 8;
        if ( m != global::System.TimeSpan.Zero ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, b);
            ProtoBuf.BclHelpers.WriteTimeSpan(m, b);
        }
    }
    
    /// <summary>
    /// Reads a cash-completion result into the given instance. Field numbers 6 and 7 map to the
    /// currency blocks and 8 to the TimeSpan, matching the writer above.
    /// </summary>
    private static global::VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemCompleteWithCashResponse Read(global::VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemCompleteWithCashResponse a, ProtoBuf.ProtoReader b) {
        int f;
        while ( (f = b.ReadFieldHeader()) > 0 ) {
            if ( f == 1 ) {
                int g = b.ReadInt32();  // int32 result_number = 1;
                a.ResultNumber = g;
                continue;
            }
            if ( f == 2 ) {
                long h = b.ReadInt64();  // int64 transaction_serial = 2;
                a.TransactionSerial = h;
                continue;
            }
            if ( f == 3 ) {
                int i = b.ReadInt32();  // int32 factory_map_storage_slot_key = 3;
                a.FactoryMapStorageSlotKey = i;
                continue;
            }
            if ( f == 4 ) {
                int j = b.ReadInt32();  // int32 factory_id = 4;
                a.FactoryId = j;
                continue;
            }
            if ( f == 5 ) {
                int k = b.ReadInt32();  // int32 make_resource_item_id = 5;
                a.MakeResourceItemId = k;
                continue;
            }
            if ( f == 6 ) {
                global::VELROVIK.ShareDataFormat.UserCost l = a.UsedCurrency;  // .FOM.ShareDataFormat.UserCost used_currency = 6;
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
                // The current UsedCurrency goes into the nested Read and its return value is
                // stored unconditionally, as in the storage-buy reader.
                global::VELROVIK.ShareDataFormat.UserCost m = Read(l, b);
                ProtoBuf.ProtoReader.EndSubItem(token, b);
                global::VELROVIK.ShareDataFormat.UserCost q = m;
                a.UsedCurrency = q;
                continue;
            }
            if ( f == 7 ) {
                global::VELROVIK.ShareDataFormat.UserCost n = a.ChangedCurrency;  // .FOM.ShareDataFormat.UserCost changed_currency = 7;
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
                global::VELROVIK.ShareDataFormat.UserCost o = Read(n, b);
                ProtoBuf.ProtoReader.EndSubItem(token, b);
                global::VELROVIK.ShareDataFormat.UserCost r = o;
                a.ChangedCurrency = r;
                continue;
            }
            if ( f == 8 ) {
                global::System.TimeSpan p = ProtoBuf.BclHelpers.ReadTimeSpan(b);  // TimeSpan decreased_make_time = 8;
                a.DecreasedMakeTime = p;
                continue;
            }
            b.SkipField();
        }
        return a;
    }

    /// <summary>
    /// Writes a town-hall move result. Unlike the house, factory and deco moves, it has no id
    /// field, so is_reverse is field 3 here and every later field number is one lower.
    /// </summary>
    private static void Write(VELROVIK.ClientServerPacket.ToClient.TownHallMoveOnMapResponse a, ProtoBuf.ProtoWriter b) {
        int c = a.ResultNumber;  // int32 result_number = 1;
        if ( c != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(c, b);
        }
        long d = a.TransactionSerial;  // int64 transaction_serial = 2;
        if ( d != 0L ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt64(d, b);
        }
        // False is omitted, so only a reversed move puts field 3 on the wire.
        bool e = a.IsReverse;  // bool is_reverse = 3;
        if ( e != false ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteBoolean(e, b);
        }
        // Map index 0 is omitted like any zero scalar, so a move to or from index 0 reaches the
        // reader as an absent field. The target then keeps its own value.
        int f = a.PrevMapIndex;  // int32 prev_map_index = 4;
        if ( f != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(f, b);
        }
        int g = a.ChangedMapIndex;  // int32 changed_map_index = 5;
        if ( g != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(g, b);
        }
    }
    
    /// <summary>
    /// Reads a town-hall move result into the given instance. Since the writer skips defaults, the
    /// instance should start with zero and false values if absent fields are to mean 0 and false.
    /// </summary>
    private static global::VELROVIK.ClientServerPacket.ToClient.TownHallMoveOnMapResponse Read(global::VELROVIK.ClientServerPacket.ToClient.TownHallMoveOnMapResponse a, ProtoBuf.ProtoReader b) {
        int c;
        while ( (c = b.ReadFieldHeader()) > 0 ) {
            if ( c == 1 ) {
                int d = b.ReadInt32();  // int32 result_number = 1;
                a.ResultNumber = d;
                continue;
            }
            if ( c == 2 ) {
                long e = b.ReadInt64();  // int64 transaction_serial = 2;
                a.TransactionSerial = e;
                continue;
            }
            if ( c == 3 ) {
                // ReadBoolean decodes the varint written by WriteBoolean; only present fields are
                // assigned, so a previously true IsReverse is not cleared when field 3 is missing.
                bool f = b.ReadBoolean();  // bool is_reverse = 3;
                a.IsReverse = f;
                continue;
            }
            if ( c == 4 ) {
                int g = b.ReadInt32();  // int32 prev_map_index = 4;
                a.PrevMapIndex = g;
                continue;
            }
            if ( c == 5 ) {
                int h = b.ReadInt32();  // int32 changed_map_index = 5;
                a.ChangedMapIndex = h;
                continue;
            }
            b.SkipField();
        }
        return a;
    }

    /// <summary>
    /// Writes a house move result. Its field layout matches the factory and deco move writers,
    /// differing only in which id property supplies field 3.
    /// </summary>
    private static void Write(VELROVIK.ClientServerPacket.ToClient.HouseMoveOnMapResponse a, ProtoBuf.ProtoWriter b) {
        int c = a.ResultNumber;  // int32 result_number = 1;
        if ( c != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(c, b);
        }
        long d = a.TransactionSerial;  // int64 transaction_serial = 2;
        if ( d != 0L ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt64(d, b);
        }
        // A HouseId of 0 is omitted, so a reader sees no id at all rather than an explicit 0.
        int e = a.HouseId;  // int32 house_id = 3;
        if ( e != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(e, b);
        }
        bool f = a.IsReverse;  // bool is_reverse = 4;
        if ( f != false ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteBoolean(f, b);
        }
        int g = a.PrevMapIndex;  // int32 prev_map_index = 5;
        if ( g != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(g, b);
        }
        int h = a.ChangedMapIndex;  // int32 changed_map_index = 6;
        if ( h != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(h, b);
        }
    }
    
    /// <summary>
    /// Reads a house move result into the given instance. Field 3 is the house id, and is_reverse
    /// and the map indices sit one number higher than in the town-hall reader.
    /// </summary>
    private static global::VELROVIK.ClientServerPacket.ToClient.HouseMoveOnMapResponse Read(global::VELROVIK.ClientServerPacket.ToClient.HouseMoveOnMapResponse a, ProtoBuf.ProtoReader b) {
        int c;
        while ( (c = b.ReadFieldHeader()) > 0 ) {
            if ( c == 1 ) {
                int d = b.ReadInt32();  // int32 result_number = 1;
                a.ResultNumber = d;
                continue;
            }
            if ( c == 2 ) {
                long e = b.ReadInt64();  // int64 transaction_serial = 2;
                a.TransactionSerial = e;
                continue;
            }
            if ( c == 3 ) {
                int f = b.ReadInt32();  // int32 house_id = 3;
                a.HouseId = f;
                continue;
            }
            if ( c == 4 ) {
                bool g = b.ReadBoolean();  // bool is_reverse = 4;
                a.IsReverse = g;
                continue;
            }
            if ( c == 5 ) {
                int h = b.ReadInt32();  // int32 prev_map_index = 5;
                a.PrevMapIndex = h;
                continue;
            }
            if ( c == 6 ) {
                int i = b.ReadInt32();  // int32 changed_map_index = 6;
                a.ChangedMapIndex = i;
                continue;
            }
            // Fields outside 1 to 6 are skipped, so extra data in a house move response does not
            // stop parsing.
            b.SkipField();
        }
        return a;
    }

    /// <summary>
    /// Writes a factory move result. It uses the same six-field layout as the house and deco
    /// writers, with FactoryId at field 3.
    /// </summary>
    private static void Write(VELROVIK.ClientServerPacket.ToClient.FactoryMoveOnMapResponse a, ProtoBuf.ProtoWriter b) {
        int c = a.ResultNumber;  // int32 result_number = 1;
        if ( c != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(c, b);
        }
        long d = a.TransactionSerial;  // int64 transaction_serial = 2;
        if ( d != 0L ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt64(d, b);
        }
        int e = a.FactoryId;  // int32 factory_id = 3;
        if ( e != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(e, b);
        }
        bool f = a.IsReverse;  // bool is_reverse = 4;
        if ( f != false ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteBoolean(f, b);
        }
        int g = a.PrevMapIndex;  // int32 prev_map_index = 5;
        if ( g != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(g, b);
        }
        // ChangedMapIndex is written last, as field 6, following the ascending order used
        // throughout. The readers do not depend on that order.
        int h = a.ChangedMapIndex;  // int32 changed_map_index = 6;
        if ( h != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(h, b);
        }
    }
    
    /// <summary>
    /// Reads a factory move result into the given instance. It dispatches on the field number held
    /// in c and returns the same instance once the message ends.
    /// </summary>
    private static global::VELROVIK.ClientServerPacket.ToClient.FactoryMoveOnMapResponse Read(global::VELROVIK.ClientServerPacket.ToClient.FactoryMoveOnMapResponse a, ProtoBuf.ProtoReader b) {
        int c;
        while ( (c = b.ReadFieldHeader()) > 0 ) {
            if ( c == 1 ) {
                int d = b.ReadInt32();  // int32 result_number = 1;
                a.ResultNumber = d;
                continue;
            }
            if ( c == 2 ) {
                long e = b.ReadInt64();  // int64 transaction_serial = 2;
                a.TransactionSerial = e;
                continue;
            }
            if ( c == 3 ) {
                int f = b.ReadInt32();  // int32 factory_id = 3;
                a.FactoryId = f;
                continue;
            }
            if ( c == 4 ) {
                bool g = b.ReadBoolean();  // bool is_reverse = 4;
                a.IsReverse = g;
                continue;
            }
            if ( c == 5 ) {
                int h = b.ReadInt32();  // int32 prev_map_index = 5;
                a.PrevMapIndex = h;
                continue;
            }
            if ( c == 6 ) {
                int i = b.ReadInt32();  // int32 changed_map_index = 6;
                a.ChangedMapIndex = i;
                continue;
            }
            b.SkipField();
        }
        return a;
    }

    /// <summary>
    /// Writes a deco move result. It uses the same layout as the other move writers, with DecoId at
    /// field 3.
    /// </summary>
    private static void Write(VELROVIK.ClientServerPacket.ToClient.DecoMoveOnMapResponse a, ProtoBuf.ProtoWriter b) {
        int c = a.ResultNumber;  // int32 result_number = 1;
        if ( c != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(c, b);
        }
        long d = a.TransactionSerial;  // int64 transaction_serial = 2;
        if ( d != 0L ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt64(d, b);
        }
        int e = a.DecoId;  // int32 deco_id = 3;
        if ( e != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(e, b);
        }
        bool f = a.IsReverse;  // bool is_reverse = 4;
        if ( f != false ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteBoolean(f, b);
        }
        // As with the other move responses, zero map indices and a false IsReverse are not
        // transmitted.
        int g = a.PrevMapIndex;  // int32 prev_map_index = 5;
        if ( g != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(g, b);
        }
        int h = a.ChangedMapIndex;  // int32 changed_map_index = 6;
        if ( h != 0 ) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(h, b);
        }
    }
    
    /// <summary>
    /// Reads a deco move result into the given instance, field by field, until the header loop
    /// reaches the end of the current message.
    /// </summary>
    private static global::VELROVIK.ClientServerPacket.ToClient.DecoMoveOnMapResponse Read(global::VELROVIK.ClientServerPacket.ToClient.DecoMoveOnMapResponse a, ProtoBuf.ProtoReader b) {
        int c;
        while ( (c = b.ReadFieldHeader()) > 0 ) {
            if ( c == 1 ) {
                int d = b.ReadInt32();  // int32 result_number = 1;
                a.ResultNumber = d;
                continue;
            }
            if ( c == 2 ) {
                long e = b.ReadInt64();  // int64 transaction_serial = 2;
                a.TransactionSerial = e;
                continue;
            }
            if ( c == 3 ) {
                int f = b.ReadInt32();  // int32 deco_id = 3;
                a.DecoId = f;
                continue;
            }
            if ( c == 4 ) {
                bool g = b.ReadBoolean();  // bool is_reverse = 4;
                a.IsReverse = g;
                continue;
            }
            if ( c == 5 ) {
                int h = b.ReadInt32();  // int32 prev_map_index = 5;
                a.PrevMapIndex = h;
                continue;
            }
            if ( c == 6 ) {
                int i = b.ReadInt32();  // int32 changed_map_index = 6;
                a.ChangedMapIndex = i;
                continue;
            }
            // Unknown fields are skipped so that a newer sender's extra fields are ignored.
            b.SkipField();
        }
        return a;
    }
}

#endregion


#pragma warning restore 1591, 0612, 3021
