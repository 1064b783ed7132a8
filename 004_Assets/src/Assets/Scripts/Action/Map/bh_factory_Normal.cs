/*
 * Behaviour for a factory already placed on the map. In edit mode, confirming a moved or flipped
 * factory sends a move request; confirming an unchanged one just deselects it. The inventory
 * action sends a store request, and the sell action asks for confirmation. Selecting the factory
 * snapshots its map index and side, which the confirm step compares against. Each request turns on
 * rootview_MainCollider, and its response handler turns it off. On success a handler saves the
 * server's new transaction serial.
 */
using UnityEngine;
using System.Collections.Generic;
using dr_network;
using SyleRen.Network.Packet;

public class bh_factory_Normal : bh_Factory {
	public bh_factory_Normal(GameObject arg_Root) : base(arg_Root) {}

	public override void OnClick_OK(bool buildnow = false){
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("7_FXS_hit");
		// Passing buildnow true skips the RegionChecker test; otherwise the checker decides, and a
		// false result ends the click with nothing sent.
		bool canBuildNow = buildnow ? buildnow : m_go_Root.GetComponent<Factory>().m_go_RegionChecker.GetComponent<RegionChecker>().CanBuildNow();
		if (canBuildNow == false) return;

		if (SystemStatus.IsEditMode()) {
            // This compares with the index and side captured in OnClick_MainCollider. If nothing
            // changed, no request is sent; the object is deselected and the base confirm runs
            // straight away.
            if (m_House.m_Info.m_MapIndex == m_House.GetMapIndex() && m_House.m_Side == m_House.m_SideBeforeChanged) {
                rootview_MapEditor _MapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
                _MapEditor.SelectObject(false);
				base.OnClick_OK(false);
				return;
			}

			VELROVIK.ClientServerPacket.ToServer.FactoryMoveOnMapRequest request = new VELROVIK.ClientServerPacket.ToServer.FactoryMoveOnMapRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.FactoryId = m_House.m_Info.m_UID;
			// The server receives orientation as a flag, true only for Side.FLIPPED.
			request.IsReverse = m_House.m_Side == Side.FLIPPED;
			request.CurrentMapIndex = m_House.m_Info.m_MapIndex;
			// The current index is taken from stored info, and the target is read from the
			// object's present position.
			request.TargetMapIndex = m_House.GetMapIndex();

			// The collider stays active until response_FactoryMoveOnMapRequest turns it off.
			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);
			Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.FactoryMoveOnMapRequest, VELROVIK.ClientServerPacket.ToClient.FactoryMoveOnMapResponse>(request, response_FactoryMoveOnMapRequest);
		}
	}

	public override void OnClick_Inventory() {
		base.OnClick_Inventory();
		// Storing is refused while uncollected items or uid entries remain; message 1721 is shown
		// and no request goes out.
		if (m_House.unCollectedItems.Count > 0 || m_House.uidList.Count > 0)
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1721));
			return;
		}

		var request = new VELROVIK.ClientServerPacket.ToServer.FactoryInsertToInventoryFromMapRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.FactoryId = m_House.m_Info.m_UID;
		request.FactoryMapStorageSlotKey = m_House.m_Info.m_MapStorageSlotKey;
		request.MapIndex = m_House.m_Info.m_MapIndex;

		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.FactoryInsertToInventoryFromMapRequest,
					VELROVIK.ClientServerPacket.ToClient.FactoryInsertToInventoryFromMapResponse>
		  (request, response_FactoryInsertToInventoryFromMapRequest);
	}

	public override void OnClick_Cancel() {
		HideHandeler();
		rootview_MapEditor _MapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
		_MapEditor.RestoreSelectedObject();
	}

	public override void OnClick_Sell() {
		base.OnClick_Sell();

		List<mbox_Window_Confirm.OnEndDelegate> GetList = new List<mbox_Window_Confirm.OnEndDelegate>();

		// The first delegate destroys the root and sells the factory info; the second does
		// nothing.
		GetList.Add(()=>{ GameObject.Destroy(m_go_Root); InventoryManager.SellFactory(m_House.m_Info);});
		GetList.Add(()=>{ });

		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(1710), GetList);
	}

	public override void OnClick_Rotate() {
		base.OnClick_Rotate();
	}

	public override void OnClick_MainCollider() {
		base.OnClick_MainCollider();

        // These snapshots are the baseline that OnClick_OK uses to detect a move or flip.
        m_House.m_Info.m_MapIndex = m_House.GetMapIndex();
        m_House.m_SideBeforeChanged = m_House.m_Side;

        if (SystemStatus.IsEditMode()) {
			rootview_MapEditor _MapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            if (_MapEditor.prop_CanSelectObject) {
                _MapEditor.SelectObject(true, m_go_Root);
                // The selection runs only when the editor reports that an object can be selected.
                // It records the start position, shows the map handler and region checker, and
                // raises the clip's sorting order.
                m_House.m_OriginPos = m_go_Root.transform.position;
                m_House.m_go_Handler.GetComponent<Handler>().Show(Handler.HandlerType.MAP, BuildingType.FACTORY);

                m_House.m_go_RegionChecker.GetComponent<RegionChecker>().Show(true);

                GameObject tempGo = ObjectFinder.Seek(m_House.gameObject, "AniClip");
                tempGo.GetComponent<Renderer>().sortingOrder = 24500;
            }
		} else {
			// Outside edit mode, a click opens the quest instead of selecting.
			m_House.OnClick_Quest ();
		}
	}

	public void response_FactoryInsertToInventoryFromMapRequest(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FactoryInsertToInventoryFromMapResponse> packet) {
		var response = packet.Data;
		DebugHelper.Log("[ResponseResult] : {0} / {1}", "FactoryInsertToInventoryFromMapRequest", response.ResultNumber);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);

		if (response.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.FactoryInsertToInventoryFromMapResponse.Result.SUCCESS) {
			// Keeping the returned serial means the next request carries the value the server
			// expects.
			Undisposables.m_NetworkManager.prop_TransactionSerial = response.TransactionSerial;

            var res = response.FactoryOnInventory;
			m_House.m_Info.m_StorageSlotKey = res.StorageSlotKey;

			// The info records the new storage slot key before it is listed in the inventory. The
			// root is then destroyed at once, after the editor refreshes and deselects.
			InventoryManager.m_list_FactoryInfo.Add(m_House.m_Info);

			rootview_MapEditor _MapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();

			_MapEditor.RefreshObject();
            _MapEditor.SelectObject(false);

            Object.DestroyImmediate(m_go_Root);

		} else {
			// On failure the result is only logged; the factory stays on the map and the editor
			// state is unchanged.
			Debug.Log("FactoryInsertToInventoryFromMapResponse "+response.ResultNumber);
		}
	}

	public void response_FactoryMoveOnMapRequest(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FactoryMoveOnMapResponse> packet) {
		var response = packet.Data;
		DebugHelper.Log("[ResponseResult] : {0} / {1}", "FactoryMoveOnMapRequest", response.ResultNumber);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);
		
		if (response.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.FactoryMoveOnMapResponse.Result.SUCCESS) {
			Undisposables.m_NetworkManager.prop_TransactionSerial = response.TransactionSerial;

			rootview_MapEditor _MapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
			_MapEditor.SelectObject(false);

            // The base confirm runs only after the server accepts the move.
            base.OnClick_OK(false);

		} else {
			Debug.Log("FactoryMoveOnMapResponse "+response.ResultNumber);
		}
	}
}
