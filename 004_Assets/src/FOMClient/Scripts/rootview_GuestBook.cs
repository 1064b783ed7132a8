/*
 * Shows a paged guest book for either the player's own town or a visited friend's town, chosen by
 * MakeCity_Friend.m_FriendInvite, and lets the user write entries, delete entries and jump to a
 * writer's town. Each page load goes through a FriendGuestBookList HTTP request. Its response
 * fills a fixed pool of pre-built list slots in Setting_GuestBookData, which then stacks them
 * vertically by text height in Setting_BookPos. Init must run once before the cached references
 * are used, so Open, Show and Setting_GuestBookData each run it behind m_Init. Writes and deletes
 * update the shared Board counters and then refetch or redraw the page. Visiting a writer chains
 * user-info and town-info requests that end in Hide, whose Close call starts the visit.
 */
using System.Collections.Generic;
using UnityEngine;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

public class rootview_GuestBook : View
{
    /// <summary>
    /// Entries of the page currently bound; replaced by each list response and edited in place when
    /// a delete succeeds.
    /// </summary>
    List<UserFriendGuestBookList> m_Data;

    /// <summary>
    /// Pre-built entry slots taken once from the scroll view's children in Init and reused for
    /// every page; slot i shows entry i of m_Data.
    /// </summary>
    List<GameObject> m_List           = new List<GameObject>();
    GameObject       m_InputPopup     = null;
    GameObject       m_Empty          = null;
    
    Board            m_Board          = null;
    cam_Main         m_CamMain        = null;
    MakeCity_Friend  m_FriendCity     = null;
    rootview_UserInfo m_userinfo      = null;
    UIScrollView     m_Scroll         = null;
    UILabel          m_Title          = null;
    UILabel          m_Page           = null;
    UIInput          m_Input          = null;
    UILabel          m_InputCount     = null;
    UILabel          m_Cost           = null;

    /// <summary>
    /// Used by Setting_BookPos: a bubble is its label height minus two text lines plus m_BGHeight,
    /// and never smaller than m_BGHeight.
    /// </summary>
    int              m_TextHeight     = 22;
    int              m_BGHeight       = 120;
    
    /// <summary>
    /// Current 1-based page index; the paging handlers change it before sending the request, so it
    /// already holds the target page while the response is pending.
    /// </summary>
    int              m_PageNum        = 1;

    /// <summary>
    /// Key of the entry awaiting removal, set in the delete confirm callback and matched against
    /// m_Data in the remove response.
    /// </summary>
    long             m_RemoveNum      = -1;

    /// <summary>
    /// Guards the one-time Init call shared by Open, Show and Setting_GuestBookData.
    /// </summary>
    bool             m_Init           = false;
    /// <summary>
    /// Set when a town-info response succeeds; Close reads and clears it to start the visit to that
    /// town.
    /// </summary>
    bool             m_Visit          = false;

    /// <summary>
    /// Set by the first successful list response so later list responses skip the Show call.
    /// </summary>
    bool m_Show = false;

