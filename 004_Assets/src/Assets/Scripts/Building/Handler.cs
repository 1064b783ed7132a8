using UnityEngine;

// 건물 위에 뜨는 조작 버튼 묶음 (확인, 취소, 회전 / 창고, 판매)
public class Handler : MonoBehaviour
{
	// MAP: 맵에 놓인 것을 편집, INVENTORY: 창고에서 꺼내 설치, STORE: 상점에서 사서 설치
	public enum HandlerType
	{
		MAP,
		INVENTORY,
		STORE,
	}

	HandlerType m_Type;

	public void Show(HandlerType arg_Type, BuildingType arg_BuildingType)
	{
		m_Type = arg_Type;
		gameObject.SetActive(true);

		// 창고, 판매 버튼은 맵에 놓인 것에만
		GameObject option = ObjectFinder.Seek(gameObject, "[group_option]");
		if (option != null)
			option.SetActive(m_Type == HandlerType.MAP);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Destory(GameObject arg_Root)
	{
		Hide();
		GameObject.Destroy(arg_Root);
	}
}
