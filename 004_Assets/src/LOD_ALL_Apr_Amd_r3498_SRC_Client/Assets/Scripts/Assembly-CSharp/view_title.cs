/*
 * Lists the player's completed achievements as selectable titles in a scrolling NGUI wrap list,
 * two entries per row, and lets the player pick one as the displayed title. Init must run first
 * because it finds every UI reference. Setting then shows the current title and fills
 * m_ProcessData, the shared list that CreateTitle draws from. Filter clicks add or remove
 * categories from that list and redraw. A title click sends a choice request, and its response
 * updates the label. OnDisable drops the list so the next Setting rebuilds it.
 */
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 칭호를 관리한다.
/// </summary>
public class view_title : MonoBehaviour
{
    #region field
    private UIScrollView m_Scroll;
    private UIWrapContent m_Wrap;
    private GameObject m_Empty;
    private UILabel m_Title;
    private rootview_Achievement m_Root;
    private rootview_Methods m_Methods;
    /// <summary>
    /// Completed achievements currently shown, sorted by their sorting value; null until
    /// SettingData runs and again after the view is disabled.
    /// </summary>
    private List<rootview_Achievement.AChieve> m_ProcessData;
    #endregion

    #region method
    private void OnEnable()
    {
        // m_Wrap is only set by Init, so before Init this block is skipped. When m_Wrap is set,
        // m_Scroll is set too, because Init finds m_Wrap under m_Scroll.
        if (this.m_Wrap != null)
        {
            m_Scroll.ResetPosition();
            // The callback is assigned before ResetChildPositions so the repositioned rows are
            // filled through CreateTitle.
            m_Wrap.onInitializeItem = CreateTitle;
            m_Wrap.ResetChildPositions();
        }

        if (this.m_Scroll != null)
        {
            // The fixed position and the clip offset are set together to return the clipped list
            // to its starting view.
            this.m_Scroll.transform.localPosition = new Vector3(0, 55, 0);
            this.m_Scroll.GetComponent<UIPanel>().clipOffset = new Vector2(0, -125);
        }
    }

    private void OnDisable()
    {
        if(m_ProcessData != null)
        {
            m_ProcessData.Clear();
            m_ProcessData = null;
        }
    }

