/*
 * Steps through the choices for one character-creator category (hair, face, dress or personality)
 * with plus and minus buttons and a UIProgressBar. Start borrows label references and image-number
 * arrays from rootview_CharacterCreator and reads each costume's display name from the local
 * CostumeItems table. Reset must run after m_MaxValue is set, to size the bar's steps. The Plus,
 * Minus, OnSlide and Set_Slider methods then convert between bar value and m_Index and write the
 * index into the creator's matching m_index field and label.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

using HyperLedger;

public class view_ButtonSlider : MonoBehaviour
{
    /// <summary>
    /// These references are copied from the creator in Start, so text written here shows on the
    /// creator's own labels.
    /// </summary>
    UILabel m_HairLB;
    UILabel m_FaceLB;
    UILabel m_DressLB;
    UILabel m_PersonalityLB;

    /// <summary>
    /// Image numbers are copied in Start and stay null until then, which the null checks in the
    /// handlers rely on.
    /// </summary>
    int[] m_SkinHairNumberArray;
    int[] m_SkinFaceNumberArray;
    int[] m_SkinDressNumberArray;
    char[] m_Personality;

    /// <summary>
    /// Choice count for the active category, set by the caller before Reset; the step width divides
    /// by m_MaxValue - 1.
    /// </summary>
    [HideInInspector] public int m_MaxValue;
    /// <summary>
    /// One index serves every category, so one instance tracks a single category at a time.
    /// </summary>
    [HideInInspector] public int m_Index;

    int m_Value;
    /// <summary>
    /// Bar distance between neighbouring choices, rounded to three decimals; it stays zero until
    /// Reset runs.
    /// </summary>
    float m_ValueBetween;
    /// <summary>
    /// Names line up by index with the image-number arrays and are filled in Start.
    /// </summary>
    List<string> m_SkinHairName = new List<string>();
    List<string> m_SkinFaceName = new List<string>();
    List<string> m_SkinDressName = new List<string>();

    UIProgressBar m_Slider;

    rootview_CharacterCreator CC;
    // Use this for initialization
    void Awake()
    {
        m_Slider = ObjectFinder.Seek(gameObject, "slider_ThumbText").GetComponent<UIProgressBar>();
    }

    void Start()
    {
        // The creator is found under the UI object by the child name exactly as written.
        CC = ObjectFinder.Seek(GameObject.Find("UI"), "rootivew_CharacterCreator").GetComponent<rootview_CharacterCreator>();

        m_HairLB = CC.m_HairLB;
        m_FaceLB = CC.m_FaceLB;
        m_DressLB = CC.m_DressLB;
        m_PersonalityLB = CC.m_PersonalityLB;

        m_SkinHairNumberArray = CC.m_SkinHairNumberArray;
        m_SkinFaceNumberArray = CC.m_SkinFaceNumberArray;
        m_SkinDressNumberArray = CC.m_SkinDressNumberArray;
        m_Personality = CC.m_Personality;

        // The hair array's length drives all three lookups, so the face and dress arrays need at
        // least that many entries.
        for (int i = 0; i < m_SkinHairNumberArray.Length; i++)
        {
            // One Step reads only the first row whose type and image match; the image number goes
            // straight into the filter text.
            SQLiteQuery _Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("type = 'hair' and image = {0}", m_SkinHairNumberArray[i]));
            _Query.Step();
            m_SkinHairName.Add(_Query.GetString("name"));

            _Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("type = 'face' and image = {0}", m_SkinFaceNumberArray[i]));
            _Query.Step();
            m_SkinFaceName.Add(_Query.GetString("name"));

            _Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("type = 'dress' and image = {0}", m_SkinDressNumberArray[i]));
            _Query.Step();
            m_SkinDressName.Add(_Query.GetString("name"));
        }

        // Labels start on entry 0, matching the index Reset sets; personality text comes from
        // DBWrapper by index, not from m_Personality.
        m_HairLB.text = m_SkinHairName[0];
        m_FaceLB.text = m_SkinFaceName[0];
        m_DressLB.text = m_SkinDressName[0];
        m_PersonalityLB.text = DBWrapper.GetPersonalityText(0);
    }

    public void Reset()
    {
        m_Index = 0;
        // With m_MaxValue 5 this gives 0.25, so choices sit at 0, 0.25, 0.5, 0.75 and 1; with 4 it
        // gives 0.333.
        m_ValueBetween = (float)Math.Round(1f / (m_MaxValue - 1), 3);
        m_Slider.value = m_ValueBetween * m_Index;
        // Setting the step count to the choice count makes the bar snap to those positions.
        m_Slider.numberOfSteps = m_MaxValue;
    }

    /// <summary>
    /// Jumps straight to index for the category named by str; the index is not clamped, and an
    /// unknown str only moves the bar.
    /// </summary>
    public void Set_Slider(string str, int index)
    {
        m_Index = index;
        m_Slider.value = m_ValueBetween * m_Index;
        switch (str)
        {
            case "hair":
                if (m_SkinHairNumberArray != null)
                {
                    CC.m_index_Hair = m_Index;
                    m_HairLB.text = m_SkinHairName[m_Index];
                }
                break;

            case "face":
                if (m_SkinFaceNumberArray != null)
                {
                    CC.m_index_Face = m_Index;
                    m_FaceLB.text = m_SkinFaceName[m_Index];
                }
                break;

            case "dress":
                if (m_SkinDressNumberArray != null)
                {
                    CC.m_index_Dress = m_Index;
                    m_DressLB.text = m_SkinDressName[m_Index];
                }
                break;
            case "personality":
                if (m_Personality != null)
                {
                    CC.m_index_Personality = m_Index;
                    m_PersonalityLB.text = DBWrapper.GetPersonalityText(m_Index);
                }
                break;
        }
    }

    public void Plus_Hair()
    {
        m_Index++;
        // The index is clamped to 0..m_MaxValue-1, but the bar value is moved by one step on its
        // own, without that clamp.
        m_Index = (int)Mathf.Clamp(m_Index, 0, m_MaxValue - 1);
        m_Slider.value += m_ValueBetween;
        if (m_SkinHairNumberArray != null)
        {
            CC.m_index_Hair = m_Index;
            m_HairLB.text = m_SkinHairName[m_Index];
        }
            
    }
    public void Plus_Face()
    {
        m_Index++;
        m_Index = (int)Mathf.Clamp(m_Index, 0, m_MaxValue - 1);
        m_Slider.value += m_ValueBetween;
        if (m_SkinFaceNumberArray != null)
        {
            CC.m_index_Face = m_Index;
            m_FaceLB.text = m_SkinFaceName[m_Index];
        }
    }
    public void Plus_Dress()
    {
        m_Index++;
        m_Index = (int)Mathf.Clamp(m_Index, 0, m_MaxValue - 1);
        m_Slider.value += m_ValueBetween;
        if (m_SkinDressNumberArray != null)
        {
            CC.m_index_Dress = m_Index;
            m_DressLB.text = m_SkinDressName[m_Index];
        }
    }
    public void Plus_Personality()
    {
        m_Index++;
        m_Index = (int)Mathf.Clamp(m_Index, 0, m_MaxValue - 1);
        m_Slider.value += m_ValueBetween;
        if (m_Personality != null)
        {
            CC.m_index_Personality = m_Index;
            m_PersonalityLB.text = DBWrapper.GetPersonalityText(m_Index);
        }
    }
    public void Minus_Hair()
    {
        // Mirrors the plus handlers, stepping the index and bar down by one.
        m_Index--;
        m_Index = (int)Mathf.Clamp(m_Index, 0, m_MaxValue - 1);
        m_Slider.value -= m_ValueBetween;
        if (m_SkinHairNumberArray != null)
        {
            CC.m_index_Hair = m_Index;
            m_HairLB.text = m_SkinHairName[m_Index];
        }
    }
    public void Minus_Face()
    {
        m_Index--;
        m_Index = (int)Mathf.Clamp(m_Index, 0, m_MaxValue - 1);
        m_Slider.value -= m_ValueBetween;
        if (m_SkinFaceNumberArray != null)
        {
            CC.m_index_Face = m_Index;
            m_FaceLB.text = m_SkinFaceName[m_Index];
        }
    }
    public void Minus_Dress()
    {
        m_Index--;
        m_Index = (int)Mathf.Clamp(m_Index, 0, m_MaxValue - 1);
        m_Slider.value -= m_ValueBetween;
        if (m_SkinDressNumberArray != null)
        {
            CC.m_index_Dress = m_Index;
            m_DressLB.text = m_SkinDressName[m_Index];
        }
    }
    public void Minus_Personality()
    {
        m_Index--;
        m_Index = (int)Mathf.Clamp(m_Index, 0, m_MaxValue - 1);
        m_Slider.value -= m_ValueBetween;
        if (m_Personality != null)
        {
            CC.m_index_Personality = m_Index;
            m_PersonalityLB.text = DBWrapper.GetPersonalityText(m_Index);
        }
    }

    public void OnSlide_Dress()
    {
        // Turns the bar position back into an index; at 2/3 with a step of 0.333 the quotient is
        // about 2.002, which rounds to 2.
        m_Index = (int)Mathf.Round(m_Slider.value / m_ValueBetween);
        if (m_SkinDressNumberArray != null)
        {
            CC.m_index_Dress = m_Index;
            m_DressLB.text = m_SkinDressName[m_Index];
        }
    }
    public void OnSlide_Hair()
    {
        m_Index = (int)Mathf.Round(m_Slider.value / m_ValueBetween);
        if (m_SkinHairNumberArray != null)
        {
            CC.m_index_Hair = m_Index;
            m_HairLB.text = m_SkinHairName[m_Index];
        }
    }
    public void OnSlide_Face()
    {
        m_Index = (int)Mathf.Round(m_Slider.value / m_ValueBetween);
        if (m_SkinFaceNumberArray != null)
        {
            CC.m_index_Face = m_Index;
            m_FaceLB.text = m_SkinFaceName[m_Index];
        }
    }
    public void OnSlide_Personality()
    {
        m_Index = (int)Mathf.Round(m_Slider.value / m_ValueBetween);
        if (m_Personality != null)
        {
            CC.m_index_Personality = m_Index;
            m_PersonalityLB.text = DBWrapper.GetPersonalityText(m_Index);
        }
    }
}
