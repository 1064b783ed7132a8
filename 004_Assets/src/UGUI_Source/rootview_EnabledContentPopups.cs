/*
 * Shows a list of content groups with a summary line of counts per type, playing the "Popup"
 * animator trigger on Show. SetData must be called before Show, because Show calls ShowList, which
 * reads both the group list and the count dictionary. ShowList builds the summary text, sizes the
 * wrap content to the number of groups and shifts the scroll view when there are few groups. The
 * wrap content then calls UpdateCell for each cell, and UpdateCell passes the group at that real
 * index to the cell's unit component.
 */
using UnityEngine;
using System.Collections.Generic;

public class rootview_EnabledContents : View
{
    #region Private
    private List<List<EnabledContent>>                  m_list_List;
    private Dictionary<EnabledContent.ContentType, int> m_dic_Count;
    #endregion Private
    
    #region View
    public override void Show(params object[] arg_Params)
    {
        Debug.Log("rootview_EnabledContents Show");
        m_Prefab = true;
        gameObject.SetActive(true);
        base.Show();
        this.GetComponent<Animator>().SetTrigger("Popup");
        ShowList();
    }

    public override void Hide()
    {
        Debug.Log("rootview_EnabledContents Hide");
        base.Hide();
    }
    #endregion View
    
    #region Methods
    public void Onclick_Close()
    {
        Hide();
    }

    public void SetData(List<List<EnabledContent>> arg_List, Dictionary<EnabledContent.ContentType, int> arg_Dic)
    {
        m_list_List = arg_List;
        m_dic_Count = arg_Dic;
    }

    private void ShowList()
    {
        // SHOP and BUILDING counts are added into one structure figure, and any type missing from
        // the dictionary counts as zero.
        var structure_num = m_dic_Count.ContainsKey(EnabledContent.ContentType.SHOP) ? m_dic_Count[EnabledContent.ContentType.SHOP] : 0;
        structure_num += m_dic_Count.ContainsKey(EnabledContent.ContentType.BUILDING) ? m_dic_Count[EnabledContent.ContentType.BUILDING] : 0;
        var resource_num = m_dic_Count.ContainsKey(EnabledContent.ContentType.RESOURCE) ? m_dic_Count[EnabledContent.ContentType.RESOURCE] : 0;
        var treasure_num = m_dic_Count.ContainsKey(EnabledContent.ContentType.TREASURE) ? m_dic_Count[EnabledContent.ContentType.TREASURE] : 0;
        
        // Each part is left out when its count is zero, and later parts start with a space, so
        // structure 0 and resource 3 gives " " + text + "x3" with a leading space.
        var content = structure_num == 0 ? string.Empty : TextConvertor.Load(2905) + "x" + structure_num;
        content += resource_num == 0 ? string.Empty : " " + TextConvertor.Load(2906) + "x" + resource_num;
        content += treasure_num == 0 ? string.Empty : " " + TextConvertor.Load(2907) + "x" + treasure_num;

        ObjectFinder.Seek(gameObject, "Root", "view_Title", "lbl_desc").GetComponent<UILabel>().text = content;

        var scrview = ObjectFinder.Seek(gameObject, "Root", "view_SlotContainer").GetComponent<UIScrollView>();
        var wrapcontent = ObjectFinder.Seek(scrview.gameObject, "view_Contents").GetComponent<UIWrapContent>();

        // maxIndex takes the last valid index, the group count minus one, and GetCount also hides
        // the child cells beyond that count.
        wrapcontent.maxIndex = GetCount();
        wrapcontent.onInitializeItem = UpdateCell;
        wrapcontent.SortAlphabetically();
        scrview.ResetPosition();

        // With fewer than four groups, the position and the clip offset move by 180 per extra
        // group in opposite directions, so 2 groups gives -180 and 180.
        if(m_list_List.Count < 4)
        {
            scrview.transform.localPosition = new Vector2(-180 * (m_list_List.Count - 1), 0f);
            scrview.GetComponent<UIPanel>().clipOffset = new Vector2(180 * (m_list_List.Count - 1), 0f);
        }
        
        ObjectFinder.Seek(gameObject, "Root", "scrbar_Temp").GetComponent<scrview_Infinite>().Refresh();
    }

    private void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
    {
        // Ignores indices outside the list so that no cell reads past either end.
        if(arg_Real < 0 || arg_Real > (m_list_List.Count - 1))
            return;
        
        arg_This.GetComponent<view_EnabledContentsUnit>().SetContent(m_list_List[arg_Real], this);
    }

    private int GetCount()
    {
        var wrapcontent = ObjectFinder.Seek(gameObject, "Root", "view_SlotContainer", "view_Contents").GetComponent<UIWrapContent>();

        var trans = wrapcontent.transform;

        for (int i = 0; i < trans.childCount; i++)
            trans.GetChild(i).gameObject.SetActive(i < m_list_List.Count);

        return m_list_List.Count - 1;
    }
    #endregion Methods
}
