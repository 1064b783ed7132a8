using UnityEngine;

/// <summary>
/// Texts by id from the local DB (table TextConvertor: textuid, korean = the text in the DB's language).
/// </summary>
public class TextConvertor
{
	public static string Load(int arg_TextUid)
	{
		string result = string.Empty;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TextConvertor", string.Format("textuid={0}", arg_TextUid), false, "korean");
		if (qr.Step())
			result = qr.GetString("korean");
		else
			Debug.LogWarning(string.Format("TextConvertor: no text #{0}", arg_TextUid));
		qr.Release();

		return result;
	}

	// 대사 속 예약어를 플레이어 정보로 바꾼다 ($NickName, $TownName)
	public static string Reserved_Word(string arg_Text)
	{
		if (string.IsNullOrEmpty(arg_Text))
			return arg_Text;

		return arg_Text.Replace("$NickName", UserInfoManager.m_NickName).Replace("$TownName", UserInfoManager.m_TownName);
	}
}