    /// <summary>
    /// Resolves every cached reference by searching named paths under this view and under the
    /// Undisposables, Cameras, UI and Buildings roots.
    /// </summary>
    void Init()
    {
        m_FriendCity = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
        m_CamMain    = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>();
        // 리스트 로딩 스크롤
        m_Scroll     = ObjectFinder.Seek(gameObject, "Root", "[view_guestbook]", "[group_list]", "[list]").GetComponent<UIScrollView>();
        // 방명록 타이틀
        m_Title      = ObjectFinder.Seek(gameObject, "Root", "[view_guestbook]", "[window_header]", "lbl_title").GetComponent<UILabel>();
        // 열었을때 유저 타운 이름쓰기 위해서
        m_userinfo   = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo>();
        // 게시판 정보
        m_Board      = ObjectFinder.Seek(GameObject.Find("Buildings"), "Board").GetComponent<Board>();
        // 방명록 페이지
        m_Page       = ObjectFinder.Seek(gameObject, "Root", "[view_guestbook]", "[group_list_page]", "lbl_value").GetComponent<UILabel>();
        // 방명록 입력 팝업
        m_InputPopup = ObjectFinder.Seek(gameObject, "Root", "[view_popup]");
        // 방명록 입력창
        m_Input      = ObjectFinder.Seek(m_InputPopup, "[pop_write]", "[group_input]", "lbl_input").GetComponent<UIInput>();
        // 입력한 글자수
        m_InputCount = ObjectFinder.Seek(m_InputPopup, "[pop_write]", "[group_term]", "lbl_value").GetComponent<UILabel>();
        // 방명록 비용
        m_Cost       = ObjectFinder.Seek(m_InputPopup, "[pop_write]", "[btn_confirm]", "lbl_value").GetComponent<UILabel>();
        // 방명록 데이터가 없는경우
        m_Empty      = ObjectFinder.Seek(gameObject, "Root", "[view_guestbook]", "[group_list_empty]");

        // 방명록 뭉치
        for (int i = 0; i < m_Scroll.gameObject.transform.childCount; i++)
        {
            // Slot order follows child order under the scroll view, which is also the
            // top-to-bottom order used by Setting_BookPos.
            m_List.Add(m_Scroll.gameObject.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Binds a page of entries to the slot pool. The header, cost label and delete buttons depend
    /// on whether a friend's book is shown, and each slot either shows entry i or is hidden. It
    /// ends with Setting_BookPos, which needs the final active flags and body texts.
    /// </summary>
    public void Setting_GuestBookData(List<UserFriendGuestBookList> data)
    {
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }

        m_Data = data;

        // An empty page shows the empty-state group and hides the page counter; otherwise the
        // counter reads current page over Board.m_GuestBookCount, for example 2 / 3.
        if (m_Data.Count != 0)
        {
            m_Empty.SetActive(false);
            m_Page.transform.parent.gameObject.SetActive(true);
            m_Page.text = string.Format("{0} / {1}", m_PageNum, m_Board.m_GuestBookCount);
        }
        else
        {
            m_Empty.SetActive(true);
            m_Page.transform.parent.gameObject.SetActive(false);
        }

        // The first slot always sits at the origin; Setting_BookPos only repositions the slots
        // after it.
        m_List[0].transform.localPosition = Vector3.zero;

        // 친구 방명록
        if (m_FriendCity.m_FriendInvite)
        {
            // Friend view: the title is formatted with the visited town name, and the cost label
            // shows the configured friend write cost.
            m_Title.text = string.Format(TextConvertor.Load(2745), m_userinfo.m_FriendTownName);
            m_Cost.text  = GameSettings.friend_guest_book_cost.ToString();

            for (int i = 0; i < m_List.Count; i++)
            {
                if (i < m_Data.Count)
                {
                    m_List[i].SetActive(true);
                    // Naming the slot after its GuestBookKey lets the click handlers recover the
                    // entry by parsing the clicked object's name.
                    m_List[i].name = m_Data[i].GuestBookKey.ToString();

                    // Entries written by the player use the right-aligned "me" layout at full
                    // background alpha; others use the left-aligned friend layout at half alpha.
                    // In the friend view the delete button is hidden on both layouts.
                    if (m_Data[i].NickName == UserInfoManager.m_NickName)
                    {
                        ObjectFinder.Seek(m_List[i], "[group_name_friend]").SetActive(false);
                        ObjectFinder.Seek(m_List[i], "[group_name_me]").SetActive(true);
                        ObjectFinder.Seek(m_List[i], "[group_name_me]", "[btn_delete]").SetActive(false);
                        ObjectFinder.Seek(m_List[i], "img_bg").GetComponent<UISprite>().alpha = 1;

                        GameObject _pName = ObjectFinder.Seek(m_List[i], "[group_name_me]", "[group_name]");
                        ObjectFinder.Seek(_pName, "lbl_name").GetComponent<UILabel>().text = m_Data[i].NickName;
                        ObjectFinder.Seek(_pName, "lbl_time").GetComponent<UILabel>().text = DateForm(m_Data[i].WriteTime);

                        ObjectFinder.Seek(m_List[i], "lbl_body").GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;
                    }
                    else
                    {              
                        ObjectFinder.Seek(m_List[i], "[group_name_friend]").SetActive(true);
                        ObjectFinder.Seek(m_List[i], "[group_name_me]").SetActive(false);
                        ObjectFinder.Seek(m_List[i], "[group_name_friend]", "[btn_delete]").SetActive(false);
                        ObjectFinder.Seek(m_List[i], "img_bg").GetComponent<UISprite>().alpha = 0.5f;

                        GameObject _pName = ObjectFinder.Seek(m_List[i], "[group_name_friend]", "[group_name]");
                        ObjectFinder.Seek(_pName, "lbl_name").GetComponent<UILabel>().text = m_Data[i].NickName;
                        ObjectFinder.Seek(_pName, "lbl_time").GetComponent<UILabel>().text = DateForm(m_Data[i].WriteTime);

                        ObjectFinder.Seek(m_List[i], "lbl_body").GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
                    }

                    ObjectFinder.Seek(m_List[i], "lbl_body").GetComponent<UILabel>().text = m_Data[i].WriteText;
                }
                else
                {
                    m_List[i].SetActive(false);
                }
            }
        }

        // MY 방명록
        else
        {
            // Own view: the title uses the player's nickname and the cost label shows 0. Only the
            // first ten slots are visited here.
            m_Title.text = string.Format(TextConvertor.Load(2745), UserInfoManager.m_NickName);
            m_Cost.text  = "0";

            for (int i = 0; i < 10; i++)
            {
                if (i < m_Data.Count)
                {
                    m_List[i].SetActive(true);
                    m_List[i].name = m_Data[i].GuestBookKey.ToString();

                    // In the player's own book the delete button is shown on every entry, whoever
                    // wrote it.
                    if (m_Data[i].NickName == UserInfoManager.m_NickName)
                    {
                        ObjectFinder.Seek(m_List[i], "[group_name_friend]").SetActive(false);
                        ObjectFinder.Seek(m_List[i], "[group_name_me]").SetActive(true);
                        ObjectFinder.Seek(m_List[i], "[group_name_me]", "[btn_delete]").SetActive(true);
                        ObjectFinder.Seek(m_List[i], "img_bg").GetComponent<UISprite>().alpha = 1;

                        GameObject _pName = ObjectFinder.Seek(m_List[i], "[group_name_me]", "[group_name]");
                        ObjectFinder.Seek(_pName, "lbl_name").GetComponent<UILabel>().text = m_Data[i].NickName;
                        ObjectFinder.Seek(_pName, "lbl_time").GetComponent<UILabel>().text = DateForm(m_Data[i].WriteTime);

                        ObjectFinder.Seek(m_List[i], "lbl_body").GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;
                    }
                    else
                    {                        
                        ObjectFinder.Seek(m_List[i], "[group_name_friend]").SetActive(true);
                        ObjectFinder.Seek(m_List[i], "[group_name_me]").SetActive(false);
                        ObjectFinder.Seek(m_List[i], "[group_name_friend]", "[btn_delete]").SetActive(true);
                        ObjectFinder.Seek(m_List[i], "img_bg").GetComponent<UISprite>().alpha = 0.5f;

                        GameObject _pName = ObjectFinder.Seek(m_List[i], "[group_name_friend]", "[group_name]");
                        ObjectFinder.Seek(_pName, "lbl_name").GetComponent<UILabel>().text = m_Data[i].NickName;
                        ObjectFinder.Seek(_pName, "lbl_time").GetComponent<UILabel>().text = DateForm(m_Data[i].WriteTime);

                        ObjectFinder.Seek(m_List[i], "lbl_body").GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
                    }

                    ObjectFinder.Seek(m_List[i], "lbl_body").GetComponent<UILabel>().text = m_Data[i].WriteText;
                }
                else
                {
                    m_List[i].SetActive(false);
                }
            }
        }

        // 버블 y값 포지션 파악
        Setting_BookPos();
    }

    /// <summary>
    /// Stacks the active slots top to bottom. Each bubble height is label height - 2*m_TextHeight +
    /// m_BGHeight, clamped to at least m_BGHeight. A 100 px label gives 100 - 44 + 120 = 176, and a
    /// 30 px label gives 106, which is raised to 120. Slot i is placed at minus the running sum of
    /// the heights of the slots before it.
    /// </summary>
    void Setting_BookPos()
    {
        // Resets the scroll to the top before the slots are moved.
        m_Scroll.SetDragAmount(0, 0, false);

        int _height = 0, _allHeight = 0;

        for (int i = 0; i < m_List.Count; i++)
        {
            if (m_List[i].activeSelf == true)
            {
                if (i > 0)
                {
                    // The previous slot's bubble height is recomputed from its label to advance
                    // the running offset.
                    UILabel _prev = ObjectFinder.Seek(m_List[i - 1], "lbl_body").GetComponent<UILabel>();
                    // 여백 계산법
                    _height = _prev.height-(m_TextHeight*2)+  m_BGHeight;
                    // 글자 수가 적을 경우 120 고정
                    if (_height < m_BGHeight)
                    {
                        _height = m_BGHeight;
                    }

                    // Example: with slot 0 at 176 px, slot 1 is placed at -176; another 176 px
                    // bubble puts slot 2 at -352.
                    _allHeight += _height;

                    m_List[i].transform.localPosition = new Vector3(0, -_allHeight, 0);

                    UILabel _current = ObjectFinder.Seek(m_List[i], "lbl_body").GetComponent<UILabel>();
                    _height = _current.height-(m_TextHeight*2)+ m_BGHeight;
                    // 글자 수가 적을 경우 120 고정
                    if (_height < m_BGHeight)
                    {
                        _height = m_BGHeight;
                    }

                    // The foreground image is moved to the bubble's bottom edge, and the
                    // background is resized to the same height.
                    ObjectFinder.Seek(m_List[i], "img_fg_01").transform.localPosition = new Vector3(0, -_height, 0);
                    ObjectFinder.Seek(m_List[i], "img_bg").GetComponent<UISprite>().height = _height;

                    // The collider is centered halfway down the bubble and given its full height
                    // so it covers the whole entry; -_height / 2 uses integer division, so 121
                    // gives -60.
                    BoxCollider2D _collider = ObjectFinder.Seek(m_List[i]).GetComponent<BoxCollider2D>();
                    _collider.offset = new Vector2(0, -_height / 2);
                    _collider.size = new Vector2(_collider.size.x, _height);
                }
                else
                {
                    // The first slot only sizes itself; Setting_GuestBookData has already placed
                    // it at zero.
                    UILabel _current = ObjectFinder.Seek(m_List[i], "lbl_body").GetComponent<UILabel>();
                    _height = _current.height - (m_TextHeight*2) + m_BGHeight;
                    // 글자 수가 적을 경우 120 고정
                    if (_height < m_BGHeight)
                    {
                        _height = m_BGHeight;
                    }

                    ObjectFinder.Seek(m_List[i], "img_fg_01").transform.localPosition = new Vector3(0, -_height, 0);
                    ObjectFinder.Seek(m_List[i], "img_bg").GetComponent<UISprite>().height = _height;

                    BoxCollider2D _collider = ObjectFinder.Seek(m_List[i]).GetComponent<BoxCollider2D>();
                    _collider.offset = new Vector2(0, -_height / 2);
                    _collider.size = new Vector2(_collider.size.x, _height);
                }
            }
        }
    }

    /// <summary>
    /// Inserts a slash after the second and fourth characters of the input. The second insert lands
    /// at index 5 because the first one added a character, so "abcdef" becomes "ab/cd/ef". An input
    /// shorter than four characters makes Insert throw.
    /// </summary>
    string DateForm(string date)
    {
        string _date = date;

        for (int i = 0; i < 2; i++)
        {
            _date = _date.Insert(2 + (i * 3), "/");
        }

        return _date;
    }

    /// <summary>
    /// Runs Init if needed, shows the view through the base class, and calls the menu bar's
    /// OnClick_FriendList when its m_FriendTween flag is false.
    /// </summary>
    public override void Show(params object[] arg_Params)
    {
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }

        base.Show(arg_Params);
        m_Prefab = true;

        rootview_MenuBar _prefab = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>();

        if(!_prefab.m_FriendTween)
            _prefab.OnClick_FriendList();
    }

    /// <summary>
    /// Hiding always runs Close, so the page reset and any pending town visit follow every hide.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        Close();
    }

