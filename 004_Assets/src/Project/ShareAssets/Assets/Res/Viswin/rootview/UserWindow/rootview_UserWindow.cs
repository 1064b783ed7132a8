/*
 * Drives a user profile card window with two modes, the player's own editable card and a read-only
 * friend card, plus edit popups for nickname, town name, gender, personality and a one-line
 * introduction. OpenMyInfoCard or OpenFriendCard activates the object, runs Init once to cache
 * widgets, and fills labels from UserInfoManager. An Open* method shows a popup and the shared
 * description panel and disables the edit buttons. OnChange* and Choice_* keep the pending input
 * or selection. OnClick_* sends a change request, and the matching response_* handler stores the
 * server's result, refreshes UserInfoManager and calls Close. Each successful response writes its
 * TransactionSerial back to the network manager, and the next request sends that value.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using VELROVIK;
using SyleRen;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

public class rootview_UserWindow : View
{
	/// <summary>
	/// Five edit-button objects in fixed order: nickname, town, gender, personality, introduction.
	/// OpenMyInfoCard shows them all and OpenFriendCard hides them all.
	/// </summary>
	private List<GameObject> m_Myview;
	/// <summary>
	/// Children of [view_popup] in sibling order. Init and the Open methods use index 0 for
	/// nickname, 1 for town, 2 for gender, 3 for personality, 4 for introduction and 5 for the
	/// description panel that opens with each of them.
	/// </summary>
	private List<GameObject> m_InnerPopup;
	/// <summary>
	/// Holds UIButton components for only the first four entries of m_Myview, because the filling
	/// loop stops one short of its count.
	/// </summary>
	private List<UIButton> m_Btn;
	private List<GameObject> m_GenderList;
	private List<GameObject> m_PersonalityList;
	private UILabel m_Title;
	private UILabel m_Level;
	private UILabel m_Nick;
	private UILabel m_Exp;
	private UILabel m_Achievement;
	private UILabel m_Village;
	private UILabel m_Gender;
	private UILabel m_Personality;
	private UILabel m_Introduce;
	private Spine.Unity.SkeletonAnimation m_Avatar;
	private UILabel m_NickCount;
	private UILabel m_TownCount;
	private UILabel m_IntroduceCount;
	private UILabel m_DescTitle;
	private UILabel m_Desc;
	private UIInput m_InputNick;
	private UIInput m_InputTown;
	private UIInput m_InputIntroduce;
	private UILabel m_VisitCount;
	private GameObject m_IconNick;
	private GameObject m_IconTown;
	private GameObject m_IconIntroduce;
	/// <summary>
	/// Gender picked in the gender popup. OpenGender seeds it from the current gender,
	/// Choice_Gender updates it, and OnClick_Gender sends it.
	/// </summary>
	private CharacterGender m_GenderValue;
	/// <summary>
	/// Personality index picked in the personality popup. It indexes m_PersonalityList and is sent
	/// as AfterPersonality.
	/// </summary>
	private int m_PersonalityValue;
	/// <summary>
	/// Guards the one-time Init. OnDisable resets it, so the next Open call finds the widgets
	/// again.
	/// </summary>
	private bool m_Init = false;

	/// <summary>
	/// Caches every label, input, button and popup by path under Root, so it must run before any
	/// other method touches a field. The Open methods call it lazily after SetActive(true). The
	/// avatar is found under a separate VirtualUI object rather than under this view, and it is
	/// placed at a fixed local offset.
	/// </summary>
	void Init()
	{
		GameObject _FindUserWindow = ObjectFinder.Seek(gameObject, "Root", "[view_idCard]");

		m_VisitCount = ObjectFinder.Seek(_FindUserWindow, "[group_visit_count]", "lbl_value").GetComponent<UILabel>();

		m_Myview = new List<GameObject>();
		m_Myview.Add(ObjectFinder.Seek(_FindUserWindow, "[group_basic_info]", "[btn_edit]")); // 닉네임. (0~4)
		m_Myview.Add(ObjectFinder.Seek(_FindUserWindow, "[group_detail_info]", "[info_town]", "[value]", "[btn_edit]")); // 마을이름
		m_Myview.Add(ObjectFinder.Seek(_FindUserWindow, "[group_detail_info]", "[info_gender]", "[value]", "[btn_edit]")); // 성별
		m_Myview.Add(ObjectFinder.Seek(_FindUserWindow, "[group_detail_info]", "[info_personality]", "[value]", "[btn_edit]")); // 성향
		m_Myview.Add(ObjectFinder.Seek(_FindUserWindow, "[group_detail_info]", "[info_introduce]", "[btn_edit]")); // 한줄소개

		m_Btn = new List<UIButton>();

		// With five edit objects this runs for i = 0..3, so the introduction edit button gets no
		// entry in m_Btn.
		for (int i = 0; i < (m_Myview.Count - 1); i++)
		{
			m_Btn.Add(m_Myview[i].GetComponent<UIButton>());
		}

		m_Title = ObjectFinder.Seek(_FindUserWindow, "[window_header]", "lbl_title").GetComponent<UILabel>();
		m_Level = ObjectFinder.Seek(_FindUserWindow, "[group_basic_info]", "[level]", "lbl_value").GetComponent<UILabel>();
		m_Nick = ObjectFinder.Seek(_FindUserWindow, "[group_basic_info]", "lbl_name").GetComponent<UILabel>();
		m_Exp = ObjectFinder.Seek(_FindUserWindow, "[group_basic_info]", "lbl_exp").GetComponent<UILabel>();
		m_Achievement = ObjectFinder.Seek(_FindUserWindow, "[group_basic_info]", "lbl_title").GetComponent<UILabel>();
		m_Village = ObjectFinder.Seek(_FindUserWindow, "[group_detail_info]", "[info_town]", "[value]", "Label").GetComponent<UILabel>();
		m_Gender = ObjectFinder.Seek(_FindUserWindow, "[group_detail_info]", "[info_gender]", "[value]", "Label").GetComponent<UILabel>();
		m_Personality = ObjectFinder.Seek(_FindUserWindow, "[group_detail_info]", "[info_personality]", "[value]", "Label").GetComponent<UILabel>();
		m_Introduce = ObjectFinder.Seek(_FindUserWindow, "[group_detail_info]", "[info_introduce]", "lbl_value").GetComponent<UILabel>();
		m_Avatar = ObjectFinder.Seek(GameObject.Find("VirtualUI"), "vui_UserWindow", "Character").GetComponent<Spine.Unity.SkeletonAnimation>();
		m_Avatar.transform.localPosition = new Vector3(-240f, -30f, 0f);

		_FindUserWindow = ObjectFinder.Seek(gameObject, "Root", "[view_popup]");

		m_InnerPopup = new List<GameObject>();

		// Collects the popups positionally, so reordering children in the scene changes which
		// popup each index opens.
		for (int i = 0; i < _FindUserWindow.transform.childCount; i++)
		{
			m_InnerPopup.Add(_FindUserWindow.transform.GetChild(i).gameObject);
		}

		// Sets the confirm-button labels of the four paid popups (indices 0 to 3) from
		// GameSettings values. The introduction popup at index 4 gets none.
		ObjectFinder.Seek(m_InnerPopup[0], "[btn_confirm]", "lbl_value").GetComponent<UILabel>().text = GameSettings.change_user_name_with_cash;
		ObjectFinder.Seek(m_InnerPopup[1], "[btn_confirm]", "lbl_value").GetComponent<UILabel>().text = GameSettings.change_town_name_with_cash;
		ObjectFinder.Seek(m_InnerPopup[2], "[btn_confirm]", "lbl_value").GetComponent<UILabel>().text = GameSettings.change_gender_with_cash;
		ObjectFinder.Seek(m_InnerPopup[3], "[btn_confirm]", "lbl_value").GetComponent<UILabel>().text = GameSettings.change_personality_with_cash;

		// 성별 리스트.
		_FindUserWindow = ObjectFinder.Seek(m_InnerPopup[2], "[group_list]");

		m_GenderList = new List<GameObject>();

		for (int i = 0; i < _FindUserWindow.transform.childCount; i++)
		{
			m_GenderList.Add(_FindUserWindow.transform.GetChild(i).gameObject);
		}

		// 성향 리스트.
		_FindUserWindow = ObjectFinder.Seek(m_InnerPopup[3], "[group_list]");

		m_PersonalityList = new List<GameObject>();

		for (int i = 0; i < _FindUserWindow.transform.childCount; i++)
		{
			m_PersonalityList.Add(_FindUserWindow.transform.GetChild(i).gameObject);
		}

		// 입력창.
		m_InputNick = ObjectFinder.Seek(m_InnerPopup[0], "[group_input]").GetComponent<UIInput>();
		m_InputTown = ObjectFinder.Seek(m_InnerPopup[1], "[group_input]").GetComponent<UIInput>();
		m_InputIntroduce = ObjectFinder.Seek(m_InnerPopup[4], "[group_input]").GetComponent<UIInput>();
		m_IconNick = ObjectFinder.Seek(m_InputNick.gameObject, "icon_status");
		m_IconTown = ObjectFinder.Seek(m_InputTown.gameObject, "icon_status");
		m_IconIntroduce = ObjectFinder.Seek(m_InputIntroduce.gameObject, "icon_status");

		m_NickCount = ObjectFinder.Seek(m_InputNick.gameObject, "[group_term]", "lbl_value").GetComponent<UILabel>();
		m_TownCount = ObjectFinder.Seek(m_InputTown.gameObject, "[group_term]", "lbl_value").GetComponent<UILabel>();
		m_IntroduceCount = ObjectFinder.Seek(m_InputIntroduce.gameObject, "[group_term]", "lbl_value").GetComponent<UILabel>();

		// The description panel at index 5 is shared, and each Open method writes its own title
		// and text into these two labels.
		m_DescTitle = ObjectFinder.Seek(m_InnerPopup[5], "[desc_group]", "lbl_title").GetComponent<UILabel>();
		m_Desc = ObjectFinder.Seek(m_InnerPopup[5], "[desc_group]", "lbl_desc").GetComponent<UILabel>();
	}

	/// <summary>
	/// Drops every cached reference and clears m_Init, so a disabled and re-enabled window runs
	/// Init again on its next Open call.
	/// </summary>
	private void OnDisable()
	{
		Debug.Log("rootview_UserWindow OnDisable");
		m_VisitCount = null;
		m_Myview.Clear();
		m_Myview = null;
		m_Btn.Clear();
		m_Btn = null;
		m_Title = null;
		m_Level = null;
		m_Nick = null;
		m_Exp = null;
		m_Village = null;
		m_Gender = null;
		m_Personality = null;
		m_Introduce = null;
		m_Avatar = null;
		m_InnerPopup.Clear();
		m_InnerPopup = null;
		m_GenderList.Clear();
		m_GenderList = null;
		m_PersonalityList.Clear();
		m_PersonalityList = null;
		m_InputNick = null;
		m_InputTown = null;
		m_InputIntroduce = null;
		m_IconNick = null;
		m_IconTown = null;
		m_IconIntroduce = null;
		m_NickCount = null;
		m_TownCount = null;
		m_IntroduceCount = null;
		m_DescTitle = null;
		m_Desc = null;
		m_Init = false;
	}

	public override void Show(params object[] arg_Params)
	{
		base.Show(arg_Params);
		m_Prefab = true;
	}

	/// <summary>
	/// The avatar lives under the VirtualUI hierarchy and not under this view, so its parent is
	/// switched off explicitly before the base hide.
	/// </summary>
	public override void Hide()
	{
		m_Avatar.transform.parent.gameObject.SetActive(false);
		base.Hide();
	}

	/// <summary>
	/// Doubles each single quote so the value stays inside the quoted SQL literal, for example
	/// O'Neil becomes O''Neil. A null input becomes an empty string. It steps once and returns the
	/// "type" column of the first AvatarCombination row whose key is personality and whose value
	/// matches.
	/// </summary>
	private string ConvertCharacter(string str)
	{
		string retValue = string.Empty;
		string safeValue = (str ?? string.Empty).Replace("'", "''");
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", string.Format("key = 'personality' and value = '{0}'", safeValue), false, "*");
		query.Step();
		retValue = query.GetString("type");
		query.Release();

		return retValue;
	}

	/// <summary>
	/// Reactivates the avatar parent if a popup or Hide turned it off. It then picks the animation,
	/// applies appearance data through SpineHelper, and hides the MANDRAKE part.
	/// </summary>
	private void SetAvatar(CharacterIdentity avatarData)
	{
		if(!m_Avatar.transform.parent.gameObject.activeSelf)
		{
			m_Avatar.transform.parent.gameObject.SetActive(true);
		}

		SetAnimation(avatarData.m_Personality);
		SpineHelper.SetAvatarFromData(m_Avatar, avatarData);
		SpineHelper.DisablePart(m_Avatar, SpineHelper.AvatarPart.MANDRAKE);
	}

	/// <summary>
	/// Chooses the looping animation on track 0. When the current user's weapon skin number is
	/// above zero, the clip is "stand_" plus the weapon type, whatever personality is passed in.
	/// Otherwise it is "happy_" plus the name in m_PersonalityArray at that index, so personality
	/// must be a valid index there.
	/// </summary>
	private void SetAnimation(int personality)
	{
		string _Play = null;

		if (UserInfoManager.m_CharacterIdentity.m_SkinNum_Weapon > 0)
		{
			_Play = string.Format("stand_{0}", dbwrapper_Costume.GetWeaponType(UserInfoManager.m_CharacterIdentity.m_SkinNum_Weapon));
		}
		else
		{
			_Play = string.Format("happy_{0}", UserInfoManager.m_PersonalityArray[personality]);
		}

		// Resets bones to the setup pose so the previous clip leaves no leftover pose, and
		// restarts the new clip at time 0.
		m_Avatar.skeleton.SetToSetupPose();
		m_Avatar.state.SetAnimation(0, _Play, true).time = 0f;
	}

	/// <summary>
	/// Keeps the personality list scrollbar within 0.03 to 0.97. A value of 0.01 is pushed up to
	/// 0.03, and 0.99 down to 0.97.
	/// </summary>
	public void OnChangeScrollBar()
	{
		UIScrollBar bar = ObjectFinder.Seek(m_InnerPopup[3], "[group_list_scroll]").GetComponent<UIScrollBar>();

		if (bar.value <= 0.03f)
		{
			bar.value = 0.03f;
		}
		else if (bar.value >= 0.97f)
		{
			bar.value = 0.97f;
		}
	}

	/// <summary>
	/// Called on nickname input change. It updates the length counter and shows the status icon
	/// while the text is invalid. OnClick_Nick refuses to send while that icon is active.
	/// </summary>
	public void OnChangeNick()
	{
		// Shows the current length against 8, for example "abc" gives "3/8".
		m_NickCount.text = string.Format("{0}/{1}", m_InputNick.value.Length, 8);

		// Accepts 2 to 8 characters drawn only from ASCII letters, digits and Hangul syllables.
		// "a" fails on length and "ab_c" fails on the underscore, and either case turns the icon
		// on.
		Regex regex = new Regex("^[a-zA-Z0-9가-힣]{2,8}$");
		if (!regex.IsMatch(m_InputNick.value) || m_InputNick.value.Contains(" "))
		{
			m_IconNick.SetActive(true);
		}
		else
		{
			m_IconNick.SetActive(false);
		}
	}

	/// <summary>
	/// Same counter and validation rule as OnChangeNick, applied to the town input and its icon.
	/// </summary>
	public void OnChangeTown()
	{
		m_TownCount.text = string.Format("{0}/{1}", m_InputTown.value.Length, 8);

		Regex regex = new Regex("^[a-zA-Z0-9가-힣]{2,8}$");
		if (!regex.IsMatch(m_InputTown.value) || m_InputTown.value.Contains(" "))
		{
			m_IconTown.SetActive(true);
		}
		else
		{
			m_IconTown.SetActive(false);
		}

	}

	/// <summary>
	/// Only updates the counter against a limit of 50. The introduction text gets no local
	/// validation.
	/// </summary>
	public void OnChangeIntroduce()
	{
		m_IntroduceCount.text = string.Format("{0}/{1}", m_InputIntroduce.value.Length, 50);
	}

	/// <summary>
	/// Sends nothing if the input failed validation or equals the current nickname. Otherwise it
	/// sends the old and new names with the local cash, and response_ChangeUserNameResponse handles
	/// the reply.
	/// </summary>
	public void OnClick_Nick()
	{
		if (m_IconNick.activeSelf || UserInfoManager.m_NickName == m_InputNick.value)
		{
			return;
		}
		// 서버로 이름 변경하겠다고 날림.
		VELROVIK.ClientServerPacket.ToServer.ChangeUserNameRequest request;
		request = default(VELROVIK.ClientServerPacket.ToServer.ChangeUserNameRequest);
		// Uses the serial stored by the last successful response.
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// 기존 닉.
		request.BeforeUserName = UserInfoManager.m_NickName;
		// 바꿀 닉.
		request.AfterUserName = m_InputNick.value;
		// 현재 보유 캐쉬.
		request.CurrentCash = UserInfoManager.prop_Cash;

		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.ChangeUserNameRequest, VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse>(request, response_ChangeUserNameResponse);
	}

	/// <summary>
	/// Mirrors OnClick_Nick for the town name, with the same validation gate and an unchanged-value
	/// check.
	/// </summary>
	public void OnClick_Town()
	{
		if (m_IconTown.activeSelf || UserInfoManager.m_TownName == m_InputTown.value)
		{
			return;
		}
		// 서버로 마을이름 변경하겠다고 날림.
		VELROVIK.ClientServerPacket.ToServer.ChangeTownNameRequest request;
		request = default(VELROVIK.ClientServerPacket.ToServer.ChangeTownNameRequest);
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// 기존 마을이름.
		request.BeforeTownName = UserInfoManager.m_TownName;
		// 바꿀 마을이름.
		request.AfterTownName = m_InputTown.value;
		// 현재 보유 캐쉬.
		request.CurrentCash = UserInfoManager.prop_Cash;

		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.ChangeTownNameRequest, VELROVIK.ClientServerPacket.ToClient.ChangeTownNameResponse>(request, response_ChangeTownNameResponse);
	}

	/// <summary>
	/// UserInfoManager stores gender as display text, so the pending enum is turned into that text
	/// to detect no change. BeforeGender is rebuilt from the same text: anything other than the
	/// FEMALE text counts as MALE.
	/// </summary>
	public void OnClick_Gender()
	{
		string changedGender = string.Empty;

		if (m_GenderValue == CharacterGender.FEMALE)
		{
			changedGender = TextConvertor.Load(1215);
		}
		else
		{
			changedGender = TextConvertor.Load(1216);
		}

		if (UserInfoManager.m_Gender == changedGender)
		{
			return;
		}

		// 서버로 성별 변경하겠다고 날림.
		VELROVIK.ClientServerPacket.ToServer.ChangeGenderRequest request;
		request = default(VELROVIK.ClientServerPacket.ToServer.ChangeGenderRequest);
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// 기존 성별.
		if (UserInfoManager.m_Gender == TextConvertor.Load(1215)) // 여자
		{
			request.BeforeGender = CharacterGender.FEMALE;
		}
		else
		{
			request.BeforeGender = CharacterGender.MALE;
		}
		// 바꿀 성별.
		request.AfterGender = m_GenderValue;
		// 현재 보유 캐쉬.
		request.CurrentCash = UserInfoManager.prop_Cash;

		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.ChangeGenderRequest, VELROVIK.ClientServerPacket.ToClient.ChangeGenderResponse>(request, response_ChangeGenderResponse);
	}

	/// <summary>
	/// Sends nothing when the picked index equals the current personality.
	/// </summary>
	public void OnClick_Personality()
	{
		if (UserInfoManager.m_CharacterIdentity.m_Personality == m_PersonalityValue)
		{
			return;
		}

		// 서버로 성향을 변경하겠다고 날림.
		VELROVIK.ClientServerPacket.ToServer.ChangePersonalityRequest request;
		request = default(VELROVIK.ClientServerPacket.ToServer.ChangePersonalityRequest);
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// 기존 성향.
		request.BeforePersonality = UserInfoManager.m_CharacterIdentity.m_Personality;
		// 바꿀 성향.
		request.AfterPersonality = m_PersonalityValue;
		// 현재 보유 캐쉬.
		request.CurrentCash = UserInfoManager.prop_Cash;

		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.ChangePersonalityRequest, VELROVIK.ClientServerPacket.ToClient.ChangePersonalityResponse>(request, response_ChangePersonalityResponse);
	}

	/// <summary>
	/// Has no validation or unchanged check and sends no cash, so confirming an unchanged
	/// introduction still sends a request.
	/// </summary>
	public void OnClick_Introduce()
	{
		// 서버로 한줄소개를 수정하겠다고 날림.
		VELROVIK.ClientServerPacket.ToServer.ChangeSelfIntroductionRequest request;
		request = default(VELROVIK.ClientServerPacket.ToServer.ChangeSelfIntroductionRequest);
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// 기존 한줄소개.
		request.BeforeSelfIntroduce = UserInfoManager.m_Introduce;
		// 바꿀 한줄소개.
		request.AfterSelfIntroduce = m_InputIntroduce.value;

		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.ChangeSelfIntroductionRequest, VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse>(request, response_ChangeSelfIntroductionResponse);
	}

	/// <summary>
	/// Flips the check and background of every gender entry. With exactly one entry checked, as
	/// OpenGender leaves it, this swaps the selection. For example, list_00 checked and list_01
	/// unchecked ends with list_01 checked and m_GenderValue MALE.
	/// </summary>
	public void Choice_Gender()
	{
		for (int i = 0; i < m_GenderList.Count; i++)
		{
			// An entry that becomes checked sets m_GenderValue: the object named list_00 maps to
			// FEMALE and any other name to MALE.
			if (ObjectFinder.Seek(m_GenderList[i], "icon_check").activeSelf)
			{
				ObjectFinder.Seek(m_GenderList[i], "icon_check").SetActive(false);
				ObjectFinder.Seek(m_GenderList[i], "bg").SetActive(false);
			}
			else
			{
				ObjectFinder.Seek(m_GenderList[i], "icon_check").SetActive(true);
				ObjectFinder.Seek(m_GenderList[i], "bg").SetActive(true);

				if (m_GenderList[i].name == "list_00") // 여자.
				{
					m_GenderValue = CharacterGender.FEMALE;
				}
				else // 남자.
				{
					m_GenderValue = CharacterGender.MALE;
				}
			}
		}

		Debug.Log("m_GenderValue = " + m_GenderValue);
	}

	/// <summary>
	/// Clears every entry, then checks the one whose index is parsed from the clicked object's
	/// name, and previews it on the avatar.
	/// </summary>
	public void Choice_Personality(GameObject obj)
	{
		// 기본 전부 체크 해제.
		for (int i = 0; i < m_PersonalityList.Count; i++)
		{
			ObjectFinder.Seek(m_PersonalityList[i], "icon_check").SetActive(false);
			ObjectFinder.Seek(m_PersonalityList[i], "bg").SetActive(false);
		}

		string[] _SplitName = obj.name.Split('_');
		// Expects a name like "list_03", which yields index 3. A name without an underscore or
		// with a non-numeric second part makes int.Parse or the indexing throw.
		m_PersonalityValue = int.Parse(_SplitName[1]);

		ObjectFinder.Seek(m_PersonalityList[m_PersonalityValue], "icon_check").SetActive(true);
		ObjectFinder.Seek(m_PersonalityList[m_PersonalityValue], "bg").SetActive(true);

		SetAnimation(m_PersonalityValue);
	}

	#region Response
	/// <summary>
	/// On success it stores the serial and shows the counts, for example Today 3 and Total 120 give
	/// "[ffff00]Today 3[-] / Total 120". The NGUI markup colors the today part yellow. On failure
	/// it only logs.
	/// </summary>
	private void response_UserVisitCountResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserVisitCountResponse> packet)
	{
		if (packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.UserVisitCountResponse.Result.SUCCESS)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			m_VisitCount.text = string.Format("[ffff00]Today {0}[-] / Total {1}", packet.Data.TodayCount, packet.Data.TotalCount);
		}
		else
		{
			Debug.Log((VELROVIK.ClientServerPacket.ToClient.UserVisitCountResponse.Result)packet.Data.ResultNumber);
		}
	}

	/// <summary>
	/// On success it applies the server-confirmed name, not the typed text, to the label and
	/// UserInfoManager, replaces local cash with the server value, refreshes, and closes the popup.
	/// </summary>
	public void response_ChangeUserNameResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse> packet)
	{
		if (packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse.Result.SUCCESS)
		{
			Debug.Log("ChangeUserNameResponse SUCCESS");
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse response = packet.Data;

			// 바뀐 닉으로 로컬 세팅.
			string changedNickName = response.ChangedUserName;
			m_Nick.text = changedNickName;
			UserInfoManager.m_NickName = changedNickName;
			// 서버에서 계산된 캐쉬를 로컬 세팅.
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();
			Close();
			// 이름 변경 완료입니다. 메시지 창.
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1229));
		}
		else
		{
			// Only FORBIDDEN and DUPLICATE show a message box. Other failure codes are only
			// logged, the popup stays open, and the stored serial is unchanged.
			Debug.Log((VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse.Result)packet.Data.ResultNumber);

			// 사용이 금지된 문자를 사용할 수 없습니다. 메시지 창.
			if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse.Result.FORBIDDEN)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(30));
			}
			else if (packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.ChangeUserNameResponse.Result.DUPLICATE)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(23));
			}
		}
	}

	public void response_ChangeTownNameResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.ChangeTownNameResponse> packet)
	{
		if (packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.ChangeTownNameResponse.Result.SUCCESS)
		{
			Debug.Log("ChangeTownNameResponse SUCCESS");
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			VELROVIK.ClientServerPacket.ToClient.ChangeTownNameResponse response = packet.Data;

			// 바뀐 마을 이름으로 로컬 세팅.
			string changedTownName = response.ChangedTownName;
			m_Village.text = changedTownName;
			UserInfoManager.m_TownName = changedTownName;
			// 서버에서 계산된 캐쉬를 로컬 세팅.
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();
			Close();
			// 마을 이름 변경 완료입니다. 메시지 창.
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1230));
		}
		else
		{
			Debug.Log((VELROVIK.ClientServerPacket.ToClient.ChangeTownNameResponse.Result)packet.Data.ResultNumber);
		}
	}

	/// <summary>
	/// Converts the returned enum back into display text so UserInfoManager.m_Gender keeps the same
	/// text form that OpenGender and OnClick_Gender compare against.
	/// </summary>
	public void response_ChangeGenderResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.ChangeGenderResponse> packet)
	{
		if (packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.ChangeGenderResponse.Result.SUCCESS)
		{
			Debug.Log("ChangeGenderResponse SUCCESS");
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			VELROVIK.ClientServerPacket.ToClient.ChangeGenderResponse response = packet.Data;

			// 바뀐 성별로 로컬 세팅.
			string changedGender = (response.ChangedGender == CharacterGender.MALE) ? TextConvertor.Load(1216) : TextConvertor.Load(1215);
			// MALE gets the text loaded for 1216 and any other value gets the text for 1215.
			m_Gender.text = changedGender;
			UserInfoManager.m_Gender = changedGender;
			// 서버에서 계산된 캐쉬를 로컬 세팅.
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();
			Close();
			// 성별 변경 완료입니다. 메시지 창.
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1231));
		}
		else
		{
			Debug.Log((VELROVIK.ClientServerPacket.ToClient.ChangeGenderResponse.Result)packet.Data.ResultNumber);
		}
	}

	/// <summary>
	/// Stores the returned personality index, then takes the label text from DBWrapper for that
	/// index.
	/// </summary>
	public void response_ChangePersonalityResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.ChangePersonalityResponse> packet)
	{
		if (packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.ChangePersonalityResponse.Result.SUCCESS)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// 바뀐 성격으로 로컬 세팅.
			UserInfoManager.m_CharacterIdentity.m_Personality = packet.Data.ChangedPersonality;
			m_Personality.text = DBWrapper.GetPersonalityText(UserInfoManager.m_CharacterIdentity.m_Personality);
			// 서버에서 계산된 캐쉬를 로컬 세팅.
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();
			Close();
			// 성격 변경 완료입니다. 메시지 창.
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1232));
		}
		else
		{
			Debug.Log((VELROVIK.ClientServerPacket.ToClient.ChangePersonalityResponse.Result)packet.Data.ResultNumber);
		}
	}

	/// <summary>
	/// Unlike the other handlers it leaves cash and UserInfoManager.Refresh alone, matching a
	/// request that sends no cash.
	/// </summary>
	public void response_ChangeSelfIntroductionResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse> packet)
	{
		if (packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse.Result.SUCCESS)
		{
			Debug.Log("ChangeSelfIntroductionResponse SUCCESS");
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse response = packet.Data;
			// 바뀐 한줄소개로 로컬 세팅.
			string introduce = response.ChangedSelfIntroduce;
			m_Introduce.text = introduce;
			UserInfoManager.m_Introduce = introduce;
			// Close here finds the active introduction popup, hides it and the description panel,
			// and shows the avatar again.
			Close();
			// 한줄 소개 변경 완료입니다. 메시지 창.
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1233));
		}
		else
		{
			Debug.Log((VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse.Result)packet.Data.ResultNumber);
			// 사용이 금지된 문자를 사용할 수 없습니다.
			if (packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.ChangeSelfIntroductionResponse.Result.FORBIDDEN)
			{
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1235));
			}
		}
	}
	#endregion

	// =============== 영역 구분.. ===============
	public void OpenMyInfoCard()
	{
		// The object is activated before Init, and Init then locates its children by path.
		gameObject.SetActive(true);

		if (!m_Init)
		{
			m_Init = true;
			Init();
		}

		// Own card: all five edit buttons are shown.
		for (int i = 0; i < m_Myview.Count; i++)
		{
			m_Myview[i].SetActive(true);
		}

		m_Title.text = TextConvertor.Load(1200);
		m_Level.text = string.Format("{0}{1}", TextConvertor.Load(1204), UserInfoManager.prop_Level);

		if(!m_Nick.gameObject.activeSelf)
		{
			m_Nick.gameObject.SetActive(true);
		}

		m_Nick.text = UserInfoManager.m_NickName;
		m_Exp.text = string.Format("{0}/{1}", UserInfoManager.prop_Exp, UserInfoManager.m_MaxExp);

		// An achievement id of 0 means none, and the fallback text is used. Any other id is looked
		// up in AchievementList, and the first row's title is shown.
		if (UserInfoManager.m_Achievement != 0)
		{
			SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AchievementList", string.Format("uid={0}", UserInfoManager.m_Achievement), false, "*");
			query.Step();
			m_Achievement.text = query.GetString("title");
			query.Release();
		}
		else
		{
			m_Achievement.text = TextConvertor.Load(54);
		}

		m_Village.text = UserInfoManager.m_TownName;
		m_Gender.text = UserInfoManager.m_Gender;
		m_Personality.text = DBWrapper.GetPersonalityText(UserInfoManager.m_CharacterIdentity.m_Personality);
		m_Introduce.text = UserInfoManager.m_Introduce;
		// Re-enables the avatar if it was hidden and plays the current personality's animation.
		SetAvatar(UserInfoManager.m_CharacterIdentity);

		// 서버로 방문횟수를 요청함.
		VELROVIK.ClientServerPacket.ToServer.UserVisitCountRequest request;
		request = default(VELROVIK.ClientServerPacket.ToServer.UserVisitCountRequest);
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

		// The visit counts arrive later through response_UserVisitCountResponse, so that label
		// keeps its old text until then.
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.UserVisitCountRequest, VELROVIK.ClientServerPacket.ToClient.UserVisitCountResponse>(request, response_UserVisitCountResponse);

		Show();
	}

	/// <summary>
	/// Read-only mode: hides every edit button and the nickname label and sets only the title.
	/// Other labels keep their current text, and no avatar or visit request is made.
	/// </summary>
	public void OpenFriendCard()
	{
		gameObject.SetActive(true);

		if (!m_Init)
		{
			m_Init = true;
			Init();
		}

		for (int i = 0; i < m_Myview.Count; i++)
		{
			m_Myview[i].SetActive(false);
		}

		m_Title.text = TextConvertor.Load(1224); // 친구 명함
		m_Nick.gameObject.SetActive(false); // 닉네임은 뿌리지 않아.

		Show();
	}

	/// <summary>
	/// Registers Close with the ESC closer, shows the gender popup and description panel, and
	/// disables the first four edit buttons while it is open.
	/// </summary>
	public void OpenGender()
	{
		ESCWindowCloser.Register(gameObject, Close, false);

		m_InnerPopup[2].SetActive(true);
		m_InnerPopup[5].SetActive(true);

		for (int i = 0; i < m_Btn.Count; i++)
		{
			m_Btn[i].enabled = false;
		}

		m_DescTitle.text = TextConvertor.Load(1225); // 성별을 변경합니다.
		m_Desc.text = TextConvertor.Load(1226);

		// Checks the entry matching the stored gender text and seeds m_GenderValue with it, so
		// confirming without a change is caught in OnClick_Gender.
		if(UserInfoManager.m_Gender == TextConvertor.Load(1215))
		{
			ObjectFinder.Seek(m_GenderList[0], "icon_check").SetActive(true);
			ObjectFinder.Seek(m_GenderList[0], "bg").SetActive(true);
			ObjectFinder.Seek(m_GenderList[1], "icon_check").SetActive(false);
			ObjectFinder.Seek(m_GenderList[1], "bg").SetActive(false);
			m_GenderValue = CharacterGender.FEMALE;
		}
		else
		{
			ObjectFinder.Seek(m_GenderList[0], "icon_check").SetActive(false);
			ObjectFinder.Seek(m_GenderList[0], "bg").SetActive(false);
			ObjectFinder.Seek(m_GenderList[1], "icon_check").SetActive(true);
			ObjectFinder.Seek(m_GenderList[1], "bg").SetActive(true);
			m_GenderValue = CharacterGender.MALE;
		}
	}

	/// <summary>
	/// Opens the personality popup the same way as OpenGender, then marks only the current
	/// personality.
	/// </summary>
	public void OpenPersonality()
	{
		ESCWindowCloser.Register(gameObject, Close, false);

		m_InnerPopup[3].SetActive(true);
		m_InnerPopup[5].SetActive(true);

		for (int i = 0; i < m_Btn.Count; i++)
		{
			m_Btn[i].enabled = false;
		}

		m_DescTitle.text = TextConvertor.Load(1227);
		m_Desc.text = TextConvertor.Load(1228); // 성향을 바꾸어도 기존성향에 적용됐던 특성은 사라지지 않습니다.

		// 성향 기본 false.
		for (int i = 0; i < m_PersonalityList.Count; i++)
		{
			ObjectFinder.Seek(m_PersonalityList[i], "icon_check").SetActive(false);
			ObjectFinder.Seek(m_PersonalityList[i], "bg").SetActive(false);
		}

		// 기존 성향 체크.
		ObjectFinder.Seek(m_PersonalityList[UserInfoManager.m_CharacterIdentity.m_Personality], "icon_check").SetActive(true);
		// Uses the current personality as a list index, so it must lie within m_PersonalityList.
		ObjectFinder.Seek(m_PersonalityList[UserInfoManager.m_CharacterIdentity.m_Personality], "bg").SetActive(true);
		m_PersonalityValue = UserInfoManager.m_CharacterIdentity.m_Personality;
	}

	/// <summary>
	/// Hides the avatar while the nickname popup is open. Close restores it for popups 0, 1 and 4.
	/// </summary>
	public void OpenUserName()
	{
		ESCWindowCloser.Register(gameObject, Close, false);

		m_InnerPopup[0].SetActive(true);
		m_InnerPopup[5].SetActive(true);
		m_Avatar.transform.parent.gameObject.SetActive(false);

		for (int i = 0; i < m_Btn.Count; i++)
		{
			m_Btn[i].enabled = false;
		}

		m_DescTitle.text = TextConvertor.Load(1209);
		m_Desc.text = TextConvertor.Load(1212);
		m_InputNick.defaultText = TextConvertor.Load(1237); // "변경할 닉네임을 입력해주세요."
		// Pre-fills the current name, and the counter is computed here because setting value in
		// code is not assumed to raise the change handler.
		m_InputNick.value = UserInfoManager.m_NickName;
		m_NickCount.text = string.Format("{0}/{1}", m_InputNick.value.Length, 8);
	}

	/// <summary>
	/// Same flow as OpenUserName for the town popup: avatar hidden, current town pre-filled,
	/// counter against 8.
	/// </summary>
	public void OpenTownName()
	{
		ESCWindowCloser.Register(gameObject, Close, false);

		m_InnerPopup[1].SetActive(true);
		m_InnerPopup[5].SetActive(true);
		m_Avatar.transform.parent.gameObject.SetActive(false);

		for (int i = 0; i < m_Btn.Count; i++)
		{
			m_Btn[i].enabled = false;
		}

		m_DescTitle.text = TextConvertor.Load(1211);
		m_Desc.text = TextConvertor.Load(1214);
		m_InputTown.defaultText = TextConvertor.Load(1238); // "변경할 마을이름을 입력해주세요."
		m_InputTown.value = UserInfoManager.m_TownName;
		m_TownCount.text = string.Format("{0}/{1}", m_InputTown.value.Length, 8);
	}


	/// <summary>
	/// Same flow for the introduction popup with a counter limit of 50.
	/// </summary>
	public void OpenIntroduce()
	{
		ESCWindowCloser.Register(gameObject, Close, false);

		m_InnerPopup[4].SetActive(true);
		m_InnerPopup[5].SetActive(true);
		m_Avatar.transform.parent.gameObject.SetActive(false);

		for (int i = 0; i < m_Btn.Count; i++)
		{
			m_Btn[i].enabled = false;
		}

		m_DescTitle.text = TextConvertor.Load(1210);
		m_Desc.text = TextConvertor.Load(1213);
		m_InputIntroduce.defaultText = TextConvertor.Load(1239); // "변경할 한줄소개를 입력해주세요."
		m_InputIntroduce.value = UserInfoManager.m_Introduce;
		m_IntroduceCount.text = string.Format("{0}/{1}", m_InputIntroduce.value.Length, 50);
	}

	/// <summary>
	/// Closes every open popup if any is open. Only when none is open does it hide the whole
	/// window, so pressing ESC twice first closes the popup and then the card.
	/// </summary>
	public void Close()
	{
		bool falg = false;

		// For example, with popups 0 and 5 open, i = 0 closes both, and i = 5 then finds 5 already
		// closed and skips it.
		for (int i = 0; i < m_InnerPopup.Count; i++)
		{
			if(m_InnerPopup[i].activeSelf == true)
			{
				falg = true;
				m_InnerPopup[i].SetActive(false);
				// The description panel at index 5 always closes along with the popup, and the
				// edit buttons and ESC registration are restored.
				m_InnerPopup[5].SetActive(false);

				for (int j = 0; j < m_Btn.Count; j++)
				{
					m_Btn[j].enabled = true;
				}

				ESCWindowCloser.Remove(Close);

				// Only the nickname, town and introduction popups hid the avatar when opened, so
				// only those show it again.
				if(m_InnerPopup[i] == m_InnerPopup[0] || m_InnerPopup[i] == m_InnerPopup[1] || m_InnerPopup[i] == m_InnerPopup[4])
				{
					m_Avatar.transform.parent.gameObject.SetActive(true);
				}
			}
		}

		if(!falg)
		{
			Hide();
		}
	}
}
