using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

using SyleRen.Network;

using UnityEngine;

using Math = System.Math;

/// <see cref="Category.THEME"/>
public class catresolver_store_Theme : catresolver_Store
{
	#region Variables
	private GameObject m_SelectedCell = null;
	private int m_ObjectSetCounter;
	#endregion 

	#region Constructors and Destructor
	public catresolver_store_Theme(rootview_Store arg_Store) : base(arg_Store)
	{
	}
	#endregion

	#region Inherited Methods
	public override void ChangeTab()
	{
		base.ChangeTab();

		// 컨텐츠 갯수 계산
		m_CellCount = GetMaxCount();

		// 유효하지 않은 셀들을 정리한다.
		HideUnusedCell();
	}

	/// <summary>
	/// 상점 테마  셀을 선택했다면....
	/// 세부 동작은 아래와 같다.
	/// 상점을 락하고 -> 해당 테마의 상세항목 출력
	/// </summary>
	/// <param name="arg_Sender"></param>
	public override void Show(GameObject arg_Sender)
	{
		base.Show(arg_Sender);

		// UID정보를 가져온다.
		int uid = arg_Sender.GetComponent<tag_Item>().m_setid;

		// 상점 테마팝업 열기.
		m_Store.m_view_ThemePopup.Show(Category.THEME, uid);
	}

	/// <summary>
	/// 현재 아이템의 언락에 필요한 정보가 없다.
	/// 테마에서는 필요하나, 아이템은 필요하지 않다.
	/// 제네릭 컨셉이 틀어지지 않도록 이곳에서 캐치하고 처리한다.
	/// </summary>
	public override void UnLock(GameObject arg_Sender)
	{
		base.UnLock(arg_Sender);
	}

	/// <summary>
	/// UI에서 스크롤 할 때 UI 객체의 위치 변화및 현재 보여지는 내용의 변화가 간헐적으로 감지되는 문제가 있다.
	/// 감지되지 않은 변화를 수동으로 동기화할 수 있도록 Refresh함수를 추가했다.
	/// </summary>
	public override void Refresh()
	{
		// 비교적 가벼운 함수[SetSprite]를 호출하기 때문에 전체 리프레시로 구현하였다.
		Transform Contents = m_Store.m_go_Contents.transform;

		m_Store.m_wcontent_This.maxIndex = m_CellCount - 1;

		for (int i = 0; i < Contents.childCount; ++i)
		{
			Transform Theme = Contents.GetChild(i).Find("view_Theme");

			// 비활성화된 객체라면 뒤에 검사할 필요 없이 탈출한다.
			if (!Theme.gameObject.activeSelf)
				break;

			for (int j = 0; j < 2; ++j)
			{
				view_Store_ThemeUnit Unit = Theme.Find(string.Format("view_Section_{0}", j + 1)).GetComponent<view_Store_ThemeUnit>();
				Unit.Refresh();
			}
		}
	}

	/// <summary>
	/// 상점 테마셋 정보를 DB에서 읽어서 뷰포트의 컨텐츠를 명시된 Cell에 삽입합니다.
	/// 상점에서 표시되는 셀은 두개씩 [좌,우] 슬롯을 가지고있으므로 [N,N+1]형태의 컨텐츠가 들어있습니다.
	/// </summary>
	/// <param name="arg_This">컨텐츠를 표시할 대상 셀</param>
	/// <param name="arg_Wrap">셀의 인덱스</param>
	/// <param name="arg_Real">데이터테이블의 0시작 Row값. 동작시 현재 스크롤바의 위치 값 - 1  (-값 발생)</param>
	protected override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
		// 음수값은 더이상 사용할 필요가 없다.
		if (arg_Real <= -1)
			return;

		// 컨텐츠 갯수 증가
		base.UpdateCell(arg_This, arg_Wrap, arg_Real);

		// view_Theme 객체 내부에 좌우 view_Section_N객체 데이터를 셀 단위로 하나씩 읽어들인다.
		for (int i = 0; i < 2; ++i)
		{
			GameObject Section = ObjectFinder.Seek(arg_This, "view_Theme", string.Format("view_Section_{0}", i + 1));

			// 표시할 내용이 있는경우 섹션을 활성화
			if ((arg_Real * 2 + i) < m_ObjectSetCounter)
			{
				int Offset = arg_Real * 2 + i;

				Section.SetActive(true);
				Section.GetComponent<view_Store_ThemeUnit>().DisplaySlot(Offset + 1);
			}
			else
			{
				Section.SetActive(false);
			}
		}
	}

	/// <summary>
	/// DB에 세팅된 상점에 표시될 테마셋 데이터의 갯수를 계산하여 ContentsCell에 표시될 해야할 Cell의 갯수를 반환한다.
	/// 표시되는 데이터는 2개씩이고, 0개의 데이터가 있으면 0을, 1개의 데이터가 있으면 1을, 2개의 데이터가 있으면 1을, 3개의 데이터가 있으면2를 반환한다.
	/// </summary>
	/// <returns></returns>
	protected override int GetMaxCount()
	{
		// 데이터 갯수 구하기
		int Count = 0;
		SQLiteQuery qr_ThemeSetCount = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ThemeSets", string.Empty, false, "name");
		while (qr_ThemeSetCount.Step())
			Count++;
		qr_ThemeSetCount.Release();

		m_ObjectSetCounter = Count;

		// 슬롯은 2개씩이들어있으므로 2로 나눠준다.
		return (int)Math.Ceiling(Count / 2.0f);
	}

	/// <summary>
	/// 셀의 Image아이콘을 세팅함
	/// </summary>
	/// <param name="arg_Cell"></param>
	/// <param name="arg_Uid"></param>
	private void SetThumbnail(GameObject arg_Cell, int arg_Uid)
	{
		UISprite Thumbnail = ObjectFinder.Seek(arg_Cell, "img_Object").GetComponent<UISprite>();
		m_ResourcePool.SetSprite(Thumbnail, AssetResourcePool.AtlasType.THEMESET, arg_Uid, true);
	}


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

		if (arg_Unlocked)
		{
		}
		else
		{
			ObjectFinder.Seek(arg_Cell, "btn_Purchase").GetComponent<btn_TextIcon>().SetIcon(arg_Query.GetString("costtype_unlock").Equals("cash") ? "icon_star" : "icon_coin");
			ObjectFinder.Seek(arg_Cell, "btn_Purchase").GetComponent<btn_TextIcon>().SetText(arg_Query.GetInteger("cost_unlock").ToString("#,##0"));

			ObjectFinder.Seek(arg_Cell, "view_Locker", "lbl_Normal").GetComponent<UILabel>().text = ConditionChecker.GetDescription(arg_Query);
		}
	}
	#endregion
}
