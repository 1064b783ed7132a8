/*
 * Keeps the player's profile, currencies, level, counters and avatar lists in static fields, so
 * the whole game shares one copy. AddCoin, AddCash, UseCoin and UseCash redraw the
 * rootview_UserInfo panel found under the scene object "UI", while the prop_Coin, prop_Cash and
 * prop_Exp setters only store the value. Setting prop_Level reads the local database to reveal
 * factory open buttons, update m_MaxExp and report achievements. LevelUp then reads the rewards
 * for the level already stored and chains reward boxes. Initialize fills the skin and personality
 * arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserInfoManager
{
	public enum UserInfoType
	{
		COIN,
		CASH
	}

	public static int m_DandelionCount = 0;
	public static string m_IOSreview = string.Empty;
	public static int m_ReviewNum = 0;
	public static string m_ONEreview = string.Empty;
	public static int m_ONEReviewNum = 0;

	public static CharacterIdentity m_CharacterIdentity;

	public static string m_NickName = string.Empty;
	public static string m_TownName = string.Empty;
	public static string m_Gender = string.Empty;
	public static string m_Introduce = string.Empty;
	public static long m_UserNominationKey = 0;
	public static int m_Achievement = 0;

	public static int m_SkinTone = 2;
	/// <summary>
	/// Filled by Initialize from comma-separated lists; null before it runs.
	/// </summary>
	public static int[] m_SkinHairNumberArray;
	public static int[] m_SkinFaceNumberArray;
	public static int[] m_SkinDressNumberArray;
	/// <summary>
	/// One char per personality row: the first character of its type column.
	/// </summary>
	public static char[] m_PersonalityArray;

	private static int m_Level = 1;
	/// <summary>
	/// The setter stores the level first, so every check below works from the new m_Level.
	/// </summary>
	public static int prop_Level
	{
		get
		{
			return m_Level;
		}
		set
		{
			m_Level = value;
			// A factory's required level is read as the integer after the first four characters of
			// its level-1 condition text. Factory 4's requirement gates the whole scan: if it is
			// 5, levels up to 5 scan the factories and level 6 onward skips the scan.
			SQLiteQuery query = LocalDBManager.GetQueryResult (QueryBuilder.Style.SELECT, "BasicFactoriesConstructing", "basic_factory_id='4' and lv='1'", false, "condition");
			query.Step ();

			if (int.Parse (query.GetString ("condition").Substring (4)) >= m_Level)
			{
				GameObject T_Viewport = GameObject.Find ("Viewport");
				GameObject T_Base = ObjectFinder.Seek (T_Viewport, "Objects", "BasicFactories");

				BasicFactory[] T_F = T_Base.transform.GetComponentsInChildren<BasicFactory> ();

				// Index i pairs with basic_factory_id i+1 and the child BasicFactory_{i+1}, so the
				// component order has to follow the ids. At level 3, an unopened factory that
				// needs level 2 gets its Btn_Open shown, while one that needs level 4 stays
				// hidden.
				for (int i = 0; i<T_F.Length; ++i)
				{
					query = LocalDBManager.GetQueryResult (QueryBuilder.Style.SELECT, "BasicFactoriesConstructing", string.Format ("basic_factory_id='{0}' and lv='1'", i+1), false, "condition");
					query.Step ();
					if (int.Parse (query.GetString ("condition").Substring (4)) <= m_Level && !T_F [i].GetComponent<BasicFactory> ().m_FactoryOpen)
					{
						ObjectFinder.Seek (T_Base, string.Format ("BasicFactory_{0}", i + 1), "Btn_Open").SetActive (true);
					}
				}
			}

			// m_MaxExp becomes the exp of the next level, so setting level 3 reads the level-4
			// row. When no next row exists, Step returns false and m_MaxExp keeps its old value.
			SQLiteQuery levelQuery = LocalDBManager.GetQueryResult (QueryBuilder.Style.SELECT, "PlayerLevel",
			                                       string.Format ("level={0}", m_Level + 1), false, "exp");

			if (levelQuery.Step ())
			{
				m_MaxExp = levelQuery.GetInteger ("exp");
				levelQuery.Release ();
			}

			query.Release ();

            if (SNSLoginInfo.m_BenderType== VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT)
            {
                // The top level comes from the highest row. The midpoint uses integer division, so
                // with a top level of 31, the intermediate achievement is reported at level 15 and
                // the expert one at 31.
                levelQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "PlayerLevel",
                                                       "1=1 order by level desc limit 1", false, "*");

                levelQuery.Step();
                int maxLevel = levelQuery.GetInteger("level");
                levelQuery.Release();
                if (m_Level == maxLevel / 2)
                {
                    Social.ReportProgress("achievement_intermediate_town_manager", 100.0f, null);
                }
                else if (m_Level == maxLevel)
                {
                    // 전문 마을 경영인
                    Social.ReportProgress("achievement_expert_town_manager", 100.0f, null);
                }
            }

		}
	}

	public static VELROVIK.LanguageTypes m_Language;

	private static int m_Exp = 0;
	public static int m_MaxExp = 0;

	public static int m_Picker = 15;
	public static int m_Cash = 100;
	public static int m_Coin = 1000;

	public static long m_UserKey = 0;
	public static string m_SNSType = "Guest";

	public static bool m_AgreeTerms = false;
	public static int m_AgreeNum = 1000;

	public static long m_TreasureCount = 0;
	public static long m_DecoBuyCount = 0;
	public static long m_WanderQuestCount = 0;
	public static long m_FriendGuestBookCount = 0;
	public static long m_FriendHelpCount = 0;

	public static Texture2D m_Portrait = null;
	public static List<HouseInfo> m_MandList = new List<HouseInfo> ();
	public static List<HouseInfo> m_NewMandList = new List<HouseInfo> ();

	/// <summary>
	/// Unlike AddCoin and UseCoin, this setter does not redraw the panel; a caller that needs the
	/// UI updated has to call Refresh.
	/// </summary>
	public static int prop_Coin
	{
		get
		{
			return m_Coin;
		}
		set
		{
			m_Coin = value;
		}
	}

	public static int prop_Cash
	{
		get
		{
			return m_Cash;
		}
		set
		{
			m_Cash = value;
		}
	}

	public static int prop_Exp
	{
		get
		{
			return m_Exp;
		}
		set
		{
			m_Exp = value;
		}
	}

	public static int prop_Picker
	{
		get
		{
			return m_Picker;
		}
		set
		{
			m_Picker = value;
			// Unlike the other setters, this one redraws the user info panel at once, so the UI
			// object must exist when the value is set.
			ObjectFinder.Seek (GameObject.Find ("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo> ().Refresh ();
		}
	}

	public static Texture2D prop_Portrait
	{
		get
		{
			return m_Portrait;
		}
		set
		{
			m_Portrait = value;
		}
	}

	public static bool m_Init = false;

	/// <summary>
	/// Each skinlist value is a comma-separated list, so "1,2,5" becomes {1,2,5}. An empty item,
	/// such as one from a trailing comma, makes int.Parse throw.
	/// </summary>
	public static void Initialize ()
	{
		Debug.Log ("------- UserInfoManager Initialized -------");

		SQLiteQuery query;
		//여자머리 번호리스트
		query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", "key='skinlist' and type='hair'", false, "value");
		query.Step ();
		string[] hairarrstr = query.GetString ("value").Split (',');
		m_SkinHairNumberArray = System.Array.ConvertAll (hairarrstr, int.Parse);

        //여자 얼굴 스킨리스트
        query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", "key='skinlist' and type='face'", false, "value");
		query.Step ();
		string[] facearrstr = query.GetString ("value").Split (',');
		m_SkinFaceNumberArray = System.Array.ConvertAll (facearrstr, int.Parse);

        //여자 드레스 스킨리스트
        query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", "key='skinlist' and type='dress'", false, "value");
		query.Step ();
		string[] dressarrstr = query.GetString ("value").Split (',');
		m_SkinDressNumberArray = System.Array.ConvertAll (dressarrstr, int.Parse);

		// The rows are counted first to size the array and then read with the same filter, so j
		// stops at PersonalityCount.
		query = LocalDBManager.GetQueryResult (QueryBuilder.Style.SELECT, "AvatarCombination", "key = 'personality'", false, "count(type) count");
		query.Step ();
		int PersonalityCount = query.GetInteger ("count");

		m_PersonalityArray = new char[PersonalityCount];

		query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", "key = 'personality'", false, "*");
		int j = 0;
		while(query.Step())
		{
			// Indexing [0] takes the first character, so an empty type value would throw.
			m_PersonalityArray[j] = query.GetString ("type")[0];
			j++;
		}
		query.Release ();
	}

	/// <summary>
	/// Redraws both the user info panel and the cash shop's star coin display.
	/// </summary>
	public static void Refresh ()
	{
		ObjectFinder.Seek (GameObject.Find ("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo> ().Refresh ();
		ObjectFinder.Seek (GameObject.Find ("UI"), "rootview_Cashshop").GetComponent<rootview_Cashshop> ().RefreshStarCoin ();
	}

	public static void WiggleBagUI ()
	{
		ObjectFinder.Seek (GameObject.Find ("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo> ().WiggleBagUI ();
	}

	public static void AddCoin (int arg_Coin)
	{
		m_Coin += arg_Coin;
		ObjectFinder.Seek (GameObject.Find ("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo> ().Refresh ();
	}

	public static void AddCash (int arg_Cash)
	{
		m_Cash += arg_Cash;
		ObjectFinder.Seek (GameObject.Find ("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo> ().Refresh ();
	}

	/// <summary>
	/// Changes nothing and returns false when the balance is short. The exact balance may be spent:
	/// with 1000 coins, UseCoin(1200) fails and UseCoin(1000) leaves 0.
	/// </summary>
	public static bool UseCoin (int arg_Coin)
	{
		if (m_Coin < arg_Coin)
		{
			return false;
		}
		else
		{
			m_Coin -= arg_Coin;
			ObjectFinder.Seek (GameObject.Find ("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo> ().Refresh ();
			return true;
		}
	}

	/// <summary>
	/// Same rule as UseCoin, applied to cash.
	/// </summary>
	public static bool UseCash (int arg_Cash)
	{
		if (m_Cash < arg_Cash)
		{
			return false;
		}
		else
		{
			m_Cash -= arg_Cash;
			ObjectFinder.Seek (GameObject.Find ("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo> ().Refresh ();
			return true;
		}
	}

	/// <summary>
	/// arg_Condition must hold a boxed int, because unboxing another type such as a long throws
	/// InvalidCastException.
	/// </summary>
	public static bool CheckCondition (UserInfoManager.UserInfoType arg_Type, object arg_Condition)
	{
		switch (arg_Type)
		{
		case UserInfoManager.UserInfoType.COIN:
			if (m_Coin >= (int)arg_Condition)
			{
				return true;
			}
			break;
		case UserInfoManager.UserInfoType.CASH:
			if (m_Cash >= (int)arg_Condition)
			{
				return true;
			}
			break;
		}

		return false;
	}

	/// <summary>
	/// Reads the rewards for the level already stored in prop_Level, so the level has to be set
	/// before this call.
	/// </summary>
	public static void LevelUp ()
	{
		Debug.Log ("LEVELUP");
		ESCWindowCloser.Clear ();
		var AudioManager = GameObject.Find ("AudioManager").GetComponent<AudioManager> ();
		AudioManager.PlayFX("8_FXS_ui_levelup");

		VFXManager.PlayFXUI (VFXType.USER_LEVELUP, Vector2.zero);

		SQLiteQuery query = LocalDBManager.GetQueryResult (QueryBuilder.Style.SELECT, "PlayerLevel", "level = " + prop_Level,
		                                                   false, "level_up_reward_coin", "level_up_reward_cash");

		query.Step ();
		int coin = query.GetInteger ("level_up_reward_coin");
		int cash = query.GetInteger ("level_up_reward_cash");
		query.Release ();

		// With a coin reward, the coin box's delegate shows the cash box if there is cash and
		// otherwise calls UserLevelUp. With only a cash reward, RewardCash's own delegate calls
		// UserLevelUp.
		if (coin > 0)
		{
			var MessageBoxReward = MessageBoxManager.ShowRewardBox ();
			MessageBoxReward.SetReward (VELROVIK.RewardTypes.CURRENCY, 1, coin);
			MessageBoxReward.SetTitle (string.Format(TextConvertor.Load(26), m_Level), m_NickName, true);
			MessageBoxReward.SetContents (TextConvertor.Load(25), TextConvertor.Load(27));
			MessageBoxReward.SetDelegate (delegate () {
				if (cash > 0)
					RewardCash (cash);
				else
					LevelupContentsManager.UserLevelUp (prop_Level);
			});
		}
		else
			if (cash > 0)
				RewardCash (cash);

		// Runs right after the reward boxes are set up; it does not wait for their delegates.
		model_NormalQuest.AcceptQuest (false);
	}

	// 재화 체크
	public static bool CheckCurrencyEnough (CostType arg_Type, int arg_Cost)
	{
		// Any CostType other than CASH is checked against coins. On a shortfall, this shows a
		// confirm box and returns false at once; the first delegate opens the cash shop on the
		// matching STAR or COIN tab, and the second does nothing.
		if (arg_Type == CostType.CASH ? m_Cash < arg_Cost : m_Coin < arg_Cost)
		{
			List<mbox_Window_Confirm.OnEndDelegate> T_Del = new List<mbox_Window_Confirm.OnEndDelegate>();
			T_Del.Add(delegate () {
				// 캐쉬상점 얼럿
				rootview_Cashshop T_Cashshop = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Cashshop").GetComponent<rootview_Cashshop>();
				
				T_Cashshop.ChangeTab(arg_Type == CostType.CASH ? CashCategory.STAR : CashCategory.COIN, 0);
				T_Cashshop.Show();
			});
			T_Del.Add(delegate () {
			});
			MessageBoxManager.ShowMessageBox (MessageBoxManager.Type.CONFIRM, arg_Type == CostType.CASH ? TextConvertor.Load(38) : TextConvertor.Load(24), T_Del);
			return false;
		}

		return true;
	}

	private static void RewardCash (int arg_Cash)
	{
		// Uses the same title and texts as the coin box; its delegate ends the LevelUp chain by
		// calling UserLevelUp.
		var MessageBoxReward = MessageBoxManager.ShowRewardBox ();
		MessageBoxReward.SetReward (VELROVIK.RewardTypes.CURRENCY, 2, arg_Cash);
		MessageBoxReward.SetTitle (string.Format(TextConvertor.Load(26), m_Level), m_NickName, true);
		MessageBoxReward.SetContents (TextConvertor.Load(25), TextConvertor.Load(27));
		MessageBoxReward.SetDelegate (delegate () {
			LevelupContentsManager.UserLevelUp (prop_Level);
		});
	}

}
