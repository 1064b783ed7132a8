/*
 * Runs one entry card in the treasure list. SetInfo builds the view on first use, stores the entry
 * and calls Refresh, which turns on the panel for its state and fills the labels and image. Update
 * ticks the countdown and bar while exploring, and a click passes the entry on to the treasure
 * root view.
 */
using System;
using UnityEngine;

public class view_TreasureUnit : MonoBehaviour
{
	/// <summary>
	/// Caches every label, sprite and state group by hierarchy path; SetInfo calls it before the
	/// first Refresh.
	/// </summary>
	public void Initialize()
	{
		this.m_Initialized = true;
		this.m_ResourcePool = Undisposables.m_ResourcePool;
		this.m_Enabled = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[contents]",
			"[desc]",
			"[enable]"
		});
		this.m_Disabled = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[contents]",
			"[desc]",
			"[disable]"
		});
		this.m_Condition = ObjectFinder.Seek(this.m_Disabled, new string[]
		{
			"lbl"
		}).GetComponent<UILabel>();
		this.m_Running = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[contents]",
			"[desc]",
			"[running]"
		});
		this.m_Completed = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[contents]",
			"[desc]",
			"[complete]"
		});
		this.m_Title = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[contents]",
			"[desc]",
			"lbl_name"
		}).GetComponent<UILabel>();
		this.m_Img = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[contents]",
			"img_area"
		}).GetComponent<UISprite>();
		this.m_ImgBg = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[contents]",
			"[desc]",
			"img_bg"
		}).GetComponent<UISprite>();
		this.m_Time = ObjectFinder.Seek(this.m_Running, new string[]
		{
			"lbl_lefttime"
		}).GetComponent<UILabel>();
		this.m_Progress = ObjectFinder.Seek(this.m_Running, new string[]
		{
			"[pb_lefttime]"
		}).GetComponent<UIProgressBar>();
		this.m_Level = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[contents]",
			"[desc]",
			"[enable]",
			"[level]",
			"lbl_level"
		}).GetComponent<UILabel>();
		this.m_Member = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[contents]",
			"[desc]",
			"[running]",
			"[member]",
			"lbl_value"
		}).GetComponent<UILabel>();
	}

	public void SetInfo(TreasureInfo arg_Info)
	{
		if (!this.m_Initialized)
		{
			this.Initialize();
		}
		this.m_Info = arg_Info;
		this.Refresh();
	}

	public void Refresh()
	{
		this.m_Condition.text = this.m_Info.m_ConditionString;
		this.SetState(this.m_Info.m_State);
		this.SetInfo();
	}

	/// <summary>
	/// Moves the contents 50 units up or down, leaving the card's background where it is.
	/// </summary>
	public void SetPos(bool arg_Up)
	{
		ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[contents]"
		}).transform.localPosition = ((!arg_Up) ? new Vector2(0f, -50f) : new Vector2(0f, 50f));
	}

	/// <summary>
	/// At most one of the four dots is shown: type 0 or 1 picks the pair, and arg_Active picks o
	/// over x. Any other type hides all four.
	/// </summary>
	public void SetDots(int arg_Type, bool arg_Active)
	{
		ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[bg]",
			"[dot_0_o]"
		}).SetActive(arg_Type == 0 && arg_Active);
		ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[bg]",
			"[dot_0_x]"
		}).SetActive(arg_Type == 0 && !arg_Active);
		ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[bg]",
			"[dot_1_o]"
		}).SetActive(arg_Type == 1 && arg_Active);
		ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[bg]",
			"[dot_1_x]"
		}).SetActive(arg_Type == 1 && !arg_Active);
	}

	/// <summary>
	/// Sets all four dots to the same state, unlike SetDots, which shows at most one.
	/// </summary>
	public void SetDotsActive(bool arg_Active)
	{
		ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[bg]",
			"[dot_0_o]"
		}).SetActive(arg_Active);
		ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[bg]",
			"[dot_0_x]"
		}).SetActive(arg_Active);
		ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[bg]",
			"[dot_1_o]"
		}).SetActive(arg_Active);
		ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[bg]",
			"[dot_1_x]"
		}).SetActive(arg_Active);
	}

	/// <summary>
	/// Updates only while exploring and before the end time. After that, the last time and bar
	/// values stay until Refresh swaps panels. The fraction uses the entry's own total, so 30 s
	/// left of 120 shows 0.75.
	/// </summary>
	private void Update()
	{
		if (this.m_Info == null || this.m_Info.m_State != TreasureState.EXPLORING)
		{
			return;
		}
		if (this.m_Info.m_ExploreEndTime > DateTime.Now)
		{
			double num = (double)(int)(this.m_Info.m_ExploreEndTime - DateTime.Now).TotalMilliseconds;
			this.SetTime(TimeToString.SecToString((int)(num / 1000.0)));
			float arg_Progress = 1f - (float)(num / 1000.0) / this.m_Info.m_TotalExploreTime;
			this.SetProgress(arg_Progress);
		}
	}

	/// <summary>
	/// The state is read from m_Info rather than the parameter. Unknown, unavailable and full all
	/// count as disabled: they show the disabled panel and grey out both images with a grey tint.
	/// </summary>
	private void SetState(TreasureState arg_State)
	{
		bool flag = this.m_Info.m_State == TreasureState.UNKNOWN || this.m_Info.m_State == TreasureState.UNAVAILABLE || this.m_Info.m_State == TreasureState.FULL;
		this.m_Enabled.SetActive(this.m_Info.m_State == TreasureState.AVAILABLE);
		this.m_Disabled.SetActive(flag);
		this.m_Running.SetActive(this.m_Info.m_State == TreasureState.EXPLORING);
		this.m_Completed.SetActive(this.m_Info.m_State == TreasureState.COMPLETED);
		this.m_Img.GrayScale(flag);
		this.m_ImgBg.GrayScale(flag);
		this.m_Img.color = ((!flag) ? Color.white : new Color(0.5882353f, 0.5882353f, 0.5882353f));
		this.m_ImgBg.color = ((!flag) ? Color.white : new Color(0.5882353f, 0.5882353f, 0.5882353f));
	}

	/// <summary>
	/// The level reads as "Lv" plus the condition level, and the member label shows how many
	/// members are needed.
	/// </summary>
	private void SetInfo()
	{
		this.m_Title.text = this.m_Info.m_Title;
		this.m_ResourcePool.SetSprite(this.m_Img, AssetResourcePool.AtlasType.TREASURE_IMG, this.m_Info.m_Uid, false);
		this.m_Level.text = string.Format("Lv {0}", this.m_Info.m_ConditionLevel);
		this.m_Member.text = this.m_Info.m_MandNeedCount.ToString();
		this.m_Condition.text = this.m_Info.m_ConditionString;
	}

	private void SetTime(string arg_Time)
	{
		this.m_Time.text = arg_Time;
	}

	private void SetProgress(float arg_Progress)
	{
		this.m_Progress.value = arg_Progress;
	}

	/// <summary>
	/// Passes the stored entry to the treasure root view's selection handler.
	/// </summary>
	public void Onclick_Main()
	{
		RootviewDictionary.Treasure.Onclick_SelectInfo(this.m_Info);
	}

	private bool m_Initialized;

	private TreasureInfo m_Info;

	private AssetResourcePool m_ResourcePool;

	private UILabel m_Title;

	private UISprite m_Img;

	private UISprite m_ImgBg;

	private UIProgressBar m_Progress;

	private UILabel m_Time;

	private UILabel m_Condition;

	private UILabel m_Level;

	private UILabel m_Member;

	private GameObject m_Enabled;

	private GameObject m_Disabled;

	private GameObject m_Running;

	private GameObject m_Completed;
}
