/*
 * Loads the client's tuning values from a local SQLite database into static fields so that other
 * code can read them without running queries. Initialize runs one SELECT for each setting. A
 * Versions row gives contents_version, gamesettings rows matched on name give the value column,
 * and an ActiveContents row decides whether the dandelion values are read. Each value is kept as
 * text, parsed as a number, turned into a bool by comparing it with "y", or converted by
 * TimeToString.StringToSec. The fields hold only their type defaults until Initialize has
 * returned.
 */
using UnityEngine;
using System.Globalization;

public class GameSettings
{
	/// <summary>
	/// Becomes true only as the last statement of Initialize. If a query or parse throws partway,
	/// the flag stays false and the next call reloads everything from the start. Fields assigned
	/// before the throw keep their new values in the meantime.
	/// </summary>
	public static bool Initialized = false;
	/// <summary>
	/// Read with GetInteger from the Versions table, unlike the gamesettings values, which all come
	/// back through GetString.
	/// </summary>
	public static int contents_version;
	
	/// <summary>
	/// The shop and house image times and the walk and run speeds are parsed with the invariant
	/// culture. A stored "0.5" therefore gives 0.5 even on a device whose locale uses a comma as
	/// the decimal separator.
	/// </summary>
	public static float shop_setimg_change_time;
	public static float house_ecoimg_change_time;
	public static float user_pick_speed;
	public static float user_drop_speed;
	public static float user_walk_speed;
	public static float user_run_speed;

	/// <summary>
	/// Parsed with double.Parse and the invariant culture, so a rate such as "0.25" keeps its
	/// fraction instead of being rounded to a whole number.
	/// </summary>
	public static double desirability_quest_coin_value_per_second;
	public static double desirability_quest_exp_value_per_second;
	public static double desirability_quest_desire_value_per_second;

	/// <summary>
	/// Each interval holds the integer that TimeToString.StringToSec returns for the stored text.
	/// The stored text must be in whatever form that helper accepts.
	/// </summary>
	public static int event_treasure_update_interval;
	public static int mail_background_update_interval;
	public static int mail_action_update_interval;
	public static int merchant_update_interval;
	
	/// <summary>
	/// The friend limits and costs go through int.Parse on the value text. Text that is not an
	/// integer throws, which aborts Initialize before Initialized is set.
	/// </summary>
	public static int friend_standard_limit_count;
	public static int friend_list_limit_count;
	public static int firend_add_plus_count;
	public static int firend_add_plus_with_cash;
	public static int friend_guest_book_cost;
	/// <summary>
	/// Kept as the raw value text; any further reading of the reward is left to the code that uses
	/// this field.
	/// </summary>
	public static string friend_nomination_reward;
	
	/// <summary>
	/// The four change-with-cash settings stay as unparsed strings, so callers get the text exactly
	/// as stored in gamesettings.
	/// </summary>
	public static string change_user_name_with_cash;
	public static string change_town_name_with_cash;
	public static string change_gender_with_cash;
	public static string change_personality_with_cash;

	/// <summary>
	/// Copied verbatim from gamesettings; this class neither checks nor transforms these keys.
	/// </summary>
	public static string igaw_ios_appkey;
	public static string igaw_ios_hashkey;
	public static string nas_appkey;

	/// <summary>
	/// Kept as the unparsed value text; no conversion happens during loading.
	/// </summary>
	public static string resource_item_sell_now_time_per_cash;

	public static string ask_link;

	/// <summary>
	/// True only when the stored value is exactly "y". String.Equals compares ordinally and
	/// case-sensitively, so "Y" or "yes" gives false.
	/// </summary>
	public static bool free_star;
	public static bool point_star;
	public static bool beg_grade;

	/// <summary>
	/// Both values are copied as plain strings with no validation.
	/// </summary>
	public static string ios_url;
	public static string aos_url;

	/// <summary>
	/// Whole-number percentages read with int.Parse. Nothing here checks that they lie between 0
	/// and 100 or how they relate to each other.
	/// </summary>
	public static int dessert_normal_percent;
	public static int dessert_rare_percent;

