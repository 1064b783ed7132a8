/*
 * Fills in and shows a popup card with a friend's avatar, level, name, title, town, gender,
 * personality and comment. Both OpenFriendDetail overloads do the same work for their own list
 * type. Each caches the labels on first use, registers CloseFriendDetail with ESCWindowCloser,
 * builds a CharacterIdentity for the Spine avatar and writes the labels before activating the
 * popup. The avatar sits under a separate VirtualUI object, so SetAvatar switches its parent on
 * and CloseFriendDetail switches it off again.
 */
using UnityEngine;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using Spine;
using Spine.Unity;

public class view_detailfriend : MonoBehaviour 
{
	private SkeletonAnimation m_Avatar;
	private UILabel m_Level;
	private UILabel m_NickName;
	private UILabel m_Achievement;
	private UILabel m_TownName;
	private UILabel m_Gender;
	private UILabel m_Personality;
	private UILabel m_Comment;

	/// <summary>
	/// Set on the first open so that Init's hierarchy lookups run only once.
	/// </summary>
	bool m_Init = false;

	void Init()
	{
		// The avatar lives outside this popup, under VirtualUI, which is why closing hides its
		// parent separately.
		m_Avatar = ObjectFinder.Seek(GameObject.Find("VirtualUI"), new string[]{"vui_UserWindow",  "Character"}).GetComponent<SkeletonAnimation> ();

		GameObject group = ObjectFinder.Seek(this.gameObject, "[view_idCard]");

		m_Level = ObjectFinder.Seek(group, new string[]{"[group_basic_info]", "[level]", "lbl_value"}).GetComponent<UILabel> ();
		m_NickName = ObjectFinder.Seek(group, new string[]{"[group_basic_info]", "lbl_name"}).GetComponent<UILabel> ();
		m_Achievement = ObjectFinder.Seek(group, new string[]{"[group_basic_info]", "lbl_title"}).GetComponent<UILabel> ();
		m_TownName = ObjectFinder.Seek(group, new string[]{"[group_detail_info]", "[info_town]", "[value]", "Label"}).GetComponent<UILabel> ();
		m_Gender = ObjectFinder.Seek(group, new string[]{"[group_detail_info]", "[info_gender]", "[value]", "Label"}).GetComponent<UILabel> ();
		m_Personality = ObjectFinder.Seek(group, new string[]{"[group_detail_info]", "[info_personality]", "[value]", "Label"}).GetComponent<UILabel> ();
		m_Comment = ObjectFinder.Seek(group, new string[]{"[group_detail_info]", "[info_introduce]", "lbl_value"}).GetComponent<UILabel> ();
	}

