/*
 * Lets the user browse costumes part by part and set by set, try combinations on a Spine preview
 * character, buy single items and change into the chosen look. In STORE mode the lists come from
 * the local catalogue tables; in INVENTORY mode they come from the items the user owns. Show first
 * reads the worn costume into m_Dic_Info_Origin and copies it into m_Dic_Info_Selected. Clicks
 * then write only to the selected map, and RefreshPreview redraws the preview and the part slots
 * from it. Buy and change requests go to the server, and their responses update inventory,
 * currency or identity before the lists are redrawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using SyleRen.Network.Packet;

// 코스튬 상점 (STORE) 과 옷장 (INVENTORY): 부위별 목록, 세트 목록, 미리보기, 구입과 갈아입기
public class rootview_Costume : View
{
	/// <summary>
	/// Picked by Show's first parameter: STORE lists every catalogue image for a part, INVENTORY
	/// lists only owned ones, and the set list gets the mode as well.
	/// </summary>
	public enum Mode
	{
		STORE,
		INVENTORY,
	}

	// 목록에 나오는 부위
	static readonly SpineHelper.AvatarPart[] PARTS = new SpineHelper.AvatarPart[]
	{
		SpineHelper.AvatarPart.HAT,
		SpineHelper.AvatarPart.HAIR,
		SpineHelper.AvatarPart.FACE,
		SpineHelper.AvatarPart.GLASSES,
		SpineHelper.AvatarPart.DRESS,
		SpineHelper.AvatarPart.WEAPON,
	};

	// 입고 있는 코스튬 (부위 -> image)
	public Dictionary<SpineHelper.AvatarPart, int> m_Dic_Info_Origin = new Dictionary<SpineHelper.AvatarPart, int>();

	// 고른 (미리보기) 코스튬 (부위 -> image)
	public Dictionary<SpineHelper.AvatarPart, int> m_Dic_Info_Selected = new Dictionary<SpineHelper.AvatarPart, int>();

	/// <summary>
	/// Set in Show and read by GetItemList, so it must be assigned before the lists are built.
	/// </summary>
	Mode m_Mode;
	Spine.Unity.SkeletonAnimation m_Preview;
	/// <summary>
	/// One list view per entry of PARTS, looked up and filled in Show.
	/// </summary>
	Dictionary<SpineHelper.AvatarPart, view_CostumeList> m_Dic_List = new Dictionary<SpineHelper.AvatarPart, view_CostumeList>();
	/// <summary>
	/// One slot per part showing the selected image; a slot is highlighted while its selection
	/// differs from what is worn.
	/// </summary>
	Dictionary<SpineHelper.AvatarPart, view_CostumeDisplaySlot> m_Dic_Slot = new Dictionary<SpineHelper.AvatarPart, view_CostumeDisplaySlot>();
	view_CostumeSetList m_SetList;

	// arg_Params[0]: Mode (없으면 STORE)
	public override void Show(params object[] arg_Params)
	{
		// A null or empty parameter array gives STORE; otherwise the first element must be a boxed
		// Mode, or the unboxing cast throws InvalidCastException.
		m_Mode = (arg_Params != null && arg_Params.Length > 0) ? (Mode)arg_Params[0] : Mode.STORE;

		// Publishes this instance in RootviewDictionary.Costume each time the view is shown.
		RootviewDictionary.Costume = this;

		base.Show();
		m_Prefab = true;
		gameObject.SetActive(true);

		GameObject root = ObjectFinder.Seek(gameObject, "Root");
		m_Preview = ObjectFinder.Seek(root, "[preview]", "spine", "spine_obj").GetComponent<Spine.Unity.SkeletonAnimation>();
		// The skeleton is loaded through CharacterLoader only when the preview has none yet, so
		// the RefreshPreview call at the end has something to dress.
		if (m_Preview.SkeletonDataAsset == null)
		{
			m_Preview.GetComponent<CharacterLoader>().Load();
		}

		// Must run before RefreshPreview, which indexes both dictionaries for every part; a
		// missing key would throw KeyNotFoundException.
		SetOrigin();

		foreach (SpineHelper.AvatarPart part in PARTS)
		{
			// The object name comes from the lowercase part name, e.g. HAT gives "[list_hat]" and,
			// for the slot below, "[slot_hat]".
			m_Dic_List[part] = ObjectFinder.Seek(root, string.Format("[list_{0}]", part.ToString().ToLower())).GetComponent<view_CostumeList>();
			m_Dic_List[part].Initialize(part, GetItemList(part));

			m_Dic_Slot[part] = ObjectFinder.Seek(root, "[slots]", string.Format("[slot_{0}]", part.ToString().ToLower())).GetComponent<view_CostumeDisplaySlot>();
		}

		m_SetList = ObjectFinder.Seek(root, "[list_set]").GetComponent<view_CostumeSetList>();
		m_SetList.Initialize(GetSetList(), m_Mode);

		// The selected map is still a copy of the origin here, so the preview shows the worn
		// costume and no slot is highlighted.
		RefreshPreview();
	}

	// 입고 있는 코스튬을 캐릭터 정보에서 읽는다
	void SetOrigin()
	{
		CharacterIdentity identity = UserInfoManager.m_CharacterIdentity;

		m_Dic_Info_Origin[SpineHelper.AvatarPart.HAT] = identity.m_SkinNum_Hat;
		m_Dic_Info_Origin[SpineHelper.AvatarPart.HAIR] = identity.m_SkinNum_Hair;
		m_Dic_Info_Origin[SpineHelper.AvatarPart.FACE] = identity.m_SkinNum_Face;
		m_Dic_Info_Origin[SpineHelper.AvatarPart.GLASSES] = identity.m_SkinNum_Glasses;
		m_Dic_Info_Origin[SpineHelper.AvatarPart.DRESS] = identity.m_SkinNum_Dress;
		m_Dic_Info_Origin[SpineHelper.AvatarPart.WEAPON] = identity.m_SkinNum_Weapon;

		// A separate copy, so selections never change the origin; RefreshPreview and OnClick_Apply
		// work by comparing the two maps.
		m_Dic_Info_Selected = new Dictionary<SpineHelper.AvatarPart, int>(m_Dic_Info_Origin);
	}

	// 상점: 파는 코스튬 전부, 옷장: 가진 코스튬
	List<int> GetItemList(SpineHelper.AvatarPart arg_Part)
	{
		if (m_Mode == Mode.INVENTORY)
		{
			// Returns a copy, so the list view cannot change InventoryManager's owned list through
			// it.
			return new List<int>(InventoryManager.m_list_Costume[arg_Part]);
		}

		List<int> list = new List<int>();
		// The table name uses the enum name as it stands (HAT gives "CostumeItems_HAT"), and the
		// "1=1" filter takes every row.
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, string.Format("CostumeItems_{0}", arg_Part), "1=1", false, new string[] { "image" });
		while (query.Step())
		{
			list.Add(query.GetInteger("image"));
		}
		query.Release();

		return list;
	}

	// 세트 목록 (CostumeItems_SetList 의 부위별 image 열, 0 은 그 부위 없음)
	Dictionary<int, CostumeDetail> GetSetList()
	{
		Dictionary<int, CostumeDetail> sets = new Dictionary<int, CostumeDetail>();

		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems_SetList", "1=1", false, new string[] { "uid", "hat", "hair", "face", "glasses", "dress", "weapon" });
		while (query.Step())
		{
			// AvatarPart is used as bit flags: a row whose hat and dress columns are non-zero
			// gives HAT | DRESS.
			SpineHelper.AvatarPart parts = 0;
			foreach (SpineHelper.AvatarPart part in PARTS)
			{
				if (query.GetInteger(part.ToString().ToLower()) != 0)
				{
					parts |= part;
				}
			}

			CostumeDetail detail = new CostumeDetail(parts);
			foreach (SpineHelper.AvatarPart part in PARTS)
			{
				// An image is stored for every part, including 0; the m_Part mask decides which of
				// them count.
				detail.SetImage(part, query.GetInteger(part.ToString().ToLower()));
			}

			// Keyed by uid, so a later row with the same uid replaces the earlier one.
			sets[query.GetInteger("uid")] = detail;
		}
		query.Release();

		return sets;
	}

	// 고른 코스튬을 미리보기 캐릭터와 부위 칸에 입힌다
	void RefreshPreview()
	{
		// A throwaway identity dresses the preview without touching the user's real
		// CharacterIdentity.
		CharacterIdentity preview = new CharacterIdentity();
		preview.m_SkinNum_Hat = m_Dic_Info_Selected[SpineHelper.AvatarPart.HAT];
		preview.m_SkinNum_Hair = m_Dic_Info_Selected[SpineHelper.AvatarPart.HAIR];
		preview.m_SkinNum_Face = m_Dic_Info_Selected[SpineHelper.AvatarPart.FACE];
		preview.m_SkinNum_Glasses = m_Dic_Info_Selected[SpineHelper.AvatarPart.GLASSES];
		preview.m_SkinNum_Dress = m_Dic_Info_Selected[SpineHelper.AvatarPart.DRESS];
		preview.m_SkinNum_Weapon = m_Dic_Info_Selected[SpineHelper.AvatarPart.WEAPON];

		SpineHelper.SetAvatarFromData(m_Preview, preview);
		SpineHelper.DisablePart(m_Preview, SpineHelper.AvatarPart.MANDRAKE);

		foreach (SpineHelper.AvatarPart part in PARTS)
		{
			m_Dic_Slot[part].SetUnit(part, m_Dic_Info_Selected[part]);
			// Highlight rule: if the worn hat is 3 and hat 5 is selected, the hat slot is
			// highlighted; selecting 3 again clears it.
			m_Dic_Slot[part].Selected(m_Dic_Info_Selected[part] != m_Dic_Info_Origin[part]);
		}
	}

	/// <summary>
	/// Redraws the unit states of every part list and of the set list; it is called after a set is
	/// chosen, after a purchase and after a change.
	/// </summary>
	void RefreshLists()
	{
		foreach (view_CostumeList list in m_Dic_List.Values)
		{
			list.RefreshUnitState();
		}
		m_SetList.RefreshUnitState();
	}

	// 목록에서 코스튬을 고른다 (arg_Preview: 미리보기에 입힌다)
	public void OnClick_Select(SpineHelper.AvatarPart arg_Part, int arg_Uid, bool arg_Preview)
	{
		// With arg_Preview false only the selection is recorded; the preview and the slots keep
		// their old look until the next RefreshPreview.
		m_Dic_Info_Selected[arg_Part] = arg_Uid;

		if (arg_Preview)
		{
			RefreshPreview();
		}
	}

	// 세트를 통째로 고른다
	public void OnClick_SelectSet(CostumeDetail arg_Detail)
	{
		foreach (SpineHelper.AvatarPart part in PARTS)
		{
			// Only parts in the set's mask are overwritten; the other parts keep their current
			// selection.
			if ((arg_Detail.m_Part & part) != 0)
			{
				m_Dic_Info_Selected[part] = arg_Detail.GetImage(part);
			}
		}

		RefreshPreview();
		// Unlike OnClick_Select, this also redraws the lists, because several parts may have
		// changed at once.
		RefreshLists();
	}

	// 세트에 든 코스튬을 부위 칸에 보인다
	public void OnClick_ShowSet(int arg_Uid, CostumeDetail arg_Detail)
	{
		foreach (SpineHelper.AvatarPart part in PARTS)
		{
			// Only the slots change here and the selection stays as it was; parts outside the set
			// show image 0, unhighlighted, until RefreshPreview redraws the slots.
			bool inSet = (arg_Detail.m_Part & part) != 0;

			m_Dic_Slot[part].SetUnit(part, inSet ? arg_Detail.GetImage(part) : 0);
			m_Dic_Slot[part].Selected(inSet);
		}
	}

	// 코스튬 구입: 코인/캐시를 고르는 창을 띄운다
	public void OnClick_Buy(SpineHelper.AvatarPart arg_Part, int arg_Uid)
	{
		// The selector box is parented under the "UI" object and calls onconfirm_Buy back with the
		// chosen currency and cost.
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/MessageBoxes/mbox_CostumeSelector"));
		go.transform.SetParent(GameObject.Find("UI").transform);
		go.GetComponent<mbox_CostumeSelector>().SetItem(arg_Part, arg_Uid, onconfirm_Buy);
	}

	void onconfirm_Buy(SpineHelper.AvatarPart arg_Part, int arg_Image, CostType arg_CostType, int arg_Cost)
	{
		// Returns without sending anything when the user lacks the chosen currency.
		if (!UserInfoManager.CheckCurrencyEnough(arg_CostType, arg_Cost))
		{
			return;
		}

		CostumeItemData item = new CostumeItemData();
		item.CostumeItemType = ToCostumeItemType(arg_Part);
		item.OpenUid = arg_Image;
		// The client CostType maps to the packet's CostTypes: CASH stays CASH, and any other value
		// becomes COIN.
		item.CostBuy = new UserCost(arg_CostType == CostType.CASH ? CostTypes.CASH : CostTypes.COIN, arg_Cost);

		CostumeItemBuyRequest request = new CostumeItemBuyRequest();
		// Requests carry the current serial, and successful responses store the serial the server
		// returns.
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.CurrentCoin = UserInfoManager.prop_Coin;
		request.CurrentCash = UserInfoManager.prop_Cash;
		request.BuyCostumeItem = item;

		// The scene stays blocked until the response arrives; the handler unblocks it first on
		// both the success and the failure path.
		LoadingIndicator.BlockScene();
		Undisposables.m_NetworkManager.Send<CostumeItemBuyRequest, CostumeItemBuyResponse>(request, response_CostumeItemBuyResponse);
	}

	void response_CostumeItemBuyResponse(BinaryPacket<CostumeItemBuyResponse> packet)
	{
		LoadingIndicator.UnblockScene();

		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			foreach (CostumeItemData item in packet.Data.ChangedCostumeItemDataList)
			{
				SpineHelper.AvatarPart part = ToAvatarPart(item.CostumeItemType);
				// Avoids duplicate entries when the server reports an item that is already owned.
				if (!InventoryManager.m_list_Costume[part].Contains(item.OpenUid))
				{
					InventoryManager.m_list_Costume[part].Add(item.OpenUid);
				}
				// The key uses the enum name, e.g. "costume_HAT_12", set to 1.
				PlayerPrefs.SetInt(string.Format("costume_{0}_{1}", part, item.OpenUid), 1);

				// Local currency drops by the cost of each changed item; cost types other than
				// CASH or COIN deduct nothing.
				if (item.CostBuy.CostType == CostTypes.CASH)
				{
					UserInfoManager.prop_Cash -= item.CostBuy.Cost;
				}
				else if (item.CostBuy.CostType == CostTypes.COIN)
				{
					UserInfoManager.prop_Coin -= item.CostBuy.Cost;
				}
			}

			UserInfoManager.Refresh();
			RefreshLists();
		}
		else
		{
			// On failure only the result number is logged; inventory, currency and lists stay
			// unchanged.
			Debug.Log("CostumeItemBuyResponse : " + packet.Data.ResultNumber);
		}
	}

	// 고른 코스튬으로 갈아입는다 (가진 것만)
	public void OnClick_Apply()
	{
		ChangeAvataRequestV2 request = new ChangeAvataRequestV2();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.ChangeAvataList = new List<UserAvataChangeData>();

		// Only parts whose selection differs from the worn costume are sent.
		foreach (SpineHelper.AvatarPart part in PARTS)
		{
			int image = m_Dic_Info_Selected[part];
			if (image == m_Dic_Info_Origin[part])
			{
				continue;
			}

			UserAvataChangeData change = new UserAvataChangeData();
			change.CostumeItemType = ToCostumeItemType(part);
			change.Id = image;

			// A free catalogue entry is sent as NO_CHARGE and an owned one as CHARGE; anything
			// else is dropped, so a previewed store item that was never bought is not sent.
			if (IsFreeCostume(part, image))
			{
				change.CostumeItemGetRootType = CostumeItemGetRootTypes.NO_CHARGE;
			}
			else if (InventoryManager.m_list_Costume[part].Contains(image))
			{
				change.CostumeItemGetRootType = CostumeItemGetRootTypes.CHARGE;
			}
			else
			{
				continue;
			}

			request.ChangeAvataList.Add(change);
		}

		// Sends nothing when no part qualifies.
		if (request.ChangeAvataList.Count == 0)
		{
			return;
		}

		Undisposables.m_NetworkManager.Send<ChangeAvataRequestV2, ChangeAvataResponseV2>(request, response_ChangeAvataResponse);
	}

	void response_ChangeAvataResponse(BinaryPacket<ChangeAvataResponseV2> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			CharacterIdentity identity = UserInfoManager.m_CharacterIdentity;
			// The identity is updated from the server's list of changes, not from the request.
			foreach (UserAvataChangeData change in packet.Data.ChangedAvataList)
			{
				switch (change.CostumeItemType)
				{
					case CostumeItemTypes.HAT: identity.m_SkinNum_Hat = change.Id; break;
					case CostumeItemTypes.HAIR: identity.m_SkinNum_Hair = change.Id; break;
					case CostumeItemTypes.FACE: identity.m_SkinNum_Face = change.Id; break;
					case CostumeItemTypes.GLASSES: identity.m_SkinNum_Glasses = change.Id; break;
					case CostumeItemTypes.DRESS: identity.m_SkinNum_Dress = change.Id; break;
					case CostumeItemTypes.WEAPON: identity.m_SkinNum_Weapon = change.Id; break;
				}
			}

			// SetOrigin resets both maps to the new worn look, which also drops any previewed but
			// unsent choices.
			SetOrigin();
			RefreshPreview();
			RefreshLists();
		}
		else
		{
			Debug.Log("ChangeAvataResponseV2 : " + packet.Data.ResultNumber);
		}
	}

	// CostumeItems 에 있는 (팔지 않는) 코스튬: 기본 / 보상
	static bool IsFreeCostume(SpineHelper.AvatarPart arg_Part, int arg_Image)
	{
		// True when at least one CostumeItems row matches the lowercase part type and image with
		// an itemtype other than 'sell'; only the first step is checked.
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("type='{0}' and image='{1}' and itemtype != 'sell'", arg_Part.ToString().ToLower(), arg_Image), false, new string[] { "skin" });
		bool free = query.Step();
		query.Release();

		return free;
	}

	static CostumeItemTypes ToCostumeItemType(SpineHelper.AvatarPart arg_Part)
	{
		// Converts by enum member name, e.g. AvatarPart.HAT to CostumeItemTypes.HAT; Enum.Parse
		// throws ArgumentException if no member of the same name exists.
		return (CostumeItemTypes)Enum.Parse(typeof(CostumeItemTypes), arg_Part.ToString());
	}

	static SpineHelper.AvatarPart ToAvatarPart(CostumeItemTypes arg_Type)
	{
		// The same name-based conversion in the other direction, used for the parts reported in
		// purchase responses.
		return (SpineHelper.AvatarPart)Enum.Parse(typeof(SpineHelper.AvatarPart), arg_Type.ToString());
	}
}
