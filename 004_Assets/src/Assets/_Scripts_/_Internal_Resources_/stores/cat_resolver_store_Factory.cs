/*
 * Drives the factory tab of the store from the local "Factories" table. ChangeTab builds the
 * ordered list of factory ids and the cell count, and UpdateCell then fills each scroll cell with
 * two factory slots from that list, so ChangeTab has to run first. A slot is drawn as purchasable,
 * locked with an unlock price, or full when the owned amount has reached maxcount. Purchase checks
 * currency and hands the chosen cell to the map editor through onconfirm_Purchase. UnLock asks for
 * confirmation and sends a FactoryUnlockRequest; on success, response_FactoryUnlockResponse
 * updates currency and the unlock list and redraws the store.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

using SyleRen.Network;
using SyleRen.Network.Packet;

using System.Collections.Generic;

using UnityEngine;

using Math = System.Math;

/// <see cref="Category.FACTORY"/>
public class catresolver_store_Factory : catresolver_Store
{
	#region Variables

	/// <summary>
	/// Set by Purchase just before onconfirm_Purchase reads its tag_Item uid to place the factory.
	/// </summary>
	private GameObject m_SelectedCell;

	/// <summary>
	/// Cached copy of m_FactoryIdList.Count taken in GetMaxCount; UpdateCell compares each slot
	/// offset against it to decide whether the section is shown.
	/// </summary>
	private int m_RecordCount;

	/// <summary>
	/// Values of the table's "id" column in display order; slot offset cell * 2 + section indexes
	/// into it.
	/// </summary>
	private List<int> m_FactoryIdList;

	#endregion

	#region Constructors and Destructor

	public catresolver_store_Factory(rootview_Store arg_Store)
		: base(arg_Store)
	{
		m_FactoryIdList = new List<int>();
	}

	#endregion

	#region Inherited Methods

	public override void ChangeTab()
	{
		base.ChangeTab();

		// Cleared first so that switching back to this tab does not append the same ids again.
		m_FactoryIdList.Clear();

		// Only rows with is_enable_store = 'y' are taken, in the order of the sort column, which
		// becomes the starting display order.
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("is_enable_store = 'y' order by sort"), false, "*");
		while (qr.Step())
		{
			m_FactoryIdList.Add(qr.GetInteger("id"));
		}
		qr.Release();

		// Maxed-out ids are collected into a separate list because removing from m_FactoryIdList
		// while a foreach walks it would throw.
		List<int> sorter = new List<int>();
		foreach (int i in m_FactoryIdList)
		{
			if (AlreadyHasFactory(i))
				sorter.Add(i);
		}

		foreach (int i in sorter)
		{
			// Remove then Add moves the id to the end, and because sorter keeps the original
			// order, full factories end up last in their own sort order; for example [1,2,3,4]
			// with 2 and 3 full becomes [1,4,2,3].
			m_FactoryIdList.Remove(i);
			m_FactoryIdList.Add(i);
		}

		// 컨텐츠 갯수 계산
		m_CellCount = GetMaxCount();

		// 유효하지 않은 셀들을 정리한다.
		HideUnusedCell();
	}

	public override void Show(GameObject arg_Sender)
	{
		base.Show(arg_Sender);

		Debug.Log(string.Format("Selected factory's UID => {0}", arg_Sender.GetComponent<tag_Item>().m_uid));

		// 미리보여주기 모드
		ObjectFinder.Seek(m_Store.gameObject, "Root", "view_ItemSelector").GetComponent<view_itemSelector_Store>().Show(Category.FACTORY, arg_Sender.GetComponent<tag_Item>().m_uid);
	}

	public override void Purchase(GameObject arg_Sender)
	{
		base.Purchase(arg_Sender);

		// The row is looked up by uid, the value UpdateCell stored in tag_Item.m_uid, and only the
		// first matching row is read.
		SQLiteQuery reader = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", arg_Sender.GetComponent<tag_Item>().m_uid), false, "costtype", "cost");
		reader.Step();

		string costtype = reader.GetString("costtype");
		int cost = reader.GetInteger("cost");

		// Any costtype other than "coin" is checked as cash here; when funds are short nothing
		// else happens, and the reader is released on both paths.
		if (UserInfoManager.CheckCurrencyEnough(costtype.Equals("coin") ? CostType.COIN : CostType.CASH, cost))
		{
			m_SelectedCell = arg_Sender;

			// 상점 바닥이 항상 최상단에 있도록 설정
			m_Store.m_view_SetPopup.gameObject.SetActive(false);
			m_Store.m_view_ThemePopup.gameObject.SetActive(false);

			// The purchase goes straight to placement with no confirm box, so m_SelectedCell must
			// be assigned on the line above first.
			onconfirm_Purchase();
		}

		reader.Release();
	}

	public override void UnLock(GameObject arg_Sender)
	{
		SQLiteQuery reader = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", arg_Sender.GetComponent<tag_Item>().m_uid), false, "costtype_unlock", "cost_unlock");
		reader.Step();
		string costtype = reader.GetString("costtype_unlock");
		int cost = reader.GetInteger("cost_unlock");
		// costtype and cost are copied into locals before Release so that the confirm delegate can
		// still use them later.
		reader.Release();

		// The first delegate checks currency again when it is invoked and only then sends the
		// request; the second delegate does nothing.
		List<mbox_Window_Confirm.OnEndDelegate> result = new List<mbox_Window_Confirm.OnEndDelegate>();
		result.Add(() =>
		{
			if (UserInfoManager.CheckCurrencyEnough(costtype.Equals("coin") ? CostType.COIN : CostType.CASH, cost))
			{
				// 패킷 만들기
				FactoryUnlockRequest packet = new FactoryUnlockRequest();
				// The current transaction serial goes out with the request, and the response
				// handler stores the server's new serial on success.
				packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
				packet.FactoryId = arg_Sender.GetComponent<tag_Item>().m_uid;
				packet.CurrentCash = UserInfoManager.prop_Cash;
				packet.CurrentCoin = UserInfoManager.prop_Coin;

				// 패킷 서버로 보내기
				Undisposables.m_NetworkManager.Send<FactoryUnlockRequest, FactoryUnlockResponse>(packet, response_FactoryUnlockResponse);

				Debug.Log("* FactoryUnlockRequest sent * " + packet.FactoryId);
			}
		});
		result.Add(() =>
		{
		});

		// For the confirm box, "coin" and "cash" are mapped explicitly and any other cost type
		// becomes NONE.
		MessageBoxManager.ShowResourceConfirmBox(
			costtype.Equals("coin") ? CostType.COIN : costtype.Equals("cash") ? CostType.CASH : CostType.NONE,
			TextConvertor.Load(1400), cost, result);
	}
	#endregion

	#region Network Responses

	public void response_FactoryUnlockResponse(BinaryPacket<FactoryUnlockResponse> packet)
	{
		Debug.Log("* FactoryUnlockResponse : " + (FactoryUnlockResponse.Result)packet.Data.ResultNumber);

		// 잠금해제에 성공한 경우
		if (packet.Data.ResultNumber == 0)
		{
			// 유니크 아이템 목록에 추가하고, 아이템 잠금해제 목록에도 추가한다.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// Only the currency named in ChangedCurrency is overwritten with the server's value,
			// and Refresh is called afterwards so the new totals are shown.
			if (packet.Data.ChangedCurrency.CostType == CostTypes.CASH)
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
			if (packet.Data.ChangedCurrency.CostType == CostTypes.COIN)
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
			UserInfoManager.Refresh();

			// The uid added here makes UpdateCell treat the slot as unlocked even when
			// ConditionChecker.Check fails for it.
			InventoryManager.m_listUnlock_Factories.Add(packet.Data.FactoryId);

			// 아이템선택기 창을 닫는다.
			m_Store.onclick_itemselector_Close();
			// The store and both popups are refreshed so that slots show the new unlock state.
			m_Store.Refresh();
			m_Store.m_view_ThemePopup.Refresh();
			m_Store.m_view_SetPopup.Refresh();

			// 잠금해제되었습니다 토스트메세지
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1417));
		}
		// 잠금해제에 실패한 경우
		else
		{
			Debug.Log("FactoryUnlockResponse " + (FactoryUnlockResponse.Result)packet.Data.ResultNumber);
		}
	}
	#endregion

	#region Private Functions
	protected override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
		// 음수값은 더이상 사용할 필요가 없다.
		if (arg_Real <= -1)
			return;

		// 컨텐츠 갯수 증가
		base.UpdateCell(arg_This, arg_Wrap, arg_Real);

		// 셀 단위에 두개 슬롯을 담고있으므로,
		for (int i = 0; i < 2; ++i)
		{
			// Each cell holds view_Factory with two children, view_Section_1 and view_Section_2,
			// filled left then right.
			GameObject Section = ObjectFinder.Seek(arg_This, "view_Factory", string.Format("view_Section_{0}", i + 1));

			// 표시할 내용이 있는경우 섹션을 활성화
			if ((arg_Real * 2 + i) < m_RecordCount)
			{
				// For example, with arg_Real = 3 and i = 1 the offset is 7, the eighth id; if
				// m_RecordCount were 7 this section would be hidden instead.
				int Offset = arg_Real * 2 + i;

				Section.SetActive(true);

				// 정보 DB에서 가져오기
				SQLiteQuery qr_FactorySets = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("id={0}", m_FactoryIdList[Offset]), false, "uid", "name", "maxcount", "isnew", "discount", "costtype", "cost", "costtype_unlock", "cost_unlock", "condition1", "condition2", "condition3", "buildtime", "productcount", "product_1_uid", "product_2_uid", "product_3_uid", "product_4_uid", "product_5_uid", "product_6_uid", "product_7_uid", "product_8_uid");
				QueryBuilder.ConvinientBlock(qr_FactorySets, delegate
				{
					// UID정보를 셀 객체에 저장한다.
					Section.GetComponent<tag_Item>().m_uid = qr_FactorySets.GetInteger("uid");

					// 카테고리 정보를 셀 객체에 저장한다.
					Section.GetComponent<tag_Item>().m_Category = Category.FACTORY;

					// 잠금해제 여부 확인
					bool Unlocked = ConditionChecker.Check(qr_FactorySets) || InventoryManager.m_listUnlock_Factories.Contains(qr_FactorySets.GetInteger("uid"));

					// UID로 객체 보유 개수 체크
					int count = InventoryManager.GetObjectAmount(ItemCategory.FACTORY, qr_FactorySets.GetInteger("uid"));
					ObjectFinder.Seek(Section, "lbl_Count").GetComponent<UILabel>().text = string.Format("보유 개수 {0}/{1}", count, qr_FactorySets.GetInteger("maxcount"));
					// Once the owned count reaches maxcount, the slot is drawn through the locked
					// path, and then the purchase button, unlock button and locker are all hidden.
					if (count >= qr_FactorySets.GetInteger("maxcount"))
					{
						DisplaySlot(qr_FactorySets, Section, false);

						// ** 보유 개수를 초과한 건물의 표현
						ObjectFinder.Seek(Section, "btn_Purchase").SetActive(false);
						ObjectFinder.Seek(Section, "btn_Unlock").SetActive(false);
						ObjectFinder.Seek(Section, "view_Locker").SetActive(false);

						// Both branches set the name's color and effect because cells are reused
						// while scrolling and would otherwise keep the previous slot's style.
						ObjectFinder.Seek(Section, "lbl_SetName").GetComponent<UILabel>().color = Color.black;
						ObjectFinder.Seek(Section, "lbl_SetName").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
					}
					else
					{
						DisplaySlot(qr_FactorySets, Section, Unlocked);

						ObjectFinder.Seek(Section, "lbl_Full").SetActive(false);
						ObjectFinder.Seek(Section, "lbl_SetName").GetComponent<UILabel>().color = Color.white;
						ObjectFinder.Seek(Section, "lbl_SetName").GetComponent<UILabel>().effectStyle = UILabel.Effect.Shadow;
					}

					// 이미지 변경
					SetThumbnail(Section, qr_FactorySets.GetInteger("uid"));
					// 제작가능한 자원 표시
					SetProduct(qr_FactorySets, ObjectFinder.Seek(Section, "[group_product]").gameObject, m_Uid);
				});
			}
			else
			{
				Section.SetActive(false);
			}
		}
	}

	protected override int GetMaxCount()
	{
		m_RecordCount = GetRecordCount();

		// Two slots fit in each cell, so the count is rounded up: 5 records give 3 cells, 4 give
		// 2, and 0 give 0.
		return (int)Math.Ceiling(m_RecordCount / 2.0f);
	}

	/// <summary>
	/// 상점에 괴롤 표시될 건물 데이터 셀의 갯수를 실시간으로 구한다.
	/// </summary>
	/// <returns></returns>
	private int GetRecordCount()
	{
		return m_FactoryIdList.Count;
	}

	/// <summary>
	/// 셀의 Image아이콘을 세팅함
	/// </summary>
	/// <param name="arg_Cell"></param>
	/// <param name="arg_Uid"></param>
	private void SetThumbnail(GameObject arg_Cell, int arg_Uid)
	{
		UISprite Thumbnail = ObjectFinder.Seek(arg_Cell, "img_Object").GetComponent<UISprite>();

		m_ResourcePool.SetSprite(Thumbnail, AssetResourcePool.AtlasType.FACTORY, arg_Uid, true);
	}

	/// <summary>
	/// 건물이 제작할 수 있는 자원을 표시한다.
	/// </summary>
	/// <param name="arg_Qr"></param>
	private void SetProduct(SQLiteQuery arg_Qr, GameObject arg_Cell, int arg_Uid)
	{
		// productcount decides both the "more than three" marker and how many of the three
		// thumbnails are shown; only product_1..3 are read here.
		int ProductCount = arg_Qr.GetInteger("productcount");

		// 건물이 생산할 수 있는 자원의 종류가 3종류보다 많다면 [제작가능자원] 아래에 '3+' 문구가 표시된다.
		ObjectFinder.Seek(arg_Cell, "img_etc").SetActive(ProductCount > 3);

		// 최대 3종류의 제작가능 자원을 표시
		for (int i = 0; i < 3; ++i)
		{
			// Thumbnail children are named img_product_00 to img_product_02, while the product
			// columns start at 1, hence i + 1 below.
			GameObject ThumbNail = arg_Cell.transform.Find("img_product_0" + i).gameObject;

			// 현재 인덱스의 자원을 표시한다.
			if (i < ProductCount)
			{
				ThumbNail.SetActive(true);

				int product_uid = arg_Qr.GetInteger(string.Format("product_{0}_uid", i + 1));

				m_ResourcePool.SetSprite(ThumbNail.GetComponent<UISprite>(), AssetResourcePool.AtlasType.RESOURCE, product_uid, false);
			}
			else
			{
				ThumbNail.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 해당 아이디로 만들 수 있는 맥스 카운트에 도달했는지 여부를 반환
	/// </summary>
	/// <param name="arg_Id"></param>
	/// <returns>true : 보유개수 초과</returns>
	private bool AlreadyHasFactory(int arg_Id)
	{
		bool hasFactory = true;

		// 해당 건물이 소유 할 수 있는 최대 개수를 확인한다.
		SQLiteQuery reader = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("id={0}", arg_Id), false, "*");
		reader.Step();
		// The id is mapped to its uid because inventory amounts are keyed by uid, and the result
		// is true when the owned amount is greater than or equal to maxcount.
		hasFactory = InventoryManager.GetObjectAmount(ItemCategory.FACTORY, reader.GetInteger("uid")) >= reader.GetInteger("maxcount");
		reader.Release();

		return hasFactory;
	}
	#endregion

	#region Private Methods

	/// <summary>
	/// 셀 객체에 변수를 연결하여 상점 슬롯을 세팅한다.
	/// </summary>
	/// <param name="arg_Query"></param>
	/// <param name="arg_Cell"></param>
	private void DisplaySlot(SQLiteQuery arg_Query, GameObject arg_Cell, bool arg_Unlocked)
	{
		ObjectFinder.Seek(arg_Cell, "lbl_SetName").GetComponent<UILabel>().text = arg_Query.GetString("name");

		// 테마를 아직 구매하지 못했을 때는 잠금용 패널을 표시한다.
		ObjectFinder.Seek(arg_Cell, "view_Locker").SetActive(!arg_Unlocked);

		// The locked and unlocked background names are set on both the sprite and the button's
		// normal sprite so the button does not switch back to the old look.
		ObjectFinder.Seek(arg_Cell, "frame_BG").GetComponent<UISprite>().spriteName = arg_Unlocked ? "rect_01_06" : "rect_01_07";
		ObjectFinder.Seek(arg_Cell, "frame_BG").GetComponent<UIButton>().normalSprite = arg_Unlocked ? "rect_01_06" : "rect_01_07";

		ObjectFinder.Seek(arg_Cell, "btn_Purchase").SetActive(arg_Unlocked);
		if (arg_Unlocked)
		{
			// A "cash" cost gets the star icon and anything else gets the coin icon; costs are
			// shown with group separators, so 12500 becomes "12,500".
			ObjectFinder.Seek(arg_Cell, "btn_Purchase").GetComponent<btn_TextIcon>().SetIcon(arg_Query.GetString("costtype").Equals("cash") ? "icon_star" : "icon_coin");
			ObjectFinder.Seek(arg_Cell, "btn_Purchase").GetComponent<btn_TextIcon>().SetText(arg_Query.GetInteger("cost").ToString("#,##0"));
		}
		else
		{
			ObjectFinder.Seek(arg_Cell, "btn_Unlock").GetComponent<btn_TextIcon>().SetIcon(arg_Query.GetString("costtype_unlock").Equals("cash") ? "icon_star" : "icon_coin");
			ObjectFinder.Seek(arg_Cell, "btn_Unlock").GetComponent<btn_TextIcon>().SetText(arg_Query.GetInteger("cost_unlock").ToString("#,##0"));

			// Locked slots show the unlock condition text built from the same row.
			ObjectFinder.Seek(arg_Cell, "view_Locker", "lbl_Normal").GetComponent<UILabel>().text = ConditionChecker.GetDescription(arg_Query);
		}
	}

	/// <summary>
	/// 선택된 자원을 구매하는 메소드.
	/// 세부 동작은 아래와 같음.
	/// 
	/// 상점 베이스 닫기 -> 편집모드 진입 -> 선택된 자원 배치
	/// </summary>
	public void onconfirm_Purchase()
	{
		// 상점 베이스 닫기 -> 편집모드 진입 -> 선택된 자원 배치
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().Hide();
		// The order is to hide the store, enter edit mode, and then install the selected factory
		// uid as a FROM_STORE placement.
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>().onclick_EditMode(true);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().InstallObject(Category.FACTORY, m_SelectedCell.GetComponent<tag_Item>().m_uid, InstallType.FROM_STORE);
	}
	#endregion
}
