/*
 * Fills one section of the deco set popup for a single deco. Name, cost type, price and purchase
 * limit are read through dbwrapper_DecoSet on every call, and Refresh re-runs SetDetail with the
 * stored arguments. The static ShowEcoPoints also serves view_Store_DecoSetUnit and packs the
 * present eco types into slots eco_0 to eco_3, centred on the row.
 */
using UnityEngine;

/// <summary>
/// 가구 세트 팝업의 섹션 하나: 가구 하나의 이름, 썸네일, 가격, 구매 한도, 에코 포인트
/// </summary>
public class view_Store_DecoUnit : MonoBehaviour
{
	private DecoDetail m_Detail;
	private bool m_IsSet;

	// arg_IsSet : arg_Detail.m_Uid 가 세트 uid 이면 true, 가구 uid 이면 false
	public void SetDetail(DecoDetail arg_Detail, bool arg_IsSet)
	{
		m_Detail = arg_Detail;
		m_IsSet = arg_IsSet;

		int setId = arg_IsSet ? arg_Detail.m_Uid : dbwrapper_DecoSet.GetDecoSetId(arg_Detail.m_Uid);
		int decoId = arg_IsSet ? dbwrapper_DecoSet.GetDecoId(arg_Detail.m_Uid) : arg_Detail.m_Uid;

		tag_Item tag = GetComponent<tag_Item>();
		tag.m_setid = setId;
		tag.m_uid = decoId;
		tag.m_Category = Category.DECO;

		// 구매할 때마다 재화와 한도가 바뀌므로 매번 새로 읽는다.
		CostType costType = dbwrapper_DecoSet.GetDecoCostType(decoId);
		int price = dbwrapper_DecoSet.GetDecoPrice(costType, decoId);
		int limit = dbwrapper_DecoSet.GetDecoLimitCount(decoId);

		UIHelper.SetLabelText(ObjectFinder.Seek(gameObject, "lbl_SetName"), dbwrapper_DecoSet.GetDecoName(decoId));
		Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(gameObject, "img_Object").GetComponent<UISprite>(), AssetResourcePool.AtlasType.DECO, decoId, true);

		GameObject btn_Purchase = ObjectFinder.Seek(gameObject, "btn_Purchase");
		// A deco with no cost type gets no purchase button.
		btn_Purchase.SetActive(costType != CostType.NONE);
		btn_Purchase.GetComponent<btn_TextIcon>().SetIcon(costType == CostType.CASH ? "icon_star" : "icon_coin");
		btn_Purchase.GetComponent<btn_TextIcon>().SetText(price.ToString("#,##0"));

		// The counter appears only when there is a limit and shows owned over limit; for example,
		// "2/5".
		ObjectFinder.Seek(gameObject, "[value]").SetActive(limit > 0);
		UIHelper.SetLabelText(ObjectFinder.Seek(gameObject, "[value]", "lbl_Normal_Count"), string.Format("{0}/{1}", InventoryManager.GetObjectAmount(ItemCategory.DECO, decoId), limit));

		ShowEcoPoints(ObjectFinder.Seek(gameObject, "view_Eco"), arg_Detail);
	}

	public void Refresh()
	{
		SetDetail(m_Detail, m_IsSet);
	}

	// DecoDetail 의 에코 포인트(에코 종류별)를 eco_0.. 슬롯에 차례로 채운다.
	public static void ShowEcoPoints(GameObject arg_Root, DecoDetail arg_Detail)
	{
		int shown = 0;
		for (int eco = 0; eco < 4; eco++)
		{
			// A null flag array shows no slots. Present types fill slots in order; for example,
			// types 1 and 3 put icon 2 in eco_0 and icon 4 in eco_1.
			if (arg_Detail.m_EcoId == null || !arg_Detail.m_EcoId[eco])
				continue;

			GameObject slot = ObjectFinder.Seek(arg_Root, string.Format("eco_{0}", shown));
			slot.SetActive(true);
			Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(slot, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.ECO, eco + 1);
			UIHelper.SetLabelText(ObjectFinder.Seek(slot, "lbl_value"), arg_Detail.m_EcoCount[eco].ToString());
			shown++;
		}
		for (int i = shown; i < 4; i++)
		{
			ObjectFinder.Seek(arg_Root, string.Format("eco_{0}", i)).SetActive(false);
		}

		// Centres the used slots 60 units apart. Two shown gives a start of -30, so the slots sit
		// at -30 and 30. Four gives -90 to 90, and one gives 0.
		float xpos = -90 + 30 * (4 - shown);
		for (int i = 0; i < shown; i++)
		{
			ObjectFinder.Seek(arg_Root, string.Format("eco_{0}", i)).transform.localPosition = new Vector2(xpos + 60 * i, 0);
		}
	}
}
