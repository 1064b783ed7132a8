/*
 * Drives one gacha shop entry's buttons and countdown. Refresh finds the entry's HouseGachaShop
 * row from a group id parsed from the object's name and searches the consumables for its tickets.
 * It sets type to 0 when there are no consumables, 1 when a matching ticket has stock, 2 when a
 * matching ticket has none and 3 when nothing matches. SettingTime sets a free-use deadline, and
 * StartTime runs a coroutine that updates the free and paid buttons and the countdown once a
 * second.
 */
using System.Collections;
using System;
using UnityEngine;

public class view_GachaList : MonoBehaviour
{
    UILabel m_TimeText;
    /// <summary>
    /// MaxValue means no deadline, so StartTime starts nothing and Use_TimeFree returns false.
    /// </summary>
    DateTime m_SettingTime = DateTime.MaxValue;
    GameObject m_BtnFree;
    GameObject m_Btn;
    bool m_Init;
    /// <summary>
    /// Index in the consumable list of the ticket that was found with stock, or -1.
    /// </summary>
    int m_ListNum = -1;

    int type;

    void Init()
    {
        m_TimeText = ObjectFinder.Seek(gameObject, "[group_info]", "[group_time_value]", "lbl_value").GetComponent<UILabel>();
        m_BtnFree = ObjectFinder.Seek(gameObject, "[group_btn]", "[btn_1_free]");
        m_Btn = ObjectFinder.Seek(gameObject, "[group_btn]", "[btn_1]");
    }

    public void StartTime()
    {
        if (m_SettingTime != DateTime.MaxValue) StartCoroutine(TimeUpdate());
    }

    public void Refresh()
    {
        // Child lookups happen once, on the first Refresh.
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }

        type = 0;

        if (InventoryManager.m_list_Consumable.Count != 0)
        {
            int groupId;
            // A name that is not a number leaves groupId at 0.
            int.TryParse(gameObject.name, out groupId);

            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", "random_table_group_id=" + groupId, false, "*");
            query.Step();

            for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
            {
                // For each consumable the fixed ticket id is checked before the normal ticket id,
                // and the first match in list order ends the search.
                if (InventoryManager.m_list_Consumable[i].Id == query.GetInteger("fixed_gacha_ticket_id"))
                {
                    ObjectFinder.Seek(m_BtnFree, "[group_ticket]", "[value]", "lbl_value").GetComponent<UILabel>().text = InventoryManager.m_list_Consumable[i].Count.ToString();

                    if (InventoryManager.m_list_Consumable[i].Count > 0)
                    {
                        type = 1;
                        m_ListNum = i;

                        ObjectFinder.Seek(m_BtnFree, "[group_ticket]").SetActive(true);

                        m_TimeText.text = TextConvertor.Load(4011);
                        m_TimeText.alpha = 1f;
                        m_BtnFree.SetActive(true);
                        ObjectFinder.Seek(m_BtnFree, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4014);
                        m_Btn.SetActive(false);
                    }
                    else type = 2;

                    break;
                }
                if (InventoryManager.m_list_Consumable[i].Id == query.GetInteger("gacha_ticket_id"))
                {
                    ObjectFinder.Seek(m_BtnFree, "[group_ticket]", "[value]", "lbl_value").GetComponent<UILabel>().text = InventoryManager.m_list_Consumable[i].Count.ToString();

                    if (InventoryManager.m_list_Consumable[i].Count > 0)
                    {
                        type = 1;
                        m_ListNum = i;

                        ObjectFinder.Seek(m_BtnFree, "[group_ticket]").SetActive(true);

                        m_TimeText.text = TextConvertor.Load(4011);
                        m_TimeText.alpha = 1f;

                        m_BtnFree.SetActive(true);
                        ObjectFinder.Seek(m_BtnFree, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4014);
                        m_Btn.SetActive(false);
                    }
                    else type = 2;

                    break;
                }

                // Set after each consumable that matches neither id, so it stays 3 only when the
                // loop finishes without a match.
                type = 3;
            }

            query.Release();
        }
    }

    public void SettingTime(TimeSpan data)
    {
        // The deadline is the current time plus the span: a span of 1:30:00 given at 10:00 sets it
        // to 11:30.
        m_SettingTime = DateTime.Now.Add(data);
        Refresh();
    }

    public bool Use_TimeFree()
    {
        if (m_SettingTime == DateTime.MaxValue) return false;

        // The free use is available once the deadline has passed.
        if ((m_SettingTime - DateTime.Now).TotalSeconds <= 0) return true;

        return false;
    }

    IEnumerator TimeUpdate()
    {
        while (true)
        {
            if (m_Init)
            {
                TimeSpan time = m_SettingTime - DateTime.Now;

                m_TimeText.transform.parent.gameObject.SetActive(true);

                // Once the deadline has passed, the free button is shown for every type. Its
                // ticket group is hidden when no ticket with stock was found or that ticket's
                // count has dropped to zero.
                if (time.TotalSeconds <= 0)
                {
                    m_TimeText.text = TextConvertor.Load(4011);
                    m_TimeText.alpha = 1f;

                    m_BtnFree.SetActive(true);
                    m_Btn.SetActive(false);

                    if (m_ListNum != -1)
                    {
                        if (InventoryManager.m_list_Consumable[m_ListNum].Count <= 0)
                        {
                            ObjectFinder.Seek(m_BtnFree, "[group_ticket]").SetActive(false);
                        }
                    }
                    else
                    {
                        ObjectFinder.Seek(m_BtnFree, "[group_ticket]").SetActive(false);
                    }

                    ObjectFinder.Seek(m_BtnFree, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4009);
                }
                else if (type == 1)
                {
                    if (InventoryManager.m_list_Consumable[m_ListNum].Count > 0)
                    {
                        ObjectFinder.Seek(m_BtnFree, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4014);
                        ObjectFinder.Seek(m_BtnFree, "[group_ticket]").SetActive(true);
                        m_BtnFree.SetActive(true);
                        m_Btn.SetActive(false);
                    }
                    else
                    {
                        m_BtnFree.SetActive(false);
                        m_Btn.SetActive(true);

                        // A remaining time of 1 h 5 min 9 s shows as "01:05:09". Hours excludes
                        // whole days, so a span over 24 hours shows without its days.
                        m_TimeText.text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
                        m_TimeText.alpha = 0.7f;
                    }
                }
                else
                {
                    m_BtnFree.SetActive(false);
                    m_Btn.SetActive(true);

                    m_TimeText.text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
                    m_TimeText.alpha = 0.7f;
                }
            }

            // Updates once per second for as long as the component runs.
            yield return new WaitForSeconds(1f);
        }
    }
}
