/*
 * Loads achievement definitions from the local AchievementList table into m_Data and checks them
 * against the player's counters to show or hide a "new" badge on the menu bar. Awake finds the
 * badge, SettingData fills the list, and IsNew then walks the list. IsNew reads
 * m_AchievementCompleteBitList without a null check, so that list must be assigned before IsNew is
 * called. Satisfy_Conditions does the per-achievement test and can also write progress text into a
 * label. OnClick_ChangeScene switches the music and loads another scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using UnityEngine.SocialPlatforms;
using SyleRen;
using CharacterController2D;
using VELROVIK;
using static FOMClientPacketDataSerializerResponse;
using ShareDef;
using ShareDef.CityRoom;
using ShareDef.CityRoom.Server;

public class rootview_Methods : MonoBehaviour
{
	[HideInInspector] public bool m_Push;
	[HideInInspector] public List<BenderTypes> m_OptionBenderTypes;
	[HideInInspector] public List<VELROVIK.ShareDataFormat.UserCoolDownSlotData> m_CoolDownSlotData;

	///
	/// 업적 관련
	///
	[HideInInspector] public GameObject m_MenuBarNew;
	/// <summary>
	/// Filled by SettingData. An entry's uid minus one is its bit index in
	/// m_AchievementCompleteBitList.
	/// </summary>
	[HideInInspector] public List<rootview_Achievement.AChieve> m_Data;
	/// <summary>
	/// Bit i set means the achievement with uid i+1 is already complete, so IsNew skips it.
	/// </summary>
	[HideInInspector] public BitList m_AchievementCompleteBitList;
	
	
	
	void Awake()
	{
		MakeCity_Friend _MakeCity_Friend = ObjectFinder.Seek(GameObject.Find("Undisposables"), new string[] { "MakeCity_Friend" }).GetComponent<MakeCity_Friend>();
		
		// When m_FriendInvite is true the badge is never looked up and stays null, so IsNew never
		// shows or hides it.
		if(!_MakeCity_Friend.m_FriendInvite)
		{
			m_MenuBarNew = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_MenuBar", "view_UserTown", "[group_left]", "[btn_achieve]", "lbl_Badge" }) as GameObject;
		}
	}
	
	
	
	public void SettingData()
	{
		///
		///Data가 NULL일 경우 할당해준다.
		///
		if( m_Data == null)
			m_Data = new List<rootview_Achievement.AChieve>();

		SQLiteQuery _Query;

		///
		///업적DB에서 값을 가져와 m_Data 리스트에 넣어준다.
		///
		_Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AchievementList", "1=1", false, new string[]{ "count(uid) count"});
		_Query.Step();
		
		// Rows are fetched one at a time by uid 1 up to the row count, so the table's uids must
		// run exactly from 1 to count with no gaps.
		for(int j =0; j < _Query.GetInteger("count"); j++)
		{
			SQLiteQuery _RowQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AchievementList", string.Format( "uid={0}", j+1 ), false, new string[]{ "*"});
			_RowQuery.Step();

			rootview_Achievement.AChieve _AChieve = new rootview_Achievement.AChieve( );
			
			_AChieve.uid					= _RowQuery.GetInteger("uid");
			_AChieve.sorting				= _RowQuery.GetInteger("sorting");
			_AChieve.title					= _RowQuery.GetString("title").Trim();
			_AChieve.desc					= _RowQuery.GetString("desc").Trim();
			// A NULL current becomes an empty string, which makes Satisfy_Conditions hide the
			// progress label.
			if(!_RowQuery.IsNULL("current"))
			{
				_AChieve.current				= _RowQuery.GetString("current").Trim();
			}
			else
			{
				_AChieve.current				= string.Empty;
			}
			_AChieve.category				= _RowQuery.GetString("category").Trim();
			_AChieve.condition_complete		= _RowQuery.GetString("condition_complete_1").Trim();
			_AChieve.reward_item			= _RowQuery.GetString("reward_item").Trim();
			
			m_Data.Add( _AChieve );
			_AChieve = null;
			_RowQuery.Release();
		}
		_Query.Release();
	}



	/// <summary>
	/// With str null every achievement is checked. Otherwise only categories containing str as a
	/// substring are checked, so "ecoP" matches all four eco point categories. The badge is hidden
	/// first and shown again only if some incomplete achievement is met.
	/// </summary>
	public void IsNew(string str = null)
	{
		if(m_MenuBarNew != null)
			m_MenuBarNew.SetActive(false);
		
		bool isNew = false;
		for(int i = 0; i < m_Data.Count; i++)
		{
			if(str == null)
			{
				if(!m_AchievementCompleteBitList.IsEnable(m_Data[i].uid -1))
				{
					if(Satisfy_Conditions(m_Data[i]))
					{
						// Sets the entry's get flag and isNew together. get is never reset to
						// false here.
						isNew = m_Data[i].get =true;
					}
				}
			}
			else
			{
				if(m_Data[i].category.Contains(str))
				{
					if(!m_AchievementCompleteBitList.IsEnable(m_Data[i].uid -1))
					{
						if(Satisfy_Conditions(m_Data[i]))
						{
							isNew = m_Data[i].get =true;
						}
					}
				}
			}
		}

		if (isNew)
		{
			if(m_MenuBarNew != null)
			{
				Debug.Log("----------- Active Achievement New ----------");
				m_MenuBarNew.SetActive(true);
			}
		}
	}



	///
	///업적 완료 조건 체크
	///
    public bool Satisfy_Conditions(rootview_Achievement.AChieve val, GameObject obj = null)
    {
        
        // For a condition of "a(b(7),3)", the comma split gives "3)", and dropping the last
        // character leaves rv = 3.
        string[] _header1 = val.condition_complete.Split(',');
        string _body1 = _header1[1].Substring(0, _header1[1].Length - 1);
        int rv = int.Parse(_body1);
		bool enable = false;
		int cur = 0;
		EcoInfo pInfo = null;
		
		switch(val.category)
		{
		// Counts owned mandrakes whose Houses row has mandrake_class 1. The have_mand_R case below
		// counts class 2 the same way.
		case "have_mand_N":
			for (int i = 0; i < UserInfoManager.m_MandList.Count; i++)
			{
				SQLiteQuery _Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format( "uid={0}", UserInfoManager.m_MandList[i].HouseId ), false, new string[]{ "*"});
				_Query.Step();
				if(_Query.GetInteger("mandrake_class") == 1)
					cur++;
				_Query.Release();
			}
			if(rv <= cur)
				enable = true;
			break;
		case "have_mand_R":
			for (int i = 0; i < UserInfoManager.m_MandList.Count; i++)
			{
				SQLiteQuery _Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format( "uid={0}", UserInfoManager.m_MandList[i].HouseId ), false, new string[]{ "*"});
				_Query.Step();
				if(_Query.GetInteger("mandrake_class") == 2)
					cur++;
				_Query.Release();
			}
			if(rv <= cur)
				enable = true;
			break;
		case "treasure":	
			if(rv <= UserInfoManager.m_TreasureCount)
				enable = true;
			cur = (int)UserInfoManager.m_TreasureCount;
			break;
		case "ecoP_sun":
			pInfo = EcoPointManager.GetEcoPointByUid((int)EcoPointManager.Types.SUN);
			if(rv <= pInfo.m_Amount)
				enable = true;
			cur = pInfo.m_Amount;
			break;
		case "ecoP_moon":
			pInfo = EcoPointManager.GetEcoPointByUid((int)EcoPointManager.Types.MOON);
			if(rv <= pInfo.m_Amount)
				enable = true;
			cur = pInfo.m_Amount;
			break;
		case "ecoP_cloud":
			pInfo = EcoPointManager.GetEcoPointByUid((int)EcoPointManager.Types.CLOUD);
			if(rv <= pInfo.m_Amount)
				enable = true;
			cur = pInfo.m_Amount;
			break;
		case "ecoP_land":
			pInfo = EcoPointManager.GetEcoPointByUid((int)EcoPointManager.Types.LAND);
			if(rv <= pInfo.m_Amount)
				enable = true;
			cur = pInfo.m_Amount;
			break;
		case "lv_mand":
			// cur starts at 1, so the label shows 1 when no mandrake has the house id.
			cur = 1;
			// Reuses the same example "a(b(7),3)": splitting on '(' gives "7),3)" as the third
			// piece, so housetype = 7 while rv stays 3.
			_header1 = val.condition_complete.Split('(');
			_header1 = _header1[2].Split(')');
			int housetype = int.Parse(_header1[0]);

			for (int i = 0; i < UserInfoManager.m_MandList.Count; i++)
			{
				if(UserInfoManager.m_MandList[i].HouseId == housetype)
				{
					cur = UserInfoManager.m_MandList[i].Level;
					if(rv <= UserInfoManager.m_MandList[i].Level)
					{
						enable = true;
						// Stops at the first matching mandrake whose level reaches rv. Otherwise
						// cur keeps the level of the last match.
						break;
					}
				}
			}
			break;
		case "etc_deco":
			if(rv <= UserInfoManager.m_DecoBuyCount)
				enable = true;
			cur = (int)UserInfoManager.m_DecoBuyCount;
			break;
		case "etc_wanderer":
			if(rv <= UserInfoManager.m_WanderQuestCount)
				enable = true;
			cur = (int)UserInfoManager.m_WanderQuestCount;
			break;
		case "etc_guestbook":
			if(rv <= UserInfoManager.m_FriendGuestBookCount)
				enable = true;
			cur = (int)UserInfoManager.m_FriendGuestBookCount;
			break;
		case "etc_friendhelp":
			if(rv <= UserInfoManager.m_FriendHelpCount)
				enable = true;
			cur = (int)UserInfoManager.m_FriendHelpCount;
			break;
		// An unknown category leaves enable false and cur 0.
		default:break;
        }

		if(obj != null)
		{
			if(val.current == string.Empty)
			{
				obj.SetActive(false);
			}
			else
			{
				// current is a format string, and cur fills its {0} placeholder.
				obj.GetComponent<UILabel>().text = string.Format(val.current, cur);
			}
		}

		if(pInfo!=null)
			pInfo = null;
		
		if(_header1 != null)
			_header1 = null;
		if(_body1 != null)
			_body1 = null;


		return enable;
    }

	/// <summary>
	/// Clears the ESC window stack, lets the city touch handler exit the game scene, and starts the
	/// adventure BGM before loading the scene by name.
	/// </summary>
	public void OnClick_ChangeScene(string sceneName)
	{
		ESCWindowCloser.MakeEmpty();
		ObjectFinder.Seek(GameObject.Find("Tools"), new string[]{ "GlobalTouchEventHandler" }).GetComponent<globaltouchenvethandler_City>().ExitGameScene();

		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayBGM(AudioManager.THEMA.ADVENTURE, false);
		Debug.Log("sceneName = " + sceneName);
		UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
	}
}
