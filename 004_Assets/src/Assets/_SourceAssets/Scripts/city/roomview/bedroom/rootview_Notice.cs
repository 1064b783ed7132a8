/*
 * Shows a queue of notice images fetched from a resource server, then hands control back to an
 * Executor. Initialize builds the server root from the dev settings and the user language, blocks
 * the scene and starts Get_Notice_List. Get_Notice_List downloads an XML config, keeps this
 * platform's entries (optionally skipping ones dismissed today) and sorts them. It then starts the
 * scale-in animation and the first image download. Hide acts as "next": it drops the current
 * notice and loads another until one remains, then closes the view and calls ExecuteNext.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using VELROVIK;

public class rootview_Notice : View
{
    private GameObject view_Notice;

    public delegate void delegate_ErrorHandler(string arg_ErrorMessage);
    struct Notice_Data
    {
        public string no;
        public string key;
        public string link;
        public string file_name;
    }

    private Executor m_Executor;

    /// <summary>
    /// Stays null until the config has been parsed; element 0 is the notice on screen, and Hide
    /// removes from the front.
    /// </summary>
    private List<Notice_Data> List_Notice = null;
    private string notice_root;

    public GameObject CheckBox_Checker;
    public UITexture Texture_Content = null;

    /// <summary>
    /// When false, the checkbox is hidden and every listed notice is shown, whatever dismissals are
    /// stored.
    /// </summary>
    bool IsDontShow_Enable;
    public void Initialize(Executor arg_Executor, bool isDontShow_Enable)
    {
        m_Executor = arg_Executor;
        IsDontShow_Enable = isDontShow_Enable;
        if (view_Notice == null)
        {
            view_Notice = ObjectFinder.Seek(gameObject, new string[] { "view_Notice" });
        }

        DevSettingsSO _DevSettingsSO = Resources.Load("DevSettings/DevSettings") as DevSettingsSO;
        notice_root = string.Empty;
        // An unmatched ConnectTo leaves the root empty, so the request paths begin with "Notice/".
        switch (_DevSettingsSO.m_ConnectTo)
        {
            case DevSettingsSO.ConnectTo.PRIVATE:
                notice_root = _DevSettingsSO.m_url_resserver_Private; break;
            case DevSettingsSO.ConnectTo.TEST:
                notice_root = _DevSettingsSO.m_url_resserver_Test; break;
            case DevSettingsSO.ConnectTo.LIVE:
                notice_root = _DevSettingsSO.m_url_resserver_Live; break;
            default: break;
        }
        // Only KOREA selects the Korean folder; every other language uses English.
        string language = (UserInfoManager.m_Language == LanguageTypes.KOREA) ? "Korean" : "English";
        notice_root = Path.Combine(notice_root, "Notice");
        notice_root = Path.Combine(notice_root, language);
        Debug.Log(notice_root);

        // Undone by UnblockScene once an image is loaded and again in the final Hide.
        LoadingIndicator.BlockScene();
        gameObject.SetActive(true);

        if(!IsDontShow_Enable)
        {
            ObjectFinder.Seek(view_Notice, new string[] { "view_Checkbox" }).SetActive(false);
        }

        Show();
        StartCoroutine(Get_Notice_List(notice_root));
    }

    private IEnumerator Get_Notice_List(string url)
    {
        url = Path.Combine(url, "notice.cfg");
        // Appends a random four-digit query, e.g. 42 gives "?key=0042", so each request URL
        // differs and a cached copy is not reused.
        url = string.Format("{0}{1}{2:D4}", url, "?key=", Random.Range(0, 10000));
        // Path.Combine can insert backslashes on Windows, which are not valid URL separators.
        url = url.Replace("\\", "/");
        Debug.Log("Get_Notice_List : " + url);

        float timer = 0f;

        WWW www_notice = new WWW(url);

        // Polls once per frame until the download finishes or reports an error; 30 seconds of
        // summed frame time counts as a timeout.
        while (!www_notice.isDone && string.IsNullOrEmpty(www_notice.error))
        {
            timer += Time.deltaTime;

            if (timer > 30f)
            {
                OnError_GetNoticeList("Notice time out.");
                yield break;
            }

            yield return null;
        }

        if (www_notice.error != null)
        {
            OnError_GetNoticeList(www_notice.error);
            yield break;
        }

        try
        {
            List_Notice = new List<Notice_Data>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(www_notice.text);

            // Yields "aos_list" on Android and "ios_list" on iPhone; any other platform, the
            // editor included, ends in Hide.
            string osName = "_list";
            switch (Application.platform)
            {
                case RuntimePlatform.Android: osName = "aos" + osName; break;
                case RuntimePlatform.IPhonePlayer: osName = "ios" + osName; break;
                default:
                    OnError_GetNoticeList("Can't recognizing running platform.");
                    yield break;
            }

            // "//" matches the first element of that name anywhere in the document.
            XmlNode list = xmlDoc.SelectSingleNode("//" + osName);
            Debug.Log(osName);
            if (list == null)
            {
                Debug.LogError("Notice list not exist to file.");
                OnError_GetNoticeList("Notice list not exist to file.");
                yield break;
            }

            for (int i = 0; i < list.ChildNodes.Count; i++)
            {
                string no = list.ChildNodes.Item(i).Attributes.GetNamedItem("no").Value;
                string renewal_key = list.ChildNodes.Item(i).Attributes.GetNamedItem("renewal_key").Value;
                // With the checkbox enabled, a notice is kept only when its stored dismissal is
                // not for today's renewal key.
                if (IsDontShow_Enable == false || IsNoticeRenewal(no, renewal_key))
                {
                    Debug.Log(no + ", " + renewal_key);
                    string link = list.ChildNodes.Item(i).Attributes.GetNamedItem("link").Value;
                    string file_name = list.ChildNodes.Item(i).Attributes.GetNamedItem("file_name").Value;

                    /// make struct
                    Notice_Data data;
                    data.no = no;
                    data.key = renewal_key;
                    data.link = link;
                    data.file_name = file_name;
                    List_Notice.Add(data);
                }
            }
        }
        catch (XmlException e)
        {
            Debug.LogWarning("Notice XmlException! Can't we done work for make notice list.");
            string log = string.Empty;
            foreach (char ch in e.StackTrace)
            {
                Debug.LogWarning(ch);
                log += ch;
            }
            OnError_GetNoticeList(log);
            yield break;
        }

        ///돌아가면서 띄워주기 위해서 정렬한다.
        List_Notice.Sort(
            delegate (Notice_Data x, Notice_Data y)
            {
                // Compares "no" as strings, so "10" sorts before "2".
                return x.no.CompareTo(y.no);
            }
        );
        // An empty list goes straight to Hide, which then takes its closing path.
        if (List_Notice.Count > 0)
        {
            StartCoroutine(Animated_ScaleX());
            StartCoroutine(Get_NoticeImage());
        }
        else
        {
            Hide();
        }
    }

    private IEnumerator Animated_ScaleX()
    {
        Vector3 origin_Scale = view_Notice.transform.localScale;
        Vector3 target_Scale = Vector3.one;
        float timer = 0f;
        while (timer < 1f)
        {
            // Doubling the step makes the grow-in last about half a second; Lerp clamps t above 1
            // to the target.
            timer += Time.deltaTime * 2f;

            view_Notice.transform.localScale = Vector3.Lerp(origin_Scale, target_Scale, timer);

            yield return null;
        }
        transform.localScale = target_Scale;

    }

    private void OnError_GetNoticeList(string arg_ErrorMessage)
    {
        Debug.Log(arg_ErrorMessage);
        Hide();
    }

    /// <summary>
    /// Returns true unless the stored value equals renewal_key plus today's date. The "-" default
    /// never matches, so a notice with no stored value counts as new. A dismissal lapses the next
    /// day or when renewal_key changes.
    /// </summary>
    private bool IsNoticeRenewal(string slot, string key)
    {
        slot = string.Format("notice_old_{0}", slot);
        key = key + "_" + System.DateTime.Today.ToShortDateString();

        return key.Equals(PlayerPrefs.GetString(slot, "-")) ? false : true;
    }

    /// <summary>
    /// Writes the same slot and value format that IsNoticeRenewal compares against.
    /// </summary>
    private void Notice_DontShowAgain_Set(string slot, string key)
    {
        slot = string.Format("notice_old_{0}", slot);
        key = key + "_" + System.DateTime.Today.ToShortDateString();

        PlayerPrefs.SetString(slot, key);
    }

    private void Notice_DontShowAgain_Delete(string slot)
    {
        slot = string.Format("notice_old_{0}", slot);
        PlayerPrefs.DeleteKey(slot);
    }

    #region UI Events
    /// <summary>
    /// Toggles the checkbox for the notice on screen: checking stores today's dismissal, unchecking
    /// deletes it.
    /// </summary>
    public void OnClick_HideToday()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("2_FXS_ui_click");
        if (CheckBox_Checker.activeSelf)
        {
            CheckBox_Checker.SetActive(false);
            Notice_DontShowAgain_Delete(List_Notice[0].no);
        }
        else
        {
            CheckBox_Checker.SetActive(true);
            Notice_DontShowAgain_Set(List_Notice[0].no, List_Notice[0].key);
        }
    }

    public void OnClick_ShowDetail()
    {
        // A notice with no link makes the button do nothing.
        if (string.IsNullOrEmpty(List_Notice[0].link))
            return;
        Application.OpenURL(List_Notice[0].link);
    }
    #endregion


    private IEnumerator Get_NoticeImage()
    {
        LoadingIndicator.BlockScene();

        // Images are fetched from the same language folder as notice.cfg.
        string url = Path.Combine(notice_root, List_Notice[0].file_name);
        url = string.Format("{0}{1}{2:D4}", url, "?key=", Random.Range(0, 10000));
        url = url.Replace("\\", "/");
        Debug.Log(url);

        float timer = 0f;

        WWW www_image = new WWW(url);

        while (!www_image.isDone && string.IsNullOrEmpty(www_image.error))
        {
            timer += Time.deltaTime;

            if (timer > 30f)
            {
                // A timeout calls Hide directly, which moves on to the next notice or closes the
                // view.
                Hide();
                yield break;
            }

            yield return null;
        }

        if (!string.IsNullOrEmpty(www_image.error))
        {
            OnError_GetNoticeList(www_image.error);
            yield break;
        }

        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("2_FXS_ui_click");

        Texture_Content.mainTexture = www_image.texture;

        // Each newly loaded notice starts with the checkbox cleared, even if it was checked for
        // the previous one.
        CheckBox_Checker.SetActive(false);
        LoadingIndicator.UnblockScene();
    }

    public override void Hide()
    {
        Debug.Log("Notice / Hide");

        // While more than one notice remains, the current one is discarded and the next image is
        // fetched; the view stays open.
        if (List_Notice != null && List_Notice.Count > 1)
        {
            List_Notice.RemoveAt(0);
            StartCoroutine(Get_NoticeImage());
            return;
        }

        LoadingIndicator.UnblockScene();
        // Resets the X scale to zero, the state Animated_ScaleX grows from.
        view_Notice.transform.localScale = new Vector3(0f, 1f, 1f);
        Texture_Content.mainTexture = null;

        if (m_Executor != null)
        {
            // Lets the Executor continue with whatever follows the notices.
            m_Executor.ExecuteNext();
        }

        base.Hide();
        // The view is destroyed after base.Hide, so Initialize runs on a fresh instance each time.
        DestroyImmediate(gameObject);
    }
}
