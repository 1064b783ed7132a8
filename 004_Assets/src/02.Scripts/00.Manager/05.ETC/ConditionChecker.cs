/*
 * Evaluates and describes condition strings, such as the three condition columns of a query row.
 * The short form, e.g. "HOUSE3>=2", is parsed by SetInstruction into one shared static
 * Instruction. Check then tests that instruction against user and inventory values through
 * IsItTrue, and GetDescription turns it into display text. The nested form, e.g.
 * "Wrap(Resource(3),10)", is parsed separately by GetLeftRightValueName, GetDescription2,
 * GetCompletionDescription and GetLeftValue, which fill database description templates or read
 * live game values. Because every short-form call overwrites the one static instruction,
 * SetInstruction must run immediately before its fields are read.
 */
using UnityEngine;

public class ConditionChecker
{
	/// <summary>
	/// Parsed short-form condition: left name, numeric type suffix (0 when absent), operator text
	/// and right-hand value, all as produced by SetInstruction.
	/// </summary>
	struct Instruction
	{
		public string	m_argLeft;
		public int		m_argType;
		public string	m_Op;			// Operator
		public string	m_argRight;
	};

	/// <summary>
	/// Shared by every short-form call; each Check or GetDescription overwrites it, so its contents
	/// are only valid until the next SetInstruction.
	/// </summary>
	private static Instruction m_CurrentInstruction = new Instruction();

	/// <summary>
	/// Requires at least three entries and tests only indexes 0 to 2, stopping at the first failing
	/// condition; any extra entries are ignored.
	/// </summary>
	public static bool Check(string[] arg_Strings)
	{
		if (Check(arg_Strings[0]) == false)
			return false;
		if (Check(arg_Strings[1]) == false)
			return false;
		if (Check(arg_Strings[2]) == false)
			return false;
		return true;
	}

	/// <summary>
	/// Same short-circuit test over the condition1, condition2 and condition3 columns, in that
	/// order.
	/// </summary>
	public static bool Check(SQLiteQuery arg_Query)
	{	
		if (Check(arg_Query.GetString("condition1")) == false)
			return false;
		if (Check(arg_Query.GetString("condition2")) == false)
			return false;
		if (Check(arg_Query.GetString("condition3")) == false)
			return false;
		return true;
	}

