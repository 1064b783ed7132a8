/// <summary>
/// 상점 목록의 (세트 uid, 단일 아이템 여부) 한 쌍
/// </summary>
public struct IntBoolPair
{
	public int m_Int;
	public bool m_Bool;

	public IntBoolPair(int arg_Int, bool arg_Bool)
	{
		m_Int = arg_Int;
		m_Bool = arg_Bool;
	}
}
