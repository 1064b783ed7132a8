/*
 * Writes a price into a child label that Initialize looks up, so Initialize must run before
 * SetPrice.
 */
using UnityEngine;
using UnityEngine.UI;
public class ctl_UpgradeButton : MonoBehaviour
{
	UILabel m_lbl_Price;
	
	public void Initialize()
	{
		m_lbl_Price = ObjectFinder.Seek(gameObject, "ctl_lbl_Value").GetComponent<UILabel>();
	}
	
	public void SetPrice(int arg_Price)
	{
		m_lbl_Price.text = arg_Price.ToString();
	}
}
