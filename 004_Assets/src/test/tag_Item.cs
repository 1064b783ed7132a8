/*
 * Holds item identifiers, inventory index, timeout flag and category on an object.
 */
using UnityEngine;

public class tag_Item : MonoBehaviour
{
	public int m_uid;
	public int m_setid;
	public int m_inventoryIndex;
	public bool m_Timeout;
	public Category m_Category;

	private void start ()
	{
		m_Timeout = false;
	}
}
