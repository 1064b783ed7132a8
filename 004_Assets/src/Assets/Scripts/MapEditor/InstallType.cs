/// <summary>
/// 설치하려는 오브젝트를 어디서 가져왔는지.
/// </summary>
public enum InstallType
{
	NONE,
	NEW,
	FROM_STORE,
	FROM_LIST_STORE,
	FROM_INVENTORY,
}
