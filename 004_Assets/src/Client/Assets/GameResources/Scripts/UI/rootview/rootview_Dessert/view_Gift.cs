/*
 * Lists consumable items whose first reward grants house experience and lets the player feed one
 * to the current house through a server request. SettingData builds m_GiftList from the inventory
 * and the local ConsumableItem table, working out each item's experience amount. SetFilter copies
 * one of three groups into m_Data, sorted by amount, and points the UIWrapContent at CreateGift to
 * fill the rows. A row click sends the use request, and the response updates the inventory, the
 * row or the whole list, the house experience and the upgrade view. Active_Filter must run before
 * SettingData, SetFilter or OnEnable, because its first call runs Init, which creates both lists
 * and finds m_Scroll, m_Filter and m_Empty.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;

using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

using ShareLogic.GameLogic;	
/* ------------------------------------------
 * view_Gift
 * ------------------------------------------ */
public class view_Gift : MonoBehaviour
{
    #region Dessert
    /// <summary>
    /// One listed item. houseid comes from enable_mand_id, where 0 marks an item that filter_2
    /// groups as usable by any house. count is the number held, amount is the experience shown in
    /// the row, and uid is the ConsumableItem key, which CreateGift also uses as the row's name.
    /// </summary>
    private class Dessert
    {
        public int houseid;

        public int count;

        public int amount;

        public int uid;

