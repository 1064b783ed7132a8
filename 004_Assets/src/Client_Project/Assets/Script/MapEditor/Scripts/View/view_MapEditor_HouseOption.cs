/*
 * Toggles one rank filter button and makes the parent house list reapply its filter.
 */
using UnityEngine;

public class view_MapEditor_HouseOption : MonoBehaviour
{
	public void OnClick_Rank(GameObject arg_Obj)
	{
		GameObject chk = ObjectFinder.Seek (arg_Obj, new string[]{"Checker"});
		
		chk.SetActive (!chk.activeSelf);
		GameObject img = ObjectFinder.Seek (arg_Obj, new string[]{"img"});
		ObjectFinder.Seek (arg_Obj, new string[]{"bg"}).SetActive (chk.activeSelf);
		
		for(int i = 0; i < img.transform.childCount; i++)
		{
			// Ticked buttons show bg and white icons; unticked ones hide bg and tint icons
			// mid-gray.
			img.transform.GetChild (i).GetComponent<UISprite> ().color = (chk.activeSelf?Color.white:new Color(128f/255f, 128f/255f, 128f/255f));
		}

		transform.parent.GetComponent<view_MapEditor_HouseList> ().Option ();
	}
}
