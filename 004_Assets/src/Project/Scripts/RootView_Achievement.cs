/*
 * Drives the achievement window: three tabs, each paired with a view (doing, complete, title),
 * plus the check of whether an achievement's goal is met. Awake collects the tab and view children
 * in hierarchy order and initializes the three views. Open registers ESC closing, shows the window
 * with the quest button and quest icon turned off, and selects tab 0. Close reverses this through
 * Hide. Satisfy_Conditions parses the target number from an achievement's condition string. It
 * compares that target with the user's progress for the achievement's category and can write the
 * progress into a label.
 */
using UnityEngine;
using System.Collections.Generic;

public class rootview_Achievement : View
{
	/// <summary>
	/// One achievement row; condition_complete and current are the strings Satisfy_Conditions
	/// parses and formats.
	/// </summary>
	public class AChieve
	{
		public int uid = 0;							//업적 고유 번호
		public int sorting = 0;						//정렬 번호
		public string category;						//업적 분류키
		public string title;						//업적 텍스트 타이틀
		public string desc;							//업적 설명
		public string current;						//진행 상황 텍스트
		public string condition_complete;			//업적 달성 조건
		public string reward_item;					//보상
		public bool @get = false;					//획득 여부
	}

	List<GameObject>	m_Tab 	= new List<GameObject>();
	List<GameObject>	m_View	= new List<GameObject>();

	private bool m_Init = false;
	[HideInInspector]
	public UILabel m_AchievementCount;


	static Dictionary<string, int> g_DictCategoryToNum;


	public override void Show(params object[] arg_Params)
	{
		base.Show(arg_Params);
		MapManager.EnableQuestButton(false, true);
		MandrakeManager.SetActiveQuestIcon(false);
		m_Prefab = true;


		// The root panel alpha is forced to 1 on each Show.
		UIPanel v_Panel = ObjectFinder.Seek( this.gameObject, "Root").GetComponent<UIPanel>();
		v_Panel.alpha = 1f;
	}

	public override void Hide ()
	{
		base.Hide ();
		MapManager.EnableQuestButton(true, true);
		MandrakeManager.SetActiveQuestIcon(true);
	}

	public void Open()
	{
		this.gameObject.SetActive(true);
		ESCWindowCloser.Register( this.gameObject, this.Close );

		this.Show();
		SetTab(0);
	}

	public void Close()
	{
		ESCWindowCloser.Remove(this.Close);
		this.Hide();
	}

	void Awake()
	{
		// Tab i and view i share an index, so SetTab assumes at least as many views as tabs.
		GameObject v_go = ObjectFinder.Seek (this.gameObject, "Root", "[view_window]", "[window_tab]");
		for (int v = 0; v < v_go.transform.childCount; v++) {
			m_Tab.Add (v_go.transform.GetChild (v).gameObject);
		}

		v_go = ObjectFinder.Seek (this.gameObject, "Root", "[view_window]", "[views]");
		for (int v = 0; v < v_go.transform.childCount; v++) {
			m_View.Add (v_go.transform.GetChild (v).gameObject);
		}

		m_AchievementCount = ObjectFinder.Seek( this.gameObject, "Root", "[view_window]", "[group_list_num]", "lbl_value" ).GetComponent<UILabel>();

		// Views 0 to 2 must carry view_doing, view_complete and view_title, in that order.
		m_View[0].GetComponent<view_doing>().Init();
		m_View[1].GetComponent<view_complete>().Init();
		m_View[2].GetComponent<view_title>().Init();
	}
	

	/// <summary>
	/// Every tab is greyed and every view hidden first, then only the chosen one is lit and
	/// refreshed through Setting. A num outside 0 to 2 leaves all of them off.
	/// </summary>
	void SetTab(int num)
	{
		for (int v = 0; v < m_Tab.Count; v++) {
			ObjectFinder.Seek (m_Tab [v], "icon").GetComponent<UISprite> ().color = Color.gray;
			ObjectFinder.Seek (m_Tab [v], "lbl_title").GetComponent<UILabel> ().alpha = 0.5f;
			ObjectFinder.Seek (m_Tab [v], "fg").SetActive (false);

			m_View [v].SetActive (false);
		}
		switch (num) {
		case 0:
			ObjectFinder.Seek (m_Tab [0], "icon").GetComponent<UISprite> ().color = Color.white;
			ObjectFinder.Seek (m_Tab [0], "lbl_title").GetComponent<UILabel> ().alpha = 1.0f;
			ObjectFinder.Seek (m_Tab [0], "fg").SetActive (true);

			m_View[0].GetComponent<view_doing>().Setting();
			m_View [0].SetActive (true);
			break;
		case 1:
			ObjectFinder.Seek (m_Tab [1], "icon").GetComponent<UISprite> ().color = Color.white;
			ObjectFinder.Seek (m_Tab [1], "lbl_title").GetComponent<UILabel> ().alpha = 1.0f;
			ObjectFinder.Seek (m_Tab [1], "fg").SetActive (true);

			m_View[1].GetComponent<view_complete>().Setting();
			m_View [1].SetActive (true);
			break;
		case 2:
			ObjectFinder.Seek (m_Tab [2], "icon").GetComponent<UISprite> ().color = Color.white;
			ObjectFinder.Seek (m_Tab [2], "lbl_title").GetComponent<UILabel> ().alpha = 1.0f;
			ObjectFinder.Seek (m_Tab [2], "fg").SetActive (true);

			m_View[2].GetComponent<view_title>().Setting();
			m_View [2].SetActive (true);
			break;
		}
	}

