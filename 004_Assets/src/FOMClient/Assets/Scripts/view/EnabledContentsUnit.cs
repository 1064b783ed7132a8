/*
 * Shows a group of EnabledContent entries laid out by the type of the first entry. Only the child
 * named "view_" plus that type stays active. RESOURCE groups list each entry's name and icon in
 * slots, while other types show the first entry's title, name, description and, except for
 * TREASURE, an image. Onclick_Main hides the root view and runs a click callback, using the list
 * and root view that SetContent stored, so SetContent must be called first.
 */
using UnityEngine;
using System.Collections.Generic;

public class view_EnabledContentsUnit : MonoBehaviour
{
    List<EnabledContent> m_List;
    rootview_EnabledContents m_Rootview;

    public void SetContent(List<EnabledContent> arg_List, rootview_EnabledContents arg_Rootview)
    {
        m_List = arg_List;
        m_Rootview = arg_Rootview;

        AssetResourcePool resourcePool = Undisposables.m_ResourcePool;
        // The list must be non-empty, or index 0 throws; this entry's type decides the layout for
        // the whole group.
        EnabledContent enbContent = arg_List[0];
        GameObject contentsView = ObjectFinder.Seek(gameObject, "view_" + enbContent.m_Type);
       
        //ビュー
        foreach (Transform childView in this.transform)
        {
            childView.gameObject.SetActive(childView.gameObject.name == "view_" + enbContent.m_Type);
        }

        if(enbContent.m_Type == EnabledContent.ContentType.RESOURCE)
        {
            ObjectFinder.Seek(contentsView, "view_Title", "lbl_title").GetComponent<UILabel>().text = m_List[0].m_Title;
            GameObject list = ObjectFinder.Seek(contentsView, "view_Main", "view_List");
            // Slots past the entry count are hidden. For example, 5 slots and 3 entries shows
            // slots 0–2 and hides 3–4; the next loop needs count ≤ slot count, or GetChild throws.
            for (int i = 0; i < list.transform.childCount; i++)
            {
                GameObject resource = list.transform.GetChild(i).gameObject;
                resource.SetActive(i < m_List.Count);
            }

            for (int i = 0; i < m_List.Count; i++)
            {
                GameObject resource = list.transform.GetChild(i).gameObject;
                ObjectFinder.Seek(resource, "lbl_name").GetComponent<UILabel>().text = m_List[i].m_Name;
                resourcePool.SetSprite(ObjectFinder.Seek(resource, "icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.RESOURCE, m_List[i].m_SpriteId, true);
            }
        }
        else
        {
            ObjectFinder.Seek(contentsView, "view_Title", "lbl_title").GetComponent<UILabel>().text = m_List[0].m_Title;
            ObjectFinder.Seek(contentsView, "view_Desc", "lbl_name").GetComponent<UILabel>().text = m_List[0].m_Name;
            ObjectFinder.Seek(contentsView, "view_Desc", "lbl_desc").GetComponent<UILabel>().text = m_List[0].m_Desc;

            // 宝箱じゃなければ
            if (m_List[0].m_Type != EnabledContent.ContentType.TREASURE)
            {
                resourcePool.SetSprite(ObjectFinder.Seek(contentsView, "view_Main", "img_Object").GetComponent<UISprite>(),
                    m_List[0].m_AtlasType, m_List[0].m_SpriteId, true);
            }
        }
    }

    public void Onclick_Main(string arg_Name)
    {
        //資材タイプの場合はview名から取得
        if(m_List[0].m_Type == EnabledContent.ContentType.RESOURCE)
        {
            m_Rootview.Hide();
            int contentsNum = int.Parse(arg_Name);
            m_List[contentsNum].m_OnClick_Main();
        }
        else
        {
            // For other types a null callback makes the click do nothing, and the view stays open.
            if(m_List[0].m_OnClick_Main != null)
            {
                m_Rootview.Hide();
                m_List[0].m_OnClick_Main();
            }
        }
    }
}