    /// <summary>
    /// Blocks the scene, activates the view and requests page 1 of the player's own book or, when
    /// visiting, the friend's book. The list response unblocks the scene and fills the slots.
    /// </summary>
    public void Open()
    {
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }

        LoadingIndicator.BlockScene();
        gameObject.SetActive(true);
        m_Scroll.SetDragAmount(0, 0, false);

        FriendUserSearchGuestBookRequest friendUserSearchGuestBookRequest = default(FriendUserSearchGuestBookRequest);
        friendUserSearchGuestBookRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        if (!m_FriendCity.m_FriendInvite)
            friendUserSearchGuestBookRequest.FriendUserKey = UserInfoManager.m_UserKey;
        else
            friendUserSearchGuestBookRequest.FriendUserKey = m_FriendCity.m_FriendUserKey;

        friendUserSearchGuestBookRequest.PageIndex = 1;

        Undisposables.m_NetworkManager.HttpSend
        <FriendUserSearchGuestBookRequest, FriendUserSearchGuestBookResponse>
        ("FriendGuestBookList", friendUserSearchGuestBookRequest, response_FriendUserSearchGuestBookResponse);
    }
    
    /// <summary>
    /// If a page other than the first was showing, resets m_PageNum to 1 and requests page 1 again.
    /// If the town-info response prepared a visit, the visit starts here.
    /// </summary>
    public void Close()
    {
        if (m_PageNum != 1)
        {
            FriendUserSearchGuestBookRequest friendUserSearchGuestBookRequest = default(FriendUserSearchGuestBookRequest);
            friendUserSearchGuestBookRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

            if (m_FriendCity.m_FriendInvite)
                friendUserSearchGuestBookRequest.FriendUserKey = m_FriendCity.m_FriendUserKey;
            else
                friendUserSearchGuestBookRequest.FriendUserKey = UserInfoManager.m_UserKey;

            friendUserSearchGuestBookRequest.PageIndex = m_PageNum = 1;

            Undisposables.m_NetworkManager.HttpSend<FriendUserSearchGuestBookRequest, FriendUserSearchGuestBookResponse>
            ("FriendGuestBookList", friendUserSearchGuestBookRequest, response_FriendUserSearchGuestBookResponse);
        }

        // When the active scene's build index is 4, the camera train is started with the friend
        // town flag set; any other scene rebuilds the city directly through CitySetting.
        if (m_Visit)
        {
            m_Visit = false;

            // 게임방 신 일때 들렸을 경우(전통방)
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 4)
            {
                m_FriendCity.m_TrainAni = true;
                m_CamMain.StandActiveObject(false);
                m_FriendCity.m_FriendInvite = true;
                ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>().StartTrain();
            }
            // 타운뷰 신 일때(현대방)
            else
            {
                m_FriendCity.m_TrainAni = false;
                m_FriendCity.m_FriendInvite = true;
                m_FriendCity.CitySetting();
            }
        }
    }

    /// <summary>
    /// Undoes OnClick_Write: removes the ESC handler, hides the popup, restores the placeholder
    /// text and clears the typed value.
    /// </summary>
    public void ClosePopup()
    {
        ESCWindowCloser.Remove(ClosePopup);
        m_InputPopup.SetActive(false);
        m_Input.GetComponent<UILabel>().text = TextConvertor.Load(2749);
        m_Input.value = string.Empty;
    }

    /// <summary>
    /// Asks for confirmation, then finds the writer of the clicked entry through its slot name and
    /// visits their town. A writer in m_MyFriendsList is fetched directly with view number 1 and
    /// their list index. Anyone else first needs a FriendUserInfo request, whose response continues
    /// with view number 2.
    /// </summary>
    public void OnClick_Wave(GameObject obj)
    {
        long _UserKey = -1;

        bool _isMyFriend = false;
        int _index = -1;

        List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();
        list.Add(delegate()
        {
            // If no entry matches, _UserKey stays -1 and is used as is.
            for (int i = 0; i < m_Data.Count; i++)
            {
                if (m_Data[i].GuestBookKey == long.Parse(obj.name))
                {
                    _UserKey = m_Data[i].FriendUserKey;
                    break;
                }
            }

            for (int i = 0; i < m_FriendCity.m_MyFriendsList.Count; i++)
            {
                if (m_FriendCity.m_MyFriendsList[i].FriendUserKey == _UserKey)
                {
                    _index = i;
                    _isMyFriend = true;
                    break;
                }
            }

            if (_isMyFriend)
            {
                FriendUserTownInfoRequest friendUserTownInfoRequest = default(FriendUserTownInfoRequest);
                friendUserTownInfoRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                friendUserTownInfoRequest.FriendUserKey = _UserKey;

                m_FriendCity.m_SinkNum = _index;
                m_FriendCity.m_MyFriend = true;
                m_FriendCity.m_ViewNum = 1;

                Undisposables.m_NetworkManager.HttpSend<FriendUserTownInfoRequest, FriendUserTownInfoResponse>
                ("FriendTownList_V1", friendUserTownInfoRequest, response_FriendUserTownInfoResponse);
            }
            else
            {
                FriendUserInfoRequest friendInfoRequest = default(FriendUserInfoRequest);
                friendInfoRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                friendInfoRequest.VisitUserKey = _UserKey;

                m_FriendCity.m_SinkNum = 0;

                Undisposables.m_NetworkManager.HttpSend<FriendUserInfoRequest, FriendUserInfoResponse>
                ("FriendUserInfo", friendInfoRequest, response_FriendUserInfoResponse);
            }
        });

        // The second callback is the cancel choice and does nothing.
        list.Add(delegate()
        {
        });
        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(2769), list);
    }

    /// <summary>
    /// Deletion is offered only in the player's own book; in a friend's book the click does
    /// nothing. The key is stored in m_RemoveNum so the response can drop the same entry locally.
    /// </summary>
    public void OnClick_GuestBook(GameObject obj)
    {
        if (!m_FriendCity.m_FriendInvite)
        {
            System.Collections.Generic.List<mbox_Window_Confirm.OnEndDelegate> list = new System.Collections.Generic.List<mbox_Window_Confirm.OnEndDelegate>();
            list.Add(delegate()
            {
                FriendUserRemoveGuestBookRequest friendUserRemoveGuestBookRequest = default(FriendUserRemoveGuestBookRequest);
                friendUserRemoveGuestBookRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                friendUserRemoveGuestBookRequest.GuestBookKey = m_RemoveNum = long.Parse(obj.name);

                Undisposables.m_NetworkManager.HttpSend<FriendUserRemoveGuestBookRequest, FriendUserRemoveGuestBookResponse>
                ("FriendGuestBookRemove", friendUserRemoveGuestBookRequest, response_FriendUserRemoveGuestBookResponse);
            });

            list.Add(delegate()
            {
            });
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(2750), list);
        }
    }

    /// <summary>
    /// Does nothing on page 1; otherwise steps back one page and requests it.
    /// </summary>
    public void OnClick_Prev()
    {
        if (m_PageNum == 1)
            return;

        FriendUserSearchGuestBookRequest friendUserSearchGuestBookRequest = default(FriendUserSearchGuestBookRequest);
        friendUserSearchGuestBookRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        if (m_FriendCity.m_FriendInvite)
            friendUserSearchGuestBookRequest.FriendUserKey = m_FriendCity.m_FriendUserKey;
        else
            friendUserSearchGuestBookRequest.FriendUserKey = UserInfoManager.m_UserKey;

        friendUserSearchGuestBookRequest.PageIndex = --m_PageNum;

        Undisposables.m_NetworkManager.HttpSend<FriendUserSearchGuestBookRequest, FriendUserSearchGuestBookResponse>
        ("FriendGuestBookList", friendUserSearchGuestBookRequest, response_FriendUserSearchGuestBookResponse);
    }

    /// <summary>
    /// Stops at the last page, m_Board.m_GuestBookCount; otherwise steps forward one page and
    /// requests it.
    /// </summary>
    public void OnClick_Next()
    {
        if (m_PageNum >= m_Board.m_GuestBookCount)
            return;

        FriendUserSearchGuestBookRequest friendUserSearchGuestBookRequest = default(FriendUserSearchGuestBookRequest);
        friendUserSearchGuestBookRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        if (m_FriendCity.m_FriendInvite)
            friendUserSearchGuestBookRequest.FriendUserKey = m_FriendCity.m_FriendUserKey;
        else
            friendUserSearchGuestBookRequest.FriendUserKey = UserInfoManager.m_UserKey;

        friendUserSearchGuestBookRequest.PageIndex = ++m_PageNum;

        Undisposables.m_NetworkManager.HttpSend<FriendUserSearchGuestBookRequest, FriendUserSearchGuestBookResponse>
        ("FriendGuestBookList", friendUserSearchGuestBookRequest, response_FriendUserSearchGuestBookResponse);
    }

    /// <summary>
    /// Registers ClosePopup with the ESC closer before showing the popup; ClosePopup removes the
    /// registration again.
    /// </summary>
    public void OnClick_Write()
    {
        ESCWindowCloser.Register(gameObject, ClosePopup, false);
        m_Input.GetComponent<UILabel>().text = TextConvertor.Load(2749);
        m_InputPopup.SetActive(true);
    }

    /// <summary>
    /// Sends the typed text to the book being viewed, the player's own or the visited friend's. The
    /// request goes through Send rather than HttpSend, so its response handler receives a
    /// BinaryPacket.
    /// </summary>
    public void ConfirmWrite()
    {
        FriendUserGuestBookWriteRequest friendUserGuestBookWriteRequest = default(FriendUserGuestBookWriteRequest);
        friendUserGuestBookWriteRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        if (!m_FriendCity.m_FriendInvite)
            friendUserGuestBookWriteRequest.FriendUserKey = UserInfoManager.m_UserKey;
        else
            friendUserGuestBookWriteRequest.FriendUserKey = m_FriendCity.m_FriendUserKey;

        friendUserGuestBookWriteRequest.WriteText = m_Input.value;

        Undisposables.m_NetworkManager.Send<FriendUserGuestBookWriteRequest, FriendUserGuestBookWriteResponse>
        (friendUserGuestBookWriteRequest, response_FriendUserGuestBookWriteResponse);
    }

    // 글자수 표시
    public void OnChange()
    {
        // Only displays the typed length against 150; the limit itself is not enforced here.
        m_InputCount.text = string.Format("{0} / 150", m_Input.value.Length);
    }

    /// <summary>
    /// On success, marks a visit as pending, unpacks the zipped town data into MakeCity_Friend and
    /// hides the view; Hide runs Close, which starts the visit.
    /// </summary>
    void response_FriendUserTownInfoResponse(FriendUserTownInfoResponse packet)
    {
        Debug.Log("response_FriendUserTownInfoResponse");

        if (packet.ResultNumber == 0)
        {
            m_Visit = true;

            if (m_FriendCity.m_FriendTownInfo == null)
            {
                m_FriendCity.m_FriendTownInfo = new UserTownInfomation();
            }

            m_FriendCity.m_FriendTownInfo = Undisposables.m_NetworkManager.m_SharpZip.ByteZipGeneric<UserTownInfomation>(packet.UserTownInfomationBytes);

            Hide();
        }
        else
            Debug.Log((FriendUserTownInfoResponse.Result)packet.ResultNumber);
    }

    /// <summary>
    /// The writer's info is stored as the only search result, and the view number is set to 2
    /// before the town request follows, so the town response handles both visit paths the same way.
    /// </summary>
    void response_FriendUserInfoResponse(FriendUserInfoResponse packet)
    {
        Debug.Log("response_FriendUserInfoResponse");

        if (packet.ResultNumber == 0)
        {
            if (m_FriendCity.m_SearchFriendsList != null)
            {
                m_FriendCity.m_SearchFriendsList.Clear();
                m_FriendCity.m_SearchFriendsList.Add(packet.friendUserInfo);
            }
            else
            {
                m_FriendCity.m_SearchFriendsList = new List<UserFriendSearchList>();
                m_FriendCity.m_SearchFriendsList.Add(packet.friendUserInfo);
            }

            m_FriendCity.m_ViewNum = 2;
            m_FriendCity.m_MyFriend = false;

            FriendUserTownInfoRequest townRequest = default(FriendUserTownInfoRequest);

            townRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            townRequest.FriendUserKey = packet.friendUserInfo.FriendUserKey;
            Debug.Log("^^^ packet.friendUserInfo.FriendUserKey = " + packet.friendUserInfo.FriendUserKey);

            Undisposables.m_NetworkManager.HttpSend<FriendUserTownInfoRequest, FriendUserTownInfoResponse>
            ("FriendTownList_V1", townRequest, response_FriendUserTownInfoResponse);
        }
        else
            Debug.Log((FriendUserInfoResponse.Result)packet.ResultNumber);
    }

    /// <summary>
    /// On success, adopts the returned transaction serial, applies the changed coin or cash
    /// balance, updates the counters and reloads page 1. Writing in a friend's book increments the
    /// player's friend guest book count. Writing in the own book refreshes user info and stores the
    /// incremented last key under LastGuestBookKey in PlayerPrefs.
    /// </summary>
    void response_FriendUserGuestBookWriteResponse(BinaryPacket<FriendUserGuestBookWriteResponse> packet)
    {
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            UserCost _prevMoney = packet.Data.ChangedCurrency;

            // 친구일때
            if (m_FriendCity.m_FriendInvite)
            {
                UserInfoManager.m_FriendGuestBookCount++;
            }

            if (_prevMoney.CostType == CostTypes.COIN)
                UserInfoManager.prop_Coin = _prevMoney.Cost;
            else if (_prevMoney.CostType == CostTypes.CASH)
                UserInfoManager.prop_Cash = _prevMoney.Cost;

            if (!m_FriendCity.m_FriendInvite)
            {
                UserInfoManager.Refresh();
                PlayerPrefs.SetString("LastGuestBookKey", (++m_Board.m_LastGuestBookKey).ToString());
            }

            // The page count is the ceiling of total entries over ten: 20 entries give 2 pages, 21
            // give 3.
            int cnt = ++m_Board.m_GuestBookTotalCount;
            m_PageNum = 1;

            if (cnt % 10 == 0)
                m_Board.m_GuestBookCount = cnt / 10;
            else
                m_Board.m_GuestBookCount = cnt / 10 + 1;

            FriendUserSearchGuestBookRequest friendUserSearchGuestBookRequest = default(FriendUserSearchGuestBookRequest);
            friendUserSearchGuestBookRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

            if (!m_FriendCity.m_FriendInvite)
                friendUserSearchGuestBookRequest.FriendUserKey = UserInfoManager.m_UserKey;
            else
                friendUserSearchGuestBookRequest.FriendUserKey = m_FriendCity.m_FriendUserKey;

            friendUserSearchGuestBookRequest.PageIndex = 1;

            Undisposables.m_NetworkManager.HttpSend<FriendUserSearchGuestBookRequest, FriendUserSearchGuestBookResponse>
            ("FriendGuestBookList", friendUserSearchGuestBookRequest, response_FriendUserSearchGuestBookResponse);

            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2759));
            ClosePopup();
        }
        else
        {
            Debug.Log((FriendUserGuestBookWriteResponse.Result)packet.Data.ResultNumber);

            // Known result numbers map to specific messages; any other failure shows the check box
            // with an empty string.
            string _showText = string.Empty;

            if (packet.Data.ResultNumber == 5050)
                _showText = TextConvertor.Load(2751);
            else if (packet.Data.ResultNumber == 6622)
                _showText = TextConvertor.Load(2752);
            else if (packet.Data.ResultNumber == 6613)
                _showText = TextConvertor.Load(2753);
            else if (packet.Data.ResultNumber == 6612)
                _showText = TextConvertor.Load(2755);

            MessageBoxManager.ShowSimpleCheckBox(_showText);
        }
    }

    /// <summary>
    /// Removes the deleted entry from the local page. If that empties a page past the first, the
    /// page count drops by one and the previous page is requested. Otherwise the same page is
    /// rebound so the bubble heights are recalculated.
    /// </summary>
    void response_FriendUserRemoveGuestBookResponse(FriendUserRemoveGuestBookResponse packet)
    {
        if (packet.ResultNumber == 0)
        {
            for (int i = 0; i < m_Data.Count; i++)
            {
                if (m_Data[i].GuestBookKey == m_RemoveNum)
                {
                    m_Data.Remove(m_Data[i]);
                    break;
                }
            }

            // 모두 지웠을 때
            if (m_Data.Count == 0 && m_PageNum > 1)
            {
                m_Board.m_GuestBookCount--;

                FriendUserSearchGuestBookRequest friendUserSearchGuestBookRequest = default(FriendUserSearchGuestBookRequest);
                friendUserSearchGuestBookRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

                if (m_FriendCity.m_FriendInvite)
                    friendUserSearchGuestBookRequest.FriendUserKey = m_FriendCity.m_FriendUserKey;
                else
                    friendUserSearchGuestBookRequest.FriendUserKey = UserInfoManager.m_UserKey;

                friendUserSearchGuestBookRequest.PageIndex = --m_PageNum;

                Undisposables.m_NetworkManager.HttpSend<FriendUserSearchGuestBookRequest, FriendUserSearchGuestBookResponse>
                ("FriendGuestBookList", friendUserSearchGuestBookRequest, response_FriendUserSearchGuestBookResponse);
            }
            // 텍스트 사이즈 때문에 다시계산
            else
            {
                Setting_GuestBookData(m_Data);
            }
        }
        else
        {
            Debug.Log((FriendUserRemoveGuestBookResponse.Result)packet.ResultNumber);
        }
    }

    /// <summary>
    /// Each list request ends here: the scene is unblocked, the page is bound, and the first
    /// success also shows the view.
    /// </summary>
    void response_FriendUserSearchGuestBookResponse(FriendUserSearchGuestBookResponse packet)
    {
        LoadingIndicator.UnblockScene();
        if (packet.ResultNumber == 0)
        {
            Setting_GuestBookData(packet.FriendSearchList);

            if(!m_Show)
            {
                m_Show = true;
                Show();
            }
            
        }
        else
        {
            Debug.Log((FriendUserSearchGuestBookResponse.Result)packet.ResultNumber);
        }
    }
}
