/*
 * Fills a resource detail panel from the local database and then shows it. The panel holds the
 * producing factory's name, the resource name, icon and inventory count, its description and its
 * lv. SetManualCount can later replace the shown count with a given number.
 */
using UnityEngine;

public class innerpopup_ResourceDetail : MonoBehaviour 
{
	public void Initialize(int arg_Uid)
	{
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "FactoryResources", string.Format("uid='{0}'", arg_Uid), false, "*");
		query.Step();
		int maxStep = query.GetInteger("rescount");

		// producetime is read as hours:minutes:seconds, so 01:02:03 gives 3723 seconds.
		string[] split = query.GetString("producetime").Split(':');
		int hour = int.Parse(split[0]);
		int min = int.Parse(split[1]);
		int sec = int.Parse(split[2]);
		int secTime = hour * 3600 + min * 60 + sec;
		query.Release();

        query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", string.Format("uid='{0}'", arg_Uid), false, "name");
		query.Step();
		string desc = GetFactoryName(arg_Uid);
		// When no factory makes the resource, a fixed label is shown instead.
		ObjectFinder.Seek(gameObject, "view_Title", "lbl_Desc").GetComponent<UILabel>().text = string.IsNullOrEmpty(desc) ? "기본 아이템" : desc;
		ObjectFinder.Seek(gameObject, "view_Title", "lbl_Name").GetComponent<UILabel>().text = query.GetString("name");
		ObjectFinder.Seek(gameObject, "view_Item", "img_Resource").GetComponent<UISprite>().spriteName = ("resourcesicon_"+ arg_Uid) ;
		ObjectFinder.Seek(gameObject, "view_Item", "img_Resource").GetComponent<UISprite>().MakePixelPerfect();
		
		int Ct = InventoryManager.GetResourceAmount(arg_Uid);
		ObjectFinder.Seek(gameObject, "view_Item", "lbl_Background").GetComponent<lbl_Background>().SetText(Ct.ToString());
		query.Release();

        query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", string.Format("uid='{0}'", arg_Uid), false, "lv,description");
		query.Step();
		ObjectFinder.Seek(gameObject, "lbl_Description").GetComponent<UILabel>().text = query.GetString("description");
		ObjectFinder.Seek(gameObject, "view_Value", "lbl_Name").GetComponent<UILabel>().text = query.GetInteger("lv").ToString();
		query.Release();

		gameObject.SetActive(true);
	}

    public void SetManualCount (int arg_Count)
    {
        ObjectFinder.Seek(gameObject, "view_Item", "lbl_Background").GetComponent<lbl_Background>().SetText(arg_Count.ToString());
    }
	
	public void Hide()
    {
        gameObject.SetActive(false);
    }
		
	/// <summary>
	/// Looks first for a factory that lists the resource in any of its eight product columns, then
	/// for a basic factory whose make_resource_id matches. Returns the first match's name, or null
	/// when neither table has one.
	/// </summary>
	string GetFactoryName(int arg_ResourceUid)
	{
		string name = null;
		
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format(
			"product_1_uid = {0} or product_2_uid = {0} or product_3_uid = {0} or product_4_uid = {0} or\n                            product_5_uid = {0} or product_6_uid = {0} or product_7_uid = {0} or product_8_uid = {0}", arg_ResourceUid), false, "name");
		if(query.Step() == true)
		{
			name = query.GetString("name");
			query.Release();
		}
		else
		{
            query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BasicFactories", string.Format("make_resource_id = {0}", arg_ResourceUid), false, "name");
			if(query.Step() == true)
			{
				name = query.GetString("name");
				query.Release();
			}
		}

		return name;
	}
}
