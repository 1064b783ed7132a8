using System;
using UnityEngine;

public class ctl_IncomeTimerButton : MonoBehaviour
{
	private int	m_TimeStamp;

	/// <summary>
	/// 누적 수입
	/// </summary>
	private int m_Income;					// 누적 수입

	private DateTime m_time_FromHere; 		// 시간이 시작되는 시점

	public bool	m_flag_RunTimer = false;	// 타이머 실행 여부

	private UISprite	m_img_Timer;
	private UILabel		m_lbl_Timer;
	
	// Use this for initialization
	void Awake()
	{
	}
	
	void OnEnable()
	{
	}
	
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void FixedUpdate()
	{
		if (!m_flag_RunTimer)
			return;

		int		curTimeIntro	= (int)(DateTime.Now - m_time_FromHere).TotalSeconds;
		// 다되었으면
		if (m_TimeStamp <= curTimeIntro)
		{
			StopTimer();
		}
		else	//안되었으면
		{
			TimeSpan		newTime = (TimeSpan.FromSeconds(m_TimeStamp - curTimeIntro));

			m_lbl_Timer.text	= newTime.ToString();
		}
	}

	public void Initialize()
	{
		m_flag_RunTimer = false;
		m_time_FromHere = new DateTime(2015, 1, 1);

		m_img_Timer = ObjectFinder.Seek(gameObject, "ctl_img_Icon").GetComponent<UISprite>();
		m_lbl_Timer = ObjectFinder.Seek(gameObject, "lbl_Value").GetComponent<UILabel>();

	}

	public void SetTimeStamp(int arg_TimeStamp, int arg_Income) // 이건 남은시간
	{
		m_TimeStamp = arg_TimeStamp;
		m_Income = arg_Income;
		m_time_FromHere = DateTime.Now;
	}

	public void RunTimer()
	{
		m_img_Timer.spriteName = "Clock-icon";
		m_flag_RunTimer = true;
	}

	public void StopTimer()
	{
		m_img_Timer.spriteName = "10" ;
		m_lbl_Timer.text = String.Format("+{0}", m_Income);
		m_flag_RunTimer = false;
	}

	public int GetIncome()
	{
		return m_Income;
	}
}
