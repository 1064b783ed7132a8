/*
 * Shows the mailbox panel, with gifts split into pages of ten and each page fetched from the
 * server only the first time it is shown. MailRefreshLooper supplies the total gift count, the
 * last gift key and the new-mail flag. RefreshMail compares the count and key with the values
 * saved at the last Reset and rebuilds the page cache when they differ. Display draws the page
 * counter and capacity bar, then either requests the page or, if it is cached, binds it to the
 * wrap content, whose cell callback maps each row to a gift. Keys of gifts shown as new are
 * collected and written to PlayerPrefs when the panel hides.
 */
using System;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using Stores;

using UnityEngine;

public class rootview_Mailbox : View
{
	// Private. ------------------------------------------
	private bool m_MustRefresh_Gift = true;
	
	/// <summary>
	/// Source of the gift count, last gift key and new-mail flag, found under the System object.
	/// </summary>
	private MailRefreshLooper m_Looper;
	
	// Gift
	private List<SystemGift>[] m_List_Gift;
	/// <summary>
	/// Zero-based current page. The request sends this value plus one.
	/// </summary>
	private int m_ListIndex_Gift;
	/// <summary>
	/// Count and last key as of the last Reset, compared against the looper to detect changed mail.
	/// </summary>
	private int m_Count_Gift;
	private double m_LastKey_Gift;
	/// <summary>
	/// One flag per page, set when that page's response has been stored.
	/// </summary>
	private bool[] m_PageRefreshed_Gift;
	
	// Common
	private GameObject m_view_Tabs;
	
	private GameObject m_view_Mail;
	private UIWrapContent m_wrapcontent_Gift;
	private UIScrollView m_scrollview_Gift;
	
	/// <summary>
	/// Gift keys of cells shown as new. It may hold duplicates, because a cell reports its gift
	/// each time it is filled.
	/// </summary>
	private List<long> m_list_NewMailKey;
	
	private List<SystemNotice> m_List_Notice;
	private GameObject m_view_Notice;
	private UIWrapContent m_wrapcontent_Notice;
	private UIScrollView m_scrollview_Notice;
	
	// Methods. ------------------------------------------
	void Awake()
	{
		m_Looper = ObjectFinder.Seek (GameObject.Find("System"), new string[]{"Tools", "MailRefreshLooper"}).GetComponent<MailRefreshLooper>();
		
		m_view_Tabs = ObjectFinder.Seek (gameObject, new string[]{"Root", "view_Tabs"});
		
		m_view_Mail = ObjectFinder.Seek (gameObject, new string[]{"Root", "view_Mail"});
		m_wrapcontent_Gift = ObjectFinder.Seek (m_view_Mail, new string[]{"view_Scroll", "List", "Contents"}).GetComponent<UIWrapContent>();
		m_scrollview_Gift = ObjectFinder.Seek (m_view_Mail, new string[]{"view_Scroll", "List"}).GetComponent<UIScrollView>();
		
		m_list_NewMailKey = new List<long>();
		
		m_view_Notice = ObjectFinder.Seek (gameObject, new string[]{"Root", "view_Notice"});
		m_wrapcontent_Notice = ObjectFinder.Seek (m_view_Notice, new string[]{"view_Scroll", "List", "Contents"}).GetComponent<UIWrapContent>();
		m_scrollview_Notice = ObjectFinder.Seek (m_view_Notice, new string[]{"view_Scroll", "List"}).GetComponent<UIScrollView>();
	}
	
	/// <summary>
	/// The press hook is added on every enable and removed in Hide.
	/// </summary>
	private void OnEnable()
	{
		UICamera.onPress += OnPress;
		
		m_view_Mail.SetActive(true);
		m_view_Notice.SetActive(false);
		
		RefreshMail();
	}
	
