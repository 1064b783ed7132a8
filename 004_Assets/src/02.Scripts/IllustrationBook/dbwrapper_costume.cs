/*
 * Reads costume data from the CostumeItems tables: each query picks the per-part table by
 * appending the avatar part's enum name, then looks rows up by uid or by image. It converts
 * between costume uids and image numbers and answers weapon type, set name, reward status and
 * full-hat checks, each stepping to the first row and releasing the query.
 */
using UnityEngine;

public class dbwrapper_Costume
{
	/// <summary>
	/// The image column is read as text and parsed with int.Parse; the generated query string is
	/// logged before stepping.
	/// </summary>
	public static int GetImageFromId(SpineHelper.AvatarPart arg_Part, int arg_Id)
	{
		int result = 0;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems_" + arg_Part, string.Format("uid='{0}'", arg_Id), false, "image");
		Debug.Log(LocalDBManager.m_LastCalledQueryString);
		qr.Step();
		result = int.Parse(qr.GetString("image"));
		qr.Release();
		
		return result;
	}
	
	public static int GetIdFromImage(SpineHelper.AvatarPart arg_Part, int arg_Image)
	{
		int result = 0;
		
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems_" + arg_Part, string.Format("image='{0}'", arg_Image), false, "uid");
		qr.Step();
		result = qr.GetInteger("uid");
		qr.Release();
		
		return result;
	}

	public static string GetWeaponType(int arg_Image)
	{
		string result = null;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems_weapon", string.Format("image='{0}'", arg_Image), false, "type");
		qr.Step();
		result = qr.GetString("type");
		qr.Release();

		return result;
	}

	public static string GetSetName(int arg_SetId)
	{
		string result = null;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems_setlist", string.Format("uid='{0}'", arg_SetId), false, "name");
		qr.Step();
		result = qr.GetString("name");
		qr.Release();

		return result;
	}

	/// <summary>
	/// True only when CostumeItems holds a row for this image and lower-cased part whose itemtype
	/// is not 'sell'; false when no such row exists.
	/// </summary>
	public static bool IsRewardCostume(SpineHelper.AvatarPart arg_Part, int arg_Image)
	{
		bool result = false;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("image='{0}' and type = '{1}' and itemtype != 'sell'", arg_Image, arg_Part.ToString().ToLower()), false, "image");

		if (qr.Step())
		{
			result = true;
			qr.Release();
		}

		return result;
	}

	/// <summary>
	/// A hat counts as full when its hairtype is exactly "C"; an image with no CostumeItems_Hat row
	/// returns false.
	/// </summary>
	public static bool IsFullHat(int arg_Image)
	{
		bool result = false;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems_Hat", string.Format("image='{0}'", arg_Image), false, "hairtype");

		if (qr.Step())
		{
			result = qr.GetString("hairtype").Equals("C");
			qr.Release();
		}

		return result;
	}
}
