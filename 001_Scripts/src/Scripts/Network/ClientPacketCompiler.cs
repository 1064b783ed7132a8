/*
 * Collects the packet message types into register objects and compiles them into protobuf-net
 * models. The types are split into a client-bound list and a server-bound list for each of four
 * groups. Each list method takes an IPacketRegister and only calls its generic Regist once per
 * type, so the lists work with any register implementation. Each of the four export methods
 * creates a new ProtobufPacketRegister, runs all four client-side lists or all four server-side
 * lists into it in a fixed order, and then calls Compile on it. No state is kept between calls, so
 * a type reaches a compiled output only through the list it is written in.
 */
using SyleRen.Network.Packet.DataSerializer;


/// 패킷 정보를 단순 바이너리로 인코딩처리했던 부분을 최신 라이브러리로 변경

/// 갱신과정은 protobuf-net 라이브러리를 적용하면서 데이터 인코딩 처리를 프로토버프 라이브러리를 이용해서 처리

/// 기본 인코딩 처리가 아닌 프로토버프 라이브러리 형식을 사용합니다.

namespace VELROVIK.ClientServerPacket
{
	/// <summary>
	/// A static holder of the registration lists and the export entry points. It has no fields, so
	/// its methods need no setup and can be called in any order. Each group has a ToClient list and
	/// a ToServer list. The response exports read only the ToClient lists and the request exports
	/// read only the ToServer lists. A new message therefore usually needs a response entry in one
	/// method and a request entry in its companion.
	/// </summary>
	public static class ClientPacketCompiler
	{
		/// <summary>
		/// 시스템 패킷 클라이언트 수신부
		/// </summary>
		/// <param name="model">모델.</param>
		public static void RegistToClientWithSystem(IPacketRegister model)
		{
			// SystemError is the one entry in this list with no matching request in
			// RegistToServerWithSystem. That is why this list holds nine types while the
			// server-side system list holds eight. Comparing list lengths alone does not show
			// whether a response or request was left out. Within this class, both response exports
			// call this method first.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.SystemError>();

			// The remaining eight system responses run from VersionCheck to ServerTime in the same
			// order as their requests in RegistToServerWithSystem. This makes a side-by-side check
			// of the two lists straightforward when adding or removing a system message.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.VersionCheckResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.CreateAccountResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.LoginAccountResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.AccessInfoResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.AccountStateResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.AccountAgreeTermsResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.NickAndTownNameCheckResponse>();

			// ServerTimeResponse ends the system group on the client side, and ServerTimeRequest
			// ends it on the server side. Appending new system messages at the end of both lists
			// keeps the two tails aligned.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.ServerTimeResponse>();
		}

		/// <summary>
		/// 시스템 패킷 서버 수신부
		/// </summary>
		/// <param name="model">모델.</param>
		public static void RegistToServerWithSystem(IPacketRegister model)
		{
			// Within this class it is called first by both ExportTypeModelRequest and
			// ExportDLLFileRequest. A request type listed here reaches both request outputs, and a
			// request type left out reaches neither.
			model.Regist<VELROVIK.ClientServerPacket.ToServer.VersionCheckRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.CreateAccountRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.LoginAccountRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.AccessInfoRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.AccountStateRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.AccountAgreeTermsRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.NickAndTownNameCheckRequest>();

			// The order here matches the client-side system list once SystemError is skipped.
			// Keeping that order makes missing pairs easy to spot.
			model.Regist<VELROVIK.ClientServerPacket.ToServer.ServerTimeRequest>();
		}

