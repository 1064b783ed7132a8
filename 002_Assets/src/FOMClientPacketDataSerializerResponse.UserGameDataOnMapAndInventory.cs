/*
 * Serializes and deserializes several game-data response messages in the protobuf wire format,
 * using protobuf-net's ProtoWriter and ProtoReader inside a TypeModel partial class. Each response
 * type has a static Write that emits its fields as numbered, tagged entries. Each also has a Read
 * that loops over field headers until the message ends, dispatches by field number and skips
 * unknown numbers. Every layout here starts with field 1 (ResultNumber) and field 2
 * (TransactionSerial), then adds a repeated list of nested records and, for some types, extra
 * counters. Nested records are framed with StartSubItem/EndSubItem and passed to the Read/Write
 * overload for their own type, so a type's Write and Read must agree on every field number and
 * wire type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
{
	/// <summary>
	/// Fills obj from the current message, looping until ReadFieldHeader returns 0 at the end of
	/// the message or of the enclosing sub-item. It stores fields 1 and 2 and appends each field-3
	/// record to FactoriesOnMap. Fields that are absent from the payload leave obj's properties as
	/// they were.
	/// </summary>
	private static VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnMapResponse Read(VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnMapResponse obj, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				// Once the field number held in num has been matched it is no longer needed, so
				// the variable is reused for the value; the next pass of the loop reads a fresh
				// header into it.
				num = source.ReadInt32();
				obj.ResultNumber = num;
				continue;
			}
			if (num == 2)
			{
				long num2 = source.ReadInt64();
				obj.TransactionSerial = num2;
				continue;
			}
			if (num == 3)
			{
				// The list is created only when at least one field-3 entry arrives. If obj started
				// with a null list and the payload has no records, the list stays null rather than
				// becoming empty. An existing list is appended to, never cleared.
				if (obj.FactoriesOnMap == null)
				{
					obj.FactoriesOnMap = new List<VELROVIK.ShareDataFormat.UserFactoryOnMap>();
				}
				List<VELROVIK.ShareDataFormat.UserFactoryOnMap> factoriesOnMap = obj.FactoriesOnMap;
				int fieldNumber;
				// Keeping the current field number lets the do/while drain a run of consecutive
				// field-3 entries in one pass. For records a then b, it reads a,
				// TryReadFieldHeader(3) matches and it reads b. The next header differs, so
				// TryReadFieldHeader returns false and leaves that header for the outer loop.
				fieldNumber = source.FieldNumber;
				do
				{
					// Each record is length-prefixed. StartSubItem confines reading to that
					// length, and its token must be passed to EndSubItem to return the reader to
					// the enclosing message.
					SubItemToken token = ProtoReader.StartSubItem(source);
					// Passing the type's default value instead of an existing instance means every
					// record is read as a new list element.
					VELROVIK.ShareDataFormat.UserFactoryOnMap item = FOMClientPacketDataSerializerResponse.Read(default(VELROVIK.ShareDataFormat.UserFactoryOnMap), source);
					ProtoReader.EndSubItem(token, source);
					factoriesOnMap.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			// Unknown field numbers are skipped by wire type rather than rejected, so a payload
			// carrying fields this reader does not know still decodes.
			source.SkipField();
		}
		return obj;
	}
	/// <summary>
	/// Writes fields in ascending number order. A ResultNumber or TransactionSerial of 0 is
	/// omitted, and a Read into a new object turns the omission back into 0. Each
	/// FactoriesOnInventory entry becomes its own field-3 record. A null list and an empty list
	/// produce the same bytes: nothing for field 3.
	/// </summary>
	private static void Write(VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnInventoryResponse obj, ProtoWriter dest)
	{
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			// The header is (field << 3) | wire type, here (1 << 3) | 0 = 8. Values are written as
			// varints, so a negative ResultNumber such as -1 takes ten bytes.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		if (obj.FactoriesOnInventory != null)
		{
			using (List<VELROVIK.ShareDataFormat.UserFactoryOnInventory>.Enumerator enumerator = obj.FactoriesOnInventory.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					VELROVIK.ShareDataFormat.UserFactoryOnInventory item = enumerator.Current;
					SubItemToken token;
					// Repeated entries are not packed. Each one gets its own header, (3 << 3) | 2
					// = 26, followed by a length prefix and the record bytes.
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					// The token returned here must be passed to EndSubItem, which closes the
					// record and settles its length prefix.
					token = ProtoWriter.StartSubItem(null, dest);
					FOMClientPacketDataSerializerResponse.Write(item, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
	/// <summary>
	/// Decodes the factory-inventory layout with the same loop as the map-factory reader, except
	/// that field 3 appends to FactoriesOnInventory.
	/// </summary>
	private static VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnInventoryResponse Read(VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnInventoryResponse obj, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				num = source.ReadInt32();
				obj.ResultNumber = num;
				continue;
			}
			if (num == 2)
			{
				long num2 = source.ReadInt64();
				obj.TransactionSerial = num2;
				continue;
			}
			if (num == 3)
			{
				// Because the list is created lazily and then appended to, reading two payloads
				// into one object accumulates the records of both.
				if (obj.FactoriesOnInventory == null)
				{
					obj.FactoriesOnInventory = new List<VELROVIK.ShareDataFormat.UserFactoryOnInventory>();
				}
				List<VELROVIK.ShareDataFormat.UserFactoryOnInventory> factoriesOnInventory = obj.FactoriesOnInventory;
				int fieldNumber;
				fieldNumber = source.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					VELROVIK.ShareDataFormat.UserFactoryOnInventory item = FOMClientPacketDataSerializerResponse.Read(default(VELROVIK.ShareDataFormat.UserFactoryOnInventory), source);
					ProtoReader.EndSubItem(token, source);
					factoriesOnInventory.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			source.SkipField();
		}
		return obj;
	}
	/// <summary>
	/// Writes field 3 once per house. A response with ResultNumber 0, TransactionSerial 0 and no
	/// houses encodes to zero bytes.
	/// </summary>
	private static void Write(VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnMapResponse obj, ProtoWriter dest)
	{
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		if (obj.HousesOnMap != null)
		{
			using (List<VELROVIK.ShareDataFormat.UserHouseOnMap>.Enumerator enumerator = obj.HousesOnMap.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					VELROVIK.ShareDataFormat.UserHouseOnMap item = enumerator.Current;
					SubItemToken token = default(SubItemToken);
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					token = ProtoWriter.StartSubItem(item, dest);
					FOMClientPacketDataSerializerResponse.Write(item, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
	/// <summary>
	/// Mirrors the house-on-map writer field for field. A stream from that writer with two houses
	/// yields a list of two, in the order they were written.
	/// </summary>
	private static VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnMapResponse Read(VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnMapResponse obj, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				num = source.ReadInt32();
				obj.ResultNumber = num;
				continue;
			}
			if (num == 2)
			{
				long num2 = source.ReadInt64();
				obj.TransactionSerial = num2;
				continue;
			}
			if (num == 3)
			{
				if (obj.HousesOnMap == null)
				{
					obj.HousesOnMap = new List<VELROVIK.ShareDataFormat.UserHouseOnMap>();
				}
				List<VELROVIK.ShareDataFormat.UserHouseOnMap> housesOnMap = obj.HousesOnMap;
				int fieldNumber;
				fieldNumber = source.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					VELROVIK.ShareDataFormat.UserHouseOnMap item = FOMClientPacketDataSerializerResponse.Read(default(VELROVIK.ShareDataFormat.UserHouseOnMap), source);
					ProtoReader.EndSubItem(token, source);
					housesOnMap.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			source.SkipField();
		}
		return obj;
	}
	/// <summary>
	/// Uses the same layout as the house-on-map writer, with HousesOnInventory as the repeated
	/// field 3.
	/// </summary>
	private static void Write(VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnInventoryResponse obj, ProtoWriter dest)
	{
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		if (obj.HousesOnInventory != null)
		{
			using (List<VELROVIK.ShareDataFormat.UserHouseOnInventory>.Enumerator enumerator = obj.HousesOnInventory.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					VELROVIK.ShareDataFormat.UserHouseOnInventory item = enumerator.Current;
					SubItemToken token = default(SubItemToken);
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					token = ProtoWriter.StartSubItem(item, dest);
					FOMClientPacketDataSerializerResponse.Write(item, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
	/// <summary>
	/// Decodes the house-inventory layout. Field-3 entries split apart by other fields are still
	/// collected: the outer loop comes back to field 3 and appends to the list it already created.
	/// </summary>
	private static VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnInventoryResponse Read(VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnInventoryResponse obj, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				num = source.ReadInt32();
				obj.ResultNumber = num;
				continue;
			}
			if (num == 2)
			{
				long num2 = source.ReadInt64();
				obj.TransactionSerial = num2;
				continue;
			}
			if (num == 3)
			{
				if (obj.HousesOnInventory == null)
				{
					obj.HousesOnInventory = new List<VELROVIK.ShareDataFormat.UserHouseOnInventory>();
				}
				List<VELROVIK.ShareDataFormat.UserHouseOnInventory> housesOnInventory = obj.HousesOnInventory;
				int fieldNumber;
				fieldNumber = source.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					VELROVIK.ShareDataFormat.UserHouseOnInventory item = FOMClientPacketDataSerializerResponse.Read(default(VELROVIK.ShareDataFormat.UserHouseOnInventory), source);
					ProtoReader.EndSubItem(token, source);
					housesOnInventory.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			source.SkipField();
		}
		return obj;
	}
	/// <summary>
	/// Adds two scalar fields after the decoration list: field 4 holds DecoInventoryLevel and field
	/// 5 MaxDecoInventorySlot, each omitted when 0. The list goes first on the wire, but the
	/// matching reader does not depend on that order.
	/// </summary>
	private static void Write(VELROVIK.ClientServerPacket.ToClient.UserGameDataDecoOnInventoryResponse obj, ProtoWriter dest)
	{
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		if (obj.DecosOnInventory != null)
		{
			using (List<VELROVIK.ShareDataFormat.UserItem>.Enumerator enumerator = obj.DecosOnInventory.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					VELROVIK.ShareDataFormat.UserItem item = enumerator.Current;
					SubItemToken token = default(SubItemToken);
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					token = ProtoWriter.StartSubItem(item, dest);
					FOMClientPacketDataSerializerResponse.Write(item, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		// Level and slot count use the same varint encoding as ResultNumber, header (4 << 3) | 0 =
		// 32 for the level.
		int decoInventoryLevel = obj.DecoInventoryLevel;
		if (decoInventoryLevel != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(decoInventoryLevel, dest);
		}
		int maxDecoInventorySlot = obj.MaxDecoInventorySlot;
		if (maxDecoInventorySlot != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(maxDecoInventorySlot, dest);
		}
	}
	/// <summary>
	/// Accepts fields 1 to 5 in any order. A level or slot count missing from the payload keeps
	/// whatever obj held, which is 0 on a new object.
	/// </summary>
	private static VELROVIK.ClientServerPacket.ToClient.UserGameDataDecoOnInventoryResponse Read(VELROVIK.ClientServerPacket.ToClient.UserGameDataDecoOnInventoryResponse obj, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				num = source.ReadInt32();
				obj.ResultNumber = num;
				continue;
			}
			if (num == 2)
			{
				long num2 = source.ReadInt64();
				obj.TransactionSerial = num2;
				continue;
			}
			if (num == 3)
			{
				if (obj.DecosOnInventory == null)
				{
					obj.DecosOnInventory = new List<VELROVIK.ShareDataFormat.UserItem>();
				}
				List<VELROVIK.ShareDataFormat.UserItem> decosOnInventory = obj.DecosOnInventory;
				int fieldNumber;
				fieldNumber = source.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					VELROVIK.ShareDataFormat.UserItem item = FOMClientPacketDataSerializerResponse.Read(default(VELROVIK.ShareDataFormat.UserItem), source);
					ProtoReader.EndSubItem(token, source);
					decosOnInventory.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			if (num == 4)
			{
				int decoInventoryLevel = source.ReadInt32();
				obj.DecoInventoryLevel = decoInventoryLevel;
				continue;
			}
			if (num == 5)
			{
				int num3 = source.ReadInt32();
				obj.MaxDecoInventorySlot = num3;
				continue;
			}
			source.SkipField();
		}
		return obj;
	}
	/// <summary>
	/// Uses the same five-field layout as the decoration writer: tiles in field 3,
	/// TileInventoryLevel in 4 and MaxTileInventorySlot in 5. Both writers encode their lists with
	/// the same UserItem record writer.
	/// </summary>
	private static void Write(VELROVIK.ClientServerPacket.ToClient.UserGameDataTileOnInventoryResponse obj, ProtoWriter dest)
	{
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		if (obj.TilesOnInventory != null)
		{
			using (List<VELROVIK.ShareDataFormat.UserItem>.Enumerator enumerator = obj.TilesOnInventory.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					VELROVIK.ShareDataFormat.UserItem item = enumerator.Current;
					SubItemToken token = default(SubItemToken);
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					token = ProtoWriter.StartSubItem(item, dest);
					FOMClientPacketDataSerializerResponse.Write(item, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		int tileInventoryLevel = obj.TileInventoryLevel;
		if (tileInventoryLevel != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(tileInventoryLevel, dest);
		}
		int maxTileInventorySlot = obj.MaxTileInventorySlot;
		if (maxTileInventorySlot != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(maxTileInventorySlot, dest);
		}
	}
	/// <summary>
	/// The field numbers here must match the tile writer. If the two disagreed, values would land
	/// in the wrong property or be skipped as unknown.
	/// </summary>
	private static VELROVIK.ClientServerPacket.ToClient.UserGameDataTileOnInventoryResponse Read(VELROVIK.ClientServerPacket.ToClient.UserGameDataTileOnInventoryResponse obj, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				num = source.ReadInt32();
				obj.ResultNumber = num;
				continue;
			}
			if (num == 2)
			{
				long num2 = source.ReadInt64();
				obj.TransactionSerial = num2;
				continue;
			}
			if (num == 3)
			{
				if (obj.TilesOnInventory == null)
				{
					obj.TilesOnInventory = new List<VELROVIK.ShareDataFormat.UserItem>();
				}
				List<VELROVIK.ShareDataFormat.UserItem> tilesOnInventory = obj.TilesOnInventory;
				int fieldNumber;
				fieldNumber = source.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					VELROVIK.ShareDataFormat.UserItem item = FOMClientPacketDataSerializerResponse.Read(default(VELROVIK.ShareDataFormat.UserItem), source);
					ProtoReader.EndSubItem(token, source);
					tilesOnInventory.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			if (num == 4)
			{
				int tileInventoryLevel = source.ReadInt32();
				obj.TileInventoryLevel = tileInventoryLevel;
				continue;
			}
			if (num == 5)
			{
				int num3 = source.ReadInt32();
				obj.MaxTileInventorySlot = num3;
				continue;
			}
			source.SkipField();
		}
		return obj;
	}
	/// <summary>
	/// Carries paging data: field 3 PageIndex and field 4 MaxPage come before the repeated field-5
	/// pieces. A PageIndex of 0 is not written, so a reader working into a new object sees 0 either
	/// way.
	/// </summary>
	private static void Write(VELROVIK.ClientServerPacket.ToClient.UserGameDataMapPieceResponse obj, ProtoWriter dest)
	{
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		int pageIndex = obj.PageIndex;
		if (pageIndex != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(pageIndex, dest);
		}
		int maxPage = obj.MaxPage;
		if (maxPage != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(maxPage, dest);
		}
		if (obj.MapPieces != null)
		{
			using (List<VELROVIK.ShareDataFormat.UserMapPiece>.Enumerator enumerator = obj.MapPieces.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					VELROVIK.ShareDataFormat.UserMapPiece item = enumerator.Current;
					SubItemToken token = default(SubItemToken);
					// Each piece gets its own header, (5 << 3) | 2 = 42, followed by a length
					// prefix.
					ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
					token = ProtoWriter.StartSubItem(item, dest);
					FOMClientPacketDataSerializerResponse.Write(item, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
	/// <summary>
	/// Reads the paging values and the pieces. If several pages are read into one object, MapPieces
	/// gathers the pieces of all of them, while PageIndex and MaxPage keep the last values read.
	/// </summary>
	private static VELROVIK.ClientServerPacket.ToClient.UserGameDataMapPieceResponse Read(VELROVIK.ClientServerPacket.ToClient.UserGameDataMapPieceResponse obj, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				num = source.ReadInt32();
				obj.ResultNumber = num;
				continue;
			}
			if (num == 2)
			{
				long num2 = source.ReadInt64();
				obj.TransactionSerial = num2;
				continue;
			}
			if (num == 3)
			{
				int num3 = source.ReadInt32();
				obj.PageIndex = num3;
				continue;
			}
			if (num == 4)
			{
				int num4 = source.ReadInt32();
				obj.MaxPage = num4;
				continue;
			}
			if (num == 5)
			{
				if (obj.MapPieces == null)
				{
					obj.MapPieces = new List<VELROVIK.ShareDataFormat.UserMapPiece>();
				}
				List<VELROVIK.ShareDataFormat.UserMapPiece> mapPieces = obj.MapPieces;
				int fieldNumber;
				fieldNumber = source.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					VELROVIK.ShareDataFormat.UserMapPiece item = FOMClientPacketDataSerializerResponse.Read(default(VELROVIK.ShareDataFormat.UserMapPiece), source);
					ProtoReader.EndSubItem(token, source);
					mapPieces.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			source.SkipField();
		}
		return obj;
	}
	/// <summary>
	/// Three-field layout whose repeated field 3 carries UserBasicFactoryData records.
	/// </summary>
	private static void Write(VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicFactoryResponse obj, ProtoWriter dest)
	{
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		if (obj.BasicFactories != null)
		{
			using (List<VELROVIK.ShareDataFormat.UserBasicFactoryData>.Enumerator enumerator = obj.BasicFactories.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					VELROVIK.ShareDataFormat.UserBasicFactoryData item = enumerator.Current;
					SubItemToken token = default(SubItemToken);
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					token = ProtoWriter.StartSubItem(item, dest);
					FOMClientPacketDataSerializerResponse.Write(item, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
	/// <summary>
	/// Decodes the basic-factory layout and skips any field number other than 1 to 3.
	/// </summary>
	private static VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicFactoryResponse Read(VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicFactoryResponse obj, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				num = source.ReadInt32();
				obj.ResultNumber = num;
				continue;
			}
			if (num == 2)
			{
				long num2 = source.ReadInt64();
				obj.TransactionSerial = num2;
				continue;
			}
			if (num == 3)
			{
				if (obj.BasicFactories == null)
				{
					obj.BasicFactories = new List<VELROVIK.ShareDataFormat.UserBasicFactoryData>();
				}
				List<VELROVIK.ShareDataFormat.UserBasicFactoryData> basicFactories = obj.BasicFactories;
				int fieldNumber;
				fieldNumber = source.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					VELROVIK.ShareDataFormat.UserBasicFactoryData item = FOMClientPacketDataSerializerResponse.Read(default(VELROVIK.ShareDataFormat.UserBasicFactoryData), source);
					ProtoReader.EndSubItem(token, source);
					basicFactories.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			source.SkipField();
		}
		return obj;
	}
	/// <summary>
	/// Writes the widest layout in this class: level (field 3, int32), current and maximum item
	/// totals (fields 4 and 5, int64), the sell-resource record (field 6) and the resource items
	/// (field 7). The totals are 64-bit varints, so counts above 2,147,483,647 are carried intact.
	/// </summary>
	private static void Write(VELROVIK.ClientServerPacket.ToClient.UserGameDataResourceInventoryResponse obj, ProtoWriter dest)
	{
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		// InvenoryLevel is spelled as the property is declared.
		int invenoryLevel = obj.InvenoryLevel;
		if (invenoryLevel != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(invenoryLevel, dest);
		}
		long currentItemTotalCount = obj.CurrentItemTotalCount;
		if (currentItemTotalCount != 0L)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt64(currentItemTotalCount, dest);
		}
		long maxItemTotalCount = obj.MaxItemTotalCount;
		if (maxItemTotalCount != 0L)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt64(maxItemTotalCount, dest);
		}
		// Unlike the other fields, field 6 has no zero or null check before it: its header and
		// sub-item are emitted on every call.
		UserSellResourceItem sellResourceItem = obj.SellResourceItem;
		ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
		// This token variable is reused for each resource item below; every StartSubItem replaces
		// it before its matching EndSubItem.
		SubItemToken token = ProtoWriter.StartSubItem(null, dest);
		FOMClientPacketDataSerializerResponse.Write(sellResourceItem, dest);
		ProtoWriter.EndSubItem(token, dest);
		if (obj.ResourceItems != null)
		{
			using (List<VELROVIK.ShareDataFormat.UserItem>.Enumerator enumerator = obj.ResourceItems.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					VELROVIK.ShareDataFormat.UserItem item = enumerator.Current;
					ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
					token = ProtoWriter.StartSubItem(item, dest);
					FOMClientPacketDataSerializerResponse.Write(item, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
	/// <summary>
	/// Decodes fields 1 to 7. Unlike the list records, field 6 is read into the existing
	/// SellResourceItem rather than into a default value.
	/// </summary>
	private static VELROVIK.ClientServerPacket.ToClient.UserGameDataResourceInventoryResponse Read(VELROVIK.ClientServerPacket.ToClient.UserGameDataResourceInventoryResponse obj, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				num = source.ReadInt32();
				obj.ResultNumber = num;
				continue;
			}
			if (num == 2)
			{
				long num2 = source.ReadInt64();
				obj.TransactionSerial = num2;
				continue;
			}
			if (num == 3)
			{
				int num3 = source.ReadInt32();
				obj.InvenoryLevel = num3;
				continue;
			}
			if (num == 4)
			{
				long num4 = source.ReadInt64();
				obj.CurrentItemTotalCount = num4;
				continue;
			}
			if (num == 5)
			{
				long num5 = source.ReadInt64();
				obj.MaxItemTotalCount = num5;
				continue;
			}
			// One token variable serves both the single field-6 record and each field-7 list
			// record.
			SubItemToken token;
			if (num == 6)
			{
				token = ProtoReader.StartSubItem(source);
				// The nested reader is given the current property value, and whatever it returns
				// replaces the property. If field 6 appears twice, the second read receives the
				// result of the first.
				UserSellResourceItem sellResourceItem = FOMClientPacketDataSerializerResponse.Read(obj.SellResourceItem, source);
				ProtoReader.EndSubItem(token, source);
				obj.SellResourceItem = sellResourceItem;
				continue;
			}
			if (num == 7)
			{
				// Like the other lists, ResourceItems is created only on the first field-7 entry
				// and is appended to afterwards.
				if (obj.ResourceItems == null)
				{
					obj.ResourceItems = new List<VELROVIK.ShareDataFormat.UserItem>();
				}
				List<VELROVIK.ShareDataFormat.UserItem> resourceItems = obj.ResourceItems;
				int fieldNumber;
				fieldNumber = source.FieldNumber;
				do
				{
					token = ProtoReader.StartSubItem(source);
					VELROVIK.ShareDataFormat.UserItem item = FOMClientPacketDataSerializerResponse.Read(default(VELROVIK.ShareDataFormat.UserItem), source);
					ProtoReader.EndSubItem(token, source);
					resourceItems.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			source.SkipField();
		}
		return obj;
	}
}
