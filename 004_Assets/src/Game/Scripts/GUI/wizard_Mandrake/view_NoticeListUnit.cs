/*
 * Fills one row of a notice list from a SystemNotice, showing either the view_New or the view_Old
 * layout, with view_Disabled as a third state. SetInfo must decide isNew before writing text and
 * date, because those setters choose their subtree by that flag.
 */
using UnityEngine;
using VELROVIK.ShareDataFormat;
using VELROVIK;

public class view_NoticeListUnit : MonoBehaviour
{
    private SystemNotice m_Notice;
    private bool isNew;

    public void SetInfo(SystemNotice arg_Notice)
    {
        m_Notice = arg_Notice;
        // Only SPECIAL notices use the new layout.
        isNew = m_Notice.NoticeType == NoticeTypes.SPECIAL;

        SetText(m_Notice.Message);
        // The start time is shown as zero-padded year.month.day joined by dots.
        SetDate(m_Notice.NoticeStartTime.ToString("yyyy.MM.dd"));
        SetIsNew(isNew);
    }

    private void SetText(string arg_Text)
    {
        ObjectFinder.Seek(gameObject, new string[] { isNew ? "view_New" : "view_Old", "view_Message", "lbl_Normal" }).GetComponent<UILabel>().text = arg_Text;
    }

    private void SetDate(string arg_Text)
    {
        ObjectFinder.Seek(gameObject, new string[] { isNew ? "view_New" : "view_Old", "view_Message", "date", "name_txt" }).GetComponent<UILabel>().text = arg_Text;
    }

    private void SetIsNew(bool arg_IsNew)
    {
        ObjectFinder.Seek(gameObject, new string[] { "view_New" }).SetActive (arg_IsNew);
        ObjectFinder.Seek(gameObject, new string[] { "view_Old" }).SetActive(!arg_IsNew);
    }

    /// <summary>
    /// Passing true shows both view_New and view_Old, overriding the choice made by SetIsNew; false
    /// hides both and shows view_Disabled.
    /// </summary>
    public void SetEnabled(bool arg_Enabled)
    {
        ObjectFinder.Seek(gameObject, new string[] { "view_New" }).SetActive(arg_Enabled);
        ObjectFinder.Seek(gameObject, new string[] { "view_Old" }).SetActive(arg_Enabled);
        ObjectFinder.Seek(gameObject, new string[] { "view_Disabled" }).SetActive(!arg_Enabled);
    }
}