		/// <summary>
		/// 유저패킷 클라이언트 수신부
		/// </summary>
		/// <param name="model">모델.</param>
		public static void RegistToClientWithUser(IPacketRegister model)
		{
			// The largest list. It opens with nineteen UserGameData responses in the same order as
			// the matching UserGameData requests in RegistToServerWithUser.
			// UserGameDataAchievementListResponse sits much further down, so these types are not
			// all in one block. Only the V2 form of the basic user data message is registered, on
			// both sides.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnMapResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnMapResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataDecoOnInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataTileOnInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataMapPieceResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicFactoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataResourceInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataShopUnlockBookResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestRunningListResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestCompleteListResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataCashShopBuyRecordListResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataTreasureRunningListResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataCollectBookResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataSuddenListResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataConsumableItemInventoryListResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseGachaFreeCoolDownListResponse>();

			// The town hall entries do not follow a start-then-complete order. The with-cash
			// completion comes before the start response, and the request list repeats the same
			// sequence. Position alone does not tell which step of an upgrade a type belongs to.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteWithCashResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeStartResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TownHallAcquireCoinResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ResourceInventoryUpgradeResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ResourceItemSellRegistResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteWithCashResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.BasicFactoryUpgradeResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.BasicFactoryAcquireItemResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.BasicFactoryMakeItemWithCashResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FactoryUnlockResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DecoUnlockResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TileUnlockResponse>();

			// These twelve entries cover four object kinds (House, Factory, Deco, Tile) across
			// three moves: onto the map from the shop, onto the map from the inventory, and back
			// into the inventory from the map. Each block is in House, Factory, Deco, Tile order.
			// The request list uses the same layout, so a new object kind fits into each block on
			// both sides.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromShopResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromShopResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DecoBuildOnMapFromShopResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromShopResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DecoBuildOnMapFromInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseInsertToInventoryFromMapResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FactoryInsertToInventoryFromMapResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DecoInsertToInventoryFromMapResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TileInsertToInventoryFromMapResponse>();

			// Inventory upgrade and sell-from-inventory exist here only for Deco and Tile. Unlike
			// the blocks above, these are pairs rather than groups of four.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.DecoInventoryUpgradeResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TileInventoryUpgradeResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DecoSellFromInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TileSellFromInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteWithCashResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemStorageBuyResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemRegistResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemAcquireResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemCompleteWithCashResponse>();

			// The move-on-map block has five entries because it includes TownHall ahead of House,
			// Factory, Deco and Tile. The request list repeats this order.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.TownHallMoveOnMapResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseMoveOnMapResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FactoryMoveOnMapResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DecoMoveOnMapResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TileMoveOnMapResponse>();

			// FactoryBuildCompleteResponse is listed here, apart from
			// FactoryBuildCompleteWithCashResponse further up. Variants of one action are not
			// always adjacent in this list, so checking for a missing variant means searching by
			// name, not by position.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseBuildCompleteWithCashResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.NormalQuestAcceptResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.NormalQuestConditionUpdateResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteWithCashResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.NormalQuestCancelResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseQuestAcceptWithCashResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseQuestCancelResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseQuestCompleteResponse>();

			// The cash shop and treasure entries come in the same order as their requests.
			// TreasureSuccessWithCashResponse closes the treasure run.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.CashShopEventListResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.CashShopBuyProductResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TreasureEventListResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TreasureStartResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TreasureCompleteResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TreasureSuccessWithCashResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.SystemNoticeResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.SystemGiftResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.SystemGiftGetItemResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.SystemGiftCheckResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.MerchantWandererQuestListResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.MerchantWandererWalkOutResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.MerchantWandererQuestCompleteResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeStartResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeCompleteResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.MerchantWandererHouseUpgradeCompleteWithCashResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DailyRewardEventGetItemResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DailyRewardEventCheckResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.OptionStateResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.OptionDevicePushResponse>();

			// Account linking appears as Regedit and UnRegedit pairs for Google and Facebook. The
			// request list mirrors these four entries in the same order.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.AccountGoogleRegeditResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.AccountGoogleUnRegeditResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.AccountFacebookRegeditResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.AccountFacebookUnRegeditResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ChangeTownNameResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ChangeGenderResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ChangePersonalityResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse>();

			// ChangeAvataResponse remains registered even though ChangeAvataResponseV2 appears
			// later in this list. Both types end up in any model built from it.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.ChangeAvataResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.CouponGetItemResponse>();

			// Tile comes before Deco here. In RegistToServerWithUser the matching requests are
			// listed as Deco then Tile. The two lists still hold both pairs, but they differ in
			// order at this point.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.TileSellFromMapResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DecoSellFromMapResponse>();

			// These friend messages go into the same list as the rest of the user packets. The
			// friend search, guest book and town info messages sit in the Http lists instead. A
			// friend feature can therefore need entries in either group.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserHopeResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserHopeListViewResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserHopeConfirmResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserAcceptGetItemResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserGiveItemResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserNominationResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserNominationCheckResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserNominationGetItemResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserRemoveResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserGuestBookWriteResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserMandGiveHelpResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserMandGiveHelpCheckResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserNowInfoResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.SuddenEventOpenResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.SuddenEventIsOpenCheckResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.MerchantWandererComingCheckResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserMaxCountPlusResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TreasureHallUpgradeStartResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TreasureHallUpgradeCompleteResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TreasureHallUpgradeCompleteWithCashResponse>();

			// House gacha purchases come in four variants: currency single, currency multi,
			// consumable item, and free. The free-purchase cooldown list is requested separately
			// through UserGameDataHouseGachaFreeCoolDownListResponse near the top.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForSingleResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForMultiResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithConsumableItemResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithFreeResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseNormalStorageTypeResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseHouseExpTypeResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseCharacterExpTypeResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DeleteAccountResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TileSelectMoveInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DecoSelectMoveInventoryResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.CostumeItemBuyResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.CostumeItemListResponse>();

			// This V2 avatar response is registered alongside the older ChangeAvataResponse, not
			// in place of it. Removing either type drops it from both response exports.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.ChangeAvataResponseV2>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserVisitCountResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserGameDataAchievementListResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.CompleteAchievementListResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.AchievementChoiceResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.MiniGameCheckResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.MiniGameCompleteResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DandelionPointCheckResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DandelionGetPointResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.DandelionTradeResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.ResourceItemSellResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.TownHallSelectUidResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.HouseSetShopBuyResponse>();

			// UserDeviceMiscResponse closes the user response list, just as UserDeviceMiscRequest
			// closes the request list. Appending new user messages at the end of both lists keeps
			// their tails aligned.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.UserDeviceMiscResponse>();



		}

