/*
 * Keeps a label counting down to a treasure exploration's end time, and a button hides the upgrade
 * view and hands the treasure to the scene's Tavern to show. SetMandTreasure must run first,
 * because Update reads the stored info and label every frame.
 */
using System;
using UnityEngine;

public class view_MandTreasuring : MonoBehaviour
{
	private bool m_Work;
	private TreasureInfo m_TreasureInfo;
	private UILabel m_Label;
	private void Update()
	{
		// Seconds are truncated, so a last fraction of a second leaves the label unchanged. Once
		// the end passes, m_Work makes the finished text get written only once.
		if (this.m_TreasureInfo.m_ExploreEndTime > DateTime.Now)
		{
			int num = (int)(this.m_TreasureInfo.m_ExploreEndTime - DateTime.Now).TotalSeconds;
			if (num > 0)
			{
				this.SetTime(TimeToString.SecToString(num));
			}
		}
		else if (this.m_Work)
		{
			this.SetTime(TextConvertor.Load(2400));
			this.m_Work = false;
		}
	}
	public void SetMandTreasure(TreasureInfo m_Info)
	{
		this.m_TreasureInfo = m_Info;
		this.m_Work = true;
		this.m_Label = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[group_arrive_time]",
			"lbl_value"
		}).GetComponent<UILabel>();
	}
	public void Onclick_GoToTreasurePoint()
	{
		rootview_Upgrade upgrade = RootviewDictionary.Upgrade;
		Tavern component = ObjectFinder.Seek(GameObject.Find("Objects"), new string[]
		{
			"Buildings",
			"Tavern"
		}).GetComponent<Tavern>();
		upgrade.Hide();
		component.m_SelectAfterShow = this.m_TreasureInfo;
		component.Onclick_Immediate();
	}
	private void SetTime(string arg_Time)
	{
		this.m_Label.text = arg_Time;
	}
}
