/*
 * Drives the treasure-hall upgrade panel for the tavern building. Show looks up the tavern and the
 * panel widgets, then reads the upgrade cost, build time and cash-per-time rate from the lv=1 row
 * of TreasureHallGrade, and picks which of the progress, before-upgrade and disabled groups to
 * show. While the tavern reports an upgrade, Update recomputes each frame the cash needed to
 * finish now, the hh:mm:ss left and the bar fill. Each click handler opens a confirm box whose
 * first callback sends either the start request or the finish-with-cash request. Responses store
 * the returned transaction serial and balance and update the tavern. Show must run first, because
 * it fills the fields the other methods read.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using SyleRen;
using SyleRen.Network;
using SyleRen.Network.Packet;
using ShareLogic;
using ShareLogic.GameLogic;
using System;
using System.Collections.Generic;
using UnityEngine;


public class view_TreasureUpgrading : MonoBehaviour
{

	/// <summary>
	/// Set by Show from the Viewport/Objects/Buildings/Tavern path; the upgrade flag, end time and
	/// level read and written here all live on this component.
	/// </summary>
	private Tavern m_Tavern;
	
	private UILabel m_UpgradeNowPriceLabel;
	private UILabel m_UpgradeNowTimeLabel;
	private UISprite m_UpgradingProgress;

	/// <summary>
	/// How much remaining time one unit of cash buys, built from the upgrade_now_time_per_cash
	/// column.
	/// </summary>
	private TimeSpan m_TimePerCash;
	/// <summary>
	/// Total build time in seconds, used as the denominator of the progress fill.
	/// </summary>
	private double m_UpgradeSeconds;
	/// <summary>
	/// Recomputed every frame in Update and reused as the finish-now price by both cash methods, so
	/// they use the value from the latest frame.
	/// </summary>
	private int m_UpgradeNowCash;

	/// <summary>
	/// Cost type and amount for starting the upgrade, read from cost_type and cost_amount in Show.
	/// </summary>
	private CostTypes m_CostType;
	private int m_Cost;



	#region Use_MonoBehaviour
	private void Update() {

		// Nothing on the panel is refreshed while no upgrade is running.
		if ( m_Tavern.prop_Upgrading == false )
			return;


		 //남은 시간 계산
		m_UpgradeNowCash = GeneralLogic.CalucateNeedCashWithIntervalPerCash( m_Tavern.prop_UpgradeEndTime - DateTime.Now , m_TimePerCash );
		// GeneralLogic derives the cash from the time left and m_TimePerCash; the "#,##0" format
		// adds thousands separators, so 12345 shows as "12,345".
		m_UpgradeNowPriceLabel.text = m_UpgradeNowCash.ToString("#,##0");
		
		// Once the end time has passed the remaining span is negative, so the else branch pins the
		// display at 00:00:00 and a full bar.
		if((m_Tavern.prop_UpgradeEndTime - DateTime.Now).TotalMilliseconds >= 0)
		{
			TimeSpan leftTime = m_Tavern.prop_UpgradeEndTime - DateTime.Now ;
			// Hours is the 0–23 component of the TimeSpan, so 26 hours left displays as 02:00:00.
			m_UpgradeNowTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}" , leftTime.Hours , leftTime.Minutes ,  leftTime.Seconds);
			// Fill is the elapsed fraction: with 3600 s total and 900000 ms left, 1 - 900000 /
			// 3600000 = 0.75.
			m_UpgradingProgress.fillAmount = 1.0f - (float)( leftTime.TotalMilliseconds / (m_UpgradeSeconds*1000) );
		}
		else
		{
			m_UpgradeNowTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}" , 0 , 0 ,  0);
			m_UpgradingProgress.fillAmount = 1.0f;
		}

	}
	#endregion
	
	public void Show()
	{
		// Every widget is looked up again on each call, so calling Show a second time (as the
		// start response does) rebuilds the panel state.
		m_Tavern = ObjectFinder.Seek( GameObject.Find("Viewport") ,  new string[]{"Objects" , "Buildings" , "Tavern" } ).GetComponent<Tavern>();

		m_UpgradeNowPriceLabel = ObjectFinder.Seek( this.gameObject , new string[] { "[group_progress]" , "[btn_complete]" , "lbl_text"}).GetComponent<UILabel>();
		m_UpgradeNowTimeLabel = ObjectFinder.Seek( this.gameObject , new string[] { "[group_progress]" , "lbl_desc"}).GetComponent<UILabel>();
		m_UpgradingProgress = ObjectFinder.Seek( this.gameObject , new string[] { "[group_progress]" , "pb_bar"}).GetComponent<UISprite>();

		gameObject.SetActive(true);



		//Load정보
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT , "TreasureHallGrade", string.Format("lv={0}", 1), false, new string[] { "*" });
		// Step moves to the first result row; every column below is read from that row.
		query.Step();

		// StringToSec turns the table's time string into seconds, which become the seconds part of
		// the TimeSpan.
		m_TimePerCash = new TimeSpan( 0 , 0 , TimeToString.StringToSec( query.GetString("upgrade_now_time_per_cash") ) );
		m_UpgradeSeconds = TimeToString.StringToSec( query.GetString("build_time") );

		// The same condition string is both evaluated and turned into the text shown in the
		// disabled group.
		bool conditionSatisfaction = ConditionChecker.Check( query.GetString("upgrade_condition") );
		string conditionDescription = ConditionChecker.GetDescription( query.GetString("upgrade_condition") );

		// Any cost_type other than "cash" (in any letter case) is treated as coin.
		m_CostType = query.GetString("cost_type").ToLower().Equals("cash") == true ? CostTypes.CASH : CostTypes.COIN;
		m_Cost = query.GetInteger("cost_amount");

		// Released only after every needed column has been read into fields.
		query.Release();


		// The upgrade button's icon and price are filled only when the condition holds.
		if (conditionSatisfaction)
		{
			ShowUpgradeUI();
		}

		// Progress shows while upgrading, before shows when idle and the condition holds, disable
		// shows when the condition fails; progress and disable can both be active together.
		ObjectFinder.Seek(this.gameObject, new string[] { "[group_progress]" }).SetActive( m_Tavern.prop_Upgrading );
		ObjectFinder.Seek(this.gameObject, new string[] { "[group_before]" }).SetActive( ! m_Tavern.prop_Upgrading && conditionSatisfaction );
		ObjectFinder.Seek(this.gameObject, new string[] { "[group_disable]"}).SetActive( ! conditionSatisfaction );
		ObjectFinder.Seek(this.gameObject, new string[] { "[group_disable]" , "lbl_condition"}).GetComponent<UILabel>().text = conditionDescription;
		
	}

	private void ShowUpgradeUI()
	{
		UISprite currencyImg = ObjectFinder.Seek(this.gameObject, new string[] { "[group_before]" , "[btn_upgrade]" , "img_icon"}).GetComponent<UISprite>();
		// Cash maps to currency sprite 2 and coin to sprite 1, matching the other upgrade views.
		Undisposables.m_ResourcePool.SetSprite( currencyImg , AssetResourcePool.AtlasType.CURRENCY , m_CostType == CostTypes.CASH ? 2 : 1 );

		ObjectFinder.Seek(this.gameObject, new string[] { "[group_before]" , "[btn_upgrade]" , "lbl_text"}).GetComponent<UILabel>().text = m_Cost.ToString("#,##0");
	}

	public void Onclick_TreasureHallUpgrade()
	{
		// The first callback sends the start request; the second is an empty action.
		List<mbox_Window_Confirm.OnEndDelegate> mboxCallbackList = new List<mbox_Window_Confirm.OnEndDelegate>();
		mboxCallbackList.Add(()=>{TreasureHallUpgrade();});
		mboxCallbackList.Add(()=>{});

		// Text id 2417 is the box message; the amount shown is m_Cost in the matching currency.
		MessageBoxManager.ShowResourceConfirmBox( m_CostType == CostTypes.CASH ? CostType.CASH : CostType.COIN , TextConvertor.Load(2417) , m_Cost , mboxCallbackList );
	}
	public void TreasureHallUpgrade()
    {
      // If the local balance does not cover m_Cost, nothing is sent and no message is shown.
      if(UserInfoManager.CheckCurrencyEnough(m_CostType == CostTypes.CASH ? CostType.CASH : CostType.COIN,m_Cost))
        {
			TreasureHallUpgradeStartRequest Request = new TreasureHallUpgradeStartRequest();
			// The serial comes from the last successful response, which replaces it.
			Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			Request.CurrentCash = UserInfoManager.prop_Cash;
			Request.CurrentCoin = UserInfoManager.prop_Coin;
			// Both the current level and the level one above it are sent.
			Request.TargetTreasureHallLevel = m_Tavern.prop_Level + 1;
			Request.UseCurrency = new UserCost( m_CostType, m_Cost );
			Request.CurrentTreasureHallLevel = m_Tavern.prop_Level;

			Undisposables.m_NetworkManager.Send<TreasureHallUpgradeStartRequest,TreasureHallUpgradeStartResponse>(Request, response_TreasureHallUpgradeStartResponse);
			Debug.Log ("* TreasureHallUpgradeStartRequest sent *");
        }
	}

	public void response_TreasureHallUpgradeStartResponse( BinaryPacket<TreasureHallUpgradeStartResponse> packet )
	{
		Debug.Log ("* TreasureHallUpgradeStartResponse : " + (TreasureHallUpgradeStartResponse.Result)packet.Data.ResultNumber);
		// Only ResultNumber 0 is handled as success; any other result is just logged.
		if (packet.Data.ResultNumber == 0) 
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// Only the currency named in ChangedCurrency is overwritten, and its Cost is stored as
			// the new balance.
			bool changeCash = packet.Data.ChangedCurrency.CostType == CostTypes.CASH;
			bool changeCoin = packet.Data.ChangedCurrency.CostType == CostTypes.COIN;
			if(changeCash) {UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;}
			if(changeCoin) {UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;}



			m_Tavern.prop_Upgrading = true;
			// The end time is local now plus the server's remaining time, so Update's countdown
			// runs on the device clock from here on.
			m_Tavern.prop_UpgradeEndTime = DateTime.Now + packet.Data.TreasureHall.UpgradeLeftTime;

			

			

			NewManager.SetNewIcon(NewManager.Type.TREASURE_UPGRADE, false);
			// Re-running Show switches the panel to the progress group, now that prop_Upgrading is
			// true.
			Show();
			UserInfoManager.Refresh();

		}
		else
		{
			Debug.Log ("TreasureHallUpgradeStartResponse "+(TreasureHallUpgradeStartResponse.Result)packet.Data.ResultNumber);
		}
		
		
		
	}


	//즉시 완료 
	public void Onclick_TreasureHallUpgradeWithCash() 
	{
		List<mbox_Window_Confirm.OnEndDelegate> mboxCallbackList = new List<mbox_Window_Confirm.OnEndDelegate>();
		mboxCallbackList.Add(()=>{TreasureHallUpgradeWithCash();});
		mboxCallbackList.Add(()=>{});

		// Text id 18 is the box message; the price is m_UpgradeNowCash at the moment of the click.
		MessageBoxManager.ShowResourceConfirmBox( CostType.CASH , TextConvertor.Load(18) , m_UpgradeNowCash , mboxCallbackList );
	}
	public void TreasureHallUpgradeWithCash() 
	{
      // Checked against m_UpgradeNowCash at the time of confirmation, which Update may have
      // changed since the box opened.
      if(UserInfoManager.CheckCurrencyEnough(CostType.CASH,m_UpgradeNowCash))
        {
			TreasureHallUpgradeCompleteWithCashRequest Request = new TreasureHallUpgradeCompleteWithCashRequest();
			Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			Request.CurrentCash = UserInfoManager.prop_Cash;
			Request.CurrentCoin = UserInfoManager.prop_Coin;
			// The finish-now payment is always in cash.
			Request.UseCost = new UserCost( CostTypes.CASH , m_UpgradeNowCash );
			Undisposables.m_NetworkManager.Send<TreasureHallUpgradeCompleteWithCashRequest,TreasureHallUpgradeCompleteWithCashResponse>(Request, response_TreasureHallUpgradeCompleteWithCashResponse);
			Debug.Log ("* TreasureHallUpgradeCompleteWithCashRequest sent *");
        }
	}
	public void response_TreasureHallUpgradeCompleteWithCashResponse( BinaryPacket<TreasureHallUpgradeCompleteWithCashResponse> packet )
	{
		Debug.Log ("* TreasureHallUpgradeCompleteWithCashResponse : " + (TreasureHallUpgradeCompleteWithCashResponse.Result)packet.Data.ResultNumber);
		if (packet.Data.ResultNumber == 0) 
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			bool changeCash = packet.Data.ChangedCurrency.CostType == CostTypes.CASH;
			bool changeCoin = packet.Data.ChangedCurrency.CostType == CostTypes.COIN;
			if(changeCash) {UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;}
			if(changeCoin) {UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;}


			// The level comes from the server response rather than being incremented locally.
			m_Tavern.prop_Level = packet.Data.TreasureHall.Level;
			m_Tavern.prop_Upgrading = false;
			// Puts the tavern's Spine animation back to "normal".
			ObjectFinder.Seek(m_Tavern.gameObject,new string[]{"AniClip"}).GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "normal";
			// Stops the timer entry named OnComplete_Upgrade_Treasure, because the upgrade has
			// already been finished with cash.
			ObjectFinder.Seek("Timer").GetComponent<Timer>().Stop( "OnComplete_Upgrade_Treasure" );
			
			// Shows the treasure root view rather than this panel once the upgrade is complete.
			RootviewDictionary.Treasure.Show(  );
			UserInfoManager.Refresh();

		}
		else
		{
			Debug.Log ("TreasureHallUpgradeCompleteWithCashResponse "+(TreasureHallUpgradeCompleteWithCashResponse.Result)packet.Data.ResultNumber);
		}
		
		
		
	}


}
