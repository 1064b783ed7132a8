/*
 * Confirms or cancels placing a house on the map editor, either bought new or from the store, or
 * taken from the inventory. OnClick_OK first asks the region checker whether the house can be
 * built at its current spot. It then reads how the editor was opened and sends the shop or
 * inventory build request, with the transaction serial, flip side, house id and tile index. The
 * main collider is switched on before sending, and each response handler switches it off first. On
 * an OK result the handler stores the new serial, syncs the house, plays the "born" animation,
 * finishes the editor install and calls base.OnClick_OK.
 */
using UnityEngine;

public class bh_house_SearchingGround : bh_House
{
	/****************************************************************************/
	// CONSTRUCTOR
	/****************************************************************************/
	public bh_house_SearchingGround( GameObject arg_Root ) : base( arg_Root )
	{
		
	}
	
	/****************************************************************************/
	// FUNCTIONS
	/****************************************************************************/
	//---------------------------------------------------------------------------------------------
	public override void OnClick_OK( )
	{
        Debug.Log("bh_house_SearchingGround");

        // CanBuildNow on the house's region checker gates everything; when it is false only a
        // warning sound plays and no request is sent, so the popup stays open.
        bool bCheckRegion = this.m_go_Root.GetComponent <House>().
               m_go_RegionChecker.GetComponent <RegionChecker>().CanBuildNow();

        if (false == bCheckRegion)
        {
            //build failed
            GameObject.Find("AudioManager").GetComponent<AudioManager>().
                PlayFX("3_FXS_ui_warning");

            return;
        }

        // 맵상에서 건축 하기 또는 인벤토리 건축 하기
        rootview_MapEditor rootview_map;
        InstallType        InstalledType;

        rootview_map
        = ObjectFinder.Seek(GameObject.Find("UI"),
                    new string[] { "rootview_MapEditor" }).GetComponent <rootview_MapEditor>();

        // prop_CallerForInstalling picks the request: NEW and FROM_STORE share the shop request,
        // FROM_INVENTORY uses the inventory one, and any other value sends nothing.
        InstalledType = rootview_map.prop_CallerForInstalling;
        if (InstallType.NEW == InstalledType ||
            InstallType.FROM_STORE == InstalledType)
        {   
            // 데이터를 서버에 요청 해서 최종 업데이트

            GameObject.Find("AudioManager").GetComponent<AudioManager>().
                PlayFX("6_FXS_ui_buy");

            VELROVIK.ClientServerPacket.ToServer.HouseBuildOnMapFromShopRequest
                           Request = new VELROVIK.ClientServerPacket.ToServer.HouseBuildOnMapFromShopRequest();

            Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            // IsReverse is true only when the house side is FLIPPED; ORIGINAL or any other side
            // sends false.
            Request.IsReverse = (this.m_House.m_Side == Side.FLIPPED) ? true : false;
            // The shop request also carries the client's current cash and coin; the inventory
            // request below carries none.
            Request.CurrentCash = UserInfoManager.prop_Cash;
            Request.CurrentCoin = UserInfoManager.prop_Coin;
            Request.HouseId = this.m_House.m_Info.HouseId;
            // The tile index is taken locally here, but the response handlers place the house by
            // the MapIndex the server returns.
            Request.MapIndex = this.m_House.GetTileIndex();

            // The main collider stays active from here until the response handler turns it off,
            // which it does before checking the result code.
            ObjectFinder.Seek(GameObject.Find("UI"),new string [] { "rootview_MainCollider" }).SetActive (true);
            Undisposables.m_NetworkManager.Send <VELROVIK.ClientServerPacket.ToServer.HouseBuildOnMapFromShopRequest,
                                                 VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromShopResponse>
            (Request,
            new SyleRen.Network.PacketParserObjectEx <SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromShopResponse>, SyleRen.Network.Packet.Headers.PacketBinaryHeader, VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromShopResponse>.PacketHandler(response_HouseBuildOnMapFromShopResponse));
            Debug.Log(("Requst : HouseBuildOnMapFromShopRequest"));
            Debug.Log(("Request.HouseId : " + Request.HouseId));
        }
        else if (InstallType.FROM_INVENTORY == InstalledType)
        {
            GameObject.Find("AudioManager").GetComponent<AudioManager>().
                PlayFX("7_FXS_hit");

            VELROVIK.ClientServerPacket.ToServer.HouseBuildOnMapFromInventoryRequest Request;
            Request = new VELROVIK.ClientServerPacket.ToServer.HouseBuildOnMapFromInventoryRequest();

            Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            Request.IsReverse = (this.m_House.m_Side == Side.FLIPPED) ? true : false;
            Request.HouseId = this.m_House.m_Info.HouseId;
            Request.MapIndex = this.m_House.GetTileIndex();
            // Only the inventory request names the storage slot the house is taken from.
            Request.HouseInventoryStorageSlotKey = this.m_House.m_Info.StorageSlotKey;

            ObjectFinder.Seek(GameObject.Find("UI"),new string[]{"rootview_MainCollider"}).SetActive (true);
            Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.HouseBuildOnMapFromInventoryRequest,
                                                VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromInventoryResponse>
            (Request,
            new SyleRen.Network.PacketParserObjectEx<SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromInventoryResponse>, SyleRen.Network.Packet.Headers.PacketBinaryHeader, VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromInventoryResponse>.PacketHandler(response_HouseBuildOnMapFromInventoryRequest));
            Debug.Log(("Request : HouseBuildOnMapFromInventoryRequest"));
            Debug.Log(("Request.HouseId : " + Request.HouseId));
        }
    }