	/// <summary>
	/// Filled only when the dandelion row of ActiveContents has active = "y". Otherwise these four
	/// keep what they held before, which is 0 on the first load.
	/// </summary>
	public static int dandelion_day_max_point;
	public static int dandelion_max_count;
	public static int dandelion_generation_time_min;
	public static int dandelion_generation_time_max;
	/// <summary>
	/// Unlike the four fields above, this one is read on every load whatever the active flag says.
	/// </summary>
	public static int dandelion_trade_point;

	/// <summary>
	/// Read in the same section as the dandelion settings but not gated by the active flag.
	/// </summary>
	public static string wep_client_id;
	public static string ios_client_id;

	public static bool sound_BGM;
	public static bool sound_FX;
	
	/// <summary>
	/// Must run before any field is read. Later calls return at once after a load that completed,
	/// so values changed in the database afterwards are not picked up in this process.
	/// </summary>
	public static void Initialize()
	{
		// Guards against a second full pass of queries once every setting has been loaded
		// successfully.
		if (Initialized)
			return;
			
		////////////////////////////////////////////////////
		// 버전 정보
		////////////////////////////////////////////////////
		var contents_versionResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Versions", string.Format("name = '{0}'", "contents_version"), false, "version");
		// Logs m_LastCalledQueryString, which at this point holds the Versions lookup just built
		// by GetQueryResult.
		Debug.Log(LocalDBManager.m_LastCalledQueryString);
		// Step moves the result onto its row before the column is read. The same GetQueryResult,
		// Step, read and Release sequence repeats for every setting below.
		contents_versionResult.Step();
		{
			contents_version = contents_versionResult.GetInteger("version");
		}
		// Released before the next query is opened, so only one result is live at a time
		// everywhere except the dandelion section further down.
		contents_versionResult.Release();
		
		
		////////////////////////////////////////////////////
		// 세팅 설정
		////////////////////////////////////////////////////
		var askLinkResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "ask_link"), false, "value");
		askLinkResult.Step();
		{
			ask_link = askLinkResult.GetString("value");
		}
		askLinkResult.Release();

		var resource_item_sell_now_time_per_cashResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "resource_item_sell_now_time_per_cash"), false, "value");
		resource_item_sell_now_time_per_cashResult.Step();
		{
			resource_item_sell_now_time_per_cash = resource_item_sell_now_time_per_cashResult.GetString("value");
		}
		resource_item_sell_now_time_per_cashResult.Release();

		var shop_setimg_change_timeResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "shop_setimg_change_time"), false, "value");
		shop_setimg_change_timeResult.Step();
		{
			// For example, a stored "2.5" becomes 2.5f here, whatever the device culture.
			shop_setimg_change_time = float.Parse(shop_setimg_change_timeResult.GetString("value"), CultureInfo.InvariantCulture);
		}
		shop_setimg_change_timeResult.Release();
		
		var house_ecoimg_change_timeResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "house_ecoimg_change_time"), false, "value");
		house_ecoimg_change_timeResult.Step();
		{
			house_ecoimg_change_time = float.Parse(house_ecoimg_change_timeResult.GetString("value"), CultureInfo.InvariantCulture);
		}
		house_ecoimg_change_timeResult.Release();
		
		var user_pick_speedResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "user_pick_speed"), false, "value");
		user_pick_speedResult.Step();
		{
			user_pick_speed = int.Parse(user_pick_speedResult.GetString("value"));
		}
		user_pick_speedResult.Release();
		
		var user_drop_speedResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "user_drop_speed"), false, "value");
		user_drop_speedResult.Step();
		{
			user_drop_speed = int.Parse(user_drop_speedResult.GetString("value"));
		}
		user_drop_speedResult.Release();
		
		var user_walk_speedResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "user_walk_speed"), false, "value");
		user_walk_speedResult.Step();
		{
			user_walk_speed = float.Parse(user_walk_speedResult.GetString("value"), CultureInfo.InvariantCulture);
		}
		user_walk_speedResult.Release();
		
		var user_run_speedResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "user_run_speed"), false, "value");
		user_run_speedResult.Step();
		{
			user_run_speed = float.Parse(user_run_speedResult.GetString("value"), CultureInfo.InvariantCulture);
		}
		user_run_speedResult.Release();

		////////////////////////////////////////////////////
		// 동적 적용 설정
		////////////////////////////////////////////////////
		var desirability_quest_coin_value_per_secondResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "desirability_quest_coin_value_per_second"), false, "value");
		desirability_quest_coin_value_per_secondResult.Step();
		{
			desirability_quest_coin_value_per_second = double.Parse(desirability_quest_coin_value_per_secondResult.GetString("value"), CultureInfo.InvariantCulture);
		}
		desirability_quest_coin_value_per_secondResult.Release();
		
		var desirability_quest_exp_value_per_secondResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "desirability_quest_exp_value_per_second"), false, "value");
		desirability_quest_exp_value_per_secondResult.Step();
		{
			desirability_quest_exp_value_per_second = double.Parse(desirability_quest_exp_value_per_secondResult.GetString("value"), CultureInfo.InvariantCulture);
		}
		desirability_quest_exp_value_per_secondResult.Release();
		
		var desirability_quest_desire_value_per_secondResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "desirability_quest_desire_value_per_second"), false, "value");
		desirability_quest_desire_value_per_secondResult.Step();
		{
			desirability_quest_desire_value_per_second = double.Parse(desirability_quest_desire_value_per_secondResult.GetString("value"), CultureInfo.InvariantCulture);
		}
		desirability_quest_desire_value_per_secondResult.Release();

		////////////////////////////////////////////////////
		// pull timer 주기
		////////////////////////////////////////////////////

		var event_treasure_update_intervalResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "event_treasure_update_interval"), false, "value");
		event_treasure_update_intervalResult.Step();
		{
			// All four intervals use the same StringToSec conversion, so they share whatever unit
			// that helper returns.
			event_treasure_update_interval = TimeToString.StringToSec(event_treasure_update_intervalResult.GetString("value"));
		}
		event_treasure_update_intervalResult.Release();

		var mail_background_update_intervallResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "mail_background_update_interval"), false, "value");
		mail_background_update_intervallResult.Step();
		{
			mail_background_update_interval = TimeToString.StringToSec(mail_background_update_intervallResult.GetString("value"));
		}
		mail_background_update_intervallResult.Release();

		var mail_action_update_intervallResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "mail_action_update_interval"), false, "value");
		mail_action_update_intervallResult.Step();
		{
			mail_action_update_interval = TimeToString.StringToSec(mail_action_update_intervallResult.GetString("value"));
		}
		mail_action_update_intervallResult.Release();

		var merchant_update_intervalResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "merchant_update_interval"), false, "value");
		merchant_update_intervalResult.Step();
		{
			merchant_update_interval = TimeToString.StringToSec(merchant_update_intervalResult.GetString("value"));
		}
		merchant_update_intervalResult.Release();
		
		//////////////////////////////////////////////
		// 캐쉬 설정
		//////////////////////////////////////////////
		
		var change_user_name_with_cashResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "change_user_name_with_cash"), false, "value");
		change_user_name_with_cashResult.Step();
		{
			change_user_name_with_cash = change_user_name_with_cashResult.GetString("value");
		}
		change_user_name_with_cashResult.Release();
		
		var change_town_name_with_cashResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "change_town_name_with_cash"), false, "value");
		change_town_name_with_cashResult.Step();
		{
			change_town_name_with_cash = change_town_name_with_cashResult.GetString("value");
		}
		change_town_name_with_cashResult.Release();
		
		var change_gender_with_cashResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "change_gender_with_cash"), false, "value");
		change_gender_with_cashResult.Step();
		{
			change_gender_with_cash = change_gender_with_cashResult.GetString("value");
		}
		change_gender_with_cashResult.Release();
		
		var change_personality_with_cashResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "change_personality_with_cash"), false, "value");
		change_personality_with_cashResult.Step();
		{
			change_personality_with_cash = change_personality_with_cashResult.GetString("value");
		}
		change_personality_with_cashResult.Release();

		//////////////////////////////////////////////
		// 친구 설정
		//////////////////////////////////////////////

		var friend_nomination_rewardResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "friend_nomination_reward"), false, "value");
		friend_nomination_rewardResult.Step();
		{
			friend_nomination_reward = friend_nomination_rewardResult.GetString("value");
		}
		friend_nomination_rewardResult.Release();

		// Numeric friend settings begin here; each value must be integer text or int.Parse throws.
		var friend_standard_limit_countResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "friend_standard_limit_count"), false, "value");
		friend_standard_limit_countResult.Step();
		{
			friend_standard_limit_count = int.Parse(friend_standard_limit_countResult.GetString("value"));
		}
		friend_standard_limit_countResult.Release();

		var friend_list_limit_countResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "friend_list_limit_count"), false, "value");
		friend_list_limit_countResult.Step();
		{
			friend_list_limit_count = int.Parse(friend_list_limit_countResult.GetString("value"));
		}
		friend_list_limit_countResult.Release();

		var firend_add_plus_countResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "firend_add_plus_count"), false, "value");
		firend_add_plus_countResult.Step();
		{
			firend_add_plus_count = int.Parse(firend_add_plus_countResult.GetString("value"));
		}
		firend_add_plus_countResult.Release();

		var firend_add_plus_with_cashResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "firend_add_plus_with_cash"), false, "value");
		firend_add_plus_with_cashResult.Step();
		{
			firend_add_plus_with_cash = int.Parse(firend_add_plus_with_cashResult.GetString("value"));
		}
		firend_add_plus_with_cashResult.Release();

		var friend_guest_book_costResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "friend_guest_book_cost"), false, "value");
		friend_guest_book_costResult.Step();
		{
			friend_guest_book_cost = int.Parse(friend_guest_book_costResult.GetString("value"));
		}
		friend_guest_book_costResult.Release();

		//////////////////////////////////////////////
		// 0.9.3 광고 관련 정보 
		//////////////////////////////////////////////


		var igaw_ios_appkeyResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "igaw_ios_appkey"), false, "value");
		igaw_ios_appkeyResult.Step();
		{
			igaw_ios_appkey = igaw_ios_appkeyResult.GetString("value");
		}
		igaw_ios_appkeyResult.Release();

		var igaw_ios_hashkeyResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "igaw_ios_hashkey"), false, "value");
		igaw_ios_hashkeyResult.Step();
		{
			igaw_ios_hashkey = igaw_ios_hashkeyResult.GetString("value");
		}
		igaw_ios_hashkeyResult.Release();

		var nas_appkeyResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "nas_appkey"), false, "value");
		nas_appkeyResult.Step();
		{
			nas_appkey = nas_appkeyResult.GetString("value");
		}
		nas_appkeyResult.Release();

		//////////////////////////////////////////////
		// 0.9.6 베프점수 정보 
		//////////////////////////////////////////////
		var free_starResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "free_star"), false, "value");
		free_starResult.Step();
		{
			// With a stored "y" free_star becomes true; with "n" it becomes false. The other two
			// star and grade flags map the same way.
			free_star = free_starResult.GetString("value").Equals("y") ? true : false; 
		}
		free_starResult.Release();

		var point_starResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "point_star"), false, "value");
		point_starResult.Step();
		{
			point_star = point_starResult.GetString("value").Equals("y") ? true : false;
		}
		point_starResult.Release();

		var beg_gradeResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "beg_grade"), false, "value");
		beg_gradeResult.Step();
		{
			beg_grade = beg_gradeResult.GetString("value").Equals("y") ? true : false;
		}
		beg_gradeResult.Release();

		// The two URLs are kept as stored text and are not opened or checked during loading.
		var ios_urlResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "ios_url"), false, "value");
		ios_urlResult.Step();
		{
			ios_url = ios_urlResult.GetString("value");
		}
		ios_urlResult.Release(); 

		var aos_urlResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "aos_url"), false, "value");
		aos_urlResult.Step();
		{
			aos_url = aos_urlResult.GetString("value");
		}
		aos_urlResult.Release(); 

		//////////////////////////////////////////////
		// 0.9.8 디저트 상점 출력 확률
		//////////////////////////////////////////////
		var dessert_normal_percentResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "dessert_normal_percent"), false, "value");
		// Both percentages are read one after the other. Changing one row in gamesettings leaves
		// the other field unaffected.
		dessert_normal_percentResult.Step();
		{
			dessert_normal_percent = int.Parse(dessert_normal_percentResult.GetString("value"));
		}
		dessert_normal_percentResult.Release();

		var dessert_rare_percentResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "dessert_rare_percent"), false, "value");
		dessert_rare_percentResult.Step();
		{
			dessert_rare_percent = int.Parse(dessert_rare_percentResult.GetString("value"));
		}
		dessert_rare_percentResult.Release();

		//////////////////////////////////////////////
		// 0.9.8 이벤트 dandelion
		//////////////////////////////////////////////
		var wep_client_idResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "wep_client_id"), false, "value");
		wep_client_idResult.Step();
		{
			wep_client_id = wep_client_idResult.GetString("value");
		}
		wep_client_idResult.Release();

		var ios_client_idResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "ios_client_id"), false, "value");
		ios_client_idResult.Step();
		{
			ios_client_id = ios_client_idResult.GetString("value");
		}
		ios_client_idResult.Release();
		

		// The only query against ActiveContents. It matches on the content column rather than name
		// and selects the active column.
		SQLiteQuery activeContentsResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ActiveContents", string.Format("content = '{0}'", "dandelion"), false, "active");
		activeContentsResult.Step();
		{
			// Only the exact text "y" enables the nested reads. Any other value skips them and
			// leaves the four dandelion fields unchanged.
			if (activeContentsResult.GetString("active").Equals("y"))
			{
				// These queries run while activeContentsResult is still open; that result is
				// released only after the if block ends.
				var dandelion_day_max_pointResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "dandelion_day_max_point"), false, "value");
				dandelion_day_max_pointResult.Step();
				{
					dandelion_day_max_point = int.Parse(dandelion_day_max_pointResult.GetString("value"));
				}
				dandelion_day_max_pointResult.Release();
				
				var dandelion_max_countResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "dandelion_max_count"), false, "value");
				dandelion_max_countResult.Step();
				{
					dandelion_max_count = int.Parse(dandelion_max_countResult.GetString("value"));
				}
				dandelion_max_countResult.Release();
				
				var dandelion_generation_time_minResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "dandelion_generation_time_min"), false, "value");
				dandelion_generation_time_minResult.Step();
				{
					dandelion_generation_time_min = int.Parse(dandelion_generation_time_minResult.GetString("value"));
				}
				dandelion_generation_time_minResult.Release();
				
				var dandelion_generation_time_maxResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "dandelion_generation_time_max"), false, "value");
				dandelion_generation_time_maxResult.Step();
				{
					dandelion_generation_time_max = int.Parse(dandelion_generation_time_maxResult.GetString("value"));
				}
				dandelion_generation_time_maxResult.Release();
			}
		}
		// Reached whether or not the nested block ran, so the active-flag result is released on
		// both paths when nothing throws.
		activeContentsResult.Release();

		// 교환 포인트는 이벤트가 꺼져 있어도 읽는다 (민들레 창이 이 값으로 나눈다)
		var dandelion_trade_pointResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "gamesettings", string.Format("name = '{0}'", "dandelion_trade_point"), false, "value");
		// Read after the active-flag result is released, so this lookup runs on its own like the
		// settings above.
		dandelion_trade_pointResult.Step();

		{
			// int.Parse throws on text that is not an integer even when the event is off, so this
			// row must hold a valid integer for Initialize to finish.
			dandelion_trade_point = int.Parse(dandelion_trade_pointResult.GetString("value"));
		}
		dandelion_trade_pointResult.Release();

		// Set only after every query has been released and every parse has succeeded, so a true
		// flag means the whole load completed.
		Initialized = true;
	}
}
