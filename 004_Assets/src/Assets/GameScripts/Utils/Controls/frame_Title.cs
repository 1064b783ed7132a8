/*
 * Title frame whose Awake caches the frame_Title_Label label, which SetText then writes.
 */
using UnityEngine;

public class frame_Title : Control {
    public int Depth;

    [HideInInspector]
    public UILabel m_Lbl_Normal;

	// Use this for initialization
    void Awake()
    {
        m_Lbl_Normal = ObjectFinder.Seek(gameObject, "frame_Title_Label").GetComponent<UILabel>();
    }

    public void SetText(string arg_Text)
    {
        m_Lbl_Normal.text = arg_Text;
    }
}
