/*
 * Places a decoration from the map editor, either by buying it from the store or by taking it from
 * the inventory. The OK handler reads the editor's install source and sends the matching server
 * request. Each request turns rootview_MainCollider on, and the response handler turns it off
 * again. On success the shared TransactionSerial is replaced, the placed deco is spawned or
 * finalized, and eco points are rechecked. When more copies can still be placed, the root object
 * stays in placing mode and GetProperNewDecoPosition moves it to a free neighbouring tile.
 */
using UnityEngine;
using System.Collections.Generic;

public class bh_deco_SearchingGround : bh_Building
{
    public bh_deco_SearchingGround(GameObject arg_Root) : base(arg_Root)
    {
    }

    public override void onclick_handler_OK(bool buildnow = false)
    {
        // The buy sound plays before the region check, so it also plays when placement is refused.
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("6_FXS_ui_buy");

        // Passing buildnow as true skips the RegionChecker test; otherwise a blocked region ends
        // the click with no request and no message.
        if (!buildnow && !m_go_Root.GetComponent<Building>().m_go_RegionChecker.GetComponent<RegionChecker>().CanBuildNow())
        {
            return;
        }

		// The editor records where the placement began, and that decides whether this is a paid
		// purchase or an inventory placement.
		InstallType _nInstallType = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().prop_CallerForInstalling;
		
        // 가게에서 구매시
		if (_nInstallType == InstallType.FROM_STORE)
		{
            int nDecoId = m_go_Root.GetComponent<Deco>().prop_UID;
			CostType _nCostType = dbwrapper_DecoSet.GetDecoCostType(nDecoId);
			int _nPrice = dbwrapper_DecoSet.GetDecoPrice(_nCostType, nDecoId);
			
			Debug.Log(_nCostType + " // " + _nPrice);
			
			// A deco with cost type NONE cannot be bought. The player gets a toast and the
			// placement is cancelled, which destroys this object.
			if (_nCostType == CostType.NONE)
			{
				MessageBoxManager.ShowToastMessageBox(string.Format(TextConvertor.Load((int)eTextUI.ui_cannot_use_1s_now), dbwrapper_DecoSet.GetDecoName(nDecoId)));
				onclick_handler_Cancel();
				return;
			}

			// A cash-priced deco whose coin limit count is above zero needs confirmation first.
			// The first delegate runs the purchase and the second cancels the placement. In every
			// other case the purchase runs at once.
			if (_nCostType == CostType.CASH && dbwrapper_DecoSet.GetDecoLimitCount(CostType.COIN, nDecoId) > 0)
			{
				List<mbox_Window_Confirm.OnEndDelegate> _list = new List<mbox_Window_Confirm.OnEndDelegate>();
				_list.Add(()=>
				{
					InstallDeco(_nCostType, _nPrice);
				});

				// 건축 되돌리기
				_list.Add(()=>
				{
					onclick_handler_Cancel();
				});
				
				MessageBoxManager.ShowResourceConfirmBox(CostType.CASH, TextConvertor.Load((int)eTextUI.ui_do_you_buy_this_using_premium), _nPrice, _list);
			}
			else
			{
				InstallDeco(_nCostType, _nPrice);
			}
		}
        // 창고에서 설치시
		else
		{
			// Any install source other than store or inventory ends here, after the sound and
			// region check, with nothing sent.
			if (_nInstallType != InstallType.FROM_INVENTORY)
				return;

			GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("7_FXS_hit");
			VELROVIK.ClientServerPacket.ToServer.DecoBuildOnMapFromInventoryRequest Request = new VELROVIK.ClientServerPacket.ToServer.DecoBuildOnMapFromInventoryRequest();
            Building _building = m_go_Root.GetComponent<Building>();
            Deco _deco = m_go_Root.GetComponent<Deco>();
            
            // The current serial goes out with the request, and only a successful response
            // replaces it.
            Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            Request.IsReverse = _building.prop_Flipped;
            Request.MapIndex = _deco.GetTileIndex();
            // Exactly one item is taken from the inventory slot identified by the deco's storage
            // key.
            Request.UseDecoItem = new VELROVIK.ShareDataFormat.UserItem();
            Request.UseDecoItem.Id = _deco.prop_UID;
            Request.UseDecoItem.Count = 1;
            Request.UseDecoItem.StorageSlotKey = _deco.prop_StorageKey;
            
            ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);
			Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.DecoBuildOnMapFromInventoryRequest, VELROVIK.ClientServerPacket.ToClient.DecoBuildOnMapFromInventoryResponse>(Request, response_DecoBuildOnMapFromInventoryRequest);
			Debug.Log("Request : DecoBuildOnMapFromInventoryRequest");
			Debug.Log("Request.UseDecoItem.Id : " + _deco.prop_UID);
		}
	}

	/// <summary>
	/// Store placements close the map editor, and inventory placements go back to the editor's
	/// install state. Destory runs in both cases.
	/// </summary>
	public override void onclick_handler_Cancel()
	{
		InstallType _nInstallType = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().prop_CallerForInstalling;
		
        if (_nInstallType == InstallType.FROM_STORE)
		{
			GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().Hide();
		}
		else
		{
			GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().InstallObject(false);
		}
		
		Destory();
	}
	
    #region [GameServer Communicate For Install // Response]

	/// <summary>
	/// A successful purchase spawns a new Deco prefab at the returned map index. The root object
	/// stays in placing mode so the player can buy another copy. A failed purchase destroys the
	/// root.
	/// </summary>
	public void response_DecoBuildOnMapFromShopResponse(
        SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.DecoBuildOnMapFromShopResponse> packet)
	{
		Debug.Log("* DecoBuildOnMapFromShopResponse : " + packet.Data.ResultNumber);

		// The overlay turned on in InstallDeco is cleared before the result is checked, so it also
		// goes away on failure.
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);
		if(packet.Data.ResultNumber == 0)
		{
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// Only the currency named in ChangedCurrency is overwritten, and its Cost is stored as
			// the new balance. For example, a coin purchase leaves prop_Cash as it was.
			bool isPremium = (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.CASH);
			bool isCoin = (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN);
			
			if(isPremium)
			{
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
			}
			if(isCoin){
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
			} 
			UserInfoManager.Refresh();
			UserInfoManager.m_DecoBuyCount++;
			rootview_Methods _rootview_Methods = ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>();
			_rootview_Methods.IsNew("etc_deco");
			// The root's handler and region checker are shown again so the root keeps acting as
			// the placement cursor for the next copy.
			m_go_Root.GetComponent<Building>().ShowHandler(true);
			ObjectFinder.Seek(m_go_Root, "RegionChecker").GetComponent<RegionChecker>().Show(true);
			
			Map _map = GameObject.Find("Map").GetComponent<Map>();
			GameObject _go_Objects = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects");
			GameObject _go_Decoes = ObjectFinder.Seek(_go_Objects, "Decoes");
			
			// The placed deco is a new instance under Viewport/Objects/Decoes. It is initialized,
			// flipped if the server says so, positioned and named by map index, and then loaded.
			GameObject _go_Deco = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Deco"));
			_go_Deco.GetComponent<Deco>().Initialize(packet.Data.DecoId);
			_go_Deco.transform.SetParent(_go_Decoes.transform);

			if(packet.Data.IsReverse)
			{
				_go_Deco.GetComponent<Deco>().Rotate();
			}
			
			_go_Deco.transform.localPosition = _go_Deco.GetComponent<Deco>().GetPosition(packet.Data.MapIndex);
			_go_Deco.name = packet.Data.MapIndex.ToString();
			_go_Deco.GetComponent<Deco>().Load();
			ObjectFinder.Seek(_go_Deco, "LandCollider").SetActive(true);
			EcoPointManager.Add(BuildingType.DECO, packet.Data.DecoId);
			ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>().IsNew("ecoP_");
			_map.CheckHousesEcoPoint();
			
			VFXManager.PlayFXWorld(VFXType.BUILDING_PURCHASE, m_go_Root.transform.position + Vector3.up * 20.0f);

			// The placement cursor is shifted by an offset toward a neighbouring tile, so it no
			// longer sits on top of the copy just placed.
			m_go_Root.transform.position += GetProperNewDecoPosition();
			
			rootview_MapEditor _rootview_MapEditor = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>();
			_rootview_MapEditor.RefreshDeco();

#region 구매 한도 도달시 안내
			// The deco's price data is read again after purchase so the player can be told about
			// its limits before placing more.
			int nDecoId = m_go_Root.GetComponent<Deco>().prop_UID;
			CostType _nCostType = dbwrapper_DecoSet.GetDecoCostType(nDecoId);
			int _nPrice = dbwrapper_DecoSet.GetDecoPrice(_nCostType, nDecoId);
			
			// A NONE cost type found here cancels the remaining placement session, so the player
			// cannot buy another copy.
			if (_nCostType == CostType.NONE)
			{
				MessageBoxManager.ShowToastMessageBox(string.Format(TextConvertor.Load((int)eTextUI.ui_cannot_use_1s_now), dbwrapper_DecoSet.GetDecoName(nDecoId)));
				onclick_handler_Cancel();
				return;
			}

			// The toast appears when the owned count of this deco equals its coin limit count.
			// Equality is required, so a count above the limit shows nothing.
			if (_nCostType == CostType.CASH && dbwrapper_DecoSet.GetDecoLimitCount(CostType.COIN, nDecoId) == InventoryManager.GetObjectAmount(ItemCategory.DECO, nDecoId))
			{
				MessageBoxManager.ShowToastMessageBox(TextConvertor.Load((int)eTextUI.ui_building_limit_reach));
			}
#endregion
		}
		else
		{
            // A refused purchase destroys the placement object, and the serial is left unchanged.
            UnityEngine.Object.Destroy(m_go_Root);
			Debug.Log("DecoBuildOnMapFromShopResponse " + packet.Data.ResultNumber);
		}
	}

	/// <summary>
	/// On success one item is removed from the inventory. If copies of that deco remain, a new
	/// instance is spawned as in the shop path. Otherwise the root object itself becomes the placed
	/// deco.
	/// </summary>
	public void response_DecoBuildOnMapFromInventoryRequest(
        SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.DecoBuildOnMapFromInventoryResponse> packet)
	{
		Debug.Log("* DecoBuildOnMapFromInventoryResponse : " + packet.Data.ResultNumber);

		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);
		if(packet.Data.ResultNumber == 0)
		{
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            // The item is removed before the count is checked below, so m_Count already reflects
            // this placement.
            InventoryManager.RemoveItem(ItemCategory.DECO, packet.Data.UsedDecoItem.Id, 1);
						
			rootview_MapEditor _rootview_MapEditor = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>();
			_rootview_MapEditor.RefreshObject();
			
			DecoInfo _Information = InventoryManager.m_list_DecoInfo.Find(x => x.m_UID == packet.Data.UsedDecoItem.Id);
			// A missing DecoInfo entry is handled like a count of zero: the root is finalized
			// rather than kept as a cursor.
			if(_Information != null && _Information.m_Count > 0)
			{
				
				m_go_Root.GetComponent<Building>().ShowHandler(true);
				ObjectFinder.Seek(m_go_Root, "RegionChecker").GetComponent<RegionChecker>().Show(true);
				
				Map _map = GameObject.Find("Map").GetComponent<Map>();
				GameObject _go_Objects = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects");
				GameObject _go_Decoes = ObjectFinder.Seek(_go_Objects, "Decoes");
				
				GameObject _go_Deco = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Deco"));
				_go_Deco.GetComponent<Deco>().Initialize(packet.Data.UsedDecoItem.Id);
				_go_Deco.transform.SetParent(_go_Decoes.transform);

				if(packet.Data.IsReverse)
				{
					_go_Deco.GetComponent<Deco>().Rotate();
				}
				
				_go_Deco.transform.localPosition = _go_Deco.GetComponent<Deco>().GetPosition(packet.Data.MapIndex);
				_go_Deco.name = packet.Data.MapIndex.ToString();
				_go_Deco.GetComponent<Deco>().Load();
				ObjectFinder.Seek(_go_Deco, "LandCollider").SetActive(true);
				EcoPointManager.Add(BuildingType.DECO, packet.Data.UsedDecoItem.Id);
				_map.CheckHousesEcoPoint();
				
				m_go_Root.transform.position += GetProperNewDecoPosition();
			}
			else
			{
				// No copies are left, so the cursor object is turned into a normal deco at the
				// confirmed map index and its handler and region checker are hidden.
				m_go_Root.GetComponent<Deco>().ChangeState(BuildingState.NORMAL);
				m_go_Root.transform.position = m_go_Root.GetComponent<Deco>().GetPosition(packet.Data.MapIndex);
				m_go_Root.name = packet.Data.MapIndex.ToString();
				// The same truncate-then-times-ten depth rule as for factories, but without the
				// collider offset: y 3.5 gives -3 * 10 = -30.
				int _nDepth = (int)-m_tf_Root.position.y * 10;
				ObjectFinder.Seek(m_go_Root, "AniClip").GetComponent<Renderer>().sortingOrder =_nDepth + (int)eObjectDepthValue.Base;
				ObjectFinder.Seek(m_go_Root, "AniClip", "MainCollider").transform.localPosition = new Vector3(0, 0, -_nDepth);
				m_go_Root.GetComponent<Building>().ShowHandler(false);
				m_go_Root.GetComponent<Building>().ShowRegionChecker(false);
				EcoPointManager.Add(BuildingType.DECO, packet.Data.UsedDecoItem.Id);
				GameObject.Find("Map").GetComponent<Map>().CheckHousesEcoPoint();
				// With nothing left to place, the editor leaves its install state.
				_rootview_MapEditor.InstallObject(false);
			}
			ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>().IsNew("ecoP_");
			
		}
		else
		{
			// A failed inventory placement only logs. The cursor object stays and the serial is
			// unchanged.
			Debug.Log("DecoBuildOnMapFromInventoryResponse " + packet.Data.ResultNumber);
		}
	}

	void InstallDeco(CostType costtype, int cost)
	{
        // An insufficient balance ends the purchase before any sound or request.
        if(UserInfoManager.CheckCurrencyEnough(costtype, cost) == false)
            return;

		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("6_FXS_ui_buy");
		VELROVIK.ClientServerPacket.ToServer.DecoBuildOnMapFromShopRequest Request = new VELROVIK.ClientServerPacket.ToServer.DecoBuildOnMapFromShopRequest();
		
		Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Request.IsReverse = m_go_Root.GetComponent<Building>().prop_Flipped;
		Request.CurrentCash = UserInfoManager.prop_Cash;
		Request.CurrentCoin = UserInfoManager.prop_Coin;
		Request.DecoId = m_go_Root.GetComponent<Deco>().prop_UID;
		Request.MapIndex = m_go_Root.GetComponent<Deco>().GetTileIndex();
		// COIN maps to the packet's COIN type and every other cost type maps to CASH. NONE never
		// reaches this point because the OK handler stops it.
		Request.UseBuyCost = new VELROVIK.ShareDataFormat.UserCost((costtype == CostType.COIN) ? VELROVIK.CostTypes.COIN : VELROVIK.CostTypes.CASH, cost);
		
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.DecoBuildOnMapFromShopRequest, VELROVIK.ClientServerPacket.ToClient.DecoBuildOnMapFromShopResponse>(Request, response_DecoBuildOnMapFromShopResponse);
		Debug.Log("Request : DecoBuildOnMapFromShopRequest");
	}

    #endregion

	/// <summary>
	/// Returns an offset, not a position. Starting at the deco's tile, the eight offsets are tried
	/// in array order. The first one that lands on a valid tile (index 0 or more) holding no deco
	/// with the same UID is returned.
	/// </summary>
	Vector3 GetProperNewDecoPosition()
	{
		Map _map = GameObject.Find("Map").GetComponent<Map>();
		Deco _deco = m_go_Root.GetComponent<Deco>();
		int nIndex = _deco.GetTileIndex();

		// Default when all eight neighbours are off-map or hold the same deco. It equals the first
		// offset, and the Vector3 is narrowed to a Vector2.
		Vector2 _v2Target = new Vector3(38, 19, 0);
		Vector2[] direction = 
		{
			new Vector2( 38,  19), 
			new Vector2( 38, -19), 
			new Vector2(-38, -19), 
			new Vector2(-38,  19),
			new Vector2( 76,  0),
			new Vector2(  0,-38),
			new Vector2(-76,  0),
			new Vector2(  0, 38),
		};

		for(int i = 0; i < direction.Length; ++i)
		{
			Vector2 _v2Search = _map.GetTilePositionByIndex(nIndex) + new Vector2(direction[i].x, direction[i].y);
			int _nSearchIndex = _map.GetTileIndexByPosition(_v2Search);
			if (_nSearchIndex < 0) continue;

			Deco _SearchDeco = _map.GetDecoByMapIndex(_nSearchIndex);
			// A neighbour holding a different deco counts as free, so only copies of the same UID
			// are avoided.
			if(_SearchDeco == null || _SearchDeco.prop_UID != _deco.prop_UID)
			{
				_v2Target = new Vector3(direction[i].x, direction[i].y, 0);
				break;
			}
		}

		return _v2Target;
	}
}
