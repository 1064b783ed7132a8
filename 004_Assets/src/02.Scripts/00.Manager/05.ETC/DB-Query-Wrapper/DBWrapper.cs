/*
 * Static lookups over the game's local SQLite tables, each building a SELECT through
 * LocalDBManager.GetQueryResult from a table name, a WHERE condition and the wanted columns.
 * Single-value getters follow one pattern: step to the first row, read one column, then release
 * the query. Getters that return an SQLiteQuery instead hand the open, unstepped query to the
 * caller, who must step through its rows and release it. Quest types are cached per quest uid in a
 * static dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using QuestType = VELROVIK.QuestTypes;

public class DBWrapper
{
	/// <summary>
	/// Member names are used verbatim as table names by GetRecords, so each must match a table in
	/// the database.
	/// </summary>
	public enum Tables
	{
		Houses,
		Factories,
		Decos
	}

	/// <summary>
	/// The enum name becomes the table name, so Tables.Houses queries "Houses"; arg_Fields lists
	/// the columns to select.
	/// </summary>
	public static SQLiteQuery GetRecords(Tables arg_Table, string arg_Condition, params string[] arg_Fields)
	{
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, arg_Table.ToString(), arg_Condition, false, arg_Fields);

		return qr;
	}

	/// <summary>
	/// Reads the "cost_sell" column of the row whose uid matches, from the Decos table for DECO or
	/// the Tiles table for TILE.
	/// </summary>
	public static int GetAPrice(Category arg_CAT, int arg_UID)
	{
		int result = 0;

		string table = string.Empty;
		switch (arg_CAT)
		{
			case Category.DECO	: table = "Decos";	break;
			case Category.TILE	: table = "Tiles";	break;
		}

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, table, string.Format("uid={0}", arg_UID), false, "cost_sell");
		qr.Step();
		result = qr.GetInteger("cost_sell");
		qr.Release();

		return result;
	}

	public static string GetAName(Category arg_CAT, int arg_UID)
	{
		string result = string.Empty;

		string table = string.Empty;
		switch (arg_CAT)
		{
			case Category.DECO	: table = "Decos";	break;
			case Category.TILE	: table = "Tiles";	break;
		}

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, table, string.Format("uid={0}", arg_UID), false, "name");
		qr.Step();
		result = qr.GetString("name");
		qr.Release();

		return result;
	}

	/// <summary>
	/// Dialogue is split across tables of 3000 uids each: uid 3000 gives "MandTalkBoxDialogue",
	/// 3001 gives 3001/3000+1 = "MandTalkBoxDialogue_2", and 6000 gives "MandTalkBoxDialogue_3".
	/// </summary>
	public static string GetMandTalkTableName(int arg_Uid)
	{
		string result = null; 

		if (arg_Uid <= 3000)
			result = "MandTalkBoxDialogue";
		else
			result = "MandTalkBoxDialogue_" + ((arg_Uid / 3000) + 1);

		return result;
	}

	public static string GetMandrakeSkinName(int arg_UID)
	{
		string result = string.Empty;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid={0}", arg_UID), false, "skinid");
		qr.Step();
		result = qr.GetString("skinid");
		qr.Release();

		return result;
	}

	public static string GetIllustDefaultName(int arg_MandrakeUID)
	{
		string result = string.Empty;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid={0}", arg_MandrakeUID), false, "illustid");
		qr.Step();
		result = qr.GetString("illustid");
		qr.Release();

		return result;
	}

	/// <summary>
	/// Selects every column of the mandrake row; the caller steps and releases the returned query.
	/// </summary>
	public static SQLiteQuery GetMandrakeInfo(int arg_MandrakeUID)
	{
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid={0}", arg_MandrakeUID), false, "*");
		return qr;
	}

	public static SQLiteQuery GetQuestInfo(int arg_QuestUID)
	{
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("uid={0}", arg_QuestUID), false, "*");
		
		return qr;
	}

	/// <summary>
	/// Created lazily on first lookup and never cleared here, so a quest's type is read from the
	/// database only once per run.
	/// </summary>
	private static Dictionary<int, QuestType> m_QuestTypes;

	/// <summary>
	/// Returns the cached type when present; otherwise it reads "quest_type", upper-cases it so a
	/// stored "Normal" parses as NORMAL, and caches the result.
	/// </summary>
	public static QuestType GetQuestType(int arg_QuestUID)
	{
		if (m_QuestTypes == null)
		{
			m_QuestTypes = new Dictionary<int, QuestType>();
		}
		
		if (m_QuestTypes.ContainsKey(arg_QuestUID))
		{
			return m_QuestTypes[arg_QuestUID];
		}
		
		QuestType result = QuestType.NORMAL;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("uid={0}", arg_QuestUID), false, "quest_type");
		qr.Step();
		result = (QuestType)(Enum.Parse(typeof(QuestType), qr.GetString("quest_type").ToUpper()));
		m_QuestTypes.Add(arg_QuestUID, result);
		
		qr.Release();
		
		return result;
	}

	public static SQLiteQuery GetQuestList(int arg_MandrakeUID)
	{
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("uid_mandrake={0}", arg_MandrakeUID), false, "*");
		return qr;
	}

	/// <summary>
	/// Matches the stored quest_type strings 'Force' and 'Event' exactly as written in the table,
	/// before any upper-casing.
	/// </summary>
	public static SQLiteQuery GetForcedQuestList()
	{
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("quest_type = 'Force' or quest_type = 'Event'"), false, "*");
		return qr;
	}

	public static SQLiteQuery GetRequiredQuestConditions(int arg_QuestUID)
	{
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("uid={0}", arg_QuestUID), false, new string[] {"*"});
		return qr;
	}

	public static string GetResourceName(int arg_ResourceUID)
	{
		string result = string.Empty;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", string.Format("uid={0}", arg_ResourceUID), false, "name");
		qr.Step();
		result = qr.GetString("name");
		qr.Release();

		return result;
	}

	public static string GetConsumableItemName(int arg_ResourceUID)
	{
		string result = string.Empty;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", string.Format("uid={0}", arg_ResourceUID), false, "name");
		qr.Step();
		result = qr.GetString("name");
		qr.Release();
		
		return result;
	}

	/// <summary>
	/// Resolves a display name by reward type: currency uid 1 loads text 14 and any other currency
	/// uid loads text 15, while the inventory types delegate to the matching name getter. Types not
	/// listed return null.
	/// </summary>
	public static string GetRewardItemName(VELROVIK.RewardTypes arg_Type, int arg_Uid)
	{
		switch (arg_Type)
		{
			case VELROVIK.RewardTypes.CURRENCY	: 
				{
					if (arg_Uid == 1)
						return TextConvertor.Load(14);
					else
						return TextConvertor.Load(15);
				}
			case VELROVIK.RewardTypes.RESOURCE_INVENTORY	: return DBWrapper.GetResourceName(arg_Uid);
			case VELROVIK.RewardTypes.HOUSE_INVENTORY		: return dbwrapper_House.GetHouseName(arg_Uid);
			case VELROVIK.RewardTypes.FACTORY_INVENTORY	: return DBWrapper.GetFactoryName(arg_Uid);
			case VELROVIK.RewardTypes.DECO_INVENTORY		: return dbwrapper_DecoSet.GetDecoName(arg_Uid);
			case VELROVIK.RewardTypes.TILE_INVENTORY		: return dbwrapper_TileSet.GetTileName(arg_Uid);
			case VELROVIK.RewardTypes.CONSUMABLE_ITEM_INVENTORY	: return GetConsumableItemName(arg_Uid);
		}

		return null;
	}

	/// <summary>
	/// Unlike GetMandrakeSkinName, this checks Step and returns null when no mandrake row matches.
	/// </summary>
	public static string GetSkinNameByMandrakeId(int arg_Id)
	{
		string skinName = null;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid={0}", arg_Id), false, "skinid");
		if (qr.Step())
		{
			skinName = qr.GetString("skinid");
			qr.Release();
		}

		return skinName;
	}

	/// <summary>
	/// Looks first in CostumeItems for a non-sale row with the lower-cased part name and image. If
	/// none is found, it falls back to the per-part table, named by appending the enum name
	/// unchanged. Returns null when neither table has a row.
	/// </summary>
	public static string GetSkinNameByCostumeId(SpineHelper.AvatarPart arg_Part, int arg_Id)
	{
		string result = null;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("type='{0}' and image='{1}' and itemtype != 'sell'", arg_Part.ToString().ToLower(), arg_Id), false, "skin");

		if (qr.Step())
		{
			result = qr.GetString("skin");
			qr.Release();
		}
		else
		{
			qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems_" + arg_Part, string.Format("image='{0}'", arg_Id), false, "skin");
			if (qr.Step())
			{
				result = qr.GetString("skin");
				qr.Release();
			}
		}

		return result;
	}

	public static string GetTreasureName(int arg_TreasureUID)
	{
		string result = string.Empty;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Treasures", string.Format("uid={0}", arg_TreasureUID), false, "name");
		qr.Step();
		result = qr.GetString("name");
		qr.Release();
		
		return result;
	}

	public static string GetEcopointName(int arg_EcopointUID)
	{
		string result = string.Empty;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0}", arg_EcopointUID), false, "name");
		qr.Step();
		result = qr.GetString("name");
		qr.Release();
		
		return result;
	}

	public static string GetEcopointSprite(int arg_EcopointUID)
	{
		string result = string.Empty;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0}", arg_EcopointUID), false, "imgname");
		qr.Step();
		result = qr.GetString("imgname");
		qr.Release();
		
		return result;
	}
	
	public static string GetFactoryName(int arg_FactoryUID)
	{
		string result = string.Empty;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", arg_FactoryUID), false, "name");
		qr.Step();
		result = qr.GetString("name");
		qr.Release();
		
		return result;
	}

	/// <summary>
	/// Only an exact "coin" value maps to COIN; any other stored string maps to CASH, so NONE is
	/// never returned after a successful read.
	/// </summary>
	public static CostType GetFactoryPriceType(int arg_FactoryUID)
	{
		CostType result = CostType.NONE;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", arg_FactoryUID), false, "costtype");
		qr.Step();
		result = qr.GetString("costtype").Equals("coin") ? CostType.COIN : CostType.CASH;
		qr.Release();
		
		return result;
	}

	public static int GetFactoryPrice(int arg_FactoryUID)
	{
		int result = 0;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", arg_FactoryUID), false, "cost");
		qr.Step();
		result = qr.GetInteger("cost");
		qr.Release();
		
		return result;
	}

	public static string GetBasicFactoryName(int arg_FactoryUID)
	{
		string result = string.Empty;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BasicFactories", string.Format("uid={0}", arg_FactoryUID), false, "name");
		qr.Step();
		result = qr.GetString("name");
		qr.Release();
		
		return result;
	}

	public static string GetMandrakeName(int arg_MandrakeID)
	{
		string result = string.Empty;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid={0}", arg_MandrakeID), false, "name");
		qr.Step();
		result = qr.GetString("name");
		qr.Release();
		
		return result;
	}

	/// <summary>
	/// Returns the uid of the first house row whose mandrakeid matches.
	/// </summary>
	public static int GetHouseUIDByMandrakeUID(int arg_MandrakeUID)
	{
		int result;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("mandrakeid={0}", arg_MandrakeUID), false, "uid");
		qr.Step();
		result =  qr.GetInteger("uid");
		qr.Release();

		return result;
	}

	/// <summary>
	/// A subquery takes the AvatarCombination value for this type letter, finds the TextConvertor
	/// row whose korean column equals it, and loads that row's text uid through TextConvertor.Load.
	/// Single quotes are doubled so the letter stays inside its SQL literal.
	/// </summary>
	public static string GetPersonalityText(char arg_Personality)
	{
		string result = null;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TextConvertor", string.Format("korean = (select value from AvatarCombination where type = '{0}')", arg_Personality.ToString().Replace("'", "''")), false, "textuid");
		qr.Step();
		int uid = qr.GetInteger("textuid");
		result = TextConvertor.Load(uid);
		qr.Release();

		return result;
	}

	/// <summary>
	/// Maps the index to a letter (0 to 'A', 1 to 'B', 2 to 'C') and returns the raw
	/// AvatarCombination value, the same value the char overload matches against the korean column.
	/// </summary>
	public static string GetPersonalityText(int arg_Personality)
	{
		string result = null;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", string.Format("type = '{0}'", (char)('A' + arg_Personality)), false, "value");
		qr.Step();
		result = qr.GetString("value");
		qr.Release();

		return result;
	}
}