        public string name;
    }
    #endregion
    /// <summary>
    /// Set by the first Active_Filter call so that Init runs only once.
    /// </summary>
    private bool m_Init;
    /// <summary>
    /// True from sending a use request until its response arrives; OnClick_ConsumableItem ignores
    /// clicks while it is set.
    /// </summary>
    private bool m_Using;
    private UIWrapContent m_Scroll;
    private AssetResourcePool m_ResourcePool;
	private House m_House;
    private GameObject m_Filter;
    private GameObject m_Empty;
    /// <summary>
    /// Every house-experience item in the inventory, before filtering.
    /// </summary>
    private List<Dessert> m_GiftList;
    /// <summary>
    /// The filtered, sorted subset; CreateGift indexes it by the absolute value of the wrap index.
    /// </summary>
    private List<Dessert> m_Data;
    void Init()
    {
        m_Scroll = ObjectFinder.Seek(base.gameObject, "[group_list]", "[list]").GetComponent<UIWrapContent>();
        m_Filter = ObjectFinder.Seek(base.gameObject, "[filter]");
        m_Empty = ObjectFinder.Seek(base.gameObject, "empty");
        m_ResourcePool = Undisposables.m_ResourcePool;
        m_GiftList = new List<Dessert>();
        m_Data = new List<Dessert>();
        // Starts every filter tab gray. A white img sprite marks the selected tab, and SettingData
        // reads that colour back to decide which filter to reapply.
        for (int i = 0; i < m_Filter.transform.childCount; i++)
        {
            ObjectFinder.Seek(m_Filter.transform.GetChild(i).gameObject, "Background").GetComponent<UISprite>().color = Color.gray;
            ObjectFinder.Seek(m_Filter.transform.GetChild(i).gameObject, "img").GetComponent<UISprite>().color = Color.gray;
        }
    }
	public void Open()
	{
		base.gameObject.SetActive(true);
	}
    void OnEnable()
    {
        // Scrolls back to the top each time the view is shown. This needs m_Scroll, so Init must
        // already have run.
        m_Scroll.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    public void OnClick_ConsumableItem(GameObject obj)
    {
        if (this.m_Using)
        {
            return;
        }
        // The row name is the item uid set by CreateGift; int.Parse throws if the name is not
        // numeric.
        int id = int.Parse(obj.name);
        int count_MultiUse = 0;
        SQLiteQuery querymulti = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", m_House.m_Info.HouseId), false, new string[] { "*" });
        querymulti.Step();
        count_MultiUse = querymulti.GetInteger("max_level");
        querymulti.Release();
        // Items are refused once the house reaches the max_level of its Houses row. For example,
        // with max_level 10 and Level 10, a warning sound and a toast play and nothing is sent.
        if (this.m_House.m_Info.Level >= count_MultiUse)
        {
            GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("3_FXS_ui_warning");
            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2108));
            return;
        }
        // The request is sent only when the clicked uid is found in the consumable inventory;
        // otherwise nothing happens and m_Using stays false.
        for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
        {
            if (InventoryManager.m_list_Consumable[i].Id == id)
            {
                // Set before sending so that repeated clicks are ignored until the response
                // handler clears it.
                this.m_Using = true;
                ConsumableItemUseHouseExpTypeRequest packet = new ConsumableItemUseHouseExpTypeRequest();
                packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                packet.HouseId = this.m_House.m_Info.HouseId;
                packet.CurrentConsumableItem = InventoryManager.m_list_Consumable[i];
                packet.HouseStorageSlotPosition = new UserStorageSlotPosition(VELROVIK.StorageTypes.HOUSE_MAP_STORAGE, this.m_House.m_Info.m_MapStorageSlotKey);
                Undisposables.m_NetworkManager.Send<ConsumableItemUseHouseExpTypeRequest, ConsumableItemUseHouseExpTypeResponse>(packet, new PacketParserObjectEx<BinaryPacket<ConsumableItemUseHouseExpTypeResponse>, PacketBinaryHeader, ConsumableItemUseHouseExpTypeResponse>.PacketHandler(this.response_ConsumableItemUseHouseExpTypeResponse));
                break;
            }
        }
    }
    /// <summary>
    /// Highlights the clicked tab, rebuilds m_Data for it and scrolls back to the top; the tab
    /// object's name selects the filter.
    /// </summary>
    public void OnClick_Filter(GameObject obj)
    {
        Active_Filter(obj.name);
        SetFilter(obj.name);
        m_Scroll.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    private void response_ConsumableItemUseHouseExpTypeResponse(BinaryPacket<ConsumableItemUseHouseExpTypeResponse> packet)
    {
        DebugHelper.Log(packet.Data.ResultNumber.ToString());
        // Cleared whatever the result, so the player can try again after a failure.
        this.m_Using = false;
        if ((ConsumableItemUseHouseExpTypeResponse.Result)packet.Data.ResultNumber == ConsumableItemUseHouseExpTypeResponse.Result.Success)
        {
            // Stores the serial returned by the server for the next request.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            //음성 재생


            GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("4_FXS_onFever");
            for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
            {
                if (InventoryManager.m_list_Consumable[i].Id == packet.Data.ConsumableItemConsumUnit.UsedConsumableItem.Id)
                {
                    UserItem target = packet.Data.ConsumableItemConsumUnit.UsedConsumableItem;
                    // The held count is read before RemoveItem, so it reflects the amount before
                    // this use.
                    int count = InventoryManager.m_list_Consumable[i].Count;
                    InventoryManager.RemoveItem(ItemCategory.CONSUMABLE, target.Id, target.Count);
                    // When exactly one was held, the item is gone, so the whole list is rebuilt
                    // and reset. Otherwise only the visible row's count label changes; for
                    // example, 5 held and 1 used shows 4.
                    if (count == 1)
                    {
                        SettingData(this.m_House, InventoryManager.m_list_Consumable);
                        m_Scroll.transform.parent.GetComponent<UIScrollView>().ResetPosition();
                    }
                    else
                    {
                        for (int j = 0; j < m_Scroll.transform.childCount; j++)
                        {
                            if (InventoryManager.m_list_Consumable[i].Id == int.Parse(m_Scroll.transform.GetChild(j).name))
                            {
                                UILabel value = ObjectFinder.Seek(m_Scroll.transform.GetChild(j).gameObject, "[group_icon]", "[value]", "lbl_value").GetComponent<UILabel>();
                                value.text = string.Format("{0}", count - target.Count);
                                break;
                            }
                        }
                    }
                    break;
                }
            }
            rootview_Upgrade upgrade = RootviewDictionary.Upgrade;
            // Applies the experience gain to m_House.
            InventoryManager.AddItem(packet.Data.HouseIncreaseExp, this.m_House);
            // On a level change, quests and talks are refreshed and the upgrade view shows the
            // level-up reward: an item unless the reward type is NONE, in which case a currency.
            // Without a level change the upgrade view only refreshes.
            if (packet.Data.HouseIncreaseExp.IsChangedLevel == true)
            {
                model_NormalQuest.RefreshQuest(true);
                MandTalkManager.Refresh();
                if (packet.Data.HouseIncreaseExp.HouseLevelupReward.AcquireRewardSlot.RewardType != VELROVIK.RewardTypes.NONE)
                {
                    upgrade.ShowRewardItem(packet);
                }
                else
                {
                    upgrade.ShowRewardCurrency(packet);
                }                
            }
            else
            {
                upgrade.Refresh();
            }
            // Plays the effect at the main camera's local x and y position.
            Transform cam = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").transform;
            Vector2 pos = new Vector2(cam.localPosition.x, cam.localPosition.y);
            VFXManager.PlayFXUI(VFXType.DESIRE_COMPLETE, pos, "Movable");            
        }
        else
        {
            DebugHelper.Log(packet.Data.ResultNumber.ToString());
        }
    }
    /// <summary>
    /// Needs Init to have run, because m_GiftList and m_Filter come from it. Only items whose
    /// reward_1 text contains "HouseExp" are kept.
    /// </summary>
    public void SettingData(House house, List<UserItem> data)
    {
        this.m_House = house;
        if (m_GiftList.Count != 0)
        {
            this.m_GiftList.Clear();
        }
        for (int i = 0; i < data.Count; i++)
        {
            SQLiteQuery info = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", string.Format("uid={0}", data[i].Id), false, new string[] { "*" });
            info.Step();
            if (info.GetString("reward_1").Contains("HouseExp"))
            {
                Dessert newDessert = new Dessert();
                newDessert.uid = info.GetInteger("uid");
                newDessert.houseid = info.GetInteger("enable_mand_id");
                newDessert.count = data[i].Count;
                newDessert.name = info.GetString("name");
                int houseClass = dbwrapper_House.GetHouseClass(this.m_House.m_Info.HouseId);
                int giftHouseClass = dbwrapper_House.GetHouseClass(newDessert.houseid);
                // Items for this house or for any house (enable_mand_id 0) show the raw reward
                // amount. Items for another house are scaled by CalculateDessertExp, using the
                // normal percent when that house's class is 1 and the rare percent otherwise.
                if (this.m_House.m_Info.HouseId == info.GetInteger("enable_mand_id")
                 || info.GetInteger("enable_mand_id") == 0)
                {
                    // The amount is every digit of the second comma-separated part, or of the
                    // first part when there is no comma. For example, "HouseExp,150" gives 150.
                    // Int32.Parse throws if no digits remain.
                    string[] reward = info.GetString("reward_1").Split(',');
                    int amount;
                    if (reward.Length > 1)
                    {
                        amount = Int32.Parse((System.Text.RegularExpressions.Regex.Replace(reward[1], @"\D", string.Empty)));
                    }
                    else
                    {
                        amount = Int32.Parse((System.Text.RegularExpressions.Regex.Replace(reward[0], @"\D", string.Empty)));
                    }
                    newDessert.amount = amount;
                }
                else
                {
                    string[] reward = info.GetString("reward_1").Split(',');
                    int amount;
                    if (reward.Length > 1)
                    {
                        amount = Int32.Parse((System.Text.RegularExpressions.Regex.Replace(reward[1], @"\D", string.Empty)));
                    }
                    else
                    {
                        amount = Int32.Parse((System.Text.RegularExpressions.Regex.Replace(reward[0], @"\D", string.Empty)));
                    }
                    newDessert.amount = GeneralLogic.CalculateDessertExp(amount, (giftHouseClass == 1 ? GameSettings.dessert_normal_percent : GameSettings.dessert_rare_percent));                    
                }
                this.m_GiftList.Add(newDessert);
                newDessert = null;
            }
            info.Release();
        }
        // Reapplies the filter of the tab whose img is white, so the visible list matches the new
        // data; if no tab is white, m_Data is left as it was. The filter_1 tab icon is set to the
        // current house's mandrake face.
        for (int i = 0; i < m_Filter.transform.childCount; i++)
        {
            UISprite sprite = ObjectFinder.Seek(m_Filter.transform.GetChild(i).gameObject, "img").GetComponent<UISprite>();
            if (sprite.color == Color.white)
            {
                SetFilter(m_Filter.transform.GetChild(i).name);
            }
            if (m_Filter.transform.GetChild(i).name.Equals("filter_1"))
            {
                m_ResourcePool.SetSprite(sprite, AssetResourcePool.AtlasType.MAND_FACE, m_House.MandrakeID);
            }
        }
    }
    public void Active_Filter(string str)
    {
        // The first call runs Init, which makes this the entry point that the other methods depend
        // on.
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }
        // The selected tab turns white and all others turn gray; the selection exists only in
        // these colours.
        for (int i = 0; i < m_Filter.transform.childCount; i++)
        {
            if (str.Equals(m_Filter.transform.GetChild(i).name))
            {
                ObjectFinder.Seek(m_Filter.transform.GetChild(i).gameObject, "Background").GetComponent<UISprite>().color = Color.white;
                ObjectFinder.Seek(m_Filter.transform.GetChild(i).gameObject, "img").GetComponent<UISprite>().color = Color.white;
            }
            else
            {
                ObjectFinder.Seek(m_Filter.transform.GetChild(i).gameObject, "Background").GetComponent<UISprite>().color = Color.gray;
                ObjectFinder.Seek(m_Filter.transform.GetChild(i).gameObject, "img").GetComponent<UISprite>().color = Color.gray;
            }
        }
    }
    public void SetFilter(string str)
    {
        // filter_1 keeps items for the current house, filter_2 keeps items with houseid 0, and
        // filter_3 keeps items for other houses. Any other name leaves m_Data empty and shows the
        // empty state.
        m_Data.Clear();
        switch (str)
        {
            case "filter_1":
                for (int i = 0; i < this.m_GiftList.Count; i++)
                {
                    if (this.m_GiftList[i].houseid == this.m_House.m_Info.HouseId)
                    {
                        this.m_Data.Add(this.m_GiftList[i]);
                    }
                }
                break;
            case "filter_2":
                for (int i = 0; i < this.m_GiftList.Count; i++)
                {
                    if (this.m_GiftList[i].houseid == 0)
                    {
                        this.m_Data.Add(this.m_GiftList[i]);
                    }
                }
                break;
            case "filter_3":
                for (int i = 0; i < this.m_GiftList.Count; i++)
                {
                    if (this.m_GiftList[i].houseid != this.m_House.m_Info.HouseId && this.m_GiftList[i].houseid != 0)
                    {
                        this.m_Data.Add(this.m_GiftList[i]);
                    }
                }
                break;
        }
        if (m_Data.Count == 0)
        {
            m_Scroll.gameObject.SetActive(false);
            m_Empty.SetActive(true);
        }
        else
        {
            m_Scroll.gameObject.SetActive(true);
            m_Empty.SetActive(false);

            // Sorted by amount, largest first. List.Sort is not stable, so items with equal
            // amounts may appear in any order.
            m_Data.Sort((Dessert s1, Dessert s2) => {return s2.amount.CompareTo(s1.amount);});
            // Counts entries whose enable_mand_id is not NULL, then raises a count of 0 or 1 by
            // one. minIndex is set to -(count - 1), so the wrap content uses indices 0 down to
            // minIndex. For example, with 3 entries minIndex is -2, and CreateGift maps indices 0,
            // -1 and -2 to m_Data[0], [1] and [2].
            int count = 0;
            for(int i =0; i < m_Data.Count; i++)
            {
                SQLiteQuery info = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", string.Format("uid={0}", m_Data[i].uid), false, new string[] { "*" });
                info.Step();
                if (!info.IsNULL("enable_mand_id"))
                {
                    count++;
                }
                info.Release();
            }
            if (count <= 1)
            {
                count++;
            }
            m_Scroll.minIndex = -(count - 1);
            m_Scroll.onInitializeItem = CreateGift;
            m_Scroll.ResetChildPositions();
        }
    }
    /// <summary>
    /// Called by UIWrapContent for each row it positions. The row stays hidden unless its index is
    /// within m_Data and the item's enable_mand_id is not NULL.
    /// </summary>
    private void CreateGift(GameObject arg_This, int wrapIndex, int realIndex)
    {
        // The wrap content passes indices of zero or less, so the sign is dropped to index m_Data.
        int realindex = realIndex;
        if (realindex < 0)
        {
            realindex = -realindex;
        }
        arg_This.SetActive(false);
        if (realindex < m_Data.Count)
        {
            SQLiteQuery info = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", string.Format("uid={0}", m_Data[realindex].uid), false, new string[] { "*" });
            info.Step();
            if (!info.IsNULL("enable_mand_id"))
            {
                UISprite icon = ObjectFinder.Seek(arg_This, "[group_icon]", "img_mandface").GetComponent<UISprite>();
                icon.gameObject.SetActive(false);
                arg_This.SetActive(true);
                if (info.GetInteger("enable_mand_id") == 0)
                {
                    // The row is named with the uid so that OnClick_ConsumableItem can parse it
                    // back.
                    arg_This.name = this.m_Data[realindex].uid.ToString();
                    ObjectFinder.Seek(arg_This, "lbl_item_name").GetComponent<UILabel>().text = info.GetString("name");
                    string[] atlas = info.GetString("image").Split('_');
                    m_ResourcePool.SetSprite(ObjectFinder.Seek(arg_This, "[group_icon]", "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, m_Data[realindex].uid);                    
                    ObjectFinder.Seek(arg_This, "[group_icon]", "[value]", "lbl_value").GetComponent<UILabel>().text = this.m_Data[realindex].count.ToString();
                    ObjectFinder.Seek(arg_This, "[group_exp]", "lbl_value").GetComponent<UILabel>().text = m_Data[realindex].amount.ToString();
                }
                else
                {
                    string[] reward = info.GetString("reward_1").Split(',');
                    arg_This.name = m_Data[realindex].uid.ToString();
                    ObjectFinder.Seek(arg_This, "lbl_item_name").GetComponent<UILabel>().text = info.GetString("name");
                    string[] atlas = info.GetString("image").Split('_');
                    m_ResourcePool.SetSprite(ObjectFinder.Seek(arg_This, "[group_icon]", "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, m_Data[realindex].uid);
                    ObjectFinder.Seek(arg_This, "[group_icon]", "[value]", "lbl_value").GetComponent<UILabel>().text = m_Data[realindex].count.ToString();                    
                    ObjectFinder.Seek(arg_This, "[group_exp]", "lbl_value").GetComponent<UILabel>().text = m_Data[realindex].amount.ToString();              
                    // For items tied to a specific house, the mandrake face of that house is shown
                    // only when the first underscore-separated part of the image name is
                    // "specificexp".
                    if (atlas[0] == "specificexp")
                    {
                        m_ResourcePool.SetSprite(icon, AssetResourcePool.AtlasType.MAND_FACE, dbwrapper_House.GetMandrakeId(info.GetInteger("enable_mand_id")));
                        icon.gameObject.SetActive(true);
                    }
                }
            }
            info.Release();
        }
        else
        {
            arg_This.SetActive(false);
        }
    }
}
