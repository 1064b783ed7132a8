/*
 * Drives the town screen's menu bar. Init looks up the center, left and right groups, the map
 * editor, the store and inventory views and the friend-visit menu once, and every later handler
 * relies on those cached references. Most button handlers either spawn a root view prefab under
 * the UI object or reuse a cached one. The gacha and friend actions go through the network manager
 * and finish in the response methods of the Send/Receive region. While visiting friends, the
 * shared MakeCity_Friend object holds the friend lists and the index m_SinkNum, which the list
 * builder, the previous/next buttons and the add-friend action all read.
 */
using System.Collections.Generic;

using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;

using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

using ShareLogic;

using UnityEngine;

public class rootview_MenuBar : MonoBehaviour
{
    /// <summary>
    /// Shared pool taken from Undisposables in Init; SetLevelSprite uses it to assign class icons.
    /// </summary>
    private AssetResourcePool m_ResourcePool;
    private float[] m_PosX = { -116f, -210f, -300f, -390f, -478f, -564f, -267f };

    /// <summary>
    /// The store and inventory views already exist under the UI object; Init finds them once, and
    /// OnClick_Store and OnClick_Inventory reuse them instead of instantiating new ones.
    /// </summary>
    private GameObject m_go_Store;
    private GameObject m_go_Inventory;

    /// <summary>
    /// Set to true by OpenSubMenu; OnFinished_Tween only clears m_TweenFlag while this is true.
    /// </summary>
    [HideInInspector]
    public bool m_subMenuOpend = false;

    /// <summary>
    /// The show-menu button is searched beneath the Animator's object, so Init must find m_Ani
    /// first; LaunchMapEditor slides this button down and back.
    /// </summary>
    private GameObject m_btn_Menu;
    private GameObject m_Center;
    private GameObject m_Left;
    private GameObject m_Right;

    /// <summary>
    /// Init parks this view at local y -1000, so the first LaunchMapEditor(true) slides it up to
    /// -295 from there.
    /// </summary>
    private GameObject m_view_MapEditor;

    // Friend UI

    private GameObject m_FriendMenu_Default;
    /// <summary>
    /// Shown only in the my-friends mode of SettingFriendUI and hidden for the search and pending
    /// modes.
    /// </summary>
    private GameObject m_BtnFriendsList;
    /// <summary>
    /// Scroll view holding the wrapped friend list; CreateList resets its drag amount to the start
    /// after each refresh.
    /// </summary>
    private UIScrollView m_FriendMenu_List;
    private UIWrapContent m_Group_List;
    /// <summary>
    /// Shadow tween played forward and back by OnClick_FriendList; each SettingFriendMenu overload
    /// disables it, and the first click afterwards re-enables it.
    /// </summary>
    private TweenPosition m_Shadow;

    /// <summary>
    /// Shared friend state found under the Undisposables object: the friend, search and pending
    /// lists, the current index m_SinkNum, and the invite and train flags.
    /// </summary>
    private MakeCity_Friend m_Friend;
    private Animator m_Ani;

    /// <summary>
    /// True while the default group is the one in view; OnClick_FriendList flips it, and
    /// OnFinished_Shadow reads it to choose which group to reveal.
    /// </summary>
    [HideInInspector]
    public bool m_FriendTween = true;
    [HideInInspector]
    public bool m_TweenFlag = false;

    /// <summary>
    /// Arguments that OnClick_NovelTest passes to ShowDialog; being public fields on a
    /// MonoBehaviour, they can be set per instance in the Inspector.
    /// </summary>
    public int GROUP = 1;
    public int KEY = 1;
    public int UID = 1;

