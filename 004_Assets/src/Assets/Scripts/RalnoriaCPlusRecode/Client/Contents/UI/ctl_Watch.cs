/*
 * Shows a colon-separated time as hours and minutes, for example "3:45" as "3h 45m". Initialize
 * must run first, and the input needs at least one colon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ctl_Watch : MonoBehaviour
{
	UILabel m_WatchValue;
	
	void Awake()
	{
		
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	public void Initialize()
	{
		m_WatchValue = ObjectFinder.Seek(gameObject, "ctl_lbl_Value").GetComponent<UILabel>();
	}
	
	public void SetTime(string arg_Time)
	{
		string[] temp = arg_Time.Split(':');
		m_WatchValue.text = string.Format("{0}h {1}m", temp[0], temp[1]);
	}
}
