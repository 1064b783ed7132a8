/*
 * Builds one entry in a costume list, working in either INVENTORY or STORE mode as set by m_Type.
 * SetUnit hides skeleton parts outside m_Part and looks up skin, name and skinref from
 * CostumeItems, falling back to the per-part table. In STORE mode that fallback also fills in
 * prices and state badges. It then applies the skins, the new marker and the name, and ends with
 * RefreshState. RefreshState compares the uid against the shared origin and selected dictionaries
 * in RootviewDictionary.Costume and against the inventory list. Clicking hands selection to the
 * costume view and refreshes every sibling entry.
 */
using UnityEngine;

public class view_CostumeListUnit : MonoBehaviour
{
    public rootview_Costume.Mode m_Type;
    private int m_Uid;
    private SpineHelper.AvatarPart m_Part;
    private bool m_Initialized = false;
    private Spine.Unity.SkeletonAnimation m_Renderer;

    private GameObject m_Cointxt;
    private GameObject m_Cashtxt;

    /// <summary>
    /// The renderer sits under "[bg_enable]/spine/spine_obj". The DRESS part is given the default
    /// skin "1_500" once, before any item is applied.
    /// </summary>
    public virtual void Initialize()
    {
        m_Initialized = true;
        
        m_Renderer = ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "spine", "spine_obj" }).GetComponent<Spine.Unity.SkeletonAnimation>();

        if (m_Renderer.skeletonDataAsset == null)
        {
            m_Renderer.GetComponent<CharacterLoader>().Load();
        }
        
        SpineHelper.SwapAvatarPart(m_Renderer, SpineHelper.AvatarPart.DRESS, "1_500");
    }

    public virtual void SetUnit(int arg_Uid, SpineHelper.AvatarPart arg_Part)
    {
        m_Uid = arg_Uid;
        m_Part = arg_Part;
        
        if (!m_Initialized)
        {
            Initialize();
        }

        // Parts are tested bitwise, so m_Part may hold several flags. A part stays visible only
        // when it shares a bit with m_Part, and this runs on every SetUnit call.
        foreach (SpineHelper.AvatarPart part in System.Enum.GetValues(typeof(SpineHelper.AvatarPart)))
        {
            if ((m_Part & part) == 0)
            {
                SpineHelper.DisablePart(m_Renderer, part);
            }
        }

        string skin = null;
        string name = null;
        string sref = null;
        
        // The transform is reset before each lookup, so only a weapon from the per-part table ends
        // up offset, scaled or rotated.
        m_Renderer.transform.localPosition = Vector2.zero;
        m_Renderer.transform.localScale = Vector2.one;
        m_Renderer.transform.localEulerAngles = Vector3.zero;

        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("type='{0}' and image='{1}' and itemtype != 'sell'", m_Part.ToString().ToLower(), m_Uid), false, new string[] { "skin", "name", "skinref" });

        if (query.Step())
        {
            skin = query.GetString("skin");
            name = query.GetString("name");
            sref = query.GetString("skinref");

            query.Release();
        }
        else
        {
            // Price, state and event columns exist only in the per-part table. This means rows
            // found in the shared table show no price or badges in STORE mode.
            string column = m_Part == SpineHelper.AvatarPart.WEAPON ? "skin, name, skinref, cost_cash, cost_coin, state, event, position, scale, rotation" : "skin, name, skinref, cost_cash, cost_coin, state, event";

            query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, string.Format("CostumeItems_{0}", m_Part), string.Format("image='{0}'", m_Uid), false, new string[] { column });

            query.Step();

            skin = query.GetString("skin");
            name = query.GetString("name");
            sref = query.GetString("skinref");

            if (m_Type == rootview_Costume.Mode.STORE)
            {
                int txtCoin = query.GetInteger("cost_coin");
                int txtCash = query.GetInteger("cost_cash");

                m_Cointxt = ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "view_cost", "Coin" });
                m_Cashtxt = ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "view_cost", "Cash" });

                // When one price is 0, only the other is shown, centred. For example, coin 500 and
                // cash 0 shows coin alone at (0, 0), and both 0 hides both. When both prices are
                // set, coin goes 13 up and cash 13 down.
                if (txtCoin == 0 || txtCash == 0)
                {
                    m_Cointxt.SetActive(!(txtCoin == 0));
                    m_Cashtxt.SetActive(!(txtCash == 0));

                    m_Cointxt.transform.localPosition = Vector2.zero;
                    m_Cashtxt.transform.localPosition = Vector2.zero;
                }
                else
                {
                    m_Cointxt.SetActive(true);
                    m_Cashtxt.SetActive(true);

                    m_Cointxt.transform.localPosition = Vector2.up * 13.0f;
                    m_Cashtxt.transform.localPosition = Vector2.down * 13.0f;
                }

                // "#,##0" groups thousands, e.g. 12500 shows as 12,500 under an English culture,
                // and 0 shows as 0.
                ObjectFinder.Seek(m_Cointxt, new string[] { "lbl" }).GetComponent<UILabel>().text = txtCoin.ToString("#,##0");
                ObjectFinder.Seek(m_Cashtxt, new string[] { "lbl" }).GetComponent<UILabel>().text = txtCash.ToString("#,##0");

                // Each badge is matched against one exact uppercase value, so at most one of new,
                // sale and hot is active at a time.
                ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "event", "new" }).SetActive(query.GetString("state").Equals("NEW"));
                ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "event", "sale" }).SetActive(query.GetString("state").Equals("SALE"));
                ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "event", "hot" }).SetActive(query.GetString("state").Equals("HOT"));
                ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "event", "event" }).SetActive(query.GetString("event").Equals("Y"));
            }

            if (m_Part == SpineHelper.AvatarPart.WEAPON)
            {
                float x = float.Parse(query.GetString("position").Split(',')[0], System.Globalization.CultureInfo.InvariantCulture);
                float y = float.Parse(query.GetString("position").Split(',')[1], System.Globalization.CultureInfo.InvariantCulture);
                
                m_Renderer.transform.localPosition = Vector2.zero + new Vector2(x, y);
                m_Renderer.transform.localScale = Vector2.one * float.Parse(query.GetString("scale"), System.Globalization.CultureInfo.InvariantCulture);
                m_Renderer.transform.localEulerAngles = new Vector3(0, 0, float.Parse(query.GetString("rotation"), System.Globalization.CultureInfo.InvariantCulture));
            }
            
            query.Release();
        }

        foreach (SpineHelper.AvatarPart part in System.Enum.GetValues(typeof(SpineHelper.AvatarPart)))
        {
            // Every part sharing a bit with m_Part gets the same skin name. Face, glasses and hair
            // also set the head from skinref.
            if ((m_Part & part) != 0)
            {
                SpineHelper.SwapAvatarPart(m_Renderer, part, skin);

                switch (part)
                {
                    case SpineHelper.AvatarPart.FACE:
                    case SpineHelper.AvatarPart.GLASSES:
                    case SpineHelper.AvatarPart.HAIR:
                        SpineHelper.SwapAvatarPart(m_Renderer, SpineHelper.AvatarPart.HEAD, sref);
                        break;
                }
            }
        }

        CheckNew();
        SetName(name);
        RefreshState();
    }

    public void RefreshState()
    {
        // Does nothing before Initialize has run. Expects m_Part to be a key in both costume
        // dictionaries and in the inventory lists.
        if (m_Initialized == true)
        {
            Equipped(RootviewDictionary.Costume.m_Dic_Info_Origin[m_Part] == m_Uid);
            Selected(RootviewDictionary.Costume.m_Dic_Info_Selected[m_Part] == m_Uid);

            if (m_Type == rootview_Costume.Mode.STORE)
            {
                // Owned store items swap the price view for the "already" view.
                bool has = InventoryManager.m_list_Costume[m_Part].Contains(m_Uid);

                ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "view_already" }).SetActive(has);
                ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "view_cost" }).SetActive(!has);
            }
        }
    }

    private void CheckNew()
    {
        // The key holds both part and uid, e.g. costume_HAIR_12. It is cleared to 0 by
        // Onclick_Select in INVENTORY mode.
        string key = string.Format("costume_{0}_{1}", m_Part, m_Uid);

        bool isNew = ((PlayerPrefs.HasKey(key) == true) && (PlayerPrefs.GetInt(key) == 1));

        ObjectFinder.Seek(gameObject, new string[] { "[bg_enable]", "img_icon_new" }).SetActive(isNew);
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

    public virtual void Onclick_Select()
    {
        if (m_Type == rootview_Costume.Mode.INVENTORY)
        {
            // Only inventory clicks clear the new flag. The icon stays on screen until CheckNew
            // runs again on the next SetUnit.
            PlayerPrefs.SetInt(string.Format("costume_{0}_{1}", m_Part, m_Uid), 0);
        }

        RootviewDictionary.Costume.OnClick_Select(m_Part, m_Uid, true);

        // Expects every child of the parent to carry this component. This refresh keeps the
        // equipped and selected marks consistent across the list after the selection changes.
        foreach (Transform child in transform.parent)
        {
            child.GetComponent<view_CostumeListUnit>().RefreshState();
        }
    }

    public virtual void Onclick_Buy()
    {
        RootviewDictionary.Costume.OnClick_Buy(m_Part, m_Uid);
    }
}
