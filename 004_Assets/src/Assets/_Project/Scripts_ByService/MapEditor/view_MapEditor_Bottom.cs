/*
 * Drives the map editor's bottom panel. It switches between a store group and an inventory group,
 * and inside the inventory between the object lists (house, factory, deco) and a tile list,
 * keeping the shown kind in m_Type. Animated switches play "hide", swap the active children in
 * that animation's completion callback, and then play "show". It also runs a batched "store all"
 * that sends on-map decos or tiles to the server in requests of at most 200 pieces. Per-kind index
 * and continue fields let each response handler call StoreAll again for the next batch, and only
 * after the final batch are the map objects removed and the lists refreshed.
 */
using UnityEngine;
using System.Collections.Generic;

public class view_MapEditor_Bottom : MonoBehaviour {
	//================================================================================
	// 변수
	//================================================================================
	BuildingType m_Type;



	//================================================================================
	// 변수 - 스토어
	//================================================================================
	GameObject btn_Store;
	GameObject store, store_obj, store_tile;
	MapEditor_AnimationCallback store_Obj_List, store_Tile_List;


	//================================================================================
	// 변수 - 인벤
	//================================================================================
	GameObject inven, inven_obj, inven_obj_list, inven_tile;
	MapEditor_AnimationCallback inven_Obj_List, inven_Obj_Button, inven_Obj_Tab;
	MapEditor_AnimationCallback inven_Tile_List, inven_Tile_Button;

	

	/// <summary>
	/// Looks up the child groups by name once and caches them along with their animation
	/// components. It must run before the Show_ and Inven_ methods, which use these fields without
	/// checking them.
	/// </summary>
	public void Initialize() {
		store = ObjectFinder.Seek(gameObject, "[group_store]");
		store_obj = ObjectFinder.Seek(store, "[group_object]");
		store_tile = ObjectFinder.Seek(store, "[group_tile]");
		btn_Store = ObjectFinder.Seek(store, "btn_store");
		store_Obj_List = store_obj.GetComponent<MapEditor_AnimationCallback>();
		store_Tile_List = store_tile.GetComponent<MapEditor_AnimationCallback>();
		
		inven = ObjectFinder.Seek(gameObject, "[group_inven]");
		inven_obj = ObjectFinder.Seek(inven, "[group_mode_object]");
		inven_tile = ObjectFinder.Seek(inven, "[group_mode_tile]");
		// Kept as a GameObject as well, because the three object lists and the [group_store] under
		// it are looked up by name on every tab switch.
		inven_obj_list = ObjectFinder.Seek(inven_obj, "[group_list]");
		inven_Obj_List = inven_obj_list.GetComponent<MapEditor_AnimationCallback>();
		inven_Obj_Button = ObjectFinder.Seek(inven_obj, "[btn_change_mode]").GetComponent<MapEditor_AnimationCallback>();
		inven_Obj_Tab = ObjectFinder.Seek(inven_obj, "[group_tab]").GetComponent<MapEditor_AnimationCallback>();
		inven_Tile_List = ObjectFinder.Seek(inven_tile, "[group_list]").GetComponent<MapEditor_AnimationCallback>();
		inven_Tile_Button = ObjectFinder.Seek(inven_tile, "[btn_change_mode]").GetComponent<MapEditor_AnimationCallback>();
	}



	//--------------------------------------------------------------------------------
	// 리스트 재설정
	//--------------------------------------------------------------------------------
	public void Refresh() {
		// Only the list for the current m_Type is refreshed. The tile list sits under inven_tile
		// rather than inven_obj_list, and any other type value does nothing.
		switch(m_Type) {
		case BuildingType.HOUSE:
			ObjectFinder.Seek(inven_obj_list, "[list_house]")
				.GetComponent<view_MapEditor_List>().Refresh();
			break;
			
		case BuildingType.FACTORY:
			ObjectFinder.Seek(inven_obj_list, "[list_factory]")
				.GetComponent<view_MapEditor_List>().Refresh();
			break;
			
		case BuildingType.DECO:
			ObjectFinder.Seek(inven_obj_list, "[list_deco]")
				.GetComponent<view_MapEditor_List>().Refresh();
			break;
			
		case BuildingType.TILE:
			ObjectFinder.Seek(inven_tile, "[group_list]")
				.GetComponent<view_MapEditor_List>().Refresh();
			break;
		}
	}
	
