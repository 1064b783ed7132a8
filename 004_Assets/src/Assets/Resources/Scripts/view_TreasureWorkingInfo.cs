using SyleRen;
using ShareLogic;
using UnityEngine;

/// <summary>
/// 현재 탐색중인 리스트의 개별 보물 객체를 컨트롤 하는 스크립트.
/// </summary>
public class view_TreasureWorkingInfo : MonoBehaviour {

	private bool m_Initialized;
	private TreasureInfo m_Point;
	
	// Main 
	private UISprite m_MainIcon;
	private UISprite m_Frame;
   	
	// Progress Bar
		private UILabel m_Time;
		private UISprite m_Progress;
		private UISprite m_Area;
		private UISprite m_Area2;

	// Member
		private UILabel m_Member;
		
	#region Control_MonoBheaviour
	private void Update() {

		if (m_Point == null || m_Point.m_State != TreasureState.EXPLORING)
		{
			return;
		}

		if (m_Point.m_ExploreEndTime > System.DateTime.Now)
			{
				double TimeLeft = (int)(m_Point.m_ExploreEndTime - System.DateTime.Now).TotalMilliseconds;
				SetTime(TimeToString.SecToString(((int)(TimeLeft / 1000))));

				float Progress = 1.0f - ((float)((TimeLeft / 1000)) / m_Point.m_TotalExploreTime);
				SetProgress(Progress);
			}
		else 
			{
				// 보물 찾기 완료
				FinishExplore();
				RootviewDictionary.Treasure.Refresh();
				RootviewDictionary.Treasure.TreasureHuntFinished(m_Point);
			}
	}
	#endregion
	
	public void Initialize()
	{
			m_Initialized = true;
			m_Time = ObjectFinder.Seek(this.gameObject, new string[] { "[enable]", "[progress]", "lbl_value" }).GetComponent<UILabel>();
			m_Progress = ObjectFinder.Seek(this.gameObject, new string[] { "[enable]", "[progress]", "img_fg" }).GetComponent<UISprite>();
			m_Area = ObjectFinder.Seek(this.gameObject, new string[] { "[enable]", "[progress]", "img_area" }).GetComponent<UISprite>();
			m_Area2 = ObjectFinder.Seek(this.gameObject, new string[] { "[complete]", "[progress]", "img_area" }).GetComponent<UISprite>();
			m_Member = ObjectFinder.Seek(this.gameObject, new string[] { "[enable]", "[member]", "lbl_value" }).GetComponent<UILabel>();
	}
	
	#region Control_Point_Info
	/// <summary>
	/// 현재 보물정보 입력
	/// </summary>
	/// <param name="arg_Point"> 현재 보물</param>
	public void SetPoint(TreasureInfo arg_Point)
	{
		if (!m_Initialized) { Initialize(); }

		m_Point = arg_Point;
		
		// 새로운 정보 업데이트(Icon 찾아서 만들어주고..)
		if (m_Point != null)
		{
			AssetResourcePool resource_pool = Undisposables.m_ResourcePool;
			resource_pool.SetSprite(m_Area, AssetResourcePool.AtlasType.TREASURE_IMG, m_Point.m_Uid );
			resource_pool.SetSprite(m_Area2, AssetResourcePool.AtlasType.TREASURE_IMG, m_Point.m_Uid );
			m_Member.text = arg_Point.m_MandNeedCount.ToString();
			SetMand(m_Point.m_MandArray.Count);
		}

		// 기본 상태 Disable
		ObjectFinder.Seek(base.gameObject, new string[] { "[disable]" }).SetActive(m_Point == null);
		ObjectFinder.Seek(base.gameObject, new string[] { "[enable]" }).SetActive(false);

		// 알맞은 상태로 변경
		if (m_Point != null)
		{
			ObjectFinder.Seek(base.gameObject, new string[] { "[enable]" }).SetActive(m_Point.m_State == TreasureState.EXPLORING);
			ObjectFinder.Seek(base.gameObject, new string[] { "[complete]" }).SetActive(m_Point.m_State == TreasureState.COMPLETED);
		}
	}
	#endregion

	#region Callback
	/// <summary>
	/// 현재 보물 버튼 클릭
	/// </summary>
	public void Onclick_Main()
	{
		// 정보 출력 하는 쪽으로 ㄱㄱ
		if (m_Point != null)
		{
			RootviewDictionary.Treasure.Onclick_SelectInfo(m_Point);
		}
	}
	#endregion

	#region Control_Internal
	/// <summary>
	/// 탐험 완료
	/// </summary>
	private void FinishExplore()   { m_Point.SetState(TreasureState.COMPLETED); }

	/// <summary>
	/// 현재 보물 남은시간 설정
	/// </summary>
	/// <param name="arg_Time">남은 시간 문자열</param>
	private void SetTime(string arg_Time)
		{
		m_Time.text = arg_Time;
		}

	/// <summary>
	/// 현재 보물 멤버 숫자 설정
	/// </summary>
	private void SetMand(int arg_Count)
		{
		ObjectFinder.Seek(base.gameObject, new string[] { "[enable]", "[member]", "lbl_value" }).GetComponent<UILabel>().text = string.Format("{0}", arg_Count);
		}
	/// <summary>
	/// 남은 시간 진행률 설정
	/// </summary>
	/// <param name="arg_Progress">퍼센트 단위로 환산후 0.0f ~ 1.0f</param>
	private void SetProgress(float arg_Progress)
		{
		m_Progress.fillAmount = arg_Progress;
		}
	#endregion
	}
