/*
 * Parses quest condition strings read from the condition_complete_1..4 columns of a quest row,
 * finds the current left-hand value, and compares it with the right-hand number through a table of
 * named operators. Parse turns "Op(Func(args),value)" or the operator-less "Func(args,value)" into
 * a Condition. GetLeftValue reads countable functions from MandrakeManager treasure counters and
 * all others from ConditionChecker. RegistCountableCondition seeds those counters when a quest is
 * accepted, and GetConditionFormat_Slot_Single builds storage slots that describe the values
 * behind one condition.
 */
using System;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ShareDataFormat;

// 퀘스트 조건 "Op(Func(args),value)" 의 판정과 서버로 보낼 조건 슬롯 작성
public static class QuestConditionValidator
{
	private static Dictionary<string, Func<int, int, bool>> m_Operators = null;

	/// <summary>
	/// Operator names are matched case-sensitively against the text before the first '('. Calling
	/// this again replaces the whole table.
	/// </summary>
	public static void Initialize()
	{
		m_Operators = new Dictionary<string, Func<int, int, bool>>();
		m_Operators.Add("Equal",		(left, right) => left == right);
		m_Operators.Add("NotEqual",		(left, right) => left != right);
		m_Operators.Add("Greater",		(left, right) => left > right);
		m_Operators.Add("GreaterEqual",	(left, right) => left >= right);
		m_Operators.Add("Less",			(left, right) => left < right);
		m_Operators.Add("LessEqual",	(left, right) => left <= right);
	}

	// 퀘스트 수락 시 : 진척도를 세는 조건(보물 수)은 서버에 기록된 값부터 센다
	public static void RegistCountableCondition(Quest arg_Quest)
	{
		SQLiteQuery qr = DBWrapper.GetQuestInfo(arg_Quest.m_uid);
		qr.Step();

		// The loop index starts at 0 but the columns start at 1, so index 0 reads
		// condition_complete_1. A NULL column is an unused slot.
		for (int index = 0; index < Quest.QUESTMAX; index++)
		{
			string column = string.Format("condition_complete_{0}", index + 1);
			if (qr.IsNULL(column))
				continue;

			Condition condition = Parse(qr.GetString(column));
			if (!DBHelper.QUEST.IsCountableCondition(condition.m_Function))
				continue;

			// A state of -1 marks a finished condition, so its counter is set straight to the
			// target. For example, a target of 3 with state -1 stores 3, and a state of 1 stores
			// 1.
			int count = arg_Quest.m_Conditionstate[index] == -1 ? condition.m_Value : arg_Quest.m_Conditionstate[index];
			MandrakeManager.SetTreasureCount(arg_Quest.m_uid, arg_Quest.m_uid_Mandrake, GetTreasureId(condition), count);
		}

		qr.Release();
	}

	public static bool CheckQuestCondition(SQLiteQuery arg_Query, string arg_ColumnName)
	{
		// int.Parse inside Parse throws on a non-integer value, and that exception reaches the
		// caller.
		Condition condition = Parse(arg_Query.GetString(arg_ColumnName));

		return Evaluate(condition, GetLeftValue(arg_Query, condition));
	}

	// arg_Index : 0 부터 (condition_complete_1 ..)
	public static bool CheckQuestCondition(SQLiteQuery arg_Query, int arg_Index)
	{
		return CheckQuestCondition(arg_Query, string.Format("condition_complete_{0}", arg_Index + 1));
	}

	public static int GetLeftValue(SQLiteQuery arg_Query, int arg_Index)
	{
		// The column is parsed again on every call, so pairing this with GetRightValue parses the
		// same string twice.
		return GetLeftValue(arg_Query, Parse(arg_Query.GetString(string.Format("condition_complete_{0}", arg_Index + 1))));
	}

	public static int GetRightValue(SQLiteQuery arg_Query, int arg_Index)
	{
		return Parse(arg_Query.GetString(string.Format("condition_complete_{0}", arg_Index + 1))).m_Value;
	}

