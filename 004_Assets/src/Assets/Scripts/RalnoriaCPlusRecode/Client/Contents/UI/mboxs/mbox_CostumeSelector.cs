/*
 * Previews one avatar costume part for purchase and reports which currency the player picked.
 * SetItem must run first. It reads the costume row for the part and image, dresses a Spine
 * character with only that part shown, prints the name and prices, and lays out the coin and cash
 * buttons. OnClick_CostType toggles which currency's "enabled" child is active. OnClick_Confirm
 * reads that state back, destroys the window and invokes the OnConfirm delegate. Confirm and
 * cancel both unregister from ESCWindowCloser first.
 */
using UnityEngine;

public class mbox_CostumeSelector : MonoBehaviour
{
	SpineHelper.AvatarPart m_Part;
	int m_Image;	
	OnConfirm m_OnConfirm;
	GameObject m_Coin;
	GameObject m_Cash;
	int costCoin;
	int costCash;

	public void SetItem(SpineHelper.AvatarPart arg_Part, int arg_Image, OnConfirm arg_Del)
	{
		ESCWindowCloser.Register(gameObject, OnClick_Cancel, false);
		m_Part = arg_Part;
		m_Image = arg_Image;
		m_OnConfirm = arg_Del;
		Spine.Unity.SkeletonAnimation skel_Obj = ObjectFinder.Seek(gameObject, "view_mbox", "spine", "spine_obj").GetComponent<Spine.Unity.SkeletonAnimation>();
		Undisposables.m_ResourcePool.LoadCharacter(skel_Obj);
		m_Coin = ObjectFinder.Seek(gameObject, "view_mbox", "view_cost", "Coin");
		m_Cash = ObjectFinder.Seek(gameObject, "view_mbox", "view_cost", "Cash");
		// Only WEAPON rows select position, scale and rotation, the columns parsed in the
		// transform block further down.
		string value = arg_Part == SpineHelper.AvatarPart.WEAPON ? "skin, name, skinref, cost_cash, cost_coin, event, position, scale, rotation" : "skin, name, skinref, cost_cash, cost_coin, event";
		// The table name comes from the enum name, so WEAPON queries CostumeItems_WEAPON.
		SQLiteQuery lqr_Costume = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems_"+arg_Part, string.Format("image='{0}'", arg_Image), false, new string[]{value});
		Debug.Log(LocalDBManager.m_LastCalledQueryString);
		lqr_Costume.Step();
		string name = lqr_Costume.GetString("name");
		string targetSkin = lqr_Costume.GetString("skin");
		string refSkin = lqr_Costume.GetString("skinref");
		costCoin = lqr_Costume.GetInteger("cost_coin");
		costCash = lqr_Costume.GetInteger("cost_cash");
		SpineHelper.SwapAvatarPart(skel_Obj, arg_Part, targetSkin);		
		
		foreach(SpineHelper.AvatarPart entry in System.Enum.GetValues(typeof(SpineHelper.AvatarPart)))
		{
			if(entry != arg_Part)
			{
				SpineHelper.DisablePart(skel_Obj, entry);
			}
		}
		
		// Face, glasses and hair also swap the HEAD slot to the row's skinref skin.
		switch(m_Part)
		{
			case SpineHelper.AvatarPart.FACE:
			case SpineHelper.AvatarPart.GLASSES:
			case SpineHelper.AvatarPart.HAIR:
				SpineHelper.SwapAvatarPart(skel_Obj, SpineHelper.AvatarPart.HEAD, refSkin);
				break;
			default:
				break;
		}
	
		ObjectFinder.Seek(gameObject, "view_mbox", "lbl_Normal").GetComponent<UILabel>().text = string.Format("[{0}]", name);
		ObjectFinder.Seek(m_Coin, "lbl").GetComponent<UILabel>().text = costCoin.ToString("#,##0");
		ObjectFinder.Seek(m_Cash, "lbl").GetComponent<UILabel>().text = costCash.ToString("#,##0");
		
		// With one price at zero, only the other button stays visible and preselected. Both
		// buttons move to y=-20, and the name, spine and avatar image shift 40 units down. With
		// both at zero, both buttons hide, so Confirm finds no active cash child and reports coin.
		if(costCoin == 0 || costCash == 0)
		{
			m_Coin.SetActive(costCoin != 0);
			m_Cash.SetActive(costCash != 0);
			if(costCoin == 0)
			{
				ObjectFinder.Seek(m_Cash, "enabled").SetActive(true);
				ObjectFinder.Seek(m_Cash, "disabled").SetActive(false);
			}
			else if (costCash == 0)
			{
				ObjectFinder.Seek(m_Coin, "enabled").SetActive(true);
				ObjectFinder.Seek(m_Coin, "disabled").SetActive(false);
			}
		
			m_Coin.transform.localPosition = Vector2.down * 20;
			m_Cash.transform.localPosition = Vector2.down * 20;
			
			ObjectFinder.Seek(gameObject, "view_mbox", "lbl_Normal").transform.localPosition += Vector3.down * 40;
			ObjectFinder.Seek(gameObject, "view_mbox", "spine").transform.localPosition += Vector3.down * 40;
			ObjectFinder.Seek(gameObject, "view_mbox", "img_avata").transform.localPosition += Vector3.down * 40;
		}
		
		if(arg_Part == SpineHelper.AvatarPart.WEAPON)
		{
			// Position is stored as "x,y" and parsed with the invariant culture, so "12.5,-30"
			// becomes (12.5, -30). Scale is one uniform factor, and rotation is a z angle.
			float posX = float.Parse(lqr_Costume.GetString("position").Split(',')[0], System.Globalization.CultureInfo.InvariantCulture);
			float posY = float.Parse(lqr_Costume.GetString("position").Split(',')[1], System.Globalization.CultureInfo.InvariantCulture);
			skel_Obj.transform.localPosition = Vector2.zero + new Vector2(posX, posY);
			skel_Obj.transform.localScale = Vector2.one * float.Parse(lqr_Costume.GetString("scale"), System.Globalization.CultureInfo.InvariantCulture);
			skel_Obj.transform.localEulerAngles = new Vector3(0, 0, float.Parse(lqr_Costume.GetString("rotation"), System.Globalization.CultureInfo.InvariantCulture));
		}
		else
		{
			skel_Obj.transform.localPosition = Vector2.zero;
			skel_Obj.transform.localScale = Vector2.one;
			skel_Obj.transform.localEulerAngles = Vector3.zero;
		}
		
		lqr_Costume.Release();
	}
	