	/// <summary>
	/// Always goes back to the first page. A forced refresh waits for the looper before rebuilding;
	/// otherwise the cache is rebuilt only when the looper's count or last key has moved since the
	/// last Reset. On a first call where both looper values are zero, Reset is skipped, which
	/// Display tolerates because a zero count never touches the page arrays.
	/// </summary>
	public void RefreshMail(bool arg_Force = false)
	{
		Debug.Log ("RefreshMail " + arg_Force);
		
		m_ListIndex_Gift = 0;
		
		if(arg_Force)
		{
            m_Looper.Refresh(delegate()
            {
                Reset();
                Display();
            });
        }
		else if(m_Count_Gift != m_Looper.prop_Count || m_LastKey_Gift != m_Looper.prop_LastGiftKey)
        {
            Reset();
            Display();
		}
		else
		{
			Display();
		}
	}
	
	public override void Show(params object[] arg_Params)
	{
		base.Show();
		base.gameObject.SetActive(true);
		m_Prefab = true; RootviewDictionary.Mailbox = this;
	}
	
	
	
	public override void Hide()
	{
		// New-mail keys are saved before the press hook is removed and the base hide runs.
		this.SaveNewMailKeys();
		UICamera.onPress -= OnPress;
		
		base.Hide();
	}
	
	
	
	// Get maillist. --------------------------------------------
	public void GetMailList()
	{
		SystemGiftRequest packet = new VELROVIK.ClientServerPacket.ToServer.SystemGiftRequest();
		
		packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// Server pages are numbered from 1, and local pages from 0.
		packet.PageIndex = (short)(m_ListIndex_Gift + 1);
		
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.SystemGiftRequest,
		VELROVIK.ClientServerPacket.ToClient.SystemGiftResponse>(packet, response_SystemGiftResponse);
		
		// The scene stays blocked until response_SystemGiftResponse unblocks it, on success or
		// failure.
		LoadingIndicator.BlockScene();
		
		Debug.Log ("* SystemGiftRequest sent *");
	}
	
	// Scrollview update. ---------------------------------------
	public virtual void updatecell_Gift(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
		// Check wrong scroll.
		if(-arg_Real > (m_List_Gift[m_ListIndex_Gift].Count - 1))
		{
			// Wrap content rows arrive as zero or negative real indices, so -arg_Real is the row
			// within the page. For example, arg_Real -3 shows gift 3, and rows past the page's
			// last gift are disabled.
			arg_This.GetComponent<view_MailListUnit>().SetEnabled(false);
			return;
		}
		
		// Enable all cells to display contents.
		arg_This.GetComponent<view_MailListUnit>().SetEnabled(true);
		
		// Set contents of cell.
		arg_This.GetComponent<view_MailListUnit>().SetInfo(m_List_Gift[m_ListIndex_Gift][-arg_Real], m_Looper.prop_NewMail);
		
		// Every fill of a new cell adds its key. Duplicates do no harm because SaveNewMailKeys
		// writes only absent keys.
		if(arg_This.GetComponent<view_MailListUnit>().prop_IsNew)
		{
			m_list_NewMailKey.Add(m_List_Gift[m_ListIndex_Gift][-arg_Real].GiftKey);
		}
	}
	
	public virtual void updatecell_Notice(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
		// Check wrong scroll.
		if(-arg_Real > (m_List_Notice.Count - 1))
		{
			// Notice rows past the end of the list are left unchanged.
			return;
		}
		
		// Set contents of cell.
		arg_This.GetComponent<view_NoticeListUnit>().SetInfo(m_List_Notice[-arg_Real]);
	}
	
	
	