	public void OpenFriendDetail(UserFriendMyFriendList list)
	{
		if(!m_Init)
		{
			m_Init = true;
			Init();
		}

		// Each open moves the avatar to the same fixed spot for this card.
		m_Avatar.transform.localPosition = new Vector3(-200f, -40f, 0f);


		// Lets the back key close the popup. CloseFriendDetail removes this registration again.
		ESCWindowCloser.Register(this.gameObject, CloseFriendDetail, false);

		CharacterIdentity	character 		= new CharacterIdentity();
		character.m_Personality 			= list.Personality;
		character.m_SkinNum_Dress 			= list.AvataDress;
		character.m_SkinNum_Face 			= list.AvataFace;
		character.m_SkinNum_Hair 			= list.AvataHair;
		character.m_SkinNum_Glasses 		= list.AvataAccessory;
		character.m_SkinNum_Hat 			= list.AvataHat;
		character.m_SkinNum_Weapon 			= list.AvataGear;


		SetAvatar(character);

		// The level label is text entry 1204 followed directly by the level number.
		m_Level.text = 	string.Format("{0}{1}", TextConvertor.Load(1204), list.UserLevel );
		m_NickName.text = list.NickName;

		// With no chosen achievement, text 55 is shown when FriendUserKey is 0 and text 54
		// otherwise. A chosen achievement is read from the title column of its AchievementList
		// row.
		if(list.AchievementChoice == 0)
		{
			if(list.FriendUserKey == 0)
			{
				m_Achievement.text = TextConvertor.Load(55);
			}
			else
			{	
				m_Achievement.text = TextConvertor.Load(54);
			}
		}
		else
		{
			SQLiteQuery qr;
			qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AchievementList", string.Format("uid={0}", list.AchievementChoice) , false, "*");
			qr.Step();
			m_Achievement.text = qr.GetString("title");
			// The query is released once the title has been read.
			qr.Release();
		}

		m_TownName.text = list.TownName;


		if(list.Gender == 1)
		{
			m_Gender.text = TextConvertor.Load(1215);
		}
		else
		{
			m_Gender.text = TextConvertor.Load(1216);
		}

		m_Personality.text = DBWrapper.GetPersonalityText(list.Personality);

		m_Comment.text = list.Comment;

		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Runs the same steps as the other overload, for a UserFriendSearchList entry.
	/// </summary>
	public void OpenFriendDetail(UserFriendSearchList list)
	{

		if(!m_Init)
		{
			m_Init = true;
			Init();
		}
		
		m_Avatar.transform.localPosition = new Vector3(-200f, -40f, 0f);
		
		
		ESCWindowCloser.Register(this.gameObject, CloseFriendDetail, false);
		
		CharacterIdentity	character 		= new CharacterIdentity();
		character.m_Personality 			= list.Personality;
		character.m_SkinNum_Dress 			= list.AvataDress;
		character.m_SkinNum_Face 			= list.AvataFace;
		character.m_SkinNum_Hair 			= list.AvataHair;
		character.m_SkinNum_Glasses 		= list.AvataAccessory;
		character.m_SkinNum_Hat 			= list.AvataHat;
		character.m_SkinNum_Weapon 			= list.AvataGear;
		
		
		SetAvatar(character);
		
		m_Level.text = 	string.Format("{0}{1}", TextConvertor.Load(1204), list.UserLevel );
		m_NickName.text = list.NickName;
		
		if(list.AchievementChoice == 0)
		{
			if(list.FriendUserKey == 0)
			{
				m_Achievement.text = TextConvertor.Load(55);
			}
			else
			{	
				m_Achievement.text = TextConvertor.Load(54);
			}
		}
		else
		{
			SQLiteQuery qr;
			qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AchievementList", string.Format("uid={0}", list.AchievementChoice) , false, "*");
			qr.Step();
			m_Achievement.text = qr.GetString("title");
			qr.Release();
		}

		m_TownName.text = list.TownName;

		
		if(list.Gender == 1)
		{
			m_Gender.text = TextConvertor.Load(1215);
		}
		else
		{
			m_Gender.text = TextConvertor.Load(1216);
		}
		
		m_Personality.text = DBWrapper.GetPersonalityText(list.Personality);

		m_Comment.text = list.Comment;
		
		this.gameObject.SetActive(true);
	}

	public void CloseFriendDetail()
	{
		ESCWindowCloser.Remove(CloseFriendDetail);

		m_Avatar.transform.parent.gameObject.SetActive(false);
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Re-activates the avatar's parent after a previous close, then starts the animation before
	/// applying the skins and hiding the MANDRAKE part.
	/// </summary>
	void SetAvatar(CharacterIdentity avatarData)
	{
		if(!m_Avatar.transform.parent.gameObject.activeSelf)
			m_Avatar.transform.parent.gameObject.SetActive(true);

		SetAnimation( avatarData.m_Personality, avatarData.m_SkinNum_Weapon );
		
		SpineHelper.SetAvatarFromData( m_Avatar, avatarData );
		SpineHelper.DisablePart( m_Avatar, SpineHelper.AvatarPart.MANDRAKE );
	}
	
	/// <summary>
	/// Armed avatars loop stand_ plus the weapon type from dbwrapper_Costume. Unarmed avatars loop
	/// happy_ plus the entry at the personality index in UserInfoManager.m_PersonalityArray.
	/// </summary>
	void SetAnimation(int personality, int  arg_Weapon)
	{
		string animation = null;
		
		if( arg_Weapon > 0 )
		{
			animation = string.Format("stand_{0}", dbwrapper_Costume.GetWeaponType(arg_Weapon));
		}
		else
		{
			animation = string.Format("happy_{0}", UserInfoManager.m_PersonalityArray[personality]);
		}
		
		// Resetting to the setup pose clears bone positions left by the previous animation.
		// Setting time to 0 starts the new loop on track 0 from its first frame.
		m_Avatar.skeleton.SetToSetupPose();
		TrackEntry track = m_Avatar.state.SetAnimation(0, animation, true);
		track.time = 0.0f;
	}

}
