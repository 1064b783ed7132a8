/*
 * Shows a detail modal for one mandrake picked from the plant book, filling its labels, rank
 * stars, love bar and house skeleton from the passed query row plus several local database
 * lookups. It also poses a shared mandrake avatar found under "VirtualUI". Awake loads a list of
 * personal animation names, and OpenMandrakeDetail must run before the other handlers because it
 * sets m_Ani and hooks ChangeAnimation to the avatar's animation-complete event, which then cycles
 * through that list. The story and illust paths hide and later restore the avatar, while Close
 * unhooks the event, shows the plant book root again, resets the avatar scale and destroys this
 * object.
 */
using VELROVIK;
using System;
using System.Collections.Generic;
using UnityEngine;

public class view_MandrakeDetail : MonoBehaviour
{
    public GameObject m_Rank;
    public GameObject m_Class;

    public GameObject m_Story;
    public GameObject m_BtnStory;

    public GameObject m_Btn_Illust;

    public UITexture m_ImgaeMandrake;
    public Spine.Unity.SkeletonAnimation m_ImgaeHouse;
    public UILabel m_CharTitle;
    public UILabel m_CharName;
    public UILabel m_Lovable;
    public UILabel m_CharGender;
    public UILabel m_Birthday;
    public UILabel m_CharKind;
    public UILabel m_Comment;
    public UILabel m_Description;
    public UILabel m_Artist;
    public UISprite m_LoveIcon;
    public UIProgressBar m_Bar;

    //Mandrake
    private int nCount = 0;
    /// <summary>
    /// Mandrake id resolved from the house in OpenMandrakeDetail and reused by every later
    /// animation change.
    /// </summary>
    private int uid = 0;
    private string m_Personality = string.Empty;
    private Spine.Unity.SkeletonAnimation m_Ani;
    /// <summary>
    /// Trimmed animation names from AvatarCombination rows, with "drag" left out; each is
    /// upper-cased and parsed as a Character.Animation name in ChangeAnimation.
    /// </summary>
    private List<string> m_RootCharacter = new List<string>();
    [HideInInspector]
    public GameObject m_Mandrake;

    //illust
    private int illustLevel = 0;
    /// <summary>
    /// True once the house level has reached illustLevel; it decides whether tapping the mandrake
    /// opens the illust or shows a message.
    /// </summary>
    private bool illust = false;
    public struct IllustData
    {
        public int HouseId;
        public int MandId;
        public string MandName;
        public string MandTitle;
        public string Stand_Cutin;
        public string Stand_Illust;
        public string Artist;
    }

    /// <summary>
    /// Snapshot of the selected row, handed unchanged to view_IllustDetail when the illust opens.
    /// </summary>
    private IllustData m_Illustdata;


