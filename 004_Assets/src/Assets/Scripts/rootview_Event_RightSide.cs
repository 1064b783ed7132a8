/*
 * Shows up to four pushed events as thumbnail icons and opens the cash shop's event tab when one
 * is clicked. Awake caches the icon slots and the city scheduler. Setting fills the slots from the
 * scheduler's event and thumbnail lists and stores each event uid in the slot's parent name.
 * OnClick_Event reads that uid back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class rootview_Event_RightSide : MonoBehaviour
{
    private sschd_City m_Sschd;
    private List<UITexture> m_EventList = new List<UITexture>();

    private void Awake()
    {
        GameObject grid = ObjectFinder.Seek(gameObject, "grid_QuestIcons");
        // The grid needs at least four children. Each slot's parent stays hidden until Setting
        // fills it.
        for (int i = 0; i < 4; i++)
        {
            m_EventList.Add(ObjectFinder.Seek(grid.transform.GetChild(i).gameObject, "img_main").GetComponent<UITexture>());
            m_EventList[i].transform.parent.gameObject.SetActive(false);
        }

        m_Sschd = ObjectFinder.Seek(GameObject.Find("System"), "Tools", "SceneScheduler").GetComponent<sschd_City>();
    }

    public void Setting()
    {
        int count = 0;
        for (int i = 0; i < m_EventList.Count; i++)
            m_EventList[i].transform.parent.gameObject.SetActive(false);

        for (int i = 0; i < m_Sschd.m_Event.Count; i++)
        {
            if (m_Sschd.m_Event[i].push == "Y")
            {
                for (int t = 0; t < m_Sschd.m_EventThumb.Count; t++)
                {
                    // Thumbnails are matched by the digits in their texture name, so "event_1023"
                    // becomes "1023" and matches uid 1023. The count check stops once every slot
                    // is filled.
                    if (count < m_EventList.Count && m_Sschd.m_Event[i].uid.ToString() == Regex.Replace(m_Sschd.m_EventThumb[t].mainTexture.name, @"\D", string.Empty))
                    {
                        m_EventList[count].gameObject.SetActive(true);
                        m_EventList[count].transform.parent.gameObject.name = m_Sschd.m_Event[i].uid.ToString();
                        m_EventList[count].transform.parent.gameObject.SetActive(true);
                        m_EventList[count].mainTexture = m_Sschd.m_EventThumb[t].mainTexture;
                        m_EventList[count].MakePixelPerfect();
                        count++;
                    }
                }
            }
        }
        // The first loop already hid these parents; this also hides their textures.
        for (int i = count; i < m_EventList.Count; i++)
            m_EventList[i].gameObject.SetActive(false);
    }

    public void OnClick_Event(GameObject obj)
    {
        rootview_Cashshop cashshopWindow = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Cashshop").GetComponent<rootview_Cashshop>();
        cashshopWindow.Show();
        // obj.name holds the uid Setting wrote; int.Parse throws on a non-numeric name.
        cashshopWindow.ChangeTab(CashCategory.EVENT, int.Parse(obj.name));
    }

    public void Relese()
    {
        for (int i = 0; i < m_EventList.Count; i++)
            DestroyImmediate(m_EventList[i].mainTexture, true);

        m_EventList.Clear();
        m_EventList = null;
    }
}
