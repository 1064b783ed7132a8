/*
 * Bridges protobuf-net's untyped reading to typed Read overloads on this TypeModel. Each internal
 * static method takes an object that may be null plus a ProtoReader, picks one message or data
 * type, and returns the typed Read result as object. A non-null object is cast to that type and
 * read into. A null object is replaced by either a newly constructed instance or the type's
 * default value before reading. None of the methods hold fields or touch shared state here, so the
 * reader alone carries stream position between calls.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
{
	/// <summary>
	/// Every method below repeats this pattern with its own type: cast when an object is supplied,
	/// otherwise substitute a starting value, then delegate to the Read overload chosen at compile
	/// time by the argument's static type.
	/// </summary>
	internal static object _141(object value, ProtoReader reader)
	{
		// Only a null value takes the fallback path; any non-null object, even one holding nothing
		// yet, is passed on as given.
		if (value != null)
		{
			// The cast checks the runtime type, so an object of any other type throws
			// InvalidCastException. If the type is a struct, the cast unboxes a copy, so the
			// caller sees the typed Read's changes only through the returned object.
			return Read((DeleteAccountResponse)value, reader);
		}
		// default(DeleteAccountResponse) is null if the type is a class and an all-zero value if
		// it is a struct. Either way no constructor runs, unlike the readers that use new.
		return Read(default(DeleteAccountResponse), reader);
	}

	/// <summary>
	/// When value is null, this reader and the others using new hand the typed Read a freshly
	/// constructed TileSelectMoveInventoryResponse. Any field initialisers or constructor logic of
	/// that type are therefore applied before stream data is read over them.
	/// </summary>
	internal static object _142(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((TileSelectMoveInventoryResponse)value, reader);
		}
		return Read(new TileSelectMoveInventoryResponse(), reader);
	}

	internal static object _143(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((DecoSelectMoveInventoryResponse)value, reader);
		}
		return Read(new DecoSelectMoveInventoryResponse(), reader);
	}

	internal static object _144(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((CostumeItemBuyResponse)value, reader);
		}
		return Read(new CostumeItemBuyResponse(), reader);
	}

	internal static object _145(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((CostumeItemListResponse)value, reader);
		}
		return Read(new CostumeItemListResponse(), reader);
	}

	internal static object _146(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((ChangeAvataResponseV2)value, reader);
		}
		return Read(new ChangeAvataResponseV2(), reader);
	}

	/// <summary>
	/// UserVisitCountResponse takes the default path, so its fallback is null or a zeroed struct
	/// depending only on how that type is declared. Switching the type between class and struct
	/// changes what the typed Read receives here.
	/// </summary>
	internal static object _147(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserVisitCountResponse)value, reader);
		}
		return Read(default(UserVisitCountResponse), reader);
	}

	internal static object _148(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserGameDataAchievementListResponse)value, reader);
		}
		return Read(new UserGameDataAchievementListResponse(), reader);
	}

	internal static object _149(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((CompleteAchievementListResponse)value, reader);
		}
		return Read(new CompleteAchievementListResponse(), reader);
	}

	internal static object _150(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((AchievementChoiceResponse)value, reader);
		}
		return Read(default(AchievementChoiceResponse), reader);
	}

	internal static object _151(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((MiniGameCheckResponse)value, reader);
		}
		return Read(new MiniGameCheckResponse(), reader);
	}

	internal static object _152(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((MiniGameCompleteResponse)value, reader);
		}
		return Read(new MiniGameCompleteResponse(), reader);
	}

	internal static object _153(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((DandelionPointCheckResponse)value, reader);
		}
		return Read(default(DandelionPointCheckResponse), reader);
	}

	internal static object _154(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((DandelionGetPointResponse)value, reader);
		}
		return Read(default(DandelionGetPointResponse), reader);
	}

	internal static object _155(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((DandelionTradeResponse)value, reader);
		}
		return Read(new DandelionTradeResponse(), reader);
	}

	internal static object _156(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((ResourceItemSellResponse)value, reader);
		}
		return Read(default(ResourceItemSellResponse), reader);
	}

	internal static object _157(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((TownHallSelectUidResponse)value, reader);
		}
		return Read(default(TownHallSelectUidResponse), reader);
	}

	internal static object _158(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((HouseSetShopBuyResponse)value, reader);
		}
		return Read(new HouseSetShopBuyResponse(), reader);
	}

	internal static object _159(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserDeviceMiscResponse)value, reader);
		}
		return Read(default(UserDeviceMiscResponse), reader);
	}

	/// <summary>
	/// The fallback choice is made per type and does not follow grouping.
	/// FriendUserMyFriendResponse uses new while FriendUserTownInfoResponse below uses default, so
	/// constructor logic added to a type runs on the null path only where that type's reader uses
	/// new.
	/// </summary>
	internal static object _160(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((FriendUserMyFriendResponse)value, reader);
		}
		return Read(new FriendUserMyFriendResponse(), reader);
	}

	internal static object _161(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((FriendUserSearchResponse)value, reader);
		}
		return Read(new FriendUserSearchResponse(), reader);
	}

	internal static object _162(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((FriendUserSearchNominationResponse)value, reader);
		}
		return Read(new FriendUserSearchNominationResponse(), reader);
	}

	internal static object _163(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((FriendUserTownInfoResponse)value, reader);
		}
		return Read(default(FriendUserTownInfoResponse), reader);
	}

	internal static object _164(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((FriendUserSearchGuestBookResponse)value, reader);
		}
		return Read(new FriendUserSearchGuestBookResponse(), reader);
	}

	internal static object _165(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((FriendUserRemoveGuestBookResponse)value, reader);
		}
		return Read(default(FriendUserRemoveGuestBookResponse), reader);
	}

	internal static object _167(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((FriendUserMandAcceptHelpCheckListResponse)value, reader);
		}
		return Read(new FriendUserMandAcceptHelpCheckListResponse(), reader);
	}

	internal static object _168(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((FriendUserSearchGuestBookCountResponse)value, reader);
		}
		return Read(default(FriendUserSearchGuestBookCountResponse), reader);
	}

	internal static object _169(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((FriendUserInfoResponse)value, reader);
		}
		return Read(default(FriendUserInfoResponse), reader);
	}

	/// <summary>
	/// Callers should take the returned object as the result. On the null path it is the only
	/// handle to the value read, since the argument passed in was null.
	/// </summary>
	internal static object _170(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((LoginAccountRefreshUserTokenResponse)value, reader);
		}
		return Read(default(LoginAccountRefreshUserTokenResponse), reader);
	}

	internal static object _171(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((AccessInfoRelocationResponse)value, reader);
		}
		return Read(default(AccessInfoRelocationResponse), reader);
	}

	internal static object _172(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((CashShopBuyCashInAppProductResponseV2)value, reader);
		}
		return Read(new CashShopBuyCashInAppProductResponseV2(), reader);
	}

	/// <summary>
	/// From here to the last reader, every fallback uses default rather than new. For a value type,
	/// default gives all fields zero. For an enum, it gives the numeric value 0 even when no named
	/// member has that value.
	/// </summary>
	internal static object _173(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((BenderTypes)value, reader);
		}
		return Read(default(BenderTypes), reader);
	}

	internal static object _174(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserTileSize)value, reader);
		}
		return Read(default(UserTileSize), reader);
	}

	internal static object _175(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((CharacterGender)value, reader);
		}
		return Read(default(CharacterGender), reader);
	}

	internal static object _176(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserAvataData)value, reader);
		}
		return Read(default(UserAvataData), reader);
	}

	internal static object _177(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserTownHallData)value, reader);
		}
		return Read(default(UserTownHallData), reader);
	}

	internal static object _178(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserMerchantWandererHouse)value, reader);
		}
		return Read(default(UserMerchantWandererHouse), reader);
	}

	internal static object _179(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserTreasureHallData)value, reader);
		}
		return Read(default(UserTreasureHallData), reader);
	}

	internal static object _181(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserFactoryOnInventory)value, reader);
		}
		return Read(default(UserFactoryOnInventory), reader);
	}

	internal static object _187(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserSellResourceItem)value, reader);
		}
		return Read(default(UserSellResourceItem), reader);
	}

	internal static object _190(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserCoolDownSlotData)value, reader);
		}
		return Read(default(UserCoolDownSlotData), reader);
	}

	internal static object _191(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserCost)value, reader);
		}
		return Read(default(UserCost), reader);
	}

	/// <summary>
	/// If the typed Read returns a value type, returning it through object boxes it, so each call
	/// on this path allocates one box.
	/// </summary>
	internal static object _197(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((CashShopProductTableTypes)value, reader);
		}
		return Read(default(CashShopProductTableTypes), reader);
	}

	internal static object _204(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((MerchantWandererOpenTypes)value, reader);
		}
		return Read(default(MerchantWandererOpenTypes), reader);
	}

	internal static object _207(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((UserAvataChangeData)value, reader);
		}
		return Read(default(UserAvataChangeData), reader);
	}

	internal static object _216(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((BuildingTypes)value, reader);
		}
		return Read(default(BuildingTypes), reader);
	}

	internal static object _218(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((CostTypes)value, reader);
		}
		return Read(default(CostTypes), reader);
	}

	internal static object _221(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((NoticeTypes)value, reader);
		}
		return Read(default(NoticeTypes), reader);
	}

	internal static object _222(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((RewardTypes)value, reader);
		}
		return Read(default(RewardTypes), reader);
	}

	internal static object _223(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((CostumeItemTypes)value, reader);
		}
		return Read(default(CostumeItemTypes), reader);
	}

	internal static object _224(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((CostumeItemGetRootTypes)value, reader);
		}
		return Read(default(CostumeItemGetRootTypes), reader);
	}

	internal static object _225(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((AchievementItemTypes)value, reader);
		}
		return Read(default(AchievementItemTypes), reader);
	}

	internal static object _226(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((MiniGameTypes)value, reader);
		}
		return Read(default(MiniGameTypes), reader);
	}

	/// <summary>
	/// Same cast-or-default shape as the readers above. Supporting another type means adding one
	/// such method together with a Read overload for that type, since the call is resolved at
	/// compile time.
	/// </summary>
	internal static object _227(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return Read((StorageTypes)value, reader);
		}
		return Read(default(StorageTypes), reader);
	}

	/// <summary>
	/// The public parameterless constructor lets the model be created with new and does no setup
	/// itself. The static readers in this file need no instance at all.
	/// </summary>
	public FOMClientPacketDataSerializerResponse()
	{
	}
}