    private void Awake()
    {
        // The avatar object is looked up here for m_Ani and looked up again in OpenMandrakeDetail.
        m_Mandrake = ObjectFinder.Seek(GameObject.Find("VirtualUI"), new string[] { "vui_Mandrake" });

        SQLiteQuery rootview_db = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
            "AvatarCombination",
            "key = 'animation' and type = 'personal'", false,
            new string[] { "*" });
        int nLoopCount = 0;
        while (rootview_db.Step())
        {
            if (rootview_db.GetString("value").Trim() != "drag")
            {
                m_RootCharacter.Add(rootview_db.GetString("value").Trim());
                nLoopCount++;
            }
        }
    }

    /// <summary>モーダルの初期化</summary>
    public void OpenMandrakeDetail(SQLiteQuery qr_db)
    {
        ESCWindowCloser.Register(gameObject, Close, false);
        // m_Ani comes from the avatar found in Awake, before the lookup below replaces m_Mandrake.
        m_Ani = ObjectFinder.Seek(m_Mandrake, new string[] { "aniclip_Front" }).GetComponent<Spine.Unity.SkeletonAnimation>();

        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }

        m_Mandrake = ObjectFinder.Seek(GameObject.Find("VirtualUI"), new string[] { "vui_Mandrake" });
        m_Mandrake.SetActive(true);
        GameObject gobj = ObjectFinder.Seek(m_Mandrake, new string[] { "aniclip_Front" });
        // Moves the avatar to the right and doubles its size for this modal; Close restores the
        // scale but not the position.
        gobj.transform.localPosition = new Vector3(400f, 20f, 0f);
        gobj.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);

        m_Illustdata = new IllustData();
        m_Illustdata.Artist = qr_db.GetString("artist");
        m_Illustdata.HouseId = qr_db.GetInteger("houseid");
        m_Illustdata.MandId = qr_db.GetInteger("mandrakeid");
        m_Illustdata.MandName = qr_db.GetString("mand_name");
        m_Illustdata.MandTitle = qr_db.GetString("mand_title");
        m_Illustdata.Stand_Cutin = qr_db.GetString("stand_cutin");
        m_Illustdata.Stand_Illust = qr_db.GetString("stand_illust");

        // Hides the plant book root behind the modal; Close shows it again.
        ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_PlantBook(Clone)", "Root" }).SetActive(false);
        Undisposables.m_ResourcePool.ReadIllust(qr_db.GetString("stand_cutin"), m_ImgaeMandrake);

        HouseInfo info = new HouseInfo();
        // Finds the owned house whose HouseId equals the row's "uid" column; with no match, info
        // keeps its freshly constructed defaults.
        for (int loop = 0; loop < UserInfoManager.m_MandList.Count; loop++)
        {
            if (UserInfoManager.m_MandList[loop].HouseId == qr_db.GetInteger("uid"))
            {
                info = UserInfoManager.m_MandList[loop];
                break;
            }
        }

        // Highest level in the house's level group; when the current level equals it, the master
        // love icon is shown.
        SQLiteQuery qr = LocalDBManager.GetQueryResult(
            QueryBuilder.Style.SELECT,
            "HouseLevelTables",
            string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0})", info.HouseId),
            false,
            new string[] { "max(level) lv" });
        qr.Step();
        int maxLevel = qr.GetInteger("lv");
        if (maxLevel == info.Level)
        {
            m_LoveIcon.spriteName = "icon_love_master_small";
        }
        else
        {
            m_LoveIcon.spriteName = "icon_love";
        }
        qr.Release();

        //表示に関する代入処理開始
        SQLiteQuery q_db = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
            "HouseConstructing", string.Format("uid={0} AND ismaxlevel = 'Yes'", qr_db.GetInteger("houseid")), false,
            new string[] { "ismaxlevel", "respath" });

        q_db.Step();

        // The max-level construction's respath names both the bundle and the skeleton asset, e.g.
        // "x" gives "x.unity3d" and "x_SkeletonData".
        string filename = q_db.GetString("respath") + ".unity3d";
        string adds = q_db.GetString("respath") + "_SkeletonData";

        q_db.Release();

        // The "animation" clip is set only in the callback, after the skeleton data has been
        // assigned.
        Undisposables.m_ResourcePool.SetDataAsset(m_ImgaeHouse, filename, adds, new AssetResourcePool.delegate_Atlas_Next(() =>
            {
                m_ImgaeHouse.AnimationName = "animation";
            }));

        m_CharTitle.text = qr_db.GetString("mand_title");
        // Level 3 gives "Lv3 " followed by the name.
        m_CharName.text = string.Format("Lv{0} {1}", info.Level, qr_db.GetString("mand_name"));
        m_CharGender.text = qr_db.GetString("gender");
        m_Birthday.text = qr_db.GetString("birthday");
        m_CharKind.text = qr_db.GetString("kind");
        m_Comment.text = qr_db.GetString("comment");
        m_Description.text = qr_db.GetString("description");
        m_Personality = qr_db.GetString("personality");

        m_Artist.text = String.Format("[67a3d6]Illust by[-] {0}", qr_db.GetString("artist"));
        uid = dbwrapper_House.GetMandrakeId(info.HouseId);

        SpineHelper.ChangeMandrakeAvatar(m_Ani, uid, true);
        SpineHelper.ChangeMandrakeAnimation(m_Ani, Character.Animation.STAND, uid, true);
        // Each completed animation advances to the next entry in m_RootCharacter; Close removes
        // this handler.
        m_Ani.state.Complete += ChangeAnimation;

        SQLiteQuery temp_qr = dbwrapper_House.GetQR_HouseInfo(info.HouseId, new string[] { "mandrake_grade", "mandrake_class" });
        temp_qr.Step();

        int classLevel = temp_qr.GetInteger("mandrake_class");
        // Class 1 uses the normal icon; any other class uses the rare one.
        ObjectFinder.Seek(m_Class, new string[] { "img_icon" }).GetComponent<UISprite>().spriteName = classLevel == 1 ? "icon_mandrake_n" : "icon_mandrake_r";

        int rank = temp_qr.GetInteger("mandrake_grade");
        // Centres the visible stars 14 apart around zero: rank 3 gives firstpos -14, so stars sit
        // at -14, 0 and 14; rank 5 gives -28 through 28.
        int firstpos = -28 + 7 * (5 - rank);
        for (int order = 0; order < 5; order++)
        {
            m_Rank.transform.GetChild(order).gameObject.SetActive(order < rank);
            m_Rank.transform.GetChild(order).localPosition = new Vector2(firstpos + 14 * order, 0f);
            m_Rank.transform.GetChild(order).GetComponent<UISprite>().spriteName = classLevel == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
        }

        temp_qr.Release();

        // Reads the next level's requirement, or the current level's when already at max, e.g. 30
        // desirability of 120 shows "30/120" with the bar at 0.25.
        temp_qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseLevelTables",
            string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0}) and level ={1}",
            info.HouseId, info.Level < maxLevel ? info.Level + 1 : info.Level),
            false, new string[] { "required_desirability" });
        temp_qr.Step();
        m_Lovable.text = string.Format("{0:F0}/{1:F0}", info.m_Desirability, temp_qr.GetInteger("required_desirability"));
        m_Bar.value = (float)info.m_Desirability / (float)temp_qr.GetInteger("required_desirability");
        temp_qr.Release();
        /*---------イラスト情報の収集-------*/

        temp_qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MandrakeLevelReward",
            string.Format("uid = {0}", info.HouseId), false, new string[] { "illust_level" });
        temp_qr.Step();

        illustLevel = temp_qr.GetInteger("illust_level");

        // Level equal to illustLevel counts as unlocked; the button background is grayed when
        // locked.
        illust = info.Level < illustLevel ? false : true;
        ObjectFinder.Seek(m_Btn_Illust, new string[] { "img_bg" }).GetComponent<UISprite>().GrayScale(!illust);
        temp_qr.Release();
    }

    /// <summary>ストーリー表示項目の作成</summary>
    private List<int> Make_Stroy(int uid)
    {
        // Collects the story uids for one house in the order the query returns them.
        List<int> sortlist = new List<int>();
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
            "Story_PlantBook",
            string.Format("uid_house = {0}", uid), false, new string[] { "*" });

        while (qr.Step())
        {
            sortlist.Add(qr.GetInteger("uid"));
        }

        qr.Release();

        return sortlist;
    }

    /// <summary>ストーリー表示のオープン処理</summary>
    public void StoryOpen()
    {
        // While the story is open, ESC routes to StoryClose; the avatar and house image are hidden
        // so they do not cover it.
        ESCWindowCloser.Register(gameObject, StoryClose, false);
        m_Mandrake.SetActive(false);
        m_ImgaeHouse.gameObject.SetActive(false);
    }

    /// <summary>ストーリー表示のクローズ処理</summary>
    public void StoryClose()
    {
        ESCWindowCloser.Remove(StoryClose);
        m_Mandrake.SetActive(true);
        m_ImgaeHouse.gameObject.SetActive(true);
    }

    public void ChangeAnimation(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        nCount++;
        // nCount is incremented before use, so the first completion plays index 1 and index 0
        // comes back only after wrapping; an empty list makes the indexing below throw.
        if (nCount >= m_RootCharacter.Count)
        {
            nCount = 0;
        }
        // Enum.Parse throws if a stored name, upper-cased, matches no Character.Animation member.
        Character.Animation animation = (Character.Animation)Enum.Parse(typeof(Character.Animation), m_RootCharacter[nCount].ToUpper());
        SpineHelper.ChangeMandrakeAnimation(m_Ani, animation, uid, true);
    }

    public void OnClickMandrake()
    {
        // When unlocked, this view and the avatar are hidden, and the cutin prefab is parented to
        // the plant book root with CloseIllust as its return callback.
        if (illust == true)
        {
            m_Mandrake.SetActive(false);
            gameObject.SetActive(false);
            GameObject Cutin = (GameObject)Instantiate(Resources.Load("Prefabs/view_CutinDetail"));
            Cutin.transform.parent = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_PlantBook(Clone)" }).transform;
            Cutin.GetComponent<view_IllustDetail>().OpenIllust(m_Illustdata, CloseIllust);
        }
        else
        {
            // When locked, message 1812 is formatted with the required level.
            MessageBoxManager.ShowSimpleCheckBox(String.Format(TextConvertor.Load(1812), illustLevel));
        }
    }

    private void CloseIllust()
    {
        gameObject.SetActive(true);
        m_Mandrake.SetActive(true);
    }

    public void Close()
    {
        ESCWindowCloser.Remove(Close);
        // The avatar outlives this object, so the handler must be detached here or it would keep
        // firing on the destroyed view.
        m_Ani.state.Complete -= ChangeAnimation;
        ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_PlantBook(Clone)", "Root" }).SetActive(true);
        m_Mandrake.SetActive(false);
        GameObject gobj = ObjectFinder.Seek(m_Mandrake, new string[] { "aniclip_Front" });
        gobj.transform.localScale = Vector3.one;
        Destroy(gameObject);
    }
}
