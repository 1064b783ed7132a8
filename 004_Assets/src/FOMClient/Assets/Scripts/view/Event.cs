/*
 * Shows one cash-shop event at a time in a paged panel, with left and right arrow buttons and a
 * "(n/total)" counter. Open runs Init once to find child objects and to take the event list,
 * purchase record and banner paths from the scene scheduler. CreateEvent then looks up the event
 * by uid, sets up the product prefab through view_CashEventSection.Setting, and starts a coroutine
 * that loads a matching banner image from a local file. The loading overlay is closed by
 * CreateEvent when no image load was started, and by SetTexture otherwise. The arrow handlers move
 * the index, let go of the current texture and call CreateEvent again with the neighbouring
 * event's uid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Text.RegularExpressions;

using SyleRen;
using VELROVIK;
using ShareDataFormat = VELROVIK.ShareDataFormat;

public sealed class view_Event : MonoBehaviour
{
	GameObject m_Product;

    /// <summary>
    /// Number of scheduler events, read again on every Open; it is the denominator of the counter
    /// and the upper bound for the arrows.
    /// </summary>
    [HideInInspector]
    public int m_EventCount;

    [HideInInspector]
    public UITexture m_RefTexture;

	private string androidReviewUrl;
	private string iOSReviewUrl;

	//サーバーイベントリスト
	private List<ShareDataFormat.UserCashShopEventProduct>	m_ServerEventList;
	/// <summary>
	/// Shared with the scheduler; a limited event is only set up when the bit at index uid - 1 is
	/// not enabled.
	/// </summary>
	private BitList	m_CashBuyRecord;

    /// <summary>
    /// Replaced by the scheduler's list in Init; each entry is a full path that starts with
    /// Application.persistentDataPath.
    /// </summary>
    private List<string> m_EventImg = new List<string>();

    private sschd_City m_Sschd;

    bool m_Init = false;

    /// <summary>
    /// Cleared at the start of CreateEvent; StartCoroutine runs SetTexture up to its first yield,
    /// so this flag is already true when CreateEvent checks it after the loop.
    /// </summary>
    bool m_TextureLoading = false;

    /// <summary>
    /// Zero-based index of the shown event in m_Sschd.m_Event.
    /// </summary>
    int m_SinkNum;
    GameObject m_ArrowR;
    GameObject m_ArrowL;
    UILabel m_lbl_EventSink;

	/// <summary>
	/// Init runs only on the first call, but the count and server list are read again on every
	/// call, so changes in the scheduler appear on the next Open.
	/// </summary>
	public void Open(int uid)
	{
        if(m_Init == false)
        {
            m_Init = true;
            Init();
        }
        m_EventCount = m_Sschd.m_Event.Count;
		m_ServerEventList = m_Sschd.m_ServerEventList;
        CreateEvent(uid);
        return;  
    }

    public void CreateEvent(int uid)
    {
        // With no events the counter is hidden and the method returns before any of the steps
        // below, so the product and arrows keep their current state.
        if(m_Sschd.m_Event.Count == 0)
        {
            m_lbl_EventSink.gameObject.SetActive(false);
            return;
        }
        m_lbl_EventSink.gameObject.SetActive(true);
        m_TextureLoading = false;

        //前回分画像リセット
        m_RefTexture = ObjectFinder.Seek(m_Product, "image").GetComponent<UITexture>();
        // Linear search by uid; if no uid matches, nothing is set up and only the loading overlay
        // is closed. Example: with uids [5, 9, 12] and uid 9, m_SinkNum becomes 1, the label reads
        // "(2/3)" and both arrows are shown.
        for (int i = 0; i < m_Sschd.m_Event.Count; i++)
        {
            if (m_Sschd.m_Event[i].uid == uid)
            {
                m_SinkNum = i;
                m_lbl_EventSink.text = string.Format("({0}/{1})", m_SinkNum + 1, m_EventCount);
                if (m_SinkNum == 0)
                {
                    m_ArrowL.SetActive(false);
                }
                else
                {
                    m_ArrowL.SetActive(true);
                }
                if (m_SinkNum == m_EventCount - 1)
                {
                    m_ArrowR.SetActive(false);
                }
                else
                {
                    m_ArrowR.SetActive(true);
                }

                //--- 期間設定ありのとき
                if (m_Sschd.m_Event[i].is_event == "Y")
                {
                    // 無制限のとき
                    if (m_Sschd.m_Event[i].is_unlimited_buy == "Y")
                    {
                        //プレハブ起動
                        m_Product.name = m_Sschd.m_Event[i].uid.ToString();
                        m_Product.GetComponent<view_CashEventSection>().Setting(m_ServerEventList, m_CashBuyRecord, false);
                        ObjectFinder.Seek(m_Product, "lbl_Time").SetActive(true);
                        //さらに表示する広告の判定
                        for (int j = 0; j < m_EventImg.Count; j++)
                        {
                            // The banner path is cut after persistentDataPath, every non-digit is
                            // removed, and the rest is compared with the uid. For example,
                            // "/event_12.png" gives "12", while "/v2/ev12.png" gives "212". Only
                            // the first matching path is loaded.
                            if (m_Sschd.m_Event[i].uid.ToString() == Regex.Replace(m_EventImg[j].Substring(Application.persistentDataPath.Length), @"\D", string.Empty))
                            {
                                StartCoroutine(SetTexture(m_EventImg[j]));
                                break;
                            }
                        }
                        break;
                    }
                    // 無制限じゃないとき
                    else
                    {
                        if (!m_CashBuyRecord.IsEnable((int)m_Sschd.m_Event[i].uid - 1))
                        {
                            //プレハブ起動
                            m_Product.name = m_Sschd.m_Event[i].uid.ToString();
                            m_Product.GetComponent<view_CashEventSection>().Setting(m_ServerEventList, m_CashBuyRecord, true);
                            ObjectFinder.Seek(m_Product, "lbl_Time").SetActive(true);
                            //さらに表示する広告の判定
                            for (int j = 0; j < m_EventImg.Count; j++)
                            {
                                if (m_Sschd.m_Event[i].uid.ToString() == Regex.Replace(m_EventImg[j].Substring(Application.persistentDataPath.Length), @"\D", string.Empty))
                                {
                                    StartCoroutine(SetTexture(m_EventImg[j]));
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
                //--- 期間設定なしのとき
                else
                {
                    // 無制限のとき
                    if (m_Sschd.m_Event[i].is_unlimited_buy == "Y")
                    {
                        //プレハブ起動
                        m_Product.name = m_Sschd.m_Event[i].uid.ToString();
                        m_Product.GetComponent<view_CashEventSection>().Setting(m_ServerEventList, m_CashBuyRecord, false);
                        ObjectFinder.Seek(m_Product, "lbl_Time").SetActive(false);
                        //さらに表示する広告の判定
                        for (int j = 0; j < m_EventImg.Count; j++)
                        {
                            if (m_Sschd.m_Event[i].uid.ToString() == Regex.Replace(m_EventImg[j].Substring(Application.persistentDataPath.Length), @"\D", string.Empty))
                            {
                                StartCoroutine(SetTexture(m_EventImg[j]));
                                break;
                            }
                        }
                        break;
                    }
                    // 無制限じゃないとき
                    else
                    {
                        if (!m_CashBuyRecord.IsEnable((int)m_Sschd.m_Event[i].uid - 1))
                        {
                            //プレハブ起動
                            m_Product.name = m_Sschd.m_Event[i].uid.ToString();
                            m_Product.GetComponent<view_CashEventSection>().Setting(m_ServerEventList, m_CashBuyRecord, true);
                            ObjectFinder.Seek(m_Product, "lbl_Time").SetActive(false);
                            //さらに表示する広告の判定
                            for (int j = 0; j < m_EventImg.Count; j++)
                            {
                                if (m_Sschd.m_Event[i].uid.ToString() == Regex.Replace(m_EventImg[j].Substring(Application.persistentDataPath.Length), @"\D", string.Empty))
                                {
                                    StartCoroutine(SetTexture(m_EventImg[j]));
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }
        // When a coroutine was started, SetTexture closes the overlay itself after the load.
        if (!m_TextureLoading)
        {
            CloseLoading();
        }
    }

    private void CloseLoading()
    {
        GameObject loadingview = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Loading");
        if(loadingview.activeSelf)
        {
            loadingview.SetActive(false);
        }
    }

    IEnumerator SetTexture(string path)
    {
        m_TextureLoading = true;
        WWW www = new WWW("file:///" + path);
        yield return www;
        if (www.isDone && www.error == null)
        {
            //デフォルト名で上書き
            (www.texture as Texture2D).name = "event_banner";
            m_RefTexture.mainTexture = www.texture;
            yield return new WaitForEndOfFrame();

            //テクスチャ破棄
            if(www.texture != null)
            {
                DestroyImmediate(www.texture, true);
                Resources.UnloadUnusedAssets() ;
            }
        }

        //ローディングを閉じる
        CloseLoading();
        www = null;
    }

    /// <summary>
    /// Does nothing at the last index. Only the right arrow is updated here; CreateEvent sets both
    /// arrows again. Example: with 3 events at index 1, the index becomes 2 and the right arrow is
    /// hidden.
    /// </summary>
    public void RightArrow()
    {
        if(m_SinkNum < m_EventCount - 1)
        {
            m_SinkNum++;
  
            if(m_SinkNum == m_EventCount - 1)
            {
                m_ArrowR.SetActive(false);
            }
            else if(!m_ArrowR.activeSelf)
            {
                m_ArrowR.SetActive(true);
            }
            // Shows the loading overlay first and drops the texture reference; CreateEvent fetches
            // m_RefTexture again from the product.
            if (m_RefTexture != null)
            {
                //ローディングを表示
                ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Loading").SetActive(true);
                //破棄する前にassetに関する参照を置き換える
                m_RefTexture.mainTexture = null;
                DestroyImmediate(m_RefTexture.mainTexture, true);
                Resources.UnloadUnusedAssets();

                m_RefTexture = null;
            }
            // Passes a uid, not an index, so CreateEvent finds m_SinkNum again by searching.
            CreateEvent(m_Sschd.m_Event[m_SinkNum].uid);
        }
    }

    /// <summary>
    /// Mirror of RightArrow, stopping at index 0 and updating only the left arrow.
    /// </summary>
    public void LeftArrow()
    {
        if(m_SinkNum > 0)
        {
            m_SinkNum--;
            if(m_SinkNum == 0)
            {
                m_ArrowL.SetActive(false);
            }
            else if(!m_ArrowL.activeSelf)
            {
                m_ArrowL.SetActive(true);
            }
            if (m_RefTexture != null)
            {
                //ローディングを表示
                ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Loading").SetActive(true);
                //破棄する前にassetに関する参照を置き換える
                m_RefTexture.mainTexture = null;
                DestroyImmediate(m_RefTexture.mainTexture, true);
                Resources.UnloadUnusedAssets();

                m_RefTexture = null;
            }
            CreateEvent(m_Sschd.m_Event[m_SinkNum].uid);
        }
    }

    /// <summary>
    /// Must run before CreateEvent, which relies on m_Sschd, m_Product, the arrows and the label
    /// found here by child paths.
    /// </summary>
    void Init()
    {
		androidReviewUrl = string.Empty;
		iOSReviewUrl = string.Empty;

		m_Product = ObjectFinder.Seek(this.gameObject, "view_SlotContainer", "Product");
        // The purchase record and image paths are taken once here, while the event count and
        // server list are read again in each Open.
        m_Sschd = ObjectFinder.Seek(GameObject.Find("System"), "Tools", "SceneScheduler").GetComponent<sschd_City>();
        m_CashBuyRecord = m_Sschd.m_CashBuyRecord;
        m_EventImg = m_Sschd.m_EventImg;

        m_ArrowR = ObjectFinder.Seek(gameObject, "btn_RightArrow");
        m_ArrowL = ObjectFinder.Seek(gameObject, "btn_LeftArrow");
        m_lbl_EventSink = ObjectFinder.Seek(gameObject, "lbl_EventSink").GetComponent<UILabel>();
    }
}
