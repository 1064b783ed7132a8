/*
 * Shows a reward message box with a title, a content text and one reward image. Callers fill it
 * through SetTitle, SetContents, SetReward and SetDelegate, then call Show, which refreshes user
 * info before activating the box. On OK, the box runs the optional after-close callback and
 * destroys itself. Whether it also goes through the base Hide and CloseFinished depends on
 * m_Close.
 */
using UnityEngine;
using System.Collections.Generic;
using VELROVIK;

public class mbox_Reward : View
{
	AfterClose m_AfterClose;
	public bool m_Close = true;

	public delegate void AfterClose();

	public void SetTitle( string arg_Title, string arg_Sub , bool show = true)
	{
		// With show false the title group is hidden, but both labels are still written.
		ObjectFinder.Seek( this.gameObject, "Root", "[group_title]" ).SetActive( show);

		ObjectFinder.Seek( this.gameObject, "Root", "[group_title]", "lbl_title" ).GetComponent<UILabel>().text = arg_Title;
		ObjectFinder.Seek( this.gameObject, "Root", "[group_title]", "lbl_desc" ).GetComponent<UILabel>().text = arg_Sub;
	}

	public void SetContents( string arg_ContentTitle, string arg_Contents )
	{
		ObjectFinder.Seek( this.gameObject, "Root", "[group_contents]", "[window]", "[window_header]", "lbl_title" ).GetComponent<UILabel>().text = arg_ContentTitle;
		ObjectFinder.Seek( this.gameObject, "Root", "[group_contents]", "[window]", "[contents]", "lbl_desc" ).GetComponent<UILabel>().text = arg_Contents;
	}

	public void SetReward( VELROVIK.RewardTypes arg_Type, int arg_RewardId, int arg_Count )
	{
		UISprite v_Image = ObjectFinder.Seek( this.gameObject, "Root", "[group_contents]", "[window]", "[contents]", "img_item" ).GetComponent<UISprite>();
		Undisposables.m_ResourcePool.SetSprite( v_Image, arg_Type, arg_RewardId );
		Undisposables.m_ResourcePool.SetSpriteDisposable( v_Image, false );
		GameObject v_value = ObjectFinder.Seek( this.gameObject, "Root", "[group_contents]", "[window]", "[contents]", "[value]" );
		UISprite v_SubImage = ObjectFinder.Seek( v_value, "img_icon" ).GetComponent<UISprite>();
		// Illustration book rewards hide the value row and force the main image to 182x304. Every
		// other type shows the icon and the count.
		if( arg_Type == VELROVIK.RewardTypes.ILLUST_BOOK ){
			v_value.SetActive(false);
			v_Image.width = 182;
			v_Image.height = 304;
		}else{
			v_value.SetActive(true);
			Undisposables.m_ResourcePool.SetSprite( v_SubImage, arg_Type, arg_RewardId );
			Undisposables.m_ResourcePool.SetSpriteDisposable( v_SubImage, false );
			UILabel v_Label = ObjectFinder.Seek( v_value, "lbl_value" ).GetComponent<UILabel>();
			// With "#,##0", 12345 becomes "12,345" and 0 becomes "0".
			v_Label.text = arg_Count.ToString( "#,##0" );
		}
	}

	public void SetDelegate( AfterClose arg_Del )
	{
		m_AfterClose = arg_Del;
	}

	public override void Show( params object[] arg_Params )
	{
		base.Show();
		UserInfoManager.Refresh();
		this.gameObject.SetActive( true );
	}

	public void Onclick_OK()
	{
		// With m_Close true, the box hides through the base, calls back, destroys itself and calls
		// CloseFinished. With false it skips Hide and CloseFinished, removes the ESC Hide handler
		// and resets m_Close to true.
		if( m_Close ) {
			base.Hide();
			if( m_AfterClose != null ) {
				m_AfterClose();
			}

			GameObject.Destroy( this.gameObject );
			CloseFinished();
		} else {
			if( m_AfterClose != null ){
				m_AfterClose();
			}
			GameObject.Destroy( this.gameObject );
			ESCWindowCloser.Remove(Hide);
			m_Close = true;
		}
	}
}
