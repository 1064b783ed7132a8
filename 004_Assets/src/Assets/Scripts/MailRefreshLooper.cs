/*
 * Polls the server for the mail gift count and newest gift key and turns the result into the menu
 * bar's new-mail marker. Initialize and Refresh send a request at once; CheckNew sends one only
 * before the first good reply, after ForceRefresh, or once the action interval has passed since
 * the last good reply. On the first successful reply the Executor is advanced once, and an
 * optional one-shot callback from Refresh runs. The new-mail flag is kept in PlayerPrefs with the
 * last seen count and gift key, so the marker survives restarts until MenuBarMustRefresh clears
 * it.
 */
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using UnityEngine;
using System.Collections;
using SyleRen.Network.Events;

using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

public class MailRefreshLooper : MonoBehaviour {
    public delegate void OnFinish_Refresh();
    /// <summary>
    /// Callback from the latest Refresh; it replaces any earlier pending one and is cleared after
    /// one successful reply.
    /// </summary>
    OnFinish_Refresh onFinish_Refresh;


    /// <summary>
    /// Seconds between requests in the RefreshMail coroutine.
    /// </summary>
    private int m_Interval_Background;
    /// <summary>
    /// Minimum seconds between requests sent by CheckNew.
    /// </summary>
    private int m_Interval_Action;

    private int m_Count;
    private double m_LastGiftKey;

    /// <summary>
    /// Time.time of the last successful reply, compared with m_Interval_Action in CheckNew.
    /// </summary>
    private float m_LastRefreshedTime;

    private bool m_ForceRefresh = false;

    private bool initialized = false;

    /// <summary>
    /// Advanced once, when the first successful reply arrives.
    /// </summary>
    private Executor m_Executor;

    private bool m_NewMail = false;
    public int prop_Count { get { return m_Count; } }
    public double prop_LastGiftKey { get { return m_LastGiftKey; } }
    public bool prop_NewMail { get { return m_NewMail; } }
    
    public void Initialize(Executor arg_Executor)
    {
		Debug.Log("MailRefreshLooper Initialize");
        m_Executor = arg_Executor;
        m_Interval_Background = GameSettings.mail_background_update_interval;
        m_Interval_Action = GameSettings.mail_action_update_interval;

        GetMaxMailCount();
    }

    public void ForceRefresh()
    {
        m_ForceRefresh = true;
    }

    public void Refresh(OnFinish_Refresh arg_Delegate = null)
    {
        onFinish_Refresh = arg_Delegate;
        GetMaxMailCount();
    }

    public void CheckNew()
    {
        // With an action interval of 30, a CheckNew 35 seconds after the last good reply sends a
        // request, while one after 15 seconds does not.
        if( !initialized || m_ForceRefresh || ( Time.time - m_LastRefreshedTime ) >= m_Interval_Action )
        {
            GetMaxMailCount();
        }
    }

    private void GetMaxMailCount()
    {
        var getSystemGiftCheckRequest = new SystemGiftCheckRequest();
        // The request carries the network manager's current transaction serial; a successful reply
        // stores the server's new serial back.
        getSystemGiftCheckRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.Regist<SystemGiftCheckRequest, SystemGiftCheckResponse>(getSystemGiftCheckRequest,
            new SyleRen.Network.PacketParserObjectEx<BinaryPacket<SystemGiftCheckResponse>, PacketBinaryHeader, SystemGiftCheckResponse>.PacketHandler(response_SystemGiftCheckResponse));

        Debug.Log("* SystemGiftCheckRequest sent *");
    }

    public void response_SystemGiftCheckResponse(BinaryPacket<SystemGiftCheckResponse> packet)
    {
        Debug.Log("* SystemGiftCheckResponse : " + (SystemGiftCheckResponse.Result)packet.Data.ResultNumber);

        // Only result 0 updates state; any other result just logs, leaving the force flag, pending
        // callback and timestamp as they were.
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            m_ForceRefresh = false;

            
             m_LastRefreshedTime = Time.time;
            m_Count = packet.Data.GiftCount;
            m_LastGiftKey = packet.Data.LastGiftKey;


            if (!initialized)
            {
                // Set before ExecuteNext so later replies do not advance the Executor again.
                initialized = true;
                m_Executor.ExecuteNext();
            }

            if (onFinish_Refresh != null)
            {
                onFinish_Refresh();
                onFinish_Refresh = null;
            }

            SetMenuBarNew();
        }
        else
        {
            Debug.Log("SystemGiftCheckResponse " + (SystemGiftCheckResponse.Result)packet.Data.ResultNumber);
        }        
    }
    
    // 메뉴바에 new 표시를 바로 지우기 위해 호출하는 메소드
    public void MenuBarMustRefresh()
    {
        m_NewMail = false;
        string lastgift = "last_gift_new";
        // Writing 0 keeps SetMenuBarNew's first check from turning the marker back on.
        PlayerPrefs.SetInt(lastgift, 0);

        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>().NewMail(false);
    }

    /// <summary>
    /// Once started as a coroutine, requests every m_Interval_Background seconds without end.
    /// </summary>
    private IEnumerator RefreshMail()
    {
        while (true)
        {
            GetMaxMailCount();
            yield return new WaitForSeconds(m_Interval_Background);
        }
    }

    private void SetMenuBarNew()
    {
        string lastgift = "last_gift_new";
        // A stored flag of 1 means mail was marked new and not yet seen; the marker stays on and
        // the count and key checks below are skipped.
        if (PlayerPrefs.HasKey(lastgift) && PlayerPrefs.GetInt(lastgift) == 1)
        {
            m_NewMail = true;
            ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>().NewMail(m_NewMail);
        }

        // 메일을 아직 확인하지 않았다면 밑의 검사는 시도하지도 않는다. 
        if (!m_NewMail)
        {
            string mailcount = "mail_count";
            string lastgiftkey = "last_gift_key";
            // Mail counts as new when no count was ever stored or the stored gift key differs from
            // the server's; stored key 100 against server key 105 marks it new and saves the new
            // count and key.
            if (!PlayerPrefs.HasKey(mailcount) || double.Parse(PlayerPrefs.GetString(lastgiftkey)) != m_LastGiftKey)
            {
                m_NewMail = true;                
                PlayerPrefs.SetInt(mailcount, m_Count);
                PlayerPrefs.SetString(lastgiftkey, m_LastGiftKey.ToString());
            }
            

            // An empty mailbox never shows the marker, even when the key changed.
            if (m_Count == 0)
            {
                m_NewMail = false;
            }

            Debug.Log("SetMenuBarNew m_NewMail : " + m_NewMail );
            ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>().NewMail(m_NewMail);


            // Stores the result so the next reply, or a restart, starts from the same marker
            // state.
            PlayerPrefs.SetInt(lastgift, (m_NewMail ? 1 : 0));
        }
        
    }
}
