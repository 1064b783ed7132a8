/*
 * Shows one avatar part of a character on a Spine skeleton in a slot, or an empty image when there
 * is nothing to show. The first SetUnit call runs Initialize, which finds the renderer, gives the
 * part a default skin and hides every other part. SetUnit then looks up the item's skin and
 * reference skin, first in the shared CostumeItems table and otherwise in a per-part table, and
 * applies them. Face, glasses and hair also change the head skin. CheckNew and Selected only
 * toggle marker images and tint the background.
 */
using UnityEngine;

public class view_CostumeDisplaySlot : MonoBehaviour
{
    private int m_Uid;
    private SpineHelper.AvatarPart m_Part;
    /// <summary>
    /// Set by Initialize so that the renderer lookup and the hiding of other parts happen only
    /// once, on the first SetUnit call.
    /// </summary>
    private bool m_Initialized = false;
    private Spine.Unity.SkeletonAnimation m_Renderer;

    private void Initialize()
    {
        m_Initialized = true;

        m_Renderer = ObjectFinder.Seek(gameObject, new string[] { "spine", "character" }).GetComponent<Spine.Unity.SkeletonAnimation>();

        // Skeleton data is loaded only when no asset is assigned yet, so that Initialize(true)
        // below builds the skeleton from real data.
        if (m_Renderer.skeletonDataAsset == null)
        {
            m_Renderer.GetComponent<CharacterLoader>().Load();
        }

        m_Renderer.Initialize(true);

        SpineHelper.SwapAvatarPart(m_Renderer, m_Part, "1_500");

        // This runs only once, so the parts that stay visible follow the part given on the first
        // SetUnit call.
        foreach (SpineHelper.AvatarPart part in System.Enum.GetValues(typeof(SpineHelper.AvatarPart)))
        {
            if (part != m_Part)
            {
                SpineHelper.DisablePart(m_Renderer, part);
            }
        }
    }

    public virtual void SetUnit(SpineHelper.AvatarPart arg_Part, int arg_Uid)
    {
        m_Uid = arg_Uid;
        m_Part = arg_Part;

        if (!m_Initialized)
        {
            Initialize();
        }

        // A uid of 0 hides the character and shows the empty image for every part except GLASSES,
        // which still looks up image 0.
        if ((arg_Uid == 0) && (arg_Part != SpineHelper.AvatarPart.GLASSES))
        {
            ShowCharacter(false);
        }
        else
        {
            ShowCharacter(true);

            string skin = null;
            string sref = null;

            // The enum name is lowercased to match the type column, e.g. HAIR becomes 'hair'. Rows
            // whose itemtype is 'sell' are left out.
            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("type='{0}' and image='{1}' and itemtype != 'sell'", arg_Part.ToString().ToLower(), arg_Uid), false, new string[] { "skin", "name", "skinref" });

            if (query.Step())
            {
                skin = query.GetString("skin");
                sref = query.GetString("skinref");
                query.Release();
            }
            else
            {
                // When the shared table has no row, the fallback is the table named after the
                // part, e.g. CostumeItems_WEAPON. Only weapons also read transform columns, which
                // are passed as one comma-joined string.
                string column = m_Part == SpineHelper.AvatarPart.WEAPON ? "skin, name, skinref, position, scale, rotation" : "skin, name, skinref";

                query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, string.Format("CostumeItems_{0}", m_Part), string.Format("image='{0}'", arg_Uid), false, new string[] { column });

                query.Step();

                skin = query.GetString("skin");
                sref = query.GetString("skinref");

                if (m_Part == SpineHelper.AvatarPart.WEAPON)
                {
                    // Position is stored as "x,y" and parsed with the invariant culture, so
                    // "1.5,-2" gives (1.5, -2) on any locale.
                    float x = float.Parse(query.GetString("position").Split(',')[0], System.Globalization.CultureInfo.InvariantCulture);
                    float y = float.Parse(query.GetString("position").Split(',')[1], System.Globalization.CultureInfo.InvariantCulture);

                    m_Renderer.transform.localPosition = Vector2.zero + new Vector2(x, y);
                    m_Renderer.transform.localScale = Vector2.one * float.Parse(query.GetString("scale"), System.Globalization.CultureInfo.InvariantCulture);
                    m_Renderer.transform.localEulerAngles = new Vector3(0, 0, float.Parse(query.GetString("rotation"), System.Globalization.CultureInfo.InvariantCulture));
                }
                else
                {
                    // Non-weapons reset the transform so that a weapon's offset from an earlier
                    // call does not stay. The shared-table branch leaves the transform as it is.
                    m_Renderer.transform.localPosition = Vector2.zero;
                    m_Renderer.transform.localScale = Vector2.one;
                    m_Renderer.transform.localEulerAngles = Vector3.zero;
                }

                query.Release();
            }

            SpineHelper.SwapAvatarPart(m_Renderer, arg_Part, skin);

            // Face, glasses and hair are drawn along with the head, whose skin comes from skinref.
            switch (m_Part)
            {
                case SpineHelper.AvatarPart.FACE:
                case SpineHelper.AvatarPart.GLASSES:
                case SpineHelper.AvatarPart.HAIR:
                    SpineHelper.SwapAvatarPart(m_Renderer, SpineHelper.AvatarPart.HEAD, sref);
                    break;
            }
        }
    }

    public void CheckNew(bool arg_ForceFalse)
    {
        if (arg_ForceFalse == true)
        {
            ObjectFinder.Seek(gameObject, new string[] { "img_icon_new" }).SetActive(false);
        }
        else
        {
            // The key depends only on the part, e.g. costume_HAIR. The icon shows only when the
            // stored value is exactly 1.
            string key = string.Format("costume_{0}", m_Part);

            bool isNew = ((PlayerPrefs.HasKey(key) == true) && (PlayerPrefs.GetInt(key) == 1));

            ObjectFinder.Seek(gameObject, new string[] { "img_icon_new" }).SetActive(isNew);
        }
    }

    public void ShowCharacter(bool arg_Active)
    {
        m_Renderer.gameObject.SetActive(arg_Active);

        // The empty image is always the opposite of the character, so exactly one of the two is
        // visible.
        ObjectFinder.Seek(gameObject, new string[] { "img_empty" }).SetActive(!arg_Active);
    }

    public void Selected(bool arg_Selected)
    {
        ObjectFinder.Seek(gameObject, new string[] { "img_icon_selected" }).SetActive(arg_Selected);
        // When the slot is not selected, the RGBA tint is (165, 192, 174, 150)/255. The same
        // colour goes to the sprite and to the button's default colour, so the button's colour
        // transitions come back to that tint.
        ObjectFinder.Seek(gameObject, new string[] { "img_bg" }).GetComponent<UISprite>().color = arg_Selected ? Color.white : new Color(165.0f / 255.0f, 192.0f / 255.0f, 174.0f / 255.0f, 150.0f / 255.0f);
        ObjectFinder.Seek(gameObject, new string[] { "img_bg" }).GetComponent<UIButton>().defaultColor = arg_Selected ? Color.white : new Color(165.0f / 255.0f, 192.0f / 255.0f, 174.0f / 255.0f, 150.0f / 255.0f);
    }
}
