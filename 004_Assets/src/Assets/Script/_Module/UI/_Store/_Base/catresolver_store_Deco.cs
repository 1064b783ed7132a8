/*
 * Store tab for deco sets. The constructor caches every store-enabled deco set as a DecoDetail
 * with its eco flags. GetRecordCount fills in each entry's cost type and filters the cache by the
 * Coin, Star and Eco checkboxes into m_List_Uid, which UpdateCell shows two per row. Show opens
 * the item selector or the set popup, depending on how many decos the set has. Purchase checks
 * funds and hands the deco to the map editor for placement. UnLock asks for confirmation and sends
 * an unlock request; its response updates currency and the unlocked set list.
 */
using System;
using System.Collections.Generic;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using UnityEngine;
using pkt = VELROVIK.ClientServerPacket.ToClient;
using pktr = VELROVIK.ClientServerPacket.ToServer;

public class catresolver_store_Deco : catresolver_Store
{

    /// <summary>
    /// Filter panel whose Checker children mark which options are selected.
    /// </summary>
    private GameObject m_Options;
    /// <summary>
    /// Set by Purchase and UnLock. Read by onconfirm_Purchase and the unlock response.
    /// </summary>
    private GameObject m_SelectedCell;
    private int m_RecordCount;
    /// <summary>
    /// Every store-enabled deco set, built once in the constructor. m_List_Uid holds the filtered
    /// subset that is on display.
    /// </summary>
    private List<DecoDetail> m_List_AllUid;
    private List<DecoDetail> m_List_Uid;

    /// <summary>
    /// Saved by Purchase before the popups are hidden. Refresh uses them to reopen the set popup at
    /// the same scroll offset.
    /// </summary>
    private bool m_SetPopupOpened;
    private float m_XValueWhenHide;

