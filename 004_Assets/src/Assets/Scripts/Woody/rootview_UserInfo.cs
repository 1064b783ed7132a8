/*
 * Drives the top HUD bar for the player's own town and for a friend's town. init looks up and
 * caches the scene objects by name and reads the highest level from the local PlayerLevel table,
 * then calls Refresh, which fills the profile, bag, star and coin displays from static manager
 * values. init must run before the other methods, because they use the cached fields. When a
 * friend is visited, a SettingFriendInfo overload turns the friend record into a
 * CharacterIdentity, dresses and activates the friend character through SetAvatar, and fills the
 * view_Friend labels and class icon; ViewFriend swaps which panels are shown. The remaining
 * handlers hide the HUD, open the user window, cash shop, bag and photo mode, and animate the bag
 * icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VELROVIK.ShareDataFormat;
using Spine.Unity;

public class rootview_UserInfo : MonoBehaviour
{
    /// <summary>
    /// The private object fields below are assigned only in init.
    /// </summary>
    private view_UserProfile m_UserProfile;
    private UILabel m_BagSlot;
    private UILabel m_Cash;
    private UILabel m_Coin;
    private SkeletonAnimation m_FriendAvatar;
    private GameObject m_Cashshop;
    private GameObject m_Inven;
    private GameObject m_ViewMode;
    private GameObject m_SuddenEvent;
    private MakeCity_Friend m_Freind;
    /// <summary>
    /// Highest level found in the PlayerLevel table; Refresh compares the player's level against it
    /// to choose how the level bar is drawn.
    /// </summary>
    private int UserMaxLevel;
    /// <summary>
    /// Written by each SettingFriendInfo overload when a friend is shown, and stays empty until
    /// then.
    /// </summary>
    [HideInInspector] public string m_FriendTownName = string.Empty;

    public void init()
    {
       
        // The m_FriendInvite flag on this component decides which branch InActiveWithOutCashShop
        // takes.
        m_Freind = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend")
            .GetComponent<MakeCity_Friend>();

        m_FriendAvatar = ObjectFinder.Seek(GameObject.Find("Objects"), "Characters", "FriendCharacter", "aniclip_Front")
            .GetComponent<SkeletonAnimation>();

        m_UserProfile = ObjectFinder.Seek(gameObject, "[group_user_info]")
            .GetComponent<view_UserProfile>();
        
        m_Inven = ObjectFinder.Seek(gameObject, "[group_inven]");
        m_ViewMode = ObjectFinder.Seek(gameObject, "[btn_photo_mode]");
        m_SuddenEvent = ObjectFinder.Seek(gameObject, "[group_SuddenEvent]");

        // Searched under m_Inven, so m_Inven has to be assigned above first.
        m_BagSlot = ObjectFinder.Seek(m_Inven, "lbl_value")
            .GetComponent<UILabel>();

        m_Cash = ObjectFinder.Seek(gameObject, "[group_star]", "lbl_value")
            .GetComponent<UILabel>();

        m_Coin = ObjectFinder.Seek(gameObject, "[group_coin]", "lbl_value")
            .GetComponent<UILabel>();

        m_Cashshop = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Cashshop");

        // Sorting by level in descending order with limit 1 returns a single row, the one with the
        // highest level.
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "PlayerLevel", "1=1 order by level desc limit 1", false,
            new string[]
            {
                "*"
            });
        // Step moves onto that row, so it has to come before GetInteger; Release afterwards frees
        // the query.
        query.Step();

        UserMaxLevel = query.GetInteger("level");
        query.Release();

        // Called last because it reads every cached label and UserMaxLevel.
        Refresh();
    }

    /// <summary>
    /// Turns on the friend character's parent if needed, then loads skeleton data when none is
    /// assigned so the skins have a skeleton to apply to. It then applies avatarData, hides the
    /// MANDRAKE part, and enables the parent's UserCharacter, Seeker and BehaviorTree setup.
    /// </summary>
    void SetAvatar(CharacterIdentity avatarData)
    {
        Transform charParent = m_FriendAvatar.transform.parent;
        if (!charParent.gameObject.activeSelf)
            charParent.gameObject.SetActive(true);

        if (m_FriendAvatar.SkeletonDataAsset == null)
        {
            Debug.Log("#############  m_FriendAvatar.SkeletonDataAsset is null   ################");
            m_FriendAvatar.GetComponent<CharacterLoader>().Load();
        }

        SpineHelper.SetAvatarFromData(m_FriendAvatar, avatarData);
        SpineHelper.DisablePart(m_FriendAvatar, SpineHelper.AvatarPart.MANDRAKE);

        charParent.GetComponent<UserCharacter>().FriendAvatarInit(avatarData);
        charParent.GetComponent<Seeker>().enabled = true;
        charParent.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = true;
    }

    /// <summary>
    /// Same steps for the player's own character, except that it is found by path on every call and
    /// there is no skeleton-loading step.
    /// </summary>
    public void SetUserAvatar(CharacterIdentity avatarData)
    {
        Transform userAvatar = ObjectFinder.Seek(GameObject.Find("Objects"), "Characters", "UserCharacter").transform;
        if (!userAvatar.gameObject.activeSelf)
            userAvatar.gameObject.SetActive(true);

        SkeletonAnimation mainForContent = ObjectFinder.Seek(userAvatar.gameObject, "aniclip_Front")
            .GetComponent<SkeletonAnimation>();

        SpineHelper.SetAvatarFromData(mainForContent, avatarData);
        SpineHelper.DisablePart(mainForContent, SpineHelper.AvatarPart.MANDRAKE);

        userAvatar.GetComponent<UserCharacter>().FriendAvatarInit(avatarData);
        userAvatar.GetComponent<Seeker>().enabled = true;
        userAvatar.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = true;
    }

    /// <summary>
    /// Sets the camera's photo-mode flag, then hides the UI through the same camera component.
    /// </summary>
    public void onclick_PhotoMode()
    {
        cam_Main CameraMainForPhotoMode = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main")
            .GetComponent<cam_Main>();

        CameraMainForPhotoMode.m_PhotoMode = true;
        CameraMainForPhotoMode.SetActiveUI(false);
    }

    /// <summary>
    /// While the friend invite flag is false, value shows or hides the profile, inventory and photo
    /// button. Hiding also turns off the sudden-event group; showing hands over to
    /// MandTalkManager.ShowRootView and does not turn the group back on here. While the flag is
    /// true, only the sudden-event group is hidden, whatever value is. The cash shop is never
    /// touched.
    /// </summary>
    public void InActiveWithOutCashShop(bool value)
    {
        Debug.Log("m_Freind : " + m_Freind);
        Debug.Log("m_UserProfile : " + m_UserProfile);
        Debug.Log("m_Inven : " + m_Inven);
        Debug.Log("m_ViewMode : " + m_ViewMode);
        Debug.Log("m_SuddenEvent : " + m_SuddenEvent);
        if (m_Freind.m_FriendInvite == false)
        {
            m_UserProfile.gameObject.SetActive(value);
            m_Inven.SetActive(value);
            m_ViewMode.SetActive(value);
            if (value == false)
                m_SuddenEvent.SetActive(false);
            else
            {
                MandTalkManager.ShowRootView();
            }
        }
            
        else
            m_SuddenEvent.SetActive(false);
    }

    /// <summary>
    /// num must be a valid index into FriendsList. For example, Level 12 with NickName "Mo" gives
    /// the label "Lv.12 Mo". The three overloads differ only in their record type and in which
    /// level field they read.
    /// </summary>
    public void SettingFriendInfo(List<UserFriendHopeList> FriendsList, int num)
    {
        UserFriendHopeList friend = FriendsList[num];

        CharacterIdentity avatarData = new CharacterIdentity();
        avatarData.m_SkinNum_Hair = friend.AvataHair;
        avatarData.m_SkinNum_Face = friend.AvataFace;
        avatarData.m_SkinNum_Dress = friend.AvataDress;
        avatarData.m_SkinNum_Glasses = friend.AvataAccessory;
        avatarData.m_SkinNum_Hat = friend.AvataHat;
        avatarData.m_SkinNum_Weapon = friend.AvataGear;
        avatarData.m_Personality = friend.Personality;

        SetAvatar(avatarData);

        GameObject view_Friend = ObjectFinder.Seek(gameObject, "view_Friend");
        ObjectFinder.Seek(view_Friend, "lbl_name")
            .GetComponent<UILabel>().text = string.Format("Lv.{0} {1}", friend.Level, friend.NickName);

        // The chained assignment writes the town name into both the label and m_FriendTownName.
        ObjectFinder.Seek(view_Friend, "lbl_town_name")
            .GetComponent<UILabel>().text = m_FriendTownName = friend.TownName;

        // The friend's town level selects a TownHall row, and its icon_class value chooses the
        // sprite in the CLASSICON atlas.
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", friend.UserTownLevel), false,
            new string[] { "icon_class" });
        query.Step();

        Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(view_Friend, "img_class").GetComponent<UISprite>(),
               AssetResourcePool.AtlasType.CLASSICON, query.GetInteger("icon_class"));
        query.Release();
    }

    /// <summary>
    /// Same as the overload above, but it reads UserLevel for the name label.
    /// </summary>
    public void SettingFriendInfo(List<UserFriendMyFriendList> FriendsList, int num)
    {
        UserFriendMyFriendList friend = FriendsList[num];

        CharacterIdentity avatarData = new CharacterIdentity();
        avatarData.m_SkinNum_Hair = friend.AvataHair;
        avatarData.m_SkinNum_Face = friend.AvataFace;
        avatarData.m_SkinNum_Dress = friend.AvataDress;
        avatarData.m_SkinNum_Glasses = friend.AvataAccessory;
        avatarData.m_SkinNum_Hat = friend.AvataHat;
        avatarData.m_SkinNum_Weapon = friend.AvataGear;
        avatarData.m_Personality = friend.Personality;

        SetAvatar(avatarData);

        GameObject view_Friend = ObjectFinder.Seek(gameObject, "view_Friend");
        ObjectFinder.Seek(view_Friend, "lbl_name")
            .GetComponent<UILabel>().text = string.Format("Lv.{0} {1}", friend.UserLevel, friend.NickName);

        ObjectFinder.Seek(view_Friend, "lbl_town_name")
            .GetComponent<UILabel>().text = m_FriendTownName = friend.TownName;

        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", friend.UserTownLevel), false,
            new string[] { "icon_class" });
        query.Step();

        Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(view_Friend, "img_class").GetComponent<UISprite>(),
               AssetResourcePool.AtlasType.CLASSICON, query.GetInteger("icon_class"));
        query.Release();
    }

    /// <summary>
    /// Same as the overload above, for search results.
    /// </summary>
    public void SettingFriendInfo(List<UserFriendSearchList> FriendsList, int num)
    {
        UserFriendSearchList friend = FriendsList[num];

        CharacterIdentity avatarData = new CharacterIdentity();
        avatarData.m_SkinNum_Hair = friend.AvataHair;
        avatarData.m_SkinNum_Face = friend.AvataFace;
        avatarData.m_SkinNum_Dress = friend.AvataDress;
        avatarData.m_SkinNum_Glasses = friend.AvataAccessory;
        avatarData.m_SkinNum_Hat = friend.AvataHat;
        avatarData.m_SkinNum_Weapon = friend.AvataGear;
        avatarData.m_Personality = friend.Personality;

        SetAvatar(avatarData);

        GameObject view_Friend = ObjectFinder.Seek(gameObject, "view_Friend");
        ObjectFinder.Seek(view_Friend, "lbl_name")
            .GetComponent<UILabel>().text = string.Format("Lv.{0} {1}", friend.UserLevel, friend.NickName);

        ObjectFinder.Seek(view_Friend, "lbl_town_name")
            .GetComponent<UILabel>().text = m_FriendTownName = friend.TownName;

        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", friend.UserTownLevel), false,
            new string[] { "icon_class" });
        query.Step();

        Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(view_Friend, "img_class").GetComponent<UISprite>(),
               AssetResourcePool.AtlasType.CLASSICON, query.GetInteger("icon_class"));
        query.Release();
    }

    public void Refresh()
    {
        /// 상단 UI..
        m_UserProfile.SetNickName(UserInfoManager.m_NickName);
        m_UserProfile.SetTownName(UserInfoManager.m_TownName);

        m_UserProfile.SetLevel(UserInfoManager.prop_Level);
        // Below the maximum level, the bar shows experience over the level's maximum: 150 of 300
        // gives 0.5, and the float cast stops integer division from giving 0. At or above the
        // maximum, it shows 0 with the flag set to true.
        if(UserMaxLevel > UserInfoManager.prop_Level)
            m_UserProfile.SetLevelProgress((float)UserInfoManager.prop_Exp / UserInfoManager.m_MaxExp, false);
        else
            m_UserProfile.SetLevelProgress(0, true);

        // For example, 12 items in a 40-slot bag gives the text "12/40" and a bar value of 1/40 ×
        // 12 = 0.3.
        m_BagSlot.text = string.Format("{0}/{1}", InventoryManager.m_Bag_CurrentItemCount, InventoryManager.m_Bag_MaxItemCount);
        ObjectFinder.Seek(m_BagSlot.transform.parent.gameObject, "[pb]")
            .GetComponent<UIProgressBar>().value = 1f / InventoryManager.m_Bag_MaxItemCount * InventoryManager.m_Bag_CurrentItemCount;

        // The "#,##0" format adds group separators, so 1234567 is shown as 1,234,567 with the
        // current culture's separator.
        m_Cash.text = UserInfoManager.m_Cash.ToString("#,##0");
        m_Coin.text = UserInfoManager.m_Coin.ToString("#,##0");
    }

    /// <summary>
    /// Stops any running tween and resets the scale before starting a new one, so repeated calls
    /// don't build up on an icon that is already enlarged.
    /// </summary>
    public void WiggleBagUI()
    {
        UISprite img_icon = ObjectFinder.Seek(m_Inven, "img_icon").GetComponent<UISprite>();

        iTween.Stop(img_icon.gameObject);
        img_icon.transform.localScale = Vector2.one;

        StartCoroutine(WiggleBagUICoroutine());
    }

    /// <summary>
    /// Waits one frame before adding the punch, so the removal from iTween.Stop can finish first.
    /// </summary>
    private IEnumerator WiggleBagUICoroutine()
    {
        yield return null;

        float wiggleTime = 1;
        float wiggleForce = 1;

        UISprite sprite = ObjectFinder.Seek(m_Inven, "img_icon").GetComponent<UISprite>();
        // Punches x and y by 1 in local scale for 1 second with easeOutCirc, and the icon settles
        // back to the scale it was reset to.
        iTween.PunchScale(sprite.gameObject, iTween.Hash(
            "y", wiggleForce,
            "x", wiggleForce,
            "time", wiggleTime,
            "islocal", true,
            "easetype", "easeOutCirc"));
    }

    /// <summary>
    /// Looks the group up again on every click instead of using m_SuddenEvent.
    /// </summary>
    public void OnClick_SuddenEvent()
    {
        ObjectFinder.Seek(gameObject, "[group_SuddenEvent]")
            .GetComponent<view_SuddenEvent>().Onclick_Show();
    }

    public void onclick_ResourceBag()
    {
        // Every click creates a new bag view from Resources and parents it under the UI root.
        GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Bag"));
        go.transform.SetParent(GameObject.Find("UI").transform);
        go.GetComponent<rootview_Bag>().Show();
    }

    /// <summary>
    /// Always hides the main UI first. A null obj opens a new user window on the player's info
    /// card. Otherwise, only while the cash shop is inactive, the object's name picks the star or
    /// coin tab, and any other name opens nothing. ChangeTab runs before Show so the shop opens on
    /// that tab.
    /// </summary>
    public void OpenWindow(GameObject obj = null)
    {
        MapManager.Show_MainUI(false, "none");

        if (obj == null)
        {
            GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_UserWindow"));
            go.transform.SetParent(GameObject.Find("UI").transform);
            go.GetComponent<rootview_UserWindow>().Initialize(false);
            go.GetComponent<rootview_UserWindow>().OpenMyInfoCard();
        }   // base openwindow
        else if (m_Cashshop.activeSelf == false)
        {
            if (obj.name == "[group_star]")
            {
                m_Cashshop.GetComponent<rootview_Cashshop>().ChangeTab(CashCategory.STAR, 0);
                m_Cashshop.GetComponent<rootview_Cashshop>().Show();
            }   // openwindow at star
            else if (obj.name == "[group_coin]")
            {
                m_Cashshop.GetComponent<rootview_Cashshop>().ChangeTab(CashCategory.COIN, 0);
                m_Cashshop.GetComponent<rootview_Cashshop>().Show();
            }   // openwindow at coin
        }
    }

    public void ViewFriend(bool val)
    {
        // Every child except the sudden-event group is set to !val, and view_Friend is then set
        // back to val. So true shows only the friend view, and false restores the rest and hides
        // it.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (gameObject.transform.GetChild(i).name != "[group_SuddenEvent]")
            {
                gameObject.transform.GetChild(i).gameObject.SetActive(!val);
                if (gameObject.transform.GetChild(i).name == "view_Friend")
                {
                    gameObject.transform.GetChild(i).gameObject.SetActive(val);
                }
            }
        }
    }
}
