/*
 * Sets up one eco resource cell: its icon from the ECO atlas by uid, its amount label, and a
 * sufficient or short appearance.
 */
using UnityEngine;

public class view_TownhallEcoUnit : MonoBehaviour 
{
    public void SetUid(int arg_Uid)
    {
        UISprite a_Sprite = ObjectFinder.Seek(gameObject, new string[] { "img_eco_icon" }).GetComponent<UISprite>();
        Undisposables.m_ResourcePool.SetSprite(a_Sprite, AssetResourcePool.AtlasType.ECO, arg_Uid);
    }

    public void SetEnough(bool arg_Enough)
    {
        GameObject a_Alert = ObjectFinder.Seek(gameObject, new string[] { "img_alert" });
        a_Alert.SetActive(!arg_Enough);

        UISprite a_BG = ObjectFinder.Seek(gameObject, new string[] { "[group_value]", "img_bg" }).GetComponent<UISprite>();
        // The background sprite and label colour switch together with the alert, so all three
        // reflect the same flag.
        a_BG.spriteName = arg_Enough ? "rect_05_00" : "rect_05_04";

        UILabel a_ValueLabel = ObjectFinder.Seek(gameObject, new string[] { "[group_value]", "lbl_value" }).GetComponent<UILabel>();
        // Color takes channels from 0 to 1, so the shortage tint divides its 0 to 255 values by
        // 255.
        a_ValueLabel.color = arg_Enough ? Color.white : new Color(255f / 255f, 179f / 255f, 179f / 255f);
    }

    public void SetAmount(int arg_Need, int arg_Current)
    {
        UILabel a_ValueLabel = ObjectFinder.Seek(gameObject, new string[] { "[group_value]", "lbl_value" }).GetComponent<UILabel>();
        a_ValueLabel.text = arg_Current.ToString();
    }
}
