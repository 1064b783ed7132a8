using System.Collections.Generic;

// 로컬 DB 를 주제별로 묻는 도우미 (DBWrapper 와 dbwrapper_* 위에).
public static class DBHelper
{
	public static class Tile
	{
		public static int GetSetID(int arg_TileUID)
		{
			return dbwrapper_TileSet.GetSetID(arg_TileUID);
		}

		// 타일이 속한 세트의 이름
		public static string GetSetName(int arg_TileUID)
		{
			return dbwrapper_TileSet.GetTileSetName(GetSetID(arg_TileUID));
		}

		public static string GetAniName(int arg_TileUID)
		{
			SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_TileUID), false, "ani");
			qr.Step();
			string ani = qr.GetString("ani");
			qr.Release();

			return ani;
		}

		// 세트에서 파는 타일들 (uid, 가격)
		public static List<TileInfo> GetTileInfoListBySetID(int arg_SetID)
		{
			List<TileInfo> list = new List<TileInfo>();
			// Gives an empty list when the set has no rows. The cost column becomes m_Price.
			SQLiteQuery qr = dbwrapper_TileSet.GetTilesInfo(arg_SetID, "uid", "cost");
			while (qr.Step())
			{
				TileInfo info = new TileInfo();
				info.m_UID = qr.GetInteger("uid");
				info.m_Price = qr.GetInteger("cost");
				list.Add(info);
			}
			qr.Release();

			return list;
		}

		public static int GetCountOfAllMerchandiseBySetID(int arg_SetID)
		{
			return dbwrapper_TileSet.GetCount_SameSetID(arg_SetID);
		}
	}

	public static class QUEST
	{
		// 퀘스트를 주는 맨드레이크의 하우스 (맨드레이크가 없는 퀘스트는 0)
		public static int GetHouseIDByQuestUID(int arg_QuestUID)
		{
			SQLiteQuery qr = DBWrapper.GetQuestInfo(arg_QuestUID);
			// When there is no quest row, the mandrake is 0, and the method returns 0 without
			// running the second query.
			int mandrakeUID = qr.Step() ? qr.GetInteger("uid_mandrake") : 0;
			qr.Release();
			if (mandrakeUID == 0)
				return 0;

			// Houses are matched on mandrakeid. If several houses match, only the first row's uid
			// is used.
			qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("mandrakeid={0}", mandrakeUID), false, "uid");
			int houseUID = qr.Step() ? qr.GetInteger("uid") : 0;
			qr.Release();

			return houseUID;
		}

		// 퀘스트를 받을 때 / 마칠 때 보여 줄 대화 ("그룹,키,uid"; 없으면 null)
		public static string GetNovelHeadKeyByQuestUID(int arg_QuestUID)
		{
			return GetNovelKey(arg_QuestUID, "novel_head");
		}

		public static string GetNovelTaleKeyByQuestUID(int arg_QuestUID)
		{
			return GetNovelKey(arg_QuestUID, "novel_tale");
		}

		static string GetNovelKey(int arg_QuestUID, string arg_Column)
		{
			SQLiteQuery qr = DBWrapper.GetQuestInfo(arg_QuestUID);
			string key = null;
			// NULL and empty both give null. IsNULL is tested first, so GetString only runs on a
			// non-NULL value.
			if (qr.Step() && !qr.IsNULL(arg_Column) && qr.GetString(arg_Column) != string.Empty)
				key = qr.GetString(arg_Column);
			qr.Release();

			return key;
		}

		// 맨드레이크별로 세는 보물 조건
		public static bool IsCountableCondition(string arg_Function)
		{
			// These two conditions are counted through MandrakeManager instead of ConditionChecker
			// (see QuestConditionValidator.GetLeftValue).
			return arg_Function == "SpecificMandTreasure" || arg_Function == "SpecificMandAnyTreasure";
		}

		// 서버에 조건 상태를 알릴 필요가 없는 조건 (알리는 것: 레벨, 코인, 자원, 하우스 레벨)
		public static bool IsNotUpdatingCondition(string arg_Function)
		{
			// Any function not listed, including null, returns true.
			switch (arg_Function)
			{
			case "Lv":
			case "Coin":
			case "Resource":
			case "HouseLevelOnMap":
				return false;
			}
			return true;
		}
	}
}
