/*
 * Writes coin time, coin amount and size strings into the value labels under three named child
 * groups.
 */
using UnityEngine;

public class view_Information : MonoBehaviour
{
	public void SetCoinTime(string arg_CoinTime)
	{
		ObjectFinder.Seek(this.gameObject, "[info_time]", "[value]", "lbl_value").GetComponent<UILabel>().text = arg_CoinTime;
	}
	
	public void SetCoinAmount(string arg_CoinAmount)
	{
		ObjectFinder.Seek(this.gameObject, "[info_value]", "[value]", "lbl_value").GetComponent<UILabel>().text = arg_CoinAmount;
	}
	
	public void SetSize(string arg_Size)
	{
		ObjectFinder.Seek(this.gameObject, "[info_size]", "[value]", "lbl_value").GetComponent<UILabel>().text = arg_Size;
	}
}
