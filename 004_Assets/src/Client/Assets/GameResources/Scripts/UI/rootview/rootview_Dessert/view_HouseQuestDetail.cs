/*
 * Fills a house quest detail popup. SetUserItem shows up to four required resources, each with
 * held and required counts and styling for whether enough is held. SetWindowSize shrinks the
 * frames and moves the reward view and buttons for each unused row. SetResourcEnough shows either
 * the action button or the reset button, and SetReward passes the three reward strings to
 * view_HouseQuestReward.
 */
using UnityEngine;
using System.Collections.Generic;

using VELROVIK.ShareDataFormat;
/* ------------------------------------------
 * view_HouseQuestDetail
 * ------------------------------------------ */
public class view_HouseQuestDetail : MonoBehaviour 
{
	public void SetName(string arg_Name)
	{
		// Text 2116 is used as a format string with the name as {0}.
		ObjectFinder.Seek(base.gameObject, "lbl_desc").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2116), arg_Name);
	}
	public void SetUserItem(List<UserItem> arg_Items)
	{
        // The window is resized first, from the item count. Only four row objects exist, so items
        // past the fourth are not shown.
        SetWindowSize(arg_Items.Count);
        GameObject viewList = ObjectFinder.Seek(base.gameObject, "view_List");
        for (int i = 0; i < 4; i++)
		{
            GameObject row = ObjectFinder.Seek(viewList, "Row_" + i);
            row.SetActive(i < arg_Items.Count);
            if (i < arg_Items.Count)
			{
                //리소스
                UISprite spr = ObjectFinder.Seek(row, "spr_Resource").GetComponent<UISprite>();
                var ap = Undisposables.m_ResourcePool;
                ap.SetSprite(spr, AssetResourcePool.AtlasType.RESOURCE, arg_Items[i].Id);
                UILabel lblCount = ObjectFinder.Seek(row, "lbl_Count").GetComponent<UILabel>();
                // Shows the held and required amounts as "held/required", for example "3/5".
                lblCount.text = string.Format("{0}/{1}", InventoryManager.GetResourceAmount(arg_Items[i].Id), arg_Items[i].Count);
                UILabel lblNormal = ObjectFinder.Seek(row, "lbl_Normal").GetComponent<UILabel>();
                lblNormal.text = string.Format(TextConvertor.Load(2117), DBWrapper.GetResourceName(arg_Items[i].Id), arg_Items[i].Count);

                // Enough means held is at least required. For example, 3 held and 5 required is
                // not enough, so the count turns light red, the backgrounds use rect_03_03 and
                // rect_05_04, and the check mark is hidden.
                bool enough = InventoryManager.GetResourceAmount(arg_Items[i].Id) >= arg_Items[i].Count;

                //개수
                lblCount.color = (enough ? Color.white : new Color(255 / 255.0f, 179 / 255.0f, 179 / 255.0f));

                //배경
                UISprite bg = ObjectFinder.Seek(row, "frame_bg").GetComponent<UISprite>();
                bg.spriteName = (enough ? "rect_03_01" : "rect_03_03");
                UISprite bg2 = ObjectFinder.Seek(row, "spr_Count_bg").GetComponent<UISprite>();
                bg2.spriteName = (enough ? "rect_05_00" : "rect_05_04");
                //체크
                ObjectFinder.Seek(row, "spr_Check").SetActive(enough);
            }
		}
	}
    public void SetResourcEnough(bool arg_Enough)
    {
        ObjectFinder.Seek(base.gameObject, "btn_TextIcon").SetActive(arg_Enough);
        ObjectFinder.Seek(base.gameObject, "btn_Reset").SetActive(!arg_Enough);
    }
    public void SetReward(string arg_Coin, string arg_Desire, string arg_Exp)
    {
        ObjectFinder.Seek(base.gameObject, "view_Reward").GetComponent<view_HouseQuestReward>().SetReward(arg_Coin, arg_Desire, arg_Exp);
    }
    void SetWindowSize(int arg_Count)
    {
        // Each unused row removes 80 units. For example, with 2 items height is 160, so the frames
        // become 470, 450 and 440 tall, the reward view moves to y -64, both buttons move to y
        // -174, and the window moves to y -30. With 4 items, height is 0 and the full layout is
        // used.
        int height = 80 * (4 - arg_Count);
        ObjectFinder.Seek(base.gameObject, "[window]", "frame_Normal").GetComponent<UISprite>().height = 630 - height;
        ObjectFinder.Seek(base.gameObject, "[window]", "frame_Normal_2").GetComponent<UISprite>().height = 610 - height;
        ObjectFinder.Seek(base.gameObject, "[window]", "frame_Normal_3").GetComponent<UISprite>().height = 600 - height;


        ObjectFinder.Seek(base.gameObject, "view_Reward").transform.localPosition = new Vector2(0, -224 + height);
        ObjectFinder.Seek(base.gameObject, "btn_TextIcon").transform.localPosition = new Vector2(0, -334 + height);
        ObjectFinder.Seek(base.gameObject, "btn_Reset").transform.localPosition = new Vector2(0, -334 + height);

        base.gameObject.transform.localPosition = new Vector2(0, 50 - (height * 0.5f));
    }
}