	// Response. --------------------------------------------
	public void response_SystemGiftResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.SystemGiftResponse> packet)
	{
		Debug.Log ("* SystemGiftResponse : " + (VELROVIK.ClientServerPacket.ToClient.SystemGiftResponse.Result)packet.Data.ResultNumber);
		
		// Result 0 is success: the server's transaction serial replaces the local one, and the
		// page is cached and drawn. Any other result leaves the page unflagged, so the next
		// Display requests it again.
		if(packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			
			m_List_Gift[m_ListIndex_Gift] = packet.Data.GiftList;
			Debug.Log (m_List_Gift[m_ListIndex_Gift].Count);
            m_PageRefreshed_Gift[m_ListIndex_Gift] = true;
			
			m_view_Mail.SetActive(true);
			LoadingIndicator.UnblockScene();
			DisplayScroll_Mail();
		}
		else
		{
			Debug.Log ("SystemGiftResponse " + (VELROVIK.ClientServerPacket.ToClient.SystemGiftResponse.Result)packet.Data.ResultNumber);
			m_view_Mail.SetActive(true);
			LoadingIndicator.UnblockScene();
		}
	}
	
	
	// Click events. --------------------------------------------
	public void Onclick_Close()
	{
		Hide();
	}
	
	public void Onclick_Prev()
	{
		int pagecount = (int)Mathf.Ceil(m_Count_Gift/10f);
		// With 23 gifts there are 3 pages, so the index is clamped to 0..2. With no gifts, the
		// upper bound is held at 0 rather than -1.
		m_ListIndex_Gift = Mathf.Clamp(m_ListIndex_Gift - 1, 0, Mathf.Max(pagecount - 1, 0));        
        Display();
	}
	
	public void Onclick_Next()
	{
		int pagecount = (int)Mathf.Ceil(m_Count_Gift/10f);
		m_ListIndex_Gift = Mathf.Clamp(m_ListIndex_Gift + 1, 0, Mathf.Max(pagecount - 1, 0));        
        Display();
	}
	
	public void Onclick_Daily()
	{
	}
	
	public void Onchange_Toggle(GameObject arg_Toggle)
	{
		switch(arg_Toggle.transform.parent.name)
		{
		case "view_toggle_Mail":
			m_view_Mail.SetActive(true);
			m_view_Notice.SetActive(false);
			
			RefreshMail();
			break;
			
		case "view_toggle_Notice":
			break;
		}
	}
	
	
	
	
	// Click interceptors. --------------------------------------
	private void OnPress(GameObject go, bool state)
	{
		// Releasing a press on the blocker or the drag collider closes the mailbox.
		if(go.name.Equals("Blocker") || go.name.Equals("DragTargetCollider"))
		{
			if(!state)
			{
				Hide();
			}
		}
	}
	
	
	
	// Locals. --------------------------------------------------
	private void Reset()
	{
		// Snapshots the looper values that RefreshMail compares against, then allocates one empty
		// slot and one false flag per ten gifts; for example, 23 gifts give 3 pages. The mail view
		// stays hidden until Display shows it again.
		m_Count_Gift = m_Looper.prop_Count;
		m_LastKey_Gift = m_Looper.prop_LastGiftKey;

        int count = (int)Mathf.Ceil(m_Count_Gift/10f);

        m_List_Gift = new List<SystemGift>[count];

        m_PageRefreshed_Gift = new bool[count];

        for(int i = 0; i < m_PageRefreshed_Gift.Length; i++)
        {
			m_PageRefreshed_Gift[i] = false;
		}
		
		m_view_Mail.SetActive(false);
	}
	
	private void Display()
	{
		int pagecount = (int)Mathf.Ceil(m_Count_Gift/10f);
		
		// Clamps the page index in case the count has shrunk.
		m_ListIndex_Gift = Mathf.Clamp(m_ListIndex_Gift, 0, Mathf.Max(pagecount - 1, 0));
		
		// Shows 0 / 0 when empty; 23 gifts on index 1 gives 2 / 3.
		ObjectFinder.Seek(m_view_Mail, new string[]{"view_Page", "lbl_Count"}).
			GetComponent<UILabel>().text = string.Format("{0} / {1}", m_Count_Gift==0 ? 0 : m_ListIndex_Gift + 1, pagecount);
		
		ObjectFinder.Seek(m_view_Mail, new string[]{"pbar_Normal", "lbl_Normal"}).
			GetComponent<UILabel>().text = string.Format("{0}/{1}", m_Count_Gift, 50);
		
		// The capacity bar fills against 50 gifts, so 23 gifts give 0.46.
		ObjectFinder.Seek(m_view_Mail, new string[]{"pbar_Normal"}).
			GetComponent<UIProgressBar>().value = m_Count_Gift/50f;
		
		ObjectFinder.Seek(gameObject, new string[]{"Root", "view_Tabs", "view_toggle_Mail", "toggle_Normal", "new"}).SetActive(m_Looper.prop_NewMail);
		
		// Set visibility of sub-contents.
		m_view_Mail.SetActive(true);
		ObjectFinder.Seek(m_view_Mail, new string[]{"view_Empty"}).SetActive(m_Count_Gift == 0);
		ObjectFinder.Seek(m_view_Mail, new string[]{"view_Page"}).SetActive(m_Count_Gift != 0);
		ObjectFinder.Seek(m_view_Mail, new string[]{"view_Scroll"}).SetActive(m_Count_Gift != 0);
		
		// When there are no gifts, nothing is fetched. An uncached page is requested, and the
		// response draws the scroll; a cached page is drawn now.
		if (m_Count_Gift == 0)
		{
            
		}
        else if (!m_PageRefreshed_Gift[m_ListIndex_Gift])
        {
            // Request maillist of current page.
            this.GetMailList();
		}
        else
        {
            this.DisplayScroll_Mail();
        }
	}
	
	
	private void DisplayScroll_Mail()
	{
		// Ten rows, with real indices -9 to 0, matching the page size of ten.
		m_wrapcontent_Gift.minIndex = -9;
		m_wrapcontent_Gift.onInitializeItem = this.updatecell_Gift;
		m_wrapcontent_Gift.SortAlphabetically();
		
		m_scrollview_Gift.ResetPosition();
		
		ObjectFinder.Seek(m_view_Mail, new string[]{"view_Scroll", "scrbar_Temp"}).GetComponent<scrview_Infinite>().Refresh();
	}
	
	private void DisplayScroll_Notice()
	{
		// One row per notice, so N notices give real indices 1-N to 0. GetNoticeCount also
		// disables children past the end of the list.
		m_wrapcontent_Notice.minIndex = -this.GetNoticeCount() + 1;
		m_wrapcontent_Notice.onInitializeItem = this.updatecell_Notice;
		m_wrapcontent_Notice.SortAlphabetically();
		
		m_scrollview_Notice.ResetPosition();
		
		ObjectFinder.Seek(m_view_Notice, new string[]{"view_Scroll", "scrbar_Temp"}).GetComponent<scrview_Infinite>().Refresh();
	}
	
	private int GetMailCount()
	{
		Transform mailbase = m_wrapcontent_Gift.transform;
		
		// Clean up all child of scroller as default slots.
		for(int i=0;i<mailbase.childCount;i++)
		{
			// Children beyond the current page's gift count are disabled.
			mailbase.GetChild(i).GetComponent<view_MailListUnit>().SetEnabled(i < m_List_Gift[m_ListIndex_Gift].Count);
		}
		
		return m_List_Gift[m_ListIndex_Gift].Count;
	}
	
	private int GetNoticeCount()
	{
		Transform mailbase = m_wrapcontent_Notice.transform;
		
		// Clean up all child of scroller as default slots.
		for(int i=0;i<mailbase.childCount;i++)
		{
			if(m_List_Notice==null){
				
				mailbase.GetChild(i).gameObject.SetActive(false);
				
			}else{
				
				mailbase.GetChild(i).GetComponent<view_NoticeListUnit>().SetEnabled(i < m_List_Notice.Count);
				
			}
		}
		
		return m_List_Notice.Count;
	}
	
	private void SaveNewMailKeys()
	{
		foreach(long key in m_list_NewMailKey)
		{
			// Writes a per-gift PlayerPrefs key only when it is absent, so repeated keys in the
			// list are written once.
			string mailkey = string.Format("isNew_Gift_{0}", key);
			
			if(!PlayerPrefs.HasKey(mailkey))
			{
				PlayerPrefs.SetInt(mailkey, 0);
			}
		}
		m_list_NewMailKey.Clear();
		
		// The looper is asked to refresh the menu bar after the keys are stored.
		m_Looper.MenuBarMustRefresh();
	}
}