    //---------------------------------------------------------------------------------------------
    public override void OnClick_Cancel()
    {
        // Cancel reads the same caller type as OnClick_OK to decide how to leave the editor.
        InstallType installtype =
            ObjectFinder.Seek(GameObject.Find( "UI" ),
                              new string [] { "rootview_MapEditor" }).
                               GetComponent <rootview_MapEditor>().prop_CallerForInstalling;

        // New or store houses just hide the editor; inventory (and any other) placements go back
        // through InstallObject with a null object.
        if( InstallType.NEW == installtype ||
            InstallType.FROM_STORE == installtype )
        {
            GameObject.Find("rootview_MapEditor").GetComponent <rootview_MapEditor>().Hide ();
        }
        else
        {
            GameObject.Find("rootview_MapEditor").GetComponent <rootview_MapEditor>().InstallObject( false,// isIgnoreTool
                                                                                                         null );
        }
        
        // Destory runs in both branches, after the editor has been updated.
        Destory ();
    }

    // HouseBuildOnMapFromShopResponse Handler
    public void response_HouseBuildOnMapFromShopResponse(SyleRen.Network.Packet.BinaryPacket <VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromShopResponse> packet)
    {
        Debug.Log("* HouseBuildOnMapFromShopResponse : " + packet.Data.ResultNumber);
        ObjectFinder.Seek ( GameObject.Find("UI"),new string[]{"rootview_MainCollider"}).SetActive (false);

        // ResultCode is OK ?
        if (VELROVIK.ClientServerPacket.NetResult.OK == packet.Data.ResultNumber)
        {
            // The next request built in this class reads prop_TransactionSerial, so it uses the
            // serial stored here.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            //clone가 생성되고 데이터가 clone쪽에 있으므로 clone 데이터가 올바름으로 clone 데이터를 동기화 시켜줌
            //Update HouseInfo
            this.m_House.m_Info.m_MapStorageSlotKey = packet.Data.HouseOnMap.MapStorageSlotKey;
            
            //Update Gold 
            if (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.CASH)
            {
                // Cost is stored as the new balance, not subtracted; only the currency matching
                // CostType changes, and any other type leaves both untouched.
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
            }
            if (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN)
            {
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
            }
             
            UserInfoManager.Refresh();
                    
            // The position comes from the server's MapIndex, so the house lands where the server
            // recorded it.
            this.m_House.transform.position = this.m_House.GetPosition(packet.Data.MapIndex);

            Debug.Log("packet.Data.m_HouseOnMap.m_BuildCompleteLeftTime.TotalSeconds : " + packet.Data.HouseOnMap.BuildCompleteLeftTime.TotalSeconds);
            // The completion time is local now plus the remaining time, e.g. 90 seconds left gives
            // now + 90 s.
            this.m_House.m_BuildCompleteTime = System.DateTime.Now.Add(packet.Data.HouseOnMap.BuildCompleteLeftTime);
            this.m_House.SortBuilding();

            // Update
            this.m_House.m_go_AniClip.SetActive(true);
            // The clip object is activated and set to "born" before its end handler is attached.
            this.m_House.m_go_AniClip.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "born";

            // The handler is attached to the entry currently on track 0; when it ends, the house
            // switches to a looping "stand", shows build info outside edit mode, refreshes its
            // collider and calls GrowUp.
            this.m_House.m_go_AniClip.GetComponent<Spine.Unity.SkeletonAnimation>().state.GetCurrent(0).End
                += (Spine.AnimationState state, int trackIndex) =>

            {
                this.m_House.m_go_AniClip.GetComponent <Spine.Unity.SkeletonAnimation>().AnimationName = "stand";
                this.m_House.m_go_AniClip.GetComponent <Spine.Unity.SkeletonAnimation>().loop = true;
                this.m_House.m_go_AniClip.GetComponent <Spine.Unity.SkeletonAnimation>().Initialize(true);

                if (false == SystemStatus.IsEditMode())
                {
                    this.m_House.view_BuildInfo.SetActive(true);
                }
                this.m_House.RefreshMainCollider();

                // Update Property
                this.m_go_Root.GetComponent<House>().GrowUp();
            };
            rootview_MapEditor mapeditor
                = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_MapEditor" }).GetComponent<rootview_MapEditor>();
            // The editor installs this root object and is then approved, which ends the shop
            // placement.
            mapeditor.InstallObject(false, this.m_go_Root);
                       
            mapeditor.onclick_Approve();

            VFXManager.PlayFXWorld(VFXType.MAND_PURCHASE, this.m_go_Root.transform.position);

            // EcoPointManager.Require is given the house id from the response.
            EcoPointManager.Require(packet.Data.HouseId);

            // base.OnClick_OK runs only after all the updates above.
            base.OnClick_OK();
        }
        else
        {
            // On a failed result only the code is logged; the house, currency and editor are left
            // as they were.
            Debug.Log("HouseBuildOnMapFromShopResponse " + packet.Data.ResultNumber);

        }
    }


 
    // HouseBuildOnMapFromInventoryRequest Handler
    public void response_HouseBuildOnMapFromInventoryRequest(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.HouseBuildOnMapFromInventoryResponse> packet)
    {
        Debug.Log("HouseBuildOnMapFromInventoryResponse : " + packet.Data.ResultNumber);

        ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_MainCollider" }).SetActive(false);

        // ResultCode is OK ?
        if (VELROVIK.ClientServerPacket.NetResult.OK == packet.Data.ResultNumber)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            //clone가 생성되고 데이터가 clone쪽에 있으므로 clone 데이터가 올바름으로 clone 데이터를 동기화 시켜줌
            //Update HouseInfo  
            this.m_House.m_Info.m_MapStorageSlotKey = packet.Data.HouseOnMap.MapStorageSlotKey;
            // The inventory response also brings level, experience (kept in m_Desirability) and
            // the flip side, which the shop path keeps from the client.
            this.m_House.m_Info.Level = packet.Data.HouseOnMap.Level;
            this.m_House.m_Info.m_Desirability = packet.Data.HouseOnMap.Exp;
            this.m_House.m_Side = ((true == packet.Data.IsReverse) ?
                                        Side.FLIPPED : Side.ORIGINAL);
            this.m_House.m_Info.m_MapStorageSlotKey = packet.Data.HouseOnMap.MapStorageSlotKey;

            //House Info Fixed
            this.m_House.transform.position = this.m_House.GetPosition(packet.Data.MapIndex);
            // Same rule as the shop path: local now plus the remaining seconds, e.g. 90 s left
            // gives now + 90 s.
            this.m_House.m_BuildCompleteTime = System.DateTime.Now.AddSeconds(packet.Data.HouseOnMap.BuildCompleteLeftTime.TotalSeconds);
            this.m_House.SortBuilding();
            // Exactly one house of this id is taken out of the inventory; the shop path removes
            // nothing.
            InventoryManager.RemoveItem(ItemCategory.HOUSE, m_House.m_Info.HouseId, 1);
            // Update
            this.m_House.m_go_AniClip.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "born";
            this.m_House.m_go_AniClip.GetComponent<Spine.Unity.SkeletonAnimation>().state.GetCurrent(0).End
                += (Spine.AnimationState state, int trackIndex) =>

            {
                this.m_House.m_go_AniClip.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "stand";
                this.m_House.m_go_AniClip.GetComponent<Spine.Unity.SkeletonAnimation>().loop = true;
                this.m_House.m_go_AniClip.GetComponent<Spine.Unity.SkeletonAnimation>().Initialize(true);

                if (false == SystemStatus.IsEditMode())
                {
                    this.m_House.view_BuildInfo.SetActive(true);
                }
                this.m_House.RefreshMainCollider();
                
                // Update Property
                this.m_go_Root.GetComponent<House>().GrowUp();


            };
            // The editor is released with a null object and refreshed, rather than being approved
            // as in the shop path.
            GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().InstallObject(false,// isIgnoreTool
                                                                                                          null);
            GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().RefreshObject();

            EcoPointManager.Require(packet.Data.HouseId);
            base.OnClick_OK();
        }
        else
        {
            // On failure only the result code is logged.
            Debug.Log("HouseBuildOnMapFromInventoryResponse " + packet.Data.ResultNumber);

        }
    }




}
