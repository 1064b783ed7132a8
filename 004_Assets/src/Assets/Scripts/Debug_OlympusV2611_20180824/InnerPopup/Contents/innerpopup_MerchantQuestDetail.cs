/*
 * Shows one wandering merchant quest. Initialize reads the quest row and fills up to four resource
 * rows, comparing each required amount with the inventory. It then shows the reward and shrinks
 * the window for unused rows. m_Available ends true only if every shown row has enough, and
 * Onclick_Complete forwards the quest uid to the merchant view only in that case; otherwise it
 * shows a toast.
 */
using UnityEngine;
using VELROVIK.ShareDataFormat;

public class innerpopup_MerchantQuestDetail : MonoBehaviour 
{	
	AssetResourcePool m_ResourcePool;
	int m_Uid;
	bool m_Available;
	
	public void Initialize(int arg_Uid)
	{
		m_Uid = arg_Uid;
		m_ResourcePool = Undisposables.m_ResourcePool;

		gameObject.SetActive(true);
		
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MerchantWandererQuestList", string.Format("uid={0}", m_Uid), false, "*");
		query.Step();		
		ObjectFinder.Seek(gameObject, "Root", "Label").GetComponent<UILabel>().text = query.GetString("message");
		
		m_Available = true;
		// Four row objects exist, and rows at or past rescount are hidden; resource columns are
		// numbered from 1, so row i reads resource_{i+1}_uid.
		for(int i = 0; i < 4; ++i)
		{
			GameObject obj = ObjectFinder.Seek(gameObject, "Root", "view_List", "Row_" + i);
			
			if(i < query.GetInteger("rescount"))
			{
				obj.SetActive(true);
				
				int uid = query.GetInteger(string.Format("resource_{0}_uid", i + 1));
				int reqCnt = query.GetInteger(string.Format("resource_{0}_amount", i + 1));
				int invenCnt = InventoryManager.GetResourceAmount(uid);
				bool enough = reqCnt <= invenCnt;
				
				UISprite icon = ObjectFinder.Seek(obj, "spr_Resource").GetComponent<UISprite>();
				m_ResourcePool.SetSprite(icon, AssetResourcePool.AtlasType.RESOURCE, uid, false);
				ObjectFinder.Seek(obj, "lbl_Normal").GetComponent<UILabel>().text = DBWrapper.GetResourceName(uid);
				ObjectFinder.Seek(obj, "lbl_Count").GetComponent<UILabel>().text = string.Format("({0}/{1})", invenCnt, reqCnt);
				// A row short of resources gets a tinted count, other background sprites and no
				// check mark.
				ObjectFinder.Seek(obj, "lbl_Count").GetComponent<UILabel>().color = enough ? Color.white : new Color(1.0f, 179f / 255f, 179f / 255f);
				ObjectFinder.Seek(obj, "spr_Count_bg").GetComponent<UISprite>().spriteName = enough ? "rect_05_00" : "rect_05_04";
				ObjectFinder.Seek(obj, "frame_bg").GetComponent<UISprite>().spriteName = enough ? "rect_03_01" : "rect_03_03";
				ObjectFinder.Seek(obj, "spr_Check").SetActive(enough);
				m_Available = m_Available && enough;
			}
			else
			{
				obj.SetActive(false);
			}
		}
		SetReward(query);
        SetPosition(query.GetInteger("rescount"));
		
		query.Release();
	}
	
	/// <summary>
	/// Closing returns to the merchant's quest list.
	/// </summary>
	public void Onclick_Close()
	{
		gameObject.SetActive(false);
		RootviewDictionary.WanderingMerchant.OnClick_List();
	}

    public void Onclick_Complete()
	{
		if(m_Available)
        {
			RootviewDictionary.WanderingMerchant.OnClick_Complete(m_Uid);
        }
		else
		{
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2302));
        }
	}
	
	/// <summary>
	/// Shows the first slot parsed from reward_item in the single reward cell, with its count as
	/// the label.
	/// </summary>
	void SetReward(SQLiteQuery arg_Query)
	{
        UserStorageSlot slot = InventoryManager.GetUserStorageSlotList(arg_Query.GetString("reward_item"))[0];
        UISprite icon = ObjectFinder.Seek(gameObject, "Root", "view_Reward", "Cell_0", "spr_Resource").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(icon, slot.StorageType, slot.Id, false);
        ObjectFinder.Seek(gameObject, "Root", "view_Reward", "Cell_0", "lbl_Normal").GetComponent<UILabel>().text = slot.Count.ToString();
    }

    /// <summary>
    /// Each unused row takes 80 units off the three frames, and the reward view and button move up
    /// by the same amount while the root shifts by half of it. For example, rescount 2 gives a move
    /// of 160, frame heights of 460, 450 and 440, and a root y of -130.
    /// </summary>
    void SetPosition(int arg_RewardCount)
    {
        GameObject window = ObjectFinder.Seek(gameObject, "Root", "[window]");
        int move = 80 * (4 - arg_RewardCount);
        ObjectFinder.Seek(window, "frame_Normal").GetComponent<UISprite>().height = 620 - move;
        ObjectFinder.Seek(window, "frame_Normal_2").GetComponent<UISprite>().height = 610 - move;
        ObjectFinder.Seek(window, "frame_Normal_3").GetComponent<UISprite>().height = 600 - move;

        ObjectFinder.Seek(gameObject, "Root", "view_Reward").transform.localPosition = new Vector2(400, -174 + move);
        ObjectFinder.Seek(gameObject, "Root", "btn_TextIcon").transform.localPosition = new Vector2(400, -284 + move);
        ObjectFinder.Seek(gameObject, "Root").transform.localPosition = new Vector2(-400, -move * 0.5f - 50);
    }
}
