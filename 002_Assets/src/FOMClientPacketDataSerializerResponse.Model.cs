/*
 * Serializes and deserializes client-bound packets and the data types they use with protobuf-net,
 * through a TypeModel that maps each known CLR type to an integer key. GetKeyImpl turns a Type
 * into that key using knownTypes; the TypeModel base then calls Serialize or Deserialize with the
 * key, and each switch casts the object and dispatches to a strongly typed Write or Read overload.
 * Message readers loop over field headers, create the instance lazily and skip unknown fields.
 * Enum writers and readers translate each listed member to a fixed wire number and throw on
 * anything unlisted.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using VELROVIK;
using VELROVIK.ShareDataFormat;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
{
	/// <summary>
	/// Resolves a CLR type to the integer key that Serialize and Deserialize switch on. The lookup
	/// in knownTypes is by exact Type, so a class derived from a registered type is not found here
	/// and gets -1 unless it is listed under its own key. Likewise, UserStorageSlotGroup with a
	/// type argument other than UserStorageSlot is a different Type from the one written under key
	/// 192.
	/// </summary>
	protected override int GetKeyImpl(Type value)
	{
		int key;
		// TryGetValue keeps an unregistered type from raising KeyNotFoundException; on a miss key
		// is left at 0, but that value is discarded because the method returns -1 instead.
		if (knownTypes.TryGetValue(value, out key))
		{
			return key;
		}
		// -1 marks a miss because every key from 0 upward is in use, with 0 itself belonging to
		// SystemError; returning 0 on a miss would make an unknown type go through the SystemError
		// serializer.
		return -1;
	}

	/// <summary>
	/// Writes value to dest with the serializer chosen by key, normally the number GetKeyImpl gave
	/// for value's type. Each case casts the object to its type and calls the Write overload that
	/// the compiler picks from that cast. A value whose type does not match the key throws
	/// InvalidCastException at the cast, before the Write call starts, so a mismatched key writes
	/// nothing from this method.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter dest)
	{
		// Keys 0 to 172 are response packets plus UserTownInfomation at 166; keys 173 to 227 are
		// other VELROVIK and ShareDataFormat types, enums among them. A key with no case falls out
		// of the switch and writes nothing, with no exception, so an unregistered key gives an
		// empty result rather than an error.
		switch (key)
		{
		case 0:
			// The numbering is one table kept in three places: knownTypes, this switch and the
			// Deserialize switch. Changing the key of a type, or inserting a type between existing
			// keys, has to be done in all three together; otherwise data written under one key is
			// read back as a different type.
			Write((VELROVIK.ClientServerPacket.ToClient.SystemError)value, dest);
			break;
		case 1:
			Write((VELROVIK.ClientServerPacket.ToClient.VersionCheckResponse)value, dest);
			break;
		case 2:
			Write((VELROVIK.ClientServerPacket.ToClient.CreateAccountResponse)value, dest);
			break;
		case 3:
			Write((VELROVIK.ClientServerPacket.ToClient.LoginAccountResponse)value, dest);
			break;
		case 4:
			Write((VELROVIK.ClientServerPacket.ToClient.AccessInfoResponse)value, dest);
			break;
		case 5:
			Write((VELROVIK.ClientServerPacket.ToClient.AccountStateResponse)value, dest);
			break;
		case 6:
			Write((VELROVIK.ClientServerPacket.ToClient.AccountAgreeTermsResponse)value, dest);
			break;
		case 7:
			Write((VELROVIK.ClientServerPacket.ToClient.NickAndTownNameCheckResponse)value, dest);
			break;
		case 8:
			Write((VELROVIK.ClientServerPacket.ToClient.ServerTimeResponse)value, dest);
			break;
		case 9:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2)value, dest);
			break;
		case 10:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnMapResponse)value, dest);
			break;
		case 11:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnInventoryResponse)value, dest);
			break;
		case 12:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnMapResponse)value, dest);
			break;
		case 13:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnInventoryResponse)value, dest);
			break;
		case 14:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataDecoOnInventoryResponse)value, dest);
			break;
		case 15:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataTileOnInventoryResponse)value, dest);
			break;
		case 16:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataMapPieceResponse)value, dest);
			break;
		case 17:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicFactoryResponse)value, dest);
			break;
		case 18:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataResourceInventoryResponse)value, dest);
			break;
		case 19:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataShopUnlockBookResponse)value, dest);
			break;
		case 20:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestRunningListResponse)value, dest);
			break;
		case 21:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestCompleteListResponse)value, dest);
			break;
		case 22:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataCashShopBuyRecordListResponse)value, dest);
			break;
		case 23:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataTreasureRunningListResponse)value, dest);
			break;
		case 24:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataCollectBookResponse)value, dest);
			break;
		case 25:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataSuddenListResponse)value, dest);
			break;
		case 26:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataConsumableItemInventoryListResponse)value, dest);
			break;
		case 27:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseGachaFreeCoolDownListResponse)value, dest);
			break;
		case 28:
			Write((VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteWithCashResponse)value, dest);
			break;
		case 29:
			Write((VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeStartResponse)value, dest);
			break;
		case 30:
			Write((VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteResponse)value, dest);
			break;
		case 31:
			Write((VELROVIK.ClientServerPacket.ToClient.TownHallAcquireCoinResponse)value, dest);
			break;
		case 32:
			Write((VELROVIK.ClientServerPacket.ToClient.ResourceInventoryUpgradeResponse)value, dest);
			break;
		case 33:
			Write((VELROVIK.ClientServerPacket.ToClient.ResourceItemSellRegistResponse)value, dest);
			break;
		case 34:
			Write((VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteResponse)value, dest);
			break;
		case 35:
			Write((VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteWithCashResponse)value, dest);
			break;
		case 36:
			Write((VELROVIK.ClientServerPacket.ToClient.BasicFactoryUpgradeResponse)value, dest);
			break;
		case 37:
			Write((VELROVIK.ClientServerPacket.ToClient.BasicFactoryAcquireItemResponse)value, dest);
			break;
		case 38:
			Write((VELROVIK.ClientServerPacket.ToClient.BasicFactoryMakeItemWithCashResponse)value, dest);
			break;
		case 39:
			Write((VELROVIK.ClientServerPacket.ToClient.FactoryUnlockResponse)value, dest);
			break;
		case 40:
			Write((VELROVIK.ClientServerPacket.ToClient.DecoUnlockResponse)value, dest);
			break;
		case 41:
			Write((VELROVIK.ClientServerPacket.ToClient.TileUnlockResponse)value, dest);
			break;
		case 42:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromShopResponse)value, dest);
			break;
		case 43:
			Write((VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromShopResponse)value, dest);
			break;
		case 44:
			Write((VELROVIK.ClientServerPacket.ToClient.DecoBuildOnMapFromShopResponse)value, dest);
			break;
		case 45:
			Write((VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromShopResponse)value, dest);
			break;
		case 46:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromInventoryResponse)value, dest);
			break;
		case 47:
			Write((VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromInventoryResponse)value, dest);
			break;
		case 48:
			Write((VELROVIK.ClientServerPacket.ToClient.DecoBuildOnMapFromInventoryResponse)value, dest);
			break;
		case 49:
			Write((VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromInventoryResponse)value, dest);
			break;
		case 50:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseInsertToInventoryFromMapResponse)value, dest);
			break;
		case 51:
			Write((VELROVIK.ClientServerPacket.ToClient.FactoryInsertToInventoryFromMapResponse)value, dest);
			break;
		case 52:
			Write((VELROVIK.ClientServerPacket.ToClient.DecoInsertToInventoryFromMapResponse)value, dest);
			break;
		case 53:
			Write((VELROVIK.ClientServerPacket.ToClient.TileInsertToInventoryFromMapResponse)value, dest);
			break;
		case 54:
			Write((VELROVIK.ClientServerPacket.ToClient.DecoInventoryUpgradeResponse)value, dest);
			break;
		case 55:
			Write((VELROVIK.ClientServerPacket.ToClient.TileInventoryUpgradeResponse)value, dest);
			break;
		case 56:
			Write((VELROVIK.ClientServerPacket.ToClient.DecoSellFromInventoryResponse)value, dest);
			break;
		case 57:
			Write((VELROVIK.ClientServerPacket.ToClient.TileSellFromInventoryResponse)value, dest);
			break;
		case 58:
			Write((VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteWithCashResponse)value, dest);
			break;
		case 59:
			Write((VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemStorageBuyResponse)value, dest);
			break;
		case 60:
			Write((VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemRegistResponse)value, dest);
			break;
		case 61:
			Write((VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemAcquireResponse)value, dest);
			break;
		case 62:
			Write((VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemCompleteWithCashResponse)value, dest);
			break;
		case 63:
			Write((VELROVIK.ClientServerPacket.ToClient.TownHallMoveOnMapResponse)value, dest);
			break;
		case 64:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseMoveOnMapResponse)value, dest);
			break;
		case 65:
			Write((VELROVIK.ClientServerPacket.ToClient.FactoryMoveOnMapResponse)value, dest);
			break;
		case 66:
			Write((VELROVIK.ClientServerPacket.ToClient.DecoMoveOnMapResponse)value, dest);
			break;
		case 67:
			Write((VELROVIK.ClientServerPacket.ToClient.TileMoveOnMapResponse)value, dest);
			break;
		case 68:
			Write((VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteResponse)value, dest);
			break;
		case 69:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteResponse)value, dest);
			break;
		case 70:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteWithCashResponse)value, dest);
			break;
		case 71:
			Write((VELROVIK.ClientServerPacket.ToClient.NormalQuestAcceptResponse)value, dest);
			break;
		case 72:
			Write((VELROVIK.ClientServerPacket.ToClient.NormalQuestConditionUpdateResponse)value, dest);
			break;
		case 73:
			Write((VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteResponse)value, dest);
			break;
		case 74:
			Write((VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteWithCashResponse)value, dest);
			break;
		case 75:
			Write((VELROVIK.ClientServerPacket.ToClient.NormalQuestCancelResponse)value, dest);
			break;
		case 76:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptResponse)value, dest);
			break;
		case 77:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptWithCashResponse)value, dest);
			break;
		case 78:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseQuestCancelResponse)value, dest);
			break;
		case 79:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseQuestCompleteResponse)value, dest);
			break;
		case 80:
			Write((VELROVIK.ClientServerPacket.ToClient.CashShopEventListResponse)value, dest);
			break;
		case 81:
			Write((VELROVIK.ClientServerPacket.ToClient.CashShopBuyProductResponse)value, dest);
			break;
		case 82:
			Write((VELROVIK.ClientServerPacket.ToClient.TreasureEventListResponse)value, dest);
			break;
		case 83:
			Write((VELROVIK.ClientServerPacket.ToClient.TreasureStartResponse)value, dest);
			break;
		case 84:
			Write((VELROVIK.ClientServerPacket.ToClient.TreasureCompleteResponse)value, dest);
			break;
		case 85:
			Write((VELROVIK.ClientServerPacket.ToClient.TreasureSuccessWithCashResponse)value, dest);
			break;
		case 86:
			Write((VELROVIK.ClientServerPacket.ToClient.SystemNoticeResponse)value, dest);
			break;
		case 87:
			Write((VELROVIK.ClientServerPacket.ToClient.SystemGiftResponse)value, dest);
			break;
		case 88:
			Write((VELROVIK.ClientServerPacket.ToClient.SystemGiftGetItemResponse)value, dest);
			break;
		case 89:
			Write((VELROVIK.ClientServerPacket.ToClient.SystemGiftCheckResponse)value, dest);
			break;
		case 90:
			Write((VELROVIK.ClientServerPacket.ToClient.MerchantWandererQuestListResponse)value, dest);
			break;
		case 91:
			Write((VELROVIK.ClientServerPacket.ToClient.MerchantWandererWalkOutResponse)value, dest);
			break;
		case 92:
			Write((VELROVIK.ClientServerPacket.ToClient.MerchantWandererQuestCompleteResponse)value, dest);
			break;
		case 93:
			Write((VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeStartResponse)value, dest);
			break;
		case 94:
			Write((VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeCompleteResponse)value, dest);
			break;
		case 95:
			Write((VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeCompleteWithCashResponse)value, dest);
			break;
		case 96:
			Write((VELROVIK.ClientServerPacket.ToClient.DailyRewardEventGetItemResponse)value, dest);
			break;
		case 97:
			Write((VELROVIK.ClientServerPacket.ToClient.DailyRewardEventCheckResponse)value, dest);
			break;
		case 98:
			Write((VELROVIK.ClientServerPacket.ToClient.OptionStateResponse)value, dest);
			break;
		case 99:
			Write((VELROVIK.ClientServerPacket.ToClient.OptionDevicePushResponse)value, dest);
			break;
		case 100:
			Write((VELROVIK.ClientServerPacket.ToClient.AccountGoogleRegeditResponse)value, dest);
			break;
		case 101:
			Write((VELROVIK.ClientServerPacket.ToClient.AccountGoogleUnRegeditResponse)value, dest);
			break;
		case 102:
			Write((VELROVIK.ClientServerPacket.ToClient.AccountFacebookRegeditResponse)value, dest);
			break;
		case 103:
			Write((VELROVIK.ClientServerPacket.ToClient.AccountFacebookUnRegeditResponse)value, dest);
			break;
		case 104:
			Write((VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse)value, dest);
			break;
		case 105:
			Write((VELROVIK.ClientServerPacket.ToClient.ChangeTownNameResponse)value, dest);
			break;
		case 106:
			Write((VELROVIK.ClientServerPacket.ToClient.ChangeGenderResponse)value, dest);
			break;
		case 107:
			Write((VELROVIK.ClientServerPacket.ToClient.ChangePersonalityResponse)value, dest);
			break;
		case 108:
			Write((VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse)value, dest);
			break;
		case 109:
			Write((VELROVIK.ClientServerPacket.ToClient.ChangeAvataResponse)value, dest);
			break;
		case 110:
			Write((VELROVIK.ClientServerPacket.ToClient.CouponGetItemResponse)value, dest);
			break;
		case 111:
			Write((VELROVIK.ClientServerPacket.ToClient.TileSellFromMapResponse)value, dest);
			break;
		case 112:
			Write((VELROVIK.ClientServerPacket.ToClient.DecoSellFromMapResponse)value, dest);
			break;
		case 113:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserHopeResponse)value, dest);
			break;
		case 114:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserHopeListViewResponse)value, dest);
			break;
		case 115:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserHopeConfirmResponse)value, dest);
			break;
		case 116:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserAcceptGetItemResponse)value, dest);
			break;
		case 117:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserGiveItemResponse)value, dest);
			break;
		case 118:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserNominationResponse)value, dest);
			break;
		case 119:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserNominationCheckResponse)value, dest);
			break;
		case 120:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserNominationGetItemResponse)value, dest);
			break;
		case 121:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserRemoveResponse)value, dest);
			break;
		case 122:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserGuestBookWriteResponse)value, dest);
			break;
		case 123:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserMandGiveHelpResponse)value, dest);
			break;
		case 124:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserMandGiveHelpCheckResponse)value, dest);
			break;
		case 125:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpResponse)value, dest);
			break;
		case 126:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserNowInfoResponse)value, dest);
			break;
		case 127:
			Write((VELROVIK.ClientServerPacket.ToClient.SuddenEventOpenResponse)value, dest);
			break;
		case 128:
			Write((VELROVIK.ClientServerPacket.ToClient.SuddenEventIsOpenCheckResponse)value, dest);
			break;
		case 129:
			Write((VELROVIK.ClientServerPacket.ToClient.MerchantWandererComingCheckResponse)value, dest);
			break;
		case 130:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserMaxCountPlusResponse)value, dest);
			break;
		case 131:
			Write((VELROVIK.ClientServerPacket.ToClient.TreasureHallUpgradeStartResponse)value, dest);
			break;
		case 132:
			Write((VELROVIK.ClientServerPacket.ToClient.TreasureHallUpgradeCompleteResponse)value, dest);
			break;
		case 133:
			Write((VELROVIK.ClientServerPacket.ToClient.TreasureHallUpgradeCompleteWithCashResponse)value, dest);
			break;
		case 134:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForSingleResponse)value, dest);
			break;
		case 135:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForMultiResponse)value, dest);
			break;
		case 136:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithConsumableItemResponse)value, dest);
			break;
		case 137:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithFreeResponse)value, dest);
			break;
		case 138:
			Write((VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseNormalStorageTypeResponse)value, dest);
			break;
		case 139:
			Write((VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseHouseExpTypeResponse)value, dest);
			break;
		case 140:
			Write((VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseCharacterExpTypeResponse)value, dest);
			break;
		case 141:
			Write((VELROVIK.ClientServerPacket.ToClient.DeleteAccountResponse)value, dest);
			break;
		case 142:
			Write((VELROVIK.ClientServerPacket.ToClient.TileSelectMoveInventoryResponse)value, dest);
			break;
		case 143:
			Write((VELROVIK.ClientServerPacket.ToClient.DecoSelectMoveInventoryResponse)value, dest);
			break;
		case 144:
			Write((VELROVIK.ClientServerPacket.ToClient.CostumeItemBuyResponse)value, dest);
			break;
		case 145:
			Write((VELROVIK.ClientServerPacket.ToClient.CostumeItemListResponse)value, dest);
			break;
		case 146:
			Write((VELROVIK.ClientServerPacket.ToClient.ChangeAvataResponseV2)value, dest);
			break;
		case 147:
			Write((VELROVIK.ClientServerPacket.ToClient.UserVisitCountResponse)value, dest);
			break;
		case 148:
			Write((VELROVIK.ClientServerPacket.ToClient.UserGameDataAchievementListResponse)value, dest);
			break;
		case 149:
			Write((VELROVIK.ClientServerPacket.ToClient.CompleteAchievementListResponse)value, dest);
			break;
		case 150:
			Write((VELROVIK.ClientServerPacket.ToClient.AchievementChoiceResponse)value, dest);
			break;
		case 151:
			Write((VELROVIK.ClientServerPacket.ToClient.MiniGameCheckResponse)value, dest);
			break;
		case 152:
			Write((VELROVIK.ClientServerPacket.ToClient.MiniGameCompleteResponse)value, dest);
			break;
		case 153:
			Write((VELROVIK.ClientServerPacket.ToClient.DandelionPointCheckResponse)value, dest);
			break;
		case 154:
			Write((VELROVIK.ClientServerPacket.ToClient.DandelionGetPointResponse)value, dest);
			break;
		case 155:
			Write((VELROVIK.ClientServerPacket.ToClient.DandelionTradeResponse)value, dest);
			break;
		case 156:
			Write((VELROVIK.ClientServerPacket.ToClient.ResourceItemSellResponse)value, dest);
			break;
		case 157:
			Write((VELROVIK.ClientServerPacket.ToClient.TownHallSelectUidResponse)value, dest);
			break;
		case 158:
			Write((VELROVIK.ClientServerPacket.ToClient.HouseSetShopBuyResponse)value, dest);
			break;
		case 159:
			Write((VELROVIK.ClientServerPacket.ToClient.UserDeviceMiscResponse)value, dest);
			break;
		case 160:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserMyFriendResponse)value, dest);
			break;
		case 161:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserSearchResponse)value, dest);
			break;
		case 162:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserSearchNominationResponse)value, dest);
			break;
		case 163:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserTownInfoResponse)value, dest);
			break;
		case 164:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserSearchGuestBookResponse)value, dest);
			break;
		case 165:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserRemoveGuestBookResponse)value, dest);
			break;
		case 166:
			// Key 166 is a ShareDataFormat type placed among the response keys. Its position does
			// not matter, as long as knownTypes and both switches agree on 166 for
			// UserTownInfomation.
			Write((VELROVIK.ShareDataFormat.UserTownInfomation)value, dest);
			break;
		case 167:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpCheckListResponse)value, dest);
			break;
		case 168:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserSearchGuestBookCountResponse)value, dest);
			break;
		case 169:
			Write((VELROVIK.ClientServerPacket.ToClient.FriendUserInfoResponse)value, dest);
			break;
		case 170:
			Write((VELROVIK.ClientServerPacket.ToClient.LoginAccountRefreshUserTokenResponse)value, dest);
			break;
		case 171:
			Write((VELROVIK.ClientServerPacket.ToClient.AccessInfoRelocationResponse)value, dest);
			break;
		case 172:
			Write((VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponseV2)value, dest);
			break;
		case 173:
			Write((VELROVIK.BenderTypes)value, dest);
			break;
		case 174:
			Write((VELROVIK.ShareDataFormat.UserTileSize)value, dest);
			break;
		case 175:
			Write((VELROVIK.CharacterGender)value, dest);
			break;
		case 176:
			Write((VELROVIK.ShareDataFormat.UserAvataData)value, dest);
			break;
		case 177:
			Write((VELROVIK.ShareDataFormat.UserTownHallData)value, dest);
			break;
		case 178:
			Write((VELROVIK.ShareDataFormat.UserMerchantWandererHouse)value, dest);
			break;
		case 179:
			Write((VELROVIK.ShareDataFormat.UserTreasureHallData)value, dest);
			break;
		case 180:
			Write((VELROVIK.ShareDataFormat.UserFactoryOnMap)value, dest);
			break;
		case 181:
			Write((VELROVIK.ShareDataFormat.UserFactoryOnInventory)value, dest);
			break;
		case 182:
			Write((VELROVIK.ShareDataFormat.UserHouseOnMap)value, dest);
			break;
		case 183:
			Write((VELROVIK.ShareDataFormat.UserHouseOnInventory)value, dest);
			break;
		case 184:
			Write((VELROVIK.ShareDataFormat.UserItem)value, dest);
			break;
		case 185:
			Write((VELROVIK.ShareDataFormat.UserMapPiece)value, dest);
			break;
		case 186:
			Write((VELROVIK.ShareDataFormat.UserBasicFactoryData)value, dest);
			break;
		case 187:
			Write((VELROVIK.ShareDataFormat.UserSellResourceItem)value, dest);
			break;
		case 188:
			Write((VELROVIK.ShareDataFormat.UserRunningQuest)value, dest);
			break;
		case 189:
			Write((VELROVIK.ShareDataFormat.UserRunningTreasure)value, dest);
			break;
		case 190:
			Write((VELROVIK.ShareDataFormat.UserCoolDownSlotData)value, dest);
			break;
		case 191:
			Write((VELROVIK.ShareDataFormat.UserCost)value, dest);
			break;
		case 192:
			// A closed generic type is a distinct Type with its own key. UserStorageSlotGroup with
			// any other slot type would not be mapped to 192 by GetKeyImpl, and it would fail this
			// cast if forced through the key.
			Write((VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot>)value, dest);
			break;
		case 193:
			Write((VELROVIK.ShareDataFormat.UserCharacterIncreaseExp)value, dest);
			break;
		case 194:
			Write((VELROVIK.ShareDataFormat.UserHouseIncreaseExp)value, dest);
			break;
		case 195:
			Write((VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit)value, dest);
			break;
		case 196:
			Write((VELROVIK.ShareDataFormat.UserCashShopEventProduct)value, dest);
			break;
		case 197:
			Write((VELROVIK.CashShopProductTableTypes)value, dest);
			break;
		case 198:
			Write((VELROVIK.ShareDataFormat.UserTreasureEventState)value, dest);
			break;
		case 199:
			Write((VELROVIK.ShareDataFormat.SystemNotice)value, dest);
			break;
		case 200:
			Write((VELROVIK.ShareDataFormat.SystemGift)value, dest);
			break;
		case 201:
			Write((VELROVIK.ShareDataFormat.UserMerchantWandererQuest)value, dest);
			break;
		case 202:
			Write((VELROVIK.ShareDataFormat.UserFriendHopeList)value, dest);
			break;
		case 203:
			Write((VELROVIK.ShareDataFormat.UserFriendNominationRewardList)value, dest);
			break;
		case 204:
			Write((VELROVIK.MerchantWandererOpenTypes)value, dest);
			break;
		case 205:
			Write((VELROVIK.ShareDataFormat.ConsumableItemConsumUnit)value, dest);
			break;
		case 206:
			Write((VELROVIK.ShareDataFormat.CostumeItemData)value, dest);
			break;
		case 207:
			Write((VELROVIK.ShareDataFormat.UserAvataChangeData)value, dest);
			break;
		case 208:
			Write((VELROVIK.ShareDataFormat.AchievementItem)value, dest);
			break;
		case 209:
			Write((VELROVIK.ShareDataFormat.MiniGame)value, dest);
			break;
		case 210:
			Write((VELROVIK.ShareDataFormat.UserRewardSlot)value, dest);
			break;
		case 211:
			Write((VELROVIK.ShareDataFormat.UserFriendMyFriendList)value, dest);
			break;
		case 212:
			Write((VELROVIK.ShareDataFormat.UserFriendSearchList)value, dest);
			break;
		case 213:
			Write((VELROVIK.ShareDataFormat.UserFriendGuestBookList)value, dest);
			break;
		case 214:
			Write((VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList)value, dest);
			break;
		case 215:
			Write((VELROVIK.ShareDataFormat.UserFactoryMakeItem)value, dest);
			break;
		case 216:
			Write((VELROVIK.BuildingTypes)value, dest);
			break;
		case 217:
			// UserTreasureCheckPoint is nested inside UserRunningTreasure but has its own key,
			// 217, separate from the 189 of the enclosing type, so it can be written on its own.
			Write((VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint)value, dest);
			break;
		case 218:
			Write((VELROVIK.CostTypes)value, dest);
			break;
		case 219:
			Write((VELROVIK.ShareDataFormat.UserStorageSlot)value, dest);
			break;
		case 220:
			Write((VELROVIK.ShareDataFormat.UserRewardInfo)value, dest);
			break;
		case 221:
			// Keys 221 to 227 reach the enum writers at the end of this class. The cast unboxes
			// the enum, and the writer emits a field-1 varint header followed by the member's wire
			// number, so a standalone enum travels as a one-field message. For example,
			// NoticeTypes.SPECIAL under key 221 becomes the bytes 08 01.
			Write((VELROVIK.NoticeTypes)value, dest);
			break;
		case 222:
			Write((VELROVIK.RewardTypes)value, dest);
			break;
		case 223:
			Write((VELROVIK.CostumeItemTypes)value, dest);
			break;
		case 224:
			Write((VELROVIK.CostumeItemGetRootTypes)value, dest);
			break;
		case 225:
			Write((VELROVIK.AchievementItemTypes)value, dest);
			break;
		case 226:
			Write((VELROVIK.MiniGameTypes)value, dest);
			break;
		case 227:
			// 227 is the highest key that both switches handle. A new type takes the next free
			// number in Serialize, Deserialize and knownTypes alike, so no existing key moves.
			Write((VELROVIK.StorageTypes)value, dest);
			break;
		}
	}

	/// <summary>
	/// Reads one object of the type chosen by key from source and returns it boxed, or returns null
	/// for an unknown key. When value is not null, the matching Read overload fills that existing
	/// object: incoming fields merge into it, and fields absent from the data keep their old
	/// values. The caller has to use the returned object, because for a struct type the cast
	/// unboxes a copy, so changes never reach value itself.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		// These cases must match Serialize key for key. A type written under one key and read
		// under another would be parsed with the wrong field layout, or rejected outright by an
		// enum reader.
		switch (key)
		{
		case 0:
			// Keys 0 to 140 pass either the cast value or a starting instance. default(T) is null
			// for a reference type, and the Read overload then creates the instance itself on the
			// first field or after the loop. The UserStorageSlot and UserRewardInfo readers below
			// follow that pattern.
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.SystemError)value : default(VELROVIK.ClientServerPacket.ToClient.SystemError), source);
		case 1:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.VersionCheckResponse)value : default(VELROVIK.ClientServerPacket.ToClient.VersionCheckResponse), source);
		case 2:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.CreateAccountResponse)value : default(VELROVIK.ClientServerPacket.ToClient.CreateAccountResponse), source);
		case 3:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.LoginAccountResponse)value : default(VELROVIK.ClientServerPacket.ToClient.LoginAccountResponse), source);
		case 4:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.AccessInfoResponse)value : default(VELROVIK.ClientServerPacket.ToClient.AccessInfoResponse), source);
		case 5:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.AccountStateResponse)value : default(VELROVIK.ClientServerPacket.ToClient.AccountStateResponse), source);
		case 6:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.AccountAgreeTermsResponse)value : default(VELROVIK.ClientServerPacket.ToClient.AccountAgreeTermsResponse), source);
		case 7:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.NickAndTownNameCheckResponse)value : default(VELROVIK.ClientServerPacket.ToClient.NickAndTownNameCheckResponse), source);
		case 8:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ServerTimeResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ServerTimeResponse), source);
		case 9:
			// From key 9 some cases pass new T() instead of default(T). Read then always receives
			// a constructed instance, even when value is null, so whatever the parameterless
			// constructor sets up exists before the first field is read. For a struct the two
			// forms give the same zeroed start.
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2(), source);
		case 10:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnMapResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnMapResponse(), source);
		case 11:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnInventoryResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnInventoryResponse(), source);
		case 12:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnMapResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnMapResponse(), source);
		case 13:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnInventoryResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnInventoryResponse(), source);
		case 14:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataDecoOnInventoryResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataDecoOnInventoryResponse(), source);
		case 15:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataTileOnInventoryResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataTileOnInventoryResponse(), source);
		case 16:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataMapPieceResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataMapPieceResponse(), source);
		case 17:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicFactoryResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicFactoryResponse(), source);
		case 18:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataResourceInventoryResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataResourceInventoryResponse(), source);
		case 19:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataShopUnlockBookResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataShopUnlockBookResponse(), source);
		case 20:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestRunningListResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestRunningListResponse(), source);
		case 21:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestCompleteListResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestCompleteListResponse(), source);
		case 22:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataCashShopBuyRecordListResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataCashShopBuyRecordListResponse(), source);
		case 23:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataTreasureRunningListResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataTreasureRunningListResponse(), source);
		case 24:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataCollectBookResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataCollectBookResponse(), source);
		case 25:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataSuddenListResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataSuddenListResponse(), source);
		case 26:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataConsumableItemInventoryListResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataConsumableItemInventoryListResponse(), source);
		case 27:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseGachaFreeCoolDownListResponse)value : new VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseGachaFreeCoolDownListResponse(), source);
		case 28:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteWithCashResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteWithCashResponse), source);
		case 29:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeStartResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeStartResponse), source);
		case 30:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteResponse), source);
		case 31:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TownHallAcquireCoinResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TownHallAcquireCoinResponse), source);
		case 32:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ResourceInventoryUpgradeResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ResourceInventoryUpgradeResponse), source);
		case 33:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ResourceItemSellRegistResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ResourceItemSellRegistResponse), source);
		case 34:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteResponse), source);
		case 35:
			// Key 35 is one of the cases between 28 and 140 that construct with new rather than
			// default. The choice changes only what Read starts from when value is null; it does
			// not affect which fields are read.
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteWithCashResponse)value : new VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteWithCashResponse(), source);
		case 36:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.BasicFactoryUpgradeResponse)value : default(VELROVIK.ClientServerPacket.ToClient.BasicFactoryUpgradeResponse), source);
		case 37:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.BasicFactoryAcquireItemResponse)value : default(VELROVIK.ClientServerPacket.ToClient.BasicFactoryAcquireItemResponse), source);
		case 38:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.BasicFactoryMakeItemWithCashResponse)value : default(VELROVIK.ClientServerPacket.ToClient.BasicFactoryMakeItemWithCashResponse), source);
		case 39:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FactoryUnlockResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FactoryUnlockResponse), source);
		case 40:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.DecoUnlockResponse)value : default(VELROVIK.ClientServerPacket.ToClient.DecoUnlockResponse), source);
		case 41:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TileUnlockResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TileUnlockResponse), source);
		case 42:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromShopResponse)value : default(VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromShopResponse), source);
		case 43:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromShopResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromShopResponse), source);
		case 44:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.DecoBuildOnMapFromShopResponse)value : default(VELROVIK.ClientServerPacket.ToClient.DecoBuildOnMapFromShopResponse), source);
		case 45:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromShopResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromShopResponse), source);
		case 46:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromInventoryResponse)value : default(VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromInventoryResponse), source);
		case 47:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromInventoryResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromInventoryResponse), source);
		case 48:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.DecoBuildOnMapFromInventoryResponse)value : default(VELROVIK.ClientServerPacket.ToClient.DecoBuildOnMapFromInventoryResponse), source);
		case 49:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromInventoryResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromInventoryResponse), source);
		case 50:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseInsertToInventoryFromMapResponse)value : default(VELROVIK.ClientServerPacket.ToClient.HouseInsertToInventoryFromMapResponse), source);
		case 51:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FactoryInsertToInventoryFromMapResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FactoryInsertToInventoryFromMapResponse), source);
		case 52:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.DecoInsertToInventoryFromMapResponse)value : default(VELROVIK.ClientServerPacket.ToClient.DecoInsertToInventoryFromMapResponse), source);
		case 53:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TileInsertToInventoryFromMapResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TileInsertToInventoryFromMapResponse), source);
		case 54:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.DecoInventoryUpgradeResponse)value : default(VELROVIK.ClientServerPacket.ToClient.DecoInventoryUpgradeResponse), source);
		case 55:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TileInventoryUpgradeResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TileInventoryUpgradeResponse), source);
		case 56:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.DecoSellFromInventoryResponse)value : default(VELROVIK.ClientServerPacket.ToClient.DecoSellFromInventoryResponse), source);
		case 57:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TileSellFromInventoryResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TileSellFromInventoryResponse), source);
		case 58:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteWithCashResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteWithCashResponse), source);
		case 59:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemStorageBuyResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemStorageBuyResponse), source);
		case 60:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemRegistResponse)value : new VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemRegistResponse(), source);
		case 61:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemAcquireResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemAcquireResponse), source);
		case 62:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemCompleteWithCashResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemCompleteWithCashResponse), source);
		case 63:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TownHallMoveOnMapResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TownHallMoveOnMapResponse), source);
		case 64:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseMoveOnMapResponse)value : default(VELROVIK.ClientServerPacket.ToClient.HouseMoveOnMapResponse), source);
		case 65:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FactoryMoveOnMapResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FactoryMoveOnMapResponse), source);
		case 66:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.DecoMoveOnMapResponse)value : default(VELROVIK.ClientServerPacket.ToClient.DecoMoveOnMapResponse), source);
		case 67:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TileMoveOnMapResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TileMoveOnMapResponse), source);
		case 68:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteResponse), source);
		case 69:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteResponse)value : default(VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteResponse), source);
		case 70:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteWithCashResponse)value : default(VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteWithCashResponse), source);
		case 71:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.NormalQuestAcceptResponse)value : default(VELROVIK.ClientServerPacket.ToClient.NormalQuestAcceptResponse), source);
		case 72:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.NormalQuestConditionUpdateResponse)value : default(VELROVIK.ClientServerPacket.ToClient.NormalQuestConditionUpdateResponse), source);
		case 73:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteResponse)value : new VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteResponse(), source);
		case 74:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteWithCashResponse)value : new VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteWithCashResponse(), source);
		case 75:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.NormalQuestCancelResponse)value : default(VELROVIK.ClientServerPacket.ToClient.NormalQuestCancelResponse), source);
		case 76:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptResponse)value : new VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptResponse(), source);
		case 77:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptWithCashResponse)value : new VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptWithCashResponse(), source);
		case 78:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseQuestCancelResponse)value : default(VELROVIK.ClientServerPacket.ToClient.HouseQuestCancelResponse), source);
		case 79:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseQuestCompleteResponse)value : new VELROVIK.ClientServerPacket.ToClient.HouseQuestCompleteResponse(), source);
		case 80:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.CashShopEventListResponse)value : new VELROVIK.ClientServerPacket.ToClient.CashShopEventListResponse(), source);
		case 81:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.CashShopBuyProductResponse)value : new VELROVIK.ClientServerPacket.ToClient.CashShopBuyProductResponse(), source);
		case 82:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TreasureEventListResponse)value : new VELROVIK.ClientServerPacket.ToClient.TreasureEventListResponse(), source);
		case 83:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TreasureStartResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TreasureStartResponse), source);
		case 84:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TreasureCompleteResponse)value : new VELROVIK.ClientServerPacket.ToClient.TreasureCompleteResponse(), source);
		case 85:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TreasureSuccessWithCashResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TreasureSuccessWithCashResponse), source);
		case 86:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.SystemNoticeResponse)value : new VELROVIK.ClientServerPacket.ToClient.SystemNoticeResponse(), source);
		case 87:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.SystemGiftResponse)value : new VELROVIK.ClientServerPacket.ToClient.SystemGiftResponse(), source);
		case 88:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.SystemGiftGetItemResponse)value : default(VELROVIK.ClientServerPacket.ToClient.SystemGiftGetItemResponse), source);
		case 89:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.SystemGiftCheckResponse)value : default(VELROVIK.ClientServerPacket.ToClient.SystemGiftCheckResponse), source);
		case 90:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.MerchantWandererQuestListResponse)value : new VELROVIK.ClientServerPacket.ToClient.MerchantWandererQuestListResponse(), source);
		case 91:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.MerchantWandererWalkOutResponse)value : default(VELROVIK.ClientServerPacket.ToClient.MerchantWandererWalkOutResponse), source);
		case 92:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.MerchantWandererQuestCompleteResponse)value : new VELROVIK.ClientServerPacket.ToClient.MerchantWandererQuestCompleteResponse(), source);
		case 93:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeStartResponse)value : default(VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeStartResponse), source);
		case 94:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeCompleteResponse)value : default(VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeCompleteResponse), source);
		case 95:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeCompleteWithCashResponse)value : default(VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeCompleteWithCashResponse), source);
		case 96:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.DailyRewardEventGetItemResponse)value : new VELROVIK.ClientServerPacket.ToClient.DailyRewardEventGetItemResponse(), source);
		case 97:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.DailyRewardEventCheckResponse)value : default(VELROVIK.ClientServerPacket.ToClient.DailyRewardEventCheckResponse), source);
		case 98:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.OptionStateResponse)value : new VELROVIK.ClientServerPacket.ToClient.OptionStateResponse(), source);
		case 99:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.OptionDevicePushResponse)value : default(VELROVIK.ClientServerPacket.ToClient.OptionDevicePushResponse), source);
		case 100:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.AccountGoogleRegeditResponse)value : default(VELROVIK.ClientServerPacket.ToClient.AccountGoogleRegeditResponse), source);
		case 101:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.AccountGoogleUnRegeditResponse)value : default(VELROVIK.ClientServerPacket.ToClient.AccountGoogleUnRegeditResponse), source);
		case 102:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.AccountFacebookRegeditResponse)value : default(VELROVIK.ClientServerPacket.ToClient.AccountFacebookRegeditResponse), source);
		case 103:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.AccountFacebookUnRegeditResponse)value : default(VELROVIK.ClientServerPacket.ToClient.AccountFacebookUnRegeditResponse), source);
		case 104:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse), source);
		case 105:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ChangeTownNameResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ChangeTownNameResponse), source);
		case 106:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ChangeGenderResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ChangeGenderResponse), source);
		case 107:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ChangePersonalityResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ChangePersonalityResponse), source);
		case 108:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse), source);
		case 109:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ChangeAvataResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ChangeAvataResponse), source);
		case 110:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.CouponGetItemResponse)value : default(VELROVIK.ClientServerPacket.ToClient.CouponGetItemResponse), source);
		case 111:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TileSellFromMapResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TileSellFromMapResponse), source);
		case 112:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.DecoSellFromMapResponse)value : default(VELROVIK.ClientServerPacket.ToClient.DecoSellFromMapResponse), source);
		case 113:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserHopeResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FriendUserHopeResponse), source);
		case 114:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserHopeListViewResponse)value : new VELROVIK.ClientServerPacket.ToClient.FriendUserHopeListViewResponse(), source);
		case 115:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserHopeConfirmResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FriendUserHopeConfirmResponse), source);
		case 116:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserAcceptGetItemResponse)value : new VELROVIK.ClientServerPacket.ToClient.FriendUserAcceptGetItemResponse(), source);
		case 117:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserGiveItemResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FriendUserGiveItemResponse), source);
		case 118:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserNominationResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FriendUserNominationResponse), source);
		case 119:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserNominationCheckResponse)value : new VELROVIK.ClientServerPacket.ToClient.FriendUserNominationCheckResponse(), source);
		case 120:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserNominationGetItemResponse)value : new VELROVIK.ClientServerPacket.ToClient.FriendUserNominationGetItemResponse(), source);
		case 121:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserRemoveResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FriendUserRemoveResponse), source);
		case 122:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserGuestBookWriteResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FriendUserGuestBookWriteResponse), source);
		case 123:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserMandGiveHelpResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FriendUserMandGiveHelpResponse), source);
		case 124:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserMandGiveHelpCheckResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FriendUserMandGiveHelpCheckResponse), source);
		case 125:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpResponse), source);
		case 126:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserNowInfoResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FriendUserNowInfoResponse), source);
		case 127:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.SuddenEventOpenResponse)value : default(VELROVIK.ClientServerPacket.ToClient.SuddenEventOpenResponse), source);
		case 128:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.SuddenEventIsOpenCheckResponse)value : default(VELROVIK.ClientServerPacket.ToClient.SuddenEventIsOpenCheckResponse), source);
		case 129:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.MerchantWandererComingCheckResponse)value : default(VELROVIK.ClientServerPacket.ToClient.MerchantWandererComingCheckResponse), source);
		case 130:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.FriendUserMaxCountPlusResponse)value : default(VELROVIK.ClientServerPacket.ToClient.FriendUserMaxCountPlusResponse), source);
		case 131:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TreasureHallUpgradeStartResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TreasureHallUpgradeStartResponse), source);
		case 132:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TreasureHallUpgradeCompleteResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TreasureHallUpgradeCompleteResponse), source);
		case 133:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.TreasureHallUpgradeCompleteWithCashResponse)value : default(VELROVIK.ClientServerPacket.ToClient.TreasureHallUpgradeCompleteWithCashResponse), source);
		case 134:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForSingleResponse)value : default(VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForSingleResponse), source);
		case 135:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForMultiResponse)value : new VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForMultiResponse(), source);
		case 136:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithConsumableItemResponse)value : default(VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithConsumableItemResponse), source);
		case 137:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithFreeResponse)value : default(VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithFreeResponse), source);
		case 138:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseNormalStorageTypeResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseNormalStorageTypeResponse), source);
		case 139:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseHouseExpTypeResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseHouseExpTypeResponse), source);
		case 140:
			return Read((value != null) ? (VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseCharacterExpTypeResponse)value : default(VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseCharacterExpTypeResponse), source);
		case 141:
			// Keys 141 to 179, except 166, hand value and source unchanged to a method named after
			// the key and return its result directly. No default or new instance is supplied at
			// this level.
			return _141(value, source);
		case 142:
			return _142(value, source);
		case 143:
			return _143(value, source);
		case 144:
			return _144(value, source);
		case 145:
			return _145(value, source);
		case 146:
			return _146(value, source);
		case 147:
			return _147(value, source);
		case 148:
			return _148(value, source);
		case 149:
			return _149(value, source);
		case 150:
			return _150(value, source);
		case 151:
			return _151(value, source);
		case 152:
			return _152(value, source);
		case 153:
			return _153(value, source);
		case 154:
			return _154(value, source);
		case 155:
			return _155(value, source);
		case 156:
			return _156(value, source);
		case 157:
			return _157(value, source);
		case 158:
			return _158(value, source);
		case 159:
			return _159(value, source);
		case 160:
			return _160(value, source);
		case 161:
			return _161(value, source);
		case 162:
			return _162(value, source);
		case 163:
			return _163(value, source);
		case 164:
			return _164(value, source);
		case 165:
			return _165(value, source);
		case 166:
			// Key 166 is read inline with the same null-or-default pattern as keys 0 to 140,
			// although it sits in the range handled mostly by per-key methods.
			return Read((value != null) ? (VELROVIK.ShareDataFormat.UserTownInfomation)value : default(VELROVIK.ShareDataFormat.UserTownInfomation), source);
		case 167:
			return _167(value, source);
		case 168:
			return _168(value, source);
		case 169:
			return _169(value, source);
		case 170:
			return _170(value, source);
		case 171:
			return _171(value, source);
		case 172:
			return _172(value, source);
		case 173:
			return _173(value, source);
		case 174:
			return _174(value, source);
		case 175:
			return _175(value, source);
		case 176:
			return _176(value, source);
		case 177:
			return _177(value, source);
		case 178:
			return _178(value, source);
		case 179:
			return _179(value, source);
		case 180:
			// From key 180 the value is cast directly, with no default or new fallback. A null
			// value reaches Read as null, and a message reader then builds its own instance, as
			// the UserStorageSlot and UserRewardInfo readers below do.
			return Read((VELROVIK.ShareDataFormat.UserFactoryOnMap)value, source);
		case 181:
			return _181(value, source);
		case 182:
			return Read((VELROVIK.ShareDataFormat.UserHouseOnMap)value, source);
		case 183:
			return Read((VELROVIK.ShareDataFormat.UserHouseOnInventory)value, source);
		case 184:
			return Read((VELROVIK.ShareDataFormat.UserItem)value, source);
		case 185:
			return Read((VELROVIK.ShareDataFormat.UserMapPiece)value, source);
		case 186:
			return Read((VELROVIK.ShareDataFormat.UserBasicFactoryData)value, source);
		case 187:
			return _187(value, source);
		case 188:
			return Read((VELROVIK.ShareDataFormat.UserRunningQuest)value, source);
		case 189:
			return Read((VELROVIK.ShareDataFormat.UserRunningTreasure)value, source);
		case 190:
			return _190(value, source);
		case 191:
			return _191(value, source);
		case 192:
			// The generic group is read under 192, the same key its Serialize case uses, so the
			// closed type UserStorageSlotGroup<UserStorageSlot> must stay paired with that number.
			return Read((VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot>)value, source);
		case 193:
			return Read((VELROVIK.ShareDataFormat.UserCharacterIncreaseExp)value, source);
		case 194:
			return Read((VELROVIK.ShareDataFormat.UserHouseIncreaseExp)value, source);
		case 195:
			return Read((VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit)value, source);
		case 196:
			return Read((VELROVIK.ShareDataFormat.UserCashShopEventProduct)value, source);
		case 197:
			return _197(value, source);
		case 198:
			return Read((VELROVIK.ShareDataFormat.UserTreasureEventState)value, source);
		case 199:
			return Read((VELROVIK.ShareDataFormat.SystemNotice)value, source);
		case 200:
			return Read((VELROVIK.ShareDataFormat.SystemGift)value, source);
		case 201:
			return Read((VELROVIK.ShareDataFormat.UserMerchantWandererQuest)value, source);
		case 202:
			return Read((VELROVIK.ShareDataFormat.UserFriendHopeList)value, source);
		case 203:
			return Read((VELROVIK.ShareDataFormat.UserFriendNominationRewardList)value, source);
		case 204:
			return _204(value, source);
		case 205:
			return Read((VELROVIK.ShareDataFormat.ConsumableItemConsumUnit)value, source);
		case 206:
			return Read((VELROVIK.ShareDataFormat.CostumeItemData)value, source);
		case 207:
			return _207(value, source);
		case 208:
			return Read((VELROVIK.ShareDataFormat.AchievementItem)value, source);
		case 209:
			return Read((VELROVIK.ShareDataFormat.MiniGame)value, source);
		case 210:
			return Read((VELROVIK.ShareDataFormat.UserRewardSlot)value, source);
		case 211:
			return Read((VELROVIK.ShareDataFormat.UserFriendMyFriendList)value, source);
		case 212:
			return Read((VELROVIK.ShareDataFormat.UserFriendSearchList)value, source);
		case 213:
			return Read((VELROVIK.ShareDataFormat.UserFriendGuestBookList)value, source);
		case 214:
			return Read((VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList)value, source);
		case 215:
			return Read((VELROVIK.ShareDataFormat.UserFactoryMakeItem)value, source);
		case 216:
			return _216(value, source);
		case 217:
			return Read((VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint)value, source);
		case 218:
			return _218(value, source);
		case 219:
			// Key 219 uses the UserStorageSlot reader defined below. A null value makes it create,
			// register and return a new slot.
			return Read((VELROVIK.ShareDataFormat.UserStorageSlot)value, source);
		case 220:
			// Key 220 uses the UserRewardInfo reader below, the counterpart of the UserRewardInfo
			// writer, so the fields it reads are exactly the three that writer emits.
			return Read((VELROVIK.ShareDataFormat.UserRewardInfo)value, source);
		case 221:
			// Keys 221 to 227 go through per-key methods, not straight to the enum Read overloads
			// below. Those overloads read a bare varint with no field header and ignore their
			// first argument.
			return _221(value, source);
		case 222:
			return _222(value, source);
		case 223:
			return _223(value, source);
		case 224:
			return _224(value, source);
		case 225:
			return _225(value, source);
		case 226:
			return _226(value, source);
		case 227:
			return _227(value, source);
		}
		// A key outside 0 to 227 returns null instead of throwing, so the caller receives a null
		// object for an unregistered key and has to check for it.
		return null;
	}

	/// <summary>
	/// Merges one UserStorageSlot message from source into instance, creating the instance when it
	/// is null, and returns it. Field 1 maps to StorageType, 2 to StorageSlotKey, 3 to Id and 4 to
	/// Count; a field not present keeps whatever instance already held. Example: the bytes 08 02 10
	/// 07 20 03 give StorageType RESOURCE_INVENTORY from wire value 2, StorageSlotKey 7 and Count
	/// 3. Id is left untouched because field 3 never appears.
	/// </summary>
	private static VELROVIK.ShareDataFormat.UserStorageSlot Read(VELROVIK.ShareDataFormat.UserStorageSlot instance, ProtoReader source)
	{
		int num;
		// ReadFieldHeader returns the next field number, or 0 at the end of the current message,
		// which ends the loop. Fields may arrive in any order, and a field number seen twice is
		// assigned twice, so the last occurrence wins.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			// Dispatch is on the field number alone; each case then reads the value with the call
			// that fits that field's type.
			switch (num)
			{
				case 1:
					{
						// The instance is built on the first field seen and registered with
						// NoteObject straight away, before any property is set; protobuf-net uses
						// that registration to track the object being read. The same guard opens
						// every case because any field, known or unknown, may come first in the
						// stream.
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserStorageSlot(); ProtoReader.NoteObject(instance, source); }
						// The loop has already consumed the field header, so Read(StorageTypes)
						// reads only the varint and maps it through its table.
						// default(StorageTypes) just selects that overload and is ignored. A wire
						// number outside 0 to 20 throws there and aborts reading the whole slot.
						StorageTypes __value = Read(default(StorageTypes), source);
						instance.StorageType = __value;
						break;
					}
				case 2:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserStorageSlot(); ProtoReader.NoteObject(instance, source); }
						// ReadInt32 accepts what WriteInt32 produced, including a negative key,
						// which standard protobuf encoding sends as a ten-byte varint.
						int __value = source.ReadInt32();
						instance.StorageSlotKey = __value;
						break;
					}
				case 3:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserStorageSlot(); ProtoReader.NoteObject(instance, source); }
						int __value = source.ReadInt32();
						instance.Id = __value;
						break;
					}
				case 4:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserStorageSlot(); ProtoReader.NoteObject(instance, source); }
						int __value = source.ReadInt32();
						// Id and Count use the same int32 read. If the data lacks field 3 or 4, Id
						// or Count stays at the value instance had before the read, which for a
						// new slot is the constructor value.
						instance.Count = __value;
						break;
					}
				// Unknown field numbers are skipped rather than rejected, so data carrying fields
				// beyond 4 stays readable. The instance is still created here, so even a message
				// made only of unknown fields yields an object.
				default:
					if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserStorageSlot(); ProtoReader.NoteObject(instance, source); }
					source.SkipField();
					break;
			}
		}
		// An empty message, with no fields at all, still yields a new registered instance rather
		// than null; it carries only constructor values.
		if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserStorageSlot(); ProtoReader.NoteObject(instance, source); }
		return instance;
	}

	/// <summary>
	/// Writes the three UserRewardInfo fields in the order 1, 2, 3, leaving out any that equals its
	/// default, so a reward with every value at default produces no bytes at all. Example:
	/// RewardType CURRENCY, RewardId 0 and RewardCount 5 give 08 01 18 05. That is field 1 with
	/// value 1, nothing for field 2, and field 3 with value 5.
	/// </summary>
	private static void Write(VELROVIK.ShareDataFormat.UserRewardInfo instance, ProtoWriter dest)
	{
		// Only the exact UserRewardInfo type is accepted: a derived instance throws through
		// ThrowUnexpectedSubtype. A null instance fails already at GetType with
		// NullReferenceException, so callers have to pass a non-null object.
		if (instance.GetType() != typeof(VELROVIK.ShareDataFormat.UserRewardInfo)) TypeModel.ThrowUnexpectedSubtype(typeof(VELROVIK.ShareDataFormat.UserRewardInfo), instance.GetType());
		{
			RewardTypes __value = instance.RewardType;
			// Leaving out the default round-trips only if the reader ends up with the same value
			// when field 1 is missing. The reader leaves RewardType as the constructor set it, so
			// the two sides agree only while that constructor keeps it at the enum's zero value.
			if (__value != default(RewardTypes))
			{
				// The header is written here and the switch below emits only the number. Calling
				// Write(RewardTypes) instead would add its own field-1 header, so the value would
				// be framed twice.
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				// This mapping repeats the one in Write(RewardTypes) and must change together with
				// it and with Read(RewardTypes); otherwise writer and reader disagree on wire
				// numbers.
				switch (__value)
				{
					case RewardTypes.NONE:
						ProtoWriter.WriteInt32(0, dest);
						break;
					case RewardTypes.CURRENCY:
						ProtoWriter.WriteInt32(1, dest);
						break;
					case RewardTypes.RESOURCE_INVENTORY:
						ProtoWriter.WriteInt32(2, dest);
						break;
					case RewardTypes.DRESS_INVENTORY:
						ProtoWriter.WriteInt32(3, dest);
						break;
					case RewardTypes.HOUSE_INVENTORY:
						ProtoWriter.WriteInt32(4, dest);
						break;
					case RewardTypes.FACTORY_INVENTORY:
						ProtoWriter.WriteInt32(5, dest);
						break;
					case RewardTypes.DECO_INVENTORY:
						ProtoWriter.WriteInt32(6, dest);
						break;
					case RewardTypes.TILE_INVENTORY:
						ProtoWriter.WriteInt32(7, dest);
						break;
					case RewardTypes.CHARACTOR_EXP:
						ProtoWriter.WriteInt32(8, dest);
						break;
					case RewardTypes.HOUSE_EXP:
						ProtoWriter.WriteInt32(9, dest);
						break;
					case RewardTypes.ILLUST_BOOK:
						ProtoWriter.WriteInt32(10, dest);
						break;
					case RewardTypes.CONSUMABLE_ITEM_INVENTORY:
						ProtoWriter.WriteInt32(11, dest);
						break;
					case RewardTypes.HOUSE_GACHA_TICKET:
						ProtoWriter.WriteInt32(12, dest);
						break;
					case RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY:
						ProtoWriter.WriteInt32(13, dest);
						break;
					case RewardTypes.COSTUME_ITEM_HAT_INVENTORY:
						ProtoWriter.WriteInt32(14, dest);
						break;
					case RewardTypes.COSTUME_ITEM_HAIR_INVENTORY:
						ProtoWriter.WriteInt32(15, dest);
						break;
					case RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY:
						ProtoWriter.WriteInt32(16, dest);
						break;
					case RewardTypes.COSTUME_ITEM_FACE_INVENTORY:
						ProtoWriter.WriteInt32(17, dest);
						break;
					case RewardTypes.COSTUME_ITEM_DRESS_INVENTORY:
						ProtoWriter.WriteInt32(18, dest);
						break;
					// An enum value with no case, such as an integer cast to RewardTypes that
					// names no listed member, throws through ThrowEnumException. By then the
					// field-1 header has already gone to dest.
					default:
						ProtoWriter.ThrowEnumException(dest, __value);
						break;
				}
			}
		}
		{
			// RewardId and RewardCount are plain int32 varints under fields 2 and 3. Zero is never
			// written, and on reading, a missing field leaves the property as the constructor set
			// it, so zero survives only while the constructor also gives zero.
			int __value = instance.RewardId;
			if (__value != default(int))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(__value, dest);
			}
		}
		{
			// A negative RewardCount is still written, as a ten-byte varint, because only zero is
			// left out.
			int __value = instance.RewardCount;
			if (__value != default(int))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				ProtoWriter.WriteInt32(__value, dest);
			}
		}
	}

	/// <summary>
	/// Mirrors the UserRewardInfo writer: field 1 goes through the RewardTypes table, fields 2 and
	/// 3 are int32, and anything else is skipped. Continuing the writer's example, 08 01 18 05
	/// yields RewardType CURRENCY and RewardCount 5, with RewardId as the constructor left it.
	/// </summary>
	private static VELROVIK.ShareDataFormat.UserRewardInfo Read(VELROVIK.ShareDataFormat.UserRewardInfo instance, ProtoReader source)
	{
		int num;
		// The loop stops at the end of the reward message. Skipped, reordered and repeated fields
		// behave as in the UserStorageSlot reader, with the last occurrence winning.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				case 1:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserRewardInfo(); ProtoReader.NoteObject(instance, source); }
						// A wire number outside 0 to 18 makes Read(RewardTypes) throw, which ends
						// the read of this reward and of any message containing it.
						RewardTypes __value = Read(default(RewardTypes), source);
						instance.RewardType = __value;
						break;
					}
				case 2:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserRewardInfo(); ProtoReader.NoteObject(instance, source); }
						int __value = source.ReadInt32();
						instance.RewardId = __value;
						break;
					}
				case 3:
					{
						if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserRewardInfo(); ProtoReader.NoteObject(instance, source); }
						int __value = source.ReadInt32();
						instance.RewardCount = __value;
						break;
					}
				default:
					if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserRewardInfo(); ProtoReader.NoteObject(instance, source); }
					source.SkipField();
					break;
			}
		}
		// When no fields are present, the result is a fresh registered instance, never null.
		if (instance == null) { instance = new VELROVIK.ShareDataFormat.UserRewardInfo(); ProtoReader.NoteObject(instance, source); }
		return instance;
	}

	/// <summary>
	/// Writes a NoticeTypes value as a standalone message, the path Serialize uses for key 221: a
	/// field-1 varint header, then 0 for NORMAL or 1 for SPECIAL, so SPECIAL becomes the bytes 08
	/// 01. The wire numbers come from this switch, not from the enum's underlying values, so they
	/// hold even if those values change.
	/// </summary>
	private static void Write(VELROVIK.NoticeTypes value, ProtoWriter dest)
	{
		// The header is written before the value is checked. For an unlisted value, dest already
		// holds a field-1 header with nothing after it when ThrowEnumException fires; every enum
		// writer below uses the same order.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
			case NoticeTypes.NORMAL:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case NoticeTypes.SPECIAL:
				ProtoWriter.WriteInt32(1, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, value);
				break;
		}
	}

	/// <summary>
	/// Reads only the varint, with no field header, so it fits call sites that have already
	/// consumed the header. The value argument is ignored and serves only to select this overload.
	/// </summary>
	private static VELROVIK.NoticeTypes Read(VELROVIK.NoticeTypes value, ProtoReader source)
	{
		// result starts at default so that every path assigns it before the return; after the
		// throw in the default branch it is never returned.
		VELROVIK.NoticeTypes result = default(VELROVIK.NoticeTypes);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = NoticeTypes.NORMAL;
				break;
			case 1:
				result = NoticeTypes.SPECIAL;
				break;
			default:
				// A wire number other than 0 or 1 throws, reporting the enum type and the raw
				// number, rather than producing an unlisted NoticeTypes value.
				source.ThrowEnumException(typeof(VELROVIK.NoticeTypes), num);
				break;
		}
		return result;
	}

	/// <summary>
	/// Standalone writer for RewardTypes: a field-1 header, then the member's wire number from 0 to
	/// 18. The numbers are fixed by this table, not by the enum's underlying values. Reordering the
	/// C# members therefore leaves the bytes unchanged, but a new member needs a case here and in
	/// Read(RewardTypes), or writing it throws.
	/// </summary>
	private static void Write(VELROVIK.RewardTypes value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
			case RewardTypes.NONE:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case RewardTypes.CURRENCY:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case RewardTypes.RESOURCE_INVENTORY:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case RewardTypes.DRESS_INVENTORY:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case RewardTypes.HOUSE_INVENTORY:
				ProtoWriter.WriteInt32(4, dest);
				break;
			case RewardTypes.FACTORY_INVENTORY:
				ProtoWriter.WriteInt32(5, dest);
				break;
			case RewardTypes.DECO_INVENTORY:
				ProtoWriter.WriteInt32(6, dest);
				break;
			case RewardTypes.TILE_INVENTORY:
				ProtoWriter.WriteInt32(7, dest);
				break;
			// From CHARACTOR_EXP on, RewardTypes numbering departs from StorageTypes:
			// CHARACTOR_EXP is 8 here but 12 there. The two enums cannot be converted into each
			// other by wire number.
			case RewardTypes.CHARACTOR_EXP:
				ProtoWriter.WriteInt32(8, dest);
				break;
			case RewardTypes.HOUSE_EXP:
				ProtoWriter.WriteInt32(9, dest);
				break;
			case RewardTypes.ILLUST_BOOK:
				ProtoWriter.WriteInt32(10, dest);
				break;
			case RewardTypes.CONSUMABLE_ITEM_INVENTORY:
				ProtoWriter.WriteInt32(11, dest);
				break;
			case RewardTypes.HOUSE_GACHA_TICKET:
				ProtoWriter.WriteInt32(12, dest);
				break;
			// The costume members run from 13 for WEAPON to 18 for DRESS, the reverse of
			// CostumeItemTypes, where DRESS is 1 and WEAPON is 6. No fixed offset converts one
			// enum into the other.
			case RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY:
				ProtoWriter.WriteInt32(13, dest);
				break;
			case RewardTypes.COSTUME_ITEM_HAT_INVENTORY:
				ProtoWriter.WriteInt32(14, dest);
				break;
			case RewardTypes.COSTUME_ITEM_HAIR_INVENTORY:
				ProtoWriter.WriteInt32(15, dest);
				break;
			case RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY:
				ProtoWriter.WriteInt32(16, dest);
				break;
			case RewardTypes.COSTUME_ITEM_FACE_INVENTORY:
				ProtoWriter.WriteInt32(17, dest);
				break;
			case RewardTypes.COSTUME_ITEM_DRESS_INVENTORY:
				ProtoWriter.WriteInt32(18, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, value);
				break;
		}
	}

	/// <summary>
	/// Inverse of Write(RewardTypes) for the numbers 0 to 18. It reads a bare varint, which is why
	/// the UserRewardInfo reader can call it right after the loop has consumed field 1's header.
	/// </summary>
	private static VELROVIK.RewardTypes Read(VELROVIK.RewardTypes value, ProtoReader source)
	{
		VELROVIK.RewardTypes result = default(VELROVIK.RewardTypes);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = RewardTypes.NONE;
				break;
			case 1:
				result = RewardTypes.CURRENCY;
				break;
			case 2:
				result = RewardTypes.RESOURCE_INVENTORY;
				break;
			case 3:
				result = RewardTypes.DRESS_INVENTORY;
				break;
			case 4:
				result = RewardTypes.HOUSE_INVENTORY;
				break;
			case 5:
				result = RewardTypes.FACTORY_INVENTORY;
				break;
			case 6:
				result = RewardTypes.DECO_INVENTORY;
				break;
			case 7:
				result = RewardTypes.TILE_INVENTORY;
				break;
			case 8:
				result = RewardTypes.CHARACTOR_EXP;
				break;
			case 9:
				result = RewardTypes.HOUSE_EXP;
				break;
			case 10:
				result = RewardTypes.ILLUST_BOOK;
				break;
			case 11:
				result = RewardTypes.CONSUMABLE_ITEM_INVENTORY;
				break;
			case 12:
				result = RewardTypes.HOUSE_GACHA_TICKET;
				break;
			case 13:
				result = RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY;
				break;
			case 14:
				result = RewardTypes.COSTUME_ITEM_HAT_INVENTORY;
				break;
			case 15:
				result = RewardTypes.COSTUME_ITEM_HAIR_INVENTORY;
				break;
			case 16:
				result = RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY;
				break;
			case 17:
				result = RewardTypes.COSTUME_ITEM_FACE_INVENTORY;
				break;
			case 18:
				result = RewardTypes.COSTUME_ITEM_DRESS_INVENTORY;
				break;
			default:
				// Numbers outside 0 to 18 throw, reporting typeof(RewardTypes) and the raw number
				// received.
				source.ThrowEnumException(typeof(VELROVIK.RewardTypes), num);
				break;
		}
		return result;
	}

	/// <summary>
	/// Writes CostumeItemTypes after a field-1 header, numbered from NONE 0 to WEAPON 6; for
	/// example, HAT writes the bytes 08 05.
	/// </summary>
	private static void Write(VELROVIK.CostumeItemTypes value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
			case CostumeItemTypes.NONE:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case CostumeItemTypes.DRESS:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case CostumeItemTypes.FACE:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case CostumeItemTypes.GLASSES:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case CostumeItemTypes.HAIR:
				ProtoWriter.WriteInt32(4, dest);
				break;
			case CostumeItemTypes.HAT:
				ProtoWriter.WriteInt32(5, dest);
				break;
			case CostumeItemTypes.WEAPON:
				ProtoWriter.WriteInt32(6, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, value);
				break;
		}
	}

	/// <summary>
	/// Maps 0 to 6 back to CostumeItemTypes and throws for any other number. HAT is 5 here, 14 in
	/// RewardTypes and 16 in StorageTypes, so these readers cannot share a table.
	/// </summary>
	private static VELROVIK.CostumeItemTypes Read(VELROVIK.CostumeItemTypes value, ProtoReader source)
	{
		VELROVIK.CostumeItemTypes result = default(VELROVIK.CostumeItemTypes);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = CostumeItemTypes.NONE;
				break;
			case 1:
				result = CostumeItemTypes.DRESS;
				break;
			case 2:
				result = CostumeItemTypes.FACE;
				break;
			case 3:
				result = CostumeItemTypes.GLASSES;
				break;
			case 4:
				result = CostumeItemTypes.HAIR;
				break;
			case 5:
				result = CostumeItemTypes.HAT;
				break;
			case 6:
				result = CostumeItemTypes.WEAPON;
				break;
			default:
				source.ThrowEnumException(typeof(VELROVIK.CostumeItemTypes), num);
				break;
		}
		return result;
	}

	/// <summary>
	/// Three-member mapping for CostumeItemGetRootTypes, written after a field-1 header: NONE 0,
	/// NO_CHARGE 1 and CHARGE 2.
	/// </summary>
	private static void Write(VELROVIK.CostumeItemGetRootTypes value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
			case CostumeItemGetRootTypes.NONE:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case CostumeItemGetRootTypes.NO_CHARGE:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case CostumeItemGetRootTypes.CHARGE:
				ProtoWriter.WriteInt32(2, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, value);
				break;
		}
	}

	/// <summary>
	/// Accepts only 0, 1 and 2; any other number throws, so no undefined CostumeItemGetRootTypes
	/// value can come out of a read.
	/// </summary>
	private static VELROVIK.CostumeItemGetRootTypes Read(VELROVIK.CostumeItemGetRootTypes value, ProtoReader source)
	{
		VELROVIK.CostumeItemGetRootTypes result = default(VELROVIK.CostumeItemGetRootTypes);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = CostumeItemGetRootTypes.NONE;
				break;
			case 1:
				result = CostumeItemGetRootTypes.NO_CHARGE;
				break;
			case 2:
				result = CostumeItemGetRootTypes.CHARGE;
				break;
			default:
				source.ThrowEnumException(typeof(VELROVIK.CostumeItemGetRootTypes), num);
				break;
		}
		return result;
	}

	/// <summary>
	/// AchievementItemTypes has six wire numbers, 0 to 5. A value without a case throws before its
	/// number is written, but after the field-1 header is already out.
	/// </summary>
	private static void Write(VELROVIK.AchievementItemTypes value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
			case AchievementItemTypes.NONE:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case AchievementItemTypes.TREASURE:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case AchievementItemTypes.DECO_BUY:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case AchievementItemTypes.MERCHANTWANDERER_QUEST_COMPLETE:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case AchievementItemTypes.FRIEND_GUEST_BOOK_WRITE:
				ProtoWriter.WriteInt32(4, dest);
				break;
			case AchievementItemTypes.FRIEND_MAND_HELP:
				ProtoWriter.WriteInt32(5, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, value);
				break;
		}
	}

	/// <summary>
	/// Reads 0 to 5 into AchievementItemTypes. The caller must already have consumed the header for
	/// this field, since only the varint is read here.
	/// </summary>
	private static VELROVIK.AchievementItemTypes Read(VELROVIK.AchievementItemTypes value, ProtoReader source)
	{
		VELROVIK.AchievementItemTypes result = default(VELROVIK.AchievementItemTypes);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = AchievementItemTypes.NONE;
				break;
			case 1:
				result = AchievementItemTypes.TREASURE;
				break;
			case 2:
				result = AchievementItemTypes.DECO_BUY;
				break;
			case 3:
				result = AchievementItemTypes.MERCHANTWANDERER_QUEST_COMPLETE;
				break;
			case 4:
				result = AchievementItemTypes.FRIEND_GUEST_BOOK_WRITE;
				break;
			case 5:
				result = AchievementItemTypes.FRIEND_MAND_HELP;
				break;
			default:
				source.ThrowEnumException(typeof(VELROVIK.AchievementItemTypes), num);
				break;
		}
		return result;
	}

	/// <summary>
	/// MiniGameTypes maps only NONE to 0 and HOTDOG to 1. Any further member needs a case here and
	/// in the reader below, or writing it throws.
	/// </summary>
	private static void Write(VELROVIK.MiniGameTypes value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
			case MiniGameTypes.NONE:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case MiniGameTypes.HOTDOG:
				ProtoWriter.WriteInt32(1, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, value);
				break;
		}
	}

	/// <summary>
	/// Returns NONE for 0 and HOTDOG for 1; every other number throws.
	/// </summary>
	private static VELROVIK.MiniGameTypes Read(VELROVIK.MiniGameTypes value, ProtoReader source)
	{
		VELROVIK.MiniGameTypes result = default(VELROVIK.MiniGameTypes);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = MiniGameTypes.NONE;
				break;
			case 1:
				result = MiniGameTypes.HOTDOG;
				break;
			default:
				source.ThrowEnumException(typeof(VELROVIK.MiniGameTypes), num);
				break;
		}
		return result;
	}

	/// <summary>
	/// Largest enum table in this class, with 21 members numbered 0 to 20. Serialize key 227 uses
	/// it for a standalone value, while the UserStorageSlot reader relies only on the matching Read
	/// overload.
	/// </summary>
	private static void Write(VELROVIK.StorageTypes value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
			case StorageTypes.NONE:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case StorageTypes.CURRENCY:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case StorageTypes.RESOURCE_INVENTORY:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case StorageTypes.DRESS_INVENTORY:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case StorageTypes.HOUSE_INVENTORY:
				ProtoWriter.WriteInt32(4, dest);
				break;
			case StorageTypes.FACTORY_INVENTORY:
				ProtoWriter.WriteInt32(5, dest);
				break;
			case StorageTypes.DECO_INVENTORY:
				ProtoWriter.WriteInt32(6, dest);
				break;
			case StorageTypes.TILE_INVENTORY:
				ProtoWriter.WriteInt32(7, dest);
				break;
			// The gap to RewardTypes is not constant: CHARACTOR_EXP is 12 here and 8 there,
			// ILLUST_BOOK 13 and 10, COSTUME_ITEM_WEAPON_INVENTORY 15 and 13. The reason is that
			// StorageTypes has the four map entries at 8 to 11, while RewardTypes has HOUSE_EXP
			// and HOUSE_GACHA_TICKET, which StorageTypes lacks.
			case StorageTypes.HOUSE_MAP_STORAGE:
				ProtoWriter.WriteInt32(8, dest);
				break;
			case StorageTypes.FACTORY_MAP_STORAGE:
				ProtoWriter.WriteInt32(9, dest);
				break;
			case StorageTypes.DECO_MAP_PIECE:
				ProtoWriter.WriteInt32(10, dest);
				break;
			case StorageTypes.TILE_MAP_PIECE:
				ProtoWriter.WriteInt32(11, dest);
				break;
			case StorageTypes.CHARACTOR_EXP:
				ProtoWriter.WriteInt32(12, dest);
				break;
			case StorageTypes.ILLUST_BOOK:
				ProtoWriter.WriteInt32(13, dest);
				break;
			case StorageTypes.CONSUMABLE_ITEM_INVENTORY:
				ProtoWriter.WriteInt32(14, dest);
				break;
			case StorageTypes.COSTUME_ITEM_WEAPON_INVENTORY:
				ProtoWriter.WriteInt32(15, dest);
				break;
			case StorageTypes.COSTUME_ITEM_HAT_INVENTORY:
				ProtoWriter.WriteInt32(16, dest);
				break;
			case StorageTypes.COSTUME_ITEM_HAIR_INVENTORY:
				ProtoWriter.WriteInt32(17, dest);
				break;
			case StorageTypes.COSTUME_ITEM_GLASSES_INVENTORY:
				ProtoWriter.WriteInt32(18, dest);
				break;
			case StorageTypes.COSTUME_ITEM_FACE_INVENTORY:
				ProtoWriter.WriteInt32(19, dest);
				break;
			case StorageTypes.COSTUME_ITEM_DRESS_INVENTORY:
				ProtoWriter.WriteInt32(20, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, value);
				break;
		}
	}

	/// <summary>
	/// Reader for StorageTypes, called by the UserStorageSlot reader for field 1 after the header
	/// is consumed. It maps 0 to 20 and throws for anything else.
	/// </summary>
	private static VELROVIK.StorageTypes Read(VELROVIK.StorageTypes value, ProtoReader source)
	{
		VELROVIK.StorageTypes result = default(VELROVIK.StorageTypes);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = StorageTypes.NONE;
				break;
			case 1:
				result = StorageTypes.CURRENCY;
				break;
			case 2:
				result = StorageTypes.RESOURCE_INVENTORY;
				break;
			case 3:
				result = StorageTypes.DRESS_INVENTORY;
				break;
			case 4:
				result = StorageTypes.HOUSE_INVENTORY;
				break;
			case 5:
				result = StorageTypes.FACTORY_INVENTORY;
				break;
			case 6:
				result = StorageTypes.DECO_INVENTORY;
				break;
			case 7:
				result = StorageTypes.TILE_INVENTORY;
				break;
			case 8:
				result = StorageTypes.HOUSE_MAP_STORAGE;
				break;
			case 9:
				result = StorageTypes.FACTORY_MAP_STORAGE;
				break;
			case 10:
				result = StorageTypes.DECO_MAP_PIECE;
				break;
			case 11:
				result = StorageTypes.TILE_MAP_PIECE;
				break;
			case 12:
				result = StorageTypes.CHARACTOR_EXP;
				break;
			case 13:
				result = StorageTypes.ILLUST_BOOK;
				break;
			case 14:
				result = StorageTypes.CONSUMABLE_ITEM_INVENTORY;
				break;
			case 15:
				result = StorageTypes.COSTUME_ITEM_WEAPON_INVENTORY;
				break;
			case 16:
				result = StorageTypes.COSTUME_ITEM_HAT_INVENTORY;
				break;
			case 17:
				result = StorageTypes.COSTUME_ITEM_HAIR_INVENTORY;
				break;
			case 18:
				result = StorageTypes.COSTUME_ITEM_GLASSES_INVENTORY;
				break;
			case 19:
				result = StorageTypes.COSTUME_ITEM_FACE_INVENTORY;
				break;
			case 20:
				result = StorageTypes.COSTUME_ITEM_DRESS_INVENTORY;
				break;
			// Numbers above 20, or negative, throw, so an unknown storage type aborts reading the
			// slot instead of leaving an undefined enum in StorageType.
			default:
				source.ThrowEnumException(typeof(VELROVIK.StorageTypes), num);
				break;
		}
		// The return is reached only through a matching case, because the default branch throws.
		return result;
	}
}
