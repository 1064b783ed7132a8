/*
 * Runs a step-by-step character creation flow: a gender view, a look view where hair, face, dress
 * and personality are picked with buttons or sliders, a name view for nickname and town name, and
 * a confirmation view. Each step switches the active view objects and advances the lobby dialogue
 * by an id. Choices are held as indices into skin-number and personality arrays, which are copied
 * from UserInfoManager when a gender is picked and applied to a Spine skeleton by swapping skins
 * and animations. Names are validated locally and checked with the server. After the user
 * confirms, the next animation completion triggers a second check, then an account creation
 * request and a terms-agreement request are sent in turn before the gameplay scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SyleRen;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using Spine;
using Spine.Unity;
using IgaworksUnityAOS;

using UnityEngine.SceneManagement;

using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;

public class rootview_CharacterCreator : MonoBehaviour
{
	/// <summary>
	/// Skin numbers for each part, filled from UserInfoManager in Onclick_Gender; the matching
	/// m_index_* field indexes into these arrays and is clamped to their bounds.
	/// </summary>
	[HideInInspector] public int[] m_SkinHairNumberArray;
	[HideInInspector] public int[] m_SkinFaceNumberArray;
	[HideInInspector] public int[] m_SkinDressNumberArray;
	/// <summary>
	/// Personality suffixes; each one is joined to a root animation name as "{root}_{suffix}" to
	/// pick a Spine animation.
	/// </summary>
	[HideInInspector] public char[] m_Personality;
	
	[HideInInspector] public UILabel m_HairLB;
	[HideInInspector] public UILabel m_FaceLB;
	[HideInInspector] public UILabel m_DressLB;
	[HideInInspector] public UILabel m_PersonalityLB;
	
	/// <summary>
	/// Current choice per part; ResetChar sets all four to 0, and Onclick_OkLook turns the first
	/// three into skin numbers.
	/// </summary>
	[HideInInspector] public int m_index_Hair;
	[HideInInspector] public int m_index_Face;
	[HideInInspector] public int m_index_Dress;
	[HideInInspector] public int m_index_Personality;

	/// <summary>
	/// Root animation names, taken from AvatarCombination rows with key 'animation' and type
	/// 'personal', leaving out the row whose value is "drag".
	/// </summary>
	string[] m_RootCharacter;

	Camera cam_Character;
	SkeletonAnimation skeletonRenderer;

	GameObject view_Gender;
	GameObject view_Look;
	GameObject view_Nick;
	GameObject view_Confirm;

	UISprite m_SNSImg;
	UILabel m_SNSLabel;

	view_ButtonSlider slider_Hair;
	view_ButtonSlider slider_Face;
	view_ButtonSlider slider_Dress;
	view_ButtonSlider slider_Personality;

	UILabel m_InputNickCount;
	UILabel m_InputTownCount;

	UILabel m_Nick;
	UILabel m_Town;
	UIInput m_InputNick;
	UIInput m_InputTown;

	GameObject m_NickPopup;

	GameObject m_TitleImg;

	/// <summary>
	/// Set from the input fields in Onclick_OkNick and cleared in Onclick_CancelNick; both name
	/// checks send these values.
	/// </summary>
	string m_TownName = string.Empty;
	string m_NickName = string.Empty;
	
	Color[] PortraitColors;

	List<int> identifierList;
	int currentAnimationIdentifier = 0;

	rootview_CharLobby m_Lobby;

	/// <summary>
	/// Position in m_RootCharacter of the next animation that ChangeAnimation plays; it wraps back
	/// to 0 after the last entry.
	/// </summary>
	int nCount = 0;
	/// <summary>
	/// Set by Onclick_OkConfirm; the next animation completion consumes it and sends the final name
	/// check instead of starting the next animation.
	/// </summary>
	bool m_Confirm = false;

	void Start ()
	{
		identifierList = new List<int>();
		
		// The lobby title image is found here so it can be hidden once the views are resolved.
		m_TitleImg = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_CharLobby", "img_Common1_Title");

		cam_Character = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Char").GetComponent<Camera>();
		view_Gender = ObjectFinder.Seek(gameObject, "view_Gender");
		view_Look = ObjectFinder.Seek(gameObject, "view_Look");
		view_Nick = ObjectFinder.Seek(gameObject, "view_Nick");
		view_Confirm = ObjectFinder.Seek(gameObject, "view_Confirm");

		// The labels and inputs are located by fixed hierarchy paths, so renaming any of these
		// objects breaks the lookup.
		m_Nick = ObjectFinder.Seek(view_Nick, "Nickname", "lbl_Nick").GetComponent<UILabel>();
		m_Town = ObjectFinder.Seek(view_Nick, "TownhallName", "lbl_Townname").GetComponent<UILabel>();

		m_NickPopup = ObjectFinder.Seek(view_Nick, "[group_popup]");
		m_InputTownCount = ObjectFinder.Seek(m_NickPopup, "[pop_town]", "[group_input]", "[group_term]", "lbl_value").GetComponent<UILabel>();
		m_InputTown = ObjectFinder.Seek(m_NickPopup, "[pop_town]", "[group_input]", "tfield_Normal").GetComponent<UIInput>();
		m_InputNickCount = ObjectFinder.Seek(m_NickPopup, "[pop_name]", "[group_input]", "[group_term]", "lbl_value").GetComponent<UILabel>();
		m_InputNick = ObjectFinder.Seek(m_NickPopup, "[pop_name]", "[group_input]", "tfield_Normal").GetComponent<UIInput>();

		m_Town.text = TextConvertor.Load(1039);
		m_Nick.text = TextConvertor.Load(1040);
		m_InputTown.defaultText = m_InputNick.defaultText = TextConvertor.Load(1054);

		slider_Hair = ObjectFinder.Seek(view_Look, "view_Hair").GetComponent<view_ButtonSlider>();
		slider_Face = ObjectFinder.Seek(view_Look, "view_Face").GetComponent<view_ButtonSlider>();
		slider_Dress = ObjectFinder.Seek(view_Look, "view_Dress").GetComponent<view_ButtonSlider>();
		slider_Personality = ObjectFinder.Seek(view_Look, "view_Personality").GetComponent<view_ButtonSlider>();

		m_HairLB = ObjectFinder.Seek(slider_Hair.gameObject, "img_box", "lbl_Choice").GetComponent<UILabel>();
		m_FaceLB = ObjectFinder.Seek(slider_Face.gameObject, "img_box", "lbl_Choice").GetComponent<UILabel>();
		m_DressLB = ObjectFinder.Seek(slider_Dress.gameObject, "img_box", "lbl_Choice").GetComponent<UILabel>();
		m_PersonalityLB = ObjectFinder.Seek(slider_Personality.gameObject, "img_box", "lbl_Choice").GetComponent<UILabel>();

		// The scene stays blocked unless the local database has finished loading, because only
		// Initialize unblocks it.
		LoadingIndicator.BlockScene();
		if (LocalDBManager.m_LoadCompleted == true)
		{
			StartCoroutine(Initialize(true));
		}

		m_TitleImg.SetActive(false);

		// The lobby is a sibling under the same parent; it is used throughout to advance the
		// dialogue at each step.
		m_Lobby = ObjectFinder.Seek(gameObject.transform.parent.gameObject, "rootview_CharLobby").GetComponent<rootview_CharLobby>();
		m_Lobby.NextDialogue(915);
	}

	void SetLogIn(GameObject obj)
	{
		// Picks the icon and label for the current login type; any type not listed leaves both
		// widgets unchanged.
		m_SNSImg = ObjectFinder.Seek(obj, "img_Box", "img_sns").GetComponent<UISprite>();
		m_SNSLabel = ObjectFinder.Seek(obj, "img_Box", "lbl_sns").GetComponent<UILabel>();
		switch (SNSLoginInfo.m_BenderType)
		{
		case BenderTypes.FACEBOOK_ACCOUNT:
			m_SNSImg.spriteName = "icon_sns_00";
			m_SNSLabel.text = TextConvertor.Load(1081);
			break;
		case BenderTypes.NAVER_ACCOUNT:
			m_SNSImg.spriteName = "icon_sns_01";
			m_SNSLabel.text = TextConvertor.Load(1082);
			break;
		case BenderTypes.NONE:
			m_SNSImg.spriteName = "icon_sns_03";
			m_SNSLabel.text = TextConvertor.Load(1083);
			break;
		}
	}
	
	IEnumerator Initialize(bool arg_Result, params object[] arg_Arguments)
	{
		SetLogIn(view_Gender);
		
		// The block is lifted around the resource pool call and then set again, so the scene stays
		// blocked while the skeleton data loads.
		LoadingIndicator.UnblockScene();
		Undisposables.m_ResourcePool.Initialize_Char(null);
		LoadingIndicator.BlockScene();
		
		skeletonRenderer = ObjectFinder.Seek(GameObject.Find("Viewport"), "character").GetComponent<SkeletonAnimation>();
		// Polls once per frame until the character's SkeletonDataAsset is assigned; the gender
		// view only appears after that.
		while (skeletonRenderer.SkeletonDataAsset == null)
		{
			yield return null;
		}
		
		LoadingIndicator.UnblockScene();
		view_Gender.SetActive(true);
		
		// The hat and mandrake parts are hidden for the whole creation preview.
		SpineHelper.DisablePart(skeletonRenderer, SpineHelper.AvatarPart.HAT);
		SpineHelper.DisablePart(skeletonRenderer, SpineHelper.AvatarPart.MANDRAKE);
	}

	public void Onclick_ChangeHair(GameObject button)
	{
		// A button named "btn_Text_P" steps forward and any other name steps back; clamping stops
		// at either end instead of wrapping, so with 5 hair skins and index 4 a forward press
		// gives 5, which is clamped back to 4.
		m_index_Hair = (button.name.Equals("btn_Text_P") ? 1 : -1) + m_index_Hair;
		m_index_Hair = Mathf.Clamp(m_index_Hair, 0, (m_SkinHairNumberArray.Length - 1));
		ChangeHair();
	}

	public void Onslide_ChangeHair()
	{
		// The slider's index is clamped again so an out-of-range slider value cannot index past
		// the skin array.
		m_index_Hair = slider_Hair.m_Index;
		m_index_Hair = Mathf.Clamp(m_index_Hair, 0, (m_SkinHairNumberArray.Length - 1));
		ChangeHair();
	}

	public void Onclick_ChangePersonality(GameObject button)
	{
		m_index_Personality = (button.name.Equals("btn_Text_P") ? 1 : -1) + m_index_Personality;
		m_index_Personality = Mathf.Clamp(m_index_Personality, 0, (m_Personality.Length - 1));
		ChangePersonality();
	}

	public void Onclick_ChangeFace(GameObject button)
	{
		m_index_Face = (button.name.Equals("btn_Text_P") ? 1 : -1) + m_index_Face;
		m_index_Face = Mathf.Clamp(m_index_Face, 0, (m_SkinFaceNumberArray.Length - 1));
		ChangeFace();
	}

	public void Onslide_ChangeFace()
	{
		m_index_Face = slider_Face.m_Index;
		m_index_Face = Mathf.Clamp(m_index_Face, 0, (m_SkinFaceNumberArray.Length - 1));
		ChangeFace();
	}

	public void Onclick_ChangeDress(GameObject button)
	{
		m_index_Dress = (button.name.Equals("btn_Text_P") ? 1 : -1) + m_index_Dress;
		m_index_Dress = Mathf.Clamp(m_index_Dress, 0, (m_SkinDressNumberArray.Length - 1));
		ChangeDress();
	}

	public void Onslide_ChangeDress()
	{
		m_index_Dress = slider_Dress.m_Index;
		m_index_Dress = Mathf.Clamp(m_index_Dress, 0, (m_SkinDressNumberArray.Length - 1));
		ChangeDress();
	}

	public void Onclick_GenderBack()
	{
		// Returning to the title scene also resets the login type to NONE.
		UserInfoManager.m_AgreeTerms = true;
		SNSLoginInfo.m_BenderType = BenderTypes.NONE;
		SceneManager.LoadScene("2_Title");
	}
	
	public void RandomChar()
	{
		System.Random rand = new System.Random();

		// Random.Next excludes its upper bound, so each draw is a valid index, from 0 up to Length
		// - 1.
		int ranHair = rand.Next(0, m_SkinHairNumberArray.Length);
		int ranFace = rand.Next(0, m_SkinFaceNumberArray.Length);
		int ranDress = rand.Next(0, m_SkinDressNumberArray.Length);
		int ranAni = rand.Next(0, m_RootCharacter.Length);
		int ranPersonality = rand.Next(0, m_Personality.Length);

		int skinNumber_Hair = m_SkinHairNumberArray[ranHair];
		string skinName_Hair = DBWrapper.GetSkinNameByCostumeId(SpineHelper.AvatarPart.HAIR, skinNumber_Hair);

		int skinNumber_Face = m_SkinFaceNumberArray[ranFace];
		string skinName_Face = DBWrapper.GetSkinNameByCostumeId(SpineHelper.AvatarPart.FACE, skinNumber_Face);

		int skinNumber_Dress = m_SkinDressNumberArray[ranDress];
		string skinName_Dress = DBWrapper.GetSkinNameByCostumeId(SpineHelper.AvatarPart.DRESS, skinNumber_Dress);
		
		SpineHelper.SwapAvatarPart(skeletonRenderer, SpineHelper.AvatarPart.HAIR, skinName_Hair);
		SpineHelper.SwapAvatarPart(skeletonRenderer, SpineHelper.AvatarPart.FACE, skinName_Face);
		SpineHelper.SwapAvatarPart(skeletonRenderer, SpineHelper.AvatarPart.DRESS, skinName_Dress);
		
		// A root name R and a personality c give the animation name "R_c".
		string strAni = string.Format("{0}_{1}", m_RootCharacter[ranAni], m_Personality[ranPersonality]);
		// Resetting to the setup pose before SetAnimation stops bone and slot state from the
		// previous animation carrying over; setting the time to 0 starts the new loop at its
		// beginning.
		skeletonRenderer.skeleton.SetToSetupPose();
		TrackEntry TE = skeletonRenderer.state.SetAnimation(0, strAni, true);
		TE.time = 0;
		
		// The sliders are moved to the random indices so the displayed choices match the skeleton.
		slider_Hair.GetComponent<view_ButtonSlider>().Set_Slider("hair", ranHair);
		slider_Face.GetComponent<view_ButtonSlider>().Set_Slider("face", ranFace);
		slider_Dress.GetComponent<view_ButtonSlider>().Set_Slider("dress", ranDress);
		slider_Personality.GetComponent<view_ButtonSlider>().Set_Slider("personality", ranPersonality);
	}

	public void Onclick_Gender(GameObject button)
	{
		view_Gender.SetActive(false);
		view_Look.SetActive(true);

		cam_Character.gameObject.SetActive(true);

		GameObject group_Title = ObjectFinder.Seek(view_Look, "[group_title]");
		ObjectFinder.Seek(group_Title, "lbl_Nick").GetComponent<UILabel>().text = TextConvertor.Load(1040);
		ObjectFinder.Seek(group_Title, "lbl_Town").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(1041), TextConvertor.Load(1039));

		// Gender comes from the button name: only "btn_Text_Male" gives Male, and any other button
		// gives Female.
		if (button.name.Equals("btn_Text_Male"))
		{
			UserInfoManager.m_Gender = "Male";
		}
		else
		{
			UserInfoManager.m_Gender = "Female";
		}

		// Each slider's maximum is set to its array length before Reset, so slider positions map
		// one to one onto array indices.
		m_SkinHairNumberArray = UserInfoManager.m_SkinHairNumberArray;
		slider_Hair.m_MaxValue = m_SkinHairNumberArray.Length;
		slider_Hair.Reset();

		m_SkinFaceNumberArray = UserInfoManager.m_SkinFaceNumberArray;
		slider_Face.m_MaxValue = m_SkinFaceNumberArray.Length;
		slider_Face.Reset();

		m_SkinDressNumberArray = UserInfoManager.m_SkinDressNumberArray;
		slider_Dress.m_MaxValue = m_SkinDressNumberArray.Length;
		slider_Dress.Reset();

		m_Personality = UserInfoManager.m_PersonalityArray;
		slider_Personality.m_MaxValue = m_Personality.Length;
		slider_Personality.Reset();

		// The first query counts the matching rows so the array can be sized before the second
		// query fills it.
		SQLiteQuery select = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", "key = 'animation' and type = 'personal'", false, "count(type) count");
		select.Step();
		int Count = select.GetInteger("count");

		// The size is one less than the row count because the "drag" row is skipped below; for
		// example, 5 rows with one "drag" give 4 entries.
		m_RootCharacter = new string[Count - 1];

		select = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", "key = 'animation' and type = 'personal'", false, "*");
		int i = 0;
		while (select.Step())
		{
			if (select.GetString("value").Trim() != "drag")
			{
				m_RootCharacter[i] = select.GetString("value").Trim();
				i++;
			}
		}

		skeletonRenderer.AnimationName = "stand_A";
		m_PersonalityLB.text = DBWrapper.GetPersonalityText(m_index_Personality);

		// From here on, every completed loop on the skeleton calls ChangeAnimation, which cycles
		// the preview animations.
		skeletonRenderer.state.Complete += ChangeAnimation;

		ResetChar();
		m_Lobby.NextDialogue(916);
	}

	public void ChangeAnimation(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if (m_Confirm)
		{
			m_Confirm = false;
			NickAndTownNameCheckRequest request = new NickAndTownNameCheckRequest();
			request.NickName = m_NickName;
			request.TownName = m_TownName;
			Undisposables.m_NetworkManager.SendSystemPacket<NickAndTownNameCheckRequest, NickAndTownNameCheckResponse>(request, response_NickNamelastCheckResponse);
		}
		else
		{
			// Plays the roots in order with the current personality; with 3 roots and nCount 2, it
			// plays root 2, nCount becomes 3, and it is reset to 0.
			string strAni = string.Format("{0}_{1}", m_RootCharacter[nCount], m_Personality[m_index_Personality]);
			nCount++;

			skeletonRenderer.skeleton.SetToSetupPose();
			TrackEntry TE = skeletonRenderer.state.SetAnimation(0, strAni, true);
			TE.time = 0;

			if (nCount >= m_RootCharacter.Length)
			{
				nCount = 0;
			}
		}
	}

	public void Onclick_OkLook()
	{
		// The indices are turned into skin numbers here; the personality is stored as an index,
		// not as its suffix character.
		int skinNumber_Hair = m_SkinHairNumberArray[m_index_Hair];
		int skinNumber_Face = m_SkinFaceNumberArray[m_index_Face];
		int skinNumber_Dress = m_SkinDressNumberArray[m_index_Dress];

		CharacterIdentity identity = new CharacterIdentity();
		identity.m_Personality = m_index_Personality;
		identity.m_SkinNum_Hair = skinNumber_Hair;
		identity.m_SkinNum_Face = skinNumber_Face;
		identity.m_SkinNum_Dress = skinNumber_Dress;

		identity.m_Personality = m_index_Personality;
		UserInfoManager.m_CharacterIdentity = identity;

		view_Look.SetActive(false);
		view_Nick.SetActive(true);

		m_Lobby.NextDialogue(917);

		m_Town.text = TextConvertor.Load(1039);
		m_Nick.text = TextConvertor.Load(1040);
		m_InputTown.defaultText = m_InputNick.defaultText = TextConvertor.Load(1054);

		Setting_Title(TextConvertor.Load(1040), TextConvertor.Load(1039));
	}

	public void OnChangeInput()
	{
		// Both counters show the current length out of 8, which matches the regex upper limit in
		// Onclick_OkNick.
		m_InputNickCount.text = string.Format("{0}/8", m_InputNick.value.Length);
		m_InputTownCount.text = string.Format("{0}/8", m_InputTown.value.Length);
	}

	public void ActiveInput(GameObject obj)
	{
		// The ESC handler is registered before the popup opens so that Close_InputPopup can remove
		// it on every close path.
		ESCWindowCloser.Register(gameObject, Close_InputPopup, false);

		m_NickPopup.SetActive(true);
		// An object named "Nickname" opens the name panel; any other object opens the town panel.
		if (obj.name == "Nickname")
		{
			ObjectFinder.Seek(m_NickPopup, "[pop_name]").SetActive(true);
			ObjectFinder.Seek(m_NickPopup, "[pop_town]").SetActive(false);
		}
		else
		{
			ObjectFinder.Seek(m_NickPopup, "[pop_name]").SetActive(false);
			ObjectFinder.Seek(m_NickPopup, "[pop_town]").SetActive(true);
		}
	}

	public void Close_InputPopup()
	{
		ESCWindowCloser.Remove(Close_InputPopup);
		m_NickPopup.SetActive(false);
	}

	public void Confirm_Nick()
	{
		GameObject group_Title = ObjectFinder.Seek(view_Nick, "[group_title]");

		// An empty input restores the placeholder text; m_NickName is not set here and is read
		// from the input only in Onclick_OkNick.
		if (m_InputNick.value.Length > 0)
		{
			m_Nick.text = m_InputNick.value;
			ObjectFinder.Seek(group_Title, "lbl_Nick").GetComponent<UILabel>().text = m_InputNick.value;
		}
		else
		{
			m_Nick.text = TextConvertor.Load(1040);
			ObjectFinder.Seek(group_Title, "lbl_Nick").GetComponent<UILabel>().text = TextConvertor.Load(1040);
		}
		
		Close_InputPopup();
	}

	public void Confirm_Townname()
	{
		GameObject group_Title = ObjectFinder.Seek(view_Nick, "[group_title]");

		if (m_InputTown.value.Length > 0)
		{
			m_Town.text = m_InputTown.value;
			// The title label wraps the town name in the format string loaded as text 1041.
			ObjectFinder.Seek(group_Title, "lbl_Town").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(1041), m_InputTown.value);
		}
		else
		{
			m_Town.text = TextConvertor.Load(1039);
			ObjectFinder.Seek(group_Title, "lbl_Town").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(1041), TextConvertor.Load(1039));
		}

		Close_InputPopup();
	}

	void Setting_Title(string nick, string town)
	{
		GameObject group_Title = ObjectFinder.Seek(view_Nick, "[group_title]");
		ObjectFinder.Seek(group_Title, "lbl_Nick").GetComponent<UILabel>().text = nick;
		ObjectFinder.Seek(group_Title, "lbl_Town").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(1041), town);
	}

	void ResetChar()
	{
		m_index_Hair = 0;
		m_index_Face = 0;
		m_index_Dress = 0;
		m_index_Personality = 0;
		// All three parts go back to the same fixed skin name, and the preview restarts on
		// "stand_A".
		SpineHelper.SwapAvatarPart(skeletonRenderer, SpineHelper.AvatarPart.HAIR, "1_502");
		SpineHelper.SwapAvatarPart(skeletonRenderer, SpineHelper.AvatarPart.FACE, "1_502");
		SpineHelper.SwapAvatarPart(skeletonRenderer, SpineHelper.AvatarPart.DRESS, "1_502");

		skeletonRenderer.skeleton.SetToSetupPose();		
		TrackEntry TE = skeletonRenderer.state.SetAnimation(0, "stand_A", true);
		TE.time = 0;
	}

	public void Onclick_CancelLook()
	{
		// The character camera is turned off because the gender view does not show the avatar.
		cam_Character.gameObject.SetActive(false);
		view_Look.SetActive(false);
		view_Gender.SetActive(true);

		ResetChar();
		m_Lobby.NextDialogue(915);
	}

	public void Onclick_CancelNick()
	{
		// Both the inputs and the stored names are cleared, so returning to this view starts with
		// empty fields.
		m_InputTown.value = m_TownName = string.Empty;
		m_InputNick.value = m_NickName = string.Empty;

		view_Look.SetActive(true);
		view_Nick.SetActive(false);

		m_Lobby.NextDialogue(916);
	}

	public void Onclick_OkNick()
	{
		m_TownName = m_InputTown.value;
		m_NickName = m_InputNick.value;

		// Each name must be 2 to 8 characters in total, and every character must be an ASCII
		// letter, a digit or a Hangul syllable; "ab" passes, while "a" and "abc def" fail.
		Regex town_rgx = new Regex(@"^[a-zA-Z0-9가-힣]{2,8}$");
		Regex nick_rgx = new Regex(@"^[a-zA-Z0-9가-힣]{2,8}$");

		// The town is checked before the nickname, so only the first failure is reported; a name
		// that contains the placeholder text is rejected as well.
		if (town_rgx.IsMatch(m_TownName) == false || m_TownName.Contains(" ") || m_TownName.Contains(TextConvertor.Load(1039)))
		{
			List<mbox_Window_Confirm.OnEndDelegate> delegates = new List<mbox_Window_Confirm.OnEndDelegate>();
			delegates.Add(delegate { cam_Character.gameObject.SetActive(true); });
			// The character camera is switched off while the message box is shown, and the end
			// delegate switches it back on.
			cam_Character.gameObject.SetActive(false);
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(1042), delegates);
		}
		else if (nick_rgx.IsMatch(m_NickName) == false || m_NickName.Contains(" ") || m_NickName.Contains(TextConvertor.Load(1040)))
		{
			List<mbox_Window_Confirm.OnEndDelegate> delegates = new List<mbox_Window_Confirm.OnEndDelegate>();
			delegates.Add(delegate { cam_Character.gameObject.SetActive(true); });
			cam_Character.gameObject.SetActive(false);
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(1043), delegates);
		}
		else
		{
			NickAndTownNameCheckRequest request = new NickAndTownNameCheckRequest();
			request.NickName = m_NickName;
			request.TownName = m_TownName;
			Undisposables.m_NetworkManager.SendSystemPacket<NickAndTownNameCheckRequest, NickAndTownNameCheckResponse>(request, response_NickAndTownNameCheckResponse);
		}
	}

	public void response_NickAndTownNameCheckResponse(BinaryPacket<NickAndTownNameCheckResponse> packet)
	{
		// A duplicate nickname shows a message and keeps the user on the name view; otherwise only
		// the nickname is stored and the flow moves on to confirmation.
		if (packet.Data.ResultNumber == (int)NickAndTownNameCheckResponse.Result.SUCCESS)
		{
			if (packet.Data.ExistNickName == true)
			{
				List<mbox_Window_Confirm.OnEndDelegate> delegates = new List<mbox_Window_Confirm.OnEndDelegate>();
				delegates.Add(delegate { cam_Character.gameObject.SetActive(true); });
				cam_Character.gameObject.SetActive(false);
				MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(1044), delegates);
			}
			else
			{
				UserInfoManager.m_NickName = m_NickName;

				view_Nick.SetActive(false);
				view_Confirm.SetActive(true);

				SetCheckAccount();
				m_Lobby.NextDialogue(918);
			}
		}
		else
		{
			// The result is logged by its enum name; codes 6700, 6701 and 1003 each show a preset
			// message, and any other code is only logged.
			DebugHelper.Log(((NickAndTownNameCheckResponse.Result)packet.Data.ResultNumber).ToString());

			if (packet.Data.ResultNumber == 6700)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(30));
			}
			else if (packet.Data.ResultNumber == 6701)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(35));
			}
			else if(packet.Data.ResultNumber == 1003)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(23));
			}
		}
	}

	void SetCheckAccount()
	{
		// The avatar is moved for the confirmation layout; Onclick_CancelConfirm moves it back to
		// y = -80.
		skeletonRenderer.transform.localPosition = new Vector3(0f, -50f, 0f);

		SetLogIn(view_Confirm);

		string strGender = string.Empty;
		if (UserInfoManager.m_Gender == "Male")
		{
			strGender = TextConvertor.Load(1215);
		}
		else
		{
			strGender = TextConvertor.Load(1216);
		}
		// The personality label is filled from the identity stored by Onclick_OkLook, not from the
		// current index.
		ObjectFinder.Seek(view_Confirm,"lbl_Personality").GetComponent<UILabel>().text = DBWrapper.GetPersonalityText(UserInfoManager.m_CharacterIdentity.m_Personality);
		ObjectFinder.Seek(view_Confirm,"lbl_Gender").GetComponent<UILabel>().text = strGender;

		GameObject headerObject = ObjectFinder.Seek(view_Confirm, "[window_header]");
		ObjectFinder.Seek(headerObject,"lbl_Nick").GetComponent<UILabel>().text = m_NickName;
		ObjectFinder.Seek(headerObject,"lbl_Town").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(1041), m_TownName);
	}

	public void Onclick_CancelConfirm()
	{
		skeletonRenderer.transform.localPosition = new Vector3(0f, -80f, 0f);
		view_Confirm.SetActive(false);
		view_Nick.SetActive(true);

		m_Lobby.NextDialogue(917);
	}

	public void Onclick_OkConfirm()
	{
		// Nothing is sent here; the request goes out from ChangeAnimation when the current
		// animation loop completes.
		LoadingMonitor.Activate();
		m_Confirm = true;
	}

	public void response_NickNamelastCheckResponse(BinaryPacket<NickAndTownNameCheckResponse> packet)
	{
		// This second check repeats the name query right before account creation; on success it
		// builds the account request from the stored identity and names.
		if (packet.Data.ResultNumber == (int)NickAndTownNameCheckResponse.Result.SUCCESS)
		{
			if (packet.Data.ExistNickName == true)
			{
				List<mbox_Window_Confirm.OnEndDelegate> delegates = new List<mbox_Window_Confirm.OnEndDelegate>();
				delegates.Add(delegate { cam_Character.gameObject.SetActive(true); });
				cam_Character.gameObject.SetActive(false);
				MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(1044), delegates);
			}
			else
			{
				UserInfoManager.m_NickName = m_NickName;
				UserInfoManager.m_TownName = m_TownName;

				CreateAccountRequest request = new CreateAccountRequest();
				request.BenderAccountId = string.Empty;
				request.BenderAccountToken = SNSLoginInfo.m_BenderAccountToken;

				request.BenderType = SNSLoginInfo.m_BenderType;
				request.DressType = UserInfoManager.m_CharacterIdentity.m_SkinNum_Dress;
				request.FaceType = UserInfoManager.m_CharacterIdentity.m_SkinNum_Face;
				request.HairType = UserInfoManager.m_CharacterIdentity.m_SkinNum_Hair;
				// The personality is sent as the current index, cast to short.
				request.PersonalityType = (short)m_index_Personality;
				request.NickName = UserInfoManager.m_NickName;
				request.TownName = UserInfoManager.m_TownName;
				request.Comment = TextConvertor.Load(1234);
				request.LanguageNumber = (int)UserInfoManager.m_Language;

				// Any gender other than "Male" is sent as FEMALE, the same mapping used in
				// Onclick_Gender.
				if (UserInfoManager.m_Gender == "Male")
				{
					request.Gender = CharacterGender.MALE;
				}
				else
				{
					request.Gender = CharacterGender.FEMALE;
				}

				Undisposables.m_NetworkManager.SendSystemPacket<CreateAccountRequest, CreateAccountResponse>(request, response_CreateAccountResponse);
			}
		}
		else
		{
			// Only codes 6700 and 1003 show a message here; other failure codes are only logged.
			DebugHelper.Log(((NickAndTownNameCheckResponse.Result)packet.Data.ResultNumber).ToString());

			if (packet.Data.ResultNumber == 6700)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(30));
			}
			else if(packet.Data.ResultNumber == 1003)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(23));
			}
		}
	}

	public void response_CreateAccountResponse(BinaryPacket<CreateAccountResponse> packet)
	{
		if (packet.Data.ResultNumber == (int)CreateAccountResponse.Result.SUCCESS)
		{
			// The user key and UUID are joined as "key/uuid" and written encrypted under the
			// persistent data path, and the service serial is written to a separate file.
			string strToken = string.Format("{0}/{1}", packet.Data.UserKey, packet.Data.UUID);
			Cryptonizer.Encrypt(strToken, Application.persistentDataPath, "LoginStuff.enc", "useruuid");
			
			string strSerial = string.Format("{0}", packet.Data.ServiceSerial);
			Cryptonizer.Encrypt(strSerial, Application.persistentDataPath, "ServiceSerial.enc", "serialse");
			
			CreateAccountResponse temp1 = packet.Data;

			SNSLoginInfo.m_UserKey = temp1.UserKey.ToString();

			// Terms agreement is sent only after the account exists, since the request needs the
			// new user key and UUID.
			AccountAgreeTermsRequest request = new AccountAgreeTermsRequest();
			request.UserKey = packet.Data.UserKey;
			request.AccountUUID = packet.Data.UUID;
			request.AgreeTermsVersion = UserInfoManager.m_AgreeNum;
			Undisposables.m_NetworkManager.SendSystemPacket<AccountAgreeTermsRequest, AccountAgreeTermsResponse>(request, response_AccountAgreeTermsResponse);
		}
		else
		{
			// On failure the loading monitor is closed, the result name is logged, and known codes
			// are mapped to preset messages; other codes are only logged.
			LoadingMonitor.FriendDeactivate();
			DebugHelper.Log(((CreateAccountResponse.Result)packet.Data.ResultNumber).ToString());

			if (packet.Data.ResultNumber == 701)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(27));
			}
			else if (packet.Data.ResultNumber == 1003)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(23));
			}
			else if (packet.Data.ResultNumber == 1005)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(31));
			}
			else if (packet.Data.ResultNumber == 5451)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(24));
			}
			else if (packet.Data.ResultNumber == 6400)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(22));
			}
			else if (packet.Data.ResultNumber == 6700)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(30));
			}
		}
	}

	public void response_AccountAgreeTermsResponse(BinaryPacket<AccountAgreeTermsResponse> packet)
	{
		if (packet.Data.ResultNumber == (int)AccountAgreeTermsResponse.Result.SUCCESS)
		{
			// On success a first-time event named "Create_Character" is reported, then the scene
			// is unblocked and gameplay loads.
			IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Create_Character");

			LoadingIndicator.UnblockScene();
			SceneManager.LoadScene("4_GamePlay");
		}
		else
		{
			DebugHelper.Log(((AccountAgreeTermsResponse.Result)packet.Data.ResultNumber).ToString());
		}
	}

	string ConvertCharacter(string str)
	{
		string strCharacter = string.Empty;
		// Single quotes are doubled so that the value cannot close the SQL string literal early.
		string escaped = str == null ? null : str.Replace("'", "''");
		SQLiteQuery sqlitequery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", string.Format("key = 'personality' and value = '{0}'", escaped), false, "*");
		sqlitequery.Step();
		// Reads the "type" column of the first matching row, then releases the query.
		strCharacter = sqlitequery.GetString("type");
		sqlitequery.Release();
		return strCharacter;
	}
	
	void ChangePersonality()
	{
		// The personality preview always uses the first root animation.
		skeletonRenderer.AnimationName = string.Format("{0}_{1}", m_RootCharacter[0], m_Personality[m_index_Personality]);
	}

	void ChangeHair ()
	{
		// Each part follows the same path: index to skin number, skin number to skin name from the
		// database, then a skin swap on the skeleton.
		int skinNumber_Hair = m_SkinHairNumberArray[m_index_Hair];
		string skinName_Hair = DBWrapper.GetSkinNameByCostumeId(SpineHelper.AvatarPart.HAIR, skinNumber_Hair);
		SpineHelper.SwapAvatarPart(skeletonRenderer, SpineHelper.AvatarPart.HAIR, skinName_Hair);
	}
	
	void ChangeFace()
	{
		int skinNumber_Face = m_SkinFaceNumberArray[m_index_Face];
		string skinName_Face = DBWrapper.GetSkinNameByCostumeId(SpineHelper.AvatarPart.FACE, skinNumber_Face);
		SpineHelper.SwapAvatarPart(skeletonRenderer, SpineHelper.AvatarPart.FACE, skinName_Face);
	}
	
	void ChangeDress()
	{
		int skinNumber_Dress = m_SkinDressNumberArray[m_index_Dress];
		string skinName_Dress = DBWrapper.GetSkinNameByCostumeId(SpineHelper.AvatarPart.DRESS, skinNumber_Dress);
		SpineHelper.SwapAvatarPart(skeletonRenderer, SpineHelper.AvatarPart.DRESS, skinName_Dress);
	}

	IEnumerator CapturePortrait()
	{
		// Unsubscribing stops ChangeAnimation from replacing the pose while the portrait is
		// captured.
		skeletonRenderer.state.Complete -= ChangeAnimation;

		skeletonRenderer.skeleton.SetToSetupPose();
		TrackEntry TE = skeletonRenderer.state.SetAnimation(0, "stand_A", true);
		TE.time = 0;
		// Update applies the new pose at once; the two yields wait until the frame has been
		// rendered before the time scale is frozen.
		skeletonRenderer.Update();

		yield return null;
		yield return new WaitForEndOfFrame();

		skeletonRenderer.timeScale = 0.0f;

		GameObject go_Avatar = ObjectFinder.Seek(GameObject.Find("Viewport"), "character");
		Vector2 characterPos = go_Avatar.transform.position;

		// The character camera renders into a 1280x720 render texture, which is read back into a
		// texture of the same size.
		Texture2D screenShot = new Texture2D(1280, 720, TextureFormat.ARGB32, false);
		RenderTexture rt = new RenderTexture(1280, 720, 24);

		cam_Character.targetTexture = rt;
		cam_Character.Render();
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, 1280, 720), 0, 0);
		screenShot.Apply();

		// Takes a 100x100 block offset from the avatar's position; an avatar at (0, 0) gives
		// pixels from (595, 410) to (694, 509).
		PortraitColors = screenShot.GetPixels((int)characterPos.x + 595, (int)characterPos.y + 410, 100, 100);

		cam_Character.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);

		view_Look.SetActive(false);
		Texture2D source = new Texture2D(100, 100);
		Texture2D PortraitMask = Resources.Load("Textures/PortraitMask_Small") as Texture2D;
		Color[] col_Mask = PortraitMask.GetPixels();
		// Copies each mask pixel's alpha onto the matching portrait pixel in row-major order,
		// index i * 100 + j, so the mask must have at least 10000 pixels.
		for (int i = 0; i < 100; i++)
		{
			for (int j = 0; j < 100; j++)
			{
				int idx = i * 100 + j;
				PortraitColors[idx].a = col_Mask[idx].a;
			}
		}
		source.SetPixels(PortraitColors);
		source.Apply();

		UserInfoManager.prop_Portrait = source;

		// The masked portrait is kept in UserInfoManager and also saved as MyPortrait.png under
		// the persistent data path.
		string cached_filaname = string.Format("{0}/{1}.png", Application.persistentDataPath, "MyPortrait");

		byte[] loaded = source.EncodeToPNG();
		File.WriteAllBytes(cached_filaname, loaded);

		NickAndTownNameCheckRequest request = new NickAndTownNameCheckRequest();
		request.NickName = m_NickName;
		request.TownName = m_TownName;
		// The avatar is moved far up before the final name check is sent with the same handler
		// used by ChangeAnimation.
		go_Avatar.transform.position = new Vector3(0.0f, 1000.0f, 0.0f);
		Undisposables.m_NetworkManager.SendSystemPacket<NickAndTownNameCheckRequest, NickAndTownNameCheckResponse>(request, response_NickNamelastCheckResponse);
	}
}
