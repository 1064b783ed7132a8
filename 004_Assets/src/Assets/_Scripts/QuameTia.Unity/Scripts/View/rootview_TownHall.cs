/*
 * Drives the town hall panel, a View whose widgets are cached once in Awake and then filled in by
 * Refresh from the local TownHall table row for the current level and, when not upgrading, the
 * next level. Upgrade sends a start request to the server, and the response handler writes the
 * returned state into TownHallManager and UserInfoManager before calling Refresh again. While an
 * upgrade runs, Refresh starts the Countdown_Upgrade coroutine, which redraws remaining time,
 * progress and speed-up price every frame. Show always ends in Refresh, and Hide always runs
 * OnClick_Close before the base Hide.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SyleRen.Network;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using fom;
using ShareLogic.GameLogic;
using VELROVIK;
using Facebook;

public class rootview_TownHall : View 
{
	private AssetResourcePool	m_ResourcePool;

	UILabel m_TownNameLabel;
	UILabel m_LevelLabel;
	UISprite m_LevelClass;
	view_Information m_Information;
	view_UpgradeWaitInfo m_UpgradeWaitInfo;
	view_Upgrade m_Upgrade;
	view_CoinCollector m_CoinCollector;

	GameObject				m_ThemaPoint;
	scrview_Infinite		m_scrollBar;

	Townhall				m_Townhall;
	int						m_MapIncrement_X;
	int						m_MapIncrement_Y;

	innerpopup_TownhallLevelContents	popup_Contents;

	/// <summary>
	/// Looks up every widget by its fixed hierarchy path and registers this view in
	/// RootviewDictionary, so Refresh and the click handlers can use the cached fields without
	/// searching again.
	/// </summary>
	void Awake()
	{
		m_ResourcePool = Undisposables.m_ResourcePool;

		m_Townhall = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses", "TownHall" ).GetComponent<Townhall>();
		m_TownNameLabel	= ObjectFinder.Seek(gameObject, "Root", "view_Title", "lbl_Normal_TownName").GetComponent<UILabel>();
		m_LevelLabel	= ObjectFinder.Seek(gameObject, "Root", "view_Title", "lbl_Normal_LevelValue").GetComponent<UILabel>();
		m_LevelClass	= ObjectFinder.Seek(gameObject, "Root", "view_Title", "img_class").GetComponent<UISprite>();
		m_Information	= ObjectFinder.Seek(gameObject, "Root", "view_info", "[group_info]").GetComponent<view_Information>();
		m_UpgradeWaitInfo = ObjectFinder.Seek(gameObject, "Root", "view_upgrade_progress").GetComponent<view_UpgradeWaitInfo>();
		m_CoinCollector = ObjectFinder.Seek(gameObject, "Root", "view_product_progress").GetComponent<view_CoinCollector>();
		m_Upgrade = ObjectFinder.Seek(gameObject, "Root", "view_info", "[group_upgrade]").GetComponent<view_Upgrade>();
		popup_Contents	= ObjectFinder.Seek(gameObject, "Root", "view_townhall_levelcontents").GetComponent<innerpopup_TownhallLevelContents>();

		m_scrollBar		= ObjectFinder.Seek(gameObject, "Root", "view_info", "[group_eco]", "[eco_scroll]").GetComponent<scrview_Infinite>();
		m_ThemaPoint	= ObjectFinder.Seek(gameObject, "Root", "view_info", "[group_eco]", "[eco_list]", "[list]");

		m_Prefab = true;

		RootviewDictionary.TownHall = this;
	}

	/// <summary>
	/// Applies the tweened colour to the virtual-UI background, then deactivates that virtual UI
	/// unless VirtualUI.m_TownHallBG is set.
	/// </summary>
	public void TweenFinish( Color c )
	{
		ObjectFinder.Seek(GameObject.Find("VirtualUI"), "vui_TownHall", "spr_Background" ).GetComponent<tk2dSprite>().color = c;
		GameObject vui_TownHall = ObjectFinder.Seek(GameObject.Find("VirtualUI"), "vui_TownHall" );
		if( VirtualUI.m_TownHallBG ==false)
			vui_TownHall.SetActive(false);
	}

	public override void Refresh()
	{
		// Skipped while inactive, so calls that arrive while the panel is hidden leave the widgets
		// as they were.
		if( gameObject.activeSelf ==false )
			return;

		// These are the panels that Onclick_ChangeSkin hides, so every refresh brings the normal
		// layout back.
		ObjectFinder.Seek(gameObject, "Root", "view_info").SetActive( true );
		ObjectFinder.Seek(gameObject, "Root", "view_Title").SetActive( true );
		ObjectFinder.Seek(gameObject, "Root", "btn_ChangeSkin").SetActive( true );
		ObjectFinder.Seek( gameObject, "Root", "view_nextlevel" ).SetActive(true);

		// The change-skin badge shows only when the preference equals 1, and Onclick_ChangeSkin
		// sets it back to 0.
		bool tData = PlayerPrefs.GetInt("townhall_new_skin") == 1;
		ObjectFinder.Seek(gameObject, "Root", "btn_ChangeSkin", "icon").SetActive( tData );

		m_TownNameLabel.text	= UserInfoManager.m_TownName;
		m_LevelLabel.text = string.Format( "Lv.[f2eb7d]{0}[-]", TownHallManager.prop_Level);

		// Selects the row for the current level, which supplies the coin income, map size and
		// class icon.
		SQLiteQuery sq = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", TownHallManager.prop_Level), false, "make_coin_time", "make_coin_amount","ani","mapsize","icon_class" );
		sq.Step();

		string make_coin_time = sq.GetString("make_coin_time");
		int makeTime_Sec = TimeToString.StringToSec( make_coin_time );
		m_Information.SetCoinAmount( sq.GetInteger("make_coin_amount").ToString("#,##0" ));
		m_Information.SetCoinTime( TimeToString.SecToString( TimeToString.StringToSec(make_coin_time)) );

		m_Information.SetSize( sq.GetString("mapsize"));
		m_CoinCollector.SetIncome( sq.GetInteger("make_coin_amount"));

		m_ResourcePool.SetSprite( m_LevelClass, AssetResourcePool.AtlasType.CLASSICON, sq.GetInteger("icon_class"),false);

		sq.Release();

		// Upgrade vs UpgradeWaitInfo
		if (TownHallManager.prop_IsUpgrading == true) 
		{
			m_UpgradeWaitInfo.IsUpgrading( true );
			m_Upgrade.IsUpgrading( true );
			m_CoinCollector.gameObject.SetActive(false);

			StartCoroutine( "Countdown_Upgrade" );
		}
		else 
		{
			m_CoinCollector.gameObject.SetActive(true);
			m_UpgradeWaitInfo.IsUpgrading( false );
			m_Upgrade.IsUpgrading( false );

			// Selects the row for the next level. If there is none, the town hall cannot be
			// upgraded any further, so the upgrade group is hidden.
			sq = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", TownHallManager.prop_Level + 1), false,"*" );
			if( sq.Step() ==true )
			{
				m_Upgrade.SetCondition( sq );
				sq.Release();
			}
			else
			{
				m_Upgrade.gameObject.SetActive(false);
			}
		}

		updatecell_ThemePointIndicator();
		popup_Contents.Refresh();

		{
			// Next-unlock summary: a next level of 0 shows the complete marker and a positive
			// value shows the progress group. Within that group, the building animation or the
			// tile label is shown according to the next unlock type.
			GameObject progress = ObjectFinder.Seek( gameObject, "Root", "view_nextlevel" );

			ObjectFinder.Seek(progress, "complete").SetActive( (popup_Contents.m_NextLevel==0) ? true : false );
			ObjectFinder.Seek(progress, "progress").SetActive( (popup_Contents.m_NextLevel>0)? true : false );

			ObjectFinder.Seek(progress, "progress", "img_townhall").SetActive( (popup_Contents.m_NextType == TownhallLevelInfo.Type.BUILDING) ? true : false );
			ObjectFinder.Seek(progress, "progress", "img_townhall").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = popup_Contents.m_NextAniName;

			ObjectFinder.Seek(progress, "progress", "[tile]").SetActive((popup_Contents.m_NextType == TownhallLevelInfo.Type.TILE) ? true : false);
			ObjectFinder.Seek(progress, "progress", "[tile]", "lbl_value").GetComponent<UILabel>().text = popup_Contents.m_NextDesc;


			ObjectFinder.Seek(progress, "progress", "lbl_level_value").GetComponent<UILabel>().text = string.Format( TextConvertor.Load(37), popup_Contents.m_NextLevel );

		}
	}

	/// <summary>
	/// The request is built inside the callback given to the town hall's Income, so it is sent only
	/// when that callback runs and it reads cash, coin and level at that moment. The reply is
	/// handled by response_TownHallUpgradeStartResponse.
	/// </summary>
	public void Upgrade( )
	{
		m_Townhall.Income( delegate() 
	    {	
			TownHallUpgradeStartRequest request = new TownHallUpgradeStartRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.CurrentCash = UserInfoManager.prop_Cash;
			request.CurrentCoin = UserInfoManager.prop_Coin;
			request.CurrentTownHallLevel = TownHallManager.prop_Level;
			Undisposables.m_NetworkManager.Send<TownHallUpgradeStartRequest, TownHallUpgradeStartResponse>( request, response_TownHallUpgradeStartResponse );

			Debug.Log( "* TownHallUpgradeStartRequest sent *" );
	    });

	}

/// <summary>
/// A result of 0 counts as success. Only then are the transaction serial, the upgrade flag, the
/// remaining time and the changed currency stored. The panel is refreshed whether or not the start
/// succeeded.
/// </summary>
public void response_TownHallUpgradeStartResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeStartResponse> packet)
	{
		Debug.Log ("* TownHallUpgradeStartResponse : " + (TownHallUpgradeStartResponse.Result)packet.Data.ResultNumber);
		if( packet.Data.ResultNumber == 0 )
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			TownHallManager.prop_IsUpgrading = true;
			TownHallManager.prop_UpgradeLeftTime = (int)packet.Data.UpgradeTownHallLeftTime.TotalSeconds;
			Debug.Log (string.Format("{0} seconds left", packet.Data.UpgradeTownHallLeftTime.TotalSeconds));

			// The cost type selects which currency is overwritten, and the value assigned is the
			// Cost field itself rather than an amount subtracted from the old total.
			bool cash_used = (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.CASH);
			bool coin_used = (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN);
			if( cash_used )
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;

			if( coin_used )
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;



			UserInfoManager.Refresh();

			NewManager.SetNewIcon(NewManager.Type.TOWNHALL, false);

			Debug.Log (string.Format("* Townhall upgrade started {0} {1} spent", cash_used?"cash":coin_used?"coin":"none", packet.Data.UsedCurrency.Cost));
	    }
		else
		{
			Debug.Log("TownHallUpgradeStartResponse " + (TownHallUpgradeStartResponse.Result)packet.Data.ResultNumber );
		}
		
		Refresh();
	}
	
	
	/// <summary>
	/// Runs once per frame until DateTimeToString returns an empty string for the end time, then
	/// stops. Both totalSec and remainSec are in milliseconds. For example, a 600 s upgrade gives
	/// 600000, and with 150000 ms left the progress is 1 - 0.25 = 0.75 and the shown time is 150 s.
	/// </summary>
	IEnumerator Countdown_Upgrade()
	{
		//	업그레이드에 필요한 코인이 변경될수있어서(스피드 실행에 의해.) 미리 계산하지 않는다.
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", TownHallManager.prop_Level + 1), false, "buildtime" ,"upgrade_now_time_per_cash" , "type_price" , "price");
		qr.Step();
		TimeSpan timePerCash = new TimeSpan(0,0,TimeToString.StringToSec(qr.GetString("upgrade_now_time_per_cash")));
		// The two literals differ, so the comparison is false and CASH is passed.
		m_UpgradeWaitInfo.UpgradeNowType( "cash".Equals("coin") ? CostType.COIN : CostType.CASH );
		qr.Release();

		while (true)
		{
			double totalSec = TownHallManager.GetTimeToUpgrade() * 1000;
			double remainSec = (TownHallManager.prop_UpgradeEndTime - DateTime.Now).TotalMilliseconds;
			// The speed-up price is recomputed every frame from the seconds left and the next
			// level's time-per-cash interval, so it falls as the end time approaches.
			int m_BuildNowCost = GeneralLogic.CalucateNeedCashWithIntervalPerCash(remainSec/1000.0, timePerCash);
			m_UpgradeWaitInfo.UpgradeNowPrice( m_BuildNowCost );

			string remainTime = TimeToString.DateTimeToString(TownHallManager.prop_UpgradeEndTime);
			if ( string.IsNullOrEmpty(remainTime) ) {
				break;
			}

			float upgradeRate = 1 - (float)(remainSec / totalSec);
			
			m_UpgradeWaitInfo.SetTime( (int)(remainSec/1000.0) );		// BuildTime 을 초단위까지만 처리된다 0.01초 차이가 날수있다.
			m_UpgradeWaitInfo.SetProgress( upgradeRate );
			yield return null;
		}

	}

	/// <summary>
	/// Waits one frame, then moves the main camera onto the town hall's centre, 40 units higher,
	/// while keeping the camera's z.
	/// </summary>
	IEnumerator CamReposition()
	{
		yield return null;

		GameObject m_go_CameraMain = GameObject.Find("cam_Main");
		Vector2 center = m_Townhall.GetComponent<House>().GetCenter();
		m_go_CameraMain.transform.position = new Vector3( m_Townhall.transform.position.x + center.x,
															m_Townhall.transform.position.y + center.y + 40,
															m_go_CameraMain.transform.position.z);
	}
	
	
	/// <summary>
	/// A press on the object named Blocker closes the panel through Hide.
	/// </summary>
	void OnPress( GameObject go , bool state )
	{
		if( go.name.Equals( "Blocker" ) ==true )
		{
			Hide();
		}
	}

	void OnPress( bool state )
	{
		// 터치시 외부 입력 차단
	}
	
	/// <summary>
	/// Lays the eco points out six per page. For example, 13 points give ceil(13/6) = 3 active
	/// pages, and on the third page only list_0 (index 12) is shown while list_1 to list_5 (indexes
	/// 13 to 17) are hidden. Slots beyond the number of indicator components on a page are skipped.
	/// </summary>
	public virtual void updatecell_ThemePointIndicator()
	{
		Transform trans_ThemePointList = m_ThemaPoint.transform;

		int pageNum = (int) Mathf.Ceil( EcoPointManager.GetEcoPointCount() / 6.0f );

		for( int i = 0 ; i < trans_ThemePointList.childCount ; ++ i )
		{
			GameObject page = trans_ThemePointList.GetChild(i).gameObject;

			page.SetActive( i < pageNum );
			if( i < pageNum ) 
			{
				view_TownhallEcoUnit[] ecodIndicators = page.GetComponentsInChildren<view_TownhallEcoUnit>();
				for( int j = 0 ; j < 6 ; ++ j )
				{
					if( j >= ecodIndicators.Length )
						continue;

					view_TownhallEcoUnit indicator = ecodIndicators[j];
					
					GameObject go_list = ObjectFinder.Seek( page , string.Format("list_{0}", j ));

					int listIdx = ( i *6) + j;

					if( listIdx >= EcoPointManager.GetEcoPointCount())
					{
						go_list.SetActive(false);
					}
					else
					{
						go_list.SetActive(true);


						EcoInfo eco = EcoPointManager.GetEcoPointByIndex( listIdx );
						int uid		= eco.m_Uid;
						int amount	= eco.m_Amount;
						string name = eco.m_Name;

						indicator.SetUid(uid);
						indicator.SetAmount( eco.m_RequiredAmount, eco.m_Amount );
					}

				}
			}
		}

	}

	/// <summary>
	/// Tells the town hall object in the scene to close and turns off its virtual UI. Hide calls
	/// this method as well.
	/// </summary>
	public void OnClick_Close()
	{
		// View Part
		GameObject go_Townhall = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses", "TownHall" );
		Townhall ccc= go_Townhall.GetComponent<Townhall>();
		ccc.Onclick_Close();

		VirtualUI.SetTownhallVUI(false);
	}

	public void OnClick_Income()
	{
		m_CoinCollector.Onclick_Income();
	}

	/// <summary>
	/// When no upgrade is running, this opens the upgrade popup for the current level. Otherwise it
	/// offers to finish at once for cash, and the confirm box appears only if the player has enough
	/// of that currency.
	/// </summary>
	public void OnClick_UpgradeTownHall()
	{
		if( TownHallManager.prop_IsUpgrading == false )
		{
			GameObject view_Upgrade = ObjectFinder.Seek(gameObject, "Root", "view_upgrade" );
			view_Upgrade.GetComponent<innerpopup_UpgradeTownHall>().Show( TownHallManager.prop_Level );
		}
		else
		{
			// prompt user
			SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", TownHallManager.prop_Level + 1), false, "buildtime" , "upgrade_now_time_per_cash");
			qr.Step();
			string m_BuildType		= "cash";
			int m_BuildTime			= TimeToString.StringToSec( qr.GetString("buildtime"));
			TimeSpan timePerCash	= new TimeSpan(0,0,TimeToString.StringToSec(qr.GetString("upgrade_now_time_per_cash")));
			qr.Release();

			// Gives the price at the moment of the click, and the confirm box shows this price.
			double	remainSec		= (TownHallManager.prop_UpgradeEndTime - DateTime.Now).TotalSeconds;
			int priceUpgrade		= GeneralLogic.CalucateNeedCashWithIntervalPerCash( remainSec, timePerCash );

			List<mbox_Window_Confirm.OnEndDelegate>	action = new List<mbox_Window_Confirm.OnEndDelegate>();

			CostType costType = CostType.NONE;
			if( m_BuildType.Equals("coin" ))
				costType = CostType.COIN;
			if( m_BuildType.Equals("cash" ))
				costType = CostType.CASH;

			if( UserInfoManager.CheckCurrencyEnough( costType, priceUpgrade )==true)
			{
				// Runs when the player confirms. It stops the Timer entry named
				// OnComplete_Upgrade, then recomputes the price, because time has passed while the
				// box was open, before paying.
				action.Add( delegate 
				           {
								//  재확인 -> 소비된다.
				                ObjectFinder.Seek("Timer").GetComponent<Timer>().Stop("OnComplete_Upgrade" );

								remainSec			= (TownHallManager.prop_UpgradeEndTime - DateTime.Now).TotalSeconds;
								priceUpgrade		= GeneralLogic.CalucateNeedCashWithIntervalPerCash( remainSec, timePerCash );

								TownHallManager.UpgradeWithCash( costType , priceUpgrade );
				           });

			
				// Second action: declining does nothing.
				action.Add( delegate 
				           {
				                return;
				           });

				MessageBoxManager.ShowResourceConfirmBox( costType, TextConvertor.Load(18), priceUpgrade, action );
			}
		}
	}
	
	public void Onclick_CannotUpgrade()
	{
		MessageBoxManager.ShowSimpleCheckBox( TextConvertor.Load(2008) );
	}

	public void Onclick_LevelContents()
	{
		GameObject popup = ObjectFinder.Seek(gameObject, "Root", "view_townhall_levelcontents" );
		popup.GetComponent<innerpopup_TownhallLevelContents>().Refresh();
		popup.GetComponent<innerpopup_TownhallLevelContents>().Show();
	}

	/// <summary>
	/// Clears the new-skin flag and swaps the normal panels for the skin view. The next Refresh
	/// turns those panels back on.
	/// </summary>
	public void Onclick_ChangeSkin()
	{
		PlayerPrefs.SetInt("townhall_new_skin", 0);
	
		ObjectFinder.Seek(gameObject, "Root", "view_ChangeSkin").SetActive( true );

		ObjectFinder.Seek(gameObject, "Root", "view_info").SetActive( false );
		ObjectFinder.Seek(gameObject, "Root", "view_Title").SetActive( false );
		ObjectFinder.Seek(gameObject, "Root", "btn_ChangeSkin").SetActive( false );
		ObjectFinder.Seek(gameObject, "Root", "view_nextlevel").SetActive( false );

		ObjectFinder.Seek(gameObject, "Root", "view_upgrade_progress").SetActive( false );
		ObjectFinder.Seek(gameObject, "Root", "view_upgrade_progress").SetActive( false );
		ObjectFinder.Seek(gameObject, "Root", "view_product_progress").SetActive( false );
	}
	/// <summary>
	/// Shows the base view and then fills it in at once through Refresh.
	/// </summary>
	public override void Show( params object[] arg_Params )
	{
		base.Show( arg_Params );

		Refresh();
	}

	public override void Hide()
	{
		OnClick_Close();

		base.Hide();

	}

}
