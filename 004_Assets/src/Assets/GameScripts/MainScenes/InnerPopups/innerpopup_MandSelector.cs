/*
 * Lets the player choose which mandrakes go to a treasure point, up to the point's
 * m_MandNeedCount, from a wrapping scroll list with five units per row. Show works on a copy of
 * the point's current selection. Changes reach the point's m_MandArray only through
 * Onclick_Select, which then refreshes the parent view_TreasureProgress, while Onclick_Close drops
 * them. UpdateCell fills rows as UIWrapContent recycles them, Onclick_Unit toggles one unit, and
 * SetSelected repaints every cell from the working list. Both close paths unregister the ESC
 * handler that Show registers.
 */
using UnityEngine;
using System.Collections.Generic;

public class innerpopup_MandSelector : MonoBehaviour 
{
    #region private variable
    private bool m_Initialized;
    private view_TreasureProgress m_Progress;
    private List<MandrakeInfo> m_list_AvailableMand;
    private List<MandrakeInfo> m_list_SelectedMand;
    private TreasureInfo m_SelectedPoint;

    private GameObject m_ScrollView;
    private GameObject m_List;
    private UILabel m_CountLabel;
    private int m_Count;
    #endregion
    
    /// <summary>
    /// Caches the parent progress view, the scroll view, the row container and the count label.
    /// Show calls it on first use.
    /// </summary>
    public void Initialize()
    {
        m_Initialized = true;

        m_Progress = transform.parent.GetComponent<view_TreasureProgress>();
        m_ScrollView = ObjectFinder.Seek(this.gameObject, "[window]", "scrview");
        m_List = ObjectFinder.Seek(m_ScrollView, "view_List");
        m_CountLabel = ObjectFinder.Seek(this.gameObject, "[window]", "[selected_num]", "lbl_value").GetComponent<UILabel>();
    }
    
    // 팝업을 초기화한다.
    public void Show(TreasureInfo arg_Info)
    {
        ESCWindowCloser.Register(gameObject, 
            new ESCWindowCloser.OnEscKeyDown(Onclick_Close));

        m_SelectedPoint = arg_Info;
        if (m_Initialized == false)
        {
            Initialize();
        }

        this.gameObject.SetActive(true);
        
        if (m_list_AvailableMand == null)
        {
            m_list_AvailableMand = new List<MandrakeInfo>();
        }
        else
        {
            m_list_AvailableMand.Clear();
        }
        
        if (m_list_SelectedMand == null)
        {
            m_list_SelectedMand = new List<MandrakeInfo>();
        }
        else
        {
            m_list_SelectedMand.Clear();
        }
        foreach (var item in m_SelectedPoint.m_MandArray)
        {
            m_list_SelectedMand.Add(item);
        }
        
        // A mandrake is offered when it is enabled and is either already assigned to this point or
        // not out treasure hunting, so units busy elsewhere are left out.
        foreach (var item in MandrakeManager.m_list_MandInfo)
        {
            if (item.m_Enabled == true &&
                (m_list_SelectedMand.Contains(item) == true ||
                item.m_TreasureHunting == false))
            {
                m_list_AvailableMand.Add(item);
            }
        }

        // Rows hold five units, so 12 available give ceil(2.4) = 3 rows, and only that many of the
        // four row objects are shown.
        m_Count = (int)Mathf.Ceil(m_list_AvailableMand.Count / 5.0f);
        for (int i = 0; i < 4; i++)
        {
            m_List.transform.GetChild(i).gameObject.SetActive(i < m_Count);
        }
        
        // Real indices here run downward from 0 to -(m_Count - 1), which is why UpdateCell negates
        // the index.
        m_List.GetComponent<UIWrapContent>().minIndex = -m_Count + 1;
        m_List.GetComponent<UIWrapContent>().onInitializeItem = UpdateCell;
        m_List.GetComponent<UIWrapContent>().SortAlphabetically();

        Refresh();
    }

    public void Refresh()
    {
        m_ScrollView.GetComponent<UIScrollView>().ResetPosition();
        // Shows the selected count over the needed count, for example "2/3".
        m_CountLabel.text = string.Format("{0}/{1}", m_list_SelectedMand.Count, m_SelectedPoint.m_MandNeedCount);
    }

    // 창을 닫는다.
    public void Onclick_Close()
    {
        ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(Onclick_Close));

        this.gameObject.SetActive(false);
    }
    
    // 쌓이있는 정보를 반영한다.
    public void Onclick_Select()
    {
        ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(Onclick_Close));

        // Replaces the contents of the point's own list in place with the working selection.
        m_SelectedPoint.m_MandArray.Clear();
        foreach (var item in m_list_SelectedMand)
        {
            m_SelectedPoint.m_MandArray.Add(item);
        }
        
        this.gameObject.SetActive(false);
        m_Progress.Refresh();
    }
    
    // 유닛 선택
    public void Onclick_Unit(GameObject arg_Unit)
    {
        // Tapping a selected unit removes it. An unselected unit is added only while the selection
        // is below the needed count, and is otherwise kept unselected.
        view_MandSelectorUnit tmp_View = arg_Unit.GetComponent<view_MandSelectorUnit>();
        if(tmp_View.m_Selected)
        {
            m_list_SelectedMand.Remove(tmp_View.prop_Info);
            arg_Unit.GetComponent<view_MandSelectorUnit>().SetSelected(false);
        }
        else if (m_list_SelectedMand.Count < m_SelectedPoint.m_MandNeedCount)
        {
            m_list_SelectedMand.Add(tmp_View.prop_Info);
            arg_Unit.GetComponent<view_MandSelectorUnit>().SetSelected(true);
        }
        else
        {
            arg_Unit.GetComponent<view_MandSelectorUnit>().SetSelected(false);
        }

        // Repaints every cell from the working list so that all visible states match it.
        SetSelected();
    }

    public void UpdateCell(GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex) 
    {
        // Rows whose negated index falls outside 0 to m_Count - 1 are left untouched.
        if (-arg_RealIndex < 0 || -arg_RealIndex >= m_Count)
        {
            return;
        }

        for (int i = 0; i < 5; i++)
        {
            view_MandSelectorUnit tmp_View = arg_Sender.transform.GetChild(i).GetComponent<view_MandSelectorUnit>();
            // Row r shows items r*5 through r*5+4, so real index -2 maps to items 10 to 14. Slots
            // past the end of the list are hidden.
            if(-arg_RealIndex * 5 + i >= m_list_AvailableMand.Count)
            {
                tmp_View.gameObject.SetActive(false);            
            }
            else
            {
                tmp_View.gameObject.SetActive(true);

                MandrakeInfo tmp_Mandrake = m_list_AvailableMand[-arg_RealIndex * 5 + i];
                tmp_View.SetSelected(m_list_SelectedMand.Contains(tmp_Mandrake));
                tmp_View.prop_Info = tmp_Mandrake;
            }
        }
    }

    private void SetSelected()
    {
        for (int i = 0; i < m_List.transform.childCount; i++)
        {
            Transform item = m_List.transform.GetChild(i);
            for (int j = 0; j < item.childCount; j++)
            {
                view_MandSelectorUnit tmp_View = item.GetChild(j).GetComponent<view_MandSelectorUnit>();
                tmp_View.SetSelected(m_list_SelectedMand.Contains(tmp_View.prop_Info));
            }
        }
    }
}
