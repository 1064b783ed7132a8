/*
 * Shows the result of a town hall upgrade: SetLevel fills the info panel with the level minus one
 * and the title with the level. Closing, by button or by the escape key registered in OnEnable,
 * happens in this order: unregister, hide the box, notify MessageBoxManager, run the optional
 * confirm callback, destroy.
 */
using UnityEngine;

using UnityEngine.UI;

public class mbox_TownHallUpgradeComplete : View
{
	public delegate void OnEndDelegate();
	OnEndDelegate onConfirm;
	
	view_TownhallInfo m_Info;
	
	private void OnEnable()
	{
		ESCWindowCloser.Register(gameObject, Onclick_Close, false);
	}
	
	public void SetLevel(int arg_Level)
	{
		m_Info = ObjectFinder.Seek(gameObject, "[group_info]").GetComponent<view_TownhallInfo>();
		m_Info.Show(arg_Level - 1, false);
		SetTitle(arg_Level);
	}
	
	void SetTitle(int arg_Level)
	{
		ObjectFinder.Seek(gameObject, "[group_title]", "lbl_desc").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(3103), arg_Level);
	}

	public void SetOnConfirm (OnEndDelegate onConfirm)
	{
		this.onConfirm = onConfirm;
	}	
	
	public void Onclick_Close()
	{
		ESCWindowCloser.Remove(Onclick_Close);
		gameObject.SetActive(false);
		MessageBoxManager.MboxClosed();
		if (onConfirm != null)
		{
			onConfirm();
		}
		Destroy(gameObject);
	}
}
