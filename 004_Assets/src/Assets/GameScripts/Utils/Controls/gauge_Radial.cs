/*
 * Setting prop_Value stores it and copies it to the gauge_Radial_Front sprite's fillAmount.
 * Reading returns the stored value.
 */
using UnityEngine;

public class gauge_Radial : MonoBehaviour 
{
    public int Depth;

    private float m_Value;
    public float prop_Value
    {
        get
        {
            return m_Value;
        }
        set
        {
            m_Value = value;

            ObjectFinder.Seek(gameObject, "gauge_Radial_Front").GetComponent<UISprite>().fillAmount = m_Value;
        }
    }
}