	// 조건 판정에 쓰인 보관함 슬롯 (서버 검증용)
	public static UserStorageSlotGroup<UserStorageSlot> GetConditionFormat_Slot_Single(string arg_Condition)
	{
		UserStorageSlotGroup<UserStorageSlot> group = new UserStorageSlotGroup<UserStorageSlot>();
		Condition condition = Parse(arg_Condition);

		// Functions other than these four leave the group empty. HouseLevelOnMap also leaves it
		// empty when HouseManager has no house for the uid.
		switch (condition.m_Function)
		{
			case "Lv":
				group.UserStorageSlots.Add(new UserStorageSlot(StorageTypes.CHARACTOR_EXP, UserStorageSlot.STORAGE_SLOT_KEY_NONE, 0, UserInfoManager.prop_Level));
				break;
			case "Coin":
				group.UserStorageSlots.Add(new UserStorageSlot(StorageTypes.CURRENCY, UserStorageSlot.STORAGE_SLOT_KEY_NONE, (int)CurrencyTypes.COIN, (int)UserInfoManager.prop_Coin));
				break;
			case "Resource":
				{
					int uid = int.Parse(condition.m_Arguments[0]);
					group.UserStorageSlots.Add(new UserStorageSlot(StorageTypes.RESOURCE_INVENTORY, InventoryManager.GetStorageSlotKey(uid), uid, InventoryManager.GetResourceAmount(uid)));
				}
				break;
			case "HouseLevelOnMap":
				{
					int uid = int.Parse(condition.m_Arguments[0]);
					House house = HouseManager.GetHouseInfo(uid);
					if (house != null)
						group.UserStorageSlots.Add(new UserStorageSlot(StorageTypes.HOUSE_MAP_STORAGE, house.m_Info.m_MapStorageSlotKey, uid, house.m_Info.Level));
				}
				break;
		}

		return group;
	}

	/// <summary>
	/// m_Value is the right-hand side of the comparison. m_Operator stays null for operator-less
	/// strings.
	/// </summary>
	private class Condition
	{
		public string m_Operator;
		public string m_Function;
		public string[] m_Arguments;
		public int m_Value;
	}

	private static Condition Parse(string arg_Condition)
	{
		Condition condition = new Condition();

		// Op(Func(args),value)
		int open = arg_Condition.IndexOf('(');
		// Example "Greater(Coin(),100)": open is 7 and the last ')' is at 18, so body is
		// "Coin(),100" and close is 5.
		string body = arg_Condition.Substring(open + 1, arg_Condition.LastIndexOf(')') - open - 1);
		int close = body.IndexOf(')');
		if (body.IndexOf('(') < 0)
		{
			// achievement conditions have no operator: Func(args,value)
			condition.m_Function = arg_Condition.Substring(0, open).Trim();
			condition.m_Arguments = body.Split(',');
			condition.m_Value = int.Parse(condition.m_Arguments[condition.m_Arguments.Length - 1].Trim());
			return condition;
		}

		condition.m_Operator = arg_Condition.Substring(0, open).Trim();
		// Continuing the example, the operator is "Greater" and the function is "Coin". The empty
		// text between the inner parentheses splits into [""]. The comma searched for after close
		// gives the value 100.
		condition.m_Function = body.Substring(0, body.IndexOf('(')).Trim();
		condition.m_Arguments = body.Substring(body.IndexOf('(') + 1, close - body.IndexOf('(') - 1).Split(',');
		condition.m_Value = int.Parse(body.Substring(body.IndexOf(',', close) + 1).Trim());

		return condition;
	}

	private static int GetLeftValue(SQLiteQuery arg_Query, Condition arg_Condition)
	{
		if (DBHelper.QUEST.IsCountableCondition(arg_Condition.m_Function))
		{
			// The counter is keyed by the row's uid and uid_mandrake columns, which are the same
			// keys RegistCountableCondition writes under.
			return MandrakeManager.GetTreasureCount(arg_Query.GetInteger("uid"), arg_Query.GetInteger("uid_mandrake"), GetTreasureId(arg_Condition));
		}

		// The call text is rebuilt as Func(args), for example "Coin()". A null result counts as 0.
		object value = ConditionChecker.GetLeftValue(string.Format("{0}({1})", arg_Condition.m_Function, string.Join(",", arg_Condition.m_Arguments)));

		return value == null ? 0 : Convert.ToInt32(value);
	}

	private static bool Evaluate(Condition arg_Condition, int arg_LeftValue)
	{
		// Evaluate builds the table lazily, so callers need not call Initialize first.
		if (m_Operators == null)
			Initialize();

		Func<int, int, bool> op;
		// An unknown or missing operator fails the condition instead of throwing.
		if (arg_Condition.m_Operator == null || !m_Operators.TryGetValue(arg_Condition.m_Operator, out op))
		{
			DebugHelper.Log("[QuestConditionValidator] Unknown operator {0}", arg_Condition.m_Operator);
			return false;
		}

		return op(arg_LeftValue, arg_Condition.m_Value);
	}

	// SpecificMandTreasure(보물) / SpecificMandAnyTreasure() : 0 = 아무 보물
	private static int GetTreasureId(Condition arg_Condition)
	{
		int treasureId = 0;
		// TryParse leaves 0 when it fails, so the empty argument of SpecificMandAnyTreasure()
		// gives 0, meaning any treasure.
		int.TryParse(arg_Condition.m_Arguments[0], out treasureId);

		return treasureId;
	}
}
