/*
 * Protobuf-net encoding and decoding for server-to-client response packets about profile changes,
 * map sales, coupons and friend requests. Each Write writes a field header with its tag and wire
 * type, then the value, and leaves out a scalar that equals its type's default. Each Read loops
 * over field headers until the current message ends, stores the known tags onto the instance it
 * was given, skips unknown tags and returns that same instance. Nested messages and list elements
 * are wrapped in length-prefixed sub-items and passed to other Read or Write overloads of this
 * class, chosen by the argument's static type. A repeated field gets one header per element when
 * written; when read, consecutive entries are collected into one list.
 */
using System;

using ProtoBuf;
using ProtoBuf.Meta;

using System.Collections.Generic;

  public
  sealed
  partial
  class FOMClientPacketDataSerializerResponse: TypeModel
  {
		/// <summary>
		/// Fills the given ChangeGenderResponse in place and returns it, so a caller can pass a
		/// fresh object or one that already holds values. Tags absent from the stream leave their
		/// properties unchanged. Tag 1 is ResultNumber, 2 TransactionSerial, 3 ChangedGender and 4
		/// CurrentCash.
		/// </summary>
		static 
		VELROVIK.ClientServerPacket.ToClient.ChangeGenderResponse Read(VELROVIK.ClientServerPacket.ToClient.ChangeGenderResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  // ReadFieldHeader returns 0 at the end of the message or of the current sub-item, which
		  // ends the loop. Any positive value is a field number from the stream.
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          // Unknown tags are skipped rather than rejected, so a sender that adds fields does not
          // break this reader. The skip must consume the field's whole payload, or the next header
          // would be read out of the middle of the data.
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
          case 3:
            {
              // The gender arrives as a plain varint, so it is checked before the cast. Only 1 and
              // 2 pass. Any other value, including 0 or 3, goes to ThrowEnumException, which
              // raises an error instead of storing an undefined enum value.
              var value = reader.ReadInt32();
              switch (value)
              {
                case 1:
                case 2:
                  break;
                default:
                  reader.ThrowEnumException(typeof(VELROVIK.CharacterGender), value);
                  break;
              }
              // The cast runs only after the switch lets the value through. A sender would not
              // normally write a gender of 0 as tag 3, because default values are omitted on
              // write.
              underlyingInstance.ChangedGender = ((VELROVIK.CharacterGender) value);
              break;
            }
          case 4:
            underlyingInstance.CurrentCash = reader.ReadInt32();
            break;
        }

      return underlyingInstance;
    }

		/// <summary>
		/// Writes a ChangePersonalityResponse as four optional varint fields. Each one is emitted
		/// only when it is nonzero. For example, ResultNumber 0 and TransactionSerial 5 produce
		/// only the header byte 0x10 (field 2 shifted left three bits, wire type 0) followed by
		/// 0x05.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.ChangePersonalityResponse instance, ProtoWriter writer)
    {
			
			// Because zero is never written, a reader cannot tell an explicit 0 from a field that
			// was never set. The receiving instance keeps whatever value it already had for that
			// property.
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			// A long goes out as a varint too. The default check still applies, so a serial of 0
			// produces no bytes.
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
			if (instance.ChangedPersonality != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ChangedPersonality, writer);
			}
			if (instance.CurrentCash != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.CurrentCash, writer);
			}
    }

		/// <summary>
		/// Reads the personality response with the same tag layout as the writer above. Unlike the
		/// gender read, tag 3 is stored as a plain int with no range check, so any value the sender
		/// wrote is accepted.
		/// </summary>
		static 
		VELROVIK.ClientServerPacket.ToClient.ChangePersonalityResponse Read(VELROVIK.ClientServerPacket.ToClient.ChangePersonalityResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
          case 3:
            underlyingInstance.ChangedPersonality = reader.ReadInt32();
            break;
          case 4:
            underlyingInstance.CurrentCash = reader.ReadInt32();
            break;
        }

      return underlyingInstance;
    }

		/// <summary>
		/// Writes a self-introduction change. The text at tag 3 uses the length-delimited String
		/// wire type and is skipped only when the reference is null.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse instance, ProtoWriter writer)
    {
			
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
			// The check is a reference comparison against null, not a test for an empty value.
			if (instance.ChangedSelfIntroduce != ((string)(default)))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(instance.ChangedSelfIntroduce, writer);
			}
    }

		static 
		VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse Read(VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
          case 3:
            {
              // ReadString returns the decoded text. The null check means an existing
              // ChangedSelfIntroduce is replaced only by a non-null result.
              var value = reader.ReadString();
              if (value != null)
                underlyingInstance.ChangedSelfIntroduce = value;

              break;
            }
        }

      return underlyingInstance;
    }

		/// <summary>
		/// Writes an avatar change as the two common fields plus six appearance ids at tags 3 to 8.
		/// An id of 0 is omitted, so on read that slot keeps its earlier value rather than being
		/// reset.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.ChangeAvataResponse instance, ProtoWriter writer)
    {
			
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
			if (instance.ChangedHairType != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ChangedHairType, writer);
			}
			if (instance.ChangedFaceType != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ChangedFaceType, writer);
			}
			if (instance.ChangedDressType != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ChangedDressType, writer);
			}
			if (instance.ChangedHatType != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ChangedHatType, writer);
			}
			if (instance.ChangedGlassesType != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ChangedGlassesType, writer);
			}
			if (instance.ChangedWeaponType != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ChangedWeaponType, writer);
			}
    }

		/// <summary>
		/// Reads the avatar response. The tag numbers must stay in step with the writer above,
		/// because a swapped number would silently put, say, the hat id into the glasses property.
		/// </summary>
		static 
		VELROVIK.ClientServerPacket.ToClient.ChangeAvataResponse Read(VELROVIK.ClientServerPacket.ToClient.ChangeAvataResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
          case 3:
            underlyingInstance.ChangedHairType = reader.ReadInt32();
            break;
          case 4:
            underlyingInstance.ChangedFaceType = reader.ReadInt32();
            break;
          case 5:
            underlyingInstance.ChangedDressType = reader.ReadInt32();
            break;
          case 6:
            underlyingInstance.ChangedHatType = reader.ReadInt32();
            break;
          case 7:
            underlyingInstance.ChangedGlassesType = reader.ReadInt32();
            break;
          case 8:
            underlyingInstance.ChangedWeaponType = reader.ReadInt32();
            break;
        }

      return underlyingInstance;
    }

		/// <summary>
		/// This response carries only ResultNumber and TransactionSerial. The reader below handles
		/// the same two tags and skips anything else.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.CouponGetItemResponse instance, ProtoWriter writer)
    {
			
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
    }

		static 
		VELROVIK.ClientServerPacket.ToClient.CouponGetItemResponse Read(VELROVIK.ClientServerPacket.ToClient.CouponGetItemResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
        }

      return underlyingInstance;
    }

		/// <summary>
		/// Writes a tile sale: scalar fields at tags 1 to 4, then two nested currency messages at
		/// tags 5 and 6. The nested messages are written every time, with no default check, unlike
		/// the scalars.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.TileSellFromMapResponse instance, ProtoWriter writer)
    {
			
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
			if (instance.MapIndex != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.MapIndex, writer);
			}
			if (instance.SellTileId != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.SellTileId, writer);
			}
      // Wire type String marks a length-delimited field. StartSubItem reserves space for the
      // length, and EndSubItem fills it in once the nested bytes are known.
      ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
      // The token returned here must be handed back to EndSubItem for the same sub-item. The
      // finally block closes the sub-item however the nested Write exits.
      var token = ProtoWriter.StartSubItem(null, writer);
      try
      {
				// Overload resolution on the property's static type picks the nested Write for the
				// currency message.
				Write(instance.AcquireCurrency, writer);
      }
      finally
      {
        ProtoWriter.EndSubItem(token, writer);
      }
      ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
      // The token variable is reused because the first sub-item is already closed. The two
      // sub-items are sequential, not nested.
      token = ProtoWriter.StartSubItem(null, writer);
      try
      {
				Write(instance.ChangedCurrency, writer);
      }
      finally
      {
        ProtoWriter.EndSubItem(token, writer);
      }
    }

		/// <summary>
		/// Reads a tile sale. For tags 5 and 6 the reader is narrowed to the sub-message's bytes,
		/// and the result of the nested Read replaces the property.
		/// </summary>
		static 
		VELROVIK.ClientServerPacket.ToClient.TileSellFromMapResponse Read(VELROVIK.ClientServerPacket.ToClient.TileSellFromMapResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
          case 3:
            underlyingInstance.MapIndex = reader.ReadInt32();
            break;
          case 4:
            underlyingInstance.SellTileId = reader.ReadInt32();
            break;
          case 5:
            {
              // The current property value is passed into the nested Read, which receives it as
              // its starting instance. The return value is assigned back in case the nested Read
              // returns a different object.
              var val = underlyingInstance.AcquireCurrency;
              // StartSubItem limits reading to the length-prefixed block, so the nested loop's
              // ReadFieldHeader returns 0 at the block's end. EndSubItem restores the outer limit,
              // which is why it sits in finally.
              var token = ProtoReader.StartSubItem(reader);
              try
              {
                underlyingInstance.AcquireCurrency = Read(val, reader);
              }
              finally
              {
                ProtoReader.EndSubItem(token, reader);
              }
              break;
            }
          case 6:
            {
              var val = underlyingInstance.ChangedCurrency;
              var token = ProtoReader.StartSubItem(reader);
              try
              {
                underlyingInstance.ChangedCurrency = Read(val, reader);
              }
              finally
              {
                ProtoReader.EndSubItem(token, reader);
              }
              break;
            }
        }

      return underlyingInstance;
    }

		/// <summary>
		/// Writes a deco sale with the same layout as the tile sale. The only difference is that
		/// tag 4 carries SellDecoId, and both currency sub-items are again written every time.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.DecoSellFromMapResponse instance, ProtoWriter writer)
    {
			
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
			if (instance.MapIndex != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.MapIndex, writer);
			}
			if (instance.SellDecoId != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.SellDecoId, writer);
			}
      ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
      var token = ProtoWriter.StartSubItem(null, writer);
      try
      {
				Write(instance.AcquireCurrency, writer);
      }
      finally
      {
        ProtoWriter.EndSubItem(token, writer);
      }
      ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
      token = ProtoWriter.StartSubItem(null, writer);
      try
      {
				Write(instance.ChangedCurrency, writer);
      }
      finally
      {
        ProtoWriter.EndSubItem(token, writer);
      }
    }

		/// <summary>
		/// Reads a deco sale, mirroring the tile-sale reader. Tags 5 and 6 go through the currency
		/// Read inside a bounded sub-item.
		/// </summary>
		static 
		VELROVIK.ClientServerPacket.ToClient.DecoSellFromMapResponse Read(VELROVIK.ClientServerPacket.ToClient.DecoSellFromMapResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
          case 3:
            underlyingInstance.MapIndex = reader.ReadInt32();
            break;
          case 4:
            underlyingInstance.SellDecoId = reader.ReadInt32();
            break;
          case 5:
            {
              var val = underlyingInstance.AcquireCurrency;
              var token = ProtoReader.StartSubItem(reader);
              try
              {
                underlyingInstance.AcquireCurrency = Read(val, reader);
              }
              finally
              {
                ProtoReader.EndSubItem(token, reader);
              }
              break;
            }
          case 6:
            {
              var val = underlyingInstance.ChangedCurrency;
              var token = ProtoReader.StartSubItem(reader);
              try
              {
                underlyingInstance.ChangedCurrency = Read(val, reader);
              }
              finally
              {
                ProtoReader.EndSubItem(token, reader);
              }
              break;
            }
        }

      return underlyingInstance;
    }

		/// <summary>
		/// Writes a friend request result made of only the two common fields.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.FriendUserHopeResponse instance, ProtoWriter writer)
    {
			
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
    }

		/// <summary>
		/// Reads only ResultNumber and TransactionSerial. Any other tag is skipped.
		/// </summary>
		static 
		VELROVIK.ClientServerPacket.ToClient.FriendUserHopeResponse Read(VELROVIK.ClientServerPacket.ToClient.FriendUserHopeResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
        }

      return underlyingInstance;
    }

		/// <summary>
		/// Writes the friend-request list as a repeated field. Each element gets its own tag 3
		/// header and its own length-prefixed sub-item. A null list writes nothing, and so does an
		/// empty one, because the loop never runs.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.FriendUserHopeListViewResponse instance, ProtoWriter writer)
    {
			
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
			if (instance.UserFriendHopeList != null)
      {
        foreach (var subItem in instance.UserFriendHopeList)
        {
          ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
          // The element itself is passed to StartSubItem, whereas the currency sub-items above
          // pass null.
          var token = ProtoWriter.StartSubItem(subItem, writer);
          try
          {
						Write(subItem, writer);
          }
          finally
          {
            ProtoWriter.EndSubItem(token, writer);
          }
        }
      }
    }

		/// <summary>
		/// Reads the friend-request list response. List entries are gathered by the tag 3 branch,
		/// which consumes a whole run of consecutive entries at once.
		/// </summary>
		static 
		VELROVIK.ClientServerPacket.ToClient.FriendUserHopeListViewResponse Read(VELROVIK.ClientServerPacket.ToClient.FriendUserHopeListViewResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
          case 3:
            // An existing list is reused and appended to. A new list is created only when the
            // property is null, so reading into a pre-filled instance adds elements rather than
            // replacing them.
            var list = underlyingInstance.UserFriendHopeList;
            var originalList = list;
            if (list == null) list = new List<VELROVIK.ShareDataFormat.UserFriendHopeList>();
            // The field number is captured so TryReadFieldHeader can consume the next header only
            // when it repeats this tag. For example, tags 3, 3, 1 add two elements, and tag 1 is
            // then left for the outer loop.
            int fieldNumber = reader.FieldNumber;
            do
            {
              // Each element is read with a null starting instance, so the nested Read produces a
              // new object for every entry instead of merging into one.
              var items = list; var tok = ProtoReader.StartSubItem(reader); try { items.Add(Read((VELROVIK.ShareDataFormat.UserFriendHopeList)null, reader)); } finally { ProtoReader.EndSubItem(tok, reader); }
            } while (reader.TryReadFieldHeader(fieldNumber));
            // The property is assigned only when a new list was created. An existing list was
            // already modified in place. If tag 3 appears again later, this branch runs again and
            // appends to the same list.
            if (originalList != list) underlyingInstance.UserFriendHopeList = list;
            break;
        }

      return underlyingInstance;
    }

		/// <summary>
		/// Writes a confirmation result with just the two common fields. The matching reader
		/// follows the same two-tag pattern.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.FriendUserHopeConfirmResponse instance, ProtoWriter writer)
    {
			
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
    }

		static 
		VELROVIK.ClientServerPacket.ToClient.FriendUserHopeConfirmResponse Read(VELROVIK.ClientServerPacket.ToClient.FriendUserHopeConfirmResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
        }

      return underlyingInstance;
    }

		/// <summary>
		/// Writes a reward result whose RewardUnitList goes out as repeated tag 3 sub-items, one
		/// header per element. A null list is left out entirely.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.FriendUserAcceptGetItemResponse instance, ProtoWriter writer)
    {
			
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
			if (instance.RewardUnitList != null)
      {
        foreach (var subItem in instance.RewardUnitList)
        {
          ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
          var token = ProtoWriter.StartSubItem(subItem, writer);
          try
          {
						Write(subItem, writer);
          }
          finally
          {
            ProtoWriter.EndSubItem(token, writer);
          }
        }
      }
    }

		/// <summary>
		/// Reads the reward result. Tag 3 entries are gathered into RewardUnitList in the same way
		/// as the friend-request list, with each element read into a new instance.
		/// </summary>
		static 
		VELROVIK.ClientServerPacket.ToClient.FriendUserAcceptGetItemResponse Read(VELROVIK.ClientServerPacket.ToClient.FriendUserAcceptGetItemResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
          case 3:
            // As in the friend-request reader, an existing RewardUnitList is appended to, and a
            // new list is stored only if the property was null.
            var list = underlyingInstance.RewardUnitList;
            var originalList = list;
            if (list == null) list = new List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit>();
            int fieldNumber = reader.FieldNumber;
            do
            {
              var items = list; var tok = ProtoReader.StartSubItem(reader); try { items.Add(Read((VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit)null, reader)); } finally { ProtoReader.EndSubItem(tok, reader); }
            } while (reader.TryReadFieldHeader(fieldNumber));
            if (originalList != list) underlyingInstance.RewardUnitList = list;
            break;
        }

      return underlyingInstance;
    }

		/// <summary>
		/// Writes an item-gift result holding only ResultNumber and TransactionSerial.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.FriendUserGiveItemResponse instance, ProtoWriter writer)
    {
			
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
    }

		static 
		VELROVIK.ClientServerPacket.ToClient.FriendUserGiveItemResponse Read(VELROVIK.ClientServerPacket.ToClient.FriendUserGiveItemResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
        }

      return underlyingInstance;
    }

		/// <summary>
		/// Writes a nomination result. CurrentCash sits at tag 3 here, whereas the gender and
		/// personality responses put it at tag 4, so each reader must use its own message's
		/// numbering.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.FriendUserNominationResponse instance, ProtoWriter writer)
    {
			
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
			if (instance.CurrentCash != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.CurrentCash, writer);
			}
    }

		/// <summary>
		/// Reads the nomination result. Tag 3 is stored as CurrentCash, matching the writer just
		/// above.
		/// </summary>
		static 
		VELROVIK.ClientServerPacket.ToClient.FriendUserNominationResponse Read(VELROVIK.ClientServerPacket.ToClient.FriendUserNominationResponse underlyingInstance, ProtoReader reader)
    {
			int numericTag;
		  while ((numericTag = reader.ReadFieldHeader()) > 0)
        switch (numericTag)
        {
          default:
            reader.SkipField();
            break;
          case 1:
            underlyingInstance.ResultNumber = reader.ReadInt32();
            break;
          case 2:
            underlyingInstance.TransactionSerial = reader.ReadInt64();
            break;
          case 3:
            underlyingInstance.CurrentCash = reader.ReadInt32();
            break;
        }

      return underlyingInstance;
    }

		/// <summary>
		/// Writes a nomination check: a count at tag 3, a repeated reward list at tag 4, and a flag
		/// at tag 5. The count and flag follow the usual default check, and the list is written
		/// only when non-null.
		/// </summary>
		static 
		void Write(VELROVIK.ClientServerPacket.ToClient.FriendUserNominationCheckResponse instance, ProtoWriter writer)
    {
			
			if (instance.ResultNumber != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.ResultNumber, writer);
			}
			if (instance.TransactionSerial != ((long)(default)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(instance.TransactionSerial, writer);
			}
			if (instance.NominationCount != ((int)(default)))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteInt32(instance.NominationCount, writer);
			}
			if (instance.NominationRewardList != null)
      {
        foreach (var subItem in instance.NominationRewardList)
        {
          ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
          var token = ProtoWriter.StartSubItem(subItem, writer);
          try
          {
						Write(subItem, writer);
          }
          finally
          {
            ProtoWriter.EndSubItem(token, writer);
          }
        }
      }
			// A bool's default is false, so the flag is written only when true, as a varint of 1.
			// A reader therefore sees false only as an absent field.
			if (instance.isNominationUse != ((bool)(default)))
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
				ProtoWriter.WriteBoolean(instance.isNominationUse, writer);
			}
    }
  }
