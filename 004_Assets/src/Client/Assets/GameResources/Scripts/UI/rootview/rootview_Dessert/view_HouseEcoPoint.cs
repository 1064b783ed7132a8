/*
 * Shows one eco requirement: its icon by eco uid, a value label, and styling that marks it as met
 * or unmet.
 */
using UnityEngine;
/* ------------------------------------------
 * view_HouseEcoPoint
 * ------------------------------------------ */
public class view_HouseEcoPoint : MonoBehaviour 
{

	public void SetUid(int arg_Uid)
	{
		SQLiteQuery info = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid = {0}", arg_Uid), false, new string[] { "name", "imgname" });
		info.Step();
		UISprite icon = ObjectFinder.Seek(gameObject, "img_icon_eco").GetComponent<UISprite>();
		Undisposables.m_ResourcePool.SetSprite(icon, AssetResourcePool.AtlasType.ECO, arg_Uid);
        info.Release();
	}
    public void SetText(string arg_Text)
    {
        ObjectFinder.Seek(gameObject, "[group_value]", "lbl_value").GetComponent<UILabel>().text = arg_Text;
    }
    public void SetActive(bool arg_Active)
    {
        // When inactive, the label turns light red (255, 179, 179), the background uses the
        // alternate sprite, and the alert icon appears; when active, the reverse.
        ObjectFinder.Seek(gameObject, "[group_value]", "lbl_value").GetComponent<UILabel>().color = (arg_Active ? Color.white : new Color(255 / 255.0f, 179 / 255.0f, 179 / 255.0f));
        ObjectFinder.Seek(gameObject, "[group_value]", "img_bg").GetComponent<UISprite>().spriteName = (arg_Active ? "rect_05_00" : "rect_05_04");
        ObjectFinder.Seek(gameObject, "img_icon_alert").SetActive(!arg_Active);
    }
}
