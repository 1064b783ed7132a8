/*
 * Runs the friend-search panel, which lists other users ten per page. Init caches child widgets
 * and shared scene objects and must run before anything else. Open hides the panel and requests a
 * nominated list, and OnClick_Find requests a nickname search. Either response replaces
 * m_SearchList, resets to the first page and redraws. CreateFriends names each visible row after
 * its list index, and the visit, ask and detail handlers parse that name back to find their entry.
 * A visit hands the list and index to MakeCity_Friend and closes the root view once the town data
 * arrives.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using SyleRen.Network.Packet;
using ShareLogic;
using System;
using System.Collections.Generic;
using UI.Tools;
using UnityEngine;

public class view_find : MonoBehaviour
{
    private GameObject m_List;
    private UIInput m_Input;
    private UILabel m_InputText;
    /// <summary>
    /// Parent of the row slots. CreateFriends reads its first ten children by position, so it needs
    /// at least ten.
    /// </summary>
    private GameObject m_wcontent_This;
    /// <summary>
    /// Found in Init by climbing exactly three parents from this object, so this panel must sit at
    /// that depth under the rootview_Friends object.
    /// </summary>
    private rootview_Friends m_Rootview;
    private UIScrollView m_ScrollView;
    private MakeCity_Friend m_CityFriend;
    private AssetBundleManager m_AssetManager;
    private GameObject m_Empty;
    private GameObject m_Group_page;
    private cam_Main m_MainCamera;
    [HideInInspector]
    public UILabel m_FriendsCount;
    /// <summary>
    /// Replaced as a whole by each list or search response. OnClick_Visit passes this same
    /// reference to m_CityFriend.
    /// </summary>
    private List<UserFriendSearchList> m_SearchList = new List<UserFriendSearchList>();
    /// <summary>
    /// Zero-based index of the page being shown. The page number given to the root view is m_Sink +
    /// 1, and each page covers entries m_Sink*10 to m_Sink*10+9.
    /// </summary>
    private int m_Sink;
    /// <summary>
    /// False while showing the nominated list and true after a nickname search. CreateFriends uses
    /// it to show or hide each row's [group_osusume] marker, and Open resets it.
    /// </summary>
    private bool m_Search;
    /// <summary>
    /// Index of the entry whose friend request is in flight, so the response can remove that same
    /// entry. It is -1 when no request is pending.
    /// </summary>
    private int m_SuccessNum = -1;
    private AssetResourcePool m_ResourcePool;
    public void Init()
    {
        m_MainCamera = ObjectFinder.Seek(GameObject.Find("Cameras"), new string[]{
            "cam_Main"
        }).GetComponent<cam_Main>();
        m_List = ObjectFinder.Seek(base.gameObject, new string[]{
            "[group_list]"
        });
        m_Input = ObjectFinder.Seek(base.gameObject, new string[]{
            "[group_search]",
            "[group_input]"
        }).GetComponent<UIInput>();
        m_AssetManager = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
        m_wcontent_This = ObjectFinder.Seek(base.gameObject, new string[]{
            "[group_list]",
            "contents"
        });
        m_Rootview = base.gameObject.transform.parent.parent.parent.GetComponent<rootview_Friends>();
        m_ScrollView = m_List.GetComponent<UIScrollView>();
        m_InputText = ObjectFinder.Seek(m_Input.gameObject, new string[]{
            "lbl_input"
        }).GetComponent<UILabel>();
        m_Empty = ObjectFinder.Seek(base.gameObject, new string[]{
            "[group_list_empty]"
        });
        m_Group_page = ObjectFinder.Seek(base.gameObject, new string[]{
            "[group_page]"
        });
        m_FriendsCount = ObjectFinder.Seek(m_Group_page, new string[]{
            "lbl_value"
        }).GetComponent<UILabel>();
        m_CityFriend = ObjectFinder.Seek(GameObject.Find("Undisposables"), new string[]{
            "MakeCity_Friend"
        }).GetComponent<MakeCity_Friend>();
        this.m_ResourcePool = Undisposables.m_ResourcePool;
    }

    public void Open()
    {
        m_Empty.SetActive(false);
        m_Input.value = string.Empty;
        m_ScrollView.SetDragAmount(0, 0, false);
        m_InputText.text = TextConvertor.Load(2712);
        // The panel stays hidden until the nominated-list response turns it back on. If that
        // response fails, or arrives while the root view is on another tab, the panel stays
        // hidden.
        base.gameObject.SetActive(false);
        m_Search = false;
        var friendUserSearchNominationRequest = default(FriendUserSearchNominationRequest);
        friendUserSearchNominationRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Undisposables.m_NetworkManager.HttpSend<FriendUserSearchNominationRequest, VELROVIK.ClientServerPacket.ToClient.FriendUserSearchNominationResponse>("FriendSearchNominationList", friendUserSearchNominationRequest, new FOMHttpRequester.CompleteResponse<VELROVIK.ClientServerPacket.ToClient.FriendUserSearchNominationResponse>(this.response_FriendUserSearchNominationResponse));
    }

    public void OnClick_Previous()
    {
        // Same as m_Sink > 0, so nothing happens on the first page.
        if (m_Sink + 1 > 1)
        {
            m_Sink--;
            // The page count is Count/10 rounded up. For example, 25 entries gives 2 + 1 = 3 pages
            // and 20 entries gives exactly 2.
            if (m_SearchList.Count % 10 == 0)
            {
                m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10);
            }
            else
            {
                m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10 + 1);
            }
            CreateFriends();
        }
    }

    public void OnClick_Next()
    {
        // num is the total page count, as in OnClick_Previous. With 25 entries num is 3, so Next
        // works from pages 0 and 1 and stops on page 2. An empty list gives 0, so Next does
        // nothing.
        var num = 0;
        if (m_SearchList.Count % 10 == 0)
        {
            num = m_SearchList.Count / 10;
        }
        else
        {
            num = m_SearchList.Count / 10 + 1;
        }
        if (m_Sink + 1 < num)
        {
            m_Sink++;
            if (m_SearchList.Count % 10 == 0)
            {
                m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10);
            }
            else
            {
                m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10 + 1);
            }
            CreateFriends();
        }
    }

    public void OnClick_Find()
    {
        // Accepts nicknames of 2 to 8 characters inclusive. Any other length shows a message and
        // sends no request.
        if (m_Input.value.Length < 2 || m_Input.value.Length > 8)
        {
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2765));
        }
        else
        {
            // Set before the request so the redraw after the response hides the nominated-list
            // marker. It stays true until Open runs again.
            m_Search = true;
            m_ScrollView.SetDragAmount(0, 0, false);
            if (m_Input.value != null && m_Input.value != string.Empty)
            {
                var friendUserSearchRequest = default(VELROVIK.ClientServerPacket.ToServer.FriendUserSearchRequest);
                friendUserSearchRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                friendUserSearchRequest.SerachNickName = m_Input.value;
                Undisposables.m_NetworkManager.HttpSend<VELROVIK.ClientServerPacket.ToServer.FriendUserSearchRequest, VELROVIK.ClientServerPacket.ToClient.FriendUserSearchResponse>("FriendSearchList", friendUserSearchRequest, new FOMHttpRequester.CompleteResponse<VELROVIK.ClientServerPacket.ToClient.FriendUserSearchResponse>(this.response_FriendUserSearchResponse));
            }
        }
    }

    public void OnClick_Visit(GameObject obj)
    {
        // Row names are list indices set by CreateFriends. On page 2 (m_Sink 1), the fourth row is
        // named "13".
        var index = int.Parse(obj.name);
        var friendUserTownInfoRequest = default(VELROVIK.ClientServerPacket.ToServer.FriendUserTownInfoRequest);
        friendUserTownInfoRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        friendUserTownInfoRequest.FriendUserKey = m_SearchList[index].FriendUserKey;
        // Passes the list by reference, so m_CityFriend sees this panel's later changes to it, and
        // the reverse is also true.
        m_CityFriend.m_SearchFriendsList = m_SearchList;
        // Turns the main camera's stand objects off while the visit loads. The failure branch of
        // the town response turns them back on.
        m_MainCamera.StandActiveObject(false);
        m_CityFriend.m_FriendInvite = true;
        // Of the three friend lists on m_CityFriend, only the search list is left set. The hope
        // list is cleared before its reference is dropped.
        if (m_CityFriend.m_HopeFriendsList != null)
        {
            m_CityFriend.m_HopeFriendsList.Clear();
            m_CityFriend.m_HopeFriendsList = null;
        }
        if (m_CityFriend.m_MyFriendsList != null)
        {
            m_CityFriend.m_MyFriendsList = null;
        }
        m_CityFriend.m_SinkNum = index;
        m_CityFriend.m_MyFriend = false;
        // The town data arrives in response_FriendUserTownInfoResponse. m_SinkNum has already been
        // set to the row's absolute list index, not its page.
        Undisposables.m_NetworkManager.HttpSend<VELROVIK.ClientServerPacket.ToServer.FriendUserTownInfoRequest, VELROVIK.ClientServerPacket.ToClient.FriendUserTownInfoResponse>("FriendTownList_V1", friendUserTownInfoRequest, new FOMHttpRequester.CompleteResponse<VELROVIK.ClientServerPacket.ToClient.FriendUserTownInfoResponse>(this.response_FriendUserTownInfoResponse));
    }

    public void OnClick_Ask(GameObject obj)
    {
        // Saved in a field because the response must know which entry to remove.
        m_SuccessNum = int.Parse(obj.name);
        var friendUserHopeRequest = default(VELROVIK.ClientServerPacket.ToServer.FriendUserHopeRequest);
        friendUserHopeRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        friendUserHopeRequest.HopeUserKey = m_SearchList[m_SuccessNum].FriendUserKey;
        // Goes through Send with a packet handler instead of HttpSend, so the reply arrives
        // wrapped in a BinaryPacket and is read through its Data.
        Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.FriendUserHopeRequest, VELROVIK.ClientServerPacket.ToClient.FriendUserHopeResponse>(friendUserHopeRequest, new SyleRen.Network.PacketParserObjectEx<BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FriendUserHopeResponse>, SyleRen.Network.Packet.Headers.PacketBinaryHeader, VELROVIK.ClientServerPacket.ToClient.FriendUserHopeResponse>.PacketHandler(this.response_FriendUserHopeResponse));
    }

    public void OnClick_Detail(GameObject obj)
    {
        var index = int.Parse(obj.name);
        m_Rootview.m_Detail.OpenFriendDetail(m_SearchList[index]);
    }

    private void response_FriendUserTownInfoResponse(VELROVIK.ClientServerPacket.ToClient.FriendUserTownInfoResponse packet)
    {
        // A ResultNumber of 0 means success. Any other value undoes the visit setup made in
        // OnClick_Visit.
        if (packet.ResultNumber == 0)
        {
            if (m_CityFriend.m_FriendTownInfo == null)
            {
                m_CityFriend.m_FriendTownInfo = new UserTownInfomation();
            }
            m_CityFriend.m_ViewNum = 2;
            // Decompresses the packed town bytes into a UserTownInfomation. The result replaces
            // whatever object the field held.
            m_CityFriend.m_FriendTownInfo = Undisposables.m_NetworkManager.m_SharpZip.ByteZipGeneric<UserTownInfomation>(packet.UserTownInfomationBytes);
            // The root view's m_Invite is set before Close, so it is already set while the close
            // runs.
            m_Rootview.m_Invite = true;
            m_Rootview.Close();
        }
        else
        {
            m_CityFriend.m_FriendInvite = false;
            m_MainCamera.StandActiveObject(true);
            Debug.Log(((VELROVIK.ClientServerPacket.ToClient.FriendUserTownInfoResponse.Result)packet.ResultNumber));
        }
    }

    private void response_FriendUserHopeResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FriendUserHopeResponse> packet)
    {
        if (packet.Data.ResultNumber == 0)
        {
            // Copies the serial returned by the server onto the network manager. This only happens
            // on success.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            // Removes the entry saved by OnClick_Ask, so the list shrinks by one. The view then
            // returns to the first page and redraws.
            m_SearchList.Remove(m_SearchList[m_SuccessNum]);
            m_SuccessNum = -1;
            m_Sink = 0;
            CreateFriends();
            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2731));
        }
        else
        {
            m_SuccessNum = -1;
            Debug.Log(((VELROVIK.ClientServerPacket.ToClient.FriendUserHopeResponse.Result)packet.Data.ResultNumber));
            // Codes 6601, 6619 and 6602 each show their own message box. Any other failure code is
            // only logged.
            if (packet.Data.ResultNumber == 6601)
            {
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2771));
            }
            else
            {
                if (packet.Data.ResultNumber == 6619)
                {
                    MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2770));
                }
                else
                {
                    if (packet.Data.ResultNumber == 6602)
                    {
                        MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2766));
                    }
                }
            }
        }
    }

    private void response_FriendUserSearchNominationResponse(VELROVIK.ClientServerPacket.ToClient.FriendUserSearchNominationResponse packet)
    {
        if (packet.ResultNumber == 0)
        {
            // A response that arrives after the root view has left tab 1 is dropped. Because Open
            // hid the panel, the panel stays hidden.
            if (m_Rootview.m_Num != 1)
            {
                return;
            }
            m_SearchList = packet.FriendSearchList;
            m_Sink = 0;
            CreateFriends();
            // An empty list shows the empty group and hides both the page counter and the list.
            // Otherwise the counter gets page 1 of Count/10 rounded up.
            if (m_SearchList.Count <= 0)
            {
                m_Empty.SetActive(true);
                m_Group_page.SetActive(false);
                m_List.SetActive(false);
            }
            else
            {
                m_Empty.SetActive(false);
                m_Group_page.SetActive(true);
                if (m_SearchList.Count % 10 == 0)
                {
                    m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10);
                }
                else
                {
                    m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10 + 1);
                }
                m_List.SetActive(true);
            }
            // This is the point where the panel hidden by Open becomes visible again.
            base.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log(((VELROVIK.ClientServerPacket.ToClient.FriendUserSearchNominationResponse.Result)packet.ResultNumber));
        }
    }

    private void response_FriendUserSearchResponse(VELROVIK.ClientServerPacket.ToClient.FriendUserSearchResponse packet)
    {
        if (packet.ResultNumber == 0)
        {
            // The page-count label is set while m_Sink still holds its value from before this
            // search. m_Sink is reset and the rows redrawn only afterwards.
            m_SearchList = packet.FriendSearchList;
            if (m_SearchList.Count == 0)
            {
                m_Empty.SetActive(true);
                m_Group_page.SetActive(false);
                m_List.SetActive(false);
            }
            else
            {
                m_Empty.SetActive(false);
                m_Group_page.SetActive(true);
                if (m_SearchList.Count % 10 == 0)
                {
                    m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10);
                }
                else
                {
                    m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10 + 1);
                }
                m_List.SetActive(true);
            }
            m_Sink = 0;
            CreateFriends();
        }
        else
        {
            Debug.Log(((VELROVIK.ClientServerPacket.ToClient.FriendUserSearchResponse.Result)packet.ResultNumber));
        }
    }

    /// <summary>
    /// Fills a row's portrait. It formats the user level into the level label, then looks up the
    /// TownHall row for the town level to choose the class icon sprite.
    /// </summary>
    private void SetLevelSprite(GameObject obj, UserFriendSearchList list)
    {
        ObjectFinder.Seek(obj, new string[]{
            "[group_level]",
            "lbl_value"
        }).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2704), list.UserLevel);
        var queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", list.UserTownLevel), false, new string[]{
            "icon_class"
        });
        // Moves to the first result row, whose icon_class is read before the query is released.
        queryResult.Step();
        this.m_ResourcePool.SetSprite(ObjectFinder.Seek(obj, new[] { "icon_class" }).GetComponent<UISprite>(), AssetResourcePool.AtlasType.CLASSICON, queryResult.GetInteger("icon_class"), false);
        queryResult.Release();
    }

    /// <summary>
    /// Fills ten fixed row slots for page m_Sink and hides the slots past the end of the list. With
    /// 13 entries on page 1, slots 0 to 2 show entries 10 to 12 and slots 3 to 9 are hidden.
    /// </summary>
    private void CreateFriends()
    {
        for (var i = 0; i < 10; i++)
        {
            var gameObject = m_wcontent_This.transform.GetChild(i).gameObject;
            var num = i + m_Sink * 10;
            if (num < m_SearchList.Count)
            {
                gameObject.SetActive(true);
                // The click handlers read this name back with int.Parse.
                gameObject.name = num.ToString();
                ObjectFinder.Seek(gameObject, new string[]{
                    "[group_enable]",
                    "lbl_town"
                }).GetComponent<UILabel>().text = m_SearchList[num].TownName;
                ObjectFinder.Seek(gameObject, new string[]{
                    "[group_enable]",
                    "lbl_name"
                }).GetComponent<UILabel>().text = m_SearchList[num].NickName;
                SetLevelSprite(ObjectFinder.Seek(gameObject, new string[]{
                    "[group_enable]",
                    "[group_portrait]"
                }), m_SearchList[num]);
                // An AchievementChoice of 0 shows a default title text. Any other value is a uid
                // looked up in AchievementList for its title.
                if (m_SearchList[num].AchievementChoice == 0)
                {
                    ObjectFinder.Seek(gameObject, new string[]{
                        "[group_enable]",
                        "lbl_title"
                    }).GetComponent<UILabel>().text = TextConvertor.Load(54);
                }
                else
                {
                    var queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AchievementList", string.Format("uid={0}", m_SearchList[num].AchievementChoice), false, new string[]{
                        "*"
                    });
                    queryResult.Step();
                    ObjectFinder.Seek(gameObject, new string[]{
                        "[group_enable]",
                        "lbl_title"
                    }).GetComponent<UILabel>().text = queryResult.GetString("title");
                    queryResult.Release();
                }
                if (m_Search)
                {
                    ObjectFinder.Seek(gameObject, new string[]{
                        "[group_enable]",
                        "[group_osusume]"
                    }).SetActive(false);
                }
                else
                {
                    ObjectFinder.Seek(gameObject, new string[]{
                        "[group_enable]",
                        "[group_osusume]"
                    }).SetActive(true);
                }
                // The elapsed time is now plus LastConnectionTime, minus the root view's bTime. It
                // is shown in the largest unit that is nonzero.
                var timeSpan = DateTime.Now.Add(m_SearchList[num].LastConnectionTime) - m_Rootview.bTime;
                // For example, 20 days shows "14" as a cap, 3 days 5 hours shows 3 with the day
                // text, 0 days 4 hours shows 4 with the hour text, and 0 days 0 hours 25 minutes
                // shows 25 with the minute text.
                if (timeSpan.Days >= 14)
                {
                    ObjectFinder.Seek(gameObject, new string[]{
                        "[group_enable]",
                        "lbl_logout"
                    }).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2705), "14");
                }
                else
                {
                    if (timeSpan.Days != 0)
                    {
                        ObjectFinder.Seek(gameObject, new string[]{
                            "[group_enable]",
                            "lbl_logout"
                        }).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2705), timeSpan.Days);
                    }
                    else
                    {
                        if (timeSpan.Hours != 0)
                        {
                            ObjectFinder.Seek(gameObject, new string[]{
                                "[group_enable]",
                                "lbl_logout"
                            }).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2706), timeSpan.Hours);
                        }
                        else
                        {
                            ObjectFinder.Seek(gameObject, new string[]{
                                "[group_enable]",
                                "lbl_logout"
                            }).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2729), timeSpan.Minutes);
                        }
                    }
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
