/*
 * Presents a finished treasure's rewards and claims them from the server. Show stores the
 * TreasureInfo, draws its thumbnail, title and up to four non-empty rewards, and registers Hide
 * with the Escape-key closer. Onpopup_RetrieveExplore turns the same rewards into storage slots,
 * checks inventory room and sends the completion request. On success the response handler applies
 * the result to inventory, user info, treasure state and the tavern count, then hides the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class view_TreasureComplete : MonoBehaviour
{
    private AssetResourcePool m_ResourcePool;
    /// <summary>
    /// Set by Show and read later by the retrieve request and its response, so Show must come
    /// first.
    /// </summary>
    private TreasureInfo m_Info;

    private rootview_Methods m_Achievement;

    /// <summary>
    /// Lets Show initialize lazily on first use.
    /// </summary>
    private bool m_Initialized;

    public void Initialize()
    {
        m_Initialized = true;
        m_ResourcePool = Undisposables.m_ResourcePool;
        m_Achievement = ObjectFinder.Seek(GameObject.Find("Tools"), new string[] { "Rootview_Methods" }).GetComponent<rootview_Methods>();
    }

    public void Show(TreasureInfo arg_Info)
    {
        ESCWindowCloser.Register(this.gameObject, new ESCWindowCloser.OnEscKeyDown(Hide));

        if (m_Initialized == false)
        {
            Initialize();
        }

        m_Info = arg_Info;

        UISprite a_Thumbnail = ObjectFinder.Seek(gameObject, new string[] { "img_area" }).GetComponent<UISprite>();
        m_ResourcePool.SetSprite(a_Thumbnail, AssetResourcePool.AtlasType.TREASURE_IMG, m_Info.m_Uid);

        gameObject.SetActive(true);

        SetTitle();
        SetItem();
    }

    public void Hide()
    {
        // A new delegate to the same method on this instance compares equal to the one registered
        // in Show, so this removes that registration.
        ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(Hide));

        gameObject.SetActive(false);
    }

    private void SetTitle()
    {
        UILabel a_TitleLabel = ObjectFinder.Seek(gameObject, new string[] { "[group_title]", "lbl_desc" }).GetComponent<UILabel>();
        a_TitleLabel.text = m_Info.m_Title;
    }

    private void SetItem()
    {
        Transform a_ItemList = ObjectFinder.Seek(gameObject, new string[] { "[group_reward]", "[reward_list]" }).transform;

        List<TreasureEventInfo> a_Result = new List<TreasureEventInfo>();

        for (int i = 0; i < m_Info.m_list_EventResult.Count; ++i)
        {
            // Rewards of type NONE are empty slots and are neither shown nor sent.
            if (m_Info.m_list_EventResult[i].m_ItemType != VELROVIK.RewardTypes.NONE)
            {
                a_Result.Add(m_Info.m_list_EventResult[i]);
            }
        }

        // Centres up to four cells spaced 100 apart on zero: one item sits at 0, two at -50 and
        // 50, four at -150 through 150.
        float a_StartPos = (-150 + (50 * (4 - a_Result.Count)));

        // Exactly four child cells are expected. Cells past the reward count are hidden, and only
        // the first four rewards can appear.
        for (int i = 0; i < 4; i++)
        {
            GameObject a_Cell = a_ItemList.GetChild(i).gameObject;
            a_Cell.transform.localPosition = new Vector2(a_StartPos + (100 * i), 0);
            a_Cell.SetActive(i < a_Result.Count);

            if (i < a_Result.Count)
            {
                UISprite a_Icon = a_Cell.transform.Find("img_item_icon").GetComponent<UISprite>();
                m_ResourcePool.SetSprite(a_Icon, a_Result[i].m_ItemType, a_Result[i].m_ItemUid);

                UILabel a_Count = a_Cell.transform.Find("[value]").Find("lbl_value").GetComponent<UILabel>();
                a_Count.text = a_Result[i].m_ItemCount.ToString();
            }
        }
    }

    public void Onpopup_RetrieveExplore()
    {
        VELROVIK.ClientServerPacket.ToServer.TreasureCompleteRequest a_Request = new VELROVIK.ClientServerPacket.ToServer.TreasureCompleteRequest();

        // The current transaction serial goes with the request and is replaced from a successful
        // response.
        a_Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        a_Request.TreasureId = m_Info.m_Uid;

        List<VELROVIK.ShareDataFormat.UserStorageSlot> a_RewardStorageSlotList = new List<VELROVIK.ShareDataFormat.UserStorageSlot>();
        for (int i = 0; i < m_Info.m_list_EventResult.Count; ++i)
        {
            Debug.Log(string.Format("Onpopup_RetrieveExplore {0}, id {1}, count {2}", 
                m_Info.m_list_EventResult[i].m_ItemType, 
                m_Info.m_list_EventResult[i].m_ItemUid, 
                m_Info.m_list_EventResult[i].m_ItemCount));

            if (m_Info.m_list_EventResult[i].m_ItemType == VELROVIK.RewardTypes.NONE)
                continue;

            VELROVIK.ShareDataFormat.UserStorageSlot a_Slot = new VELROVIK.ShareDataFormat.UserStorageSlot();
            a_Slot.StorageType = VELROVIK.CustomEnumFunction.GetStorageSlotType(m_Info.m_list_EventResult[i].m_ItemType);
            a_Slot.StorageSlotKey = m_Info.m_list_EventResult[i].m_SlotKey;
            a_Slot.Id = m_Info.m_list_EventResult[i].m_ItemUid;
            a_Slot.Count = m_Info.m_list_EventResult[i].m_ItemCount;

            a_RewardStorageSlotList.Add(a_Slot);
        }

        // If the rewards do not fit the inventory, nothing is sent and the window stays open.
        if (InventoryManager.CheckRewardInventoryAvailable(a_RewardStorageSlotList) == false)
        {
            return;
        }

        a_Request.AcquireRewardStorageSlotList = a_RewardStorageSlotList;

        Undisposables.m_NetworkManager.Send(a_Request, new SyleRen.Network.PacketParserObjectEx<SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TreasureCompleteResponse>, SyleRen.Network.Packet.Headers.PacketBinaryHeader, VELROVIK.ClientServerPacket.ToClient.TreasureCompleteResponse>.PacketHandler(response_TreasureCompleteResponse));

        Debug.Log("* TreasureCompleteRequest sent *");
    }

    public void response_TreasureCompleteResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TreasureCompleteResponse> packet)
    {
        Debug.Log("* TreasureCompleteResponse : " + (VELROVIK.ClientServerPacket.ToClient.TreasureCompleteResponse.Result)packet.Data.ResultNumber);

        // Result 0 is success; any other result is only logged and the window stays open.
        if (packet.Data.ResultNumber == 0)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Complete_treasure");

            //@Accomplishment
            if (SNSLoginInfo.m_BenderType == VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT)
                UnityEngine.Social.ReportProgress("achievement_advanced_town_manager", 100.0f, null);

            // Stores the server's new serial for the next request.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            Tavern a_Tavern = ObjectFinder.Seek(GameObject.Find("Buildings"), new string[] { "Tavern" }).GetComponent<Tavern>();

            m_Achievement.IsNew("treasure");

            // Each reward slot returned by the server is added to the inventory before user info
            // is refreshed.
            for (int i = 0; i < packet.Data.RewardUnitList.Count; i++)
            {
                InventoryManager.AddItem(packet.Data.RewardUnitList[i].AcquireRewardSlot);
            }

            UserInfoManager.Refresh();

            // The treasure is updated before the root view refresh that follows.
            m_Info.RetrieveExplore();

            RootviewDictionary.Treasure.Refresh();

            UserInfoManager.m_TreasureCount++;

            //post auto treasure을 위해.
            a_Tavern.m_Complete_TreasureCount--;

            NewManager.SetNewIcon(NewManager.Type.TREASURE_COMPLETE, false);

            Hide();
        }
        else
        {
            Debug.Log("TreasureCompleteResponse " + (VELROVIK.ClientServerPacket.ToClient.TreasureCompleteResponse.Result)packet.Data.ResultNumber);
        }

    }
}