    public catresolver_store_Deco(rootview_Store arg_Store)
        : base(arg_Store)
    {
        m_Options = ObjectFinder.Seek(this.m_Store.gameObject, "Root", "view_DecoOption");

        // cached
        if (this.m_List_AllUid == null)
        {
            this.m_List_AllUid = new List<DecoDetail>();

            SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
                "Decosets", "is_enable_store='y'", false, "*");
            while (qr.Step())
            {
                int uid = qr.GetInteger("uid");
                // Each Decosets row is turned into its deco uid, and that deco's eco columns are
                // read. The entry is still keyed by the set uid.
                int decoid = dbwrapper_DecoSet.GetDecoId(uid);
                SQLiteQuery qr2 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", String.Format("uid={0}", decoid), false, "*");

                while (qr2.Step())
                {
                    bool[] ecosIsPlus = new bool[4];
                    int[] ecosCount = new int[4];

                    // Each of the four eco slots holds a type id from 1 to 4, and that id picks
                    // the array index. For example, eco_1_type=3 with eco_1_point=5 sets
                    // ecosIsPlus[2]=true and ecosCount[2]=5. A type of 0 or below leaves the slot
                    // unused.
                    for (int eco = 1; eco <= 4; eco++)
                    {
                        int eco_id = qr2.GetInteger(String.Format("eco_{0}_type", eco));
                        if (eco_id > 0)
                        {
                            ecosIsPlus[eco_id - 1] = true;
                            ecosCount[eco_id - 1] = qr2.GetInteger(String.Format("eco_{0}_point", eco));
                        }
                    }

                    // The cost type starts as NONE. GetRecordCount replaces it before filtering.
                    m_List_AllUid.Add(new DecoDetail(uid, CostType.NONE, 0, 0, ecosIsPlus, ecosCount));
                }
            }
            qr.Release();
        }
    }

    /// <summary>
    /// 스토어 > 오브젝트 테마 키
    /// </summary>
    public override void ChangeTab()
    {
        base.ChangeTab();
        m_CellCount = GetMaxCount();
        HideUnusedCell();
    }

    protected override int GetMaxCount()
    {
        m_RecordCount = GetRecordCount();
        // Two sets per row, rounded up: 7 filtered sets give 4 rows.
        return (int)Math.Ceiling(m_RecordCount / 2.0f);
    }

    public override void Show(GameObject arg_Sender)
    {
        int setid = arg_Sender.GetComponent<tag_Item>().m_setid;
        int uid = arg_Sender.GetComponent<tag_Item>().m_uid;
        Show(setid, uid);
    }

    /// <summary>
    /// 리졸버 이외의 곳에서 UI 변경을 위해 사용하는 인터페이스
    /// </summary>
    public override void Show(int arg_Setid, int arg_Uid)
    {
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos",
            String.Format("setid = {0} and is_enable_store = 'y'", arg_Setid), false, "count(name) count");
        // count(name) counts only the store-enabled decos in the set. Each branch below releases
        // the query.
        qr.Step();
        int DecoCount = qr.GetInteger("count");

        if (DecoCount == 1)
        {
            // Use Page 2
            ObjectFinder.Seek(this.m_Store.gameObject, "Root", "view_ItemSelector").
            GetComponent<view_itemSelector_Store>().
            Show(Category.DECO, arg_Uid);
            qr.Release();
        }
        else
        {
            // Use Page 3
            this.m_Store.m_view_SetPopup.Show(Category.DECO, arg_Setid);
            qr.Release();
        }
    }

    public override void Refresh()
    {
        // The set popup was hidden during Purchase, so its scroll is put back. The clip offset
        // gets the saved x, and the local position gets the opposite value so the view lines up
        // again.
        if (m_SetPopupOpened)
        {
            this.m_Store.m_view_SetPopup.RefreshDeco();
            this.m_Store.m_view_SetPopup.m_scrv_This.GetComponent<UIPanel>().clipOffset = new Vector2(m_XValueWhenHide, 0);
            this.m_Store.m_view_SetPopup.m_scrv_This.transform.localPosition = new Vector2(-m_XValueWhenHide, 0);
        }

        Transform Grid = m_Store.m_go_Contents.transform;
        m_Store.m_wcontent_This.maxIndex = m_CellCount - 1;

        // Disable cells that are not used
        for (int i = 0; i < Grid.childCount; i++)
        {
            // Rows are walked in order, stopping at the first row whose deco view is inactive.
            // Both sections of each active row refresh their own state.
            Transform t = Grid.GetChild(i).Find("view_Deco");
            if (!t.gameObject.activeSelf)
                break;

            for (int j = 0; j < 2; j++)
            {
                view_Store_DecoSetUnit detail = t.Find(string.Format("view_Section_{0}", 1 + j)).GetComponent<view_Store_DecoSetUnit>();
                detail.Refresh();
            }
        }
    }

    /// <summary>
    /// '구매' 버튼에 바인드 된 이벤트로서, 구매 확인 다이얼로그를 보여주기 전에 미리 돈 검사를 수행
    /// </summary>
    /// <param name="arg_Sender">'구매' 버튼</param>
    public override void Purchase(GameObject arg_Sender)
    {
        base.Purchase(arg_Sender);

        int uid = arg_Sender.GetComponent<tag_Item>().m_uid;
        CostType Costtype = dbwrapper_DecoSet.GetDecoCostType(uid);
        int Price = dbwrapper_DecoSet.GetDecoPrice(Costtype, uid);

        // When the check fails, nothing more happens here. When it passes, the popup state and
        // scroll offset are saved before both popups are hidden, so Refresh can restore them
        // later.
        if (UserInfoManager.CheckCurrencyEnough(Costtype, Price))
        {
            m_SelectedCell = arg_Sender;
            m_XValueWhenHide = m_Store.m_view_SetPopup.m_scrv_This.GetComponent<UIPanel>().clipOffset.x;
            m_SetPopupOpened = m_Store.m_view_SetPopup.gameObject.activeSelf;
            this.m_Store.m_view_SetPopup.gameObject.SetActive(false);
            this.m_Store.m_view_ThemePopup.gameObject.SetActive(false);

            onconfirm_Purchase();
        }
    }

    public override void UnLock(GameObject arg_Sender)
    {
        m_SelectedCell = arg_Sender;

        // The unlock cost and its currency come from the DecoSets row of the sender's set id.
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "DecoSets",
            String.Format("uid={0}", arg_Sender.GetComponent<tag_Item>().m_setid), false, "costtype_unlock", "cost_unlock");
        qr.Step();
        String costtype = qr.GetString("costtype_unlock");
        int cost = qr.GetInteger("cost_unlock");
        qr.Release();

 
        List<mbox_Window_Confirm.OnEndDelegate> list_OnEndDelegate = new List<mbox_Window_Confirm.OnEndDelegate>();
        list_OnEndDelegate.Add(delegate() {

            // The first delegate checks funds again when it runs. This check treats any cost type
            // other than "coin" as cash. The second delegate does nothing.
            if (!UserInfoManager.CheckCurrencyEnough((costtype.Equals("coin")) ? CostType.COIN : CostType.CASH, cost))
                return;

            // The main collider stays active until the response handler turns it off.
            ObjectFinder.Seek("rootview_MainCollider").SetActive(true);

            pktr.DecoUnlockRequest packet = default(pktr.DecoUnlockRequest);
            packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            packet.DecoSetId = arg_Sender.GetComponent<tag_Item>().m_setid;
            // The request carries the current transaction serial and the client's cash and coin
            // balances.
            packet.CurrentCash = UserInfoManager.prop_Cash;
            packet.CurrentCoin = UserInfoManager.prop_Coin;

            Undisposables.m_NetworkManager.Send<pktr.DecoUnlockRequest,
            pkt.DecoUnlockResponse>
            (packet, response_DecoUnlockResponse);
        });
        list_OnEndDelegate.Add(delegate() { });

        MessageBoxManager.ShowResourceConfirmBox((costtype.Equals("coin")) ? CostType.COIN : (costtype.Equals("cash")) ? CostType.CASH : CostType.NONE,
            TextConvertor.Load(1400),
            cost,
            list_OnEndDelegate);
    }

    public void response_DecoUnlockResponse(BinaryPacket<pkt.DecoUnlockResponse> packet)
    {
        // ** 로딩창 제거
        ObjectFinder.Seek("rootview_MainCollider").SetActive(false);

        Debug.Log("* DecoUnlockResponse : " + (pkt.DecoUnlockResponse.Result)packet.Data.ResultNumber);

        // A result of 0 is handled as success. Any other result is only logged.
        if (packet.Data.ResultNumber == 0)
        {
            // The server's new transaction serial is stored for the next request.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // Only the currency named in ChangedCurrency gets the new balance.
            bool is_cash = packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.CASH;
            bool is_coin = packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN;

            if (is_cash)
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
            if (is_coin)
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;

            UserInfoManager.Refresh();

            InventoryManager.m_listUnlock_DecoSet.Add(packet.Data.UnlockedDecoSetId);

            // ** 데코의 언락은 해당 페이지에서만 호출되기 때문에 셀에 대해서만 갱신해주면 된다.
            if (this.m_SelectedCell != null &&
               this.m_SelectedCell.GetComponent<view_Store_DecoSetUnit>() != null)
            {
                this.m_SelectedCell.GetComponent<view_Store_DecoSetUnit>().Refresh();
            }
            else
            {
                // 당 매칭이 아닌 경우는 다시
                this.m_Store.onclick_itemselector_Close();
                this.m_Store.Refresh();
                this.m_Store.m_view_ThemePopup.Refresh();
                this.m_Store.m_view_SetPopup.Refresh();
            }

            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1417)); // "구매가 완료되었습니다."
        }
        else
        {
            Debug.Log(String.Format("DecoUnlockResponse {0}", (pkt.DecoUnlockResponse.Result)packet.Data.ResultNumber));
        }
    }

    protected override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
    {
        if (arg_Real <= -1)
            return;

        base.UpdateCell(arg_This, arg_Wrap, arg_Real);

        for (int i = 0; i < 2; i++)
        {
            GameObject Cell = ObjectFinder.Seek(arg_This, "view_Deco", String.Format("view_Section_{0}", (1 + i)));
            // Row r, section i shows m_List_Uid[r*2+i]. The detail is set before the cell is
            // activated.
            if (arg_Real * 2 + i < m_RecordCount)
            {
                int stackNumber = arg_Real * 2 + i;
                Cell.GetComponent<view_Store_DecoSetUnit>().SetDetail(m_List_Uid[stackNumber], true);
                Cell.SetActive(true);
            }
            else
            {
                Cell.SetActive(false);
            }
        }
    }
    public void onconfirm_Purchase()
    {
        // Closes the store and switches to edit mode. The map editor then places the selected deco
        // uid with the FROM_STORE install type.
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().Hide();
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>().onclick_EditMode(true);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().
            InstallObject(Category.DECO, m_SelectedCell.GetComponent<tag_Item>().m_uid, InstallType.FROM_STORE);
    }

    private int GetRecordCount()
    {
        // ** 버튼의 상태를 읽어 Costtype을 정한다.
        bool coin = ObjectFinder.Seek(m_Options, "Coin", "Checker").activeSelf;
        bool star = ObjectFinder.Seek(m_Options, "Star", "Checker").activeSelf;

        // ** Eco
        bool[] ecos = new bool[4];
        for (int eco = 0; eco < 4; eco++)
            ecos[eco] = ObjectFinder.Seek(m_Options, String.Format("Eco_{0}", eco + 1), "Checker").activeSelf;

        // Each cached entry is rebuilt with its set cost type, keeping its eco flags. The filter
        // below relies on these cost types.
        for (int i = 0; i < m_List_AllUid.Count; i++)
        {
            // coin, star의 옵션을 비활성화하면 해결될 문제 
            int decoSetId = dbwrapper_DecoSet.GetDecoId(m_List_AllUid[i].m_Uid);
            CostType costType = dbwrapper_DecoSet.GetDecoSetCostType(m_List_AllUid[i].m_Uid);
            m_List_AllUid[i] = new DecoDetail(m_List_AllUid[i].m_Uid, costType, 0, 0, m_List_AllUid[i].m_EcoId, m_List_AllUid[i].m_EcoCount);
        }

        m_List_Uid = m_List_AllUid.FindAll(delegate(DecoDetail x)
                {
                    bool coincash = true;
                    bool eco = true;

                    CostType CoinStar = CostType.NONE;
                    if (coin)
                        CoinStar = CostType.COIN;
                    if (star)
                        CoinStar = CostType.CASH;

                    // The currency filter applies only when exactly one of Coin or Star is
                    // checked. Both checked or neither checked lets every entry pass. With only
                    // Coin checked, entries pass when m_Costtype & COIN is nonzero.
                    if (!coin && star || coin && !star)
                        coincash = ((x.m_Costtype & CoinStar) != 0) ? true : false;

                    // Every checked eco must be present in the entry. If Eco_1 and Eco_3 are
                    // checked, an entry with only eco 1 is dropped. With no eco checked, every
                    // entry passes.
                    for (int j = 0; j < ecos.Length; j++)
                    {
                        if (ecos[j] && !x.m_EcoId[j])
                        {
                            eco = false;
                            break;
                        }
                    }

                    return (coincash && eco);
                });

        return m_List_Uid.Count;
    }
}
