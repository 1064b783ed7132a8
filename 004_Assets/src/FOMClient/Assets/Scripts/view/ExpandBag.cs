/*
 * Runs the resource-bag expansion dialog. Awake caches the gap, capacity and price labels, and
 * Open fills them from the BagExpansionCost rows for the current and next level. The expand button
 * checks cash against the shown price and either offers the cash shop or sends an upgrade request.
 * On a successful response the shared inventory and currency state is updated, the bag and
 * user-info views are refreshed and the dialog closes.
 */
using UnityEngine;

using SyleRen;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

using VELROVIK;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

using System.Collections.Generic;

public class view_ExpandBag : MonoBehaviour
{
    UILabel m_GapCount;
    UILabel m_AfterCount;
    UILabel m_ExpandPrice;

    void Awake()
    {
        m_GapCount = ObjectFinder.Seek(gameObject, "[group_added_point]", "lbl_value").GetComponent<UILabel>();
        m_AfterCount = ObjectFinder.Seek(gameObject, "lbl_after").GetComponent<UILabel>();
        m_ExpandPrice = ObjectFinder.Seek(gameObject, "btn_Sale", "lbl_Price").GetComponent<UILabel>();
    }

    //拡張前の容量を渡す
    public void Open()
    {
        // Close removes this registration, so every Open needs a matching Close.
        ESCWindowCloser.Register(gameObject, Close, false);

        SQLiteQuery prevDB = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BagExpansionCost", string.Format("level='{0}'", InventoryManager.m_bagExpansionCurrLevel), false, new string[] { "*" });
        prevDB.Step();

        //現在の最大容量取得
        int prev = prevDB.GetInteger("currentslot");

        //次の拡張データ取得
        SQLiteQuery itr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BagExpansionCost", string.Format("level='{0}'", InventoryManager.m_bagExpansionCurrLevel + 1), false, new string[] { "*" });
        itr.Step();

        // Text 1512 is a format string that receives the slot gap as {0}.
        m_GapCount.text = string.Format(TextConvertor.Load(1512), itr.GetInteger("currentslot") - prev);

        //拡張後の最大容量取得
        m_AfterCount.text = itr.GetInteger("currentslot").ToString();

        //値段代入
        m_ExpandPrice.text = itr.GetInteger("cost").ToString();

        itr.Release();
    }

    public void Close()
    {
        ESCWindowCloser.Remove(Close);

        gameObject.SetActive(false);
    }

    //拡張ボタン
    public void OnClick_ExpandBag()
    {
        //お金が足りるかチェック
        if(UserInfoManager.prop_Cash < int.Parse(m_ExpandPrice.text))
        {
            List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();
            // The first delegate opens the cash shop on the STAR tab; the second does nothing.
            list.Add(() => {
                rootview_Cashshop shop = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Cashshop").GetComponent<rootview_Cashshop>();
                shop.ChangeTab(CashCategory.STAR);
                shop.Show();   
            });
            list.Add(() => { });
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(38),list);
            return;
        }

        //拡張リクエスト
        ResourceInventoryUpgradeRequest response = new ResourceInventoryUpgradeRequest();

        // The request carries the client's current serial, balances and level, and the response
        // returns the next serial.
        response.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        response.CurrentCash = UserInfoManager.prop_Cash;
        response.CurrentCoin = UserInfoManager.prop_Coin;
        response.CurrentResourceInventoryLevel = InventoryManager.m_bagExpansionCurrLevel;

        Undisposables.m_NetworkManager.Send<ResourceInventoryUpgradeRequest, ResourceInventoryUpgradeResponse>(
            response, response_InventoryUpgradeResponse);
    }

    private void response_InventoryUpgradeResponse(BinaryPacket<ResourceInventoryUpgradeResponse> packet)
    {
        // On failure the result is only logged, and the dialog and all state stay as they were.
        if(packet.Data.ResultNumber == (int)ResourceInventoryUpgradeResponse.Result.RESULT_SUCCESS)
        {
            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1518));

            //トランザクションシリアル
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            //現在レベル
            InventoryManager.m_bagExpansionCurrLevel = packet.Data.ResourceInventoryLevel;
            //最大容量
            InventoryManager.m_Bag_MaxItemCount = packet.Data.MaxResourceItemCountCapacity;
            //お金
            if(packet.Data.ChangedCurrency.CostType == CostTypes.COIN)
            {
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
            }
            else
            {
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
            }
            
            //リソースバッグのメイン再読み込み
            ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Bag(Clone)").GetComponent<rootview_Bag>().MainReset();

            //ストーン再読み込み
            ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo>().Refresh();

            // Close also removes the ESC registration made in Open.
            Close();
        }
        else
        {
            Debug.Log((ResourceInventoryUpgradeResponse.Result)packet.Data.ResultNumber);
        }
    }
}
