/// <summary>
/// 인벤토리 목록의 셀: 상점 셀처럼 카테고리(탭)별 하위 뷰 중 하나만 보여준다 (테마 하위 뷰는 없다).
/// </summary>
public class cell_Inven : cell_Store
{
}
