/*
 * Encodes and decodes eight server-to-client response messages in protocol buffer wire format
 * through protobuf-net's ProtoWriter and ProtoReader, with one private static Write and one Read
 * overload per response type. Each Write emits fields in ascending field-number order, leaves out
 * integer fields equal to zero, and hands nested messages to other Write overloads inside a
 * StartSubItem/EndSubItem bracket. Each Read loops over field headers until none remain,
 * dispatches on field number, skips numbers it does not know, and fills the object it was given
 * instead of creating one. Every response uses field 1 for ResultNumber and field 2 for
 * TransactionSerial, so the Write and Read of a type must keep identical numbering and wire types.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.ServiceModel;

using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;

public sealed partial class FOMClientPacketDataSerializerResponse : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Writes fields 1 to 4 as varints only when non-zero, then always writes field 5 as a
	/// length-delimited sub-message, with no null check on FactoryOnInventory and null passed to
	/// StartSubItem instead of the instance.
	/// </summary>
	private static void Write(FactoryInsertToInventoryFromMapResponse obj, ProtoWriter writer)
	{
		{int value = obj.ResultNumber;
		// The header packs field number and wire type as (number << 3) | type, so field 1 as a
		// varint is the byte 0x08 and ResultNumber 3 becomes 08 03; a zero ResultNumber writes
		// nothing, and the reader then keeps whatever the target object already held.
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{long value = obj.TransactionSerial;
		// Field 2 as a varint has header byte 0x10; the 0L comparison keeps the same zero-omission
		// rule for the 64-bit serial.
		if (value != 0L){ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt64(value, writer);}}
		{int value = obj.FactoryId;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{int value = obj.MapIndex;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{UserFactoryOnInventory value = obj.FactoryOnInventory;;ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}	}

	/// <summary>
	/// Fills the passed-in object field by field and returns that same instance, so a caller can
	/// reuse an object, but fields absent from the stream, including zero-valued ones the writer
	/// left out, keep their previous values.
	/// </summary>
	private static FactoryInsertToInventoryFromMapResponse Read(FactoryInsertToInventoryFromMapResponse obj, ProtoReader reader)
	{
		// ReadFieldHeader returns 0 at the end of the current message or sub-message, which ends
		// the loop; a field number can appear more than once, and later occurrences overwrite
		// earlier ones.
		int field;while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				// Field numbers here must match the ones in the Write overload above: 1 and 4 are
				// 32-bit, 2 is 64-bit, 3 is 32-bit, 5 is the nested message.
				case 1:
				obj.ResultNumber = reader.ReadInt32();break;case 2:
				obj.TransactionSerial = reader.ReadInt64();break;case 3:
				obj.FactoryId = reader.ReadInt32();break;case 4:
				obj.MapIndex = reader.ReadInt32();break;case 5:
				UserFactoryOnInventory factoryOnInventory = obj.FactoryOnInventory;
				// StartSubItem reads the length prefix and limits the reader to that many bytes,
				// so the nested Read stops at the sub-message's end instead of running into the
				// outer fields.
				SubItemToken factoryOnInventoryToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				// The current property value is handed to the nested Read, and whatever it returns
				// becomes the new property value.
				UserFactoryOnInventory readFactoryOnInventory = (Read(factoryOnInventory, reader));
				// The token from StartSubItem must be returned here before reading the next outer
				// field, so the reader restores the outer message's bounds.
				ProtoBuf.ProtoReader.EndSubItem(factoryOnInventoryToken, reader);
				UserFactoryOnInventory newFactoryOnInventory = readFactoryOnInventory;
				// Assigned with no null check, unlike the UserItem fields in the other Read
				// overloads.
				obj.FactoryOnInventory = newFactoryOnInventory;
				// Unknown field numbers are skipped by wire type, so a stream carrying extra
				// fields still decodes the known ones.
				break;default:
				reader.SkipField();break;
			}
		}
		// Returns the same object that was passed in, not a copy.
		return obj;
	}

	/// <summary>
	/// Field 3 (AcquiredDecoItem) and field 5 (ChangedDecoItem) are written only when non-null, and
	/// the item itself is passed to StartSubItem; MapIndex sits between them as field 4, keeping
	/// ascending order.
	/// </summary>
	private static void Write(DecoInsertToInventoryFromMapResponse obj, ProtoWriter writer)
	{
		{int value = obj.ResultNumber;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{long value = obj.TransactionSerial;
		if (value != 0L){ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt64(value, writer);}}
		{UserItem value = obj.AcquiredDecoItem;
		// Length-delimited field 3 has header byte (3 << 3) | 2 = 0x1A; the nested UserItem Write
		// runs inside the bracket, and EndSubItem then fixes up the length prefix.
		if (value != null){ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}}
		{int value = obj.MapIndex;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{UserItem value = obj.ChangedDecoItem;
		if (value != null){ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}}	}

	/// <summary>
	/// Same loop as the other Read overloads; the two UserItem fields are assigned only when the
	/// nested Read returns non-null.
	/// </summary>
	private static DecoInsertToInventoryFromMapResponse Read(DecoInsertToInventoryFromMapResponse obj, ProtoReader reader)
	{
		int field;while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				obj.ResultNumber = reader.ReadInt32();break;case 2:
				obj.TransactionSerial = reader.ReadInt64();break;case 3:
				UserItem acquiredDecoItem = obj.AcquiredDecoItem;
				SubItemToken acquiredDecoItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				// The existing AcquiredDecoItem, possibly null, is passed as the starting object
				// for the nested UserItem Read.
				UserItem readAcquiredDecoItem = (Read(acquiredDecoItem, reader));
				ProtoBuf.ProtoReader.EndSubItem(acquiredDecoItemToken, reader);
				UserItem newAcquiredDecoItem = readAcquiredDecoItem;
				// A null result leaves the property as it was instead of clearing it.
				if (newAcquiredDecoItem != null){obj.AcquiredDecoItem = newAcquiredDecoItem;}
				break;case 4:
				obj.MapIndex = reader.ReadInt32();break;case 5:
				UserItem changedDecoItem = obj.ChangedDecoItem;
				SubItemToken changedDecoItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserItem readChangedDecoItem = (Read(changedDecoItem, reader));
				ProtoBuf.ProtoReader.EndSubItem(changedDecoItemToken, reader);
				UserItem newChangedDecoItem = readChangedDecoItem;
				// Same null guard for ChangedDecoItem on field 5.
				if (newChangedDecoItem != null){obj.ChangedDecoItem = newChangedDecoItem;}
				break;default:
				reader.SkipField();break;
			}
		}
		return obj;
	}

	/// <summary>
	/// Same layout as the decoration insert response, with tile properties in fields 3 and 5 and
	/// MapIndex as field 4.
	/// </summary>
	private static void Write(TileInsertToInventoryFromMapResponse obj, ProtoWriter writer)
	{
		{int value = obj.ResultNumber;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{long value = obj.TransactionSerial;
		if (value != 0L){ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt64(value, writer);}}
		{UserItem value = obj.AcquiredTileItem;
		if (value != null){ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}}
		{int value = obj.MapIndex;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{UserItem value = obj.ChangedTileItem;
		if (value != null){ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}}	}

	/// <summary>
	/// Mirrors the decoration insert Read: fields 3 and 5 are UserItem sub-messages, assigned only
	/// when non-null.
	/// </summary>
	private static TileInsertToInventoryFromMapResponse Read(TileInsertToInventoryFromMapResponse obj, ProtoReader reader)
	{
		int field;while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				obj.ResultNumber = reader.ReadInt32();break;case 2:
				obj.TransactionSerial = reader.ReadInt64();break;case 3:
				UserItem acquiredTileItem = obj.AcquiredTileItem;
				SubItemToken acquiredTileItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserItem readAcquiredTileItem = (Read(acquiredTileItem, reader));
				ProtoBuf.ProtoReader.EndSubItem(acquiredTileItemToken, reader);
				UserItem newAcquiredTileItem = readAcquiredTileItem;
				// A null returned from the nested Read leaves AcquiredTileItem unchanged.
				if (newAcquiredTileItem != null){obj.AcquiredTileItem = newAcquiredTileItem;}
				break;case 4:
				obj.MapIndex = reader.ReadInt32();break;case 5:
				UserItem changedTileItem = obj.ChangedTileItem;
				SubItemToken changedTileItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserItem readChangedTileItem = (Read(changedTileItem, reader));
				ProtoBuf.ProtoReader.EndSubItem(changedTileItemToken, reader);
				UserItem newChangedTileItem = readChangedTileItem;
				// Same null guard for ChangedTileItem.
				if (newChangedTileItem != null){obj.ChangedTileItem = newChangedTileItem;}
				break;default:
				reader.SkipField();break;
			}
		}
		return obj;
	}

	/// <summary>
	/// After fields 1 and 2, writes UsedCurrency and ChangedCurrency as fields 3 and 4 every time,
	/// with no null check and null passed to StartSubItem, then level and the two slot counts as
	/// fields 5 to 7 only when non-zero.
	/// </summary>
	private static void Write(DecoInventoryUpgradeResponse obj, ProtoWriter writer)
	{
		{int value = obj.ResultNumber;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{long value = obj.TransactionSerial;
		if (value != 0L){ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt64(value, writer);}}
		{UserCost value = obj.UsedCurrency;;ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}		{UserCost value = obj.ChangedCurrency;;ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}		{int value = obj.DecoInventoryLevel;
		// Field 5 as a varint has header byte 0x28; a level of 0 is omitted, so the reader cannot
		// tell it from an absent field.
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{int value = obj.MaxDecoInventorySlot;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{int value = obj.AddedDecoInventorySlot;
		// Field 7 has header byte 0x38; a zero AddedDecoInventorySlot is omitted like the other
		// integers.
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}	}

	/// <summary>
	/// UserCost fields 3 and 4 are assigned from the nested Read with no null check; fields 5 to 7
	/// are plain 32-bit varints.
	/// </summary>
	private static DecoInventoryUpgradeResponse Read(DecoInventoryUpgradeResponse obj, ProtoReader reader)
	{
		int field;while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				obj.ResultNumber = reader.ReadInt32();break;case 2:
				obj.TransactionSerial = reader.ReadInt64();break;case 3:
				UserCost usedCurrency = obj.UsedCurrency;
				SubItemToken usedCurrencyToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserCost readUsedCurrency = (Read(usedCurrency, reader));
				ProtoBuf.ProtoReader.EndSubItem(usedCurrencyToken, reader);
				UserCost newUsedCurrency = readUsedCurrency;
				// Unconditional assignment, so a null returned for UsedCurrency replaces the
				// existing value.
				obj.UsedCurrency = newUsedCurrency;
				break;case 4:
				UserCost changedCurrency = obj.ChangedCurrency;
				SubItemToken changedCurrencyToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserCost readChangedCurrency = (Read(changedCurrency, reader));
				ProtoBuf.ProtoReader.EndSubItem(changedCurrencyToken, reader);
				UserCost newChangedCurrency = readChangedCurrency;
				obj.ChangedCurrency = newChangedCurrency;
				break;case 5:
				obj.DecoInventoryLevel = reader.ReadInt32();break;case 6:
				obj.MaxDecoInventorySlot = reader.ReadInt32();break;case 7:
				obj.AddedDecoInventorySlot = reader.ReadInt32();break;default:
				reader.SkipField();break;
			}
		}
		// Returns the caller's instance after the end of the message.
		return obj;
	}

	/// <summary>
	/// Same seven-field layout as the decoration inventory upgrade, with tile level and slot counts
	/// in fields 5 to 7.
	/// </summary>
	private static void Write(TileInventoryUpgradeResponse obj, ProtoWriter writer)
	{
		{int value = obj.ResultNumber;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{long value = obj.TransactionSerial;
		if (value != 0L){ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt64(value, writer);}}
		{UserCost value = obj.UsedCurrency;;ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}		{UserCost value = obj.ChangedCurrency;;ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}		{int value = obj.TileInventoryLevel;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{int value = obj.MaxTileInventorySlot;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{int value = obj.AddedTileInventorySlot;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}	}

	/// <summary>
	/// Mirrors the decoration upgrade Read; both UserCost fields are assigned with no null check.
	/// </summary>
	private static TileInventoryUpgradeResponse Read(TileInventoryUpgradeResponse obj, ProtoReader reader)
	{
		int field;while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				obj.ResultNumber = reader.ReadInt32();break;case 2:
				obj.TransactionSerial = reader.ReadInt64();break;case 3:
				UserCost usedCurrency = obj.UsedCurrency;
				SubItemToken usedCurrencyToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserCost readUsedCurrency = (Read(usedCurrency, reader));
				ProtoBuf.ProtoReader.EndSubItem(usedCurrencyToken, reader);
				UserCost newUsedCurrency = readUsedCurrency;
				obj.UsedCurrency = newUsedCurrency;
				break;case 4:
				UserCost changedCurrency = obj.ChangedCurrency;
				SubItemToken changedCurrencyToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserCost readChangedCurrency = (Read(changedCurrency, reader));
				ProtoBuf.ProtoReader.EndSubItem(changedCurrencyToken, reader);
				UserCost newChangedCurrency = readChangedCurrency;
				obj.ChangedCurrency = newChangedCurrency;
				break;case 5:
				obj.TileInventoryLevel = reader.ReadInt32();break;case 6:
				obj.MaxTileInventorySlot = reader.ReadInt32();break;case 7:
				obj.AddedTileInventorySlot = reader.ReadInt32();break;default:
				reader.SkipField();break;
			}
		}
		return obj;
	}

	/// <summary>
	/// Mixes the two nested-field styles: UserItem fields 3 and 6 are written only when non-null,
	/// while UserCost fields 4 and 5 are always written.
	/// </summary>
	private static void Write(DecoSellFromInventoryResponse obj, ProtoWriter writer)
	{
		{int value = obj.ResultNumber;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{long value = obj.TransactionSerial;
		if (value != 0L){ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt64(value, writer);}}
		{UserItem value = obj.SellDecoItem;
		// On this line field 3 is guarded by its null check, but AcquireCurrency (4) and
		// ChangedCurrency (5) each get a header and sub-message every time, each followed by the
		// unguarded nested Write.
		if (value != null){ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}}		{UserCost value = obj.AcquireCurrency;;ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}		{UserCost value = obj.ChangedCurrency;;ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}		{UserItem value = obj.ChangedDecoItem;
		if (value != null){ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}}	}

	/// <summary>
	/// Fields 3 and 6 use the null-guarded assignment; fields 4 and 5 replace the property with
	/// whatever the nested UserCost Read returns.
	/// </summary>
	private static DecoSellFromInventoryResponse Read(DecoSellFromInventoryResponse obj, ProtoReader reader)
	{
		int field;while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				obj.ResultNumber = reader.ReadInt32();break;case 2:
				obj.TransactionSerial = reader.ReadInt64();break;case 3:
				UserItem sellDecoItem = obj.SellDecoItem;
				SubItemToken sellDecoItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserItem readSellDecoItem = (Read(sellDecoItem, reader));
				ProtoBuf.ProtoReader.EndSubItem(sellDecoItemToken, reader);
				UserItem newSellDecoItem = readSellDecoItem;
				// A null result keeps the previous SellDecoItem.
				if (newSellDecoItem != null){obj.SellDecoItem = newSellDecoItem;}
				break;case 4:
				UserCost acquireCurrency = obj.AcquireCurrency;
				SubItemToken acquireCurrencyToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserCost readAcquireCurrency = (Read(acquireCurrency, reader));
				ProtoBuf.ProtoReader.EndSubItem(acquireCurrencyToken, reader);
				UserCost newAcquireCurrency = readAcquireCurrency;
				// No null guard on AcquireCurrency, unlike the UserItem fields.
				obj.AcquireCurrency = newAcquireCurrency;
				break;case 5:
				UserCost changedCurrency = obj.ChangedCurrency;
				SubItemToken changedCurrencyToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserCost readChangedCurrency = (Read(changedCurrency, reader));
				ProtoBuf.ProtoReader.EndSubItem(changedCurrencyToken, reader);
				UserCost newChangedCurrency = readChangedCurrency;
				obj.ChangedCurrency = newChangedCurrency;
				break;case 6:
				UserItem changedDecoItem = obj.ChangedDecoItem;
				SubItemToken changedDecoItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserItem readChangedDecoItem = (Read(changedDecoItem, reader));
				ProtoBuf.ProtoReader.EndSubItem(changedDecoItemToken, reader);
				UserItem newChangedDecoItem = readChangedDecoItem;
				if (newChangedDecoItem != null){obj.ChangedDecoItem = newChangedDecoItem;}
				break;default:
				reader.SkipField();break;
			}
		}
		return obj;
	}

	/// <summary>
	/// Same field layout as the decoration sell response: sold tile item as 3, currencies as 4 and
	/// 5, changed tile item as 6.
	/// </summary>
	private static void Write(TileSellFromInventoryResponse obj, ProtoWriter writer)
	{
		{int value = obj.ResultNumber;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{long value = obj.TransactionSerial;
		if (value != 0L){ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt64(value, writer);}}
		{UserItem value = obj.SellTileItem;
		// Field 3 is null-guarded; fields 4 and 5 are written every time with null passed to
		// StartSubItem.
		if (value != null){ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}}		{UserCost value = obj.AcquireCurrency;;ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}		{UserCost value = obj.ChangedCurrency;;ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}		{UserItem value = obj.ChangedTileItem;
		if (value != null){ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}}	}

	/// <summary>
	/// Mirrors the decoration sell Read, with tile item properties in fields 3 and 6.
	/// </summary>
	private static TileSellFromInventoryResponse Read(TileSellFromInventoryResponse obj, ProtoReader reader)
	{
		int field;while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				obj.ResultNumber = reader.ReadInt32();break;case 2:
				obj.TransactionSerial = reader.ReadInt64();break;case 3:
				UserItem sellTileItem = obj.SellTileItem;
				SubItemToken sellTileItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserItem readSellTileItem = (Read(sellTileItem, reader));
				ProtoBuf.ProtoReader.EndSubItem(sellTileItemToken, reader);
				UserItem newSellTileItem = readSellTileItem;
				// SellTileItem changes only when the nested Read returns non-null.
				if (newSellTileItem != null){obj.SellTileItem = newSellTileItem;}
				break;case 4:
				UserCost acquireCurrency = obj.AcquireCurrency;
				SubItemToken acquireCurrencyToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserCost readAcquireCurrency = (Read(acquireCurrency, reader));
				ProtoBuf.ProtoReader.EndSubItem(acquireCurrencyToken, reader);
				UserCost newAcquireCurrency = readAcquireCurrency;
				obj.AcquireCurrency = newAcquireCurrency;
				break;case 5:
				UserCost changedCurrency = obj.ChangedCurrency;
				SubItemToken changedCurrencyToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserCost readChangedCurrency = (Read(changedCurrency, reader));
				ProtoBuf.ProtoReader.EndSubItem(changedCurrencyToken, reader);
				UserCost newChangedCurrency = readChangedCurrency;
				obj.ChangedCurrency = newChangedCurrency;
				break;case 6:
				UserItem changedTileItem = obj.ChangedTileItem;
				SubItemToken changedTileItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserItem readChangedTileItem = (Read(changedTileItem, reader));
				ProtoBuf.ProtoReader.EndSubItem(changedTileItemToken, reader);
				UserItem newChangedTileItem = readChangedTileItem;
				// Same null guard for ChangedTileItem on field 6.
				if (newChangedTileItem != null){obj.ChangedTileItem = newChangedTileItem;}
				break;default:
				reader.SkipField();break;
			}
		}
		return obj;
	}

	/// <summary>
	/// Writes FactoryId as field 3 when non-zero, the two UserCost fields 4 and 5 every time, and
	/// ChangedFactoryOnMap as field 6 only when non-null.
	/// </summary>
	private static void Write(FactoryBuildCompleteWithCashResponse obj, ProtoWriter writer)
	{
		{int value = obj.ResultNumber;
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}
		{long value = obj.TransactionSerial;
		if (value != 0L){ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt64(value, writer);}}
		{int value = obj.FactoryId;
		// Field 3 has header byte 0x18; UsedCurrency and ChangedCurrency follow on this line with
		// no null check.
		if (value != 0){ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);ProtoBuf.ProtoWriter.WriteInt32(value, writer);}}		{UserCost value = obj.UsedCurrency;;ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}		{UserCost value = obj.ChangedCurrency;;ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}		{UserFactoryOnMap value = obj.ChangedFactoryOnMap;
		// Field 6 is length-delimited, header byte (6 << 3) | 2 = 0x32, and passes the instance to
		// StartSubItem because it was checked for null.
		if (value != null){ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);Write(value, writer);ProtoBuf.ProtoWriter.EndSubItem(token, writer);}}	}

	/// <summary>
	/// Fields 4 and 5 are assigned from the nested UserCost Read unconditionally; field 6 only when
	/// the nested UserFactoryOnMap Read returns non-null.
	/// </summary>
	private static FactoryBuildCompleteWithCashResponse Read(FactoryBuildCompleteWithCashResponse obj, ProtoReader reader)
	{
		int field;while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				obj.ResultNumber = reader.ReadInt32();break;case 2:
				obj.TransactionSerial = reader.ReadInt64();break;case 3:
				obj.FactoryId = reader.ReadInt32();break;case 4:
				UserCost usedCurrency = obj.UsedCurrency;
				SubItemToken usedCurrencyToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserCost readUsedCurrency = (Read(usedCurrency, reader));
				ProtoBuf.ProtoReader.EndSubItem(usedCurrencyToken, reader);
				UserCost newUsedCurrency = readUsedCurrency;
				obj.UsedCurrency = newUsedCurrency;
				break;case 5:
				UserCost changedCurrency = obj.ChangedCurrency;
				SubItemToken changedCurrencyToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserCost readChangedCurrency = (Read(changedCurrency, reader));
				ProtoBuf.ProtoReader.EndSubItem(changedCurrencyToken, reader);
				UserCost newChangedCurrency = readChangedCurrency;
				obj.ChangedCurrency = newChangedCurrency;
				break;case 6:
				UserFactoryOnMap changedFactoryOnMap = obj.ChangedFactoryOnMap;
				SubItemToken changedFactoryOnMapToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				UserFactoryOnMap readChangedFactoryOnMap = (Read(changedFactoryOnMap, reader));
				ProtoBuf.ProtoReader.EndSubItem(changedFactoryOnMapToken, reader);
				UserFactoryOnMap newChangedFactoryOnMap = readChangedFactoryOnMap;
				// A null result keeps the existing ChangedFactoryOnMap.
				if (newChangedFactoryOnMap != null){obj.ChangedFactoryOnMap = newChangedFactoryOnMap;}
				break;default:
				reader.SkipField();break;
			}
		}
		// Returns the same object that was passed in, now filled with the fields read.
		return obj;
	}

}
