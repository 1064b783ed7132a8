/*
 * Base handler for a factory object: the constructor caches the root and its Factory component,
 * most click hooks are empty virtuals for subclasses, and OnClick_OK hides the handler and
 * recomputes draw depth.
 */
using VELROVIK;
using UnityEngine;
using FOM.GameContent;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

public class bh_Factory
{
	protected GameObject m_go_Root;
	protected Factory m_House;
	
	public bh_Factory(GameObject arg_Root)
	{
		m_go_Root = arg_Root;
		m_House = arg_Root.GetComponent<Factory>();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnClick_OK(bool buildnow = false)
	{
		HideHandeler();

        UnityEngine.BoxCollider2D _collider = ObjectFinder.Seek(m_go_Root, "LandCollider").GetComponent<UnityEngine.BoxCollider2D>();
		// The cast applies before the multiply, so depth is truncated and then scaled: y 2.5 and
		// offset -0.5 give -(2.5-0.375) = -2.125, truncated to -2, times 10 is -20.
		int nDepth = (int)-(_collider.transform.position.y + _collider.offset.y *0.75f ) * 10;
		m_House.m_go_AniClip.GetComponent<Renderer>().sortingOrder = nDepth + (int)eObjectDepthValue.Base;
		// Both colliders take z = -nDepth, so their z follows the same order as the sprite's
		// sortingOrder.
		m_House.m_go_MainCollider.transform.localPosition = new Vector3(0, 0, -nDepth);
		m_House.m_go_MainCollider_colorized.transform.localPosition = new Vector3(0, 0, -nDepth);
	}
	
	public virtual void OnClick_MainCollider()
	{
	}
	
	public virtual void OnClick_Rotate()
	{
		m_House.Rotate();
	}
	
	public virtual void OnClick_Cancel()
	{
	}
	
	public virtual void OnClick_Inventory()
	{
	}
	
	public virtual void OnClick_Sell()
	{
	}
	
	public void HideHandeler()
	{
		m_go_Root.GetComponent<Factory>().m_go_Handler.GetComponent<Handler>().Hide();
	}
	public void Destory()
	{
		m_go_Root.GetComponent<Factory>().m_go_Handler.GetComponent<Handler>().Destory(m_go_Root);
	}
}
