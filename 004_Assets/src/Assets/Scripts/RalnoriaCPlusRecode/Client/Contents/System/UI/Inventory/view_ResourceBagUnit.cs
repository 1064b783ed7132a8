using UnityEngine;

// 자원 가방의 한 칸: 자원 그림과 개수
public class view_ResourceBagUnit : MonoBehaviour
{
	int m_Uid;

	public void SetUid(int arg_Uid)
	{
		m_Uid = arg_Uid;
		Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(gameObject, "spr_Resource").GetComponent<UISprite>(), AssetResourcePool.AtlasType.RESOURCE, m_Uid, true);
	}

	public void SetNumber(string arg_Number)
	{
		ObjectFinder.Seek(gameObject, "lbl_Normal_Number").GetComponent<UILabel>().text = arg_Number;
	}

	// 칸이 넘칠 때만 끌어서 스크롤한다
	public void SetDraggable(bool arg_Draggable)
	{
		GetComponent<UIDragScrollView>().enabled = arg_Draggable;
	}

	// 빈 칸이면 자원 그림과 개수를 감춘다
	public void SetOnOff(bool arg_On)
	{
		ObjectFinder.Seek(gameObject, "spr_Resource").SetActive(arg_On);
		ObjectFinder.Seek(gameObject, "lbl_Normal_Number").SetActive(arg_On);
	}
}