	/// <summary>
	/// Selects coin only when the clicked object is named exactly "Coin", otherwise cash. The two
	/// buttons' children are set as mirror images.
	/// </summary>
	public void OnClick_CostType(GameObject arg_Obj)
	{
		ObjectFinder.Seek(m_Coin, "enabled").SetActive(arg_Obj.name.Equals("Coin"));
		ObjectFinder.Seek(m_Coin, "disabled").SetActive(!arg_Obj.name.Equals("Coin"));
		ObjectFinder.Seek(m_Cash, "enabled").SetActive(!arg_Obj.name.Equals("Coin"));
		ObjectFinder.Seek(m_Cash, "disabled").SetActive(arg_Obj.name.Equals("Coin"));
	}
	
	public void OnClick_Confirm()
	{
		ESCWindowCloser.Remove(OnClick_Cancel);
		Destroy(gameObject);
		CostType type = CostType.COIN;
		int cost = costCoin;
		
		// Uses activeInHierarchy, so a hidden Cash button counts as not selected.
		if(ObjectFinder.Seek(m_Cash, "enabled").activeInHierarchy)
		{
			type = CostType.CASH;
			cost = costCash;
		}
		
		// Unity defers Destroy to the end of the frame, so the fields are still readable here.
		if(m_OnConfirm != null)
		{
			m_OnConfirm.Invoke(m_Part, m_Image, type, type == CostType.CASH ? costCash : costCoin);
		}
	}
	
	public void OnClick_Cancel()
	{
		ESCWindowCloser.Remove(OnClick_Cancel);
		Destroy(gameObject);
	}
	
	public delegate void OnConfirm(SpineHelper.AvatarPart arg_Part, int arg_Image, CostType costtype, int cost);
}
