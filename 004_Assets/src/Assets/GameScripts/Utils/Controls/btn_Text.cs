/*
 * Wraps a text button. Awake caches the btn_Normal object and the lbl_Normal label, SetText writes
 * the cached label, and SetBackground swaps the button's sprite.
 */
using UnityEngine;

public class btn_Text : MonoBehaviour {
    [HideInInspector]
    public GameObject m_Btn_Normal;
    [HideInInspector]
    public UILabel m_Lbl_Normal;

    public int Depth;

	// Use this for initialization
    void Awake()
    {
        m_Btn_Normal = ObjectFinder.Seek(gameObject, "btn_Normal");
        m_Lbl_Normal = ObjectFinder.Seek(gameObject, "lbl_Normal").GetComponent<UILabel>(); 
    }
	void Start () 
    {
	}

    public void SetText(string arg_Text)
    {
        m_Lbl_Normal.text = arg_Text;
    }

    public void SetBackground(string arg_SpriteName)
    {
        ObjectFinder.Seek(gameObject, "btn_Normal").GetComponent<UISprite>().spriteName = arg_SpriteName;
        // Setting normalSprite as well makes the button return to this sprite after hover or press
        // states end.
        ObjectFinder.Seek(gameObject, "btn_Normal").GetComponent<UIButton>().normalSprite = arg_SpriteName;
    }
}