		/// <summary>
		/// 유저패킷 서버 수신부
		/// </summary>
		/// <param name="model">모델.</param>
		public static void RegistToServerWithUser(IPacketRegister model)
		{
			// Holds the same number of entries as RegistToClientWithUser, 151 types each, with
			// ToServer request types in place of ToClient responses. Within this class it is
			// called second by both request exports, after the system list.
			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataBasicRequestV2>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataFactoryOnMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataFactoryOnInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataHouseOnMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataHouseOnInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataDecoOnInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataTileOnInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataMapPieceRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataBasicFactoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataResourceInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataShopUnlockBookRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataNormalQuestRunningListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataNormalQuestCompleteListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataCashShopBuyRecordListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataTreasureRunningListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataCollectBookRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataSuddenListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataConsumableItemInventoryListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataHouseGachaFreeCoolDownListRequest>();

			// The town hall order matches the response list: the with-cash completion first, then
			// start, complete and coin acquisition.
			model.Regist<VELROVIK.ClientServerPacket.ToServer.TownHallUpgradeCompleteWithCashRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TownHallUpgradeStartRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TownHallUpgradeCompleteRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TownHallAcquireCoinRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ResourceInventoryUpgradeRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ResourceItemSellRegistRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ResourceItemSellCompleteRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ResourceItemSellCompleteWithCashRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.BasicFactoryUpgradeRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.BasicFactoryAcquireItemRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.BasicFactoryMakeItemWithCashRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FactoryUnlockRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DecoUnlockRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TileUnlockRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseBuildOnMapFromShopRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FactoryBuildOnMapFromShopRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DecoBuildOnMapFromShopRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TileBuildOnMapFromShopRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseBuildOnMapFromInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FactoryBuildOnMapFromInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DecoBuildOnMapFromInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TileBuildOnMapFromInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseInsertToInventoryFromMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FactoryInsertToInventoryFromMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DecoInsertToInventoryFromMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TileInsertToInventoryFromMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DecoInventoryUpgradeRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TileInventoryUpgradeRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DecoSellFromInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TileSellFromInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FactoryBuildCompleteWithCashRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FactoryMakeItemStorageBuyRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FactoryMakeItemRegistRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FactoryMakeItemAcquireRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FactoryMakeItemCompleteWithCashRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TownHallMoveOnMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseMoveOnMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FactoryMoveOnMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DecoMoveOnMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TileMoveOnMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FactoryBuildCompleteRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseBuildCompleteRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseBuildCompleteWithCashRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.NormalQuestAcceptRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.NormalQuestConditionUpdateRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.NormalQuestCompleteRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.NormalQuestCompleteWithCashRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.NormalQuestCancelRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseQuestAcceptRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseQuestAcceptWithCashRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseQuestCancelRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseQuestCompleteRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.CashShopEventListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.CashShopBuyProductRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TreasureEventListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TreasureStartRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TreasureCompleteRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TreasureSuccessWithCashRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.SystemNoticeRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.SystemGiftRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.SystemGiftGetItemRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.SystemGiftCheckRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.MerchantWandererQuestListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.MerchantWandererWalkOutRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.MerchantWandererQuestCompleteRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.MerchantWandererHouseUpgradeStartRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.MerchantWandererHouseUpgradeCompleteRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.MerchantWandererHouseUpgradeCompleteWithCashRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DailyRewardEventGetItemRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DailyRewardEventCheckRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.OptionStateRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.OptionDevicePushRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.AccountGoogleRegeditRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.AccountGoogleUnRegeditRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.AccountFacebookRegeditRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.AccountFacebookUnRegeditRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ChangeUserNameRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ChangeTownNameRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ChangeGenderRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ChangePersonalityRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ChangeSelfIntroductionRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ChangeAvataRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.CouponGetItemRequest>();

			// Deco comes before Tile here, the reverse of the response list. Both lists still name
			// both types, so the sets match even though the order does not.
			model.Regist<VELROVIK.ClientServerPacket.ToServer.DecoSellFromMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TileSellFromMapRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserHopeRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserHopeListViewRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserHopeConfirmRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserAcceptGetItemRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserGiveItemRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserNominationRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserNominationCheckRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserNominationGetItemRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserRemoveRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserGuestBookWriteRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserMandGiveHelpRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserMandGiveHelpCheckRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserMandAcceptHelpRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserNowInfoRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.SuddenEventOpenRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.SuddenEventIsOpenCheckRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.MerchantWandererComingCheckRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserMaxCountPlusRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TreasureHallUpgradeStartRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TreasureHallUpgradeCompleteRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TreasureHallUpgradeCompleteWithCashRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForSingleRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForMultiRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithFreeRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ConsumableItemUseNormalStorageTypeRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ConsumableItemUseHouseExpTypeRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ConsumableItemUseCharacterExpTypeRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DeleteAccountRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TileSelectMoveInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DecoSelectMoveInventoryRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.CostumeItemBuyRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.CostumeItemListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ChangeAvataRequestV2>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserVisitCountRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserGameDataAchievementListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.CompleteAchievementListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.AchievementChoiceRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.MiniGameCheckRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.MiniGameCompleteRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DandelionPointCheckRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DandelionGetPointRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.DandelionTradeRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.ResourceItemSellRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.TownHallSelectUidRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.HouseSetShopBuyRequest>();

			// The last user request. Its response partner is the last entry of
			// RegistToClientWithUser.
			model.Regist<VELROVIK.ClientServerPacket.ToServer.UserDeviceMiscRequest>();

		}

