/*
 * Shows the town hall upgrade popup and runs the upgrade purchase. Show fills the header and the
 * info view, then activates the popup; activation registers the close handler with the ESC closer.
 * The upgrade button opens a resource confirm box only when the user has enough of the upgrade
 * currency. Confirming drops the ESC registration, hides the popup and starts the town hall
 * upgrade.
 */
using UnityEngine;
using System.Collections.Generic;

public class innerpopup_UpgradeTownHall : MonoBehaviour
{
	void OnEnable()
	{
		ESCWindowCloser.Register( this.gameObject, this.OnClick_Close );
	}

	public void Show( int arg_Level )
	{
		// The title shows the next level, while the info view gets the current one. For example,
		// Show(3) formats text 2011 with 4 and passes 3 to view_TownhallInfo.
		this.SetTitle( arg_Level + 1 );

		ObjectFinder.Seek( this.gameObject, "[group_info]" ).GetComponent<view_TownhallInfo>().Show( arg_Level, true );

		this.gameObject.SetActive( true );
	}
	void SetTitle( int arg_Level )
	{
		ObjectFinder.Seek( this.gameObject, "[group_info]", "[window_header]", "lbl_title" ).GetComponent<UILabel>().text = string.Format( TextConvertor.Load(2011), arg_Level );
	}

	public void OnClick_Close()
	{
		ESCWindowCloser.Remove(OnClick_Close);
		this.gameObject.SetActive( false );
	}

	public void OnClick_Upgrade()
	{
		List<mbox_Window_Confirm.OnEndDelegate> v_List = new List<mbox_Window_Confirm.OnEndDelegate>();

		bool isEnough = false;
		if(TownHallManager.GetCostTypeToUpgrade() == CostType.CASH)
			isEnough = UserInfoManager.prop_Cash >= TownHallManager.GetPriceToUpgrade(); // 자금
		if(TownHallManager.GetCostTypeToUpgrade() == CostType.COIN)
			isEnough = UserInfoManager.prop_Coin >= TownHallManager.GetPriceToUpgrade(); // 다이아

		// When CheckCurrencyEnough fails, nothing else happens here and no box is shown.
		if( UserInfoManager.CheckCurrencyEnough( TownHallManager.GetCostTypeToUpgrade(), TownHallManager.GetPriceToUpgrade() ) )
		{
			// Confirm is added first and cancel second, and the list is handed to the box in that
			// order.
			v_List.Add( onclick_mbx_upgrade_Confirm );
			v_List.Add( onclick_mbx_upgrade_Cancel );

			MessageBoxManager.ShowResourceConfirmBox( TownHallManager.GetCostTypeToUpgrade(), TextConvertor.Load(2015), TownHallManager.GetPriceToUpgrade(), v_List );
		}
	}

	public void onclick_mbx_upgrade_Confirm()
	{
		// This repeats OnClick_Close's unregister, so ESC no longer targets the hidden popup once
		// the upgrade runs.
		ESCWindowCloser.Remove(OnClick_Close);
		this.gameObject.SetActive( false );
		RootviewDictionary.TownHall.Upgrade();
	}
	public void onclick_mbx_upgrade_Cancel()
	{

	}

	public void onclick_mbx_upgradeerror_Confirm()
	{
	}
}
