/*
 * Finds parts of the town scene by name under the UI, Viewport and Map roots and switches them on
 * or off. Initialize looks up the map editor view, and SetMapSize stores the map's tile size for
 * prop_Size. Each per-building method gets its buildings from GetComponents, which gathers House,
 * Factory or Deco components under Viewport/Objects/<group>. It then sets one child object or the
 * Spine alpha on each of them. Objects that cannot be found are passed over by the null checks in
 * SetActive, SetAlpha and GetComponents.
 */
using UnityEngine;
using Spine.Unity;

// 마을 맵 전체에 걸친 일: 맵 크기, 메인 UI 표시, 건물들의 퀘스트 버튼 / 충돌체 / 색칠 / 반투명.
public static class MapManager
{
	public static bool m_Init = false;
	public static rootview_MapEditor m_Editor;

	/// <summary>
	/// Stays (0, 0) until SetMapSize runs. Size is a struct, so prop_Size returns a copy, and
	/// editing that copy does not change the map size.
	/// </summary>
	private static Size m_Size;
	public static Size prop_Size
	{
		get { return m_Size; }
	}

	public static void Initialize()
	{
		GameObject editor = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor");
		if (editor != null)
			m_Editor = editor.GetComponent<rootview_MapEditor>();
		// Set even when no rootview_MapEditor was found, in which case m_Editor stays null, so
		// m_Init only records that Initialize ran.
		m_Init = true;
	}

	public static void SetMapSize(int arg_Width, int arg_Height)
	{
		m_Size = new Size(arg_Width, arg_Height);
	}

	// 메인 화면의 UI (메뉴바, 유저 정보, 퀘스트, 이벤트) 를 보이거나 감춘다. arg_Caller: 요청한 창 이름 (로그용)
	public static void Show_MainUI(bool arg_Show, string arg_Caller = "none")
	{
		DebugHelper.Log("[MapManager] Show_MainUI {0} ({1})", arg_Show, arg_Caller);

		// GameObject.Find returns only active objects, so an inactive UI root is not found here.
		GameObject ui = GameObject.Find("UI");
		SetActive(ObjectFinder.Seek(ui, "rootview_MenuBar"), arg_Show);
		SetActive(ObjectFinder.Seek(ui, "rootview_UserInfo"), arg_Show);
		SetActive(ObjectFinder.Seek(ui, "rootview_quest_LeftSide"), arg_Show);
		SetActive(ObjectFinder.Seek(ui, "rootview_Event_RightSide"), arg_Show);
	}

	// 하우스들의 퀘스트 버튼. arg_WithMerchant: 떠돌이 상인의 버튼도
	public static void EnableQuestButton(bool arg_Enable, bool arg_WithMerchant = false)
	{
		foreach (House house in GetComponents<House>("Houses"))
		{
			house.SwitchQuest(arg_Enable);
		}

		if (arg_WithMerchant)
		{
			GameObject merchant = ObjectFinder.Seek(GameObject.Find("Viewport"), "WanderingMerchant");
			if (merchant != null && merchant.GetComponent<WanderingMerchant>() != null)
				merchant.GetComponent<WanderingMerchant>().SwitchQuest(arg_Enable);
		}
	}

	public static void ToggleTileCollider(bool arg_Show)
	{
		GameObject map = GameObject.Find("Map");
		if (map != null && map.GetComponent<Map>() != null)
			map.GetComponent<Map>().ToggleTileCollider(arg_Show);
	}

	public static void ToggleMapLandCollider(bool arg_Show)
	{
		SetActive(ObjectFinder.Seek(GameObject.Find("Viewport"), "LandCollider_Map"), arg_Show);
	}

	public static void ToggleBuildingMainCollider(bool arg_Show)
	{
		foreach (House house in GetComponents<House>("Houses"))
			SetActive(house.m_go_MainCollider, arg_Show);
		foreach (Factory factory in GetComponents<Factory>("Factories"))
			SetActive(factory.m_go_MainCollider, arg_Show);
		foreach (Deco deco in GetComponents<Deco>("Decoes"))
			SetActive(deco.m_go_MainCollider, arg_Show);
	}

	public static void ToggleBuildingLandCollider(bool arg_Show)
	{
		foreach (House house in GetComponents<House>("Houses"))
			SetActive(house.m_go_LandCollider, arg_Show);
		foreach (Factory factory in GetComponents<Factory>("Factories"))
			SetActive(factory.m_go_LandCollider, arg_Show);
		foreach (Deco deco in GetComponents<Deco>("Decoes"))
			SetActive(deco.m_go_LandCollider, arg_Show);
	}

	// 건물 편집 중에는 건물이 차지한 자리를 색으로 보여 준다.
	public static void ToggleColorizedBuildings(bool arg_Colorize, bool arg_BuildingMode)
	{
		// The colour overlay shows only when both flags are true; (true, false) or (false, true)
		// hides it. Decos are left untouched.
		bool show = arg_Colorize && arg_BuildingMode;
		foreach (House house in GetComponents<House>("Houses"))
			SetActive(house.m_go_MainCollider_colorized, show);
		foreach (Factory factory in GetComponents<Factory>("Factories"))
			SetActive(factory.m_go_MainCollider_colorized, show);
	}

	// 타일 편집 중에는 건물을 반투명하게 해서 바닥이 보이게 한다.
	public static void TransparentBuildings(bool arg_Transparent, bool arg_BuildingMode)
	{
		float alpha = arg_Transparent ? 0.5f : 1f;
		foreach (House house in GetComponents<House>("Houses"))
			SetAlpha(house.m_go_AniClip, alpha);
		foreach (Factory factory in GetComponents<Factory>("Factories"))
			SetAlpha(factory.m_go_AniClip, alpha);
		foreach (Deco deco in GetComponents<Deco>("Decoes"))
			SetAlpha(deco.m_go_AniClip, alpha);
	}

	static T[] GetComponents<T>(string arg_Group) where T : Component
	{
		GameObject group = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", arg_Group);
		if (group == null)
			return new T[0];
		// Passing true includes inactive children, so hidden buildings change too. A missing group
		// gives an empty array, and the callers' loops then do nothing.
		return group.GetComponentsInChildren<T>(true);
	}

	static void SetActive(GameObject arg_Object, bool arg_Active)
	{
		if (arg_Object != null)
			arg_Object.SetActive(arg_Active);
	}

	static void SetAlpha(GameObject arg_AniClip, float arg_Alpha)
	{
		if (arg_AniClip == null || arg_AniClip.GetComponent<SkeletonAnimation>() == null)
			return;
		// Sets the alpha of the Spine skeleton's colour, which applies to the whole skeleton, so
		// all its slots fade together.
		arg_AniClip.GetComponent<SkeletonAnimation>().skeleton.A = arg_Alpha;
	}
}
