/*
 * Reads and writes several response and shared data types in the protobuf wire format through
 * protobuf-net's ProtoReader and ProtoWriter. Each type has a Write that emits its non-default
 * members under fixed field numbers, and a Read that loops over field headers and assigns the
 * members it recognises. Sub-messages and list elements are framed with StartSubItem and
 * EndSubItem around a nested Write or Read overload, and these overloads call one another by type.
 * Enums travel as int32 wire numbers through explicit switches, and numbers outside the known set
 * go to ThrowEnumException.
 */
#pragma warning disable 1591, 0612, 3021
using VELROVIK;

	using System.Collections.Generic;
	using pb = global::ProtoBuf;
	public sealed partial class FOMClientPacketDataSerializerResponse : pb::Meta.TypeModel
	{

		/// <summary>
		/// Reads a UserTownInfomation by looping until ReadFieldHeader returns 0 at the end of the
		/// message. When instance is null it is created on first use, inside whichever case runs
		/// first, and registered with the reader through NoteObject. Fields 1, 3, 4 and 5 are
		/// repeated sub-messages appended to lists, and fields 2, 6, 7 and 8 are single
		/// sub-messages. Because every exit path creates the object when it is missing, this method
		/// never returns null.
		/// </summary>
		private static VELROVIK.ShareDataFormat.UserTownInfomation Read(VELROVIK.ShareDataFormat.UserTownInfomation instance, pb::ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
				{
					// Each case repeats this lazy creation because any field can be the first one
					// in the stream, so field 1 is not guaranteed to arrive before the others.
					if (instance == null)
					{
						VELROVIK.ShareDataFormat.UserTownInfomation userTownInfomation = new VELROVIK.ShareDataFormat.UserTownInfomation();
						pb::ProtoReader.NoteObject(userTownInfomation, source);
						instance = userTownInfomation;
					}
					// The original reference is kept in list so that, after reading, the code can
					// tell whether the elements went into an existing list or into a newly created
					// one.
					List<VELROVIK.ShareDataFormat.UserMapPiece> mapPieces = instance.MapPieces;
					List<VELROVIK.ShareDataFormat.UserMapPiece> list = mapPieces;
					// A null MapPieces gets a fresh list. An existing one is appended to, so
					// elements the caller already held, or that an earlier run of field 1 added,
					// are kept.
					if (mapPieces == null)
					{
						mapPieces = new List<VELROVIK.ShareDataFormat.UserMapPiece>();
					}
					// Remembers the field number so the loop keeps consuming entries while the
					// very next header is also field 1. A different header is left for the outer
					// while to handle.
					int fieldNumber = source.FieldNumber;
					do
					{
						List<VELROVIK.ShareDataFormat.UserMapPiece> list2 = mapPieces;
						// Each element is length-delimited: StartSubItem confines reading to its
						// bytes and EndSubItem moves past them. The element reader receives null,
						// so each element is read into a new object.
						pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
						VELROVIK.ShareDataFormat.UserMapPiece userMapPiece = Read((VELROVIK.ShareDataFormat.UserMapPiece)null, source);
						pb::ProtoReader.EndSubItem(token, source);
						list2.Add(userMapPiece);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					// If the elements went into the list the instance already held, nothing needs
					// assigning and list becomes null; only a newly created list is stored back.
					// Example: MapPieces is null and three pieces arrive, so a new 3-item list is
					// assigned. If MapPieces already holds 2, the 3 are appended in place, the
					// count becomes 5, and no assignment happens.
					list = (((object)list == (object)mapPieces) ? null : mapPieces);
					if (list != null)
					{
						instance.MapPieces = list;
					}
					continue;
				}
				case 2:
				{
					if (instance == null)
					{
						VELROVIK.ShareDataFormat.UserTownInfomation userTownInfomation2 = new VELROVIK.ShareDataFormat.UserTownInfomation();
						pb::ProtoReader.NoteObject(userTownInfomation2, source);
						instance = userTownInfomation2;
					}
					// The current MerchantWandererHouse is handed to its reader, and whatever that
					// reader returns is assigned without a null check. This differs from the
					// friendUserInfo handling further down.
					VELROVIK.ShareDataFormat.UserMerchantWandererHouse merchantWandererHouse = instance.MerchantWandererHouse;
					pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
					merchantWandererHouse = Read(merchantWandererHouse, source);
					pb::ProtoReader.EndSubItem(token, source);
					VELROVIK.ShareDataFormat.UserMerchantWandererHouse merchantWandererHouse2 = merchantWandererHouse;
					instance.MerchantWandererHouse = merchantWandererHouse2;
					continue;
				}
				case 3:
				{
					if (instance == null)
					{
						VELROVIK.ShareDataFormat.UserTownInfomation userTownInfomation3 = new VELROVIK.ShareDataFormat.UserTownInfomation();
						pb::ProtoReader.NoteObject(userTownInfomation3, source);
						instance = userTownInfomation3;
					}
					// Same append-or-create list handling as field 1, here for BasicFactories.
					List<VELROVIK.ShareDataFormat.UserBasicFactoryData> basicFactories = instance.BasicFactories;
					List<VELROVIK.ShareDataFormat.UserBasicFactoryData> list3 = basicFactories;
					if (basicFactories == null)
					{
						basicFactories = new List<VELROVIK.ShareDataFormat.UserBasicFactoryData>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						List<VELROVIK.ShareDataFormat.UserBasicFactoryData> list4 = basicFactories;
						pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
						VELROVIK.ShareDataFormat.UserBasicFactoryData userBasicFactoryData = Read((VELROVIK.ShareDataFormat.UserBasicFactoryData)null, source);
						pb::ProtoReader.EndSubItem(token, source);
						list4.Add(userBasicFactoryData);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					list3 = (((object)list3 == (object)basicFactories) ? null : basicFactories);
					if (list3 != null)
					{
						instance.BasicFactories = list3;
					}
					continue;
				}
				case 4:
				{
					if (instance == null)
					{
						VELROVIK.ShareDataFormat.UserTownInfomation userTownInfomation4 = new VELROVIK.ShareDataFormat.UserTownInfomation();
						pb::ProtoReader.NoteObject(userTownInfomation4, source);
						instance = userTownInfomation4;
					}
					// Same list handling for FactoriesOnMap. Runs of field 4 that are interrupted
					// by other fields re-enter this case and keep appending to the same list.
					List<VELROVIK.ShareDataFormat.UserFactoryOnMap> factoriesOnMap = instance.FactoriesOnMap;
					List<VELROVIK.ShareDataFormat.UserFactoryOnMap> list5 = factoriesOnMap;
					if (factoriesOnMap == null)
					{
						factoriesOnMap = new List<VELROVIK.ShareDataFormat.UserFactoryOnMap>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						List<VELROVIK.ShareDataFormat.UserFactoryOnMap> list6 = factoriesOnMap;
						pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
						VELROVIK.ShareDataFormat.UserFactoryOnMap userFactoryOnMap = Read((VELROVIK.ShareDataFormat.UserFactoryOnMap)null, source);
						pb::ProtoReader.EndSubItem(token, source);
						list6.Add(userFactoryOnMap);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					list5 = (((object)list5 == (object)factoriesOnMap) ? null : factoriesOnMap);
					if (list5 != null)
					{
						instance.FactoriesOnMap = list5;
					}
					continue;
				}
				case 5:
				{
					if (instance == null)
					{
						VELROVIK.ShareDataFormat.UserTownInfomation userTownInfomation5 = new VELROVIK.ShareDataFormat.UserTownInfomation();
						pb::ProtoReader.NoteObject(userTownInfomation5, source);
						instance = userTownInfomation5;
					}
					// Same list handling for HousesOnMap.
					List<VELROVIK.ShareDataFormat.UserHouseOnMap> housesOnMap = instance.HousesOnMap;
					List<VELROVIK.ShareDataFormat.UserHouseOnMap> list7 = housesOnMap;
					if (housesOnMap == null)
					{
						housesOnMap = new List<VELROVIK.ShareDataFormat.UserHouseOnMap>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						List<VELROVIK.ShareDataFormat.UserHouseOnMap> list8 = housesOnMap;
						pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
						VELROVIK.ShareDataFormat.UserHouseOnMap userHouseOnMap = Read((VELROVIK.ShareDataFormat.UserHouseOnMap)null, source);
						pb::ProtoReader.EndSubItem(token, source);
						list8.Add(userHouseOnMap);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					list7 = (((object)list7 == (object)housesOnMap) ? null : housesOnMap);
					if (list7 != null)
					{
						instance.HousesOnMap = list7;
					}
					continue;
				}
				case 6:
				{
					if (instance == null)
					{
						VELROVIK.ShareDataFormat.UserTownInfomation userTownInfomation6 = new VELROVIK.ShareDataFormat.UserTownInfomation();
						pb::ProtoReader.NoteObject(userTownInfomation6, source);
						instance = userTownInfomation6;
					}
					// Like field 2, the existing TownHallData is passed to its reader and the
					// result is stored back unchecked.
					VELROVIK.ShareDataFormat.UserTownHallData townHallData = instance.TownHallData;
					pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
					townHallData = Read(townHallData, source);
					pb::ProtoReader.EndSubItem(token, source);
					VELROVIK.ShareDataFormat.UserTownHallData townHallData2 = townHallData;
					instance.TownHallData = townHallData2;
					continue;
				}
				case 7:
				{
					if (instance == null)
					{
						VELROVIK.ShareDataFormat.UserTownInfomation userTownInfomation7 = new VELROVIK.ShareDataFormat.UserTownInfomation();
						pb::ProtoReader.NoteObject(userTownInfomation7, source);
						instance = userTownInfomation7;
					}
					// The UserTileSize reader defined below fills Width and Height on the value it
					// is given and returns that value, which is then stored back into MapSize.
					VELROVIK.ShareDataFormat.UserTileSize mapSize = instance.MapSize;
					pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
					mapSize = Read(mapSize, source);
					pb::ProtoReader.EndSubItem(token, source);
					VELROVIK.ShareDataFormat.UserTileSize userTileSize = mapSize;
					instance.MapSize = userTileSize;
					continue;
				}
				case 8:
				{
					if (instance == null)
					{
						VELROVIK.ShareDataFormat.UserTownInfomation userTownInfomation8 = new VELROVIK.ShareDataFormat.UserTownInfomation();
						pb::ProtoReader.NoteObject(userTownInfomation8, source);
						instance = userTownInfomation8;
					}
					// Same single sub-message pattern for TreasureHallData.
					VELROVIK.ShareDataFormat.UserTreasureHallData treasureHallData = instance.TreasureHallData;
					pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
					treasureHallData = Read(treasureHallData, source);
					pb::ProtoReader.EndSubItem(token, source);
					VELROVIK.ShareDataFormat.UserTreasureHallData instance2 = treasureHallData;
					instance.TreasureHallData = instance2;
					continue;
				}
				}
				// Reached only for field numbers outside 1 to 8, because every case ends in
				// continue. The instance is still created here, so a message holding only unknown
				// fields yields an object, and then the field's bytes are skipped.
				if (instance == null)
				{
					VELROVIK.ShareDataFormat.UserTownInfomation userTownInfomation9 = new VELROVIK.ShareDataFormat.UserTownInfomation();
					pb::ProtoReader.NoteObject(userTownInfomation9, source);
					instance = userTownInfomation9;
				}
				source.SkipField();
			}
			// Handles a message with no fields at all: the loop exits at once and an empty
			// UserTownInfomation is returned. A non-null instance that was passed in is returned
			// unchanged in that case.
			if (instance == null)
			{
				VELROVIK.ShareDataFormat.UserTownInfomation userTownInfomation10 = new VELROVIK.ShareDataFormat.UserTownInfomation();
				pb::ProtoReader.NoteObject(userTownInfomation10, source);
				instance = userTownInfomation10;
			}
			return instance;
		}

		/// <summary>
		/// Writes ResultNumber as field 1 only when it is non-zero, then each element of
		/// FriendMandAcceptHelpList as a length-delimited field 2 entry. When field 1 is absent,
		/// the matching Read leaves ResultNumber untouched.
		/// </summary>
		private static void Write(VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpCheckListResponse instance, pb::ProtoWriter dest)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt32(resultNumber, dest);
			}
			List<VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList> friendMandAcceptHelpList = instance.FriendMandAcceptHelpList;
			// A null list writes nothing for field 2, and the early return skips no other member
			// because field 2 is the last one written. An empty list also writes nothing, so the
			// reader cannot tell the two cases apart.
			if (friendMandAcceptHelpList == null)
			{
				return;
			}
			List<VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList> list = friendMandAcceptHelpList;
			foreach (VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList item in list)
			{
				pb::ProtoWriter.WriteFieldHeader(2, pb::WireType.String, dest);
				// EndSubItem completes the length-delimited entry after the nested Write has
				// emitted the element's fields.
				pb::SubItemToken token = pb::ProtoWriter.StartSubItem(item, dest);
				Write(item, dest);
				pb::ProtoWriter.EndSubItem(token, dest);
			}
		}

		/// <summary>
		/// Merges into the instance passed in. It assigns members directly and never creates one,
		/// so the caller must supply the object. Unknown fields are skipped, and field 2 uses the
		/// same append-or-create list handling as the UserTownInfomation reader.
		/// </summary>
		private static VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpCheckListResponse Read(VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpCheckListResponse instance, pb::ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				default:
					source.SkipField();
					continue;
				case 1:
				{
					int num2 = source.ReadInt32();
					instance.ResultNumber = num2;
					continue;
				}
				case 2:
				{
					List<VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList> friendMandAcceptHelpList = instance.FriendMandAcceptHelpList;
					List<VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList> list = friendMandAcceptHelpList;
					if (friendMandAcceptHelpList == null)
					{
						friendMandAcceptHelpList = new List<VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						List<VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList> list2 = friendMandAcceptHelpList;
						pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
						VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList userFriendMandAcceptHelpList = Read((VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList)null, source);
						pb::ProtoReader.EndSubItem(token, source);
						list2.Add(userFriendMandAcceptHelpList);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					// Only a newly created list is assigned; elements added to an existing list
					// are already visible through it.
					list = (((object)list == (object)friendMandAcceptHelpList) ? null : friendMandAcceptHelpList);
					if (list != null)
					{
						instance.FriendMandAcceptHelpList = list;
					}
					continue;
				}
				}
			}
			return instance;
		}

		/// <summary>
		/// Writes three scalars, each omitted when it is zero: ResultNumber as field 1,
		/// LastGuestBookKey as 64-bit field 2, and GuestBookCount as field 3. Example: result 0,
		/// key 42 and count 3 produce only fields 2 and 3.
		/// </summary>
		private static void Write(VELROVIK.ClientServerPacket.ToClient.FriendUserSearchGuestBookCountResponse instance, pb::ProtoWriter dest)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt32(resultNumber, dest);
			}
			long lastGuestBookKey = instance.LastGuestBookKey;
			if (lastGuestBookKey != 0L)
			{
				pb::ProtoWriter.WriteFieldHeader(2, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt64(lastGuestBookKey, dest);
			}
			int guestBookCount = instance.GuestBookCount;
			if (guestBookCount != 0)
			{
				pb::ProtoWriter.WriteFieldHeader(3, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt32(guestBookCount, dest);
			}
		}

		/// <summary>
		/// Sets each scalar as its field arrives, so a field that appears twice keeps the later
		/// value. Fields missing from the stream, such as zeros that Write omitted, keep whatever
		/// the instance already held.
		/// </summary>
		private static VELROVIK.ClientServerPacket.ToClient.FriendUserSearchGuestBookCountResponse Read(VELROVIK.ClientServerPacket.ToClient.FriendUserSearchGuestBookCountResponse instance, pb::ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				default:
					source.SkipField();
					continue;
				case 1:
				{
					int num2 = source.ReadInt32();
					instance.ResultNumber = num2;
					continue;
				}
				case 2:
				{
					long lastGuestBookKey = source.ReadInt64();
					instance.LastGuestBookKey = lastGuestBookKey;
					continue;
				}
				case 3:
				{
					int num2 = source.ReadInt32();
					instance.GuestBookCount = num2;
					continue;
				}
				}
			}
			return instance;
		}

		/// <summary>
		/// After the optional non-zero ResultNumber, friendUserInfo is written as a
		/// length-delimited field 2, and only when it is non-null.
		/// </summary>
		private static void Write(VELROVIK.ClientServerPacket.ToClient.FriendUserInfoResponse instance, pb::ProtoWriter dest)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt32(resultNumber, dest);
			}
			VELROVIK.ShareDataFormat.UserFriendSearchList friendUserInfo = instance.friendUserInfo;
			if (friendUserInfo != null)
			{
				pb::ProtoWriter.WriteFieldHeader(2, pb::WireType.String, dest);
				pb::SubItemToken token = pb::ProtoWriter.StartSubItem(friendUserInfo, dest);
				Write(friendUserInfo, dest);
				pb::ProtoWriter.EndSubItem(token, dest);
			}
		}

		private static VELROVIK.ClientServerPacket.ToClient.FriendUserInfoResponse Read(VELROVIK.ClientServerPacket.ToClient.FriendUserInfoResponse instance, pb::ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				default:
					source.SkipField();
					continue;
				case 1:
				{
					int num2 = source.ReadInt32();
					instance.ResultNumber = num2;
					continue;
				}
				case 2:
				{
					// The existing friendUserInfo is passed to its reader. The result replaces it
					// only when non-null, so a null return keeps the previous value.
					VELROVIK.ShareDataFormat.UserFriendSearchList friendUserInfo = instance.friendUserInfo;
					pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
					friendUserInfo = Read(friendUserInfo, source);
					pb::ProtoReader.EndSubItem(token, source);
					VELROVIK.ShareDataFormat.UserFriendSearchList userFriendSearchList = friendUserInfo;
					if (userFriendSearchList != null)
					{
						instance.friendUserInfo = userFriendSearchList;
					}
					continue;
				}
				}
			}
			return instance;
		}

		/// <summary>
		/// A zero UserKey, a zero ServiceSerial and a null AccountUUID are omitted. An empty
		/// AccountUUID is not null, so it is still written as field 3 with zero length.
		/// </summary>
		private static void Write(VELROVIK.ClientServerPacket.ToClient.LoginAccountRefreshUserTokenResponse instance, pb::ProtoWriter dest)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt32(resultNumber, dest);
			}
			long userKey = instance.UserKey;
			if (userKey != 0L)
			{
				pb::ProtoWriter.WriteFieldHeader(2, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt64(userKey, dest);
			}
			string accountUUID = instance.AccountUUID;
			if (accountUUID != null)
			{
				pb::ProtoWriter.WriteFieldHeader(3, pb::WireType.String, dest);
				pb::ProtoWriter.WriteString(accountUUID, dest);
			}
			long serviceSerial = instance.ServiceSerial;
			if (serviceSerial != 0L)
			{
				pb::ProtoWriter.WriteFieldHeader(4, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt64(serviceSerial, dest);
			}
		}

		/// <summary>
		/// Reads fields 1 to 4 into the supplied instance and skips any other field number.
		/// </summary>
		private static VELROVIK.ClientServerPacket.ToClient.LoginAccountRefreshUserTokenResponse Read(VELROVIK.ClientServerPacket.ToClient.LoginAccountRefreshUserTokenResponse instance, pb::ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				default:
					source.SkipField();
					continue;
				case 1:
				{
					int num2 = source.ReadInt32();
					instance.ResultNumber = num2;
					continue;
				}
				case 2:
				{
					long userKey = source.ReadInt64();
					instance.UserKey = userKey;
					continue;
				}
				case 3:
				{
					// The string is assigned only when ReadString returns non-null; otherwise the
					// AccountUUID already on the instance stays.
					string text = source.ReadString();
					if (text != null)
					{
						instance.AccountUUID = text;
					}
					continue;
				}
				case 4:
				{
					long serviceSerial = source.ReadInt64();
					instance.ServiceSerial = serviceSerial;
					continue;
				}
				}
			}
			return instance;
		}

		/// <summary>
		/// Carries only ResultNumber, so a zero result produces an empty message.
		/// </summary>
		private static void Write(VELROVIK.ClientServerPacket.ToClient.AccessInfoRelocationResponse instance, pb::ProtoWriter dest)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt32(resultNumber, dest);
			}
		}

		/// <summary>
		/// Any field other than 1 is skipped, and an empty message leaves ResultNumber as the
		/// instance already had it.
		/// </summary>
		private static VELROVIK.ClientServerPacket.ToClient.AccessInfoRelocationResponse Read(VELROVIK.ClientServerPacket.ToClient.AccessInfoRelocationResponse instance, pb::ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				default:
					source.SkipField();
					continue;
				case 1:
				{
					int num2 = source.ReadInt32();
					instance.ResultNumber = num2;
					continue;
				}
				}
			}
			return instance;
		}

		/// <summary>
		/// Writes the scalar fields 1 to 5, skipping zeros, then three repeated sub-message lists.
		/// ChangeCurrencyList goes out as field 6, ChangedResultCurrencyList as field 7 and
		/// RewardUnitList as field 8, with one length-delimited entry per element and nothing
		/// written for a null list.
		/// </summary>
		private static void Write(VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponseV2 instance, pb::ProtoWriter dest)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt32(resultNumber, dest);
			}
			long transactionSerial = instance.TransactionSerial;
			if (transactionSerial != 0L)
			{
				pb::ProtoWriter.WriteFieldHeader(2, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt64(transactionSerial, dest);
			}
			VELROVIK.CashShopProductTableTypes cashShopProductTableType = instance.CashShopProductTableType;
			VELROVIK.CashShopProductTableTypes cashShopProductTableTypes = cashShopProductTableType;
			// The enum is written as field 3 only when its value is non-zero. The switch then maps
			// each known member to wire number 0, 1 or 2, and any other value goes to
			// ThrowEnumException instead of being written.
			if (cashShopProductTableTypes != 0)
			{
				pb::ProtoWriter.WriteFieldHeader(3, pb::WireType.Variant, dest);
				switch (cashShopProductTableTypes)
				{
				default:
					pb::ProtoWriter.ThrowEnumException(dest, cashShopProductTableTypes);
					break;
				case VELROVIK.CashShopProductTableTypes.NONE:
					pb::ProtoWriter.WriteInt32(0, dest);
					break;
				case VELROVIK.CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE:
					pb::ProtoWriter.WriteInt32(1, dest);
					break;
				case VELROVIK.CashShopProductTableTypes.RECORD_PRODUCT_TYPE_TABLE:
					pb::ProtoWriter.WriteInt32(2, dest);
					break;
				}
			}
			int cashShopProductId = instance.CashShopProductId;
			if (cashShopProductId != 0)
			{
				pb::ProtoWriter.WriteFieldHeader(4, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt32(cashShopProductId, dest);
			}
			int eventCashShopProductKey = instance.EventCashShopProductKey;
			if (eventCashShopProductKey != 0)
			{
				pb::ProtoWriter.WriteFieldHeader(5, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt32(eventCashShopProductKey, dest);
			}
			List<VELROVIK.ShareDataFormat.UserCost> changeCurrencyList = instance.ChangeCurrencyList;
			if (changeCurrencyList != null)
			{
				List<VELROVIK.ShareDataFormat.UserCost> list = changeCurrencyList;
				using (List<VELROVIK.ShareDataFormat.UserCost>.Enumerator enumerator = list.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						VELROVIK.ShareDataFormat.UserCost current = enumerator.Current;
						pb::ProtoWriter.WriteFieldHeader(6, pb::WireType.String, dest);
						// Each UserCost entry is opened with null rather than the element, unlike
						// the reward items at field 8, which pass the item itself.
						pb::SubItemToken token = pb::ProtoWriter.StartSubItem((object)null, dest);
						Write(current, dest);
						pb::ProtoWriter.EndSubItem(token, dest);
					}
				}
			}
			List<VELROVIK.ShareDataFormat.UserCost> changedResultCurrencyList = instance.ChangedResultCurrencyList;
			if (changedResultCurrencyList != null)
			{
				List<VELROVIK.ShareDataFormat.UserCost> list2 = changedResultCurrencyList;
				using (List<VELROVIK.ShareDataFormat.UserCost>.Enumerator enumerator2 = list2.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						VELROVIK.ShareDataFormat.UserCost current2 = enumerator2.Current;
						pb::ProtoWriter.WriteFieldHeader(7, pb::WireType.String, dest);
						pb::SubItemToken token = pb::ProtoWriter.StartSubItem((object)null, dest);
						Write(current2, dest);
						pb::ProtoWriter.EndSubItem(token, dest);
					}
				}
			}
			List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> rewardUnitList = instance.RewardUnitList;
			if (rewardUnitList != null)
			{
				List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> list3 = rewardUnitList;
				foreach (VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit item2 in list3)
				{
					pb::ProtoWriter.WriteFieldHeader(8, pb::WireType.String, dest);
					pb::SubItemToken token = pb::ProtoWriter.StartSubItem(item2, dest);
					Write(item2, dest);
					pb::ProtoWriter.EndSubItem(token, dest);
				}
			}
		}

		private static VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponseV2 Read(VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponseV2 instance, pb::ProtoReader source)
		{
			// The enum local is declared outside the loop, and case 3 sets it before copying it
			// into CashShopProductTableType.
			VELROVIK.CashShopProductTableTypes cashShopProductTableTypes = default(VELROVIK.CashShopProductTableTypes);
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				default:
					source.SkipField();
					continue;
				case 1:
				{
					int num2 = source.ReadInt32();
					instance.ResultNumber = num2;
					continue;
				}
				case 2:
				{
					long transactionSerial = source.ReadInt64();
					instance.TransactionSerial = transactionSerial;
					continue;
				}
				case 3:
				{
					int num2 = source.ReadInt32();
					// Wire numbers 0, 1 and 2 map back to NONE, NORMAL_PRODUCT_TYPE_TABLE and
					// RECORD_PRODUCT_TYPE_TABLE, the reverse of the Write switch. Any other number
					// is passed to ThrowEnumException with the enum type.
					switch (num2)
					{
					default:
						source.ThrowEnumException(typeof(VELROVIK.CashShopProductTableTypes), num2);
						break;
					case 0:
						cashShopProductTableTypes = VELROVIK.CashShopProductTableTypes.NONE;
						break;
					case 1:
						cashShopProductTableTypes = VELROVIK.CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE;
						break;
					case 2:
						cashShopProductTableTypes = VELROVIK.CashShopProductTableTypes.RECORD_PRODUCT_TYPE_TABLE;
						break;
					}
					VELROVIK.CashShopProductTableTypes cashShopProductTableType = cashShopProductTableTypes;
					instance.CashShopProductTableType = cashShopProductTableType;
					continue;
				}
				case 4:
				{
					int num2 = source.ReadInt32();
					instance.CashShopProductId = num2;
					continue;
				}
				case 5:
				{
					int num2 = source.ReadInt32();
					instance.EventCashShopProductKey = num2;
					continue;
				}
				case 6:
				{
					// The list is created only if ChangeCurrencyList was null. Each element is
					// read starting from default(UserCost) and appended.
					List<VELROVIK.ShareDataFormat.UserCost> changeCurrencyList = instance.ChangeCurrencyList;
					List<VELROVIK.ShareDataFormat.UserCost> list = changeCurrencyList;
					if (changeCurrencyList == null)
					{
						changeCurrencyList = new List<VELROVIK.ShareDataFormat.UserCost>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						List<VELROVIK.ShareDataFormat.UserCost> list2 = changeCurrencyList;
						pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
						VELROVIK.ShareDataFormat.UserCost userCost = Read(default(VELROVIK.ShareDataFormat.UserCost), source);
						pb::ProtoReader.EndSubItem(token, source);
						list2.Add(userCost);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					list = (((object)list == (object)changeCurrencyList) ? null : changeCurrencyList);
					if (list != null)
					{
						instance.ChangeCurrencyList = list;
					}
					continue;
				}
				case 7:
				{
					// Same handling for field 7, which fills ChangedResultCurrencyList
					// independently of field 6.
					List<VELROVIK.ShareDataFormat.UserCost> changedResultCurrencyList = instance.ChangedResultCurrencyList;
					List<VELROVIK.ShareDataFormat.UserCost> list3 = changedResultCurrencyList;
					if (changedResultCurrencyList == null)
					{
						changedResultCurrencyList = new List<VELROVIK.ShareDataFormat.UserCost>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						List<VELROVIK.ShareDataFormat.UserCost> list4 = changedResultCurrencyList;
						pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
						VELROVIK.ShareDataFormat.UserCost userCost2 = Read(default(VELROVIK.ShareDataFormat.UserCost), source);
						pb::ProtoReader.EndSubItem(token, source);
						list4.Add(userCost2);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					list3 = (((object)list3 == (object)changedResultCurrencyList) ? null : changedResultCurrencyList);
					if (list3 != null)
					{
						instance.ChangedResultCurrencyList = list3;
					}
					continue;
				}
				case 8:
				{
					// Reward units are read starting from null, one new object per entry, and
					// appended the same way.
					List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> rewardUnitList = instance.RewardUnitList;
					List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> list5 = rewardUnitList;
					if (rewardUnitList == null)
					{
						rewardUnitList = new List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> list6 = rewardUnitList;
						pb::SubItemToken token = pb::ProtoReader.StartSubItem(source);
						VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit rewardNormalTypeResultUnit = Read((VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit)null, source);
						pb::ProtoReader.EndSubItem(token, source);
						list6.Add(rewardNormalTypeResultUnit);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					list5 = (((object)list5 == (object)rewardUnitList) ? null : rewardUnitList);
					if (list5 != null)
					{
						instance.RewardUnitList = list5;
					}
					continue;
				}
				}
			}
			return instance;
		}

		/// <summary>
		/// Writes a bare enum value as field 1 followed by its wire number, from NONE as 0 through
		/// NAVER_ACCOUNT as 4. Any value outside the five members goes to ThrowEnumException.
		/// </summary>
		private static void Write(VELROVIK.BenderTypes _, pb::ProtoWriter dest)
		{
			pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.Variant, dest);
			switch (_)
			{
			default:
				pb::ProtoWriter.ThrowEnumException(dest, _);
				break;
			case VELROVIK.BenderTypes.NONE:
				pb::ProtoWriter.WriteInt32(0, dest);
				break;
			case VELROVIK.BenderTypes.FACEBOOK_ACCOUNT:
				pb::ProtoWriter.WriteInt32(1, dest);
				break;
			case VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT:
				pb::ProtoWriter.WriteInt32(2, dest);
				break;
			case VELROVIK.BenderTypes.KAKAO_ACCOUNT:
				pb::ProtoWriter.WriteInt32(3, dest);
				break;
			case VELROVIK.BenderTypes.NAVER_ACCOUNT:
				pb::ProtoWriter.WriteInt32(4, dest);
				break;
			}
		}

		/// <summary>
		/// Reads one int32 and maps 0 to 4 back to the members; the incoming _ argument is not
		/// used. Any other number goes to ThrowEnumException, and on that path result holds
		/// default(BenderTypes).
		/// </summary>
		private static VELROVIK.BenderTypes Read(VELROVIK.BenderTypes _, pb::ProtoReader source)
		{
			VELROVIK.BenderTypes result = default(VELROVIK.BenderTypes);
			int num = source.ReadInt32();
			switch (num)
			{
			default:
				source.ThrowEnumException(typeof(VELROVIK.BenderTypes), num);
				return result;
			case 0:
				return VELROVIK.BenderTypes.NONE;
			case 1:
				return VELROVIK.BenderTypes.FACEBOOK_ACCOUNT;
			case 2:
				return VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT;
			case 3:
				return VELROVIK.BenderTypes.KAKAO_ACCOUNT;
			case 4:
				return VELROVIK.BenderTypes.NAVER_ACCOUNT;
			}
		}

		/// <summary>
		/// Writes Width as field 1 and Height as field 2, each omitted when zero. For example, a
		/// 20×0 size writes only field 1, and reading that into a value whose Height was 5 leaves
		/// Height at 5.
		/// </summary>
		private static void Write(VELROVIK.ShareDataFormat.UserTileSize instance, pb::ProtoWriter dest)
		{
			int width = instance.Width;
			if (width != 0)
			{
				pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt32(width, dest);
			}
			int height = instance.Height;
			if (height != 0)
			{
				pb::ProtoWriter.WriteFieldHeader(2, pb::WireType.Variant, dest);
				pb::ProtoWriter.WriteInt32(height, dest);
			}
		}

		/// <summary>
		/// Assigns Width and Height on the value it receives and returns it. It creates nothing, so
		/// fields absent from the stream keep their earlier values.
		/// </summary>
		private static VELROVIK.ShareDataFormat.UserTileSize Read(VELROVIK.ShareDataFormat.UserTileSize instance, pb::ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				default:
					source.SkipField();
					continue;
				case 1:
				{
					int num2 = source.ReadInt32();
					instance.Width = num2;
					continue;
				}
				case 2:
				{
					int num2 = source.ReadInt32();
					instance.Height = num2;
					continue;
				}
				}
			}
			return instance;
		}

		/// <summary>
		/// Writes field 1 followed by FEMALE as 1 or MALE as 2. There is no arm for wire number 0,
		/// so any value other than these two members goes to ThrowEnumException.
		/// </summary>
		private static void Write(VELROVIK.CharacterGender _, pb::ProtoWriter dest)
		{
			pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.Variant, dest);
			switch (_)
			{
			default:
				pb::ProtoWriter.ThrowEnumException(dest, _);
				break;
			case VELROVIK.CharacterGender.FEMALE:
				pb::ProtoWriter.WriteInt32(1, dest);
				break;
			case VELROVIK.CharacterGender.MALE:
				pb::ProtoWriter.WriteInt32(2, dest);
				break;
			}
		}

		/// <summary>
		/// Only 1 and 2 are accepted, and 0 and every other number go to ThrowEnumException. A
		/// gender read here must therefore have been written as one of the two members.
		/// </summary>
		private static VELROVIK.CharacterGender Read(VELROVIK.CharacterGender _, pb::ProtoReader source)
		{
			VELROVIK.CharacterGender result = default(VELROVIK.CharacterGender);
			int num = source.ReadInt32();
			switch (num)
			{
			default:
				source.ThrowEnumException(typeof(VELROVIK.CharacterGender), num);
				return result;
			case 1:
				return VELROVIK.CharacterGender.FEMALE;
			case 2:
				return VELROVIK.CharacterGender.MALE;
			}
		}
	}
#pragma warning restore 1591, 0612, 3021
