/*
 * Lets the player choose how many units of one resource to sell, starting from the whole inventory
 * amount, and shows the matching income and sell time. InitWithUid registers ESC closing and a
 * global press handler, and Close removes both. Holding the add or sub button steps the amount
 * through the Calc coroutine until any press is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class innerpopup_SellConfirm : MonoBehaviour 
{ 
	public ctl_SliderTag slider;
	public ctl_Tag priceText;
	public ctl_Tag timeText;

	[HideInInspector] public int unitPrice;
	[HideInInspector] public int unitTime;
	[HideInInspector] public int uid;
	[HideInInspector] public int amount;
	[HideInInspector] public int income;
	[HideInInspector] public int seconds;

	bool hovering;
	view_ResourceBagUnit view_Number;
	lbl_Icon lbl_Income;
	lbl_Icon lbl_Time;

	public void InitWithUid(int uid)
	{
        ESCWindowCloser.Register(gameObject, new ESCWindowCloser.OnEscKeyDown(Close), false);
        
        this.uid = uid;
		view_Number = ObjectFinder.Seek(gameObject, "view_ResourceBagUnit").GetComponent<view_ResourceBagUnit>();
		lbl_Income = ObjectFinder.Seek(gameObject, "lbl_Icon_Income").GetComponent<lbl_Icon>();
		lbl_Time = ObjectFinder.Seek(gameObject, "lbl_Icon_Time").GetComponent<lbl_Icon>();
		
		view_Number.SetUid(uid);

        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", string.Format("uid={0}", uid), false, "image","name","sellprice","selltime");
		query.Step();
		unitPrice = query.GetInteger("sellprice");
		unitTime = TimeToString.StringToSec(query.GetString("selltime"));
		query.Release();
		
		amount = InventoryManager.GetResourceAmount(uid);
		// seconds and income follow amount and are recomputed on every step in Calc.
		seconds = unitTime * amount;
		income = unitPrice * amount;
		
		UICamera.onPress += OnPress;
		
		gameObject.SetActive(true);
		
		DisplayInfo();
	}
	
	void DisplayInfo()
	{
		view_Number.SetNumber(string.Format("{0}/{1}", amount, InventoryManager.GetResourceAmount(uid)));
		lbl_Income.SetText((unitPrice * amount).ToString("#,##0"));
		lbl_Time.SetText(TimeToString.SecToString(unitTime * amount));
	}
	
	public void Close()
	{
        ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(Close));
		UICamera.onPress -= OnPress;
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The amount stays between 1 and the current inventory amount. The first step happens at once
	/// and the next after about 0.5 s; after that the delay drops to its 0.1 s floor (0.5 - 0.4),
	/// so a held button speeds up.
	/// </summary>
	IEnumerator Calc(bool arg_Plus)
	{
		float delay = 0.5f;
		while(hovering)
		{
            amount = Mathf.Clamp(arg_Plus ? ++amount : --amount, 1, InventoryManager.GetResourceAmount(uid));
			seconds = unitTime * amount;
			income = unitPrice * amount;
			DisplayInfo();
			
			float time = 0;
			while(time <= delay && hovering == true)
			{
				time += Time.deltaTime;
				yield return null;
			}
			
			delay = Mathf.Clamp(delay - 0.4f, 0.1f, 0.5f);
		}
	}

	void OnPress(bool state)
	{
	}

	/// <summary>
	/// Presses are seen globally, so only the two buttons matched by name start stepping, while
	/// releasing anything stops it; each such press starts its own coroutine.
	/// </summary>
	void OnPress(GameObject target, bool state)
	{
		if(state == true)
		{
			if(target.name.Equals("btn_Normal_Sub"))
			{
				hovering = true;
				StartCoroutine(Calc(false));
			}
			else if(target.name.Equals("btn_Normal_Add"))
			{
				hovering = true;
				StartCoroutine(Calc(true));
			}
		}
		else
		{
			hovering = false;
		}
	}
}
