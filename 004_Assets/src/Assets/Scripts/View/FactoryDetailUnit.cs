/*
 * Fills one requirement row of a factory detail panel: the icon, the text, and the frame and label
 * sprites and text color chosen by whether the requirement is met.
 */
using UnityEngine;

public class view_FactoryDetailUnit : MonoBehaviour
{
	public void SetInfo(string arg_SpriteName
		, string arg_Text
		, bool arg_Enough)
	{
		ObjectFinder.Seek(this.gameObject, "spr_Resource").GetComponent<UISprite>().spriteName = arg_SpriteName;
		var resInfo = ObjectFinder.Seek(this.gameObject, "spr_Resource").GetComponent<UISprite>();
		var width = resInfo.width;
		var height = resInfo.height;
		// MakePixelPerfect resizes the sprite to its native size, so the saved width and height
		// are restored to keep the prefab's layout box.
		resInfo.MakePixelPerfect();
		resInfo.width = width;
		resInfo.height = height;
		ObjectFinder.Seek(this.gameObject, "lbl_Normal").GetComponent<UILabel>().text = arg_Text;
		ObjectFinder.Seek(this.gameObject, "frame_Normal").GetComponent<UISprite>().spriteName = arg_Enough ? "UI_slot_00_00" : "UI_slot_00_01";
		ObjectFinder.Seek(this.gameObject, "frame_Label").GetComponent<UISprite>().spriteName = arg_Enough ? "UI_rect_type_07_00" : "UI_rect_type_07_01";
		// The text is black when the requirement is met and red when it is short; SetColor can
		// later override this.
		ObjectFinder.Seek(this.gameObject, "lbl_Normal").GetComponent<UILabel>().color = (arg_Enough) ? Color.black : Color.red;
	}

	public void SetColor(Color arg_Color)
	{
		ObjectFinder.Seek(this.gameObject, "lbl_Normal").GetComponent<UILabel>().color = arg_Color;
	}

	public void SetFrame(string arg_SpriteName)
	{
	}
}
