/*
 * Shows the town hall coin collector's countdown, progress bar and loot button, polling
 * TownHallManager every frame, and collects the coins through Townhall when the button is tapped.
 */
using UnityEngine;

public class view_CoinCollector : MonoBehaviour
{
	[HideInInspector]
	private Townhall m_Townhall;

	private void Awake()
	{
		m_Townhall = ObjectFinder.Seek(GameObject.Find("Objects"),"Houses","TownHall").GetComponent<Townhall>();
	}
	
	//코인수집기 - 구현완료(2013.07.28)
	public void SetIncome(int arg_Coin)
	{
		// "#,##0" groups thousands, so 12345 shows as 12,345.
		ObjectFinder.Seek(gameObject,"[group_progress]","lbl_value").GetComponent<UILabel>().text = arg_Coin.ToString("#,##0");
	}
	public void SetTime(string arg_TimeText)
	{
		ObjectFinder.Seek(gameObject,"lbl_timer").GetComponent<UILabel>().text = arg_TimeText;
	}
	public void SetProgress(float arg_Progress)
	{
		ObjectFinder.Seek(gameObject,"[group_progress]","pb_bar").GetComponent<UISprite>().fillAmount = arg_Progress;
	}
	private void Update()
	{
		if(TownHallManager.prop_MakeCoinEndTime <= System.DateTime.Now)
		{
			ObjectFinder.Seek(gameObject,"[btn_loot]").SetActive(true);
			SetTime(TextConvertor.Load(1901));
			SetProgress(1.0f);
		}
		else
		{
			ObjectFinder.Seek(gameObject,"[btn_loot]").SetActive(false);
			// Scaled by 1000 to match the millisecond remainder: with 60 and 15000 ms left,
			// progress is 1-0.25 = 0.75 and the timer gets 15 seconds.
			double MaxTime = TownHallManager.GetTimeToCoin() * 1000;
			double MinFlowTime = (TownHallManager.prop_MakeCoinEndTime - System.DateTime.Now).TotalMilliseconds;
			SetProgress(1-(float)(MinFlowTime / MaxTime));
			SetTime(TimeToString.SecToString((int)MinFlowTime/1000));
		}
	}
	public void Onclick_Income()
	{
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,"TownHall",string.Format("lv={0}",TownHallManager.prop_Level), false,"make_coin_time","make_coin_amount");
		query.Step();
		SetIncome(query.GetInteger("make_coin_amount"));
		query.Release();

		// The loot button is hidden in the callback given to Income; Update shows it again once
		// the next end time passes.
		m_Townhall.Income(delegate() { 
			ObjectFinder.Seek(gameObject,"[btn_loot]").SetActive(false);
		});
	}
}