	public void RefreshDeco() {
		// Refreshes the store group's view_MapEditor_StoreUnit, not any inventory list.
		store.GetComponent<view_MapEditor_StoreUnit>().Refresh();
	}

	//--------------------------------------------------------------------------------
	// 처음 에디터를 열었을 때. H탭 기본
	//--------------------------------------------------------------------------------
	public void Show_MapEditor() {
		// Always starts on the house tab, whatever state the panel was left in. Groups are toggled
		// directly and only the "show" animations are played.
		m_Type = BuildingType.HOUSE;

		store.SetActive(false);
		inven.SetActive(true);
		inven_tile.SetActive(false);
		inven_obj.SetActive(true);
		
		inven_Obj_List.Animate("show");
		inven_Obj_Button.Animate("show");
		inven_Obj_Tab.Animate("show");

		ObjectFinder.Seek(inven_obj_list, "[list_house]").SetActive(true);
		ObjectFinder.Seek(inven_obj_list, "[list_factory]").SetActive(false);
		ObjectFinder.Seek(inven_obj_list, "[list_deco]").SetActive(false);

		// [group_store] is shown only together with the deco list (see Show_Inven and Inven_Deco),
		// so it is hidden here.
		ObjectFinder.Seek(inven_obj_list, "[group_store]").SetActive(false);
	}



	//--------------------------------------------------------------------------------
	// 인벤토리 열기. H?F탭으로 처음엔 고?.
	//--------------------------------------------------------------------------------
	public void Show_Inven(BuildingType arg_Type) {
		// Switches at once, with no animation. Example: Show_Inven(FACTORY) activates inven_obj,
		// turns on only [list_factory] of the three lists, and hides [group_store]. For TILE, only
		// the tile mode is activated and the object lists keep their previous state.
		m_Type = arg_Type;
		
		store.SetActive(false);
		inven.SetActive(true);
		
		inven_tile.SetActive(arg_Type==BuildingType.TILE);
		inven_obj.SetActive(arg_Type!=BuildingType.TILE);
		
		if(arg_Type != BuildingType.TILE) {
			ObjectFinder.Seek(inven_obj_list, "[list_house]").SetActive(arg_Type==BuildingType.HOUSE);
			ObjectFinder.Seek(inven_obj_list, "[list_factory]").SetActive(arg_Type==BuildingType.FACTORY);
			ObjectFinder.Seek(inven_obj_list, "[list_deco]").SetActive(arg_Type==BuildingType.DECO);

			ObjectFinder.Seek(inven_obj_list, "[group_store]").SetActive(arg_Type==BuildingType.DECO);
		}
	}
	


	//--------------------------------------------------------------------------------
	// 스토어 열기.
	//--------------------------------------------------------------------------------
	public void Show_Store(BuildingType arg_Type, int arg_Uid) {
		// Shows the store in place of the inventory, choosing the tile or object store group by
		// type. btn_store is shown only for DECO. m_Type is left unchanged.
		store.SetActive(true);
		inven.SetActive(false);
		
		store_tile.SetActive(arg_Type==BuildingType.TILE);
		store_obj.SetActive(arg_Type!=BuildingType.TILE);

		btn_Store.SetActive(arg_Type==BuildingType.DECO);
	}