    private void response_AchievementChoiceResponse(BinaryPacket<AchievementChoiceResponse> packet)
    {
        if(packet.Data.ResultNumber == 0)
        {
            // The serial from a successful response is kept so the next request sends it back.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            UserInfoManager.m_Achievement = packet.Data.AchievementUid;

            // Looks up the chosen uid in the local AchievementList table; Step moves to the first
            // matching row before its title is read.
            SQLiteQuery result = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AchievementList", string.Format("uid={0}", UserInfoManager.m_Achievement), false, "*");
            result.Step();

            this.m_Title.text = result.GetString("title");

            result.Release();

            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(3207));
        }
        else
        {
            DebugHelper.Log(packet.Data.ResultNumber.ToString());

            // Only these two failure codes show a message box; any other nonzero code is only
            // logged.
            if (packet.Data.ResultNumber == 6953)
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(5001));
            else if (packet.Data.ResultNumber == 1012)
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(46));
           
        }
    }

    public void OnClick_Title(GameObject obj)
    {
        Debug.Log(obj.name);
        // CreateTitle names each entry object after its achievement uid, so the name parses back
        // to the uid.
        int UID = int.Parse(obj.name);

        // Choosing the title already in use shows a notice and sends no request.
        if(UserInfoManager.m_Achievement == UID)
        {
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(5002));
            return;
        }
        AchievementChoiceRequest reqData;
        reqData = new AchievementChoiceRequest()
        {
            TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial,
            AchievementUid = UID
        };

        Undisposables.m_NetworkManager.Send<AchievementChoiceRequest, AchievementChoiceResponse>(reqData, new PacketParserObjectEx<BinaryPacket<AchievementChoiceResponse>, PacketBinaryHeader, AchievementChoiceResponse>.PacketHandler(this.response_AchievementChoiceResponse));
    }

    public void OnClick_Filter(GameObject obj)
    {
        // Starts from five and subtracts one for each filter button whose sprite is gray, leaving
        // the number of active (white) filters.
        int count = 5;

        for (int i = 0; i < obj.transform.parent.childCount; i++)
        {
            if(obj.transform.parent.GetChild(i).GetComponent<UIButton>() != null)
            {
                if (ObjectFinder.Seek(obj.transform.parent.GetChild(i).gameObject, "spr").GetComponent<UISprite>().color == Color.gray)
                    count -= 1;
            }
        }

        GameObject color = ObjectFinder.Seek(obj, "spr");

        if (color.GetComponent<UISprite>().color == Color.white)
        {
            // Refuses to turn off the last active filter. For example, with four buttons gray the
            // count is 1 and the click is ignored.
            if (count < 2)
                return;

            color.GetComponent<UISprite>().color = Color.gray;
            // The button's name is the category text matched against each achievement's category.
            RemoveData(obj.name);
        }
        else
        {
            color.GetComponent<UISprite>().color = Color.white;
            SettingData(obj.name);
        }

        // Reassigns the callback and resets positions so the rows redraw from the changed list.
        this.m_Wrap.onInitializeItem = CreateTitle;
        this.m_Wrap.ResetChildPositions();
        this.m_Scroll.ResetPosition();
    }

    private void CreateTitle(GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex)
    {
        int index = arg_RealIndex;

        // The wrap reports real indices 0, -1, -2 and so on for rows further down, so negating
        // gives a row number 0, 1, 2.
        if (index != 0)
            index = -index;

        if (m_ProcessData != null)
        {
            if (m_ProcessData.Count == 0)
            {
                arg_Sender.SetActive(false);
                return;
            }

            // Row limit is half the entry count, raised by one when that half is odd. For example,
            // 5 entries give 2, so rows 0 to 2 stay active.
            int count = m_ProcessData.Count / 2;
            if (count % 2 != 0)
                count++;

            if (index <= (count))
            {
                arg_Sender.SetActive(true);
            }
            else
            {
                arg_Sender.SetActive(false);
            }

            for (int i = 0; i < arg_Sender.transform.childCount; i++)
            {
                // Entries are laid out two per row, so row r starts at entry 2r. For example, row
                // 1, child 0 shows entry 2.
                int index_ = i + (2 * index);

                if (index_ < m_ProcessData.Count)
                {
                    arg_Sender.transform.GetChild(i).gameObject.SetActive(true);

                    // The uid name is what OnClick_Title parses when this entry is clicked.
                    arg_Sender.transform.GetChild(i).name = m_ProcessData[index_].uid.ToString();
                    ObjectFinder.Seek(arg_Sender.transform.GetChild(i).gameObject, "lbl_desc").GetComponent<UILabel>().text = m_ProcessData[index_].title;
                }
                else
                {
                    // Children past the end of the list are hidden, so a last row with an odd
                    // entry shows only one.
                    arg_Sender.transform.GetChild(i).gameObject.SetActive(false);
                    continue;
                }
            }
        }
    }

    private void RemoveData(string str)
    {
        // An empty list returns at once, leaving the placeholder, the scroll bound and the count
        // label unchanged.
        if(this.m_ProcessData.Count !=0)
        {
            // Walks backward so removing an entry does not shift the entries still to be checked.
            for (int i = this.m_ProcessData.Count - 1; i >= 0; i--)
            {
                if (this.m_ProcessData[i].category.Contains(str))
                    this.m_ProcessData.Remove(this.m_ProcessData[i]);
            }

            if(this.m_ProcessData.Count != 0)
            {
                m_Empty.SetActive(false);
                this.m_Wrap.gameObject.SetActive(true);
                this.m_ProcessData.Sort((rootview_Achievement.AChieve s1, rootview_Achievement.AChieve s2) => { return s1.sorting.CompareTo(s2.sorting); });
            }
            else
            {
                m_Empty.SetActive(true);
                this.m_Wrap.gameObject.SetActive(false);
            }

            // Rows needed is the entry count divided by two, rounded up. For example, 5 entries
            // give 3, so minIndex becomes -3.
            int count = m_ProcessData.Count / 2;
            if (m_ProcessData.Count % 2 != 0)
                count++;

            m_Wrap.minIndex = -count;

            // Shows entries shown against all achievements, completed or not.
            this.m_Root.m_AchievementCount.text = string.Format("{0} / {1}", m_ProcessData.Count, m_Methods.m_Data.Count);
        }
    }

    /// <summary>
    /// With no argument it adds every completed achievement; with a category it adds only completed
    /// ones whose category contains it. Entries are appended to whatever the list already holds.
    /// </summary>
    private void SettingData(string str = null)
    {
        if (m_ProcessData == null)
            m_ProcessData = new List<rootview_Achievement.AChieve>();

        for (int i = 0; i < m_Methods.m_Data.Count; i++)
        {
            if (str == null)
            {
                // Completion bits are indexed from zero, so uid 1 is checked at bit 0.
                if (m_Methods.m_AchievementCompleteBitList.IsEnable(m_Methods.m_Data[i].uid - 1))
                    m_ProcessData.Add(m_Methods.m_Data[i]);
            }
            else
            {
                if (m_Methods.m_Data[i].category.Contains(str))
                {
                    if (m_Methods.m_AchievementCompleteBitList.IsEnable(m_Methods.m_Data[i].uid - 1))
                        m_ProcessData.Add(m_Methods.m_Data[i]);
                }
            }
        }

        if (this.m_ProcessData.Count != 0)
        {
            m_Empty.SetActive(false);
            this.m_Wrap.gameObject.SetActive(true);
            this.m_ProcessData.Sort((rootview_Achievement.AChieve s1, rootview_Achievement.AChieve s2) => { return s1.sorting.CompareTo(s2.sorting); });
        }
        else
        {
            m_Empty.SetActive(true);
            this.m_Wrap.gameObject.SetActive(false);
        }

        int count = m_ProcessData.Count / 2;
        if (m_ProcessData.Count % 2 != 0)
            count++;

        m_Wrap.minIndex = -count;

        this.m_Root.m_AchievementCount.text = string.Format("{0} / {1}", m_ProcessData.Count, m_Methods.m_Data.Count);
    }

    public void Setting()
    {
        // A stored uid of 0 means no title is chosen, and a default text is shown instead.
        if(UserInfoManager.m_Achievement != 0)
        {
            SQLiteQuery result = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AchievementList", string.Format("uid={0}", UserInfoManager.m_Achievement), false, "*");
            result.Step();

            m_Title.text = result.GetString("title");

            result.Release();
        }
        else
        {
            m_Title.text = TextConvertor.Load(54);
        }

        // Builds the unfiltered list, so every filter button is then set white to match it.
        SettingData();

        GameObject obj = ObjectFinder.Seek(this.gameObject, "[vew_filter]");

        for (int i = 0; i < obj.transform.childCount; i++)
        {
            if (obj.transform.GetChild(i).GetComponent<UIButton>() != null)
            {
                ObjectFinder.Seek(obj.transform.GetChild(i).gameObject, "spr").GetComponent<UISprite>().color = Color.white;
            }
        }
    }

    public void Init()
    {
        m_Scroll = ObjectFinder.Seek(this.gameObject, "[group_list]").GetComponent<UIScrollView>();
        m_Wrap = ObjectFinder.Seek(m_Scroll.gameObject, "contents").GetComponent<UIWrapContent>();
        // The achievement root view sits exactly four parents above this object.
        m_Root = this.gameObject.transform.parent.parent.parent.parent.GetComponent<rootview_Achievement>();

        m_Title = ObjectFinder.Seek(this.gameObject, "[use_title]").GetComponent<UILabel>();

        m_Empty = ObjectFinder.Seek(this.gameObject, "[vew_empty]");

        // The shared achievement data and completion bits come from the Rootview_Methods object
        // under the global Tools object.
        m_Methods = ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>();
    }
    #endregion
}
