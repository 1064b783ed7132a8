/*
 * Drives the map editor's three tab buttons for houses, factories and decorations. A click maps
 * the button's object name to a BuildingType, restyles all three tabs so only the chosen one looks
 * selected, then asks the view_Contents component under the UI root to switch its list to that
 * type. m_Type carries the choice from Change to ChangeRootview, so Change must run before the
 * content view is refreshed.
 */
using UnityEngine;

using DarkTonic.MasterAudio;


public class view_MapEditorTab : MonoBehaviour {
	//================================================================================
	// 변수
	//================================================================================
	BuildingType m_Type;



	//--------------------------------------------------------------------------------
	// 이벤트
	//--------------------------------------------------------------------------------
	public void Onclick_Change(string arg_ObjName) {
		// A name matching no case leaves m_Type unchanged, but ChangeRootview still runs and
		// refreshes the content view with the previous type.
		switch(arg_ObjName) {
		case "[btn_house]":		Change(BuildingType.HOUSE);			break;
		case "[btn_factory]":	Change(BuildingType.FACTORY);		break;
		case "[btn_deco]":		Change(BuildingType.DECO);			break;
		}


		ChangeRootview();
	}



	//--------------------------------------------------------------------------------
	// Tab 변경
	//--------------------------------------------------------------------------------
	public void Change(BuildingType arg_Type) {
		m_Type = arg_Type;

		// Each tab gets three updates: its toggle image is shown only when selected, and its icon
		// and label turn white when selected or a fixed dimmer color otherwise. The (float) casts
		// make each channel a float division; without them 150/255 would be integer division and
		// give 0.
		ObjectFinder.Seek(gameObject, "[btn_house]", "img_toggle").SetActive(arg_Type==BuildingType.HOUSE);
		ObjectFinder.Seek(gameObject, "[btn_house]", "img_icon").GetComponent<UISprite>().color = (arg_Type==BuildingType.HOUSE) ? Color.white : new Color((float)150/255, (float)150/255, (float)150/255);
		ObjectFinder.Seek(gameObject, "[btn_house]", "lbl").GetComponent<UILabel>().color = (arg_Type==BuildingType.HOUSE) ? Color.white : new Color(
			(float)178/255, (float)177/255, (float)164/255);
		
		ObjectFinder.Seek(gameObject, "[btn_factory]", "img_toggle").SetActive(arg_Type==BuildingType.FACTORY);
		ObjectFinder.Seek(gameObject, "[btn_factory]", "img_icon").GetComponent<UISprite>().color = (arg_Type==BuildingType.FACTORY) ? Color.white : new Color((float)150/255, (float)150/255, (float)150/255);
		ObjectFinder.Seek(gameObject, "[btn_factory]", "lbl").GetComponent<UILabel>().color = (arg_Type==BuildingType.FACTORY) ? Color.white : new Color(
			(float)178/255, (float)177/255, (float)164/255);
		
		ObjectFinder.Seek(gameObject, "[btn_deco]", "img_toggle").SetActive(arg_Type==BuildingType.DECO);
		ObjectFinder.Seek(gameObject, "[btn_deco]", "img_icon").GetComponent<UISprite>().color = (arg_Type==BuildingType.DECO) ? Color.white : new Color((float)150/255, (float)150/255, (float)150/255);
		ObjectFinder.Seek(gameObject, "[btn_deco]", "lbl").GetComponent<UILabel>().color = (arg_Type==BuildingType.DECO) ? Color.white : new Color(
			(float)178/255, (float)177/255, (float)164/255);
	}



	//--------------------------------------------------------------------------------
	// 리스트 갱신
	//--------------------------------------------------------------------------------
	void ChangeRootview() {
		// The content view is looked up by path on every call, so the UI object must contain
		// rootview_MapEditor with a view_Contents child.
		GameObject rootview_Contents = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor", "view_Contents");
		rootview_Contents.GetComponent<view_Contents>().ChangeType(m_Type);
	}
}