	//--------------------------------------------------------------------------------
	// 오브젝트 보기로 전환
	//--------------------------------------------------------------------------------
	public void Inven_ObjMode() {
		// m_Type and the house list are set straight away, but the mode containers swap only when
		// the tile list's hide animation completes, so object mode always reopens on the house
		// tab.
		m_Type = BuildingType.HOUSE;
		
		ObjectFinder.Seek(inven_obj_list, "[list_house]").SetActive(true);
		ObjectFinder.Seek(inven_obj_list, "[list_factory]").SetActive(false);
		ObjectFinder.Seek(inven_obj_list, "[list_deco]").SetActive(false);
		
		ObjectFinder.Seek(inven_obj_list, "[group_store]").SetActive(false);
		
		inven_Tile_Button.Animate("hide");
		// The tile button's hide runs without being waited on. The swap timing follows only the
		// tile list's animation callback.
		inven_Tile_List.Animate("hide", delegate { 
			inven_tile.SetActive(false);
			inven_obj.SetActive(true);
			
			inven_Obj_List.Animate("show");
			inven_Obj_Button.Animate("show");
			inven_Obj_Tab.Animate("show");		
		});
	}



	//--------------------------------------------------------------------------------
	// 타일 보기로 전환
	//--------------------------------------------------------------------------------
	public void Inven_TileMode() {
		ObjectFinder.Seek(inven_obj_list, "[group_store]").SetActive(false);
		// m_Type changes before the animation ends, so a Refresh during the transition already
		// targets the tile list.
		m_Type = BuildingType.TILE;
		inven_Obj_Button.Animate("hide");
		inven_Obj_Tab.Animate("hide");
		inven_Obj_List.Animate("hide", delegate { 
			inven_tile.SetActive(true);
			inven_obj.SetActive(false);
			
			inven_Tile_Button.Animate("show");
			inven_Tile_List.Animate("show");			
		});
	}
	


	public void Inven_House() {
		m_Type = BuildingType.HOUSE;

		// The list children are swapped inside the hide callback so the change is not seen while
		// the list is visible. m_Type is set first, so Refresh during the animation already uses
		// the new tab.
		inven_Obj_List.Animate("hide", delegate {
			ObjectFinder.Seek(inven_obj_list, "[list_house]").SetActive(true);
			ObjectFinder.Seek(inven_obj_list, "[list_factory]").SetActive(false);
			ObjectFinder.Seek(inven_obj_list, "[list_deco]").SetActive(false);
			
			ObjectFinder.Seek(inven_obj_list, "[group_store]").SetActive(false);
			inven_Obj_List.Animate("show");
		});
	}



	public void Inven_Factory() {
		m_Type = BuildingType.FACTORY;
		
		inven_Obj_List.Animate("hide", delegate {
			ObjectFinder.Seek(inven_obj_list, "[list_house]").SetActive(false);
			ObjectFinder.Seek(inven_obj_list, "[list_factory]").SetActive(true);
			ObjectFinder.Seek(inven_obj_list, "[list_deco]").SetActive(false);
			
			ObjectFinder.Seek(inven_obj_list, "[group_store]").SetActive(false);
			inven_Obj_List.Animate("show");
		});
	}

	
	
	public void Inven_Deco() {
		m_Type = BuildingType.DECO;
		
		inven_Obj_List.Animate("hide", delegate {
			ObjectFinder.Seek(inven_obj_list, "[list_house]").SetActive(false);
			ObjectFinder.Seek(inven_obj_list, "[list_factory]").SetActive(false);
			ObjectFinder.Seek(inven_obj_list, "[list_deco]").SetActive(true);
			
			// Deco is the only object tab that also shows [group_store].
			ObjectFinder.Seek(inven_obj_list, "[group_store]").SetActive(true);
			inven_Obj_List.Animate("show");
		});
	}



