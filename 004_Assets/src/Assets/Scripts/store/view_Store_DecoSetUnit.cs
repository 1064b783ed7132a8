/*
 * Fills one section of the deco tab from a DecoDetail. It resolves the set id and deco id from
 * either kind of uid, tags the section with them, then reads the local Decos and DecoSets tables.
 * A set counts as unlocked when its condition is met or it is in InventoryManager's unlock list.
 * Locked sets show the unlock price and condition. Unlocked sets show a set-view button, or a
 * direct purchase button for a single-deco set with a cost type. Refresh repeats SetDetail with
 * the stored arguments.
 */
using UnityEngine;

/// <summary>
/// 상점 가구 탭의 섹션 하나: 가구 세트의 잠금 상태와 버튼(세트 보기 / 바로 구매 / 잠금 해제)
/// </summary>
public class view_Store_DecoSetUnit : MonoBehaviour
{
	private DecoDetail m_Detail;
	private bool m_IsSet;

	// arg_IsSet : arg_Detail.m_Uid 가 세트 uid 이면 true, 가구 uid 이면 false
	public void SetDetail(DecoDetail arg_Detail, bool arg_IsSet)
	{
		m_Detail = arg_Detail;
		m_IsSet = arg_IsSet;

		// A set uid maps to one of its decos through GetDecoId, and a deco uid maps to its set.
		int setId = arg_IsSet ? arg_Detail.m_Uid : dbwrapper_DecoSet.GetDecoSetId(arg_Detail.m_Uid);
		int decoId = arg_IsSet ? dbwrapper_DecoSet.GetDecoId(arg_Detail.m_Uid) : arg_Detail.m_Uid;

		tag_Item tag = GetComponent<tag_Item>();
		tag.m_setid = setId;
		tag.m_uid = decoId;
		tag.m_Category = Category.DECO;

		SQLiteQuery qr_Count = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("setid = {0} and is_enable_store = 'y'", setId), false, "count(name) count");
		qr_Count.Step();
		// Counts store-enabled decos in the set. Exactly 1 makes it a single item; 0 or 2 or more
		// do not.
		bool singleItem = qr_Count.GetInteger("count") == 1;
		qr_Count.Release();

		SQLiteQuery qr_DecoSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "DecoSets", string.Format("uid={0}", setId), false, "*");
		QueryBuilder.ConvinientBlock(qr_DecoSet, delegate()
		{
			bool unlocked = ConditionChecker.Check(qr_DecoSet) || InventoryManager.m_listUnlock_DecoSet.Contains(setId);

			UIHelper.SetLabelText(ObjectFinder.Seek(gameObject, "lbl_SetName"), qr_DecoSet.GetString("name"));
			Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(gameObject, "img_Object").GetComponent<UISprite>(), AssetResourcePool.AtlasType.DECO, decoId, true);

			ObjectFinder.Seek(gameObject, "view_Locker").SetActive(!unlocked);
			// For example, an unlocked set with 3 decos shows btn_Show, while one with a single
			// coin deco shows btn_Purchase instead.
			ObjectFinder.Seek(gameObject, "btn_Show").SetActive(unlocked && !singleItem);
			ObjectFinder.Seek(gameObject, "btn_Unlock").SetActive(!unlocked);

			if (!unlocked)
			{
				btn_TextIcon btn_Unlock = ObjectFinder.Seek(gameObject, "btn_Unlock").GetComponent<btn_TextIcon>();
				// Any unlock cost type other than "cash" gets the coin icon.
				btn_Unlock.SetIcon(qr_DecoSet.GetString("costtype_unlock").Equals("cash") ? "icon_star" : "icon_coin");
				// The "#,##0" format adds group separators; for example, 12500 becomes "12,500".
				btn_Unlock.SetText(qr_DecoSet.GetInteger("cost_unlock").ToString("#,##0"));
				UIHelper.SetLabelText(ObjectFinder.Seek(gameObject, "view_Locker", "lbl_Normal"), ConditionChecker.GetDescription(qr_DecoSet));
			}

			// 단일 가구 세트만 바로 구매
			CostType costType = dbwrapper_DecoSet.GetDecoCostType(decoId);
			GameObject btn_Purchase = ObjectFinder.Seek(gameObject, "btn_Purchase");
			btn_Purchase.SetActive(unlocked && singleItem && costType != CostType.NONE);
			// The icon and price are set even when the button is hidden.
			btn_Purchase.GetComponent<btn_TextIcon>().SetIcon(costType == CostType.CASH ? "icon_star" : "icon_coin");
			btn_Purchase.GetComponent<btn_TextIcon>().SetText(dbwrapper_DecoSet.GetDecoPrice(costType, decoId).ToString("#,##0"));
		});

		view_Store_DecoUnit.ShowEcoPoints(ObjectFinder.Seek(gameObject, "view_Eco"), arg_Detail);
	}

	public void Refresh()
	{
		SetDetail(m_Detail, m_IsSet);
	}
}
