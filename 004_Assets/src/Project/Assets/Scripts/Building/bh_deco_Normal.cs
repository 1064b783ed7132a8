/*
 * Turns clicks on a placed decoration and on the map editor's handler buttons into server
 * requests. A click on the decoration records its map index and flip state as a baseline. OK
 * compares the current placement with that baseline and either just deselects or sends a move
 * request, while Inventory and Sell send their own requests. Each request turns on the UI's
 * rootview_MainCollider object before sending, and the matching response method turns it off. On
 * ResultNumber 0 the response stores the returned transaction serial and updates local state. Sell
 * first shows a confirmation box priced from the local Decos table.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using SyleRen;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class bh_deco_Normal : bh_Building
{
    private static mbox_Window_Confirm.OnEndDelegate ase;

    /// <summary>
    /// Hands the root object to bh_Building; every handler here reads the Deco component from
    /// m_go_Root and finds the Handler, RegionChecker and AniClip objects under it by name.
    /// </summary>
    public bh_deco_Normal(GameObject arg_Root) : base(arg_Root)
    {
    }

    public override void onclick_MainCollider()
    {
        base.onclick_MainCollider();
        Deco deco = m_go_Root.GetComponent<Deco>();
        // Snapshot taken on every click, even outside edit mode; onclick_handler_OK compares
        // GetMapIndex against this value to decide whether the decoration moved.
        deco.prop_MapIndex = deco.GetMapIndex();
        // Flip state is saved the same way, so flipping in place also counts as a change.
        deco.prop_FlippedBeforeChanged = deco.prop_Flipped;
        if (SystemStatus.IsEditMode())
        {
            rootview_MapEditor rootview_MapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            // Selection, handles and the region overlay appear only when the editor currently
            // allows selecting objects.
            if (rootview_MapEditor.prop_CanSelectObject)
            {
                rootview_MapEditor.SelectObject(true, m_go_Root);
                // Records the world position the decoration had when it was selected.
                deco.m_OriginPos = m_go_Root.transform.position;
                ObjectFinder.Seek(m_go_Root, "Handler").GetComponent<Handler>().Show(Handler.HandlerType.MAP, BuildingType.DECO);
                ObjectFinder.Seek(m_go_Root, "RegionChecker").GetComponent<RegionChecker>().Show(true);
                // Sets a fixed, higher sorting order on the clip while it is selected, so it draws
                // over renderers with lower orders.
                ObjectFinder.Seek(m_go_Root, "AniClip").GetComponent<Renderer>().sortingOrder = 24500;
            }
        }
    }

    #region << Click Handlers >>
    public override void onclick_handler_Cancel()
    {
        Debug.Log("cancel normal");
        // The base cancel runs first, then the editor restores its selected object.
        base.onclick_handler_Cancel();
        rootview_MapEditor rootview_MapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
        rootview_MapEditor.RestoreSelectedObject();
    }

    public override void onclick_handler_OK(bool buildnow = false)
    {
        // True when placement is allowed; buildnow skips the region check.
        bool flag;
        if (buildnow)
        {
            flag = true;
        }
        else
        {
            RegionChecker component = m_go_Root.GetComponent<Building>().m_go_RegionChecker.GetComponent<RegionChecker>();
            flag = component.CanBuildNow();
        }
        // A rejected placement returns silently: no request is sent and the object stays selected.
        if (!flag)
        {
            return;
        }
        if (SystemStatus.IsEditMode())
        {
            Deco deco = m_go_Root.GetComponent<Deco>();
            // Unchanged placement needs no server call. For example, baseline index 12, current
            // index 12 and the same flip state only deselect and run the base OK.
            if (deco.prop_MapIndex == deco.GetMapIndex() && deco.prop_FlippedBeforeChanged == deco.prop_Flipped)
            {
                rootview_MapEditor rootview_MapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
                rootview_MapEditor.SelectObject(false, null);
                base.onclick_handler_OK(false);
            }
            else
            {
                // CurrentMapIndex is the baseline from the click and TargetMapIndex the new cell;
                // a move from 12 to 15 sends 12 and 15. The base OK is deferred until the response
                // succeeds.
                var request = new DecoMoveOnMapRequest
                {
                    TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial,
                    DecoId = deco.prop_UID,
                    IsReverse = deco.prop_Flipped,
                    CurrentMapIndex = deco.prop_MapIndex,
                    TargetMapIndex = deco.GetMapIndex()
                };

                GameObject gameObject = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider");
                // Stays active while the request is pending; the response handler deactivates it
                // whatever the result.
                gameObject.SetActive(true);

                Undisposables.m_NetworkManager.Send<DecoMoveOnMapRequest, DecoMoveOnMapResponse>(request, new PacketParserObjectEx<BinaryPacket<DecoMoveOnMapResponse>, PacketBinaryHeader, DecoMoveOnMapResponse>.PacketHandler(response_DecoMoveOnMapRequest));
            }
        }
    }

    public override void onclick_handler_Inventory()
    {
        if (SystemStatus.IsEditMode())
        {
            DebugHelper.Log("[Action] : Take deco into the inventory", new object[0]);
            // The object is not removed here; the response handler destroys it only on success.
            base.onclick_handler_Inventory();

            var Request = new DecoInsertToInventoryFromMapRequest
            {
                TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial
            };
            Request.AcquireDecoItem = new UserItem();
            Request.AcquireDecoItem.Id = m_go_Root.GetComponent<Deco>().prop_UID;
            // Looks for an inventory entry with the same UID. With none, slot key -1 is sent;
            // otherwise that entry's slot key is reused. Count is 1 in both cases.
            if (InventoryManager.m_list_DecoInfo.Find(x => x.m_UID == Request.AcquireDecoItem.Id) == null)
            {
                Request.AcquireDecoItem.StorageSlotKey = -1;
                Request.AcquireDecoItem.Count = 1;
            }
            else
            {
                Request.AcquireDecoItem.StorageSlotKey = InventoryManager.m_list_DecoInfo.Find(x => x.m_UID == Request.AcquireDecoItem.Id).m_StorageSlotKey;
                Request.AcquireDecoItem.Count = 1;
            }
            // Uses the index saved at click time, not GetMapIndex, so the request reports where
            // the decoration stood when selected.
            Request.MapIndex = m_go_Root.GetComponent<Deco>().prop_MapIndex;

            GameObject gameObject = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider");
            gameObject.SetActive(true);

            Undisposables.m_NetworkManager.Send<DecoInsertToInventoryFromMapRequest, DecoInsertToInventoryFromMapResponse>(Request, new PacketParserObjectEx<BinaryPacket<DecoInsertToInventoryFromMapResponse>, PacketBinaryHeader, DecoInsertToInventoryFromMapResponse>.PacketHandler(response_DecoInsertToInventoryFromMapRequest));
        }
    }

    public override void onclick_handler_Sell()
    {
        base.onclick_handler_Sell();

        List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();
        // First entry in the list builds and sends the sell request when invoked; the second entry
        // does nothing.
        list.Add(delegate
        {
            var DecoSellFromMapRequest = new DecoSellFromMapRequest
            {
                TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial
            };
            DecoSellFromMapRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            // The client's current cash and coin balances go with the sell request.
            DecoSellFromMapRequest.CurrentCash = UserInfoManager.prop_Cash;
            DecoSellFromMapRequest.CurrentCoin = UserInfoManager.prop_Coin;
            DecoSellFromMapRequest.MapIndex = m_go_Root.GetComponent<Deco>().prop_MapIndex;
            DecoSellFromMapRequest.SellDecoId = m_go_Root.GetComponent<Deco>().prop_UID;

            GameObject gameObject = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider");
            gameObject.SetActive(true);

            Undisposables.m_NetworkManager.Send<DecoSellFromMapRequest, DecoSellFromMapResponse>(DecoSellFromMapRequest, new PacketParserObjectEx<BinaryPacket<DecoSellFromMapResponse>, PacketBinaryHeader, DecoSellFromMapResponse>.PacketHandler(response_DecoSellFromMapResponse));
            UnityEngine.Debug.Log("* DecoSellFromMapRequest sent *");
        });
        list.Add(delegate
        {
        });
        // Reads the sell price row from the local Decos table, matching uid against the
        // decoration's prop_UID.
        SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("uid={0}", m_go_Root.GetComponent<Deco>().prop_UID), false, new string[]
        {
                "costtype_sell",
                "cost_sell"
        });
        // Step moves to the first row. A costtype_sell of "cash" maps to CASH; any other text maps
        // to COIN.
        queryResult.Step();
        CostType resourceType = (queryResult.GetString("costtype_sell").Equals("cash") ? CostType.CASH : CostType.COIN);
        int resourceQuantity = queryResult.GetInteger("cost_sell");
        // The query is released before the box is shown, since the price is already copied into
        // locals.
        queryResult.Release();
        MessageBoxManager.ShowResourceConfirmBox(resourceType, TextConvertor.Load(1710), resourceQuantity, list);
    }
    #endregion

    public void response_DecoInsertToInventoryFromMapRequest(BinaryPacket<DecoInsertToInventoryFromMapResponse> packet)
    {
        DebugHelper.Log("[ResponseResult] : {0} / {1}", new object[]
        {
            "DecoyInsertToInventoryFromMapResponse",
            packet.Data.ResultNumber
        });

        GameObject gameObject = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider");
        // Deactivated before the result check, so a failed response does not leave it active.
        gameObject.SetActive(false);

        if (packet.Data.ResultNumber == 0)
        {
            // The transaction serial is adopted only on success.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            m_go_Root.GetComponent<Deco>().prop_StorageKey = packet.Data.AcquiredDecoItem.StorageSlotKey;

            // Adds one decoration to the inventory under the slot key the server returned, which
            // may differ from the one sent.
            InventoryManager.AddItem(ItemCategory.DECO, m_go_Root.GetComponent<Deco>().prop_UID, 1, new object[]
            {
                packet.Data.AcquiredDecoItem.StorageSlotKey
            });

            // Eco points for the removed decoration are dropped and houses rechecked.
            EcoPointManager.Remove(BuildingType.DECO, packet.Data.ChangedDecoItem.Id, 1);
            Map map = GameObject.Find("Map").GetComponent<Map>();
            map.CheckHousesEcoPoint(false);

            rootview_MapEditor rootview_MapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            rootview_MapEditor.SelectObject(false, null);
            rootview_MapEditor.RefreshObject();
            // Destroyed immediately, after the editor deselects and refreshes, so nothing after
            // this line may touch m_go_Root.
            UnityEngine.Object.DestroyImmediate(m_go_Root);
        }
        else
        {
            // A failure only logs the result as an enum; the decoration stays on the map.
            Debug.Log("DecoInsertToInventoryFromMapResponse " + (DecoInsertToInventoryFromMapResponse.Result)packet.Data.ResultNumber);
        }
    }

    public void response_DecoMoveOnMapRequest(BinaryPacket<DecoMoveOnMapResponse> packet)
    {
        DebugHelper.Log("[ResponseResult] : {0} / {1}", new object[]
        {
            "DecoMoveOnMapRequest",
            packet.Data.ResultNumber
        });

        GameObject gameObject = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider");
        gameObject.SetActive(false);

        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            rootview_MapEditor rootview_MapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            rootview_MapEditor.SelectObject(false, null);
            // The base OK runs only after the server confirms the move, unlike the unchanged case.
            base.onclick_handler_OK(false);
        }
        else
        {
            Debug.Log("DecoMoveOnMapResponse " + (DecoMoveOnMapResponse.Result)packet.Data.ResultNumber);
        }
    }

    public void response_DecoSellFromMapResponse(BinaryPacket<DecoSellFromMapResponse> packet)
    {
        Debug.Log("* DecoSellFromMapResponse : " + (DecoSellFromMapResponse.Result)packet.Data.ResultNumber);

        GameObject gameObject = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider");
        gameObject.SetActive(false);

        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // Only the balance matching the returned cost type is overwritten with Cost; the other
            // keeps its value.
            bool flag = packet.Data.ChangedCurrency.CostType == CostTypes.CASH;
            bool flag2 = packet.Data.ChangedCurrency.CostType == CostTypes.COIN;
            if (flag)
            {
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
            }
            if (flag2)
            {
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
            }
            EcoPointManager.Remove(BuildingType.DECO, packet.Data.SellDecoId, 1);
            Map map = GameObject.Find("Map").GetComponent<Map>();
            map.CheckHousesEcoPoint(false);
            // Destroy is deferred to the end of the frame, unlike DestroyImmediate in the
            // inventory path. The editor then deselects and user info is refreshed.
            UnityEngine.Object.Destroy(m_go_Root);
            rootview_MapEditor rootview_MapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            rootview_MapEditor.SelectObject(false, null);
            UserInfoManager.Refresh();
        }
        else
        {
            // On failure nothing is destroyed and the balances are unchanged.
            Debug.Log("DecoSellFromMapResponse " + (DecoSellFromMapResponse.Result)packet.Data.ResultNumber);
        }
    }
}