		/// <summary>
		/// 유저, 시스템 을 함께 적용하는 패킷(이동 수신부)
		/// </summary>
		/// <param name="model">모델.</param>
		public static void RegistToClientWithUserSystem(IPacketRegister model)
		{
			// These three response types are registered through this separate pair of methods
			// rather than through the system or user lists. Within this class, both response
			// exports call this method last, after the Http list.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.LoginAccountRefreshUserTokenResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.AccessInfoRelocationResponse>();

			// Only the V2 form of the in-app cash purchase message appears in this group, on
			// either side.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponseV2>();
		}

		/// <summary>
		/// 유저, 시스템 을 함께 적용하는 패킷(이동 송신부)
		/// </summary>
		/// <param name="model">모델.</param>
		public static void RegistToServerWithUserSystem(IPacketRegister model)
		{
			// Mirrors RegistToClientWithUserSystem, with the three matching request types in the
			// same order. Within this class, both request exports call it last.
			model.Regist<VELROVIK.ClientServerPacket.ToServer.LoginAccountRefreshUserTokenRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.AccessInfoRelocationRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.CashShopBuyCashInAppProductRequestV2>();
		}

		/// <summary>
		/// 웹서버 클라이언트 수신부
		/// </summary>
		/// <param name="model">Model.</param>
		public static void RegistToClientWithHttp(IPacketRegister model)
		{
			// The friend queries in this group are compiled into the same model as the system and
			// user messages, because the exports run this list into the same register. The Http
			// split only organizes the source and does not produce a separate model.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserMyFriendResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserSearchResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserSearchNominationResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserTownInfoResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserSearchGuestBookResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserRemoveGuestBookResponse>();

			// UserTownInfomation comes from VELROVIK.ShareDataFormat rather than the ToClient
			// namespace, and it has no counterpart in RegistToServerWithHttp. That is why this
			// list has ten entries against nine there. Registering it here puts that shared type
			// into the response model alongside the packets.
			model.Regist<VELROVIK.ShareDataFormat.UserTownInfomation>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpCheckListResponse>();

			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserSearchGuestBookCountResponse>();

			// FriendUserInfoResponse ends the Http response list. FriendUserInfoRequest ends the
			// request list in the same position.
			model.Regist<VELROVIK.ClientServerPacket.ToClient.FriendUserInfoResponse>();
		}

