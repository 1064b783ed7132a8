/*
 * Label paired with an icon sprite. Awake caches both children and needs both to exist, while
 * SetText and SetIcon look them up again by name on every call.
 */
using UnityEngine;

public class lbl_Icon : MonoBehaviour {

    public int Depth;

    [HideInInspector]
    public UILabel m_Lbl_Normal;

    [HideInInspector]
    public UISprite m_Icon_Normal;

    void Awake()
    {
        m_Lbl_Normal = ObjectFinder.Seek(gameObject, "lbl_Normal").GetComponent<UILabel>();
        m_Icon_Normal = ObjectFinder.Seek(gameObject, "icon_Normal").GetComponent<UISprite>();    
    }

    public void SetText(string arg_Text)
    {
        ObjectFinder.Seek(gameObject, "lbl_Normal").GetComponent<UILabel>().text = arg_Text;
    }

    public void SetIcon(string arg_IconName)
    {
        ObjectFinder.Seek(gameObject, "icon_Normal").GetComponent<UISprite>().spriteName = arg_IconName;
    }
}
