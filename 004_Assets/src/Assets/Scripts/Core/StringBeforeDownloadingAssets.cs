/*
 * Loads the texts used before the local DB exists from a Resources JSON file into an id-to-text
 * table. It picks the Korean set when the device language is Korean and the English set otherwise.
 * GetMessage loads the table on first use, so Initialize need not be called first.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Texts shown before the local DB is there (Resources/Texts/StringBeforeDownloadingAssets: "kor" / "eng" -> id -> text),
/// in the device language.
/// </summary>
public class StringBeforeDownloadingAssets
{
	// 점검 결과 안내
	public enum EResult
	{
		CHECK_INTERNET = 0,
		VALIDATION_VERSION = 1,
	}

	// 패치 화면의 글
	public enum MessageID
	{
		RESTART_TO_CONTINUE = 3,
		RESTART_TO_COMPLETE_UPADATE = 4,
		BUTTON_RESTART = 5,
	}

	static Dictionary<int, string> m_dic_Messages = null;

	public static void Initialize()
	{
		// The table is made before the load checks, so a failed load leaves it empty but not null,
		// and GetMessage does not try again.
		m_dic_Messages = new Dictionary<int, string>();

		TextAsset asset = Resources.Load("Texts/StringBeforeDownloadingAssets") as TextAsset;
		if (asset == null)
		{
			Debug.LogWarning("StringBeforeDownloadingAssets: Resources/Texts/StringBeforeDownloadingAssets not found.");
			return;
		}

		string language = Application.systemLanguage == SystemLanguage.Korean ? "kor" : "eng";
		JSONNode table = JSON.Parse(asset.text)[language];
		if (table == null)
			return;
		// Only ids 0 to 99 are read; a text stored under any other id is never loaded.
		for (int id = 0; id < 100; id++)
		{
			JSONNode text = table[id.ToString()];
			if (text != null)
				m_dic_Messages[id] = text.Value;
		}
	}

	public static string GetMessage(int arg_Id)
	{
		if (m_dic_Messages == null)
			Initialize();

		string message;
		// A missing id gives the id in brackets; for example GetMessage(4) with no entry gives
		// "(4)".
		return m_dic_Messages.TryGetValue(arg_Id, out message) ? message : string.Format("({0})", arg_Id);
	}
}
