/*
 * Shows a circular progress value by copying prop_Value into the fill amount of spr_Middleground.
 * That sprite is found in Awake, and the setter needs it.
 */
using UnityEngine;


public class ctl_ProgressBar_Circle : MonoBehaviour {
    UISprite m_MiddleGround;

    float m_Value;
	// Use this for initialization
	void Awake () {
        m_MiddleGround = ObjectFinder.Seek(gameObject, new[] { "spr_Middleground" }).GetComponent<UISprite>();
	}
	
    public float prop_Value
    {
        get { return m_Value; }
        set { 

            m_Value = value;
            m_MiddleGround.fillAmount = m_Value;
        }
    }
}
