/*
 * Base behaviour that Deco and Tile delegate clicks and per-frame updates to. It keeps the root
 * object and reaches the Building component on it for the map index and the handler display.
 * Confirming hides the handler and sends SortBuilding.
 */
using UnityEngine;

// 장식, 타일 행동의 기본 (집은 bh_House, 공장은 bh_Factory)
public class bh_Building
{
	protected GameObject m_go_Root;
	protected Transform m_tf_Root;

	public bh_Building(GameObject arg_Root)
	{
		m_go_Root = arg_Root;
		m_tf_Root = arg_Root.transform;
	}

	public virtual void Update()
	{
	}

	public virtual void onclick_MainCollider()
	{
	}

	// 배치 확정: 핸들러와 영역 표시를 숨기고 깊이를 다시 잡는다.
	public virtual void onclick_handler_OK(bool buildnow = false)
	{
		HideHandeler();
		// DontRequireReceiver lets this run for tiles, which have no SortBuilding method.
		m_go_Root.SendMessage("SortBuilding", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void onclick_handler_Cancel()
	{
	}

	public virtual void onclick_handler_Inventory()
	{
	}

	public virtual void onclick_handler_Sell()
	{
	}

	public int GetTileIndex()
	{
		// Goes through the virtual GetMapIndex, so a deco answers with its own size.
		return m_go_Root.GetComponent<Building>().GetMapIndex();
	}

	public void HideHandeler()
	{
		m_go_Root.GetComponent<Building>().ShowHandler(false);
		m_go_Root.GetComponent<Building>().ShowRegionChecker(false);
	}

	public void Destory()
	{
		if (m_go_Root != null)
		{
			// The root's Handler hides itself and then destroys the whole root object.
			m_go_Root.GetComponent<Building>().m_go_Handler.GetComponent<Handler>().Destory(m_go_Root);
		}
	}
}
