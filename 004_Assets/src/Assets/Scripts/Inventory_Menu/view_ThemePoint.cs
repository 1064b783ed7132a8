/*
 * Fills a theme point cell. SetUid loads the point's name from the Eco table and its icon from the
 * ECO atlas, SetText writes the count label, and SetEnough swaps the background and slot sprites
 * between the sufficient and insufficient look.
 */
using UnityEngine;

public class view_ThemePoint : MonoBehaviour 
{
    public void SetUid(int arg_Uid)
    {
        SQLiteQuery a_PointInfo = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
                                                                "Eco",
                                                                string.Format("uid = {0}", arg_Uid),
                                                                false,
                                                                new string[] { "name", "imgname" });
        a_PointInfo.Step();

        UISprite a_Sprite = ObjectFinder.Seek(gameObject, new string[] { "icon_Theme" }).GetComponent<UISprite>();
        Undisposables.m_ResourcePool.SetSprite(a_Sprite, AssetResourcePool.AtlasType.ECO, arg_Uid);

        UILabel a_Themename = ObjectFinder.Seek(gameObject, new string[] { "lbl_Name" }).GetComponent<UILabel>();

        // An empty or missing name leaves the label's existing text in place.
        if(!string.IsNullOrEmpty(a_PointInfo.GetString("name")))
        {
            a_Themename.text = a_PointInfo.GetString("name");
        }

        // Released only after both GetString reads, since they read from this query.
        a_PointInfo.Release();
    }

    public void SetText(string arg_Text)
    {
        UILabel a_Text = ObjectFinder.Seek(gameObject, new string[] { "lbl_Count" }).GetComponent<UILabel>();
        a_Text.text = arg_Text;
    }

    public void SetEnough(bool arg_Enough)
    {
        UISprite a_Background = ObjectFinder.Seek(gameObject, new string[] { "img_Background" }).GetComponent<UISprite>();
        a_Background.spriteName = arg_Enough ? "UI_textbg_eco_00" : "UI_textbg_eco_01";

        UISprite a_Slot = ObjectFinder.Seek(gameObject, new string[] { "img_Slot" }).GetComponent<UISprite>();
        a_Slot.spriteName = arg_Enough ? "UI_slot_eco_01" : "UI_slot_eco_02";
    }
}
