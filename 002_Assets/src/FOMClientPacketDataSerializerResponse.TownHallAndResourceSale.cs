/*
 * Converts several town-hall and resource-sale response messages to and from the protobuf wire
 * format, using one static Write and one static Read overload per message type. Write emits each
 * field as a header plus payload in ascending field-number order. Most scalars are skipped when
 * they equal their default, while UserCost, UserTileSize and UserSellResourceItem sub-messages are
 * written every time. Read loops over field headers in any order and assigns each one onto the
 * instance it was given, then returns that same instance. Nested values go through the matching
 * Write or Read overload for their type, inside a length-delimited sub-item. Field numbers belong
 * to each message, so a Write/Read pair must keep identical numbering.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel {

	/// <summary>
	/// Emits fields 1 through 8 of TownHallUpgradeCompleteWithCashResponse. The scratch locals are
	/// reused from block to block, so each block reads its property afresh before it tests the
	/// value.
	/// </summary>
	static void Write(VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteWithCashResponse value, ProtoWriter writer) {
		var token = default(SubItemToken);
		var number = default(int);
		var serial = default(long);
		var usedCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var changedCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var leftTime = default(TimeSpan);
		var mapSize = default(VELROVIK.ShareDataFormat.UserTileSize);
		// The do/while(false) lets break skip a single field. A zero ResultNumber writes nothing
		// at all, and a reader given a fresh instance also ends up with 0, so zero and absent look
		// the same on the wire.
		do {
			number = value.ResultNumber;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			// A negative Int32 written as a protobuf varint is sign-extended, so it takes ten
			// bytes rather than one to five.
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		do {
			serial = value.TransactionSerial;
			if (serial == default(long)) break;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(serial, writer);
		} while (false);
		do {
			number = value.TownHallLevel;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		// There is no default or null test here, so field 4 goes out on every call, even when the
		// cost holds nothing but default data.
		usedCurrency = value.UsedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
		// StartSubItem opens a length-delimited region and EndSubItem closes it by filling in the
		// length. Every Start needs its matching End around the nested Write, or all later bytes
		// go out of frame. Null is passed because no instance is handed in for recursion tracking.
		token = ProtoWriter.StartSubItem(null, writer);
		Write(usedCurrency, writer);
		ProtoWriter.EndSubItem(token, writer);
		changedCurrency = value.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(changedCurrency, writer);
		ProtoWriter.EndSubItem(token, writer);
		// TimeSpan.Zero is omitted. Other durations go through BclHelpers as a small nested
		// message, which is why the header uses WireType.String and not Variant.
		do {
			leftTime = value.NextMakeCoinLeftTime;
			if (leftTime == default(TimeSpan)) break;
			ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
			BclHelpers.WriteTimeSpan(leftTime, writer);
		} while (false);
		do {
			number = value.AddedMapPieceCount;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		// The map size is written on every call, in the same way as the two currency fields.
		mapSize = value.ChangedMapSize;
		ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(mapSize, writer);
		ProtoWriter.EndSubItem(token, writer);
	}
	/// <summary>
	/// Fills the given instance from the stream and returns that same instance. Properties whose
	/// fields are missing from the stream keep whatever value they had on entry.
	/// </summary>
	static VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteWithCashResponse Read(VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteWithCashResponse value, ProtoReader reader) {
		var field = default(int);
		var number = default(int);
		var serial = default(long);
		var currency = default(VELROVIK.ShareDataFormat.UserCost);
		var leftTime = default(TimeSpan);
		var mapSize = default(VELROVIK.ShareDataFormat.UserTileSize);
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, and that ends
		// the loop. Fields may arrive in any order.
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (field == 1) {
				number = reader.ReadInt32();
				// When a field number repeats, each later occurrence overwrites the one before, so
				// the last value wins.
				value.ResultNumber = number;
				continue;
			}
			if (field == 2) {
				serial = reader.ReadInt64();
				value.TransactionSerial = serial;
				continue;
			}
			if (field == 3) {
				number = reader.ReadInt32();
				value.TownHallLevel = number;
				continue;
			}
			if (field == 4) {
				// The current UsedCurrency is passed to the nested Read, and whatever it returns
				// is stored back. The sub-item token must be closed before the next header is
				// read.
				currency = value.UsedCurrency;
				{
					var token = ProtoReader.StartSubItem(reader);
					var result = Read(currency, reader);
					ProtoReader.EndSubItem(token, reader);
					currency = result;
					value.UsedCurrency = currency;
				}
				continue;
			}
			// Fields 5 through 8 work the same way as the if-chain above. The split is only
			// structural.
			switch (field) {
				case 5: {
					var existing = value.ChangedCurrency;
					{
						var token = ProtoReader.StartSubItem(reader);
						var result = Read(existing, reader);
						ProtoReader.EndSubItem(token, reader);
						currency = result;
						value.ChangedCurrency = currency;
					}
					continue;
				}
				case 6: {
					leftTime = BclHelpers.ReadTimeSpan(reader);
					value.NextMakeCoinLeftTime = leftTime;
					continue;
				}
				case 7: {
					number = reader.ReadInt32();
					value.AddedMapPieceCount = number;
					continue;
				}
				case 8: {
					var existing = value.ChangedMapSize;
					{
						var token = ProtoReader.StartSubItem(reader);
						var result = Read(existing, reader);
						ProtoReader.EndSubItem(token, reader);
						mapSize = result;
						value.ChangedMapSize = mapSize;
					}
					continue;
				}
				default: {
					// Unknown field numbers, for example a field 9 sent by a newer peer, are
					// skipped by their wire type, so decoding carries on.
					reader.SkipField();
					continue;
				}
			}
		}
		return value;
	}
	/// <summary>
	/// Writes TownHallUpgradeStartResponse. Its numbering differs from the complete-with-cash
	/// message: here UsedCurrency is field 5 and ChangedCurrency is field 6.
	/// </summary>
	static void Write(VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeStartResponse value, ProtoWriter writer) {
		var token = default(SubItemToken);
		var number = default(int);
		var serial = default(long);
		var targetLevel = default(int);
		var leftTime = default(TimeSpan);
		var usedCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var changedCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		do {
			number = value.ResultNumber;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		do {
			serial = value.TransactionSerial;
			if (serial == default(long)) break;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(serial, writer);
		} while (false);
		do {
			// The target level passes through number before the zero test, so a target level of 0
			// omits field 3.
			targetLevel = value.UpgradeTownHallTargetLevel;
			number = targetLevel;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		// A zero UpgradeTownHallLeftTime is omitted. Any other duration is written as a BclHelpers
		// sub-message on field 4.
		do {
			leftTime = value.UpgradeTownHallLeftTime;
			if (leftTime == default(TimeSpan)) break;
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			BclHelpers.WriteTimeSpan(leftTime, writer);
		} while (false);
		// Both currency fields are written on every call, with no default check.
		usedCurrency = value.UsedCurrency;
		ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(usedCurrency, writer);
		ProtoWriter.EndSubItem(token, writer);
		changedCurrency = value.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(changedCurrency, writer);
		ProtoWriter.EndSubItem(token, writer);
	}
	/// <summary>
	/// Decodes TownHallUpgradeStartResponse into the given instance. Field 4 holds a TimeSpan, and
	/// fields 5 and 6 hold nested UserCost values.
	/// </summary>
	static VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeStartResponse Read(VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeStartResponse value, ProtoReader reader) {
		var field = default(int);
		var number = default(int);
		var serial = default(long);
		var existingCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var currency = default(VELROVIK.ShareDataFormat.UserCost);
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (field == 1) {
				number = reader.ReadInt32();
				value.ResultNumber = number;
				continue;
			}
			if (field == 2) {
				serial = reader.ReadInt64();
				value.TransactionSerial = serial;
				continue;
			}
			if (field == 3) {
				number = reader.ReadInt32();
				value.UpgradeTownHallTargetLevel = number;
				continue;
			}
			if (field == 4) {
				{
					// ReadTimeSpan reads the whole nested duration message itself, so no
					// StartSubItem/EndSubItem pair is needed around it.
					var leftTime = BclHelpers.ReadTimeSpan(reader);
					value.UpgradeTownHallLeftTime = leftTime;
				}
				continue;
			}
			if (field == 5) {
				// The existing UsedCurrency is handed to the nested reader, and its return value
				// replaces the property.
				existingCurrency = value.UsedCurrency;
				{
					var token = ProtoReader.StartSubItem(reader);
					var result = Read(existingCurrency, reader);
					ProtoReader.EndSubItem(token, reader);
					currency = result;
					value.UsedCurrency = currency;
				}
				continue;
			}
			switch (field) {
				case 6: {
					var existing = value.ChangedCurrency;
					{
						var token = ProtoReader.StartSubItem(reader);
						var result = Read(existing, reader);
						ProtoReader.EndSubItem(token, reader);
						currency = result;
						value.ChangedCurrency = currency;
					}
					continue;
				}
				default: {
					// Unrecognised fields are skipped without error.
					reader.SkipField();
					continue;
				}
			}
		}
		return value;
	}
	/// <summary>
	/// Writes TownHallUpgradeCompleteResponse. It carries no currency fields, and
	/// NextMakeCoinLeftTime is field 4 here but field 6 in the with-cash message.
	/// </summary>
	static void Write(VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteResponse value, ProtoWriter writer) {
		var token = default(SubItemToken);
		var number = default(int);
		var serial = default(long);
		var leftTime = default(TimeSpan);
		var mapSize = default(VELROVIK.ShareDataFormat.UserTileSize);
		do {
			number = value.ResultNumber;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		do {
			serial = value.TransactionSerial;
			if (serial == default(long)) break;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(serial, writer);
		} while (false);
		do {
			number = value.TownHallLevel;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		do {
			leftTime = value.NextMakeCoinLeftTime;
			if (leftTime == default(TimeSpan)) break;
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			BclHelpers.WriteTimeSpan(leftTime, writer);
		} while (false);
		// An AddedMapPieceCount of 0 is omitted, as with the other ints.
		do {
			number = value.AddedMapPieceCount;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		// ChangedMapSize goes out on every call as field 6, even when it holds default data.
		mapSize = value.ChangedMapSize;
		ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(mapSize, writer);
		ProtoWriter.EndSubItem(token, writer);
	}
	/// <summary>
	/// Decodes TownHallUpgradeCompleteResponse, with the same numbering as its Write: 4 is the
	/// TimeSpan, 5 is the piece count, 6 is the map size.
	/// </summary>
	static VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteResponse Read(VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteResponse value, ProtoReader reader) {
		var field = default(int);
		var number = default(int);
		var serial = default(long);
		var leftTime = default(TimeSpan);
		var mapSize = default(VELROVIK.ShareDataFormat.UserTileSize);
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (field == 1) {
				number = reader.ReadInt32();
				value.ResultNumber = number;
				continue;
			}
			if (field == 2) {
				serial = reader.ReadInt64();
				value.TransactionSerial = serial;
				continue;
			}
			if (field == 3) {
				number = reader.ReadInt32();
				value.TownHallLevel = number;
				continue;
			}
			switch (field) {
				case 4: {
					leftTime = BclHelpers.ReadTimeSpan(reader);
					value.NextMakeCoinLeftTime = leftTime;
					continue;
				}
				case 5: {
					number = reader.ReadInt32();
					value.AddedMapPieceCount = number;
					continue;
				}
				case 6: {
					// The current map size goes into the nested Read, and the returned value is
					// stored back.
					var existing = value.ChangedMapSize;
					{
						var token = ProtoReader.StartSubItem(reader);
						var result = Read(existing, reader);
						ProtoReader.EndSubItem(token, reader);
						mapSize = result;
						value.ChangedMapSize = mapSize;
					}
					continue;
				}
				default: {
					reader.SkipField();
					continue;
				}
			}
		}
		return value;
	}
	/// <summary>
	/// Writes TownHallAcquireCoinResponse: result and serial, two UserCost sub-messages on fields 3
	/// and 4, then an optional TimeSpan on field 5.
	/// </summary>
	static void Write(VELROVIK.ClientServerPacket.ToClient.TownHallAcquireCoinResponse value, ProtoWriter writer) {
		var token = default(SubItemToken);
		var number = default(int);
		var serial = default(long);
		var acquireCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var changedCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var leftTime = default(TimeSpan);
		do {
			number = value.ResultNumber;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		do {
			serial = value.TransactionSerial;
			if (serial == default(long)) break;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(serial, writer);
		} while (false);
		// Field 3 comes from AcquareCurrency and is written on every call.
		acquireCurrency = value.AcquareCurrency;
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(acquireCurrency, writer);
		ProtoWriter.EndSubItem(token, writer);
		changedCurrency = value.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(changedCurrency, writer);
		ProtoWriter.EndSubItem(token, writer);
		// A zero NextMakeCoinLeftTime leaves field 5 out.
		do {
			leftTime = value.NextMakeCoinLeftTime;
			if (leftTime == default(TimeSpan)) break;
			ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
			BclHelpers.WriteTimeSpan(leftTime, writer);
		} while (false);
	}
	/// <summary>
	/// Decodes TownHallAcquireCoinResponse. Fields 3 and 4 share the currency local, and each
	/// assigns it before use, so they do not affect each other.
	/// </summary>
	static VELROVIK.ClientServerPacket.ToClient.TownHallAcquireCoinResponse Read(VELROVIK.ClientServerPacket.ToClient.TownHallAcquireCoinResponse value, ProtoReader reader) {
		var field = default(int);
		var number = default(int);
		var serial = default(long);
		var existingCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var currency = default(VELROVIK.ShareDataFormat.UserCost);
		var leftTime = default(TimeSpan);
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (field == 1) {
				number = reader.ReadInt32();
				value.ResultNumber = number;
				continue;
			}
			if (field == 2) {
				serial = reader.ReadInt64();
				value.TransactionSerial = serial;
				continue;
			}
			if (field == 3) {
				// Reads into the existing AcquareCurrency and writes the result back to the same
				// property.
				existingCurrency = value.AcquareCurrency;
				{
					var token = ProtoReader.StartSubItem(reader);
					var result = Read(existingCurrency, reader);
					ProtoReader.EndSubItem(token, reader);
					currency = result;
					value.AcquareCurrency = currency;
				}
				continue;
			}
			switch (field) {
				case 4: {
					var existing = value.ChangedCurrency;
					{
						var token = ProtoReader.StartSubItem(reader);
						var result = Read(existing, reader);
						ProtoReader.EndSubItem(token, reader);
						currency = result;
						value.ChangedCurrency = currency;
					}
					continue;
				}
				case 5: {
					// Field 5 is decoded as a BclHelpers TimeSpan.
					leftTime = BclHelpers.ReadTimeSpan(reader);
					value.NextMakeCoinLeftTime = leftTime;
					continue;
				}
				default: {
					reader.SkipField();
					continue;
				}
			}
		}
		return value;
	}
	/// <summary>
	/// Writes ResourceInventoryUpgradeResponse: two UserCost sub-messages on fields 3 and 4 that
	/// are always present, and three capacity ints on fields 5 to 7.
	/// </summary>
	static void Write(VELROVIK.ClientServerPacket.ToClient.ResourceInventoryUpgradeResponse value, ProtoWriter writer) {
		var token = default(SubItemToken);
		var number = default(int);
		var serial = default(long);
		var usedCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var changedCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var inventoryLevel = default(int);
		var maxCapacity = default(int);
		var increaseCapacity = default(int);
		do {
			number = value.ResultNumber;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		do {
			serial = value.TransactionSerial;
			if (serial == default(long)) break;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(serial, writer);
		} while (false);
		usedCurrency = value.UsedCurrency;
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(usedCurrency, writer);
		ProtoWriter.EndSubItem(token, writer);
		changedCurrency = value.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(changedCurrency, writer);
		ProtoWriter.EndSubItem(token, writer);
		// Each of these ints is omitted when it is 0. A level of 3 with capacity 0 therefore
		// writes field 5 only, and field 6 is absent.
		do {
			inventoryLevel = value.ResourceInventoryLevel;
			if (inventoryLevel == default(int)) break;
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteInt32(inventoryLevel, writer);
		} while (false);
		do {
			maxCapacity = value.MaxResourceItemCountCapacity;
			if (maxCapacity == default(int)) break;
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt32(maxCapacity, writer);
		} while (false);
		do {
			increaseCapacity = value.IncreaseResourceItemCountCapacity;
			if (increaseCapacity == default(int)) break;
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteInt32(increaseCapacity, writer);
		} while (false);
	}
	/// <summary>
	/// Decodes ResourceInventoryUpgradeResponse. Fields 5 to 7 each overwrite their int property
	/// directly.
	/// </summary>
	static VELROVIK.ClientServerPacket.ToClient.ResourceInventoryUpgradeResponse Read(VELROVIK.ClientServerPacket.ToClient.ResourceInventoryUpgradeResponse value, ProtoReader reader) {
		var field = default(int);
		var number = default(int);
		var serial = default(long);
		var existingCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var currency = default(VELROVIK.ShareDataFormat.UserCost);
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (field == 1) {
				number = reader.ReadInt32();
				value.ResultNumber = number;
				continue;
			}
			if (field == 2) {
				serial = reader.ReadInt64();
				value.TransactionSerial = serial;
				continue;
			}
			if (field == 3) {
				existingCurrency = value.UsedCurrency;
				{
					var token = ProtoReader.StartSubItem(reader);
					var result = Read(existingCurrency, reader);
					ProtoReader.EndSubItem(token, reader);
					currency = result;
					value.UsedCurrency = currency;
				}
				continue;
			}
			// Here ChangedCurrency is assigned after the inner block rather than inside it.
			// Because currency holds the nested result at that point, the effect is the same as in
			// the other branches.
			if (field == 4) {
				{
					var existing = value.ChangedCurrency;
					var token = ProtoReader.StartSubItem(reader);
					var result = Read(existing, reader);
					ProtoReader.EndSubItem(token, reader);
					currency = result;
				}
				value.ChangedCurrency = currency;
				continue;
			}
			switch (field) {
				case 5: {
					number = reader.ReadInt32();
					value.ResourceInventoryLevel = number;
					continue;
				}
				case 6: {
					number = reader.ReadInt32();
					value.MaxResourceItemCountCapacity = number;
					continue;
				}
				case 7: {
					number = reader.ReadInt32();
					value.IncreaseResourceItemCountCapacity = number;
					continue;
				}
				default: {
					reader.SkipField();
					continue;
				}
			}
		}
		return value;
	}
	/// <summary>
	/// Writes ResourceItemSellRegistResponse. The two UserItem fields are optional, and the
	/// UserSellResourceItem field is always written.
	/// </summary>
	static void Write(VELROVIK.ClientServerPacket.ToClient.ResourceItemSellRegistResponse value, ProtoWriter writer) {
		var token = default(SubItemToken);
		var number = default(int);
		var serial = default(long);
		var registItem = default(VELROVIK.ShareDataFormat.UserItem);
		var changedItem = default(VELROVIK.ShareDataFormat.UserItem);
		var sellItem = default(VELROVIK.ShareDataFormat.UserSellResourceItem);
		do {
			number = value.ResultNumber;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		do {
			serial = value.TransactionSerial;
			if (serial == default(long)) break;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(serial, writer);
		} while (false);
		registItem = value.RegistResourceItem;
		// The object cast forces a reference comparison with null. When the item is null, field 3
		// is left out of the stream entirely.
		if ((object)registItem != null) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			// Unlike the UserCost fields, the item instance itself is passed to StartSubItem, so
			// the writer can include it in its recursion tracking.
			token = ProtoWriter.StartSubItem(registItem, writer);
			Write(registItem, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		changedItem = value.ChangedResourceItem;
		// A null ChangedResourceItem likewise omits field 4.
		if ((object)changedItem != null) {
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			token = ProtoWriter.StartSubItem(changedItem, writer);
			Write(changedItem, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		// SellResourceItem has no null check. Field 5 is written on every call, and the nested
		// Write receives the value as it is.
		sellItem = value.SellResourceItem;
		ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(sellItem, writer);
		ProtoWriter.EndSubItem(token, writer);
	}
	/// <summary>
	/// Decodes ResourceItemSellRegistResponse. The item fields are reassigned only when the nested
	/// Read returns something non-null.
	/// </summary>
	static VELROVIK.ClientServerPacket.ToClient.ResourceItemSellRegistResponse Read(VELROVIK.ClientServerPacket.ToClient.ResourceItemSellRegistResponse value, ProtoReader reader) {
		var field = default(int);
		var number = default(int);
		var serial = default(long);
		var existingItem = default(VELROVIK.ShareDataFormat.UserItem);
		var item = default(VELROVIK.ShareDataFormat.UserItem);
		var sellItem = default(VELROVIK.ShareDataFormat.UserSellResourceItem);
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (field == 1) {
				number = reader.ReadInt32();
				value.ResultNumber = number;
				continue;
			}
			if (field == 2) {
				serial = reader.ReadInt64();
				value.TransactionSerial = serial;
				continue;
			}
			if (field == 3) {
				// The item local is shared between fields 3 and 4, but each branch assigns it from
				// its own nested Read before testing it.
				existingItem = value.RegistResourceItem;
				{
					var token = ProtoReader.StartSubItem(reader);
					var result = Read(existingItem, reader);
					ProtoReader.EndSubItem(token, reader);
					item = result;
				}
				// A null result leaves RegistResourceItem at its prior value instead of clearing
				// it.
				if ((object)item != null) {
					value.RegistResourceItem = item;
				}
				continue;
			}
			if (field == 4) {
				{
					var existing = value.ChangedResourceItem;
					var token = ProtoReader.StartSubItem(reader);
					var result = Read(existing, reader);
					ProtoReader.EndSubItem(token, reader);
					item = result;
				}
				if ((object)item != null) {
					value.ChangedResourceItem = item;
				}
				continue;
			}
			switch (field) {
				case 5: {
					// Field 5 always assigns the returned value, with no null test.
					var existing = value.SellResourceItem;
					{
						var token = ProtoReader.StartSubItem(reader);
						var result = Read(existing, reader);
						ProtoReader.EndSubItem(token, reader);
						sellItem = result;
						value.SellResourceItem = sellItem;
					}
					continue;
				}
				default: {
					reader.SkipField();
					continue;
				}
			}
		}
		return value;
	}
	/// <summary>
	/// Writes ResourceItemSellCompleteResponse: result, serial, and two UserCost sub-messages on
	/// fields 3 and 4 that are always emitted.
	/// </summary>
	static void Write(VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteResponse value, ProtoWriter writer) {
		var token = default(SubItemToken);
		var number = default(int);
		var serial = default(long);
		var acquireCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var changedCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		do {
			number = value.ResultNumber;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		do {
			serial = value.TransactionSerial;
			if (serial == default(long)) break;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(serial, writer);
		} while (false);
		acquireCurrency = value.AcquireCurrency;
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(acquireCurrency, writer);
		ProtoWriter.EndSubItem(token, writer);
		changedCurrency = value.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(changedCurrency, writer);
		ProtoWriter.EndSubItem(token, writer);
	}
	/// <summary>
	/// Decodes ResourceItemSellCompleteResponse into the given instance and returns it.
	/// </summary>
	static VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteResponse Read(VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteResponse value, ProtoReader reader) {
		var field = default(int);
		var number = default(int);
		var serial = default(long);
		var existingCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var currency = default(VELROVIK.ShareDataFormat.UserCost);
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (field == 1) {
				number = reader.ReadInt32();
				value.ResultNumber = number;
				continue;
			}
			if (field == 2) {
				serial = reader.ReadInt64();
				value.TransactionSerial = serial;
				continue;
			}
			if (field == 3) {
				// The nested Read starts from the current AcquireCurrency, and its result replaces
				// the property.
				existingCurrency = value.AcquireCurrency;
				{
					var token = ProtoReader.StartSubItem(reader);
					var result = Read(existingCurrency, reader);
					ProtoReader.EndSubItem(token, reader);
					currency = result;
					value.AcquireCurrency = currency;
				}
				continue;
			}
			switch (field) {
				case 4: {
					var existing = value.ChangedCurrency;
					{
						var token = ProtoReader.StartSubItem(reader);
						var result = Read(existing, reader);
						ProtoReader.EndSubItem(token, reader);
						currency = result;
						value.ChangedCurrency = currency;
					}
					continue;
				}
				default: {
					reader.SkipField();
					continue;
				}
			}
		}
		return value;
	}
	/// <summary>
	/// Writes ResourceItemSellCompleteWithCashResponse: two UserCost fields that are always
	/// present, then ChangedCurrencyList as repeated field 5.
	/// </summary>
	static void Write(VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteWithCashResponse value, ProtoWriter writer) {
		var token = default(SubItemToken);
		var number = default(int);
		var serial = default(long);
		var usedCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var acquireCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		do {
			number = value.ResultNumber;
			if (number == default(int)) break;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(number, writer);
		} while (false);
		do {
			serial = value.TransactionSerial;
			if (serial == default(long)) break;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(serial, writer);
		} while (false);
		usedCurrency = value.UsedCurrency;
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(usedCurrency, writer);
		ProtoWriter.EndSubItem(token, writer);
		acquireCurrency = value.AcquireCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
		token = ProtoWriter.StartSubItem(null, writer);
		Write(acquireCurrency, writer);
		ProtoWriter.EndSubItem(token, writer);
		// A null list writes nothing, and so does an empty one, because the loop runs zero times.
		// A reader cannot tell these two cases apart.
		do {
			var list = value.ChangedCurrencyList;
			if (list == null) break;
			using (var enumerator = list.GetEnumerator()) {
				while (enumerator.MoveNext()) {
					var item = enumerator.Current;
					// Each element gets its own field-5 header and length-delimited sub-item,
					// since messages cannot be packed. A list of three costs becomes three
					// consecutive field-5 records.
					ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
					token = ProtoWriter.StartSubItem(null, writer);
					Write(item, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
		} while (false);
	}
	/// <summary>
	/// Decodes ResourceItemSellCompleteWithCashResponse. Fields 3 and 4 are single UserCost values,
	/// and field 5 appends to a list.
	/// </summary>
	static VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteWithCashResponse Read(VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteWithCashResponse value, ProtoReader reader) {
		var field = default(int);
		var number = default(int);
		var serial = default(long);
		var existingCurrency = default(VELROVIK.ShareDataFormat.UserCost);
		var currency = default(VELROVIK.ShareDataFormat.UserCost);
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (field == 1) {
				number = reader.ReadInt32();
				value.ResultNumber = number;
				continue;
			}
			if (field == 2) {
				serial = reader.ReadInt64();
				value.TransactionSerial = serial;
				continue;
			}
			if (field == 3) {
				existingCurrency = value.UsedCurrency;
				{
					var token = ProtoReader.StartSubItem(reader);
					var result = Read(existingCurrency, reader);
					ProtoReader.EndSubItem(token, reader);
					currency = result;
					value.UsedCurrency = currency;
				}
				continue;
			}
			switch (field) {
				case 4: {
					var existing = value.AcquireCurrency;
					{
						var token = ProtoReader.StartSubItem(reader);
						var result = Read(existing, reader);
						ProtoReader.EndSubItem(token, reader);
						currency = result;
						value.AcquireCurrency = currency;
					}
					continue;
				}
				case 5: {
					// If the instance already holds a list, decoded items are appended to it in
					// place. Otherwise a new list is created.
					var existing = value.ChangedCurrencyList;
					var list = existing;
					if (list == null) {
						list = new List<VELROVIK.ShareDataFormat.UserCost>();
					}
					// FieldNumber is the header just read by the outer loop, 5 here. It is kept so
					// that the loop below consumes only consecutive entries of this same field.
					number = reader.FieldNumber;
					do {
						var token = ProtoReader.StartSubItem(reader);
						// Each element is decoded from a default UserCost instead of being merged
						// into an existing element.
						var item = Read(default(VELROVIK.ShareDataFormat.UserCost), reader);
						ProtoReader.EndSubItem(token, reader);
						list.Add(item);
					} while (reader.TryReadFieldHeader(number));
					// The property is assigned only when a new list was created. An existing list
					// has already been extended in place, so nothing needs to be stored back.
					var changed = list == existing ? null : list;
					if (changed != null) {
						value.ChangedCurrencyList = changed;
					}
					continue;
				}
				default: {
					reader.SkipField();
					continue;
				}
			}
		}
		// The same instance that was passed in is returned, now holding the decoded fields.
		return value;
	}
}
