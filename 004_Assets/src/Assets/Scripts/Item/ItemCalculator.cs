/// <summary>
/// 인벤토리 목록 한 종류에 아이템을 더하고 빼는 계산기.
/// </summary>
public abstract class ItemCalculator
{
	public abstract void AddItem(int arg_UID, int arg_Count, params object[] arg_Params);

	public abstract void RemoveItem(int arg_UID, int arg_Count, params object[] arg_Params);

	public abstract int GetSlotKey(int arg_UID);
}
