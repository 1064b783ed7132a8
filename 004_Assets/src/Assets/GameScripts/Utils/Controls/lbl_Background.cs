/*
 * Label over a background sprite. Awake caches both, while SetText, SetIcon and SetColor look
 * lbl_Normal or spr_Background up by name on each call. SetIcon changes the background sprite, and
 * SetColor tints the text.
 */
using UnityEngine;

public class lbl_Background : MonoBehaviour 
{
    public int Depth;

    [HideInInspector]
    public UILabel m_Lbl_Normal;

    [HideInInspector]
    public UISprite m_spr_Background;

    void Awake()
    {
        m_Lbl_Normal = ObjectFinder.Seek(gameObject, "lbl_Normal").GetComponent<UILabel>();
        m_spr_Background = ObjectFinder.Seek(gameObject, "spr_Background").GetComponent<UISprite>();
    }

    public void SetText(string arg_Text)
    {
        ObjectFinder.Seek(gameObject, "lbl_Normal").GetComponent<UILabel>().text = arg_Text;
    }

    public void SetIcon(string arg_IconName)
    {
        ObjectFinder.Seek(gameObject, "spr_Background").GetComponent<UISprite>().spriteName = arg_IconName;
    }

    public void SetColor(Color arg_Color)
    {
        ObjectFinder.Seek(gameObject, "lbl_Normal").GetComponent<UILabel>().color = arg_Color;
    }
}