	public static bool Check(string arg_Condition)
	{
		// Upper-cases first so the names match SetInstruction's split list and this switch, e.g.
		// "lv>=5" becomes "LV>=5".
		arg_Condition = arg_Condition.ToUpper();

		SetInstruction(arg_Condition);

		// Unrecognised names fall through to false.
		switch (m_CurrentInstruction.m_argLeft)
		{
		case "LV"		: return IsItTrue(UserInfoManager.prop_Level.ToString());
		case "COIN"		: return IsItTrue(UserInfoManager.m_Coin.ToString());
		case "CASH"		: return IsItTrue(UserInfoManager.m_Cash.ToString());
		case "HOUSE"	:
			// A type suffix, e.g. 3 in "HOUSE3", asks for that item type; a zero or negative
			// suffix passes 0 instead.
			if (m_CurrentInstruction.m_argType > 0)
				return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.HOUSE, m_CurrentInstruction.m_argType).ToString());
			return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.HOUSE, 0).ToString());
		case "FACTORY"	: 
			if (m_CurrentInstruction.m_argType > 0)
				return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.FACTORY, m_CurrentInstruction.m_argType).ToString());
			return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.FACTORY, 0).ToString());
		case "DECO"		:
			if (m_CurrentInstruction.m_argType > 0)
				return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.DECO, m_CurrentInstruction.m_argType).ToString());
			return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.DECO, 0).ToString());
		case "TILE"		:
			if (m_CurrentInstruction.m_argType > 0)
				return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.TILE, m_CurrentInstruction.m_argType).ToString());
			return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.TILE, 0).ToString());
		// MAND passes the suffix unchanged, including 0, and counts in the HOUSE category.
		case "MAND"		: return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.HOUSE, m_CurrentInstruction.m_argType).ToString());
		}

		return false;
	}

	/// <summary>
	/// Returns the inner function name and its first argument, not the reference value. For
	/// "Wrap(Resource(3),10)" the outer name and final ')' are cut to give "Resource(3),10",
	/// body[0] is "Resource(3)", so the result is {"Resource", "3"}.
	/// </summary>
	public static string[] GetLeftRightValueName(string arg_Condition)
	{
		string[] V = { string.Empty, string.Empty };

		string[] temp = arg_Condition.Split('(');
		string source = arg_Condition.Substring(arg_Condition.IndexOf('(') + 1, arg_Condition.Length - arg_Condition.IndexOf('(') - 2);
		string[] body = source.Split(',');

		string[] temp2 = body[0].Split('(');
		string temp3 = body[0].Substring(body[0].IndexOf('(') + 1, body[0].Length - body[0].IndexOf('(') - 2);
		string[] temp4 = temp3.Split(',');

		string left = temp2[0];
		string right = temp4[0];

		V[0] = left;
		V[1] = right;

		return V;
	}

	/// <summary>
	/// Collects the three condition columns in the same order the Check overload tests them.
	/// </summary>
	public static string[] GetConditionStrings(SQLiteQuery arg_Query)
	{
		string[] args = new string[3];

		args[0] = arg_Query.GetString("condition1");
		args[1] = arg_Query.GetString("condition2");
		args[2] = arg_Query.GetString("condition3");

		return args;
	}

	/// <summary>
	/// Builds text only for conditions that fail, so it returns null when all three pass.
	/// </summary>
	public static string GetDescription(SQLiteQuery arg_Query)
	{
		string result = null;
		int answer = 0;

		if (Check(arg_Query.GetString("condition1")) == false)
		{
			result = GetDescription(arg_Query.GetString("condition1")) + "\n";
			++answer;
		}
		if (Check(arg_Query.GetString("condition2")) == false)
		{
			// Concatenating onto null yields just the new text when condition1 passed.
			result = result + GetDescription(arg_Query.GetString("condition2")) + "\n";
			++answer;
		}
		if (Check(arg_Query.GetString("condition3")) == false)
		{	
			result += GetDescription(arg_Query.GetString("condition3"));
			++answer;
		}

		// With exactly one failure the lone text may end in '\n' (from condition1 or 2), which is
		// trimmed; with two or three failures the text is returned as built.
		if (answer == 1)
		{
			result = result.Trim('\n');
		}

		return result;
	}
	
	/// <summary>
	/// Reads the shared instruction set just below; fields read after another call would describe a
	/// different condition.
	/// </summary>
	public static string GetDescription(string arg_Condition)
	{
		arg_Condition = arg_Condition.ToUpper();

		SetInstruction(arg_Condition);

		string left		= null;
		string right	= m_CurrentInstruction.m_argRight;
		string op		= null;
		string result	= null;

		// No suffix: "HOUSE>=3" gives left "밭", right "3", op "개 구입" and the text "밭 3개 구입". COIN,
		// CASH and FACTORY hit default, leaving left and op null, so only " 3" remains.
		if (m_CurrentInstruction.m_argType < 1)
		{
		    switch (m_CurrentInstruction.m_argLeft)
			{
				case "LV"		: left = "Lv";		op = " " + TextConvertor.Load(61);		break;
				case "HOUSE"	: left = "밭";		op = "개 구입";							break;
				case "MAND"		: left = "맨드레이크";	op = "개 수집";						    break;
				case "DECO"		: left = "장식";	op = "개 구입";							break;
				case "TILE"		: left = "타일";	op = "개 구입";							break;
				default			: break;
		    }

		    result = string.Format ("{0} {1}{2}", left, right, op);
		}
		else
		{
			// With a suffix the right value is replaced by the object's name looked up by uid in
			// the matching table, e.g. "DECO5=1" names uid 5 from DecoSets; LV keeps its numeric
			// right value.
			switch (m_CurrentInstruction.m_argLeft)
			{
				case "LV"		: left = "Lv";		op = TextConvertor.Load(61);		break;
				case "HOUSE"	: left = "밭";		right = GetObjectName("Houses",		m_CurrentInstruction.m_argType); op = "설치"; break;
				case "MAND"		: left = "맨드레이크";	right = GetObjectName("Houses",		m_CurrentInstruction.m_argType); op = "수집"; break;
				case "DECO"		: left = "장식";	right = GetObjectName("DecoSets",	m_CurrentInstruction.m_argType); op = "설치"; break;
				case "TILE"		: left = "타일";	right = GetObjectName("TileSets",	m_CurrentInstruction.m_argType); op = "설치"; break;
				default			: break;
			}

			result = string.Format ("{0} '{1}' {2}", left, right, op);
		}

		return result;
	}

	/// <summary>
	/// Expects the nested form: sides[0] is the inner call and sides[1] the reference value, so
	/// "Wrap(Resource(3),10)" gives functionName "Resource", ArgumentList {"3"} and right "10".
	/// Names here are case-sensitive and are not upper-cased.
	/// </summary>
	public static string GetDescription2(string arg_Condition, params object[] arg_Objects)
	{
		string left				= null;
		string right			= null;
		string functionName		= null;
		string funcArguments	= null;
		string[] ArgumentList	= null;
		string[] temp			= arg_Condition.Split('(');
		string condition		= arg_Condition.Substring(arg_Condition.IndexOf('(') + 1, arg_Condition.Length - arg_Condition.IndexOf('(') - 2);
		string[] sides			= condition.Split(',');

		left = sides[0].Split('(')[0];
		funcArguments = sides[0].Substring(sides[0].IndexOf('(') + 1, sides[0].Length - sides[0].IndexOf('(') - 2);
		ArgumentList = funcArguments.Split(',');
		right = sides[1];

		functionName = left;

		string result = string.Empty;

		// Fetches the description template for this function name; single quotes are doubled so
		// the name stays inside the SQL string literal. Only the first row is read.
		SQLiteQuery qr = 
			LocalDBManager.GetQueryResult
			(
				QueryBuilder.Style.SELECT,
				"QuestConditionIconInfo",
				string.Format("functionname='{0}'", functionName.Replace("'", "''")),
				false,
				"description"
			);
		qr.Step();
		result = qr.GetString("description");
		qr.Release();

		// $RefVal is filled for every function; the cases below fill their own placeholders.
		result = result.Replace("$RefVal", right);

		switch (functionName)
		{
			case "Lv"						: break;
			case "Coin"						: break;
			case "Resource"					: result = result.Replace("$ResName", DBWrapper.GetResourceName(int.Parse(ArgumentList[0]))); break;
			case "HouseLevelOnMap"			:
				{
					// Here the argument is a house uid, and the text shows the house name with its
					// mandrake_grade as stars, e.g. "name ★2".
					SQLiteQuery qr_HouseUID = dbwrapper_House.GetQR_HouseInfo(int.Parse(ArgumentList[0]), new string[] { "*" });
					qr_HouseUID.Step();
					int house_uid = qr_HouseUID.GetInteger("mandrake_grade");
					string houseName = string.Format("{0} ★{1}",qr_HouseUID.GetString("name"), house_uid);
					qr_HouseUID.Release();
					result = result.Replace("$MandName", houseName);
				}
				break;
			case "SpecificMandTreasure"		:
				{
					// arg_Objects[0] must be a boxed int holding a mandrake uid; it is mapped to
					// its house to read the grade.
					SQLiteQuery qr_HouseUID = dbwrapper_House.GetQR_HouseInfo(DBWrapper.GetHouseUIDByMandrakeUID((int)arg_Objects[0]), new string[] { "mandrake_grade" });
					qr_HouseUID.Step();
					int house_uid = qr_HouseUID.GetInteger("mandrake_grade");
					qr_HouseUID.Release();
					string MandrakeName = DBWrapper.GetMandrakeName((int)arg_Objects[0]);
					MandrakeName = string.Format("{0} ★{1}", MandrakeName, house_uid);

					result = result.Replace("$MandName", MandrakeName);
					result = result.Replace("$TrsName", DBWrapper.GetTreasureName(int.Parse(ArgumentList[0])));
				}
				break;
			case "SpecificMandAnyTreasure"	:
				{

					SQLiteQuery qr_HouseUID = dbwrapper_House.GetQR_HouseInfo(DBWrapper.GetHouseUIDByMandrakeUID((int)arg_Objects[0]), new string[] { "mandrake_grade" });
					qr_HouseUID.Step();
					int house_uid = qr_HouseUID.GetInteger("mandrake_grade");
					qr_HouseUID.Release();

					string MandrakeName = DBWrapper.GetMandrakeName((int)arg_Objects[0]);
					MandrakeName = string.Format("{0} ★{1}", MandrakeName, house_uid);
					result = result.Replace("$MandName", MandrakeName);
				}
				break;
			case "SpecificDecoOnMapCount"	: result = result.Replace("$DecoName", dbwrapper_DecoSet.GetDecoName(int.Parse(ArgumentList[0]))); break;
			case "TileOnMapCount"			: break;
			case "SpecificTileSetOnMapCount": result = result.Replace("$TileName", dbwrapper_TileSet.GetTileSetName(int.Parse(ArgumentList[0]))); break;
			case "SpecificEcoPoint"			: result = result.Replace("$EcoName", DBWrapper.GetEcopointName(int.Parse(ArgumentList[0]))); break;
			case "SpecificHouseHave"		: result = result.Replace("$HouseName", dbwrapper_House.GetHouseName(int.Parse(ArgumentList[0]))); break;
			case "SpecificFactoryHave"		: result = result.Replace("$FacName", DBWrapper.GetFactoryName(int.Parse(ArgumentList[0]))); break;
			case "SpecificBasicFactoryLv"	: result = result.Replace("$FacName", DBWrapper.GetBasicFactoryName(int.Parse(ArgumentList[0]))); break;
		}

		return result;
	}

	/// <summary>
	/// Gives progress text "current/target" for Coin and Resource only; every other function
	/// returns an empty string. E.g. holding 4 of resource 3, "Wrap(Resource(3),10)" gives "4/10".
	/// </summary>
	public static string GetCompletionDescription(string arg_Condition)
	{
		string result = string.Empty;

		string[] temp = arg_Condition.Split('(');
		string source = arg_Condition.Substring(arg_Condition.IndexOf('(') + 1, arg_Condition.Length - arg_Condition.IndexOf('(') - 2);
		string[] body = source.Split(',');

		string[] temp2 = body[0].Split('(');
		string temp3 = body[0].Substring(body[0].IndexOf('(') + 1, body[0].Length - body[0].IndexOf('(') - 2);

		string left = temp2[0];
		string[] FunctionArguments = temp3.Split(',');

		switch (left)
		{
			case "Coin" : result = string.Format("{0}/{1}",UserInfoManager.prop_Coin, body[1]); break;
			case "Resource"	:
			{
				// A resource missing from the inventory counts as 0 rather than failing.
				ResourceInfo ri = InventoryManager.m_list_ResourceInfo.Find(x => { return x.m_UID == int.Parse(FunctionArguments[0]); });
					if (ri != null)
					{
						result = string.Format("{0}/{1}",ri.m_Count, body[1]);
					}
					else
					{
						result = string.Format("{0}/{1}",0, body[1]);
					}
			}
			break;
		}

		return result;
	}

	/// <summary>
	/// Takes the inner call alone, such as "Resource(3)", and returns its live value boxed, or null
	/// for unknown names. For a name without '(' such as "Lv", IndexOf gives -1, so source is the
	/// name minus its last character; the Lv and Coin cases never read it.
	/// </summary>
	public static object GetLeftValue(string arg_ArgumentName)
	{
		string[] temp			= arg_ArgumentName.Split('(');
		string functionName		= temp[0];
		string source			= arg_ArgumentName.Substring(arg_ArgumentName.IndexOf('(') + 1, arg_ArgumentName.Length - arg_ArgumentName.LastIndexOf('(') - 2);
		string[] Arguments		= source.Split(',');

		DebugHelper.Log("Sub FunctionName = {0}, Temp = {1}", functionName, source);

		switch (functionName)
		{
			case "Lv"						: return UserInfoManager.prop_Level;
			case "Coin"						: return UserInfoManager.prop_Coin;
			case "HouseLevelOnMap"			: 
				{
					int uid = int.Parse(Arguments[0]);
					House hi = HouseManager.GetHouseInfo(uid);
					// A missing house or one still growing up reports level 0.
					if (hi == null || hi.m_CurrentState == HouseState.GROWING_UP)
						return 0;

					return hi.m_Info.Level;
				}
			case "Resource"					: 
			{
				ResourceInfo ri = InventoryManager.m_list_ResourceInfo.Find(x => { return x.m_UID == int.Parse(Arguments[0]); });
				if (ri != null)
				{
					return ri.m_Count;
				}
				else
				{
					return 0;
				}
			}
			case "SuddenTalk"				: return 1;
			// These cases need an active GameObject named "Map" carrying a Map component.
			case "DecoOnMapCount"			: return GameObject.Find("Map").GetComponent<Map>().GetObjectCountOnMap(ItemCategory.DECO, 0);
			case "SpecificDecoOnMapCount"	: return GameObject.Find("Map").GetComponent<Map>().GetObjectCountOnMap(ItemCategory.DECO, int.Parse(Arguments[0]));
			case "TileOnMapCount"			: return GameObject.Find("Map").GetComponent<Map>().GetObjectCountOnMap(ItemCategory.TILESET, 0);
			case "SpecificTileSetOnMapCount": return GameObject.Find("Map").GetComponent<Map>().GetObjectCountOnMap(ItemCategory.TILESET, int.Parse(Arguments[0]));
		}

		return null;
	}

	private static void SetInstruction(string arg_Condition)
	{
		// At each position the separators are tried in array order, so ">=" is matched before ">".
		// E.g. "HOUSE3>=2" gives args {"HOUSE3","2"}, and the operator is the text between them:
		// Substring(6, 9-6-1) = ">=".
		string[] args = arg_Condition.Split(new string[]{"=", ">=", "<=", "!", ">", "<"}, System.StringSplitOptions.RemoveEmptyEntries);
		int length1 = args[0].Length;
		int length2 = args[1].Length;
		string items2 = arg_Condition.Substring(length1, ((arg_Condition.Length - length1) - length2));
		ConditionChecker.m_CurrentInstruction.m_argLeft = args[0];
		// Reset on each call so a previous suffix cannot leak into a condition without one.
		ConditionChecker.m_CurrentInstruction.m_argType = 0;
		ConditionChecker.m_CurrentInstruction.m_argRight = args[1];
		ConditionChecker.m_CurrentInstruction.m_Op = items2;
		// Splitting the left side on the known names leaves only a trailing suffix: "HOUSE3" gives
		// {"3"}, so argLeft becomes "HOUSE" and argType 3; a bare "HOUSE" gives no items and keeps
		// type 0.
		string[] items = ConditionChecker.m_CurrentInstruction.m_argLeft.Split(new string[]
		{
			"LV",
			"COIN",
			"CASH",
			"HOUSE",
			"FACTORY",
			"MAND",
			"DECO",
			"TILE"
		}, System.StringSplitOptions.RemoveEmptyEntries);
		int length = items.Length;
		if (length == 1)
		{
			ConditionChecker.m_CurrentInstruction.m_argLeft = ConditionChecker.m_CurrentInstruction.m_argLeft.Substring(0, ConditionChecker.m_CurrentInstruction.m_argLeft.IndexOf(items[0]));
			ConditionChecker.m_CurrentInstruction.m_argType = int.Parse(items[0]);
		}
	}

	/// <summary>
	/// '=' and '!' compare as strings, so "05" does not equal "5"; the ordering operators parse
	/// both sides as int. Any other operator text yields false.
	/// </summary>
	private static bool IsItTrue(string arg_LeftValue)
	{
		switch (m_CurrentInstruction.m_Op)
		{
			case "="	: return arg_LeftValue.Equals(m_CurrentInstruction.m_argRight);
			case "!"	: return !arg_LeftValue.Equals(m_CurrentInstruction.m_argRight);
			case ">"	: return int.Parse(arg_LeftValue) >   int.Parse(m_CurrentInstruction.m_argRight);
			case "<"	: return int.Parse(arg_LeftValue) <   int.Parse(m_CurrentInstruction.m_argRight);
			case ">="	: return int.Parse(arg_LeftValue) >=  int.Parse(m_CurrentInstruction.m_argRight);
			case "<="	: return int.Parse(arg_LeftValue) <=  int.Parse(m_CurrentInstruction.m_argRight);
		}

		return false;
	}

	/// <summary>
	/// Looks up the name column for one uid; result stays null unless the callback passed to
	/// ConvinientBlock runs.
	/// </summary>
	private static string GetObjectName(string arg_TableName, int arg_Uid)
	{
		string result = null;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, arg_TableName, string.Format("uid={0}", arg_Uid), false, "name");
		QueryBuilder.ConvinientBlock(qr, () =>
		{
			result = qr.GetString("name");
			return;
		});

		return result;
	}
}