    /// <summary>
    /// Must run before any handler, since every cached object comes from here. The lookups are by
    /// name path, so renaming a child in the prefab breaks the matching line. The map editor is
    /// parked and the friend-menu parts are gathered before the early return, so they are ready
    /// even when the achievement check is skipped.
    /// </summary>
    public void Init()
    {
        m_ResourcePool = Undisposables.m_ResourcePool;
        m_Ani = ObjectFinder.Seek(gameObject, new[]{ "view_UserTown" }).GetComponent<Animator>();

        m_btn_Menu = ObjectFinder.Seek(m_Ani.gameObject, new[] { "[group_center]", "[btn_show_menu]" });
        m_Center = ObjectFinder.Seek(gameObject, new[] { "view_UserTown", "[group_center]" });
        m_Left = ObjectFinder.Seek(gameObject, new[] { "view_UserTown", "[group_left]" });
        m_Right = ObjectFinder.Seek(gameObject, new[] { "view_UserTown", "[group_right]" });

        var ui = GameObject.Find("UI");
        m_view_MapEditor = ObjectFinder.Seek(ui, new[] { "rootview_MapEditor" });
        m_go_Store = ObjectFinder.Seek(ui, new[] { "rootview_Store" });
        m_go_Inventory = ObjectFinder.Seek(ui, new[] { "rootview_Inventory" });

        // Map Editor
        m_view_MapEditor.transform.localPosition = new Vector3(0f, -1000f, 0f);

        // Friends
        var menu = ObjectFinder.Seek(gameObject, new[] { "view_FriendMenu" });
        m_Shadow = ObjectFinder.Seek(menu, new[] { "img_shadow" }).GetComponent<TweenPosition>();
        m_FriendMenu_Default = ObjectFinder.Seek(menu, new[] { "[group_default]" });
        m_BtnFriendsList = ObjectFinder.Seek(menu, new[] { "[btn_friend_list]" });
        m_FriendMenu_List = ObjectFinder.Seek(menu, new[] { "[group_friend_list]" }).GetComponent<UIScrollView>();
        m_Group_List = ObjectFinder.Seek(m_FriendMenu_List.gameObject, new[] { "[group_list]" }).GetComponent<UIWrapContent>();

        // MakeCity_Friend is found under the Undisposables object rather than under this menu, so
        // its lists and flags are shared with other screens.
        m_Friend = ObjectFinder.Seek(GameObject.Find("Undisposables"), new[] { "MakeCity_Friend" }).GetComponent<MakeCity_Friend>();

        // Achievement
        if (m_Friend.m_FriendInvite)
            return;

        // Reached only when not on a friend invite. This reads the ActiveContents row whose
        // content is 'achievement'; any value of active other than exactly "y", such as "Y" or
        // "n", hides the achievement button in the left group.
        var query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ActiveContents"
            , string.Format("content='achievement'")
            , false
            , new[] {
                "*",
            }
        );

        // Step advances to the first matching row before GetString can read from it.
        query.Step();

        if (!query.GetString("active").Equals("y"))
            ObjectFinder.Seek(gameObject, new[] { "view_UserTown", "[group_left]", "[btn_achieve]" }).SetActive(false);

