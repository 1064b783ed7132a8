/*
 * Text button with an optional icon. Awake caches the button, the label and, when an icon_Normal
 * child exists, its sprite, leaving m_Icon_Normal null otherwise. The setters look their children
 * up by name on each call instead of using the cached fields.
 */
using UnityEngine;

public class btn_TextIcon : MonoBehaviour {
    public int Depth;

    [HideInInspector]
    public GameObject m_Btn_Normal;

    [HideInInspector]
    public UILabel m_Lbl_Normal;

    [HideInInspector]
    public UISprite m_Icon_Normal;

	// Use this for initialization
    void Awake()
    {
        m_Btn_Normal = ObjectFinder.Seek(gameObject, "btn_Normal");
        m_Lbl_Normal = ObjectFinder.Seek(gameObject, "lbl_Normal").GetComponent<UILabel>();
        GameObject tmp_Icon = ObjectFinder.Seek(gameObject, "icon_Normal");
        if(tmp_Icon != null)
        {
            m_Icon_Normal = tmp_Icon.GetComponent<UISprite>();
        }
        else
        {
            m_Icon_Normal = null;
        }
    }

    public void SetText(string arg_Text)
    {
        ObjectFinder.Seek(gameObject, "lbl_Normal").GetComponent<UILabel>().text = arg_Text;
    }

    public void SetIcon(string arg_IconName)
    {
        // Requires an icon_Normal child, which Awake treats as optional.
        ObjectFinder.Seek(gameObject, "icon_Normal").GetComponent<UISprite>().spriteName = arg_IconName;
    }

    public void SetBackground(string arg_SpriteName)
    {
        ObjectFinder.Seek(gameObject, "btn_Normal").GetComponent<UISprite>().spriteName = arg_SpriteName;
        // Setting normalSprite as well makes the button return to this background after hover or
        // press.
        ObjectFinder.Seek(gameObject, "btn_Normal").GetComponent<UIButton>().normalSprite = arg_SpriteName;
    }
}