		/// <summary>
		/// 웹서버 서버 수신부
		/// </summary>
		/// <param name="model">Model.</param>
		public static void RegistToServerWithHttp(IPacketRegister model)
		{
			// Lists the nine Http request types in the same order as their responses, skipping
			// only the shared UserTownInfomation type. Within this class, both request exports
			// call it third.
			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserMyFriendRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserSearchRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserSearchNominationRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserTownInfoRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserSearchGuestBookRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserRemoveGuestBookRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserMandAcceptHelpCheckListRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserSearchGuestBookCountRequest>();

			model.Regist<VELROVIK.ClientServerPacket.ToServer.FriendUserInfoRequest>();
		}
		
		/// <summary>
		/// Builds the client-bound model by running the system, user, Http and user-system response
		/// lists into a new register. It returns the result of Compile as a protobuf-net TypeModel.
		/// Every call constructs and compiles a new register, and nothing is cached in this class.
		/// </summary>
		public static ProtoBuf.Meta.TypeModel ExportTypeModelResponse()
		{
			ProtobufPacketRegister model = new ProtobufPacketRegister();
			// ExportDLLFileResponse runs the same four lists in the same order. A group added to
			// one method but not the other would leave the in-memory model and the exported one
			// holding different sets of types.
			RegistToClientWithSystem(model);
			RegistToClientWithUser(model);
			RegistToClientWithHttp(model);
			RegistToClientWithUserSystem(model);

			// Compile runs only after all four lists are registered, so every response type listed
			// above is in place when the model is built.
			return model.Compile();
		}
		
		/// <summary>
		/// The server-bound counterpart of ExportTypeModelResponse. It uses the four ToServer lists
		/// in the same group order that the response export uses for the ToClient lists.
		/// </summary>
		public static ProtoBuf.Meta.TypeModel ExportTypeModelRequest()
		{
			ProtobufPacketRegister model = new ProtobufPacketRegister();
			// The group order here is System, User, Http, UserSystem, the same as in
			// ExportDLLFileRequest. Adding a group here means adding the same call there.
			RegistToServerWithSystem(model);
			RegistToServerWithUser(model);
			RegistToServerWithHttp(model);
			RegistToServerWithUserSystem(model);

			// Returns the compiled request model and keeps no reference to it. A caller that needs
			// the model again must hold on to the returned instance or call this method once more.
			return model.Compile();
		}

		/// <summary>
		/// Runs the same four response lists as ExportTypeModelResponse into a new register. It
		/// then passes className and dllFileName unchanged to the two-argument Compile overload.
		/// Nothing is returned, so whatever that overload produces is not handed back to the
		/// caller.
		/// </summary>
		public static void ExportDLLFileResponse(string className, string dllFileName)
		{
			ProtobufPacketRegister model = new ProtobufPacketRegister();
			RegistToClientWithSystem(model);
			RegistToClientWithUser(model);
			RegistToClientWithHttp(model);
			RegistToClientWithUserSystem(model);

			// The output of this call is built from exactly the types registered in the four calls
			// above. It is only as complete as ExportTypeModelResponse if the two methods keep
			// their lists in step.
			model.Compile(className, dllFileName);
		}

		/// <summary>
		/// Request-side twin of ExportDLLFileResponse. It uses the four ToServer lists and passes
		/// both strings unchanged to the register's two-argument Compile.
		/// </summary>
		public static void ExportDLLFileRequest(string className, string dllFileName)
		{
			// A new register is built here instead of reusing the one from ExportTypeModelRequest,
			// so the two exports are independent and can run in either order.
			ProtobufPacketRegister model = new ProtobufPacketRegister();
			RegistToServerWithSystem(model);
			RegistToServerWithUser(model);
			RegistToServerWithHttp(model);
			RegistToServerWithUserSystem(model);

			// No return value, matching ExportDLLFileResponse. Only the file-name and class-name
			// arguments distinguish one export run from another.
			model.Compile(className, dllFileName);
		}
	}
}