	//================================================================================
	// 전체 보관하기
	//================================================================================
	public void OnClick_StoreAll() {
		// StoreAll is the first delegate and an empty delegate the second. Which button triggers
		// which is decided inside MessageBoxManager.
		List<mbox_Window_Confirm.OnEndDelegate> UseDelegate = new List<mbox_Window_Confirm.OnEndDelegate>();
		UseDelegate.Add(StoreAll);
		UseDelegate.Add(delegate { });
		
		// The prompt text id is chosen by whether the current kind is DECO; every other kind,
		// including TILE, gets the second id.
		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load( ((m_Type==BuildingType.DECO)?1712:1713) ), UseDelegate);
	}


	/// <summary>
	/// Index is the child index where the next batch scan starts, and Continue tells the response
	/// handler whether another batch remains. They persist across calls so StoreAll can resume
	/// where the previous batch stopped.
	/// </summary>
	int StoreAllProcessingIndex_Tile = 0;
	int StoreAllProcessingIndex_Deco = 0;
	bool StoreAllProcessingContinue_Tile = false;
	bool StoreAllProcessingContinue_Deco = false;
	void StoreAll() {
		
		// The main collider stays active while a request is pending. Both empty-request returns
		// and both response handlers turn it off again.
		GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(true);
		
		switch(m_Type) {
		case BuildingType.DECO: {
			VELROVIK.ClientServerPacket.ToServer.DecoSelectMoveInventoryRequest request = new VELROVIK.ClientServerPacket.ToServer.DecoSelectMoveInventoryRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			
			rootview_MapEditor MapEditor = GameObject.Find("UI").Seek("rootview_MapEditor").GetComponent<rootview_MapEditor>();
			MapEditor.RestoreSelectedObject();

			Transform decoes_Transform = GameObject.Find("Viewport").Seek("Objects", "Decoes").transform;
			// Example: with 450 eligible deco children, the first call fills 200 at index 199 and
			// saves index 200 with continue true. The second call stops at 399. The third reaches
			// the last child, 449, with 50 pieces, and saves 450 with continue false.
			for(int index=StoreAllProcessingIndex_Deco; index < decoes_Transform.childCount; ++index) {
				Deco deco = decoes_Transform.GetChild(index).GetComponent<Deco>();
				int Uid = deco.prop_UID;

				// 구매 심사 중이거나 미 구매된 데코는 제외.
				if(!deco.gameObject.name.Equals("Purchasing") && Uid > 0) {
					VELROVIK.ShareDataFormat.UserMapPiece data = new VELROVIK.ShareDataFormat.UserMapPiece();
					data.BuildingType = VELROVIK.BuildingTypes.DECO;
					data.BuildingId = Uid;
					data.BuildingReverse = deco.prop_Flipped;
					data.MapPieceIndex = deco.GetMapIndex();
					
					// 보관함으로 이동
					request.MapPieces.Add(data);
				}
				
				// A batch ends when 200 pieces are collected or the last child is reached. Skipped
				// decos still advance the index. If the saved index is already at or past
				// childCount, the loop does not run and the request stays empty.
				if(request.MapPieces.Count >= 200 || index >= decoes_Transform.childCount -1)
				{
					StoreAllProcessingIndex_Deco = index + 1;
					StoreAllProcessingContinue_Deco = (index < decoes_Transform.childCount -1);
					break;
				}
			}
			
			// 보관함으로 이동할 데코가 없는 경우 종료.
			if(request.MapPieces.Count == 0) { 
				// Nothing to send: the deco batch state is reset and input is unlocked without
				// contacting the server.
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1714));
				StoreAllProcessingIndex_Deco = 0;
				StoreAllProcessingContinue_Deco = false;
				GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(false);
				return;
			}
			
			Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.DecoSelectMoveInventoryRequest, VELROVIK.ClientServerPacket.ToClient.DecoSelectMoveInventoryResponse> (request, response_DecoSelectMoveInventoryResponse);
			break; }
			
		case BuildingType.TILE: {
			VELROVIK.ClientServerPacket.ToServer.TileSelectMoveInventoryRequest request = new VELROVIK.ClientServerPacket.ToServer.TileSelectMoveInventoryRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			
			Map map = GameObject.Find("Viewport").Seek("Map").GetComponent<Map>();
			Transform tilesets_Transform = GameObject.Find("Viewport").Seek("Map").transform;
			for(int index=StoreAllProcessingIndex_Tile; index<tilesets_Transform.childCount; ++index) {
				// The tile UID and flip are read from Map by child index, while the map position
				// comes from the child's TileSet component.
				int Uid = map.GetTileUID(index);
				if(Uid > 0) {
					VELROVIK.ShareDataFormat.UserMapPiece data = new VELROVIK.ShareDataFormat.UserMapPiece();
					data.BuildingType = VELROVIK.BuildingTypes.TILE;
					data.TileId = Uid;
					data.TileReverse = map.GetTileFlipped(index);
					data.MapPieceIndex = tilesets_Transform.GetChild(index).GetComponent<TileSet>().GetMapIndex();
					
					// 보관함으로 이동
					request.MapPieces.Add(data);
				}
				
				// Besides the 200 cap and the last child, the scan also stops at the first
				// inactive tile-set child and treats it as the end. Continue is false in that
				// case, and index + 1 is still saved.
				if (request.MapPieces.Count >= 200 || !tilesets_Transform.GetChild(index).gameObject.activeSelf || index >= tilesets_Transform.childCount -1) 
				{
					StoreAllProcessingIndex_Tile = index+1;
					StoreAllProcessingContinue_Tile = tilesets_Transform.GetChild(index).gameObject.activeSelf && index < tilesets_Transform.childCount -1;
					break;
				}
			}
			
			// 보관함으로 이동할 타일이 없는 경우 종료
			if(request.MapPieces.Count == 0) { 
				// Nothing to send: the tile batch state is reset and input is unlocked without
				// contacting the server.
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1715));
				StoreAllProcessingIndex_Tile = 0;
				StoreAllProcessingContinue_Tile = false;
				GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(false);
				return;
			}
			
			Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.TileSelectMoveInventoryRequest, VELROVIK.ClientServerPacket.ToClient.TileSelectMoveInventoryResponse> (request, response_TileSelectMoveInventoryRequest);

			break; }
		}
	}

	public void response_DecoSelectMoveInventoryResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.DecoSelectMoveInventoryResponse> packet) {
		Debug.Log("* DecoSelectMoveInventoryResponse : " + (VELROVIK.ClientServerPacket.ToClient.DecoSelectMoveInventoryResponse.Result)packet.Data.ResultNumber);
		
		// The collider is released before the result is checked, so input unlocks on both success
		// and failure.
		GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(false);
		if(packet.Data.ResultNumber == 0) { // 성공
			// 서버 TransactionSerial 갱신.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			
			for(int index = 0; index < packet.Data.ChangedDecoItem.Count; ++index) {
				VELROVIK.ShareDataFormat.UserItem data = packet.Data.ChangedDecoItem[index];
				
				// 아이템 갱신
				DecoInfo existItemInfo = InventoryManager.m_list_DecoInfo.Find(x=>x.m_UID==data.Id);
				// weekCount holds the previous inventory count, so only the increase is removed
				// from EcoPoint. Example: 3 held and the server reports 5, so 2 are removed. For a
				// new item the full count is removed.
				int weekCount = 0;
				if(existItemInfo != null) { // 보관함에 기존재하던 아이템인 경우
					weekCount = existItemInfo.m_Count;
					existItemInfo.m_Count = data.Count;
				} else { // 보관함에 없던 아이템인 경우
					InventoryManager.AddItem(ItemCategory.DECO, data.Id, data.Count, data.StorageSlotKey);
				}
				// EcoPoint 차감
				EcoPointManager.Remove(BuildingType.DECO, data.Id, data.Count - weekCount);
				
				// The list is re-sorted by m_UID after each item, which keeps it ascending.
				InventoryManager.m_list_DecoInfo.Sort(delegate(DecoInfo i1, DecoInfo i2){ return i1.m_UID.CompareTo(i2.m_UID); });
			}

			// While batches remain, the next request is sent from here. The decos stay on the map
			// until the final batch has succeeded.
			if(StoreAllProcessingContinue_Deco) {
				StoreAll();
			} else {
				Transform decoes_Transform = GameObject.Find("Viewport").Seek("Objects", "Decoes").transform;
				// Uses the same filter as StoreAll over every child scanned across all batches.
				// Unity's Destroy is deferred, so child indices do not shift during this loop.
				for(int index = 0; index < StoreAllProcessingIndex_Deco; ++index) {
					Deco deco = decoes_Transform.GetChild(index).GetComponent<Deco>();
					if(!deco.gameObject.name.Equals("Purchasing") && deco.prop_UID > 0)
						Destroy(deco.gameObject);
				}

				Refresh();
				StoreAllProcessingIndex_Deco = 0;
				StoreAllProcessingContinue_Deco = true;

				GameObject.Find("Tools").Seek("Rootview_Methods").GetComponent<rootview_Methods>().IsNew("ecoP_");
			}
		} else { // 실패
			// On failure the result is only logged, and the batch index and continue fields keep
			// their current values.
			Debug.Log("DecoSelectMoveInventoryResponse " + (VELROVIK.ClientServerPacket.ToClient.DecoSelectMoveInventoryResponse.Result)packet.Data.ResultNumber);
		}
	}



	public void response_TileSelectMoveInventoryRequest(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TileSelectMoveInventoryResponse> packet) {
		Debug.Log("* TileSelectMoveInventoryResponse : " + (VELROVIK.ClientServerPacket.ToClient.TileSelectMoveInventoryResponse.Result)packet.Data.ResultNumber);
		
		GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(false);
		if(packet.Data.ResultNumber == 0) { // 성공
			// 서버 TransactionSerial 갱신.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			
			Map map = GameObject.Find("Viewport").Seek("Map").GetComponent<Map>();
			for(int index = 0; index < packet.Data.ChangedTileItem.Count; ++index) {
				VELROVIK.ShareDataFormat.UserItem data = packet.Data.ChangedTileItem[index];
				
				// 아이템 갱신
				TileInfo existItemInfo = InventoryManager.m_list_TileInfo.Find(x=>x.m_UID==data.Id);
				// Same increase-only EcoPoint accounting as the deco handler. Example: 0 held
				// before and 4 reported, so 4 are removed.
				int weekCount = 0;
				if(existItemInfo != null) { // 보관함에 기존재하던 아이템인 경우
					weekCount = existItemInfo.m_Count;
					existItemInfo.m_Count = data.Count;
				} else { // 보관함에 없던 아이템인 경우
					InventoryManager.AddItem(ItemCategory.TILE, data.Id, data.Count, data.StorageSlotKey);
				}
				// EcoPoint 차감
				EcoPointManager.Remove(BuildingType.TILE, data.Id, data.Count - weekCount);
				
				InventoryManager.m_list_TileInfo.Sort(delegate(TileInfo i1, TileInfo i2){ return i1.m_UID.CompareTo(i2.m_UID); });
			}
			
			// More tile batches remain, so the next request is sent before any tile is cleared.
			if(StoreAllProcessingContinue_Tile) {
				StoreAll();
			} else {
				Transform tilesets_Transform = GameObject.Find("Viewport").Seek("Map").transform;
				for(int index = 0; index < StoreAllProcessingIndex_Tile; ++index) {
					// Stops at the first inactive child, matching the point where StoreAll's scan
					// ended.
					if(!tilesets_Transform.GetChild(index).gameObject.activeSelf)
						break;

					int Uid = map.GetTileUID(index);
					if(Uid > 0)
						map.SetTileUID(index, 0, false, true);
				}
				
				// Requires the parent object to carry view_Contents, which refreshes the tile
				// display after clearing.
				transform.parent.GetComponent<view_Contents>().RefreshTile();
				StoreAllProcessingIndex_Tile = 0;
				StoreAllProcessingContinue_Tile = true;

				GameObject.Find("Tools").Seek("Rootview_Methods").GetComponent<rootview_Methods>().IsNew("ecoP_");

			}
		} else { // 실패
			// On failure the result is only logged, and the tile batch fields keep their current
			// values.
			Debug.Log("TileSelectMoveInventoryResponse " + (VELROVIK.ClientServerPacket.ToClient.TileSelectMoveInventoryResponse.Result)packet.Data.ResultNumber);
		}
	}
}
