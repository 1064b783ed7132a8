/*
 * Hand-coded protocol buffer encoders and decoders for a set of response messages: each Write
 * emits fields through protobuf-net's ProtoWriter, and each Read fills an existing instance from a
 * ProtoReader. Writers skip scalar fields equal to zero, false or TimeSpan.Zero and always emit
 * the two UserCost fields. They emit other nested objects only when non-null, passing each one to
 * the matching Write overload inside a StartSubItem/EndSubItem pair. Readers loop over field
 * headers until the reader returns 0, dispatch on the field number, skip unknown numbers and
 * recurse into the matching Read overload for nested objects. The field numbers used by each Write
 * must match those tested in its Read, since that number is the only link between the two.
 */
using System;
using VELROVIK;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
{
	/// <summary>
	/// Encodes fields 1 to 6 in ascending order: fields 1 to 3 are varints and fields 4 to 6 are
	/// length-delimited sub-messages. A header combines field number and wire type as (number
	/// &lt;&lt; 3) | type, so field 1 as Variant (0) becomes byte 8 and field 4 as String (2)
	/// becomes 34.
	/// </summary>
	private static void Write(BasicFactoryUpgradeResponse a, ProtoWriter b)
	{
		// A zero result is not written at all, so a reader that never sees field 1 keeps whatever
		// ResultNumber the instance it fills already holds. WriteInt32 under a Variant header
		// sign-extends negative values, so -1 takes ten bytes on the wire.
		int resultNumber = a.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			ProtoWriter.WriteInt32(resultNumber, b);
		}
		// The 64-bit serial follows the same omit-when-zero rule, written as an Int64 varint.
		long transactionSerial = a.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
			ProtoWriter.WriteInt64(transactionSerial, b);
		}
		int basicFactoryId = a.BasicFactoryId;
		if (basicFactoryId != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
			ProtoWriter.WriteInt32(basicFactoryId, b);
		}
		// Unlike the other fields, both UserCost values are written with no null check, so fields
		// 4 and 5 appear in every encoded message, each as its own length-prefixed block.
		UserCost usedCurrency = a.UsedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, b);
		// StartSubItem receives null here rather than the object being written, while the nullable
		// nested fields below pass their instance. The returned token must go back to EndSubItem
		// to close the block, and the same local is reused for the next block because each block
		// is closed before the next opens.
		SubItemToken num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(usedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
		UserCost changedCurrency = a.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(5, WireType.String, b);
		num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(changedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
		UserBasicFactoryData basicFactory = a.BasicFactory;
		// A null BasicFactory ends the method early. This only works because field 6 is the last
		// field written; any field added after it would also be dropped whenever BasicFactory is
		// null.
		if (basicFactory == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(6, WireType.String, b);
		num = ProtoWriter.StartSubItem(basicFactory, b);
		FOMClientPacketDataSerializerResponse.Write(basicFactory, b);
		ProtoWriter.EndSubItem(num, b);
	}

	/// <summary>
	/// Fills the given instance rather than creating one, so a must be non-null whenever the stream
	/// holds a known field. Fields may arrive in any order, and a repeated scalar field simply
	/// overwrites the earlier value.
	/// </summary>
	private static BasicFactoryUpgradeResponse Read(BasicFactoryUpgradeResponse a, ProtoReader b)
	{
		int num;
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
		// loop. The nested if chain is a dispatch on the field number.
		while ((num = b.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								if (num != 6)
								{
									// Unknown numbers are skipped whole, so this reader accepts
									// messages that carry fields it does not handle.
									b.SkipField();
								}
								else
								{
									SubItemToken num2 = ProtoReader.StartSubItem(b);
									// The current BasicFactory is handed to the nested Read, and
									// the result is kept only when non-null, so a null result
									// leaves the earlier value in place.
									UserBasicFactoryData userBasicFactoryData = FOMClientPacketDataSerializerResponse.Read(a.BasicFactory, b);
									ProtoReader.EndSubItem(num2, b);
									UserBasicFactoryData userBasicFactoryData2 = userBasicFactoryData;
									if (userBasicFactoryData2 != null)
									{
										a.BasicFactory = userBasicFactoryData2;
									}
								}
							}
							else
							{
								SubItemToken num3 = ProtoReader.StartSubItem(b);
								UserCost userCost = FOMClientPacketDataSerializerResponse.Read(a.ChangedCurrency, b);
								ProtoReader.EndSubItem(num3, b);
								// UserCost results are assigned without the null check used for
								// BasicFactory, so whatever the nested Read returns replaces
								// ChangedCurrency.
								a.ChangedCurrency = userCost;
							}
						}
						else
						{
							SubItemToken num3 = ProtoReader.StartSubItem(b);
							UserCost userCost2 = FOMClientPacketDataSerializerResponse.Read(a.UsedCurrency, b);
							ProtoReader.EndSubItem(num3, b);
							a.UsedCurrency = userCost2;
						}
					}
					else
					{
						a.BasicFactoryId = b.ReadInt32();
					}
				}
				else
				{
					a.TransactionSerial = b.ReadInt64();
				}
			}
			else
			{
				a.ResultNumber = b.ReadInt32();
			}
		}
		// Returns the same instance it was given, so callers can use either the return value or
		// their own reference.
		return a;
	}

	/// <summary>
	/// Encodes seven fields; unlike the upgrade response, this one has no UserCost fields. Both
	/// UserItem fields are optional and are written only when non-null. The TimeSpan is written
	/// last and conditionally, so no early return is needed.
	/// </summary>
	private static void Write(BasicFactoryAcquireItemResponse a, ProtoWriter b)
	{
		int resultNumber = a.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			ProtoWriter.WriteInt32(resultNumber, b);
		}
		long transactionSerial = a.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
			ProtoWriter.WriteInt64(transactionSerial, b);
		}
		int basicFactoryId = a.BasicFactoryId;
		if (basicFactoryId != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
			ProtoWriter.WriteInt32(basicFactoryId, b);
		}
		UserItem acquiredResourceItem = a.AcquiredResourceItem;
		if (acquiredResourceItem != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, b);
			SubItemToken num = ProtoWriter.StartSubItem(acquiredResourceItem, b);
			FOMClientPacketDataSerializerResponse.Write(acquiredResourceItem, b);
			ProtoWriter.EndSubItem(num, b);
		}
		UserItem changedResourceItem = a.ChangedResourceItem;
		if (changedResourceItem != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, b);
			SubItemToken num = ProtoWriter.StartSubItem(changedResourceItem, b);
			FOMClientPacketDataSerializerResponse.Write(changedResourceItem, b);
			ProtoWriter.EndSubItem(num, b);
		}
		// A stored count of zero is omitted like the other scalars, so the reader cannot tell 0
		// from absent; both leave the property as it was before decoding.
		int leftStoredResourceItemCount = a.LeftStoredResourceItemCount;
		if (leftStoredResourceItemCount != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
			ProtoWriter.WriteInt32(leftStoredResourceItemCount, b);
		}
		TimeSpan currentMakeItemLeftTime = a.CurrentMakeItemLeftTime;
		// TimeSpan.Zero is treated as the default and dropped; any other duration, including a
		// negative one, is written as field 7.
		if (!(currentMakeItemLeftTime == TimeSpan.Zero))
		{
			ProtoWriter.WriteFieldHeader(7, WireType.String, b);
			// BclHelpers writes the duration in protobuf-net's nested form, which is why the
			// header above uses the String (length-delimited) wire type. The reader must decode it
			// with ReadTimeSpan.
			BclHelpers.WriteTimeSpan(currentMakeItemLeftTime, b);
		}
	}

	/// <summary>
	/// Decodes fields 1 to 7. Each UserItem field keeps its previous value when the nested Read
	/// returns null. Field 7 has no StartSubItem call around it because ReadTimeSpan handles the
	/// nested block itself.
	/// </summary>
	private static BasicFactoryAcquireItemResponse Read(BasicFactoryAcquireItemResponse a, ProtoReader b)
	{
		int num;
		while ((num = b.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								if (num != 6)
								{
									if (num != 7)
									{
										b.SkipField();
									}
									else
									{
										a.CurrentMakeItemLeftTime = BclHelpers.ReadTimeSpan(b);
									}
								}
								else
								{
									a.LeftStoredResourceItemCount = b.ReadInt32();
								}
							}
							else
							{
								SubItemToken num2 = ProtoReader.StartSubItem(b);
								UserItem userItem = FOMClientPacketDataSerializerResponse.Read(a.ChangedResourceItem, b);
								ProtoReader.EndSubItem(num2, b);
								UserItem userItem2 = userItem;
								if (userItem2 != null)
								{
									a.ChangedResourceItem = userItem2;
								}
							}
						}
						else
						{
							// Field 4 maps to AcquiredResourceItem and field 5 to
							// ChangedResourceItem, matching Write. Swapping either pair would
							// silently exchange the two items.
							SubItemToken num2 = ProtoReader.StartSubItem(b);
							UserItem userItem3 = FOMClientPacketDataSerializerResponse.Read(a.AcquiredResourceItem, b);
							ProtoReader.EndSubItem(num2, b);
							UserItem userItem4 = userItem3;
							if (userItem4 != null)
							{
								a.AcquiredResourceItem = userItem4;
							}
						}
					}
					else
					{
						a.BasicFactoryId = b.ReadInt32();
					}
				}
				else
				{
					a.TransactionSerial = b.ReadInt64();
				}
			}
			else
			{
				a.ResultNumber = b.ReadInt32();
			}
		}
		return a;
	}

	/// <summary>
	/// Writes six scalars only when non-zero, then the two always-present UserCost blocks as fields
	/// 7 and 8. For example, ResultNumber 0, BasicFactoryId 5 and MakedResourceItemCount 3 produce
	/// headers 24 and 40 for fields 3 and 5. Fields 1, 2, 4 and 6 are skipped, and headers 58 and
	/// 66 then open the cost blocks.
	/// </summary>
	private static void Write(BasicFactoryMakeItemWithCashResponse a, ProtoWriter b)
	{
		int resultNumber = a.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			ProtoWriter.WriteInt32(resultNumber, b);
		}
		long transactionSerial = a.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
			ProtoWriter.WriteInt64(transactionSerial, b);
		}
		int basicFactoryId = a.BasicFactoryId;
		if (basicFactoryId != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
			ProtoWriter.WriteInt32(basicFactoryId, b);
		}
		int resourceItemId = a.ResourceItemId;
		if (resourceItemId != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
			ProtoWriter.WriteInt32(resourceItemId, b);
		}
		int makedResourceItemCount = a.MakedResourceItemCount;
		if (makedResourceItemCount != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
			ProtoWriter.WriteInt32(makedResourceItemCount, b);
		}
		int leftStoredResourceItemCount = a.LeftStoredResourceItemCount;
		if (leftStoredResourceItemCount != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
			ProtoWriter.WriteInt32(leftStoredResourceItemCount, b);
		}
		UserCost usedCurrency = a.UsedCurrency;
		ProtoWriter.WriteFieldHeader(7, WireType.String, b);
		SubItemToken num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(usedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
		UserCost changedCurrency = a.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(8, WireType.String, b);
		num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(changedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
	}

	/// <summary>
	/// Decodes the same eight field numbers. Because Write omits zero scalars, a response that made
	/// no items carries no field 5, and MakedResourceItemCount keeps its value from before the
	/// read.
	/// </summary>
	private static BasicFactoryMakeItemWithCashResponse Read(BasicFactoryMakeItemWithCashResponse a, ProtoReader b)
	{
		int num;
		while ((num = b.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								if (num != 6)
								{
									if (num != 7)
									{
										if (num != 8)
										{
											b.SkipField();
										}
										else
										{
											SubItemToken num2 = ProtoReader.StartSubItem(b);
											UserCost userCost = FOMClientPacketDataSerializerResponse.Read(a.ChangedCurrency, b);
											ProtoReader.EndSubItem(num2, b);
											a.ChangedCurrency = userCost;
										}
									}
									else
									{
										SubItemToken num3 = ProtoReader.StartSubItem(b);
										UserCost userCost2 = FOMClientPacketDataSerializerResponse.Read(a.UsedCurrency, b);
										ProtoReader.EndSubItem(num3, b);
										a.UsedCurrency = userCost2;
									}
								}
								else
								{
									a.LeftStoredResourceItemCount = b.ReadInt32();
								}
							}
							else
							{
								a.MakedResourceItemCount = b.ReadInt32();
							}
						}
						else
						{
							a.ResourceItemId = b.ReadInt32();
						}
					}
					else
					{
						a.BasicFactoryId = b.ReadInt32();
					}
				}
				else
				{
					a.TransactionSerial = b.ReadInt64();
				}
			}
			else
			{
				a.ResultNumber = b.ReadInt32();
			}
		}
		return a;
	}

	/// <summary>
	/// Same layout as the upgrade response without the nested factory data. Result, serial and
	/// FactoryId are varints 1 to 3, followed by UsedCurrency and ChangedCurrency as always-present
	/// fields 4 and 5.
	/// </summary>
	private static void Write(FactoryUnlockResponse a, ProtoWriter b)
	{
		int resultNumber = a.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			ProtoWriter.WriteInt32(resultNumber, b);
		}
		long transactionSerial = a.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
			ProtoWriter.WriteInt64(transactionSerial, b);
		}
		int factoryId = a.FactoryId;
		if (factoryId != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
			ProtoWriter.WriteInt32(factoryId, b);
		}
		UserCost usedCurrency = a.UsedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, b);
		SubItemToken num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(usedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
		UserCost changedCurrency = a.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(5, WireType.String, b);
		num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(changedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
	}

	/// <summary>
	/// Decodes fields 1 to 5 into the given instance. Fields 4 and 5 are read as nested UserCost
	/// blocks and take whatever the nested Read returns; higher numbers are skipped.
	/// </summary>
	private static FactoryUnlockResponse Read(FactoryUnlockResponse a, ProtoReader b)
	{
		int num;
		while ((num = b.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								b.SkipField();
							}
							else
							{
								SubItemToken num2 = ProtoReader.StartSubItem(b);
								UserCost userCost = FOMClientPacketDataSerializerResponse.Read(a.ChangedCurrency, b);
								ProtoReader.EndSubItem(num2, b);
								a.ChangedCurrency = userCost;
							}
						}
						else
						{
							SubItemToken num3 = ProtoReader.StartSubItem(b);
							UserCost userCost2 = FOMClientPacketDataSerializerResponse.Read(a.UsedCurrency, b);
							ProtoReader.EndSubItem(num3, b);
							a.UsedCurrency = userCost2;
						}
					}
					else
					{
						a.FactoryId = b.ReadInt32();
					}
				}
				else
				{
					a.TransactionSerial = b.ReadInt64();
				}
			}
			else
			{
				a.ResultNumber = b.ReadInt32();
			}
		}
		return a;
	}

	/// <summary>
	/// Here the two UserCost blocks are fields 3 and 4 and come before the optional
	/// UnlockedDecoSetId in field 5. Cost numbering therefore differs from the factory-related
	/// responses, and each reader must use its own type's numbers.
	/// </summary>
	private static void Write(DecoUnlockResponse a, ProtoWriter b)
	{
		int resultNumber = a.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			ProtoWriter.WriteInt32(resultNumber, b);
		}
		long transactionSerial = a.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
			ProtoWriter.WriteInt64(transactionSerial, b);
		}
		UserCost usedCurrency = a.UsedCurrency;
		ProtoWriter.WriteFieldHeader(3, WireType.String, b);
		SubItemToken num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(usedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
		UserCost changedCurrency = a.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, b);
		num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(changedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
		// A deco set id of 0 is omitted, so on decode it cannot be told apart from a response that
		// carries no id.
		int unlockedDecoSetId = a.UnlockedDecoSetId;
		if (unlockedDecoSetId != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
			ProtoWriter.WriteInt32(unlockedDecoSetId, b);
		}
	}

	/// <summary>
	/// Mirrors Write: fields 3 and 4 are cost blocks and field 5 is the unlocked set id, read as a
	/// plain Int32.
	/// </summary>
	private static DecoUnlockResponse Read(DecoUnlockResponse a, ProtoReader b)
	{
		int num;
		while ((num = b.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								b.SkipField();
							}
							else
							{
								a.UnlockedDecoSetId = b.ReadInt32();
							}
						}
						else
						{
							SubItemToken num2 = ProtoReader.StartSubItem(b);
							UserCost userCost = FOMClientPacketDataSerializerResponse.Read(a.ChangedCurrency, b);
							ProtoReader.EndSubItem(num2, b);
							a.ChangedCurrency = userCost;
						}
					}
					else
					{
						SubItemToken num3 = ProtoReader.StartSubItem(b);
						UserCost userCost2 = FOMClientPacketDataSerializerResponse.Read(a.UsedCurrency, b);
						ProtoReader.EndSubItem(num3, b);
						a.UsedCurrency = userCost2;
					}
				}
				else
				{
					a.TransactionSerial = b.ReadInt64();
				}
			}
			else
			{
				a.ResultNumber = b.ReadInt32();
			}
		}
		return a;
	}

	/// <summary>
	/// Same wire layout as the deco unlock response, with UnlockedTileSetId in field 5. A payload
	/// of one type would decode into the other without error, so the caller has to choose the right
	/// type.
	/// </summary>
	private static void Write(TileUnlockResponse a, ProtoWriter b)
	{
		int resultNumber = a.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			ProtoWriter.WriteInt32(resultNumber, b);
		}
		long transactionSerial = a.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
			ProtoWriter.WriteInt64(transactionSerial, b);
		}
		UserCost usedCurrency = a.UsedCurrency;
		ProtoWriter.WriteFieldHeader(3, WireType.String, b);
		SubItemToken num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(usedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
		UserCost changedCurrency = a.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, b);
		num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(changedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
		int unlockedTileSetId = a.UnlockedTileSetId;
		if (unlockedTileSetId != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
			ProtoWriter.WriteInt32(unlockedTileSetId, b);
		}
	}

	/// <summary>
	/// Decodes into the given instance using the same numbering as Write: cost blocks 3 and 4, then
	/// the tile set id in field 5.
	/// </summary>
	private static TileUnlockResponse Read(TileUnlockResponse a, ProtoReader b)
	{
		int num;
		while ((num = b.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								b.SkipField();
							}
							else
							{
								a.UnlockedTileSetId = b.ReadInt32();
							}
						}
						else
						{
							SubItemToken num2 = ProtoReader.StartSubItem(b);
							UserCost userCost = FOMClientPacketDataSerializerResponse.Read(a.ChangedCurrency, b);
							ProtoReader.EndSubItem(num2, b);
							a.ChangedCurrency = userCost;
						}
					}
					else
					{
						SubItemToken num3 = ProtoReader.StartSubItem(b);
						UserCost userCost2 = FOMClientPacketDataSerializerResponse.Read(a.UsedCurrency, b);
						ProtoReader.EndSubItem(num3, b);
						a.UsedCurrency = userCost2;
					}
				}
				else
				{
					a.TransactionSerial = b.ReadInt64();
				}
			}
			else
			{
				a.ResultNumber = b.ReadInt32();
			}
		}
		return a;
	}

	/// <summary>
	/// Writes eight fields: varints 1 to 3, always-present cost blocks 4 and 5, MapIndex and
	/// IsReverse as varints 6 and 7, then the optional HouseOnMap block as field 8.
	/// </summary>
	private static void Write(HouseBuildOnMapFromShopResponse a, ProtoWriter b)
	{
		int resultNumber = a.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			ProtoWriter.WriteInt32(resultNumber, b);
		}
		long transactionSerial = a.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
			ProtoWriter.WriteInt64(transactionSerial, b);
		}
		int houseId = a.HouseId;
		if (houseId != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
			ProtoWriter.WriteInt32(houseId, b);
		}
		UserCost usedCurrency = a.UsedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, b);
		SubItemToken num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(usedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
		UserCost changedCurrency = a.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(5, WireType.String, b);
		num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(changedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
		// MapIndex 0 is omitted like any other zero, so a house at index 0 sends no field 6 and
		// the reader keeps its prior MapIndex.
		int mapIndex = a.MapIndex;
		if (mapIndex != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
			ProtoWriter.WriteInt32(mapIndex, b);
		}
		bool isReverse = a.IsReverse;
		// Only true is written, as header 56 followed by the varint byte 1; false is the omitted
		// default.
		if (isReverse)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, b);
			ProtoWriter.WriteBoolean(isReverse, b);
		}
		UserHouseOnMap houseOnMap = a.HouseOnMap;
		// Same early-return rule as the upgrade writer: returning here is only correct while field
		// 8 stays the last field.
		if (houseOnMap == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(8, WireType.String, b);
		num = ProtoWriter.StartSubItem(houseOnMap, b);
		FOMClientPacketDataSerializerResponse.Write(houseOnMap, b);
		ProtoWriter.EndSubItem(num, b);
	}

	/// <summary>
	/// HouseOnMap is replaced only by a non-null nested result, and IsReverse is set only when
	/// field 7 appears. An instance reused across reads therefore keeps an earlier true unless the
	/// new stream contains field 7.
	/// </summary>
	private static HouseBuildOnMapFromShopResponse Read(HouseBuildOnMapFromShopResponse a, ProtoReader b)
	{
		int num;
		while ((num = b.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								if (num != 6)
								{
									if (num != 7)
									{
										if (num != 8)
										{
											b.SkipField();
										}
										else
										{
											SubItemToken num2 = ProtoReader.StartSubItem(b);
											UserHouseOnMap userHouseOnMap = FOMClientPacketDataSerializerResponse.Read(a.HouseOnMap, b);
											ProtoReader.EndSubItem(num2, b);
											UserHouseOnMap userHouseOnMap2 = userHouseOnMap;
											if (userHouseOnMap2 != null)
											{
												a.HouseOnMap = userHouseOnMap2;
											}
										}
									}
									else
									{
										a.IsReverse = b.ReadBoolean();
									}
								}
								else
								{
									a.MapIndex = b.ReadInt32();
								}
							}
							else
							{
								SubItemToken num3 = ProtoReader.StartSubItem(b);
								UserCost userCost = FOMClientPacketDataSerializerResponse.Read(a.ChangedCurrency, b);
								ProtoReader.EndSubItem(num3, b);
								a.ChangedCurrency = userCost;
							}
						}
						else
						{
							SubItemToken num3 = ProtoReader.StartSubItem(b);
							UserCost userCost2 = FOMClientPacketDataSerializerResponse.Read(a.UsedCurrency, b);
							ProtoReader.EndSubItem(num3, b);
							a.UsedCurrency = userCost2;
						}
					}
					else
					{
						a.HouseId = b.ReadInt32();
					}
				}
				else
				{
					a.TransactionSerial = b.ReadInt64();
				}
			}
			else
			{
				a.ResultNumber = b.ReadInt32();
			}
		}
		return a;
	}

	/// <summary>
	/// Uses the same numbering as the house response, with FactoryOnMap as optional field 8 in
	/// place of HouseOnMap. The cost blocks remain fields 4 and 5 and are always written.
	/// </summary>
	private static void Write(FactoryBuildOnMapFromShopResponse a, ProtoWriter b)
	{
		int resultNumber = a.ResultNumber;
		if (resultNumber != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			ProtoWriter.WriteInt32(resultNumber, b);
		}
		long transactionSerial = a.TransactionSerial;
		if (transactionSerial != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
			ProtoWriter.WriteInt64(transactionSerial, b);
		}
		int factoryId = a.FactoryId;
		if (factoryId != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
			ProtoWriter.WriteInt32(factoryId, b);
		}
		UserCost usedCurrency = a.UsedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, b);
		SubItemToken num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(usedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
		UserCost changedCurrency = a.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(5, WireType.String, b);
		num = ProtoWriter.StartSubItem(null, b);
		FOMClientPacketDataSerializerResponse.Write(changedCurrency, b);
		ProtoWriter.EndSubItem(num, b);
		int mapIndex = a.MapIndex;
		if (mapIndex != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
			ProtoWriter.WriteInt32(mapIndex, b);
		}
		bool isReverse = a.IsReverse;
		if (isReverse)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, b);
			ProtoWriter.WriteBoolean(isReverse, b);
		}
		UserFactoryOnMap factoryOnMap = a.FactoryOnMap;
		if (factoryOnMap == null)
		{
			return;
		}
		// As with the other nullable nested fields, StartSubItem receives the instance itself,
		// unlike the UserCost blocks above. This call must stay last because the null check above
		// returns before it.
		ProtoWriter.WriteFieldHeader(8, WireType.String, b);
		num = ProtoWriter.StartSubItem(factoryOnMap, b);
		FOMClientPacketDataSerializerResponse.Write(factoryOnMap, b);
		ProtoWriter.EndSubItem(num, b);
	}
}
