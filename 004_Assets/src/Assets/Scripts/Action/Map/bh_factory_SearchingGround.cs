/*
 * Places a factory that is being installed, from the shop or from the inventory. The editor's
 * prop_CallerForInstalling decides which build request OnClick_OK sends and which branch Cancel
 * takes. Each response handler turns off rootview_MainCollider. On success it stores the map slot
 * key, sets the build completion time, grows the factory, and sorts it. It also updates the editor
 * and runs the base confirm. The shop path also updates the currency balance and queue size; the
 * inventory path removes one factory item.
 */
using UnityEngine;
using dr_network;
using SyleRen.Network.Packet;

public class bh_factory_SearchingGround : bh_Factory {
	public bh_factory_SearchingGround(GameObject arg_Root) : base(arg_Root) {}

	public override void OnClick_OK(bool buildnow = false)
	{
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("6_FXS_ui_buy");
		// A true buildnow bypasses the region test; otherwise a false CanBuildNow ends the click
		// silently.
		bool canBuildNow = buildnow ? buildnow : m_go_Root.GetComponent<Factory>().m_go_RegionChecker.GetComponent<RegionChecker>().CanBuildNow();
		if (canBuildNow == false) return;

		var tempInstallType = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().prop_CallerForInstalling;
		// NONE takes the same shop path as FROM_STORE; an install type other than the three
		// handled sends nothing.
		if (tempInstallType == InstallType.NONE || tempInstallType == InstallType.FROM_STORE)
		{
			GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("6_FXS_ui_buy");

			var request = new VELROVIK.ClientServerPacket.ToServer.FactoryBuildOnMapFromShopRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.IsReverse = m_go_Root.GetComponent<Factory>().m_Side == Side.FLIPPED;
			// The client's current cash and coin go with the purchase request.
			request.CurrentCash = UserInfoManager.prop_Cash;
			request.CurrentCoin = UserInfoManager.prop_Coin;
			request.FactoryId = m_go_Root.GetComponent<Factory>().m_Info.m_UID;
			// The map index comes from GetTileIndex here, not from GetMapIndex as the move request
			// uses.
			request.MapIndex = m_go_Root.GetComponent<Factory>().GetTileIndex();

			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);
			Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.FactoryBuildOnMapFromShopRequest,
				VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromShopResponse>
			  (request, response_FactoryBuildOnMapFromShopResponse);
			Debug.Log("* FactoryBuildOnMapFromShopRequest sent *");
			Debug.Log("request.FactoryId : " + request.FactoryId);
		}
		else if (tempInstallType == InstallType.FROM_INVENTORY)
		{
			GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("7_FXS_hit");

			var request = new VELROVIK.ClientServerPacket.ToServer.FactoryBuildOnMapFromInventoryRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.IsReverse = m_go_Root.GetComponent<Factory>().m_Side == Side.FLIPPED;
			request.FactoryId = m_go_Root.GetComponent<Factory>().m_Info.m_UID;
			request.MapIndex = m_go_Root.GetComponent<Factory>().GetTileIndex();
			// The inventory storage slot key names which stored factory is being placed.
			request.FactoryInventoryStorageSlotKey = m_go_Root.GetComponent<Factory>().m_Info.m_StorageSlotKey;

			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);
			Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.FactoryBuildOnMapFromInventoryRequest,
				VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromInventoryResponse>
			  (request, response_FactoryBuildOnMapFromInventoryResponse);
		}
	}

    public override void OnClick_Cancel()
    {
        var tempInstallType = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().prop_CallerForInstalling;
        // A shop install cancels by hiding the editor, and any other type by ending installation.
        // Either way Destory then has the handler remove the root.
        if (tempInstallType == InstallType.NONE || tempInstallType == InstallType.FROM_STORE)
            GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().Hide();
        else
            GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().InstallObject(false);

        Destory();
    }

	public void response_FactoryBuildOnMapFromShopResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromShopResponse> packet) {
		var response = packet.Data;
		Debug.Log("* FactoryBuildOnMapFromShopResponse : "+ response.ResultNumber);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);

		if (response.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromShopResponse.Result.SUCCESS) {
			Undisposables.m_NetworkManager.prop_TransactionSerial = response.TransactionSerial;

			// storageSlotKey 업데이트
			m_House.m_Info.m_MapStorageSlotKey = response.FactoryOnMap.MapStorageSlotKey;
            
            // CostType holds one value, so at most one of these flags is true, and neither is true
            // for other cost types.
            bool isCachUsed = response.ChangedCurrency.CostType == VELROVIK.CostTypes.CASH;
            bool isCoinUsed = response.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN;

            if (isCachUsed) {
                // The balance is set to the returned Cost rather than reduced by it, so Cost is
                // taken as the new total.
                UserInfoManager.prop_Cash = response.ChangedCurrency.Cost;
            }

            if (isCoinUsed) {
                UserInfoManager.prop_Coin = response.ChangedCurrency.Cost;
            }

			//유저정보 수정
			m_go_Root.GetComponent<Factory>().m_BuildCompleteTime = System.DateTime.Now.Add(response.FactoryOnMap.BuildCompleteLeftTime);
			UserInfoManager.Refresh();

			m_go_Root.GetComponent<Factory>().GrowUp();
			// The queue size comes from the server's unlock-waiting queue count.
			m_go_Root.GetComponent<Factory>().m_Info.m_QueueSize = response.FactoryOnMap.UnlockWaitingQueueCount;

		rootview_MapEditor _MapEditor = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>();
            // The editor ends installation with this root before the approve step runs.
            _MapEditor.InstallObject(false, m_go_Root);
			_MapEditor.onclick_Approve ();

			// The effect plays 50 units above the factory's position.
			VFXManager.PlayFXWorld (VFXType.BUILDING_PURCHASE, m_go_Root.transform.position + Vector3.up * 50f);

			m_House.SortBuilding();
			// This call uses the base OnClick_OK's default argument.
			base.OnClick_OK();
		} else {
			Debug.Log("FactoryBuildOnMapFromShopResponse "+response.ResultNumber);
		}
	}

	// 인벤토리에있던 공장을 설치할때!!
	public void response_FactoryBuildOnMapFromInventoryResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromInventoryResponse> packet){
		var response = packet.Data;
		Debug.Log("* FactoryBuildOnMapFromInventoryResponse : "+ response.ResultNumber);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);

		if (response.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.FactoryBuildOnMapFromInventoryResponse.Result.SUCCESS) {
			Undisposables.m_NetworkManager.prop_TransactionSerial = response.TransactionSerial;

			// mapStorageSlotKey 업데이트
			m_House.m_Info.m_MapStorageSlotKey = response.FactoryOnMap.MapStorageSlotKey;
			//유저정보 수정
			m_go_Root.GetComponent<Factory>().m_BuildCompleteTime = System.DateTime.Now.Add(response.FactoryOnMap.BuildCompleteLeftTime);
			Debug.Log(response.FactoryOnMap.BuildCompleteLeftTime);
			m_go_Root.GetComponent<Factory>().GrowUp();

			// Exactly one factory item, matched by the id the server returned, leaves the
			// inventory.
			InventoryManager.RemoveItem(ItemCategory.FACTORY, response.FactoryId, 1);

			m_House.SortBuilding();

			rootview_MapEditor _MapEditor = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>();
			_MapEditor.InstallObject(false);
			_MapEditor.RefreshObject();

			base.OnClick_OK();
		} else {
			// On failure only the result number is logged; the factory and the editor stay in the
			// install state.
			Debug.Log("FactoryBuildOnMapFromInventoryResponse "+response.ResultNumber);
		}
	}
}
