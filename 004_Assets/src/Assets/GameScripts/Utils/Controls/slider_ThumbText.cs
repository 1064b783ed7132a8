/*
 * Slider with a label on its thumb. prop_Text writes the Thumb/lbl_Count label, while prop_Value
 * and SetStep pass through to the UISlider on the same object.
 */
using UnityEngine;

public class slider_ThumbText : MonoBehaviour {
    private string m_Text;
    private float m_Value;

    public string prop_Text
    {
        get
        {
            return m_Text;
        }
        set
        {
            m_Text = value;
            SetText(m_Text);
        }
    }

    public float prop_Value
    {
        get
        {
            // Reads the slider itself rather than m_Value, so it reflects positions the player
            // dragged to.
            return gameObject.GetComponent<UISlider>().value;
        }
        set
        {
            m_Value = value;
            SetValue(m_Value);
        }
    }
    
    public void SetStep(int arg_Step)
    {
        gameObject.GetComponent<UISlider>().numberOfSteps = arg_Step;
    }

    private void SetText(string arg_Text)
    {
        ObjectFinder.Seek(gameObject, "Thumb", "lbl_Count").GetComponent<UILabel>().text = arg_Text;
    }

    private void SetValue(float m_Value)
    {
        gameObject.GetComponent<UISlider>().value = m_Value;
    }
}