        // The query is released once the value has been read; SetLevelSprite and Make_Stroy follow
        // the same select, step, read, release order.
        query.Release();
    }

    /// <summary>
    /// Clears m_TweenFlag only after the sub menu has been opened; while m_subMenuOpend is false
    /// the flag keeps its value.
    /// </summary>
    public void OnFinished_Tween()
    {
        if (m_subMenuOpend)
            m_TweenFlag = false;
    }

    /// <summary>
    /// Loads and instantiates the consumable bag prefab on every call, parents it under the UI
    /// object, and then calls Open.
    /// </summary>
    public void onclick_ConsumeBag()
    {
        var rootview_consumebag = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_ConsumableBag"));
        rootview_consumebag.transform.SetParent(GameObject.Find("UI").transform);

        rootview_consumebag.GetComponent<rootview_ConsumableBag>().Open();
    }

    /// <summary>
    /// At level 3 or higher, and only while Check_BegGrade allows it, "ok" is stored under
    /// beg_grade before the rating confirm box appears, so later calls see "ok" and skip the box.
    /// The first delegate opens GameSettings.aos_url and the second does nothing. The sub menu
    /// opens in every case.
    /// </summary>
    public void OpenSubMenu()
    {
        if(UserInfoManager.prop_Level >= 3 && Check_BegGrade())
        {
            PlayerPrefs.SetString("beg_grade", "ok");

            List<mbox_Window_Confirm.OnEndDelegate> delegates = new List<mbox_Window_Confirm.OnEndDelegate>();
            delegates.Add(() =>
            {
                Application.OpenURL(GameSettings.aos_url);
            });

            delegates.Add(() =>
            {

            });

            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(44), delegates);
        }
        

        m_subMenuOpend = true;
        m_Ani.SetTrigger("show");
    }

    /// <summary>
    /// Returns false when GameSettings.beg_grade is off. Otherwise it returns true unless the saved
    /// beg_grade string is exactly "ok". A missing key reads as an empty string, so a first run
    /// gives true, and any other stored value, such as "no", also gives true.
    /// </summary>
    bool Check_BegGrade()
    {
        if (!GameSettings.beg_grade)
            return false;

        if(PlayerPrefs.GetString("beg_grade") == string.Empty)
            return true;

        if (PlayerPrefs.GetString("beg_grade").Equals("ok"))
            return false;
        else
            return true;        
    }

    /// <summary>
    /// Only fires the animator's hide trigger; m_subMenuOpend is left unchanged.
    /// </summary>
    public void CloseSubMenu()
    {
        m_Ani.SetTrigger("hide");
    }

    /// <summary>
    /// Hides or shows this whole menu object; onclick_EditMode calls it with false before the
    /// editor slides in.
    /// </summary>
    public void ShowTopMenu(bool arg_Flag)
    {
        gameObject.SetActive(arg_Flag);
    }

    /// <summary>
    /// 건설 모드시 메뉴의 움직임을 설정
    /// </summary>
    public void LaunchMapEditor(bool arg_Flag)
    {
        // Opening activates the editor and clears the INVEN_HOUSE new mark. It then tweens the
        // menu button to local y -130 and the editor to -295, both over 0.5 seconds.
        if (arg_Flag == true)
        {
            m_view_MapEditor.SetActive(true);
            NewManager.SetNewIcon(NewManager.Type.INVEN_HOUSE, false);

            iTween.MoveTo(m_btn_Menu, iTween.Hash("islocal", true, "y", -130, "time", 0.5f));
            iTween.MoveTo(m_view_MapEditor, iTween.Hash("islocal", true, "y", -295, "time", 0.5f));
        }
        else
        {
            // Closing deactivates the editor at once, then tweens the button back to y 0 over 0.5
            // seconds and the editor down to its parked y -1000 over 1 second.
            m_view_MapEditor.SetActive(false);
            iTween.MoveTo(m_btn_Menu, iTween.Hash("islocal", true, "y", 0, "time", 0.5f));
            iTween.MoveTo(m_view_MapEditor, iTween.Hash("islocal", true, "y", -1000, "time", 1f));
        }
    }

    /// <summary>
    /// 우편함을 알림을 설정
    /// </summary>
    public void NewMail(bool arg_New)
    {
        // Shows or hides the badge label under the mail button in the left group.
        ObjectFinder.Seek(m_Left, new[] { "[btn_mail]", "lbl_Badge" }).SetActive(arg_New);
    }

    /// <summary>
    /// Looks up the TownHall row for the given level and uses its icon_class as the sprite index in
    /// the class-icon atlas for the img_class sprite under obj, passing false to
    /// SetSpriteDisposable for that sprite.
    /// </summary>
    private void SetLevelSprite(GameObject obj, int level)
    {
        var query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", $"lv={level}",
            false,
            new []
            {
                "icon_class"
            });

        query.Step();

        var sprite = ObjectFinder.Seek(obj, new[] { "img_class" }).GetComponent<UISprite>();
        m_ResourcePool.SetSprite(sprite, AssetResourcePool.AtlasType.CLASSICON, query.GetInteger("icon_class"), false);
        m_ResourcePool.SetSpriteDisposable(sprite, false);

        query.Release();
    }

    #region Set Friend UI

    /// <summary>
    /// 친구를 갱신합니다.
    /// </summary>
    private void CreateList()
    {
        // Sizes the wrap content to the friend count: with 3 friends maxIndex is 2, and with an
        // empty list it becomes -1. The callback is assigned before the reset, so later item
        // updates fill rows from the current list.
        m_Group_List.maxIndex = m_Friend.m_MyFriendsList.Count - 1;
        m_Group_List.onInitializeItem = Create_MyFriendsList;
        m_Group_List.ResetChildPositions();

        // Scrolls the list back to its start after the refresh.
        m_FriendMenu_List.SetDragAmount(0f, 0f, false);
    }

    /// <summary>
    /// 친구를 Create합니다.
    /// </summary>
    private void Create_MyFriendsList(GameObject arg_This, int wrapIndex, int realIndex)
    {
        // NGUI wrap callback, where realIndex is the position in the full list and wrapIndex the
        // reused child slot. Negative indexes are ignored, and indexes past the end of the list
        // hide the child.
        if (realIndex < 0)
            return;

        if (realIndex < m_Friend.m_MyFriendsList.Count)
        {
            // The row for the friend at m_SinkNum, whose town was last requested, gets img_sink, a
            // hidden check group and a disabled button, so it cannot be chosen again.
            if (m_Friend.m_SinkNum == realIndex)
            {
                ObjectFinder.Seek(arg_This, new[] { "[group_check]" }).SetActive(false);
                ObjectFinder.Seek(arg_This, new[] { "img_sink" }).SetActive(true);
                arg_This.GetComponent<UIButton>().enabled = false;
            }
            else
            {
                // Rows are reused as the list scrolls, so a slot that last showed the m_SinkNum
                // row must have its mark removed and its button re-enabled.
                if (ObjectFinder.Seek(arg_This, new[] { "img_sink" }).activeSelf)
                    ObjectFinder.Seek(arg_This, new[] { "img_sink" }).SetActive(false);

                if (arg_This.GetComponent<UIButton>().enabled == false)
                    arg_This.GetComponent<UIButton>().enabled = true;
            }

            // The child is renamed to its list index; OnClick_GotoFriend parses this name back to
            // find the friend.
            arg_This.name = realIndex.ToString();

            // Nicknames longer than 4 characters are cut to the first 4 plus "...", so "Abcdefg"
            // shows as "Abcd..." while "Abcd" shows unchanged.
            if(m_Friend.m_MyFriendsList[realIndex].NickName.Length > 4)
                ObjectFinder.Seek(arg_This, new[] { "[group_name]", "lbl_name" }).GetComponent<UILabel>().text
                                = string.Format("{0}...", m_Friend.m_MyFriendsList[realIndex].NickName.Substring(0, 4));
            else
                ObjectFinder.Seek(arg_This, new[] { "[group_name]", "lbl_name" }).GetComponent<UILabel>().text
                                = string.Format("{0}", m_Friend.m_MyFriendsList[realIndex].NickName);

            ObjectFinder.Seek(arg_This, new[] { "[group_name]", "lbl_lv" }).GetComponent<UILabel>().text
                            = string.Format($"{m_Friend.m_MyFriendsList[realIndex].UserLevel}");

            // The check group follows IsHelpCheck only for rows other than m_SinkNum; that row
            // keeps it hidden from the branch above.
            if (m_Friend.m_SinkNum != realIndex)
            {
                if (m_Friend.m_MyFriendsList[realIndex].IsHelpCheck)
                    ObjectFinder.Seek(arg_This, new[] { "[group_check]" }).SetActive(true);
                else
                    ObjectFinder.Seek(arg_This, new[] { "[group_check]" }).SetActive(false);
            }

            // The class icon comes from the friend's town level, not from the user level shown in
            // lbl_lv.
            SetLevelSprite(arg_This, m_Friend.m_MyFriendsList[realIndex].UserTownLevel);
        }
        else
            arg_This.SetActive(false);
    }

    /// <summary>
    /// 이전메뉴와 새 메뉴 보이기를 결정
    /// </summary>
    public void ViewFriend(bool val)
    {
        // With val true every child is hidden except view_FriendMenu, which is shown; with val
        // false every child is shown except view_FriendMenu. The name check runs after the blanket
        // SetActive, so it overrides it for that child.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).gameObject.SetActive(!val);

            if (gameObject.transform.GetChild(i).name == "view_FriendMenu")
                gameObject.transform.GetChild(i).gameObject.SetActive(val);
        }
    }

    /// <summary>
    /// 친구 UI를 세팅합니다.
    /// myfriend = true면 친구목록, false이면 검색, 대기입니다.
    /// </summary>
    private void SettingFriendUI(bool myfriend)
    {
        // My-friends mode shows the list button and the left group, with neighbours at m_SinkNum -
        // 1 and m_SinkNum + 1. With 5 friends and m_SinkNum 2, prev shows friend 1 and next shows
        // friend 3. At index 0 prev is hidden, at index 4 next is hidden, and with a single friend
        // both are hidden.
        if (myfriend)
        {
            m_BtnFriendsList.SetActive(true);
            var left = ObjectFinder.Seek(m_FriendMenu_Default, new[] { "[group_left]" });
            left.SetActive(true);

            // Setting Left
            var name = ObjectFinder.Seek(left, new[] { "[group_prev]", "[group_name]" });
            // Next is reset to x 48 on every call and moved to x -50 only when prev is hidden, so
            // it takes prev's place at the left end.
            ObjectFinder.Seek(left, new[] { "[group_next]" }).transform.localPosition = new Vector3(48f, 0f, 0f);

            if (m_Friend.m_SinkNum == 0)    // 제일 왼쪽인 경우.
            {
                ObjectFinder.Seek(left, new[] { "[group_prev]" }).SetActive(false);
                ObjectFinder.Seek(left, new[] { "[group_next]" }).transform.localPosition = new Vector3(-50f, 0f, 0f);
            }
            else
            {
                ObjectFinder.Seek(left, new[] { "[group_prev]" }).SetActive(true);
                
                if(m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].NickName.Length > 4)
                    ObjectFinder.Seek(name, new[] { "lbl_name" }).GetComponent<UILabel>().text 
                                    = string.Format("{0}...", m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].NickName.Substring(0, 4));
                else
                    ObjectFinder.Seek(name, new[] { "lbl_name" }).GetComponent<UILabel>().text 
                                    = string.Format("{0}", m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].NickName);

                if (m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].IsHelpCheck)
                    ObjectFinder.Seek(left, new[] { "[group_prev]", "[group_check]" }).SetActive(true);
                else
                    ObjectFinder.Seek(left, new[] { "[group_prev]", "[group_check]" }).SetActive(false);
                ObjectFinder.Seek(name, new[] { "lbl_lv" }).GetComponent<UILabel>().text
                    = m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].UserLevel.ToString();
                // The prev group's class icon uses that neighbour's town level.
                SetLevelSprite(ObjectFinder.Seek(left, new[] { "[group_prev]" }),
                    m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].UserTownLevel);
            }

            // Setting Right
            name = ObjectFinder.Seek(left, new[] { "[group_next]", "[group_name]" });

            // The last index hides next; otherwise index m_SinkNum + 1 fills the next group the
            // same way prev was filled.
            if (m_Friend.m_SinkNum == m_Friend.m_MyFriendsList.Count - 1)   // 제일 오른쪽인 경우.
            {
                ObjectFinder.Seek(left, new[] { "[group_next]" }).SetActive(false);
            }
            else
            {
                ObjectFinder.Seek(left, new[] { "[group_next]" }).SetActive(true);

                if(m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].NickName.Length > 4)
                    ObjectFinder.Seek(name, new[] { "lbl_name" }).GetComponent<UILabel>().text
                                    = string.Format("{0}...", m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].NickName.Substring(0, 4));
                else
                    ObjectFinder.Seek(name, new[] { "lbl_name" }).GetComponent<UILabel>().text
                                    = string.Format("{0}", m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].NickName);


                if (m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].IsHelpCheck)
                    ObjectFinder.Seek(left, new[] { "[group_next]", "[group_check]" }).SetActive(true);
                else
                    ObjectFinder.Seek(left, new[] { "[group_next]", "[group_check]" }).SetActive(false);

                ObjectFinder.Seek(name, new[] { "lbl_lv" }).GetComponent<UILabel>().text
                    = m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].UserLevel.ToString();
                SetLevelSprite(ObjectFinder.Seek(left, new[] { "[group_next]" }),
                    m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].UserTownLevel);
            }

            // Center
            var center = ObjectFinder.Seek(m_FriendMenu_Default, new[] { "[group_center]" });
            // For friends, the guestbook button replaces add-friend.
            ObjectFinder.Seek(center, new[] { "[btn_addfriend]" }).SetActive(false);
            ObjectFinder.Seek(center, new[] { "[btn_guestbook]" }).SetActive(true);
        }
        else
        {
            // Search and pending modes hide the list button and the neighbour group, and show
            // add-friend in place of the guestbook.
            m_BtnFriendsList.SetActive(false);
            ObjectFinder.Seek(m_FriendMenu_Default, new[] { "[group_left]" }).SetActive(false);
            var center = ObjectFinder.Seek(m_FriendMenu_Default, new[] { "[group_center]" });
            ObjectFinder.Seek(center, new[] { "[btn_addfriend]" }).SetActive(true);
            ObjectFinder.Seek(center, new[] { "[btn_guestbook]" }).SetActive(false);
        }
    }

    /// <summary>
    /// 친구
    /// </summary>
    public void SettingFriendMenu(List<UserFriendMyFriendList> FriendsList, int num)
    {
        // Disables the shadow tween so the next OnClick_FriendList starts it again, then builds
        // my-friends mode and refreshes the list from m_Friend.
        m_Shadow.enabled = false;
        SettingFriendUI(true);
        CreateList();
    }

    /// <summary>
    /// 검색
    /// </summary>
    public void SettingFriendMenu(List<UserFriendSearchList> FriendsList, int num)
    {
        // Search results use the same layout as pending requests: add-friend shown and no list.
        m_Shadow.enabled = false;
        SettingFriendUI(false);
    }

    /// <summary>
    /// 대기
    /// </summary>
    public void SettingFriendMenu(List<UserFriendHopeList> FriendsList, int num)
    {
        m_Shadow.enabled = false;
        SettingFriendUI(false);
    }

    /// <summary>
    /// 버튼을 눌렀을 때
    /// </summary>
    public void OnClick_FriendList()
    {
        // Toggles between the default group and the friend list. Going forward hides the default
        // group at once and plays the shadow; going back plays it in reverse, resets it to its
        // start and hides the list. OnFinished_Shadow then reveals the group that was not hidden
        // here.
        if (!m_Shadow.enabled)
            m_Shadow.enabled = true;

        if (m_FriendTween)
        {
            m_FriendTween = false;
            m_Shadow.PlayForward();
            m_FriendMenu_Default.SetActive(false);
        }
        else
        {
            m_FriendTween = true;
            m_Shadow.PlayReverse();
            m_Shadow.ResetToBeginning();
            m_FriendMenu_List.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 친구 목록 중 이전 버튼을 눌렀을 때
    /// </summary>
    public void OnClick_Previous()
    {
        // The key is read from index m_SinkNum - 1 before the index is decremented;
        // SettingFriendUI hides the prev button at index 0.
        var request = default(FriendUserTownInfoRequest);
        request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        request.FriendUserKey = m_Friend.m_MyFriendsList[m_Friend.m_SinkNum - 1].FriendUserKey;

        // m_SinkNum moves before the reply arrives, so it already names the requested friend when
        // response_FriendUserTownInfoResponse runs.
        m_Friend.m_SinkNum = m_Friend.m_SinkNum - 1;
        m_Friend.m_MyFriend = true;
        // Uses the HTTP path, whose callback receives the response object directly rather than a
        // BinaryPacket.
        Undisposables.m_NetworkManager.HttpSend<FriendUserTownInfoRequest, FriendUserTownInfoResponse>("FriendTownList_V1", request, response_FriendUserTownInfoResponse);
    }

    /// <summary>
    /// 친구 목록 중 다음 버튼을 눌렀을 때
    /// </summary>
    public void OnClick_Next()
    {
        // Mirror of OnClick_Previous: reads the key at index m_SinkNum + 1, then advances the
        // index.
        var request = default(FriendUserTownInfoRequest);
        request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        request.FriendUserKey = m_Friend.m_MyFriendsList[m_Friend.m_SinkNum + 1].FriendUserKey;

        m_Friend.m_SinkNum = m_Friend.m_SinkNum + 1;
        m_Friend.m_MyFriend = true;
        Undisposables.m_NetworkManager.HttpSend<FriendUserTownInfoRequest, FriendUserTownInfoResponse>("FriendTownList_V1", request, response_FriendUserTownInfoResponse);
    }

    public void OnClick_GuestBook()
    {
        // Each call instantiates a new guestbook view under UI and opens it.
        var rootview_guestbook = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_GuestBook"));
        rootview_guestbook.transform.SetParent(GameObject.Find("UI").transform);

        rootview_guestbook.GetComponent<rootview_GuestBook>().Open();
    }

    /// <summary>
    /// 친구 요청 하기
    /// </summary>
    public void OnClick_AddFriend()
    {
        Debug.Log("OnClick_AddFriend");

        // The search list takes priority: when it has entries, a friend request is sent for the
        // search result at m_SinkNum. Otherwise, when pending entries exist, the request at
        // m_SinkNum is accepted with IsConfirm true. With both lists null or empty, nothing is
        // sent.
        if (m_Friend.m_SearchFriendsList != null && m_Friend.m_SearchFriendsList.Count != 0)
        {
            var request = default(VELROVIK.ClientServerPacket.ToServer.FriendUserHopeRequest);
            request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            request.HopeUserKey = m_Friend.m_SearchFriendsList[m_Friend.m_SinkNum].FriendUserKey;

            Undisposables.m_NetworkManager.Send<FriendUserHopeRequest, FriendUserHopeResponse>(request, response_FriendUserHopeResponse);
        }
        else if (m_Friend.m_HopeFriendsList != null && m_Friend.m_HopeFriendsList.Count != 0)
        {
            var request = default(VELROVIK.ClientServerPacket.ToServer.FriendUserHopeConfirmRequest);
            request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            request.HopeKey = m_Friend.m_HopeFriendsList[m_Friend.m_SinkNum].HopeKey;
            request.HopeUserKey = m_Friend.m_HopeFriendsList[m_Friend.m_SinkNum].HopeUserKey;
            request.IsConfirm = true;

            Undisposables.m_NetworkManager.Send<FriendUserHopeConfirmRequest, FriendUserHopeConfirmResponse>(request, response_FriendUserHopeConfirmResponse);
        }
    }

    public void OnClick_MyTown()
    {
        // m_TrainAni is set here and cleared again by the town-info response. The camera interval
        // is zeroed, active objects are stood down and the train is started before the invite flag
        // is cleared and the directing view is shown.
        m_Friend.m_TrainAni = true;
        var camMain = ObjectFinder.Seek(GameObject.Find("Cameras"), new[] { "cam_Main" }).GetComponent<cam_Main>();
        camMain.prop_Interval = 0;
        camMain.StandActiveObject(false);
        camMain.StartTrain();
        m_Friend.m_FriendInvite = false;
        ObjectFinder.Seek(GameObject.Find("UI"), new[] { "rootview_Directing" }).SetActive(true);
    }

    /// <summary>
    /// Tween 시작 끝났을 때.
    /// </summary>
    public void OnFinished_Shadow()
    {
        // With m_FriendTween true the default group is revealed, and with false the list is, so
        // the group OnClick_FriendList did not hide appears once the shadow tween ends.
        if (m_FriendTween)
            m_FriendMenu_Default.SetActive(true);
        else
            m_FriendMenu_List.gameObject.SetActive(true);
    }

    /// <summary>
    /// 친구의 타운으로 이동
    /// </summary>
    public void OnClick_GotoFriend(GameObject obj)
    {
        // The row's name holds its list index, as set in Create_MyFriendsList; a name that is not
        // an integer makes int.Parse throw.
        var num = int.Parse(obj.name);

        var request = default(FriendUserTownInfoRequest);
        request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        request.FriendUserKey = m_Friend.m_MyFriendsList[num].FriendUserKey;

        // As with previous/next, the index is set before the request so the reply sees the chosen
        // friend.
        m_Friend.m_SinkNum = num;
        m_Friend.m_MyFriend = true;
        Undisposables.m_NetworkManager.HttpSend<FriendUserTownInfoRequest, FriendUserTownInfoResponse>("FriendTownList_V1", request, response_FriendUserTownInfoResponse);
    }

    #endregion 

    #region Send/Receive

    private void response_FriendUserHopeConfirmResponse(BinaryPacket<FriendUserHopeConfirmResponse> packet)
    {
        // ResultNumber 0 is success. On success the new TransactionSerial is stored, a toast is
        // shown and the add-friend button is hidden. The open friends window's count then rises by
        // one with its maximum kept, so 7 of 30 becomes 8 of 30.
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2760));

            var friendsMenu = ObjectFinder.Seek(m_FriendMenu_Default, new[] { "[group_center]", "[btn_addfriend]" });

            if (friendsMenu.activeSelf)
                friendsMenu.SetActive(false);

            // 친구 수 갱신.
            var friends = ObjectFinder.Seek(GameObject.Find("UI"), new[] { "rootview_Friends(Clone)" });
            friends.GetComponent<rootview_Friends>().SetFriendsCount(rootview_Friends.TAB.MYFRIEND, friends.GetComponent<rootview_Friends>().m_Count_Now + 1, friends.GetComponent<rootview_Friends>().m_Count_Max);
        }
        else
        {
            // Failures are logged as the Result enum; DoneFriends and FriendOverFlow each show a
            // notice, and any other code is only logged.
            Debug.Log((FriendUserHopeConfirmResponse.Result)packet.Data.ResultNumber);
            if (packet.Data.ResultNumber == (int)(FriendUserHopeConfirmResponse.Result.DoneFriends))
            {
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2766));
            }
            else if (packet.Data.ResultNumber == (int)(FriendUserHopeConfirmResponse.Result.FriendOverFlow))
            {
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2767));
            }
        }
    }

    /// <summary>
    /// Success follows the same path as the confirm reply, apart from the friend-count update.
    /// </summary>
    private void response_FriendUserHopeResponse(BinaryPacket<FriendUserHopeResponse> packet)
    {
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2731));

            var friendsMenu = ObjectFinder.Seek(m_FriendMenu_Default, new[] { "[group_center]", "[btn_addfriend]" });

            if (friendsMenu.activeSelf)
                friendsMenu.SetActive(false);
        }
        else
        {
            // AlreadyFriend, DoneFriends and FriendOverFlow each show a notice, with DoneFriends
            // using the same text id as in the confirm reply; other failures are only logged.
            Debug.Log((FriendUserHopeResponse.Result)packet.Data.ResultNumber);
            if (packet.Data.ResultNumber == (int)(FriendUserHopeResponse.Result.AlreadyFriend))
            {
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2771));
            }
            else if (packet.Data.ResultNumber == (int)(FriendUserHopeResponse.Result.DoneFriends))
            {
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2766));
            }
            else if (packet.Data.ResultNumber == (int)(FriendUserHopeResponse.Result.FriendOverFlow))
            {
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2770));
            }
        }
    }

    /// <summary>
    /// On success m_TrainAni is cleared, reversing the true set by OnClick_MyTown. The zipped town
    /// bytes are unpacked into m_FriendTownInfo before CitySetting is called, so the new town data
    /// is in place first.
    /// </summary>
    private void response_FriendUserTownInfoResponse(FriendUserTownInfoResponse packet)
    {
        if (packet.ResultNumber == 0)
        {
            m_Friend.m_TrainAni = false;
            m_Friend.m_FriendTownInfo = Undisposables.m_NetworkManager.m_SharpZip.ByteZipGeneric<UserTownInfomation>(packet.UserTownInfomationBytes);
            m_Friend.CitySetting();
        }
        else
        {
            Debug.Log((FriendUserTownInfoResponse.Result)packet.ResultNumber);
        }
    }

    /// <summary>
    /// Stores the cooldown slots on Rootview_Methods, then creates the gacha view and hands it that
    /// same list with true before Open, so the view has its data when opened.
    /// </summary>
    private void response_UserGameDataHouseGachaFreeCoolDownListResponse(BinaryPacket<UserGameDataHouseGachaFreeCoolDownListResponse> packet)
    {
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            var rootview_methods = ObjectFinder.Seek(GameObject.Find("Tools"), new[] { "Rootview_Methods" }).GetComponent<rootview_Methods>();
            rootview_methods.m_CoolDownSlotData = packet.Data.HouseGachaFreeCoolDownSlotList;

            var rootview_gacha = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Gacha"));
            rootview_gacha.transform.SetParent(GameObject.Find("UI").transform);
            rootview_gacha.GetComponent<rootview_Gacha>().SettingData(rootview_methods.m_CoolDownSlotData, true);
            rootview_gacha.GetComponent<rootview_Gacha>().Open();
        }
        else
        {
            DebugHelper.Log($"* UserGameDataMapPieceResponse : {(UserGameDataHouseGachaFreeCoolDownListResponse.Result)packet.Data.ResultNumber}");
        }
    }

    #endregion

    /// <summary>
    /// The gacha view is created only in the response, so nothing opens when the server returns a
    /// non-zero result.
    /// </summary>
    public void OnClick_Gacha()
    {
        var request = default(UserGameDataHouseGachaFreeCoolDownListRequest);
        request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Undisposables.m_NetworkManager.Send<UserGameDataHouseGachaFreeCoolDownListRequest, UserGameDataHouseGachaFreeCoolDownListResponse>(request, response_UserGameDataHouseGachaFreeCoolDownListResponse);
    }

    /// <summary>
    /// [0] Store
    /// </summary>
    public void OnClick_Store()
    {
        // Activates the cached store view before Initialize so it is live when set up; Init must
        // already have run.
        m_go_Store.SetActive(true);
        m_go_Store.GetComponent<rootview_Store>().Initialize();
    }

    /// <summary>
    /// [1] Inventory
    /// </summary>
    public void OnClick_Inventory()
    {
        // Opens the cached inventory on the HOUSE category.
        m_go_Inventory.SetActive(true);
        m_go_Inventory.GetComponent<rootview_Inventory>().Initialize(Category.HOUSE);
    }

    /// <summary>
    /// [2] Resource Bag
    /// </summary>
    public void OnClick_ResourceBag()
    {
        // Each call instantiates a new bag view under UI and shows it.
        var rootview_Bag = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Bag"));
        rootview_Bag.transform.SetParent(GameObject.Find("UI").transform);
        rootview_Bag.GetComponent<rootview_Bag>().Show();
    }

    /// <summary>
    /// [3] Mapeditor
    /// </summary>
    public void onclick_EditMode(bool arg_Lock = false)
    {
        Debug.Log(arg_Lock);

        // Show receives !arg_Lock, so the default false passes true. The top menu is hidden before
        // the editor slides in.
        m_view_MapEditor.GetComponent<rootview_MapEditor>().Show(!arg_Lock);
        ShowTopMenu(false);
        LaunchMapEditor(true);
    }

    /// <summary>
    /// [4] Option
    /// </summary>
    public void onclick_Option()
    {
        var rootview_Option = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Option"));
        rootview_Option.transform.SetParent(GameObject.Find("UI").transform);
        rootview_Option.GetComponent<rootview_Option>().Show();
    }

    /// <summary>
    /// [5] Story
    /// </summary>
    public void onclick_Story()
    {
        var Story = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Story"));
        Story.transform.SetParent(GameObject.Find("UI").transform);

        var story = Story.GetComponent<view_Story>();
        story.Open();
        // Make_Stroy is called without an argument, so the story list is built from rows with
        // uid_house = 0.
        story.SettingData(Make_Stroy());
    }

    /// <summary>
    /// Collects the uid of every Story_PlantBook row whose uid_house matches, in the order the
    /// query steps them; no match gives an empty list.
    /// </summary>
    private List<int> Make_Stroy(int uid = 0)
    {
        List<int> uids = new List<int>();

        var query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Story_PlantBook", $"uid_house = { uid }",
            false,
             new[] {
                "*",
             }
        );

        // Step returns false once the rows run out, which ends the loop.
        while (query.Step())
            uids.Add(query.GetInteger("uid"));

        query.Release();

        return uids;
    }

    /// <summary>
    /// [6] Friend Window
    /// </summary>
    public void Open_FriendWindow()
    {
        var rootview_Friend = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_UserWindow"));
        rootview_Friend.transform.SetParent(GameObject.Find("UI").transform);
        // Initialize(false) runs on the new window before OpenFriendCard.
        rootview_Friend.GetComponent<rootview_UserWindow>().Initialize(false);
        rootview_Friend.GetComponent<rootview_UserWindow>().OpenFriendCard();
    }

    /// <summary>
    /// [7]Plant Book
    /// </summary>
    public void Open_PlantBook()
    {
        var rootview_PlantBook = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_PlantBook"));
        rootview_PlantBook.transform.SetParent(GameObject.Find("UI").transform);
        rootview_PlantBook.GetComponent<rootview_PlantBook>().Show();
    }

    /// <summary>
    /// [8] Mail
    /// </summary>
    public void OnClick_Mail()
    {
        // The mail view's parent comes from ObjectFinder.Seek with an empty path under UI, rather
        // than from UI's transform directly.
        var tempUi = ObjectFinder.Seek(GameObject.Find("UI"), new string[0]).transform;
        var rootview_Mailbox = (GameObject)Instantiate(Resources.Load("Prefabs/Rootviews/rootview_Mailbox"));
        rootview_Mailbox.transform.SetParent(tempUi);
        rootview_Mailbox.GetComponent<rootview_Mailbox>().Show();
    }

    /// <summary>
    /// [9] Friend
    /// </summary>
    public void OnClick_Friends()
    {
        var rootview_Friends = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Friends"));
        rootview_Friends.transform.SetParent(GameObject.Find("UI").transform);
        rootview_Friends.GetComponent<rootview_Friends>().Open();
    }

    /// <summary>
    /// [9] Achievement
    /// </summary>
    public void OnClick_Achievement()
    {
        var rootview_Achievement = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Achievement"));
        rootview_Achievement.transform.SetParent(GameObject.Find("UI").transform);
        rootview_Achievement.GetComponent<rootview_Achievement>().Open();
    }

    public void OnClick_NovelTest()
    {
        // Shows the dialog for the Inspector-set GROUP and KEY, passing true and null, with UID as
        // the last argument.
        ObjectFinder.SeekRootView(ObjectFinder.RootViewName.rootview_Dialog)
            .GetComponent<rootview_Dialog>()
            .ShowDialog(GROUP, KEY, true, null, UID);        
    }
}