	public void OnClick_Tab(GameObject obj)
	{
		// A tab object's name must be its index, such as "1". A non-numeric name makes int.Parse
		// throw.
		int num = int.Parse(obj.name);
		SetTab (num);
	}

	public bool Satisfy_Conditions(AChieve val, GameObject obj = null)
	{
		//취득 조건 값
		string[] temp = val.condition_complete.Split(',');
		// The target is the second comma piece minus its last character. For "f(a,20)", temp[1] is
		// "20)" and comp is 20. A condition with no comma throws.
		string v = temp [1].Substring (0, temp [1].Length - 1);
		int comp = int.Parse (v);
		bool isSatisfy = false;

		//현재 값
		int current = 0;

		EcoInfo eco = null;

		switch (val.category) {
		// Each owned mandrake costs one Houses query by its HouseId, and only mandrake_class 1 is
		// counted. The rare case counts class 2.
		case "have_mand_N":
			//노멀 종류 만드라고라 갯수
			for (int v2 = 0; v2 < UserInfoManager.m_MandList.Count; v2++) {
				SQLiteQuery house = LocalDBManager.GetQueryResult (
					QueryBuilder.Style.SELECT,
					"Houses",
					string.Format ("uid={0}", UserInfoManager.m_MandList [v2].HouseId), false, "*");
				house.Step ();
				if (house.GetInteger ("mandrake_class") == 1) {
					current++;
				}
				house.Release ();
			}
			if (comp <= current) {
				isSatisfy = true;
			}

			break;
		case "have_mand_R":
			//레어 종류 만드라고라 갯수
			for (int v2 = 0; v2 < UserInfoManager.m_MandList.Count; v2++) {
				SQLiteQuery house = LocalDBManager.GetQueryResult (
					QueryBuilder.Style.SELECT,
					"Houses",
					string.Format ("uid={0}", UserInfoManager.m_MandList [v2].HouseId), false, "*");
				house.Step ();
				if (house.GetInteger ("mandrake_class") == 2) {
					current++;
				}
				house.Release ();
			}
			if (comp <= current) {
				isSatisfy = true;
			}

			break;
		case "treasure":
			//보물 갯수
			if (comp <= UserInfoManager.m_TreasureCount) {
				isSatisfy = true;
			}
			current = (int)UserInfoManager.m_TreasureCount;

			break;
		case "ecoP_sun":
			// Eco point indexes 0 to 3 back the sun, moon, cloud and land categories.
			eco = EcoPointManager.GetEcoPointByIndex (0);
			if (comp <= eco.m_Amount) {
				isSatisfy = true;
			}
			current = eco.m_Amount;

			break;
		case "ecoP_moon":
			eco = EcoPointManager.GetEcoPointByIndex (1);
			if (comp <= eco.m_Amount) {
				isSatisfy = true;
			}
			current = eco.m_Amount;

			break;
		case "ecoP_cloud":
			eco = EcoPointManager.GetEcoPointByIndex (2);
			if (comp <= eco.m_Amount) {
				isSatisfy = true;
			}
			current = eco.m_Amount;

			break;
		case "ecoP_land":
			eco = EcoPointManager.GetEcoPointByIndex (3);
			if (comp <= eco.m_Amount) {
				isSatisfy = true;
			}
			current = eco.m_Amount;

			break;
		case "lv_mand":
			//habitatCode에 해당하는 만드라고라 레벨
			current = 1;
			temp = val.condition_complete.Split('(');
			temp = temp[2].Split(')');
			int code = int.Parse(temp[0]);
			for (int v2 = 0; v2 < UserInfoManager.m_MandList.Count; v2++) {
				if (UserInfoManager.m_MandList [v2].HouseId == code) {
					current = UserInfoManager.m_MandList [v2].Level;
					if (comp <= UserInfoManager.m_MandList [v2].Level) {
						isSatisfy = true;
						break;
					}
				}
			}

			break;
		case "etc_deco":
			//가구 구매 횟수
			if (comp <= UserInfoManager.m_DecoBuyCount) {
				isSatisfy = true;
			}
			current = (int)UserInfoManager.m_DecoBuyCount;

			break;
		case "etc_wanderer":
			//떠돌이 만드라고라 퀘스트 횟수
			if (comp <= UserInfoManager.m_WanderQuestCount) {
				isSatisfy = true;
			}
			current = (int)UserInfoManager.m_WanderQuestCount;

			break;
		case "etc_guestbook":
			//방명록 쓴 횟수
			if (comp <= UserInfoManager.m_FriendGuestBookCount) {
				isSatisfy = true;
			}
			current = (int)UserInfoManager.m_FriendGuestBookCount;

			break;
		case "etc_friendhelp":
			//친구 도와준 횟수
			if (comp <= UserInfoManager.m_FriendHelpCount) {
				isSatisfy = true;
			}
			current = (int)UserInfoManager.m_FriendHelpCount;

			break;

		}
		// An unknown category leaves current 0 and the result false. The label text uses current
		// as {0}, so "{0}/10" with 4 shows "4/10". An empty progress text hides obj.
		if (obj != null) {
			if (val.current == string.Empty) {
				//진행 상황이 없는 경우
				obj.SetActive (false);
			} else {
				//진행 상황이 있는 경우
				obj.GetComponent<UILabel> ().text = string.Format (val.current, current);
			}
		}

		if (eco != null) {
			eco = null;
		}
		if (temp != null) {
			temp = null;
		}
		if (v != null) {
			v = null;
		}

		return isSatisfy;
	}
}
