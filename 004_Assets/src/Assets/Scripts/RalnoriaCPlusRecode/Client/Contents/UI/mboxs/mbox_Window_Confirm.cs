/*
 * Drives a confirm dialog. OnEnable registers Cancel with the escape closer and deactivates
 * rootview_MainCollider, and the setters fill the message, button labels, cost icon and amount.
 * Confirm or Cancel removes the registration, reactivates the collider object, starts the hide
 * animation and runs its own callback if one is set. EndHideAnimation notifies MessageBoxManager,
 * deactivates the collider object again and destroys the box.
 */
using UnityEngine;

using UnityEngine.UI;

public class mbox_Window_Confirm : View
{
	public delegate void OnEndDelegate();
	OnEndDelegate onConfirm;
	OnEndDelegate onCancel;

	void OnEnable()
	{
		ESCWindowCloser.Register(gameObject, Cancel, false);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);
	}
	
	public void SetText(string text)
	{
		ObjectFinder.Seek(gameObject, "view_mbox", "lbl_Normal").GetComponent<UILabel>().text = text;
	}
	
	public void SetOkText(string text)
	{
		ObjectFinder.Seek(gameObject, "view_mbox", "btn_Text_OK", "lbl_Normal").GetComponent<UILabel>().text = text;
	}
	
	public void SetCancelText(string text)
	{
		ObjectFinder.Seek(gameObject, "view_mbox", "btn_Text_Cancel", "lbl_Normal").GetComponent<UILabel>().text = text;
	}

	public void SetOnConfirm (OnEndDelegate onConfirm)
	{
		this.onConfirm = onConfirm;
	}

	public void SetOnCancel (OnEndDelegate onCancel)
	{
		this.onCancel = onCancel;
	}
	
	public void SetResourceType(CostType arg_Type)
	{
		UISprite sp = ObjectFinder.Seek(gameObject, "view_mbox", "lbl_Background_Resource", "icon_Normal").GetComponent<UISprite>();
		// COIN uses currency sprite 1; every other cost type uses sprite 2.
		Undisposables.m_ResourcePool.SetSprite(sp, AssetResourcePool.AtlasType.CURRENCY, arg_Type == CostType.COIN ? 1 : 2, false);
	}
	
	public void SetResourceAmount(int arg_Coin)
	{
		// The #,##0 format adds group separators, so 12500 shows as 12,500 under a culture that
		// uses commas.
		ObjectFinder.Seek(gameObject, "view_mbox", "lbl_Background_Resource").GetComponent<lbl_Background>().SetText(arg_Coin.ToString("#,##0"));
	}
	
	public void Confirm()
	{
		ESCWindowCloser.Remove(Cancel);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);
		if (gameObject != null)
		{
			GetComponent<Animator>().SetTrigger("hide");
		}
		if(onConfirm != null)
		{
			onConfirm();
		}
	}
	
	public void Cancel()
	{
		ESCWindowCloser.Remove(Cancel);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);
		if (gameObject != null)
		{
			GetComponent<Animator>().SetTrigger("hide");
		}
		if (onCancel != null)
		{
			onCancel();
		}
	}
	
	void EndHideAnimation()
	{
		MessageBoxManager.MboxClosed();	
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);
		if (gameObject != null)
		{
			Destroy(gameObject);
		}		
	}
}
