/*
 * Drives a stepped slider that counts from 1 to a maximum through a slider_ThumbText child found
 * in Awake. Initialize or SetMaxValue stores the maximum and calls Reset. Add, remove and slide
 * events then move a shared index, update the thumb position and text, and call the matching
 * optional callback.
 */
using UnityEngine;

public class slider_Normal : MonoBehaviour {
    public delegate void delegate_Response(slider_Normal arg_Slider);

    private int                     m_MaxValue;         // 최대 값
    private int                     m_CurrentValue;     // 현재 값
    private int                     m_Index;

    private float                   m_ValueBetween;
    private slider_ThumbText        m_Slider;

    private delegate_Response       m_delegate_Add;
    private delegate_Response       m_delegate_Remove;
    private delegate_Response       m_delegate_Slide;
    

    public int prop_CurrentValue
    {
        get { 
            return m_Index; 
        }
    }

    void Awake()
    {
        m_Slider = ObjectFinder.Seek(gameObject, "slider_ThumbText").GetComponent<slider_ThumbText>();

    }

	// Use this for initialization
	void Start () {
	}

    public void Initialize(int arg_MaxValue, 
                           delegate_Response arg_response_Add,
                           delegate_Response arg_response_Remove,
                           delegate_Response arg_response_Slide)
    {
        m_MaxValue = arg_MaxValue;
        m_delegate_Add = arg_response_Add;
        m_delegate_Remove = arg_response_Remove;
        m_delegate_Slide = arg_response_Slide;

        Debug.Log("max : " + m_MaxValue);

        Reset();
    }

    public void SetMaxValue(int arg_MaxValue)
    {
        m_MaxValue = arg_MaxValue;

        Debug.Log("max : " + m_MaxValue);
        Reset();        
    }

    public void Reset()
    {
        m_Index = 0;
        if(m_MaxValue == 1)
        {
            m_ValueBetween = 0.0f;
            m_Slider.prop_Value = 1.0f;
        }
        else
        {
            // This is the step width in the 0..1 range. With a maximum of 5 it is 0.25, so index 1
            // maps to 0 and index 5 maps to 1. A maximum of 1 takes the branch above, because here
            // it would divide by zero.
            m_ValueBetween = (1.0f / (m_MaxValue - 1));
            m_Slider.prop_Value = m_ValueBetween * m_Index;
        }
        m_Slider.SetStep(m_MaxValue);
    }

    public void onclick_Add()
    {
        m_Index++;
        // The index is kept in 1..max, so Add at the maximum leaves it there. The position is
        // (index - 1) times the step: index 3 of 5 gives 0.5.
        m_Index = Mathf.Clamp(m_Index, 1, m_MaxValue);
        m_Slider.prop_Value = (m_MaxValue == 1) ? 1.0f : m_ValueBetween * (m_Index - 1);
        m_Slider.prop_Text = m_Index.ToString();

        if(m_delegate_Add != null)
        {
            m_delegate_Add(this);
        }
    }

    public void onclick_Remove()
    {
        m_Index--;
        m_Index = Mathf.Clamp(m_Index, 1, m_MaxValue);
        // Unlike Add, the position moves one step from where it is instead of being recomputed
        // from the index.
        m_Slider.prop_Value -= m_ValueBetween;
        m_Slider.prop_Text = m_Index.ToString();

        if(m_delegate_Remove != null)
        {
            m_delegate_Remove(this);
        }
    }

    public void onslide_ValueChanged()
    {
        // This reverses the position mapping. With a maximum of 5, a value of 0.6 gives round(2.4)
        // + 1 = 3.
        m_Index = (int)(Mathf.Round(m_Slider.prop_Value * (m_MaxValue - 1)) + 1);
        m_Slider.prop_Text = m_Index.ToString();

        if(m_delegate_Slide != null)
        {
            m_delegate_Slide(this);
        }
    }
}
