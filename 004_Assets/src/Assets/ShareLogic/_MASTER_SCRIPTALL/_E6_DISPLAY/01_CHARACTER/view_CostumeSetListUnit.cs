/*
 * Renders one costume set cell as a Spine avatar with a name label and optional store badges. The
 * first SetUnit lazily runs Initialize to find and load the skeleton. Each SetUnit then hides
 * parts absent from the set and reads the set's row from CostumeItems_SetList. It also reads each
 * included part's row from its per-part table, swaps in the skins and clears the selection
 * highlight. Click handlers report to RootviewDictionary.Costume.
 */
using UnityEngine;

public class view_CostumeSetListUnit : MonoBehaviour
{
    private rootview_Costume.Mode m_Type;
    private int m_Uid;
    private CostumeDetail m_Detail;
    private bool m_Initialized = false;
    private Spine.Unity.SkeletonAnimation m_Renderer;
    
    public virtual void Initialize()
    {
        m_Initialized = true;

        m_Renderer = ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "spine", "spine_obj" }).GetComponent<Spine.Unity.SkeletonAnimation>();

        // Loads the skeleton only when no data asset is assigned yet, so the skin swaps below have
        // a skeleton to act on.
        if (m_Renderer.SkeletonDataAsset == null)
        {
            m_Renderer.GetComponent<CharacterLoader>().Load();
        }

        SpineHelper.SwapAvatarPart(m_Renderer, SpineHelper.AvatarPart.DRESS, "1_500");
    }

    public virtual void SetUnit(int arg_Uid, CostumeDetail arg_Detail, rootview_Costume.Mode arg_Type)
    {
        m_Uid = arg_Uid;
        m_Detail = arg_Detail;
        m_Type = arg_Type;

        if (!m_Initialized)
        {
            Initialize();
        }

        // Runs before the swaps below, so a cell reused from the pool loses parts of its previous
        // set. A HEAD disabled here can still be set later by a head-worn part's skinref.
        foreach (SpineHelper.AvatarPart part in System.Enum.GetValues(typeof(SpineHelper.AvatarPart)))
        {
            if ((m_Detail.m_Part & part) == 0)
            {
                SpineHelper.DisablePart(m_Renderer, part);
            }
        }

        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems_SetList", string.Format("uid='{0}'", m_Uid), false, new string[] { "name", "state", "event" });
        // Only the first result row is read.
        query.Step();
        string name = query.GetString("name");
        
        if (m_Type == rootview_Costume.Mode.STORE)
        {
            ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "event", "new" }).SetActive(query.GetString("state").Equals("NEW"));
            ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "event", "sale" }).SetActive(query.GetString("state").Equals("SALE"));
            ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "event", "hot" }).SetActive(query.GetString("state").Equals("HOT"));
            ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "event", "event" }).SetActive(query.GetString("event").Equals("Y"));
        }

        // Released before the variable is reused for the per-part queries.
        query.Release();
        
        foreach (SpineHelper.AvatarPart part in System.Enum.GetValues(typeof(SpineHelper.AvatarPart)))
        {
            if ((m_Detail.m_Part & part) != 0)
            {
                query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, string.Format("CostumeItems_{0}", part.ToString()), string.Format("image='{0}'", m_Detail.GetImage(part)), false, new string[] { "skin", "name", "skinref" });
                query.Step();
                
                string itemName = query.GetString("name");
                string skin = query.GetString("skin");
                string sref = query.GetString("skinref");

                query.Release();

                SpineHelper.SwapAvatarPart(m_Renderer, part, skin);

                switch (part)
                {
                    // Head-worn parts also set the HEAD slot from the item's skinref column.
                    case SpineHelper.AvatarPart.HAT:
                    case SpineHelper.AvatarPart.HAIR:
                    case SpineHelper.AvatarPart.FACE:
                    case SpineHelper.AvatarPart.GLASSES:
                        SpineHelper.SwapAvatarPart(m_Renderer, SpineHelper.AvatarPart.HEAD, sref);
                        break;
                }
            }
        }
        
        SetName(name);
        // Every newly set unit starts deselected.
        RefreshState();
    }
    
    public void RefreshState()
    {
        Selected(false);
    }

    private void SetName(string arg_CostumeName)
    {
        ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "[name]", "lbl_name" }).GetComponent<UILabel>().text = arg_CostumeName;
    }

    public virtual void Equipped(bool arg_Selected)
    {
        ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "img_icon_use" }).SetActive(arg_Selected);
    }

    public virtual void Selected(bool arg_Selected)
    {
        ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "[name_selected]" }).SetActive(arg_Selected);
    }

    public virtual void OnClick_Show()
    {
        RootviewDictionary.Costume.OnClick_ShowSet(m_Uid, m_Detail);
    }

    public virtual void Onclick_Select()
    {
        // Clears the highlight on every sibling before setting this one, so only one cell per list
        // stays selected; every sibling must carry this component.
        foreach (Transform child in transform.parent)
        {
            child.GetComponent<view_CostumeSetListUnit>().Selected(false);
        }

        Selected(true);

        // Passes the set's detail on after the highlight has changed.
        RootviewDictionary.Costume.OnClick_SelectSet(m_Detail);
    }
}
