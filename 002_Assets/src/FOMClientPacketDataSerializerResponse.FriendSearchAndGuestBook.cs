public sealed partial class FOMClientPacketDataSerializerResponse : global::ProtoBuf.Meta.TypeModel
{
  /// <summary>
  /// Fills a ResourceItemSellResponse from the reader and returns the same instance it was given.
  /// It reads fields 1 and 2 as scalars and fields 3 to 5 as nested messages. Any field missing
  /// from the stream keeps whatever value the instance already had, so callers can pass a fresh
  /// object or one they want to merge into.
  /// </summary>
  private static global::VELROVIK.ClientServerPacket.ToClient.ResourceItemSellResponse Read(global::VELROVIK.ClientServerPacket.ToClient.ResourceItemSellResponse instance, global::ProtoBuf.ProtoReader source)
  {
    int fieldNumber;
    // ReadFieldHeader yields 0 once the current message or sub-item is used up, which ends the
    // loop. Fields may arrive in any order and may repeat. For a repeated scalar field the later
    // value wins, since each case simply overwrites the property.
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          instance.ResultNumber = source.ReadInt32();
          continue;
        case 2:
          instance.TransactionSerial = source.ReadInt64();
          continue;
        case 3:
          // The currency object already on the instance is passed into the nested Read, so a
          // second field 3 in the same stream merges into that object instead of starting over.
          VELROVIK.ShareDataFormat.UserCost userCost1 = instance.AcquireCurrency;
          // StartSubItem must be matched by EndSubItem with the same token. Between them the
          // nested Read sees only the length-delimited bytes of this field, so its own header loop
          // stops at the sub-message end rather than consuming the parent's later fields.
          ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          VELROVIK.ShareDataFormat.UserCost other1 = Read(userCost1, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token1, source);
          VELROVIK.ShareDataFormat.UserCost userCost2 = other1;
          // Unlike field 5 below, the result is assigned even when it is null, so whatever the
          // nested Read returns replaces AcquireCurrency outright.
          instance.AcquireCurrency = userCost2;
          continue;
        case 4:
          VELROVIK.ShareDataFormat.UserCost userCost3 = instance.ChangedCurrency;
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          VELROVIK.ShareDataFormat.UserCost other2 = Read(userCost3, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          VELROVIK.ShareDataFormat.UserCost userCost4 = other2;
          instance.ChangedCurrency = userCost4;
          continue;
        case 5:
          // Same merge pattern as fields 3 and 4, but here the read result is stored only when it
          // is non-null. A null result therefore leaves the existing ResourceItem in place rather
          // than clearing it.
          VELROVIK.ShareDataFormat.UserItem userItem1 = instance.ResourceItem;
          ProtoBuf.SubItemToken token3 = ProtoBuf.ProtoReader.StartSubItem(source);
          VELROVIK.ShareDataFormat.UserItem other3 = Read(userItem1, source);
          ProtoBuf.ProtoReader.EndSubItem(token3, source);
          VELROVIK.ShareDataFormat.UserItem userItem2 = other3;
          if (userItem2 != null)
          {
            instance.ResourceItem = userItem2;
            continue;
          }
          continue;
        default:
          // Unknown field numbers are skipped by wire type instead of failing. A sender that adds
          // fields this reader does not handle can still be read; those values are simply dropped.
          source.SkipField();
          continue;
      }
    }
    return instance;
  }

  /// <summary>
  /// Writes a TownHallSelectUidResponse as up to three varint fields. Each field is written only
  /// when its value is non-zero, and the reader leaves absent fields at their defaults. For
  /// example, ResultNumber 0, TransactionSerial 5 and TownHallUid 0 produce just the bytes 0x10
  /// 0x05: header (2 &lt;&lt; 3 | 0) followed by the varint 5.
  /// </summary>
  private static void Write(global::VELROVIK.ClientServerPacket.ToClient.TownHallSelectUidResponse instance, global::ProtoBuf.ProtoWriter dest)
  {
    int resultNumber = instance.ResultNumber;
    // A zero result is not sent at all. A negative ResultNumber is still sent: as a standard int32
    // varint it is sign-extended and takes ten bytes, so -1 costs eleven bytes including the
    // header.
    if (resultNumber != 0)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, dest);
    }
    long transactionSerial = instance.TransactionSerial;
    if (transactionSerial != 0L)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, dest);
    }
    // Returning early here has the same effect as skipping the field, because TownHallUid is the
    // last field this method writes. Any field added after it would have to be placed above this
    // return.
    int townHallUid = instance.TownHallUid;
    if (townHallUid == 0)
      return;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(townHallUid, dest);
  }

  /// <summary>
  /// Mirrors the Write above field for field. Each of fields 1 to 3 is read as a varint and
  /// overwrites the matching property, and other numbers are skipped.
  /// </summary>
  private static global::VELROVIK.ClientServerPacket.ToClient.TownHallSelectUidResponse Read(global::VELROVIK.ClientServerPacket.ToClient.TownHallSelectUidResponse instance, global::ProtoBuf.ProtoReader source)
  {
    int fieldNumber;
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          instance.ResultNumber = source.ReadInt32();
          continue;
        case 2:
          instance.TransactionSerial = source.ReadInt64();
          continue;
        case 3:
          instance.TownHallUid = source.ReadInt32();
          continue;
        default:
          source.SkipField();
          continue;
      }
    }
    return instance;
  }

  /// <summary>
  /// Writes the scalar fields 1 and 2 only when non-zero. It then writes field 3 as a nested
  /// currency message and field 4 once per reward slot. Field numbers ascend in write order,
  /// matching the case order in the Read below.
  /// </summary>
  private static void Write(global::VELROVIK.ClientServerPacket.ToClient.HouseSetShopBuyResponse instance, global::ProtoBuf.ProtoWriter dest)
  {
    int resultNumber = instance.ResultNumber;
    if (resultNumber != 0)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, dest);
    }
    long transactionSerial = instance.TransactionSerial;
    if (transactionSerial != 0L)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, dest);
    }
    // ChangedCurrency is written with no null or zero check. So field 3, header byte 0x1A (3 << 3
    // | 2), is emitted on every call, whatever the nested Write then puts inside it.
    global::VELROVIK.ShareDataFormat.UserCost changedCurrency = instance.ChangedCurrency;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
    // A single nested message passes null as the sub-item object, while list elements below pass
    // the element itself. The token returned here must be handed back to EndSubItem so the writer
    // can close the length-delimited block.
    ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) null, dest);
    Write(changedCurrency, dest);
    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
    // A null list writes nothing for field 4, and so does an empty list because its loop never
    // runs. The reader cannot tell these two cases apart and leaves the property as it was.
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserRewardSlot> userRewardSlotList = instance.UserRewardSlotList;
    if (userRewardSlotList == null)
      return;
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserRewardSlot> slot = userRewardSlotList;
    using (System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserRewardSlot>.Enumerator enumerator = slot.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        global::VELROVIK.ShareDataFormat.UserRewardSlot current = enumerator.Current;
        // Each element gets its own field 4 header (byte 0x22) and its own length-prefixed block;
        // the list is not packed. Three slots therefore appear as three separate field 4 entries,
        // which the reader's do/while collects back into one list.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
        // The token variable declared for field 3 is reused here. That is sound because each
        // StartSubItem is closed by its EndSubItem before the next one opens.
        token = global::ProtoBuf.ProtoWriter.StartSubItem((object) current, dest);
        Write(current, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
    }
  }

  /// <summary>
  /// Reads the packet Written above. Field 3 merges into the existing ChangedCurrency, and field 4
  /// gathers reward slots into a list, appending to any list the instance already holds.
  /// </summary>
  private static global::VELROVIK.ClientServerPacket.ToClient.HouseSetShopBuyResponse Read(global::VELROVIK.ClientServerPacket.ToClient.HouseSetShopBuyResponse instance, global::ProtoBuf.ProtoReader source)
  {
    int fieldNumber;
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          instance.ResultNumber = source.ReadInt32();
          continue;
        case 2:
          instance.TransactionSerial = source.ReadInt64();
          continue;
        case 3:
          VELROVIK.ShareDataFormat.UserCost userCost1 = instance.ChangedCurrency;
          ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          VELROVIK.ShareDataFormat.UserCost other1 = Read(userCost1, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token1, source);
          VELROVIK.ShareDataFormat.UserCost userCost2 = other1;
          instance.ChangedCurrency = userCost2;
          continue;
        case 4:
          // list2 keeps the original reference, so the code after the loop can tell whether a new
          // list had to be created.
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserRewardSlot> list1 = instance.UserRewardSlotList;
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserRewardSlot> list2 = list1;
          // When the instance has no list yet, a new one is made. Otherwise elements are appended
          // to the existing list in place, so an instance that already holds 2 slots and reads 3
          // more ends with 5.
          if (list1 == null)
            list1 = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserRewardSlot>();
          // The current field number is saved because TryReadFieldHeader needs it to accept only
          // the headers that repeat this same field.
          fieldNumber = source.FieldNumber;
          do
          {
            System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserRewardSlot> collection = list1;
            ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            // Each element is read with null as the existing value, so no earlier object is merged
            // into; the nested Read's result is added as a new entry.
            VELROVIK.ShareDataFormat.UserRewardSlot other2 = Read((VELROVIK.ShareDataFormat.UserRewardSlot) null, source);
            global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
            collection.Add(other2);
          }
          while (source.TryReadFieldHeader(fieldNumber));
          // If the existing list was reused, it already holds the new elements, so the assignment
          // is skipped by turning the result into null. Only a newly created list needs to be
          // stored on the instance.
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserRewardSlot> userRewardSlotList = list2 == list1 ? (System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserRewardSlot>) null : list1;
          if (userRewardSlotList != null)
          {
            instance.UserRewardSlotList = userRewardSlotList;
            continue;
          }
          continue;
        default:
          source.SkipField();
          continue;
      }
    }
    return instance;
  }

  /// <summary>
  /// The packet carries only a result code and a transaction serial, each omitted when zero. With
  /// both values zero the method writes no bytes, and the reader then returns the instance
  /// unchanged.
  /// </summary>
  private static void Write(global::VELROVIK.ClientServerPacket.ToClient.UserDeviceMiscResponse instance, global::ProtoBuf.ProtoWriter dest)
  {
    int resultNumber = instance.ResultNumber;
    if (resultNumber != 0)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, dest);
    }
    long transactionSerial = instance.TransactionSerial;
    if (transactionSerial == 0L)
      return;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, dest);
  }

  /// <summary>
  /// Reads back the two varint fields. Any other field number is skipped, so this reader also
  /// accepts larger packets that share fields 1 and 2.
  /// </summary>
  private static global::VELROVIK.ClientServerPacket.ToClient.UserDeviceMiscResponse Read(global::VELROVIK.ClientServerPacket.ToClient.UserDeviceMiscResponse instance, global::ProtoBuf.ProtoReader source)
  {
    int fieldNumber;
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          int num1 = source.ReadInt32();
          instance.ResultNumber = num1;
          continue;
        case 2:
          long num2 = source.ReadInt64();
          instance.TransactionSerial = num2;
          continue;
        default:
          source.SkipField();
          continue;
      }
    }
    return instance;
  }

  /// <summary>
  /// No transaction serial is written here; field 2 carries the friend entries instead, one
  /// length-delimited sub-message per element. Each scalar and list field number must stay
  /// identical in this Write and the Read below.
  /// </summary>
  private static void Write(global::VELROVIK.ClientServerPacket.ToClient.FriendUserMyFriendResponse instance, global::ProtoBuf.ProtoWriter dest)
  {
    int resultNumber = instance.ResultNumber;
    if (resultNumber != 0)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, dest);
    }
    // A null list and an empty list both leave field 2 out of the output entirely.
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFriendMyFriendList> myFriendList = instance.MyFriendList;
    if (myFriendList == null)
      return;
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFriendMyFriendList> list = myFriendList;
    using (System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFriendMyFriendList>.Enumerator enumerator = list.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        global::VELROVIK.ShareDataFormat.UserFriendMyFriendList current = enumerator.Current;
        // Header 0x12 (2 << 3 | 2) is written once per friend entry. The entries are not packed
        // into one block.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
        ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) current, dest);
        Write(current, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
    }
  }

  /// <summary>
  /// Uses the same list-gathering pattern as the reward slot reader: it reuses or creates the list,
  /// reads consecutive field 2 entries in the do/while, and assigns the list only when it is new.
  /// </summary>
  private static global::VELROVIK.ClientServerPacket.ToClient.FriendUserMyFriendResponse Read(global::VELROVIK.ClientServerPacket.ToClient.FriendUserMyFriendResponse instance, global::ProtoBuf.ProtoReader source)
  {
    int fieldNumber;
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          int num = source.ReadInt32();
          instance.ResultNumber = num;
          continue;
        case 2:
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendMyFriendList> list1 = instance.MyFriendList;
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendMyFriendList> list2 = list1;
          if (list1 == null)
            list1 = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendMyFriendList>();
          // fieldNumber is reused to hold 2 for TryReadFieldHeader. The outer while reassigns it
          // from ReadFieldHeader on its next pass.
          fieldNumber = source.FieldNumber;
          do
          {
            System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendMyFriendList> collection = list1;
            ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            VELROVIK.ShareDataFormat.UserFriendMyFriendList other = Read((VELROVIK.ShareDataFormat.UserFriendMyFriendList) null, source);
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
            collection.Add(other);
          }
          while (source.TryReadFieldHeader(fieldNumber));
          // Identity comparison, not content comparison: a reused list is never reassigned, even
          // though it now holds extra entries.
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendMyFriendList> friendMyFriendList = list2 == list1 ? (System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendMyFriendList>) null : list1;
          if (friendMyFriendList != null)
          {
            instance.MyFriendList = friendMyFriendList;
            continue;
          }
          continue;
        default:
          source.SkipField();
          continue;
      }
    }
    return instance;
  }

  /// <summary>
  /// Same layout as the friend list response: an optional result code in field 1, then one field 2
  /// sub-message per search entry.
  /// </summary>
  private static void Write(global::VELROVIK.ClientServerPacket.ToClient.FriendUserSearchResponse instance, global::ProtoBuf.ProtoWriter dest)
  {
    int resultNumber = instance.ResultNumber;
    if (resultNumber != 0)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, dest);
    }
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFriendSearchList> friendSearchList = instance.FriendSearchList;
    if (friendSearchList == null)
      return;
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFriendSearchList> list = friendSearchList;
    using (System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFriendSearchList>.Enumerator enumerator = list.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        global::VELROVIK.ShareDataFormat.UserFriendSearchList current = enumerator.Current;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
        ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) current, dest);
        Write(current, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
    }
  }

  /// <summary>
  /// Collects search entries from consecutive field 2 headers into FriendSearchList. It creates
  /// that list only when the instance had none and otherwise appends to it.
  /// </summary>
  private static global::VELROVIK.ClientServerPacket.ToClient.FriendUserSearchResponse Read(global::VELROVIK.ClientServerPacket.ToClient.FriendUserSearchResponse instance, global::ProtoBuf.ProtoReader source)
  {
    int fieldNumber;
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          int num = source.ReadInt32();
          instance.ResultNumber = num;
          continue;
        case 2:
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList> list1 = instance.FriendSearchList;
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList> list2 = list1;
          if (list1 == null)
            list1 = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList>();
          fieldNumber = source.FieldNumber;
          do
          {
            System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList> collection = list1;
            ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            VELROVIK.ShareDataFormat.UserFriendSearchList other = Read((VELROVIK.ShareDataFormat.UserFriendSearchList) null, source);
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
            collection.Add(other);
          }
          while (source.TryReadFieldHeader(fieldNumber));
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList> friendSearchList = list2 == list1 ? (System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList>) null : list1;
          if (friendSearchList != null)
          {
            instance.FriendSearchList = friendSearchList;
            continue;
          }
          continue;
        default:
          source.SkipField();
          continue;
      }
    }
    return instance;
  }

  /// <summary>
  /// Produces the same wire layout as FriendUserSearchResponse, with field 1 for the result and
  /// repeated field 2 for search entries. Bytes written for one type can therefore be parsed by the
  /// other's reader.
  /// </summary>
  private static void Write(global::VELROVIK.ClientServerPacket.ToClient.FriendUserSearchNominationResponse instance, global::ProtoBuf.ProtoWriter dest)
  {
    int resultNumber = instance.ResultNumber;
    if (resultNumber != 0)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, dest);
    }
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFriendSearchList> friendSearchList = instance.FriendSearchList;
    if (friendSearchList == null)
      return;
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFriendSearchList> list = friendSearchList;
    using (System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFriendSearchList>.Enumerator enumerator = list.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        global::VELROVIK.ShareDataFormat.UserFriendSearchList current = enumerator.Current;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
        ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) current, dest);
        Write(current, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
    }
  }

  /// <summary>
  /// Matches the Write above. Field 2 entries are read with a null seed and appended, and unknown
  /// fields are skipped.
  /// </summary>
  private static global::VELROVIK.ClientServerPacket.ToClient.FriendUserSearchNominationResponse Read(global::VELROVIK.ClientServerPacket.ToClient.FriendUserSearchNominationResponse instance, global::ProtoBuf.ProtoReader source)
  {
    int fieldNumber;
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          int num = source.ReadInt32();
          instance.ResultNumber = num;
          continue;
        case 2:
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList> list1 = instance.FriendSearchList;
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList> list2 = list1;
          if (list1 == null)
            list1 = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList>();
          fieldNumber = source.FieldNumber;
          do
          {
            System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList> collection = list1;
            ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            VELROVIK.ShareDataFormat.UserFriendSearchList other = Read((VELROVIK.ShareDataFormat.UserFriendSearchList) null, source);
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
            collection.Add(other);
          }
          while (source.TryReadFieldHeader(fieldNumber));
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList> friendSearchList = list2 == list1 ? (System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList>) null : list1;
          if (friendSearchList != null)
          {
            instance.FriendSearchList = friendSearchList;
            continue;
          }
          continue;
        default:
          source.SkipField();
          continue;
      }
    }
    return instance;
  }

  /// <summary>
  /// Sends the town data as an opaque byte array in field 2 rather than as a nested message, so its
  /// contents are not checked here. The UserTownInfomation writer at the end of this class is a
  /// separate path.
  /// </summary>
  private static void Write(global::VELROVIK.ClientServerPacket.ToClient.FriendUserTownInfoResponse instance, global::ProtoBuf.ProtoWriter dest)
  {
    int resultNumber = instance.ResultNumber;
    if (resultNumber != 0)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, dest);
    }
    // A null array omits field 2. An empty non-null array is still written, as header 0x12
    // followed by length 0.
    byte[] townInfomationBytes = instance.UserTownInfomationBytes;
    if (townInfomationBytes == null)
      return;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
    global::ProtoBuf.ProtoWriter.WriteBytes(townInfomationBytes, dest);
  }

  /// <summary>
  /// Reads the result code and the raw town bytes. The byte field goes through AppendBytes instead
  /// of a plain read.
  /// </summary>
  private static global::VELROVIK.ClientServerPacket.ToClient.FriendUserTownInfoResponse Read(global::VELROVIK.ClientServerPacket.ToClient.FriendUserTownInfoResponse instance, global::ProtoBuf.ProtoReader source)
  {
    int fieldNumber;
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          int num = source.ReadInt32();
          instance.ResultNumber = num;
          continue;
        case 2:
          byte[] to = instance.UserTownInfomationBytes;
          global::ProtoBuf.ProtoReader source1 = source;
          // AppendBytes adds the field's bytes to the end of the array passed in. If
          // UserTownInfomationBytes already holds data, or field 2 appears twice, the result is
          // the concatenation: 4 existing bytes plus a 6-byte field gives a 10-byte array.
          byte[] numArray = global::ProtoBuf.ProtoReader.AppendBytes(to, source1);
          if (numArray != null)
          {
            instance.UserTownInfomationBytes = numArray;
            continue;
          }
          continue;
        default:
          source.SkipField();
          continue;
      }
    }
    return instance;
  }

  /// <summary>
  /// Writes the result code, then each guest book entry as its own field 2 sub-message. The list
  /// property used here is FriendSearchList, with guest book elements.
  /// </summary>
  private static void Write(global::VELROVIK.ClientServerPacket.ToClient.FriendUserSearchGuestBookResponse instance, global::ProtoBuf.ProtoWriter dest)
  {
    int resultNumber = instance.ResultNumber;
    if (resultNumber != 0)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, dest);
    }
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFriendGuestBookList> friendSearchList = instance.FriendSearchList;
    if (friendSearchList == null)
      return;
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFriendGuestBookList> list = friendSearchList;
    using (System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFriendGuestBookList>.Enumerator enumerator = list.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        global::VELROVIK.ShareDataFormat.UserFriendGuestBookList current = enumerator.Current;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
        ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) current, dest);
        Write(current, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
    }
  }

  /// <summary>
  /// Gathers guest book entries from consecutive field 2 headers into FriendSearchList. It follows
  /// the same reuse-or-create rule as the other list readers.
  /// </summary>
  private static global::VELROVIK.ClientServerPacket.ToClient.FriendUserSearchGuestBookResponse Read(global::VELROVIK.ClientServerPacket.ToClient.FriendUserSearchGuestBookResponse instance, global::ProtoBuf.ProtoReader source)
  {
    int fieldNumber;
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          int num = source.ReadInt32();
          instance.ResultNumber = num;
          continue;
        case 2:
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendGuestBookList> list1 = instance.FriendSearchList;
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendGuestBookList> list2 = list1;
          if (list1 == null)
            list1 = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendGuestBookList>();
          fieldNumber = source.FieldNumber;
          do
          {
            System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendGuestBookList> collection = list1;
            ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            VELROVIK.ShareDataFormat.UserFriendGuestBookList other = Read((VELROVIK.ShareDataFormat.UserFriendGuestBookList) null, source);
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
            collection.Add(other);
          }
          while (source.TryReadFieldHeader(fieldNumber));
          System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendGuestBookList> friendSearchList = list2 == list1 ? (System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendGuestBookList>) null : list1;
          if (friendSearchList != null)
          {
            instance.FriendSearchList = friendSearchList;
            continue;
          }
          continue;
        default:
          source.SkipField();
          continue;
      }
    }
    return instance;
  }

  /// <summary>
  /// Only a result code is sent. When ResultNumber is 0 the output is empty, and the reader then
  /// leaves ResultNumber at whatever the instance held.
  /// </summary>
  private static void Write(global::VELROVIK.ClientServerPacket.ToClient.FriendUserRemoveGuestBookResponse instance, global::ProtoBuf.ProtoWriter dest)
  {
    int resultNumber = instance.ResultNumber;
    if (resultNumber == 0)
      return;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, dest);
  }

  /// <summary>
  /// Reads field 1 and skips everything else. An empty input returns the instance untouched.
  /// </summary>
  private static global::VELROVIK.ClientServerPacket.ToClient.FriendUserRemoveGuestBookResponse Read(global::VELROVIK.ClientServerPacket.ToClient.FriendUserRemoveGuestBookResponse instance, global::ProtoBuf.ProtoReader source)
  {
    int fieldNumber;
    while ((fieldNumber = source.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          int num = source.ReadInt32();
          instance.ResultNumber = num;
          continue;
        default:
          source.SkipField();
          continue;
      }
    }
    return instance;
  }

  /// <summary>
  /// Writes a town as eight fields in ascending order: repeated map pieces in 1, factories in 3 and
  /// 4, and houses in 5. The single nested messages in 2, 6, 7 and 8 are written on every call.
  /// </summary>
  private static void Write(global::VELROVIK.ShareDataFormat.UserTownInfomation instance, global::ProtoBuf.ProtoWriter dest)
  {
    // The runtime type must be exactly UserTownInfomation. An instance of a derived type makes
    // ThrowUnexpectedSubtype raise an error instead of being written as its base type.
    if (instance.GetType() != typeof (global::VELROVIK.ShareDataFormat.UserTownInfomation))
      global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::VELROVIK.ShareDataFormat.UserTownInfomation), instance.GetType());
    // A null MapPieces list writes nothing for field 1. Otherwise each piece becomes its own field
    // 1 sub-message with header 0x0A.
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserMapPiece> mapPieces = instance.MapPieces;
    if (mapPieces != null)
    {
      System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserMapPiece> list = mapPieces;
      using (System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserMapPiece>.Enumerator enumerator = list.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          global::VELROVIK.ShareDataFormat.UserMapPiece current = enumerator.Current;
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
          ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) current, dest);
          Write(current, dest);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
    }
    // The wandering merchant house is written with no null check. So field 2 is emitted on every
    // call, between the map pieces and the factory lists.
    global::VELROVIK.ShareDataFormat.UserMerchantWandererHouse merchantWandererHouse = instance.MerchantWandererHouse;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
    ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem((object) null, dest);
    Write(merchantWandererHouse, dest);
    global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
    // Field 3 holds one sub-message per basic factory, field 4 one per placed factory, and field 5
    // one per house. Each list is skipped when null, so a town with no placed factories still
    // emits fields 6 to 8.
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserBasicFactoryData> basicFactories = instance.BasicFactories;
    if (basicFactories != null)
    {
      System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserBasicFactoryData> list = basicFactories;
      using (System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserBasicFactoryData>.Enumerator enumerator = list.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          global::VELROVIK.ShareDataFormat.UserBasicFactoryData current = enumerator.Current;
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
          ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) current, dest);
          Write(current, dest);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
    }
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFactoryOnMap> factoriesOnMap = instance.FactoriesOnMap;
    if (factoriesOnMap != null)
    {
      System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFactoryOnMap> list = factoriesOnMap;
      using (System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserFactoryOnMap>.Enumerator enumerator = list.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          global::VELROVIK.ShareDataFormat.UserFactoryOnMap current = enumerator.Current;
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
          ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) current, dest);
          Write(current, dest);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
    }
    System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserHouseOnMap> housesOnMap = instance.HousesOnMap;
    if (housesOnMap != null)
    {
      System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserHouseOnMap> list = housesOnMap;
      using (System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserHouseOnMap>.Enumerator enumerator = list.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          global::VELROVIK.ShareDataFormat.UserHouseOnMap current = enumerator.Current;
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
          ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) current, dest);
          Write(current, dest);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
    }
    // Town hall data, map size and treasure hall data follow as fields 6, 7 and 8. Like field 2,
    // each of these headers is written on every call.
    global::VELROVIK.ShareDataFormat.UserTownHallData townHallData = instance.TownHallData;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
    ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem((object) null, dest);
    Write(townHallData, dest);
    global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
    // Field 7 header is 0x3A (7 << 3 | 2). Its length prefix is fixed only when EndSubItem runs
    // after the nested Write.
    global::VELROVIK.ShareDataFormat.UserTileSize mapSize = instance.MapSize;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, dest);
    ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem((object) null, dest);
    Write(mapSize, dest);
    global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
    // The last field written; its EndSubItem closes the final nested block for this town.
    global::VELROVIK.ShareDataFormat.UserTreasureHallData treasureHallData = instance.TreasureHallData;
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
    ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoWriter.StartSubItem((object) null, dest);
    Write(treasureHallData, dest);
    global::ProtoBuf.ProtoWriter.EndSubItem(token4, dest);
  }
}
